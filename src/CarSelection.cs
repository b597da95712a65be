/*
 * Empty component: Start and Update do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class CarSelection : MonoBehaviour {
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
	}
}
