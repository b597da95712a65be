/*
 * Pop-in scale animation whose upper limit depends on the camera aspect: Start sets the x and y
 * scale to fromScale, and each frame Update adds addFactor to both, then clamps each axis at 0.8
 * when the aspect text contains "1.3" and at 1 otherwise. The z scale is never changed, and growth
 * is per frame, so its speed follows frame rate.
 */
#pragma warning disable 108
#pragma warning disable 114
#pragma warning disable 219
#pragma warning disable 162

[System.Serializable]
public class WinLossScaleAnimator : UnityEngine.MonoBehaviour
{
    public float fromScale = default(float);
    public float addFactor = default(float);
    public UnityEngine.Camera cam = default(UnityEngine.Camera);
    public virtual void Start()
    {
        var scale = ((UnityEngine.Component)this).transform.localScale;
        scale.x = fromScale;
        ((UnityEngine.Component)this).transform.localScale = scale;
        scale = ((UnityEngine.Component)this).transform.localScale;
        scale.y = fromScale;
        ((UnityEngine.Component)this).transform.localScale = scale;
    }
	
    public virtual void Update()
    {
        float grownX = ((UnityEngine.Component)this).transform.localScale.x + addFactor;
        var scale = ((UnityEngine.Component)this).transform.localScale;
        scale.x = grownX;
        ((UnityEngine.Component)this).transform.localScale = scale;
        float grownY = ((UnityEngine.Component)this).transform.localScale.y + addFactor;
        scale = ((UnityEngine.Component)this).transform.localScale;
        scale.y = grownY;
        ((UnityEngine.Component)this).transform.localScale = scale;
	    // The aspect is formatted with the invariant culture so the decimal separator is a dot on
	    // any device locale. The text test matches 1.3333 for a 4:3 screen, and also any value
	    // such as 1.35 whose text contains "1.3"; 16:9 gives 1.777 and uses the limit 1.
	    if (System.Convert.ToString(cam.aspect, System.Globalization.CultureInfo.InvariantCulture).Contains("1.3"))
        {
            // Each axis is clamped on its own; because Start gives x and y the same value, both
            // reach the limit on the same frame.
            if (((UnityEngine.Component)this).transform.localScale.x > 0.8f)
            {
                scale = ((UnityEngine.Component)this).transform.localScale;
                scale.x = 0.8f;
                ((UnityEngine.Component)this).transform.localScale = scale;
	        }
            if (((UnityEngine.Component)this).transform.localScale.y > 0.8f)
            {
                scale = ((UnityEngine.Component)this).transform.localScale;
                scale.y = 0.8f;
                ((UnityEngine.Component)this).transform.localScale = scale;
	        }
        }
        else
        {
            if (((UnityEngine.Component)this).transform.localScale.x > 1)
            {
                scale = ((UnityEngine.Component)this).transform.localScale;
                scale.x = 1;
                ((UnityEngine.Component)this).transform.localScale = scale;
	        }
            if (((UnityEngine.Component)this).transform.localScale.y > 1)
            {
                scale = ((UnityEngine.Component)this).transform.localScale;
                scale.y = 1;
                ((UnityEngine.Component)this).transform.localScale = scale;
	        }
        }
    }
}
