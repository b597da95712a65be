/*
 * Destroys its own game object deadTime seconds after Awake runs.
 */
using UnityEngine;
[System.Serializable]
public class DeadTime
	: MonoBehaviour
{
	public float deadTime;
	public virtual void Awake() {
	Destroy(gameObject,deadTime);}
	public virtual void Main()
	{
    }
}
