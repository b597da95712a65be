/*
 * Draws an on-screen Click button that sends ConnectToPlaySertivce to this object. It logs when
 * PlayerConnectd or PlayerDisconected messages arrive.
 */
using UnityEngine;
[System.Serializable]
public class JSUseExample : MonoBehaviour
{
	public virtual void Start()
	{
    }
	public virtual void OnGUI() {
		if(GUI.Button(new Rect(10, 70, 200, 70), "Click")){
			gameObject.SendMessage("ConnectToPlaySertivce");
		}
	}
	public virtual void PlayerConnectd()
	{
		Debug.Log("Player Connected Event received");
    }
	public virtual void PlayerDisconected()
	{
		Debug.Log("Player Disconected Event received");
    }
	public virtual void Main()
	{
    }
}
