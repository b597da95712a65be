/*
 * Pop-in scale animation: Start sets the x and y scale to fromScale, and every frame Update adds
 * addFactor to both and clamps each at 1, leaving z untouched. Growth is per frame rather than per
 * second, so its speed depends on frame rate; for example, fromScale 0.5 and addFactor 0.05 reach
 * full size after 10 frames.
 */
#pragma warning disable 108
#pragma warning disable 114
#pragma warning disable 219
#pragma warning disable 162

[System.Serializable]
public class ScaleAnimator : UnityEngine.MonoBehaviour
{
    public float fromScale = default(float);
    public float addFactor = default(float);
    public virtual void OnEnable()
    {
    }
	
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
        // localScale returns a copy, so each axis is changed on a local value and written back.
        float grownX = ((UnityEngine.Component)this).transform.localScale.x + addFactor;
        var scale = ((UnityEngine.Component)this).transform.localScale;
        scale.x = grownX;
        ((UnityEngine.Component)this).transform.localScale = scale;
        float grownY = ((UnityEngine.Component)this).transform.localScale.y + addFactor;
        scale = ((UnityEngine.Component)this).transform.localScale;
        scale.y = grownY;
        ((UnityEngine.Component)this).transform.localScale = scale;
	    // Each axis is clamped separately; a negative addFactor would shrink the object with no
	    // lower bound.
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
