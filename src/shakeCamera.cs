#pragma warning disable 108
#pragma warning disable 114
#pragma warning disable 219
#pragma warning disable 162

[System.Serializable]
public class ShakeCamera : UnityEngine.MonoBehaviour
{
    public UnityEngine.Vector3 originPosition = default(UnityEngine.Vector3); //StoreCameras initial position..
    public UnityEngine.Quaternion originRotation = default(UnityEngine.Quaternion); //How Camera initial rotation was..
    public float shake_decay = default(float); //recovery fast after impact..
    public float shake_intensity = default(float);
    /// <summary>
    /// The current pose is stored as the origin the shake returns to. Intensity is fixed at 0.3,
    /// and length sets the decay.
    /// </summary>
    public virtual void Shake(float length)
    {
        originPosition = ((UnityEngine.Component)this).transform.position;
        originRotation = ((UnityEngine.Component)this).transform.rotation;
        shake_intensity = 0.3f;
        shake_decay = length;
    }
}
