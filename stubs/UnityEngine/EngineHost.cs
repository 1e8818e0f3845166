// Stand-in for Unity's engine (plain, not Unity rebuilt): the host side that Unity's player plays otherwise —
// scene and prefab registry, the frame loop, the input feed and clicks.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static List<GameObject> _objects = new List<GameObject>();
		internal static List<GameObject> _assets = new List<GameObject>();
		internal static List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> _coroutines = new List<Coroutine>();
		internal static List<MonoBehaviour.Invocation> _invokes = new List<MonoBehaviour.Invocation>();
		private static List<Object> _destroyQueue = new List<Object>();
		private static Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
		private static Dictionary<string, Func<GameObject>> _prefabBuilders = new Dictionary<string, Func<GameObject>>();
		private static Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();
		internal static string _pendingLevel;
		/// <summary>Above zero while a scene builder or a clone is being made: Awake and OnEnable wait.</summary>
		internal static int _defer;
		/// <summary>Above zero while a prefab builder runs: new objects are assets.</summary>
		private static int _assetDepth;
		internal static int _frame;
		private static double _fixedAccum;
		private static double _realTime;

		public static Action<string> Output = Console.WriteLine;

		/// <summary>Told of every sound played (Play or PlayOneShot): the source and the clip.</summary>
		public static Action<AudioSource, AudioClip> SoundPlayed = (source, clip) => { };

		public static string[] LayerNames = defaultLayers();

		private static string[] defaultLayers()
		{
			string[] names = new string[32];
			names[0] = "Default";
			names[1] = "TransparentFX";
			names[2] = "Ignore Raycast";
			names[4] = "Water";
			names[5] = "UI";
			return names;
		}

		public static string SceneName { get; private set; } = string.Empty;

		public static float RealTime { get { return (float)_realTime; } }

		#region setup
		/// <summary>Forgets everything of the previous run: objects (destroyed without messages), scenes, prefabs,
		/// time, input; seeds UnityEngine.Random.</summary>
		public static void Reset(int seed)
		{
			foreach (GameObject go in _objects) markDestroyed(go);
			foreach (GameObject go in _assets) markDestroyed(go);
			_objects.Clear();
			_assets.Clear();
			_behaviours.Clear();
			_coroutines.Clear();
			_invokes.Clear();
			_destroyQueue.Clear();
			_scenes.Clear();
			_prefabBuilders.Clear();
			_prefabs.Clear();
			_pendingLevel = null;
			_defer = 0;
			_assetDepth = 0;
			_frame = 0;
			_fixedAccum = 0;
			_realTime = 0;
			SceneName = string.Empty;
			Time._time = 0;
			Time._deltaTime = 1f / 60f;
			Time._inFixed = false;
			Time.timeScale = 1f;
			Input.clear();
			Physics2D.Reset();
			Random.InitState(seed);
		}

		public static void RegisterScene(string name, Action build) { _scenes[name] = build; }

		public static void RegisterPrefab(string path, Func<GameObject> build)
		{
			_prefabBuilders[path] = build;
			_prefabs.Remove(path);
		}

		/// <summary>The prefab asset root registered under path (built on first use), or null.</summary>
		public static GameObject Prefab(string path)
		{
			GameObject go;
			if (_prefabs.TryGetValue(path, out go)) return go;
			Func<GameObject> build;
			if (!_prefabBuilders.TryGetValue(path, out build)) return null;
			_assetDepth++;
			try { go = build(); }
			finally { _assetDepth--; }
			_prefabs[path] = go;
			return go;
		}

		public static T Prefab<T>(string path) where T : Component
		{
			GameObject go = Prefab(path);
			return go == null ? null : go.GetComponent<T>();
		}

		/// <summary>Replaces the scene now: every scene object is destroyed, the builder runs, then Awake and
		/// OnEnable run for the active objects in hierarchy order.</summary>
		public static void LoadScene(string name)
		{
			Action build;
			if (!_scenes.TryGetValue(name, out build))
			{
				Output("Level '" + name + "' couldn't be loaded");
				return;
			}
			_pendingLevel = null;
			foreach (GameObject go in _objects.ToArray())
				if (go._transform._parent == null) destroyNow(go);
			_destroyQueue.Clear();
			cleanup();
			SceneName = name;
			_defer++;
			try { build(); }
			finally { _defer--; }
			foreach (GameObject go in _objects.ToArray())
				if (go._transform._parent == null) activate(go);
			Output("scene loaded: " + name);
		}
		#endregion

		#region frames
		/// <summary>Runs one frame of 1/60 s unscaled.</summary>
		public static void Step()
		{
			_frame++;
			_realTime += 1.0 / 60.0;
			Input.beginFrame();
			Time._deltaTime = Time.timeScale / 60f;
			Time._time += Time._deltaTime;
			startPass();
			_fixedAccum += Time._deltaTime;
			while (_fixedAccum >= Time.fixedDeltaTime - 1e-7)
			{
				_fixedAccum -= Time.fixedDeltaTime;
				Time._inFixed = true;
				broadcast("FixedUpdate");
				Physics2D.Simulate(Time.fixedDeltaTime);
				resume(Coroutine.Wait.Fixed);
				Time._inFixed = false;
			}
			startPass();
			broadcast("Update");
			resume(Coroutine.Wait.Frame);
			resume(Coroutine.Wait.Seconds);
			runInvokes();
			broadcast("LateUpdate");
			Camera.UpdateVisibility();
			broadcast("OnGUI");
			resume(Coroutine.Wait.EndOfFrame);
			while (_destroyQueue.Count > 0)
			{
				Object[] queue = _destroyQueue.ToArray();
				_destroyQueue.Clear();
				foreach (Object o in queue) destroyNow(o);
			}
			cleanup();
			if (_pendingLevel != null) LoadScene(_pendingLevel);
		}

		/// <summary>Runs frames for that many unscaled seconds.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds * 60.0);
			for (int i = 0; i < frames; i++) Step();
		}

		private static void startPass()
		{
			foreach (MonoBehaviour mb in _behaviours.ToArray())
				if (!mb._started && mb._awoken && mb._enabled && !mb._destroyed && mb._gameObject.activeInHierarchy)
				{
					mb._started = true;
					mb.call("Start");
				}
		}

		private static void broadcast(string message)
		{
			foreach (MonoBehaviour mb in _behaviours.ToArray())
				if (mb._started && mb._enabled && !mb._destroyed && mb._gameObject.activeInHierarchy) mb.call(message);
		}

		private static void resume(Coroutine.Wait kind)
		{
			foreach (Coroutine c in _coroutines.ToArray())
			{
				if (c._owner._destroyed) c._done = true;
				if (c.due(kind)) c.step();
			}
		}

		private static void runInvokes()
		{
			foreach (MonoBehaviour.Invocation i in _invokes.ToArray())
			{
				if (Time._time < i._at) continue;
				_invokes.Remove(i);
				if (!i._owner._destroyed) i._owner.call(i._name);
			}
		}

		private static void cleanup()
		{
			_objects.RemoveAll(go => go._destroyed);
			_behaviours.RemoveAll(mb => mb._destroyed);
			_coroutines.RemoveAll(c => c._done || c._owner._destroyed);
			_invokes.RemoveAll(i => i._owner._destroyed);
		}
		#endregion

		#region object life
		internal static void register(GameObject go)
		{
			go._asset = _assetDepth > 0;
			(go._asset ? _assets : _objects).Add(go);
		}

		/// <summary>Awake (once) and OnEnable for a behaviour of an active scene object.</summary>
		internal static void awaken(MonoBehaviour mb)
		{
			if (_defer > 0 || mb._gameObject._asset || mb._destroyed) return;
			if (!mb._awoken)
			{
				mb._awoken = true;
				mb.call("Awake");
			}
			if (mb._enabled && !mb._onEnabled && !mb._destroyed && mb._gameObject.activeInHierarchy)
			{
				mb._onEnabled = true;
				mb.call("OnEnable");
			}
		}

		/// <summary>Awake and OnEnable for go and its active children, parents first.</summary>
		internal static void activate(GameObject go)
		{
			if (_defer > 0 || go._asset || go._destroyed) return;
			foreach (Component c in go._components.ToArray())
			{
				if (!go.activeInHierarchy) return;
				if (c is MonoBehaviour) awaken((MonoBehaviour)c);
			}
			foreach (Transform child in go._transform._children.ToArray())
				if (child._gameObject._active) activate(child._gameObject);
		}

		/// <summary>OnDisable for go and its children that were active; their coroutines stop.</summary>
		internal static void deactivate(GameObject go)
		{
			foreach (Component c in go._components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				mb.StopAllCoroutines();
				disable(mb);
			}
			foreach (Transform child in go._transform._children.ToArray())
				if (child._gameObject._active) deactivate(child._gameObject);
		}

		internal static void queueDestroy(Object obj)
		{
			if (!(obj is Transform) && !_destroyQueue.Contains(obj)) _destroyQueue.Add(obj);
		}

		private static void destroyNow(Object obj)
		{
			if (obj._destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				if (c is MonoBehaviour) retire((MonoBehaviour)c);
				c._gameObject._components.Remove(c);
				c._destroyed = true;
				return;
			}
			List<GameObject> tree = new List<GameObject>();
			collect(go, tree);
			foreach (GameObject g in tree)
				foreach (Component c in g._components.ToArray())
					if (c is MonoBehaviour) disable((MonoBehaviour)c);
			foreach (GameObject g in tree)
				foreach (Component c in g._components.ToArray())
					if (c is MonoBehaviour) retire((MonoBehaviour)c);
			if (go._transform._parent != null) go._transform._parent._children.Remove(go._transform);
			markDestroyed(go);
		}

		private static void collect(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go._transform._children) collect(child._gameObject, tree);
		}

		/// <summary>OnDisable and OnDestroy for a behaviour going away.</summary>
		private static void retire(MonoBehaviour mb)
		{
			disable(mb);
			if (mb._awoken) mb.call("OnDestroy");
			mb.StopAllCoroutines();
		}

		private static void disable(MonoBehaviour mb)
		{
			if (!mb._onEnabled) return;
			mb._onEnabled = false;
			mb.call("OnDisable");
		}

		private static void markDestroyed(GameObject go)
		{
			go._destroyed = true;
			foreach (Component c in go._components) c._destroyed = true;
			foreach (Transform child in go._transform._children) markDestroyed(child._gameObject);
		}

		internal static void logException(Exception e) { Output(e.ToString()); }
		#endregion

		#region scene access
		/// <summary>All live scene objects (no prefab assets, none destroyed).</summary>
		public static IEnumerable<GameObject> SceneObjects { get { return LiveObjects; } }

		internal static IEnumerable<GameObject> LiveObjects
		{
			get
			{
				foreach (GameObject go in _objects.ToArray())
					if (!go._destroyed) yield return go;
			}
		}

		/// <summary>The active-in-hierarchy scene object of that name, or null.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in _objects)
				if (!go._destroyed && go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		/// <summary>Sends message (with arg when the method takes one) to the enabled MonoBehaviours of an active object.</summary>
		internal static void Send(GameObject go, string message, object arg)
		{
			if (!go || !go.activeInHierarchy) return;
			foreach (Component c in go._components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb._enabled && !mb._destroyed) mb.call(message, arg);
			}
		}
		#endregion

		#region input
		/// <summary>GetKeyDown/GetKey true during the next frame, GetKeyUp the frame after.</summary>
		public static void PressKey(KeyCode key) { Input._pressed.Add(key); }

		public static void SetAxis(string axis, float value) { Input._axes[axis] = value; }

		/// <summary>The touches Input reports until changed.</summary>
		/// <summary>OnMouseDown, OnMouseUp and OnMouseUpAsButton to the active scene object of that name; false if none.</summary>
		public static bool Click(string name)
		{
			GameObject go = Find(name);
			if (go == null) return false;
			Send(go, "OnMouseDown", null);
			Send(go, "OnMouseUp", null);
			Send(go, "OnMouseUpAsButton", null);
			return true;
		}
		#endregion
	}
}
