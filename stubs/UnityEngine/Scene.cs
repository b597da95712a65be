// Stand-in for the Unity engine's player loop internals: the objects of the loaded scene, message
// dispatch by name, activation, coroutines, Invoke, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs script code for the loaded scene: named messages are found by reflection and cached per
	/// type and name, activation changes send Awake, OnEnable and OnDisable, coroutines, Invoke
	/// timers and delayed destroys advance when RunCoroutines and RunInvokes are called, and Clone
	/// copies a hierarchy.
	/// </summary>
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float resumeAt;
		internal int frame;
		internal bool done;

		internal bool Ready => wait switch
		{
			WaitForSeconds _ => Time.time >= resumeAt,
			AsyncOperation a => a.isDone,
			Coroutine c => c.done,
			_ => Time.frameCount > frame,
		};

		internal void Step()
		{
			while (stack.Count > 0)
			{
				var top = stack.Peek();
				if (!Scene.Guard(() => top.MoveNext(), false)) { stack.Pop(); continue; }
				if (top.Current is IEnumerator inner) { stack.Push(inner); continue; }
				wait = top.Current;
				frame = Time.frameCount;
				if (wait is WaitForSeconds w) resumeAt = Time.time + w.seconds;
				return;
			}
			done = true;
		}
	}

	internal static class Scene
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public float at, repeat; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<(Object obj, float at)> destroyLater = new List<(Object, float)>();
		internal static List<Component> pendingWake;
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

		internal static IEnumerable<MonoBehaviour> Behaviours() =>
			objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToList()).OfType<MonoBehaviour>();

		/// <summary>Runs script code the way the player does: an exception is logged and the frame goes on.</summary>
		internal static T Guard<T>(Func<T> f, T failed)
		{
			try { return f(); }
			catch (Exception e)
			{
				Debug.LogException(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e);
				return failed;
			}
		}

		static MethodInfo[] Methods(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out var found))
			{
				var list = new List<MethodInfo>();
				for (var t = type; t != null && t != typeof(Component); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition())));
				methods[(type, name)] = found = list.ToArray();
			}
			return found;
		}

		internal static bool Has(Component c, string name) => Methods(c.GetType(), name).Length > 0;

		/// <summary>Calls a message on one component; a method that returns IEnumerator starts as a coroutine.</summary>
		internal static void Call(Component c, string name, object arg = null, bool hasArg = false)
		{
			var all = Methods(c.GetType(), name);
			var m = all.FirstOrDefault(x => x.GetParameters().Length == (hasArg ? 1 : 0)) ?? all.FirstOrDefault();
			if (m == null) return;
			var ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) };
			var result = Guard(() => m.Invoke(c, args), null);
			if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine);
		}

		static object Convert(object arg, Type type)
		{
			if (arg == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			return type.IsInstanceOfType(arg) ? arg : System.Convert.ChangeType(arg, type);
		}

		internal static void Send(GameObject go, string name, object arg, bool hasArg)
		{
			if (!go.activeInHierarchy) return;
			var receivers = go.components.ToList().Where(c => !c.destroyed && c is MonoBehaviour && Has(c, name)).ToList();
			if (receivers.Count == 0) Debug.LogError("SendMessage " + name + " has no receiver!");
			foreach (var c in receivers) Call(c, name, arg, hasArg);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			co.Step();
			if (!co.done) coroutines.Add(co);
			return co;
		}

		internal static void RunCoroutines()
		{
			foreach (var co in coroutines.ToList())
			{
				if (!co.owner || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
				if (!co.Ready) continue;
				co.Step();
				if (co.done) coroutines.Remove(co);
			}
		}

		internal static void RunInvokes()
		{
			foreach (var i in invokes.ToList())
			{
				if (!i.owner) { invokes.Remove(i); continue; }
				if (i.at > Time.time) continue;
				if (i.repeat < 0) invokes.Remove(i);
				else i.at += Math.Max(i.repeat, 0.0001f);
				Call(i.owner, i.method);
			}
			foreach (var d in destroyLater.ToList().Where(d => d.at <= Time.time))
			{
				destroyLater.Remove(d);
				Object.Destroy(d.obj);
			}
		}

		internal static HashSet<GameObject> ActiveTree(GameObject go) =>
			new HashSet<GameObject>(go.transform.Subtree().Select(t => t.gameObject).Where(g => g.activeInHierarchy));

		internal static void Switched(HashSet<GameObject> before, HashSet<GameObject> after)
		{
			foreach (var g in before.Where(g => !after.Contains(g)))
				foreach (var mb in g.components.ToList().OfType<MonoBehaviour>().Where(m => m.awoken && m.enabled && !m.destroyed))
				{
					coroutines.RemoveAll(co => co.owner == (object)mb);
					Call(mb, "OnDisable");
				}
			Wake(after.Where(g => !before.Contains(g)).SelectMany(g => g.components).ToList());
		}

		/// <summary>Awake, then OnEnable, for components that have just become active; held back while a scene loads.</summary>
		internal static void Wake(List<Component> list)
		{
			if (pendingWake != null) { pendingWake.AddRange(list); return; }
			foreach (var mb in list.OfType<MonoBehaviour>())
			{
				if (mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
				if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
				if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
			}
		}

		internal static GameObject Find(string path)
		{
			if (!path.Contains("/")) return objects.FirstOrDefault(g => g.activeInHierarchy && g.name == path);
			var parts = path.TrimStart('/').Split(new[] { '/' }, 2);
			return objects.Where(g => g.name == parts[0] && (!path.StartsWith("/") || g.transform.parent == null))
				.Select(g => g.transform.Find(parts[1])).FirstOrDefault(t => t != null && t.gameObject.activeInHierarchy)?.gameObject;
		}

		internal static FieldInfo[] Fields(Type type)
		{
			if (!fields.TryGetValue(type, out var found))
			{
				var list = new List<FieldInfo>();
				for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
					list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
				fields[type] = found = list.ToArray();
			}
			return found;
		}

		/// <summary>Instantiate: copies the hierarchy and its components, pointing inner references into the copy.</summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			var rootGo = original is Component oc ? oc.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			var copy = CloneTree(rootGo.transform, null, map);
			copy.name = rootGo.name + "(Clone)";
			// Only fields holding an Object or an array of Objects are pointed into the copy here;
			// an Object inside a List or a nested class is not redirected, while Unity's
			// Instantiate remaps those serialized references too.
			foreach (var pair in map.ToList())
				if (pair.Value is Component c && !(c is Transform))
					foreach (var f in Fields(c.GetType()))
					{
						var v = f.GetValue(c);
						if (v is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
						else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
						{
							var arr = (Array)a.Clone();
							for (int i = 0; i < arr.Length; i++)
								if (arr.GetValue(i) is Object e && map.TryGetValue(e, out var m)) arr.SetValue(m, i);
							f.SetValue(c, arr);
						}
					}
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			Switched(new HashSet<GameObject>(), ActiveTree(copy));
			return map[original];
		}

		static GameObject CloneTree(Transform source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { tag = source.gameObject.tag };
			map[source.gameObject] = go;
			map[source] = go.transform;
			if (!source.gameObject.activeSelf) go.SetActive(false);
			go.transform.parent = parent;
			go.transform.localPosition = source.localPosition;
			go.transform.localRotation = source.localRotation;
			go.transform.localScale = source.localScale;
			foreach (var c in source.gameObject.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				var copy = c.Copy();
				if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in source) CloneTree(child, go.transform, map);
			return go;
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is Component c)
			{
				if (c is MonoBehaviour mb && mb.awoken && mb.enabled && c.gameObject.activeInHierarchy) Call(mb, "OnDisable");
				// OnDestroy is called here on any script, even one that never woke; Unity calls it
				// only on scripts of objects that were active at some point.
				if (c is MonoBehaviour) Call(c, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			var go = (GameObject)obj;
			// Destroying a GameObject sends OnDisable to its enabled, woken scripts but never
			// OnDestroy, which Unity calls on the scripts of a destroyed GameObject.
			Switched(ActiveTree(go), new HashSet<GameObject>());
			foreach (var t in go.transform.Subtree().ToList())
			{
				foreach (var comp in t.gameObject.components.ToList()) comp.destroyed = true;
				t.gameObject.destroyed = true;
				objects.Remove(t.gameObject);
			}
			go.transform.parent?.children.Remove(go.transform);
		}
	}
}
