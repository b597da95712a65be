/*
 * Binds a UISlider on the same object to one of two volumes, chosen by whether the object's name
 * contains "Music" or "Sound". Start and ResetValues copy the volume from Constants into the
 * slider, and musicVolume and fxSound copy the slider value back into Constants and PlayerPrefs.
 */
#pragma warning disable 108
#pragma warning disable 114
#pragma warning disable 219
#pragma warning disable 162

[System.Serializable]
public class Settings : UnityEngine.MonoBehaviour
{
    public UISlider volSlider = default(UISlider);
    public virtual void Start()
    {
        // The public field is overwritten with the slider found on this object.
        volSlider = (UISlider)((UnityEngine.Component)this).gameObject.GetComponent(typeof(UISlider));
        // A name containing "Music" wins; a name containing neither word leaves the slider value
        // unchanged.
        if (((UnityEngine.Object)volSlider).name.Contains("Music"))
            ((UIProgressBar)volSlider).value = Constants.musicVolume;
        else if (((UnityEngine.Object)volSlider).name.Contains("Sound"))
            ((UIProgressBar)volSlider).value = Constants.soundVolume;
    }
	
    public virtual void Update()
    {
    }
	
    public virtual void musicVolume()
    {
        var musicVol = ((UIProgressBar)volSlider).value;
        UnityEngine.PlayerPrefs.SetFloat("MUSIC", musicVol);
        // The music change also goes to the BackgroundMusic object through SetVolume; the sound
        // volume is only stored.
        UnityEngine.GameObject.Find("BackgroundMusic").SendMessage("SetVolume", (object)musicVol);
        Constants.musicVolume = musicVol;
    }
	
    public virtual void fxSound()
    {
        var soundVol = ((UIProgressBar)volSlider).value;
        UnityEngine.PlayerPrefs.SetFloat("SOUND", soundVol);
        Constants.soundVolume = soundVol;
    }
	
    public virtual void ResetValues()
    {
	    if (((UnityEngine.Object)volSlider).name.Contains("Music"))
            ((UIProgressBar)volSlider).value = Constants.musicVolume;
        else if (((UnityEngine.Object)volSlider).name.Contains("Sound"))
            ((UIProgressBar)volSlider).value = Constants.soundVolume;
    }
}
