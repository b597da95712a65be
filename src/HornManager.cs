/*
 * viewFront casts six 40-unit rays from center and sends StrikeHorn to each Traffic-tagged object
 * they hit.
 */
using UnityEngine;

[System.Serializable]
public class HornManager : MonoBehaviour {

	//Setting Game Objects
	public GameObject center;
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
	}
	
	public virtual void viewFront ()
	{
		var fwd = transform.localRotation * Vector3.forward * 40;
		
		fwd.y-=2;
		fwd.z-=3;
		
		var Hit = default(RaycastHit);
		
		for(int i = 0;i<6;i++){
			Debug.DrawRay(center.transform.position, fwd, Color.green);
			if (Physics.Raycast(center.transform.position, fwd, out Hit, 40))
				if(Hit.transform.tag == "Traffic")
					Hit.transform.gameObject.SendMessage("StrikeHorn");
			// Each ray's z grows by 1.5, spanning 7.5 units over the six casts.
			fwd.z+=1.5f;
		}
	}
	
	public virtual void Main ()
	{
	}
}
