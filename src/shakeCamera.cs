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

    /// <summary>
    /// While the intensity lasts, the pose is offset from the origin by up to the intensity, and
    /// the intensity falls by shake_decay each frame.
    /// </summary>
    public virtual void Update()
    {
        if (shake_intensity > 0)
        {
            float i = shake_intensity;
            ((UnityEngine.Component)this).transform.position = originPosition + new UnityEngine.Vector3(UnityEngine.Random.Range(-i, i), UnityEngine.Random.Range(-i, i), UnityEngine.Random.Range(-i, i));
            ((UnityEngine.Component)this).transform.rotation = new UnityEngine.Quaternion(originRotation.x + UnityEngine.Random.Range(-i, i) * 0.2f, originRotation.y + UnityEngine.Random.Range(-i, i) * 0.2f, originRotation.z + UnityEngine.Random.Range(-i, i) * 0.2f, originRotation.w + UnityEngine.Random.Range(-i, i) * 0.2f);
            shake_intensity -= shake_decay;
        }
    }
}
