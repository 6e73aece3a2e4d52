// Stand-in for the Unity player loop: the host's API for scenes, assets, input and frames, and message dispatch.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float frameTime = 0.02f;
		public static bool quit;
		public static string resourcesFolder = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
		public static int frameCount { get; private set; }
		internal static double time, realtime;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly List<KeyValuePair<int, bool>> pendingLoads = new List<KeyValuePair<int, bool>>();
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		static List<GameObject> built;
		static int assetDepth;

		public static List<GUIRecord> drawn { get { return GUI.drawn; } }

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			objects.Clear();
			scenes.Clear();
			resources.Clear();
			destroyQueue.Clear();
			pendingLoads.Clear();
			Coroutines.Clear();
			Input.Reset();
			GUI.drawn.Clear();
			PlayerPrefs.Clear();
			built = null;
			assetDepth = 0;
			time = realtime = 0;
			frameCount = 0;
			Time.timeScale = 1f;
			Application.loadedLevel = 0;
			Application.loadedLevelName = null;
			quit = false;
		}

		public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		public static void RegisterResource(string path, Object asset) { resources[path] = asset; }

		public static T Asset<T>(Func<T> build) where T : Object
		{
			assetDepth++;
			try { return build(); }
			finally { assetDepth--; }
		}

		public static void Start(string sceneName)
		{
			int index = SceneIndex(sceneName);
			if (index < 0) throw new ArgumentException("No scene named " + sceneName);
			PlayerPrefs.Load();
			Load(index, false, false);
		}

		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

		internal static int sceneCount { get { return scenes.Count; } }

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / frameTime);
			for (int i = 0; i < frames && !quit; i++) Step();
		}

		/// <summary>
		/// One frame here runs Start, one FixedUpdate, Update, coroutines and then a single OnGUI
		/// call per behaviour. Unity also sends LateUpdate, may run FixedUpdate zero or several
		/// times a frame, and calls OnGUI once per GUI event.
		/// </summary>
		public static void Step()
		{
			Input.BeginFrame();
			if (Input.GetMouseButtonDown(0)) MouseDownOnCollider();

			List<MonoBehaviour> todo;
			while ((todo = Behaviours().Where(b => b.awakeDone && !b.startDone && Live(b)).ToList()).Count > 0)
				foreach (MonoBehaviour b in todo)
					if (!b.startDone && Live(b))
					{
						b.startDone = true;
						Call(b, "Start", null);
					}

			if (Time.timeScale > 0f)
			{
				Broadcast("FixedUpdate", null, true);
				Physics.Step();
			}
			Broadcast("Update", null, true);
			Coroutines.Resume();

			GUI.BeginFrame(Input.GetMouseButtonDown(0) ? Input.pointer : (Vector2?)null);
			foreach (MonoBehaviour b in Behaviours().Where(b => b.startDone && FindMethod(b.GetType(), "OnGUI") != null).OrderBy(b => b.guiDepth).ToList())
				if (Live(b))
				{
					GUI.ResetState();
					GUI.depth = b.guiDepth;
					Call(b, "OnGUI", null);
					b.guiDepth = GUI.depth;
				}

			DestroyDue();
			if (pendingLoads.Count > 0)
			{
				KeyValuePair<int, bool>[] loads = pendingLoads.ToArray();
				pendingLoads.Clear();
				foreach (KeyValuePair<int, bool> l in loads) Load(l.Key, l.Value, !l.Value);
				DestroyDue();
			}

			// Every frame is exactly 0.02 s of game time scaled by timeScale, unlike Unity's
			// variable frame length.
			time += frameTime * Time.timeScale;
			realtime += frameTime;
			frameCount++;
		}

		static void MouseDownOnCollider()
		{
			Camera cam = Camera.main;
			RaycastHit hit;
			if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit))
				SendMessage(hit.transform.gameObject, "OnMouseDown", null);
		}

		public static void MouseDown(float x, float y) { Input.Press(x, y); }
		public static void MouseMove(float x, float y) { Input.Move(x, y); }
		public static void MouseUp() { Input.Release(); }

		public static void Click(float x, float y)
		{
			MouseDown(x, y);
			Step();
			MouseUp();
			Step();
		}

		public static void Tilt(float x) { Input.Tilt(x); }

		public static void ApplicationPause(bool paused) { Broadcast("OnApplicationPause", paused, false); }

		public static void Quit() { Application.Quit(); }

		public static IEnumerable<T> Components<T>()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is T && !c.destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled)) yield return (T)(object)c;
		}

		/// <summary>
		/// A missing method is skipped silently, whereas Unity's SendMessage by default logs an
		/// error when no component receives it.
		/// </summary>
		public static void SendMessage(GameObject go, string method, object arg)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && Live((MonoBehaviour)c)) Call((MonoBehaviour)c, method, arg);
		}

		internal static void Broadcast(string method, object arg, bool startedOnly)
		{
			foreach (MonoBehaviour b in Behaviours())
				if ((b.startDone || !startedOnly) && Live(b)) Call(b, method, arg);
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is MonoBehaviour) all.Add((MonoBehaviour)c);
			return all;
		}

		static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		internal static MethodInfo FindMethod(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[key] = m;
		}

		static void Call(MonoBehaviour b, string method, object arg)
		{
			MethodInfo m = FindMethod(b.GetType(), method);
			if (m == null) return;
			try
			{
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
			}
		}

		internal static void LogException(Exception e) { Console.Error.WriteLine(e); }

		internal static void Created(GameObject go)
		{
			if (assetDepth > 0) go.asset = true;
			else
			{
				objects.Add(go);
				if (built != null) built.Add(go);
			}
		}

		internal static void Awake(GameObject go)
		{
			if (go.asset || built != null || go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.awakeDone) continue;
				b.awakeDone = true;
				Call(b, "Awake", null);
			}
		}

		internal static void AwakeTree(GameObject go)
		{
			Awake(go);
			foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			if ((object)obj != null) destroyQueue.Add(new KeyValuePair<Object, double>(obj, time + delay));
		}

		static void DestroyDue()
		{
			foreach (KeyValuePair<Object, double> d in destroyQueue.ToArray())
				if (d.Value <= time + 1e-6)
				{
					destroyQueue.Remove(d);
					DestroyNow(d.Key);
				}
		}

		/// <summary>
		/// Destroying a Transform on its own is ignored silently here, while Unity logs an error
		/// for it.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components) c.destroyed = true;
				go.transform.SetParent(null);
				objects.Remove(go);
			}
			else if (comp is Transform) return;
			else if (comp != null) comp.gameObject.components.Remove(comp);
			obj.destroyed = true;
		}

		internal static void QueueLoad(int index, bool additive)
		{
			if (index < 0 || index >= scenes.Count) Debug.Log("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
			else pendingLoads.Add(new KeyValuePair<int, bool>(index, additive));
		}

		static void Load(int index, bool additive, bool notify)
		{
			if (!additive)
			{
				foreach (GameObject go in objects.ToArray())
					if ((object)go.transform.parent == null && !go.dontDestroy) DestroyNow(go);
				Application.loadedLevel = index;
				Application.loadedLevelName = scenes[index].Key;
			}
			List<GameObject> created = built = new List<GameObject>();
			try { scenes[index].Value(); }
			finally { built = null; }
			foreach (GameObject go in created) Awake(go);
			if (notify) Broadcast("OnLevelWasLoaded", index, false);
		}
	}
}
