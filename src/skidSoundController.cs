/*
 * Keeps a skid audio source in line with the shared sound volume: it starts silent in Awake, and
 * each frame it copies Constants.soundVolume and deactivates its own object while time is stopped.
 */
#pragma warning disable 108
#pragma warning disable 114
#pragma warning disable 219
#pragma warning disable 162

[System.Serializable]
public class SkidSoundController : UnityEngine.MonoBehaviour
{
    public float vloume;
    public virtual void Start()
    {
    }
	
    public virtual void Update()
    {
        // Once the object is deactivated, Update no longer runs, so it stays off until something
        // else reactivates it.
        if (UnityEngine.Time.timeScale == 0)
            ((UnityEngine.Component)this).gameObject.SetActive(false);
        ((UnityEngine.Component)this).audio.volume = Constants.soundVolume; //added for volume controller..
    }
	
    public virtual void Awake()
    {
        ((UnityEngine.Component)this).audio.volume = 0; //initial volume for skidding
    }
}
