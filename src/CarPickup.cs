using UnityEngine;

/// <summary>
/// Sits on the player car. A gem that the car drives through is hidden and counted by the HUD
/// after its animation; a heart takes off one damage level, counts a health kit and goes.
/// </summary>
[System.Serializable]
public class CarPickup : MonoBehaviour {

	public HUDValues hud;

	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Gem")
		{
			other.gameObject.SetActive(false);
			hud.StartCoroutine(hud.gemCount());
		}
		else if (other.gameObject.tag == "Health")
		{
			((CarCollisionTester)GetComponent(typeof(CarCollisionTester))).RecoverHealth();
			hud.increaseHealthKitCount();
			Destroy(other.gameObject);
		}
	}
}
