// Stand-in for the vehicle-physics package: the fields that the scripts set on its car controller and
// input component, and its following camera, which they only switch off and on. The host program
// does the driving (see example/).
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
}
