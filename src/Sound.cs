/*
 * Applies saved volumes at start: the music volume to this object's AudioSource and the sound
 * volume to the car source. GetFloat returns 0 for a key that was never saved, so both start muted
 * in that case.
 */
#pragma warning disable 108
#pragma warning disable 114
#pragma warning disable 219
#pragma warning disable 162

[System.Serializable]
public class Sound : UnityEngine.MonoBehaviour
{
    public UnityEngine.AudioSource car = default(UnityEngine.AudioSource);
    public virtual void Start()
    {
        var musicVol = UnityEngine.PlayerPrefs.GetFloat("MUSIC");
        var sfxVol = UnityEngine.PlayerPrefs.GetFloat("SOUND");
        ((UnityEngine.Component)this).audio.volume = musicVol;
        ((UnityEngine.Component)car).audio.volume = sfxVol;
	}
	
    public virtual void Update()
    {
    }
}
