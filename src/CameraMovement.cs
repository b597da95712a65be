/*
 * Moves this object two units toward negative z each time the right mouse button is released.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraMovement : MonoBehaviour {
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
		if(UnityEngine.Input.GetMouseButtonUp(1))
 		{
			float a = transform.position.z - 2;
			Vector3 p = transform.position;
			p.z = a;
			
			transform.position = p;
 		}
	}
}
