// Stand-in for the Unity engine's built-in components: sound, plain rigid bodies, colliders and
// ray casts, renderers, camera, mesh and animator. No physics engine and no renderer: bodies move
// by their velocity, and contacts come from the host (Host.Collide, Host.Trigger).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object { }
	public class Texture : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1, pitch = 1;
		public bool isPlaying { get; private set; }
		public int oneShots;
		public void Play() => isPlaying = true;
		public void Pause() => isPlaying = false;
		public void PlayOneShot(AudioClip clip, float volumeScale) => oneShots++;
		/// <summary>
		/// Plays nothing and creates no object in this stub, unlike Unity, which makes a temporary
		/// object that plays the clip at that point.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
		public void MoveRotation(Quaternion rot) => transform.rotation = rot;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	/// <summary>An axis-aligned box around the transform's position, for Physics.Raycast.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
	}

	public struct WheelHit
	{
		public float sidewaysSlip;
	}

	public class WheelCollider : Collider
	{
		/// <summary>Set by the host standing in for the wheel physics.</summary>
		public WheelHit hit;
		/// <summary>
		/// Always reports ground contact in this stub; Unity's GetGroundHit gives false when the
		/// wheel touches nothing.
		/// </summary>
		public bool GetGroundHit(out WheelHit hit)
		{
			hit = this.hit;
			return true;
		}
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		/// <summary>The nearest active, enabled box collider that the ray crosses within distance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = default;
			var dir = direction.normalized;
			float best = distance;
			bool found = false;
			// Only box colliders are tested, as boxes aligned with the world axes; Unity's ray
			// cast tests every collider type in its own rotation.
			foreach (var box in Scene.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<BoxCollider>().Where(b => b.enabled && !b.destroyed))
			{
				var c = box.transform.position + box.center;
				var s = Vector3.Scale(box.size, box.transform.localScale) / 2;
				float near = 0, far = best;
				if (!Slab(origin.x, dir.x, c.x - s.x, c.x + s.x, ref near, ref far) ||
					!Slab(origin.y, dir.y, c.y - s.y, c.y + s.y, ref near, ref far) ||
					!Slab(origin.z, dir.z, c.z - s.z, c.z + s.z, ref near, ref far)) continue;
				best = near;
				found = true;
				hitInfo = new RaycastHit { transform = box.transform };
			}
			return found;
		}

		static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
		{
			if (Mathf.Abs(d) < 1e-6f) return o >= min && o <= max;
			float a = (min - o) / d, b = (max - o) / d;
			if (a > b) { var t = a; a = b; b = t; }
			near = a > near ? a : near;
			far = b < far ? b : far;
			return near <= far;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
	}

	public class Camera : Behaviour
	{
		public float aspect = 16f / 9f;
		/// <summary>The first enabled camera tagged "MainCamera".</summary>
		public static Camera main => Scene.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
		public static Camera mainCamera => main;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
		public Vector4[] tangents = new Vector4[0];
		public Color[] colors = new Color[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public void Clear()
		{
			vertices = normals = new Vector3[0];
			tangents = new Vector4[0];
			colors = new Color[0];
			uv = new Vector2[0];
			triangles = new int[0];
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
	}
}
