/*
 * Builds tyre skid marks as one mesh from a ring buffer of maxMarks sections. AddSkidMark stores a
 * section and returns its running index. The caller passes that index back as lastIndex so the
 * next section joins it into a quad; -1 starts a new strip. LateUpdate rebuilds the whole mesh
 * only in frames where marks were added, fading older quads out.
 */
using UnityEngine;
[System.Serializable]
[UnityEngine.RequireComponent(typeof(MeshFilter))]
[UnityEngine.RequireComponent(typeof(MeshRenderer))]
public class Skidmarks
	: MonoBehaviour
{
	/// <summary>
	/// Section n is stored in slot n % maxMarks, so after maxMarks sections the oldest are
	/// overwritten.
	/// </summary>
	public int maxMarks = 1024;
	public float groundOffset = 0.02f;
	public float minDistance = 0.1f;
	int indexShift;
	/// <summary>
	/// Total sections ever added; it keeps growing past maxMarks.
	/// </summary>
	int numMarks;
	private markSection[] skidmarks;
	private bool updated = false;
	public virtual void  Awake()
	{
		skidmarks = new markSection[maxMarks];
		for (int i = 0; i < maxMarks; i++)
			skidmarks[i] = new markSection();
		MeshFilter meshFilter = this.GetComponent(typeof(MeshFilter)) as MeshFilter;
		if (meshFilter.mesh == null)
			meshFilter.mesh = new Mesh();
	}
	/// <summary>
	/// Intensity above 1 is clamped. Below 0 nothing is stored and -1 is returned, so a caller
	/// passing that back starts a new strip.
	/// </summary>
	public virtual int AddSkidMark(Vector3 pos, Vector3 normal, float intensity, float width, int lastIndex)
	{
		if (intensity > 1)
			intensity = 1;
		if (intensity < 0)
			return - 1;
		markSection curr = skidmarks[numMarks % maxMarks];
		curr.pos = pos + normal * groundOffset;
		curr.normal = normal;
		curr.intensity = intensity;
		curr.lastIndex = lastIndex;
		if (lastIndex != - 1)
		{
			markSection lastSection = skidmarks[lastIndex % maxMarks];
			Vector3 dir = curr.pos - lastSection.pos;
			// The edge direction is perpendicular to travel and to the normal; width 0.4 puts each
			// edge 0.2 from the centre.
			Vector3 right = Vector3.Cross(dir, normal).normalized;
			curr.posl = curr.pos + right * width * 0.5f;
			curr.posr = curr.pos - right * width * 0.5f;
			curr.tangent = new Vector4(right.x, right.y, right.z, 1);
			// The first section of a strip had no direction when added, so it takes this section's
			// tangent and edge points.
			if (lastSection.lastIndex == - 1)
			{
				lastSection.tangent = curr.tangent;
				lastSection.posl = curr.pos + right * width * 0.5f;
				lastSection.posr = curr.pos - right * width * 0.5f;
			}
		}
		numMarks += 1;
		updated = true;
		return numMarks - 1;
	}
	public virtual void  LateUpdate()
	{
		if (!updated)
			return;
		updated = false;
		MeshFilter filter = this.GetComponent(typeof(MeshFilter)) as MeshFilter;
		Mesh mesh = filter.mesh;
		mesh.Clear();
		int triangleCount = 0;
		for (int i = 0; (i < numMarks && i < maxMarks); i++)
		{
			// Counts sections whose predecessor is newer than numMarks - maxMarks and so is not
			// overwritten; each becomes a quad of 4 vertices and 6 indices.
			if (skidmarks[i].lastIndex != - 1 && skidmarks[i].lastIndex > numMarks - maxMarks)
				triangleCount++;
		}
		Vector3[] vertices = new Vector3[triangleCount * 4];
		Vector3[] normals = new Vector3[triangleCount * 4];
		Vector4[] tangents = new Vector4[triangleCount * 4];
		Color[] colors = new Color[triangleCount * 4];
		Vector2[] uvs = new Vector2[triangleCount * 4];
		int[] triangles = new int[triangleCount * 6];
		triangleCount = 0;
		for (int i = 0; (i < numMarks && i < maxMarks); i++)
		{
			if (skidmarks[i].lastIndex != - 1 && skidmarks[i].lastIndex > numMarks - maxMarks)
			{
				markSection curr = skidmarks[i];
				markSection last = skidmarks[curr.lastIndex % maxMarks];
				vertices[triangleCount * 4 + 0] = last.posl;
				vertices[triangleCount * 4 + 1] = last.posr;
				vertices[triangleCount * 4 + 2] = curr.posl;
				vertices[triangleCount * 4 + 3] = curr.posr;
				normals[triangleCount * 4 + 0] = last.normal;
				normals[triangleCount * 4 + 1] = last.normal;
				normals[triangleCount * 4 + 2] = curr.normal;
				normals[triangleCount * 4 + 3] = curr.normal;
				tangents[triangleCount * 4 + 0] = last.tangent;
				tangents[triangleCount * 4 + 1] = last.tangent;
				tangents[triangleCount * 4 + 2] = curr.tangent;
				tangents[triangleCount * 4 + 3] = curr.tangent;
				// Alpha fades with the predecessor's age. With maxMarks 1024 and numMarks 2000,
				// index 976 gives 0, and 1488 or newer gives full intensity.
				float fade = Mathf.InverseLerp(numMarks - maxMarks, numMarks - maxMarks / 2, curr.lastIndex);
				colors[triangleCount * 4 + 0] = new Color(0, 0, 0, last.intensity * fade);
				colors[triangleCount * 4 + 1] = new Color(0, 0, 0, last.intensity * fade);
				colors[triangleCount * 4 + 2] = new Color(0, 0, 0, curr.intensity * fade);
				colors[triangleCount * 4 + 3] = new Color(0, 0, 0, curr.intensity * fade);
				uvs[triangleCount * 4 + 0] = new Vector2(0, 0);
				uvs[triangleCount * 4 + 1] = new Vector2(1, 0);
				uvs[triangleCount * 4 + 2] = new Vector2(0, 1);
				uvs[triangleCount * 4 + 3] = new Vector2(1, 1);
				// Index order 0,2,1 and 2,3,1 sets the winding of the quad's two triangles.
				triangles[triangleCount * 6 + 0] = triangleCount * 4 + 0;
				triangles[triangleCount * 6 + 2] = triangleCount * 4 + 1;
				triangles[triangleCount * 6 + 1] = triangleCount * 4 + 2;
				triangles[triangleCount * 6 + 3] = triangleCount * 4 + 2;
				triangles[triangleCount * 6 + 5] = triangleCount * 4 + 1;
				triangles[triangleCount * 6 + 4] = triangleCount * 4 + 3;
				triangleCount++;
			}
		}
		// Vertices are assigned before triangles, because Unity checks triangle indices against
		// the current vertex count.
		mesh.vertices = vertices;
		mesh.normals = normals;
		mesh.tangents = tangents;
		mesh.triangles = triangles;
		mesh.colors = colors;
		mesh.uv = uvs;
	}
	public virtual void Main()
	{
    }
}
