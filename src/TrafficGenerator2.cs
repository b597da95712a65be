/*
 * Pooled traffic spawner for two opposite lanes. Start instantiates twelve random cars from
 * trafficList and parks them inactive; generateLeftCar and generateRightCar then reuse pool
 * entries in round-robin order, placing one at a spawn point, pointing it at its first route point
 * and giving VehicleScript its side, path, speed and route length. Both methods share one pool
 * index, so left and right cars take turns from the same twelve. A spawn is skipped while that
 * side's previous car is within 50 units of the spawn point.
 */
#pragma warning disable 108
#pragma warning disable 114
#pragma warning disable 219
#pragma warning disable 162

[System.Serializable]
public class TrafficGenerator2 : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject[] trafficList; //car list we need to be generated..
    /// <summary>
    /// The last car placed on each side, used only for the spacing check.
    /// </summary>
    private UnityEngine.Transform lastRightCar;
    private UnityEngine.Transform lastLeftCar;
    /// <summary>
    /// Created in the constructor so Start can add to it straight away.
    /// </summary>
    private System.Collections.Generic.List<UnityEngine.GameObject> TrafficListGO;
    private int TrafficListIndex;
    public virtual void Start()
    {
        // The pool size is fixed at twelve; when the index wraps, the oldest entry is reused
        // whether or not it is still active.
        for (var i = 0; i < 12; i++)
        {
            // Random.Range with int arguments excludes the upper bound, so the pick stays inside
            // the array.
            var randomCar = UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(trafficList)); //genrate the car from list..
            // Cars are created 100 units above the origin and stay inactive until spawned.
            TrafficListGO.Add((UnityEngine.GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)trafficList[randomCar], new UnityEngine.Vector3((float)0, 100f, (float)0), UnityEngine.Quaternion.identity));
            ((UnityEngine.GameObject)TrafficListGO[i]).SetActive(false);
        }
    }

    public virtual void generateLeftCar(UnityEngine.Transform spawnAt, UnityEngine.Transform lookAt, int speed, int maxWayPoint)
    {
        if ((bool)((UnityEngine.Object)lastLeftCar))
        {
            // The distance is truncated to an int before the check, so 49.9 counts as 49.
            var dist = (int)UnityEngine.Vector3.Distance(((UnityEngine.Component)lastLeftCar).transform.position, ((UnityEngine.Component)spawnAt).transform.position);
            if (dist < 50)
                return; //distance between car cars..
        }
        // The wrap happens here rather than after the increment, so the index can equal Count
        // between calls.
        if (TrafficListIndex >= TrafficListGO.Count)
            TrafficListIndex = 0; //reset back the counter....
        var tempPos = ((UnityEngine.Component)spawnAt).transform.position;
        // The car is lifted 1.2 units above the spawn point.
        tempPos.y = tempPos.y + 1.2f;
        var car = (UnityEngine.GameObject)TrafficListGO[TrafficListIndex];
        car.transform.position = tempPos;
        car.transform.rotation = UnityEngine.Quaternion.identity;
        car.SetActive(true);
        var v = (VehicleScript)car.GetComponent(typeof(VehicleScript));
        v.isLeft = true;
        v.target = lookAt;
        // Left cars follow the LeftPath object; VehicleScript.SetTarget finds route points among
        // its children by number.
        v.leftPath = UnityEngine.GameObject.Find("LeftPath");
        car.transform.LookAt(lookAt);
        // Physics is turned on so VehicleScript can drive the car through its rigidbody velocity.
        car.rigidbody.isKinematic = false;
        v.canMove = true;
        v.movementSpeed = speed;
        // maxWayPoints is the highest route point number, where VehicleScript wraps the route.
        v.maxWayPoints = maxWayPoint;
        this.lastLeftCar = car.transform;
        ((UnityEngine.GameObject)TrafficListGO[TrafficListIndex]).SetActive(true);
        TrafficListIndex++;
    }
	
    public virtual void generateRightCar(UnityEngine.Transform spawnAt, UnityEngine.Transform lookAt, int speed, int maxWayPoint)
    {
        if ((bool)((UnityEngine.Object)lastRightCar))
        {
            var dist = (int)UnityEngine.Vector3.Distance(((UnityEngine.Component)lastRightCar).transform.position, ((UnityEngine.Component)spawnAt).transform.position);
            if (dist < 50)
                return; //distance between car cars..
        }
        UnityEngine.Vector3 tempPos = default(UnityEngine.Vector3);
        if (TrafficListIndex >= TrafficListGO.Count)
            TrafficListIndex = 0; //reset back the counter....
        tempPos = ((UnityEngine.Component)spawnAt).transform.position;
        tempPos.y = tempPos.y + 1.2f;
        var car = (UnityEngine.GameObject)TrafficListGO[TrafficListIndex];
        car.transform.position = tempPos;
        car.transform.rotation = UnityEngine.Quaternion.identity;
        // Unlike the left version, the car is activated only further down, after its settings are
        // in place.
        var v = (VehicleScript)car.GetComponent(typeof(VehicleScript));
        v.isLeft = false;
        v.target = lookAt;
        v.rightPath = UnityEngine.GameObject.Find("RightPath");
        car.transform.LookAt(lookAt);
        car.rigidbody.isKinematic = false;
        v.canMove = true;
        v.movementSpeed = speed;
        v.maxWayPoints = maxWayPoint;
        this.lastRightCar = car.transform;
        ((UnityEngine.GameObject)TrafficListGO[TrafficListIndex]).SetActive(true);
        // The index is shared with generateLeftCar, so the two sides interleave through the pool.
        TrafficListIndex++;
    }

    public TrafficGenerator2() => TrafficListGO = new System.Collections.Generic.List<UnityEngine.GameObject>();
}
