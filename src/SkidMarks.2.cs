/*
 * Per-wheel skid effect: each frame it reads the wheel's ground contact and turns the skid-mark
 * object and skid sound on when the sideways slip magnitude exceeds 1, and off when it drops to
 * 0.75 or less. Between those values the previous state is kept, so the effect does not flicker
 * around a single threshold. Sound changes are skipped while time is stopped or the car's root
 * rigidbody is kinematic.
 */
#pragma warning disable 108
#pragma warning disable 114
#pragma warning disable 219
#pragma warning disable 162

[System.Serializable]
public class SkidMarks : UnityEngine.MonoBehaviour
{
    public UnityEngine.WheelCollider CorrespondingCollider; //The WheelCollider whose skidmarks we want
    public UnityEngine.GameObject skidMarkPrefab;
    public bool playSound; //to Check if the Game was paused.
    public UnityEngine.GameObject skidSound;
    public virtual void Start()
    {
        skidMarkPrefab.gameObject.active = false;
    }
	
    public virtual void Update()
    {
        if (UnityEngine.Time.timeScale == 0 || ((UnityEngine.Component) ((UnityEngine.Component)this).transform.root).rigidbody.isKinematic)
            playSound = false; // mute sound..
        else
            playSound = true;

        UnityEngine.WheelHit correspondingGroundHit;
        correspondingGroundHit = default(UnityEngine.WheelHit);
        CorrespondingCollider.GetGroundHit(out correspondingGroundHit);
        // Example: a slip of 0.9 after 1.2 leaves the marks on; they turn off only at 0.75 or
        // below.
        if (UnityEngine.Mathf.Abs(correspondingGroundHit.sidewaysSlip) > 1)
        {
            if (playSound)
                skidSound.SetActive(true);
            skidMarkPrefab.gameObject.active = true;
        }
        else if (UnityEngine.Mathf.Abs(correspondingGroundHit.sidewaysSlip) <= 0.75f)
        {
            if (playSound)
                skidSound.SetActive(false);
            skidMarkPrefab.gameObject.active = false;
        }
    }
}
