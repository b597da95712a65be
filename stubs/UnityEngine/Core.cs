// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with the lifecycle messages, SendMessage, Find, tags, activation,
// Instantiate and Destroy as Unity does them. Host.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = string.Empty;
		public virtual string name { get => objectName; set => objectName = value; }

		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other ? this == other : o == null && !this;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		public static Object Instantiate(Object original) => Scene.Clone(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
			Scene.Clone(original, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Scene.Clone(original, null, null);
		public static void Destroy(Object obj) => Destroy(obj, 0);
		public static void Destroy(Object obj, float delay)
		{
			if (!obj) return;
			// With no delay the object is destroyed at once, so it already reads as null on the
			// next line; Unity's Destroy waits until the end of the current Update loop before
			// destroying.
			if (delay > 0) Scene.destroyLater.Add((obj, Time.time + delay));
			else Scene.DestroyNow(obj);
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;
		bool self = true;
		/// <summary>
		/// Any string is accepted here; in Unity, setting a tag that is not defined in the Tag
		/// Manager throws.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			this.inScene = inScene;
			transform = new Transform();
			Attach(transform);
			if (inScene) Scene.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => self;
		public bool activeInHierarchy => inScene && !destroyed && self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>The old property: reads activeInHierarchy, writes like SetActive.</summary>
		public bool active { get => activeInHierarchy; set => SetActive(value); }

		public void SetActive(bool value)
		{
			if (self == value) return;
			var before = Scene.ActiveTree(this);
			self = value;
			Scene.Switched(before, Scene.ActiveTree(this));
		}

		public void SetActiveRecursively(bool value)
		{
			var before = Scene.ActiveTree(this);
			foreach (var t in transform.Subtree()) t.gameObject.self = value;
			Scene.Switched(before, Scene.ActiveTree(this));
		}

		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public AudioSource audio => GetComponent<AudioSource>();

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(type);
			Attach(c);
			if (activeInHierarchy) Scene.Wake(new List<Component> { c });
			return c;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		public Component GetComponent(string type) => components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
		public T GetComponent<T>() where T : class => GetComponent(typeof(T)) as T;
		public Component[] GetComponents(Type type) => components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
		/// <summary>
		/// Searches this object and its descendants depth first, including inactive ones; Unity's
		/// GetComponentInChildren without includeInactive returns components only from active
		/// GameObjects.
		/// </summary>
		public T GetComponentInChildren<T>() where T : class =>
			transform.Subtree().Select(t => t.gameObject.GetComponent<T>()).FirstOrDefault(c => c != null);
		public T GetComponentInParent<T>() where T : class
		{
			for (var t = transform; t != null; t = t.parent)
				if (t.gameObject.GetComponent<T>() is T found) return found;
			return null;
		}

		/// <summary>Calls the method on every component that has it; an inactive object gets nothing.</summary>
		public void SendMessage(string methodName) => Scene.Send(this, methodName, null, false);
		public void SendMessage(string methodName, object value) => Scene.Send(this, methodName, value, true);

		public static GameObject Find(string path) => Scene.Find(path);
		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Scene.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		/// <summary>The old property, passed to the GameObject.</summary>
		public bool active { get => gameObject.active; set => gameObject.active = value; }
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public AudioSource audio => GetComponent<AudioSource>();
		public GUIText guiText => GetComponent<GUIText>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);

		/// <summary>The copy that Instantiate puts on a clone; references are remapped afterwards.</summary>
		internal virtual Component Copy() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled
		{
			get => on;
			set
			{
				if (on == value) return;
				on = value;
				if (gameObject != null && gameObject.activeInHierarchy && this is MonoBehaviour mb && mb.awoken)
					Scene.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) => Debug.Log(message);

		public Coroutine StartCoroutine(IEnumerator routine) => Scene.StartCoroutine(this, routine);
		public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
		public void Invoke(string methodName, float time) => Scene.invokes.Add(new Scene.Invocation { owner = this, method = methodName, at = Time.time + time, repeat = -1 });
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Scene.invokes.Add(new Scene.Invocation { owner = this, method = methodName, at = Time.time + time, repeat = repeatRate });
		public void CancelInvoke() => Scene.invokes.RemoveAll(i => i.owner == (object)this);
		public void CancelInvoke(string methodName) => Scene.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName);

		/// <summary>A clone gets a fresh instance with the serialized (public) fields copied, as Unity does.</summary>
		internal override Component Copy()
		{
			var c = (Component)Activator.CreateInstance(GetType());
			foreach (var f in Scene.Fields(GetType()))
				if (f.IsPublic)
					f.SetValue(c, f.GetValue(this) is Array a ? a.Clone() : f.GetValue(this));
			return c;
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		Quaternion localRot = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Quaternion localRotation { get => localRot; set => localRot = value.Normalized(); }
		public Transform parent { get => parentTransform; set => SetParent(value); }
		public Transform root => parentTransform == null ? this : parentTransform.root;
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		/// <summary>
		/// The local position, rotation and scale are kept, so the object moves in world space with
		/// its new parent; Unity's parent setter and SetParent(p) keep the world pose and change
		/// the local values instead.
		/// </summary>
		public void SetParent(Transform p)
		{
			var before = Scene.ActiveTree(gameObject);
			parentTransform?.children.Remove(this);
			parentTransform = p;
			p?.children.Add(this);
			Scene.Switched(before, Scene.ActiveTree(gameObject));
		}

		internal IEnumerable<Transform> Subtree() =>
			new[] { this }.Concat(children.ToList().SelectMany(c => c.Subtree()));

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
			set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		/// <summary>Degrees about x, y and z, the inverse of Quaternion.Euler's y·x·z order.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				var q = rotation;
				double d = 180 / Math.PI;
				// The results lie in -180..180, with x in -90..90; Unity gives each angle in
				// 0..360, so -30 here reads as 330 there.
				return new Vector3((float)(Math.Asin(Math.Clamp(2 * (q.w * q.x - q.y * q.z), -1, 1)) * d),
					(float)(Math.Atan2(2 * (q.x * q.z + q.w * q.y), 1 - 2 * (q.x * q.x + q.y * q.y)) * d),
					(float)(Math.Atan2(2 * (q.x * q.y + q.w * q.z), 1 - 2 * (q.x * q.x + q.z * q.z)) * d));
			}
			set => rotation = Quaternion.Euler(value);
		}

		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 TransformPoint(Vector3 p)
		{
			var q = localPosition + localRot * Vector3.Scale(localScale, p);
			return parentTransform == null ? q : parentTransform.TransformPoint(q);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			var l = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
			var v = Quaternion.Inverse(localRot) * (l - localPosition);
			return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
		}

		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
		public void Rotate(float x, float y, float z) => localRotation = localRot * Quaternion.Euler(x, y, z);
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		/// <summary>A child by name, or by a path such as "A/B".</summary>
		public Transform Find(string path)
		{
			var t = this;
			foreach (var part in path.Split('/'))
				if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
			return t;
		}
		public Transform FindChild(string path) => Find(path);
	}
}
