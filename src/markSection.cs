using UnityEngine;
/// <summary>
/// One section of a skid mark strip in Skidmarks' ring buffer: its centre, surface normal, left and
/// right edges, tangent, strength, and the number of the section before it (-1 starts a strip).
/// </summary>
[System.Serializable]
public class markSection
{
	public Vector3 pos = Vector3.zero;
	public Vector3 normal = Vector3.zero;
	public Vector4 tangent = new Vector4(0, 0, 0, 0);
	public Vector3 posl = Vector3.zero;
	public Vector3 posr = Vector3.zero;
	public float intensity = 0.0f;
	public int lastIndex = 0;
}
