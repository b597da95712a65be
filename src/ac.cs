/*
 * On-screen debug spawner: a Generate button in the top-left corner instantiates the traffic
 * prefab half a unit above spawnPointLeft and sets it up as a left-route car that drives toward
 * targetPointLeft at speed 15 along the children of the object named "LP".
 */
#pragma warning disable 108
#pragma warning disable 114
#pragma warning disable 219
#pragma warning disable 162



[System.Serializable]
public class ac : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform spawnPointLeft = default(UnityEngine.Transform);
    public UnityEngine.Transform targetPointLeft = default(UnityEngine.Transform);
    public UnityEngine.GameObject traffic = default(UnityEngine.GameObject);
    public virtual void Start()
    {
    }
	
	
    public virtual void Update()
    {
	
    }
	
    public virtual void OnGUI()
    {
		
        UnityEngine.Vector3 newPos = default(UnityEngine.Vector3);
		
        // GUI.Button reports a press only once even though OnGUI runs several times per frame, so
        // one click spawns one car.
        if (UnityEngine.GUI.Button(new UnityEngine.Rect((float)0, (float)0, (float)150, (float)100), "Generate"))
		{
            newPos = spawnPointLeft.position;
            newPos.y = newPos.y + 0.5f;
            UnityEngine.GameObject t = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(traffic, newPos, UnityEngine.Quaternion.identity);
            VehicleScript vs = (VehicleScript)t.GetComponent(typeof(VehicleScript));
            vs.isLeft = true;
            vs.target = targetPointLeft;
            vs.leftPath = UnityEngine.GameObject.Find("LP");
            t.transform.LookAt(targetPointLeft);
            // Only the pitch from LookAt is cleared, so a spawn point above or below the target
            // does not tilt the car.
            var rotation = t.transform.eulerAngles;
            rotation.x = 0;
            t.transform.eulerAngles = rotation;
            t.rigidbody.isKinematic = false;
            // maxWayPoints is not set here, so the prefab's value decides where the route wraps.
            vs.canMove = true;
            vs.movementSpeed = 15;
        }
    }
	


}
