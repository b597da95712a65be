/*
 * Sends WonRescueMode to the HUD and to the car found at Start when a PlayerCar-tagged object
 * first enters this trigger.
 */
using UnityEngine;

[System.Serializable]
public class GameEndCollider : MonoBehaviour {

	public GameObject car;
	public GameObject hud;
	public bool actionDone;
	
	public virtual void Start ()
	{
		car = GameObject.Find(Constants.currentVehicleName);
		actionDone = false;
	}
	
	public virtual void OnTriggerEnter (Collider other)
	{
		if ((other.gameObject.tag == "PlayerCar") && !actionDone)
        {
			// Set first so that later entries are ignored.
			actionDone = true;
			hud.SendMessage("WonRescueMode");
			car.SendMessage("WonRescueMode");
		}
	}
	
	public virtual void Main ()
	{
	}
}
