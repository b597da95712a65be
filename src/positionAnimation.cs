/*
 * Slides an object's local position toward toPos after a delay: Start runs as a coroutine that
 * waits waitTime seconds and then raises playAnimation, and Update moves the chosen axes by speed
 * each frame until the target is passed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class positionAnimation : MonoBehaviour
{
    public Vector2 fromPos;
    public Vector2 toPos;
    public float speed;
    public float waitTime;
    /// <summary>
    /// All four directions share this flag, so whichever axis overshoots first stops movement on
    /// every axis.
    /// </summary>
    private bool playAnimation;
    public bool increaseX;
    public bool decreaseX;
    public bool increaseY;
    public bool decreaseY;
    public AudioClip sound;

    public virtual IEnumerator Start ()
    {
        // Unity runs an IEnumerator Start as a coroutine, so this wait does not block other
        // components.
        yield return new WaitForSeconds (waitTime);
        playAnimation = true;

    }

    public virtual void Update ()
    {
        if(playAnimation)
        {
            if(increaseX)
            {
                // The step is speed per frame with no Time.deltaTime, so motion is faster at
                // higher frame rates. Example: x 0, toPos.x 1, speed 0.3 gives 0.3, 0.6, 0.9, 1.2,
                // and the next frame snaps back to 1 and stops.
                if(transform.localPosition.x < toPos.x)
                {
                    var x = transform.localPosition.x + speed;   
                    var position = transform.localPosition;
                    position.x = x;
                    transform.localPosition= position;
                }
                else if(increaseX)
                {
                    // Snapping happens only after overshooting; if a step lands exactly on toPos,
                    // neither branch acts and playAnimation stays true with nothing moving.
                    if(transform.localPosition.x > toPos.x)
                    {
                        var position = transform.localPosition;     
                        position.x = toPos.x;
                        transform.localPosition = position;
                        playAnimation = false;
                    }
                    
                }
            }
            // Y is handled like X and independently of it, so both axes can move in the same
            // frame.
            if(increaseY)
            {
                if(transform.localPosition.y < toPos.y)
                {
                    var y = transform.localPosition.y + speed;
                    var position = transform.localPosition;
                    position.y = y;
                    transform.localPosition = position;
                }
                else if(increaseY)
                {
                    if(transform.localPosition.y > toPos.y)
                    {
                        var position = transform.localPosition;
                        position.y = toPos.y;
                        transform.localPosition = position;
                        playAnimation = false;
                    }
                }
            }

            if(decreaseX)
            {
                // Mirror of the increase case: steps down while above toPos and snaps up to it
                // once below.
                if(transform.localPosition.x > toPos.x)
                {
                    var x = transform.localPosition.x - speed;  
                    var position = transform.localPosition;
                    position.x = x;
                    transform.localPosition = position;
                }
                else if(decreaseX)
                {
                    if(transform.localPosition.x < toPos.x)
                    {
                        var position = transform.localPosition;
                        position.x = toPos.x;
                        transform.localPosition = position;
                        playAnimation = false;
                    }
                }
            }

            if (decreaseY)
            {
                if(transform.localPosition.y > toPos.y)
                {
                    var y = transform.localPosition.y - speed;
                    var position = transform.localPosition;
                    position.y = y;
                    transform.localPosition = position;
                }
                else if(decreaseY)
                {
                    if(transform.localPosition.y < toPos.y)
                    {
                        var position = transform.localPosition; 
                        position.y = toPos.y;
                        transform.localPosition = position; 
                        playAnimation = false; 
                    }
                }
            }

        }

    }

    public virtual void Main ()
    {
    }
}
