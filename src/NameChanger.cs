using UnityEngine;
[System.Serializable]
[UnityEngine.ExecuteInEditMode]
public class NameChanger : MonoBehaviour
{
	public virtual void Start()
	{
		foreach(Transform child in transform){
			// Keeps the second underscore-separated part. Edit mode runs this too, so names already
			// kept, which have no underscore, are left.
			if (child.name.Contains("_"))
				child.name = child.name.Split(new char[]{"_"[0]})[1];
		}
	}
	public virtual void Main()
	{
    }
}
