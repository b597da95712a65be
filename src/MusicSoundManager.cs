/*
 * Plays the attached audio at Constants.musicVolume, silenced while Time.timeScale is zero;
 * SetVolume changes the level used otherwise.
 */
using UnityEngine;

[System.Serializable]
public class MusicSoundManager : MonoBehaviour {

   public float volume = 0;
    public virtual void Awake ()
    {
        volume = 0;
    }
	
	public virtual void Start ()
	{
		volume = Constants.musicVolume;
		audio.Play();
	}
	
	public virtual void Update ()
	{
		if(Time.timeScale == 0) audio.volume = 0;
		else audio.volume = volume;
	}
	
	public virtual void SetVolume ( float vol  ){
		volume = vol;
	}
	
	public virtual void Main ()
	{
	}
}
