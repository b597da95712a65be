// Stand-in for the NGUI widgets that the scripts use: labels, sprites, progress bars and sliders,
// buttons, panels and anchors, with only the members the scripts and the host call. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
	public Color gradientTop = Color.white, gradientBottom = Color.white;
}

public class UISprite : MonoBehaviour
{
	public string spriteName = string.Empty;
	public int depth;
}

/// <summary>A method that a widget's event calls.</summary>
public class EventDelegate
{
	public delegate void Callback();
	readonly Callback call;

	public EventDelegate(Callback call) => this.call = call;

	public void Execute() => call();
}

public class UIProgressBar : MonoBehaviour
{
	float current;
	/// <summary>Called whenever value changes, by the player or by a script.</summary>
	public List<EventDelegate> onChange = new List<EventDelegate>();

	public float value
	{
		get => current;
		set
		{
			if (current == value) return;
			current = value;
			foreach (var change in onChange) change.Execute();
		}
	}
}

public class UISlider : UIProgressBar
{
	/// <summary>The old name of value.</summary>
	public float sliderValue { get => value; set => this.value = value; }
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UIPanel : MonoBehaviour
{
	public Vector2 clipOffset;
}

public class UIAnchor : MonoBehaviour
{
	public Vector2 relativeOffset;
}
