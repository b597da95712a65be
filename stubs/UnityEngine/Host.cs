// The host side of the engine stand-in: what the Unity player does around the scripts. It keeps
// the scenes that a host program registers, loads them, runs frames at 60 a second, and passes on
// keys, touches, GUI presses, focus, collisions and trigger contacts. Not part of Unity's API.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		internal class SceneEntry { public string name; public Action build; }

		internal static readonly List<SceneEntry> scenes = new List<SceneEntry>();
		internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
		internal static int current = -1;
		internal static int? pendingLoad;
		static float fixedAccumulator;

		/// <summary>Every line that Debug.Log, the stand-ins and the host wrote, and the errors among them.</summary>
		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		/// <summary>Also print each line to standard output.</summary>
		public static bool Echo;

		internal static void Write(string line, bool error = false)
		{
			Log.Add(line);
			if (error) Errors.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		/// <summary>Registers the builder of the next scene index (0, 1, ...), as the build settings list them.</summary>
		public static void AddScene(string name, Action build) => scenes.Add(new SceneEntry { name = name, build = build });

		internal static int IndexOf(string name) => scenes.FindIndex(s => s.name == name);

		/// <summary>Forgets every scene, object, saved pref, timer and log line.</summary>
		public static void Reset()
		{
			Scene.objects.Clear();
			Scene.coroutines.Clear();
			Scene.invokes.Clear();
			Scene.destroyLater.Clear();
			PlayerPrefs.DeleteAll();
			scenes.Clear();
			loading.Clear();
			current = -1;
			pendingLoad = null;
			Time.timeScale = 1;
			Time.time = Time.fixedTime = Time.realtimeSinceStartup = 0;
			Time.frameCount = 0;
			fixedAccumulator = 0;
			Random.source = new System.Random(1);
			ClearInput();
			Log.Clear();
			Errors.Clear();
		}

		/// <summary>Ends the current scene (OnDisable on what is active) and builds scene index: every Awake and OnEnable run before any Start.</summary>
		public static void Load(int index)
		{
			foreach (var root in Scene.objects.Where(g => g.transform.parent == null).ToList()) Scene.DestroyNow(root);
			Scene.objects.Clear();
			Scene.coroutines.Clear();
			Scene.invokes.Clear();
			Scene.destroyLater.Clear();
			loading.Clear();
			current = index;
			Write("Scene " + index + " \"" + scenes[index].name + "\" loaded");
			Scene.pendingWake = new List<Component>();
			scenes[index].build();
			var all = Scene.pendingWake;
			Scene.pendingWake = null;
			Scene.Wake(all);
		}

		/// <summary>Carries out a LoadLevel that script code asked for.</summary>
		public static void Settle()
		{
			while (pendingLoad is int index)
			{
				pendingLoad = null;
				Load(index);
			}
		}

		/// <summary>An object of the scene by name or path: the active one if there is one, else an inactive one.</summary>
		public static GameObject FindAny(string path)
		{
			var parts = path.Split(new[] { '/' }, 2);
			return Scene.Find(path) ?? Scene.objects.Where(g => g.name == parts[0])
				.Select(g => parts.Length == 1 ? g.transform : g.transform.Find(parts[1])).FirstOrDefault(t => t != null)?.gameObject;
		}

		/// <summary>The saved PlayerPrefs, one "key = value" a line.</summary>
		public static string Prefs() => string.Join("\n", PlayerPrefs.store.Select(p => p.Key + " = " + p.Value));

		/// <summary>A GameObject that is no part of the scene, like a prefab asset, for Instantiate.</summary>
		public static GameObject Prefab(string name) => new GameObject(name, false);

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++) Frame();
		}

		/// <summary>One frame at 60 a second: Start, FixedUpdate steps, Update, coroutines, Invoke, LateUpdate, OnGUI.</summary>
		public static void Frame()
		{
			const float frame = 1f / 60;
			Time.frameCount++;
			Time.realtimeSinceStartup += frame;
			Time.scaledDelta = frame * Time.timeScale;
			Time.time += Time.scaledDelta;
			foreach (var mb in Scene.Behaviours().Where(m => m.enabled && m.awoken && !m.started).ToList())
			{
				if (mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
				mb.started = true;
				Scene.Call(mb, "Start");
			}
			for (fixedAccumulator += Time.scaledDelta; fixedAccumulator >= Time.fixedDeltaTime - 1e-5f; fixedAccumulator -= Time.fixedDeltaTime)
			{
				Time.fixedTime += Time.fixedDeltaTime;
				Time.fixedMode = Time.fixedDeltaTime;
				Each("FixedUpdate");
				foreach (var body in Scene.objects.Where(g => g.activeInHierarchy).Select(g => g.rigidbody).Where(b => b != null && !b.isKinematic).ToList())
					body.transform.position += body.velocity * Time.fixedDeltaTime;
				Time.fixedMode = -1;
			}
			Each("Update");
			Scene.RunCoroutines();
			Scene.RunInvokes();
			Each("LateUpdate");
			Each("OnGUI");
			ClearInput();
			foreach (var op in loading.ToList())
			{
				if (op.progress >= 0.9f)
				{
					op.isDone = true;
					pendingLoad = op.sceneIndex;
					loading.Remove(op);
				}
				else op.progress = Math.Min(0.9f, op.progress + 0.3f);
			}
			Settle();
		}

		static void Each(string message)
		{
			foreach (var mb in Scene.Behaviours().ToList())
				if (mb.enabled && mb.started && !mb.destroyed && mb.gameObject.activeInHierarchy) Scene.Call(mb, message);
		}

		static void ClearInput()
		{
			Input.down.Clear();
			Input.mouseUp.Clear();
			Input.frameTouches = new Touch[0];
			GUI.pressed.Clear();
		}

		/// <summary>Input for the next frame.</summary>
		public static void Key(KeyCode key) => Input.down.Add(key);
		public static void MouseUp(int button) => Input.mouseUp.Add(button);
		public static void Touches(params Touch[] touches) => Input.frameTouches = touches;
		public static void Gui(string buttonText) => GUI.pressed.Add(buttonText);

		/// <summary>The application gains or loses focus.</summary>
		public static void Focus(bool focus)
		{
			foreach (var mb in Scene.Behaviours().ToList()) Scene.Call(mb, "OnApplicationFocus", focus, true);
			Settle();
		}

		/// <summary>A UI press: SendMessage to the active object at that path, as an NGUI button does.</summary>
		public static bool Press(string path, string method, object value = null)
		{
			var go = GameObject.Find(path);
			if (!go)
			{
				Write("ERROR no active object " + path, true);
				return false;
			}
			if (value == null) go.SendMessage(method);
			else go.SendMessage(method, value);
			Settle();
			return true;
		}

		/// <summary>a hits b: a's velocity changes by velocityChange, then both get OnCollisionEnter and OnCollisionStay.</summary>
		public static void Collide(GameObject a, GameObject b, Vector3 velocityChange)
		{
			if (a.rigidbody != null) a.rigidbody.velocity += velocityChange;
			Contact(a, b, "OnCollisionEnter");
			Contact(a, b, "OnCollisionStay");
			Settle();
		}

		/// <summary>a rests against b for a physics step: both get OnCollisionStay.</summary>
		public static void Stay(GameObject a, GameObject b)
		{
			Contact(a, b, "OnCollisionStay");
			Settle();
		}

		static void Contact(GameObject a, GameObject b, string message)
		{
			var ab = new Collision { gameObject = b };
			var ba = new Collision { gameObject = a };
			foreach (var c in a.components.ToList()) Scene.Call(c, message, ab, true);
			foreach (var c in b.components.ToList()) Scene.Call(c, message, ba, true);
		}

		/// <summary>a enters the trigger b: both get OnTriggerEnter with the other's collider. An inactive object enters no trigger.</summary>
		public static void Trigger(GameObject a, GameObject b)
		{
			if (!(a && b && a.activeInHierarchy && b.activeInHierarchy))
			{
				Write("no trigger: " + (a ? a.name : "(none)") + " and " + (b ? b.name : "(none)") + " are not both active");
				return;
			}
			var ca = a.GetComponent<Collider>() ?? a.AddComponent<Collider>();
			var cb = b.GetComponent<Collider>() ?? b.AddComponent<Collider>();
			foreach (var c in a.components.ToList()) if (a.activeInHierarchy) Scene.Call(c, "OnTriggerEnter", cb, true);
			foreach (var c in b.components.ToList()) if (b.activeInHierarchy) Scene.Call(c, "OnTriggerEnter", ca, true);
			Settle();
		}
	}
}
