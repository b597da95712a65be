/*
 * When this trigger collider touches an object tagged Traffic, it sends that object a StrikeHorn
 * message.
 */
using UnityEngine;
[System.Serializable]
public class FrontHornScript : MonoBehaviour
{
	public virtual void Start()
	{
    }
	public virtual void Update()
	{
    }
	public virtual void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Traffic")  other.gameObject.SendMessage("StrikeHorn");
	}
	public virtual void Main()
	{
    }
}
