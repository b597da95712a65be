/*
 * Traffic car driver. Each FixedUpdate, while canMove is set and a target exists, it sets the
 * rigidbody velocity along its forward axis at a speed easing toward movementSpeed, spins the tyre
 * objects, and turns toward the target route point. Within 10 units of the target it moves on to
 * the next numbered point on leftPath or rightPath, counting down on the left route and up on the
 * right, and wrapping at maxWayPoints. A collision with the player car or other traffic parks and
 * deactivates it two seconds later, and rocks or off-track ground do so at once.
 */
#pragma warning disable 108
#pragma warning disable 114
#pragma warning disable 219
#pragma warning disable 162

[System.Serializable]
public class VehicleScript : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform target = default(UnityEngine.Transform);
    public UnityEngine.GameObject center = default(UnityEngine.GameObject);
    public UnityEngine.GameObject[] tyres;
    public float rotationSpeed = default(float);
    public float movementSpeed = default(float);
    public UnityEngine.GameObject rightPath = default(UnityEngine.GameObject);
    public UnityEngine.GameObject leftPath = default(UnityEngine.GameObject);
    public bool isLeft = default(bool);
    public bool canMove = default(bool);
    public int maxWayPoints = default(int);
    /// <summary>
    /// Stored boxed as object and unboxed again in rotateTowardsTarget.
    /// </summary>
    private object angle;
    /// <summary>
    /// The current speed, starting at 1 in Start and eased toward movementSpeed.
    /// </summary>
    private float speed;
    public virtual void Start()
    {
        speed = 1f;
    }
	
    public virtual void OnCollisionEnter(UnityEngine.Collision collision)
    {
        if (collision.gameObject.tag == "PlayerCar")
        {
            // Only a player hit stops the car at once; after a traffic hit it keeps driving until
            // InactiveMe runs.
            canMove = false;
            // Invoke counts scaled time, so a pause delays the deactivation.
            this.Invoke("InactiveMe", 2f);
        }
        if (collision.gameObject.tag == "Rock" || collision.gameObject.tag == "OffTrack")
        {
            ((UnityEngine.Component)this).gameObject.transform.position = new UnityEngine.Vector3((float)0, 100f, (float)0);
            ((UnityEngine.Component)this).gameObject.transform.Rotate((float)0, (float)0, (float)0);
            ((UnityEngine.Component)this).gameObject.SetActive(false);
        }
        if (collision.gameObject.tag == "Traffic")
            this.Invoke("InactiveMe", 2f);
    }
	
    /// <summary>
    /// Moves the car to the parking spot used at creation and deactivates it; Rotate with zero
    /// angles leaves the rotation unchanged.
    /// </summary>
    public virtual void InactiveMe()
    {
        ((UnityEngine.Component)this).gameObject.transform.position = new UnityEngine.Vector3((float)0, 100f, (float)0);
        ((UnityEngine.Component)this).gameObject.transform.Rotate((float)0, (float)0, (float)0);
        ((UnityEngine.Component)this).gameObject.SetActive(false);
    }
	
    public virtual void findNext()
    {
        var next = 0;
        if (isLeft)
        {
            // Route points are named by number, so the target's name gives its index. With
            // maxWayPoints 82, point 1 leads to 82 on the left route, and point 82 leads to 1 on
            // the right route.
            next = UnityScript.Lang.UnityBuiltins.parseInt(((UnityEngine.Object)target).name) - 1;
            if (next == 0)
                next = maxWayPoints;
        }
        else
        {
            next = UnityScript.Lang.UnityBuiltins.parseInt(((UnityEngine.Object)target).name) + 1;
            if (next == (maxWayPoints + 1))
                next = 1;
        }
        this.SetTarget(next);
    }
	
    public virtual void SetTarget(int num)
    {
        // num is turned into a string and looked up among the path's direct children.
        if (isLeft)
            target = leftPath.transform.FindChild(Boo.Lang.Runtime.RuntimeServices.op_Addition((object)num, string.Empty));
        else
            target = rightPath.transform.FindChild(Boo.Lang.Runtime.RuntimeServices.op_Addition((object)num, string.Empty));
        // When no child has that number, the car is destroyed.
        if (!((bool)((UnityEngine.Object)target)))
            UnityEngine.Object.Destroy(((UnityEngine.Object)((UnityEngine.Component)this).gameObject));
    }
	
    public virtual void FixedUpdate()
    {
        // A car whose target ran out is destroyed only at the end of the frame, so it stops here.
        if (canMove && (bool)((UnityEngine.Object)target))
        {
            // Keeping the current vertical velocity leaves gravity to the physics engine; only
            // horizontal motion is set.
            var v = ((UnityEngine.Component)this).transform.forward * speed;
            v.y = ((UnityEngine.Component)this).rigidbody.velocity.y;
            ((UnityEngine.Component)this).rigidbody.velocity = v;
            // Lerp by deltaTime closes that fraction of the gap each step; with a 0.02 s step,
            // speed 1 and movementSpeed 15 give 1.28.
            speed = UnityEngine.Mathf.Lerp(speed, movementSpeed, 1 * UnityEngine.Time.deltaTime);
            if (UnityEngine.Time.deltaTime != 0)
                rotateTyres();
            var dist = UnityEngine.Vector3.Distance(((UnityEngine.Component)this).transform.position, ((UnityEngine.Component)target).transform.position);
            // findNext can leave target null when the next point is missing, which the check below
            // handles.
            if (dist < 10)
                this.findNext();
            if ((bool)((UnityEngine.Object)target))
                this.rotateTowardsTarget();
        }
    }
	
    /// <summary>
    /// A coroutine that destroys the car 2.5 scaled seconds after it is started.
    /// </summary>
    public virtual System.Collections.IEnumerator DestroyItSelf()
    {
        yield return new UnityEngine.WaitForSeconds(2.5f);
        UnityEngine.Object.Destroy(((UnityEngine.Object)((UnityEngine.Component)this).gameObject));
    }
	
    public virtual void rotateTowardsTarget()
    {
        // The target position in the car's local space, where z is forward and x is right.
        var localTarget = ((UnityEngine.Component)this).transform.InverseTransformPoint(((UnityEngine.Component)target).transform.position);
        // The heading error is converted from radians to degrees.
        angle = ((object)(UnityEngine.Mathf.Atan2(localTarget.x, localTarget.z) * UnityEngine.Mathf.Rad2Deg));
        UnityEngine.Vector3 euler;
        euler = new UnityEngine.Vector3((float)0, Boo.Lang.Runtime.RuntimeServices.UnboxSingle(angle), (float)0);
        // A target straight ahead gives 0 and one directly to the right gives 90; scaling by
        // deltaTime makes this a per-step turn, so at 0.02 s a 90 degree error turns the car 1.8
        // degrees.
        UnityEngine.Quaternion rotdif = UnityEngine.Quaternion.Euler(euler * UnityEngine.Time.deltaTime);
        ((UnityEngine.Component)this).rigidbody.MoveRotation(((UnityEngine.Component)this).rigidbody.rotation * rotdif);
    }
	
    public virtual void rotateTyres()
    {
	    // Exactly four tyre entries are read; each turns around its local x axis by the current
	    // speed in degrees per step.
	    for (var i = 0; i < 4; i++)
            tyres[i].transform.Rotate(speed, (float)0, (float)0);
    }
	
    public virtual void StrikeHorn()
    {
        // Only left-route cars play the horn, at the shared sound volume.
        if (isLeft)
        {
            ((UnityEngine.Component)this).audio.volume = Constants.soundVolume;
            ((UnityEngine.Component)this).audio.Play();
        }
    }
}
