using UnityEngine;
[System.Serializable]
[UnityEngine.ExecuteInEditMode]
public class NameChanger : MonoBehaviour
{
	public virtual void Start()
	{
		foreach(Transform child in transform){
			// Keeps the second underscore-separated part; names without an underscore throw.
			child.name = child.name.Split(new char[]{"_"[0]})[1];
		}
	}
	public virtual void Main()
	{
    }
}
