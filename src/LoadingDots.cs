using UnityEngine;

[System.Serializable]
public class LoadingDots : MonoBehaviour
{
	public UILabel label;
	public int numberOfDots;
	public new void Start() {
		numberOfDots = 0;
		
	}
	public new void OnEnable() {
		// OnEnable runs before Start, so label is set before the first tick.
		label = (UILabel)gameObject.GetComponent(typeof(UILabel));
		// Started here, not in Start, so the dots run again after OnDisable cancels them.
		InvokeRepeating("doDotChanges",0.3f,0.3f);
	}
	public virtual void doDotChanges() {
		numberOfDots += 1;
		// The label cycles through 1, 2, 3, then 0 dots.
		if (numberOfDots > 3) 
			numberOfDots = 0;
		label.text = string.Empty;
		for (int i = 0; i < numberOfDots; i++)
			label.text = label.text + " . ";
	}
	public new virtual void Update() {
		Debug.Log(numberOfDots + "Called");
	}
	public new void OnDisable() {
		CancelInvoke ();
	}
}
