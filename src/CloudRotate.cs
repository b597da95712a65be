/*
 * Spins this object about its own vertical axis at five degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public class CloudRotate : MonoBehaviour {
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
		
		transform.RotateAround(transform.position,Vector3.up,5*Time.deltaTime);
	}
}
