/*
 * Renames direct children in order to numbers counting up from startNumber, such as 1, 2, 3, also
 * in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
[System.Serializable]
public class NameChangerAdder : MonoBehaviour {

	public int startNumber = 1;
	
	public virtual void Start ()
	{
		int i = 0;
		foreach (Transform child in transform){
			child.name = "" + (startNumber + i);
			i++;
		}
		
	}
	
	public virtual void Main ()
	{
	}
	
	
}
