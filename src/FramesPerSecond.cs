/*
 * Shows the average frame rate in an attached GUIText, refreshed every updateInterval seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class FramesPerSecond : MonoBehaviour {
	
	public float updateInterval;
	
	private float accum;
	
	private int frames;
	
	private float timeleft;
	
	public FramesPerSecond() {
		updateInterval = 0.5f;
	}
	
	public virtual void Start () {
		// Without a GUIText the component disables itself, so Update never runs.
		if(!guiText)
		{
			MonoBehaviour.print("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		
		timeleft = updateInterval;
	}
	
	public virtual void Update () {
		timeleft -= Time.deltaTime;
		// Sums per-frame rates scaled by timeScale. At 60 fps and scale 1 each frame adds 60, so
		// accum/frames gives 60.
		accum += Time.timeScale / Time.deltaTime;
		++ frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			string format = System.String.Format("{0:F2}", accum/frames);
			guiText.text =  string.Empty + (format);
			timeleft = updateInterval;
			accum = 0f;
			frames = 0;
		}
	}
}
