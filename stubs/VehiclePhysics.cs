// Stand-in for the vehicle-physics package: the fields that the scripts set on its car controller,
// input component and following camera. The host program does the driving (see example/).
using UnityEngine;

public class CarControl : MonoBehaviour
{
	public float steerInput, motorInput, maxSpeed;
}

public class CarMain : MonoBehaviour
{
	public bool canSendInput, tiltEnabled;
}

public class CamSmoothFollow : MonoBehaviour
{
	public Transform target;
}
