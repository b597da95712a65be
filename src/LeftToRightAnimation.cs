/*
 * Slides the object sideways from startValue back to a local x of zero, easing in over frames.
 */
using System;
using UnityEngine;
[Serializable]
public class LeftToRightAnimation : MonoBehaviour
{
    public int startValue;
    public bool doEveryTime;
    public virtual void Start()
    {
        var position = transform.position;
        position.x = startValue;
        transform.position = position;
    }
    public virtual void Update()
    {
        var localPosition = transform.localPosition;
        // Covers about 6*deltaTime of the remaining distance each frame, so 100 at 60 fps becomes
        // roughly 90; Lerp clamps t at 1, so frames longer than 1/6 second snap straight to zero.
        localPosition.x = Mathf.Lerp(transform.localPosition.x, 0f, 6f * Time.deltaTime);
        transform.localPosition = localPosition;
    }
    public virtual void OnEnable()
    {
        // Without doEveryTime, only Start applies the offset, once.
        if (doEveryTime)
        {
            var position = transform.position;
            position.x = startValue;
            transform.position = position;
        }
    }
}
