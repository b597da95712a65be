// Stand-in for the NGUI widgets that the scripts use: labels, sprites, progress bars and sliders,
// buttons, panels and anchors, with only the members the scripts call. Nothing is drawn.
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

public class UIProgressBar : MonoBehaviour
{
	public float value;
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
