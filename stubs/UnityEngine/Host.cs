// Stand-in for the Unity engine's player loop, scene loading and message dispatch. Host is the
// engine's side of the program: the example and the tests register scenes and prefabs, set the
// device's input and run frames through it. A frame is a fixed simulated 1/60 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Host runs a simulated player loop. Each Frame first turns finished async loads into scene
	/// requests and advances the clock by one fixed step. It then starts new scripts and runs as
	/// many FixedUpdate and physics steps as the clock has caught up. After that come Update, due
	/// invokes, coroutines, LateUpdate, camera render messages, OnGUI and scheduled destroys, and a
	/// requested scene load runs last. While a load or clone is in progress (loadingDepth above
	/// zero), Awake and OnEnable are held in pendingAwake and delivered in one batch at the
	/// outermost EndLoad. Message methods are found by reflection and cached per type and name, and
	/// exceptions they throw are logged, not rethrown.
	/// </summary>
	public static class Host
	{
		public const float FrameTime = 1f / 60f;

		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Component> pendingAwake = new List<Component>();
		static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		static int loadingDepth;
		static string pendingScene;
		internal static bool buildingAsset;
		internal static int frameCount;

		/// <summary>Every message or exception the engine logged as an error, in order.</summary>
		public static readonly List<string> Errors = new List<string>();
		/// <summary>Raised for every line that Debug logs.</summary>
		public static event Action<string> Logged;
		/// <summary>When false, the log is not written to standard output.</summary>
		public static bool EchoLog = true;
		/// <summary>True once Application.Quit has been called.</summary>
		public static bool QuitRequested;
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;

		class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float time, repeat;
			public bool cancelled;
		}

		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();

		public static void RegisterScene(string name, Action build) { sceneBuilders[name] = build; }

		// The device: what a player does with keys, mouse, touch, tilt and the GUI.
		public static void SetKey(KeyCode key, bool down) { Input.SetKey(key, down, false); }
		/// <summary>The key is down for the next frame only.</summary>
		public static void PressKey(KeyCode key) { Input.SetKey(key, true, true); }
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }
		/// <summary>Moves the mouse and sets its left button; on a mobile platform the screen reports it as finger 0.</summary>
		public static void SetMouse(Vector2 position, bool? buttonDown) { Input.SetMouse(position, buttonDown); }
		public static void SetFinger(int fingerId, Vector2 position, bool touching) { Input.SetFinger(fingerId, position, touching); }
		public static void SetAcceleration(Vector3 value) { Input.acceleration = value; }
		/// <summary>The next GUILayout.Button drawn with this text reports a click.</summary>
		public static void PressGUIButton(string text) { GUILayout.pressed.Add(text); }
		/// <summary>The texts of the GUI buttons and labels drawn in the last frame.</summary>
		public static string[] GUIShown { get { return GUILayout.shown.ToArray(); } }

		internal static void AddLoad(AsyncOperation op) { loads.Add(op); }
		internal static void RaiseLogged(string line)
		{
			Action<string> handler = Logged;
			if (handler != null)
				handler(line);
		}
		public static void RegisterPrefab(string resourcePath, Object prefab) { prefabs[resourcePath] = prefab; }

		/// <summary>Builds an asset: its objects are not in any scene, and they never wake or update.</summary>
		public static T Asset<T>(Func<T> build)
		{
			bool was = buildingAsset;
			buildingAsset = true;
			try { return build(); }
			finally { buildingAsset = was; }
		}

		/// <summary>Clears every object, registration, invoke and the clock, as a fresh player start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in new List<GameObject>(scene))
				DestroyNow(go);
			scene.Clear();
			pendingAwake.Clear();
			sceneBuilders.Clear();
			prefabs.Clear();
			invokes.Clear();
			loads.Clear();
			coroutines.Clear();
			destroys.Clear();
			loadingDepth = 0;
			pendingScene = null;
			frameCount = 0;
			Errors.Clear();
			QuitRequested = false;
			platform = RuntimePlatform.WindowsEditor;
			Time.Reset();
			Physics.Reset();
			Input.Reset();
			Screen.width = 1280;
			Screen.height = 720;
			Application.loadedLevelName = string.Empty;
			AudioListener.pause = false;
			GUILayout.pressed.Clear();
			GUILayout.shown.Clear();
		}

		/// <summary>Loads the named scene at once, as the player does with its first scene.</summary>
		public static void Start(string sceneName)
		{
			pendingScene = sceneName;
			LoadPendingScene();
		}

		public static void Frame()
		{
			frameCount++;
			Input.BeginFrame();
			foreach (AsyncOperation op in loads.ToArray())
				if (op.isDone)
				{
					loads.Remove(op);
					RequestLoad(op.sceneName);
				}
			Time.unscaledTime += FrameTime;
			Time.deltaTimeValue = FrameTime * Time.timeScale;
			Time.frameTime += Time.deltaTimeValue;

			RunStarts();
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.frameTime + 1e-5f)
			{
				Time.fixedTime += Time.fixedDeltaTime;
				Time.inFixedStep = true;
				Broadcast("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Time.inFixedStep = false;
			}
			RunStarts();
			Broadcast("Update");
			RunInvokes();
			RunCoroutines();
			Broadcast("LateUpdate");
			Render();
			GUILayout.shown.Clear();
			Broadcast("OnGUI");
			RunDestroys();
			Input.EndFrame();
			if (pendingScene != null)
				LoadPendingScene();
		}

		/// <summary>Runs the frames of that many seconds of play.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames && !QuitRequested; i++)
				Frame();
		}

		/// <summary>Runs frames until the condition holds or that many seconds of play have passed.</summary>
		public static bool RunUntil(Func<bool> condition, float maxSeconds)
		{
			for (int i = 0; i < maxSeconds / FrameTime; i++)
			{
				if (condition())
					return true;
				Frame();
			}
			return condition();
		}

		internal static void RequestLoad(string sceneName)
		{
			if (!sceneBuilders.ContainsKey(sceneName))
				Debug.LogError("Level '" + sceneName + "' couldn't be loaded because it has not been registered.");
			else
				pendingScene = sceneName;
		}

		static void LoadPendingScene()
		{
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject go in new List<GameObject>(scene))
				if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad)
					DestroyNow(go);
			Application.loadedLevelName = name;
			Time.levelLoadTime = Time.frameTime;
			BeginLoad();
			try { sceneBuilders[name](); }
			finally { EndLoad(); }
		}

		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in scene.ToArray())
				if (!go.destroyed)
					yield return go;
		}

		internal static void Register(GameObject go)
		{
			if (!go.isAsset)
				scene.Add(go);
		}

		internal static void BeginLoad() { loadingDepth++; }
		internal static void EndLoad()
		{
			if (--loadingDepth > 0)
				return;
			Component[] batch = pendingAwake.ToArray();
			pendingAwake.Clear();
			foreach (Component c in batch)
				if (!c.destroyed && c.go.activeInHierarchy)
					Wake(c);
		}

		internal static void ComponentAdded(Component c)
		{
			if (c.go.isAsset || !(c is Behaviour))
				return;
			if (loadingDepth > 0)
				pendingAwake.Add(c);
			else if (c.go.activeInHierarchy)
				Wake(c);
		}

		static void Wake(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake", null);
			}
			if (!c.destroyed && ((Behaviour)c).enabled && c.go.activeInHierarchy && !c.enableSent)
			{
				c.enableSent = true;
				Call(c, "OnEnable", null);
			}
		}

		static void Sleep(Component c)
		{
			if (c.enableSent)
			{
				c.enableSent = false;
				Call(c, "OnDisable", null);
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.go.isAsset || !b.awoken)
				return;
			if (b.enabled && b.go.activeInHierarchy)
				Wake(b);
			else
				Sleep(b);
		}

		internal static void ActivationChanged(GameObject go, bool wasActive)
		{
			if (go.isAsset || wasActive == go.activeInHierarchy)
				return;
			foreach (GameObject g in go.transform.SubtreeObjects())
			{
				foreach (Component c in g.components.ToArray())
				{
					if (!(c is Behaviour) || c.destroyed)
						continue;
					if (!wasActive && g.activeInHierarchy)
					{
						if (loadingDepth > 0 && !c.awoken)
						{
							if (!pendingAwake.Contains(c))
								pendingAwake.Add(c);
						}
						else
							Wake(c);
					}
					else if (wasActive && !g.activeInHierarchy)
					{
						Sleep(c);
						coroutines.RemoveAll(r => r.owner == c);
					}
				}
			}
		}

		static bool Live(Component c)
		{
			return !c.destroyed && c.awoken && ((Behaviour)c).enabled && c.go.activeInHierarchy;
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				bool any = false;
				foreach (GameObject go in scene.ToArray())
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour && !c.started && Live(c))
						{
							any = true;
							c.started = true;
							object r = Call(c, "Start", null);
							if (r is IEnumerator)
								StartCoroutine((MonoBehaviour)c, (IEnumerator)r);
						}
				if (!any)
					return;
			}
		}

		/// <summary>Each camera that is on renders: its live scripts hear OnPreRender and OnPostRender; nothing is drawn.</summary>
		static void Render()
		{
			foreach (Camera camera in Camera.allCameras)
			{
				Tell(camera.gameObject, "OnPreRender");
				Tell(camera.gameObject, "OnPostRender");
			}
		}

		/// <summary>Sends a per-frame message to every live script that has started.</summary>
		static void Broadcast(string message)
		{
			foreach (GameObject go in scene.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					Tell(go, message);
		}

		/// <summary>Sends a per-frame message to the object's live scripts that have started.</summary>
		static void Tell(GameObject go, string message)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && c.started && Live(c))
					Call(c, message, null);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1)
					{
						found = m;
						if (m.GetParameters().Length == 0)
							break;
					}
			methodCache[key] = found;
			return found;
		}

		/// <summary>Calls a message method if the object has one; exceptions are logged, as the engine does.</summary>
		internal static object Call(object target, string name, object arg)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null)
				return null;
			return CallMethod(target, m, arg);
		}

		static object CallMethod(object target, MethodInfo m, object arg)
		{
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options)
		{
			bool received = false;
			if (go.activeInHierarchy)
				foreach (Component c in go.components.ToArray())
				{
					if (!(c is MonoBehaviour) || c.destroyed)
						continue;
					MethodInfo m = FindMethod(c.GetType(), name);
					if (m == null)
						continue;
					received = true;
					CallMethod(c, m, value);
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
		{
			if (FindMethod(target.GetType(), method) == null)
			{
				Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + method + " couldn't be called.");
				return;
			}
			invokes.Add(new Invocation { target = target, method = method, time = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			foreach (Invocation i in invokes)
				if (i.target == (object)target && (method == null || i.method == method))
					i.cancelled = true;
			invokes.RemoveAll(i => i.cancelled);
		}

		internal static bool IsInvoking(MonoBehaviour target, string method)
		{
			return invokes.Exists(i => i.target == (object)target && i.method == method && !i.cancelled);
		}

		static void RunInvokes()
		{
			Invocation[] due = invokes.FindAll(i => i.time <= Time.time + 1e-5f).ToArray();
			Array.Sort(due, (a, b) => a.time.CompareTo(b.time));
			foreach (Invocation i in due)
			{
				if (i.cancelled)
					continue;
				if (i.target.destroyed)
				{
					i.cancelled = true;
					continue;
				}
				if (i.repeat < 0)
					i.cancelled = true;
				else
					i.time += Math.Max(i.repeat, 1e-4f);
				if (i.target.go.activeInHierarchy)
					Call(i.target, i.method, null);
			}
			invokes.RemoveAll(i => i.cancelled);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner };
			if (routine == null)
				return c;
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}


		static void Step(Coroutine c)
		{
			c.steppedFrame = frameCount;
			c.waitingFor = null;
			while (c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					c.done = true;
					return;
				}
				if (!more)
				{
					c.stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator)
				{
					c.stack.Push((IEnumerator)y);
					continue;
				}
				c.waitingFor = y;
				if (y is WaitForSeconds)
					c.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
			c.done = true;
		}

		static bool Ready(Coroutine c)
		{
			object w = c.waitingFor;
			if (w is WaitForSeconds)
				return Time.time + 1e-5f >= c.resumeAt;
			if (w is Coroutine)
				return ((Coroutine)w).done;
			if (w is WWW)
				return ((WWW)w).isDone;
			if (w is AsyncOperation)
				return ((AsyncOperation)w).isDone;
			// Any other yielded value, null included, resumes the coroutine on a later frame,
			// right after Update. Unity resumes WaitForFixedUpdate after the physics step and
			// WaitForEndOfFrame after rendering.
			return c.steppedFrame < frameCount;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done)
					continue;
				if (c.owner.destroyed)
				{
					c.done = true;
					continue;
				}
				if (Ready(c))
					Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void ScheduleDestroy(Object obj, float time)
		{
			destroys.Add(new KeyValuePair<Object, float>(obj, time));
		}

		static void RunDestroys()
		{
			KeyValuePair<Object, float>[] due = destroys.FindAll(d => d.Value <= Time.time + 1e-5f).ToArray();
			destroys.RemoveAll(d => d.Value <= Time.time + 1e-5f);
			foreach (KeyValuePair<Object, float> d in due)
				if (!d.Key.destroyed)
					DestroyNow(d.Key);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject)
			{
				GameObject go = (GameObject)obj;
				foreach (GameObject g in go.transform.SubtreeObjects())
				{
					foreach (Component c in g.components.ToArray())
						if (c is Behaviour && !c.destroyed)
						{
							Sleep(c);
							if (c.awoken)
								Call(c, "OnDestroy", null);
						}
				}
				if (go.transform.parent != null)
					go.transform.parent.children.Remove(go.transform);
				foreach (GameObject g in go.transform.SubtreeObjects())
				{
					foreach (Component c in g.components)
						c.destroyed = true;
					g.destroyed = true;
					scene.Remove(g);
				}
			}
			else if (obj is Component && !(obj is Transform))
			{
				Component c = (Component)obj;
				if (c is Behaviour)
				{
					Sleep(c);
					if (c.awoken)
						Call(c, "OnDestroy", null);
				}
				c.destroyed = true;
				c.go.components.Remove(c);
			}
			else
				obj.destroyed = true;
		}

		/// <summary>Copies an object's whole hierarchy; references inside the copy point at the copies.</summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject root = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool was = buildingAsset;
			buildingAsset = false;
			BeginLoad();
			try
			{
				GameObject copyRoot = CloneTree(root, null, map);
				copyRoot.name = root.name + "(Clone)";
				copyRoot.transform.position = position ?? root.transform.position;
				copyRoot.transform.rotation = rotation ?? root.transform.rotation;
				copyRoot.transform.localScale = root.transform.lossyScale;
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component && !(pair.Key is Transform))
						CopyFields(pair.Key, pair.Value, typeof(Component), map);
			}
			finally
			{
				buildingAsset = was;
				EndLoad();
			}
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null)
				copy.transform.SetParent(parent, false);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			if (!source.activeSelf)
				copy.SetActive(false);
			foreach (Component c in source.components)
			{
				if (c is Transform)
					continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.go = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, copy.transform, map);
			foreach (Component c in copy.components)
				if (!(c is Transform))
					ComponentAdded(c);
			return copy;
		}

		static void CopyFields(object from, object to, Type stopAt, Dictionary<Object, Object> map)
		{
			Dictionary<object, object> plain = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			CopyFields(from, to, stopAt, map, plain);
		}

		static void CopyFields(object from, object to, Type stopAt, Dictionary<Object, Object> map, Dictionary<object, object> plain)
		{
			// Every instance field not marked NonSerialized is copied, including private fields
			// without SerializeField. Unity's Instantiate carries over only the fields it
			// serializes.
			for (Type t = from.GetType(); t != stopAt && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized)
						f.SetValue(to, Remap(f.GetValue(from), map, plain));
		}

		/// <summary>References to objects of the copied hierarchy become the copies; arrays, lists and serializable classes are copied too.</summary>
		static object Remap(object value, Dictionary<Object, Object> map, Dictionary<object, object> plain)
		{
			Object mapped;
			object copy;
			if (value == null)
				return null;
			if (value is Object)
				return map.TryGetValue((Object)value, out mapped) ? mapped : value;
			if (plain.TryGetValue(value, out copy))
				return copy;
			Type type = value.GetType();
			if (value is Array)
			{
				Array a = (Array)((Array)value).Clone();
				plain[value] = a;
				for (int i = 0; i < a.Length; i++)
					a.SetValue(Remap(a.GetValue(i), map, plain), i);
				return a;
			}
			if (value is IList && type.IsGenericType)
			{
				IList list = (IList)Activator.CreateInstance(type);
				plain[value] = list;
				foreach (object o in (IList)value)
					list.Add(Remap(o, map, plain));
				return list;
			}
			if (type.IsClass && !(value is string) && !(value is Delegate) && type.IsDefined(typeof(SerializableAttribute), false))
			{
				copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
				plain[value] = copy;
				CopyFields(value, copy, typeof(object), map, plain);
				return copy;
			}
			return value;
		}
	}
}
