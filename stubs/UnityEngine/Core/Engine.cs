// Stand-in for the Unity player loop (not Unity's code): the life-cycle messages sent by name, the frame loop
// that the host drives (Host), Time, Input and Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static GameObject[] snapshot;
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static void Register(GameObject go) { objects.Add(go); snapshot = null; }

		internal static GameObject[] Snapshot() { return snapshot ?? (snapshot = objects.ToArray()); }

		internal static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (GameObject go in Snapshot())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed && mb.gameObject.activeInHierarchy) yield return mb;
		}

		static MethodInfo Find(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			if (methods.TryGetValue(key, out MethodInfo m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			return methods[key] = m;
		}

		/// <summary>Calls a message method by name, as Unity does; an exception is logged and the frame goes on.</summary>
		internal static bool Send(MonoBehaviour mb, string name, object arg = null)
		{
			MethodInfo m = Find(mb.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			try {
				object result = m.Invoke(mb, ps.Length == 0 ? null : new[] { arg });
				if (result is IEnumerator routine) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		internal static void Activate(Behaviour b)
		{
			if (!b.awoken) {
				b.awoken = true;
				if (b is MonoBehaviour mb) Send(mb, "Awake");
			}
			if (b.enabled && !b.enableSent && !b.destroyed && b.gameObject.activeInHierarchy) SendEnable(b);
		}

		internal static void SendEnable(Behaviour b)
		{
			b.enableSent = true;
			if (b is MonoBehaviour mb) Send(mb, "OnEnable");
		}

		internal static void SendDisable(Behaviour b)
		{
			if (!b.enableSent) return;
			b.enableSent = false;
			if (b is MonoBehaviour mb) Send(mb, "OnDisable");
		}

		internal static void HierarchyActivityChanged(GameObject go, bool nowActive)
		{
			foreach (Component c in go.components.ToArray()) {
				if (!(c is Behaviour b) || b.destroyed) continue;
				if (nowActive) {
					if (!go.activeInHierarchy) return;
					Activate(b);
				}
				else {
					SendDisable(b);
					if (b is MonoBehaviour mb) mb.StopAllCoroutines();
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf && go.activeInHierarchy == nowActive) HierarchyActivityChanged(child.gameObject, nowActive);
		}

		internal static void QueueDestroy(Object obj, float when) { destroyQueue.Add(new KeyValuePair<Object, float>(obj, when)); }

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go) {
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
				snapshot = null;
				return;
			}
			if (obj is Behaviour b) {
				if (b.gameObject.activeInHierarchy) SendDisable(b);
				if (b is MonoBehaviour mb) {
					mb.StopAllCoroutines();
					if (b.awoken) Send(mb, "OnDestroy");
				}
			}
			obj.destroyed = true;
			if (obj is Component comp && !(obj is Transform)) comp.gameObject.components.Remove(comp);
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.enabled && mb.started && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, message);
		}

		internal static void Frame()
		{
			Time.BeginFrame();
			SceneManagement.SceneManager.BeginFrame();
			foreach (MonoBehaviour mb in Behaviours()) {
				if (mb.enableSent && !mb.started && !mb.destroyed) {
					mb.started = true;
					Send(mb, "Start");
				}
			}
			Time.fixedAccumulator += Math.Min(Time.deltaTime, Time.maximumDeltaTime);
			while (Time.fixedDeltaTime > 0 && Time.fixedAccumulator >= Time.fixedDeltaTime) {
				Time.fixedAccumulator -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				Each("FixedUpdate");
				Physics2D.Step(Time.fixedDeltaTime);
				Time.inFixedStep = false;
			}
			Each("Update");
			foreach (MonoBehaviour mb in Behaviours())
				foreach (Coroutine c in mb.coroutines.ToArray())
					if (!c.done && !mb.destroyed && mb.gameObject.activeInHierarchy && !c.Step()) mb.coroutines.Remove(c);
			Each("LateUpdate");
			Renderer.SendVisibility();
			foreach (KeyValuePair<Object, float> pair in destroyQueue.ToArray()) {
				if (pair.Value > Time.time) continue;
				destroyQueue.Remove(pair);
				DestroyNow(pair.Key);
			}
			SceneManagement.SceneManager.FinishLoad();
			Input.EndFrame();
		}

		internal static void UnloadScene()
		{
			foreach (GameObject go in Snapshot())
				if (go && go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
			destroyQueue.Clear();
		}

		internal static void Reset()
		{
			foreach (GameObject go in Snapshot()) {
				go.keptOnLoad = false;
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			snapshot = null;
			destroyQueue.Clear();
		}
	}

	/// <summary>What the Unity player does around the game: frames, taps and keys, focus, a fresh start.</summary>
	public static class Host
	{
		/// <summary>The exceptions that scripts threw (and Unity would have logged) since the last Reset.</summary>
		public static readonly List<Exception> exceptions = new List<Exception>();

		/// <summary>Forgets every object and starts time again, with saves kept under the given folder.</summary>
		public static void Reset(string persistentDataPath)
		{
			Engine.Reset();
			Time.Reset();
			Input.EndFrame();
			Input.held = false;
			Physics2D.Reset();
			exceptions.Clear();
			SceneManagement.SceneManager.Reset();
			Application.persistentDataPath = persistentDataPath;
		}

		public static void RegisterScene(string name, Action build) { SceneManagement.SceneManager.builders[name] = build; }

		public static void Frame() { Engine.Frame(); }

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++) Engine.Frame();
		}

		/// <summary>A touch on the screen during the next frame.</summary>
		public static void Tap() { Input.pressedMouse = true; }

		/// <summary>A touch on a UI object during the next frame; it lifts as the frame ends, and the object's Button clicks.</summary>
		public static void Click(GameObject target)
		{
			Input.pressedMouse = true;
			EventSystems.EventSystem.pressed = target;
		}

		/// <summary>A finger kept on the screen, from the next frame until Hold(false).</summary>
		public static void Hold(bool down) { Input.held = down; }

		/// <summary>A key pressed during the next frame.</summary>
		public static void Press(KeyCode key) { Input.pressedKeys.Add(key); }

		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour mb in Engine.Behaviours()) Engine.Send(mb, "OnApplicationPause", paused);
		}

		public static void ApplicationFocus(bool focused)
		{
			foreach (MonoBehaviour mb in Engine.Behaviours()) Engine.Send(mb, "OnApplicationFocus", focused);
		}
	}

	public static class Time
	{
		const float frame = 1f / 60f;
		internal static bool inFixedStep;
		internal static float fixedAccumulator;
		static float scaledDelta, scaledTime, realTime;

		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float maximumDeltaTime = 1f / 3f;
		public static int frameCount;

		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : scaledDelta; } }
		public static float unscaledDeltaTime { get { return frame; } }
		public static float smoothDeltaTime { get { return scaledDelta; } }
		public static float time { get { return scaledTime; } }
		public static float unscaledTime { get { return realTime; } }

		internal static void BeginFrame()
		{
			frameCount++;
			scaledDelta = frame * timeScale;
			scaledTime += scaledDelta;
			realTime += frame;
		}

		internal static void Reset()
		{
			timeScale = 1;
			fixedDeltaTime = 0.02f;
			frameCount = 0;
			scaledDelta = scaledTime = realTime = fixedAccumulator = 0;
			inFixedStep = false;
		}
	}

	public enum KeyCode { Escape, Q, Alpha1, Alpha2 }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> pressedKeys = new HashSet<KeyCode>();
		internal static bool pressedMouse, held;

		public static bool GetKeyDown(KeyCode key) { return pressedKeys.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && pressedMouse; }
		public static int touchCount { get { return pressedMouse || held ? 1 : 0; } }

		internal static void EndFrame()
		{
			pressedKeys.Clear();
			pressedMouse = false;
			EventSystems.EventSystem.Lift();
		}
	}

	public static class Debug
	{
		public static void Log(object message, Object context = null) { Console.WriteLine(message); }
		public static void LogWarning(object message, Object context = null) { Console.WriteLine("Warning: " + message); }

		public static void LogError(object message, Object context = null) { Console.WriteLine("Error: " + message); }

		public static void LogException(Exception exception, Object context = null)
		{
			Console.WriteLine("Exception: " + exception);
			Host.exceptions.Add(exception);
		}
	}
}
