/*
 * Each frame faces this object toward the main camera, then clears the rotation's x and z parts so
 * only a turn about the vertical axis remains.
 */
using UnityEngine;






[System.Serializable]
public class GemLookAt : MonoBehaviour {

	public Transform mainCam;

	public virtual void Start ()
	{
		mainCam = Camera.mainCamera.transform;
	}
	
	public virtual void Update ()
	{
		transform.LookAt(mainCam);
		Quaternion newRotation = transform.rotation;
		newRotation.x = 0;

        transform.rotation = newRotation;
		
		newRotation = transform.rotation;
		newRotation.z = 0;
		
		transform.rotation = newRotation;
	}
	
	public virtual void Main ()
	{
	}
}
