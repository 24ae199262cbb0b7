// Stand-in for the Unity engine's player loop: the host (player/ or a test) builds scenes and runs
// frames here. Messages (Awake, OnEnable, Start, Update, ...) are found by reflection, private ones
// too; game time advances only when frames run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every frame lasts exactly this long, unlike Unity, where frame time follows the real
		/// clock.
		/// </summary>
		public const float FrameTime = 1f / 30f;

		static readonly List<GameObject> s_Roots = new List<GameObject>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<InvokeCall> s_Invokes = new List<InvokeCall>();
		static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
		static readonly Dictionary<int, string> s_SceneNames = new Dictionary<int, string>();
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static readonly List<AsyncOperation> s_Loads = new List<AsyncOperation>();
		static readonly HashSet<KeyCode> s_KeysUp = new HashSet<KeyCode>();
		static int s_Loading;

		internal static bool Loading
		{
			get { return s_Loading > 0; }
		}

		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested { get; private set; }

		public static IList<GameObject> Roots
		{
			get { return s_Roots.AsReadOnly(); }
		}

		/// <summary>Forgets every object, scene load, coroutine and clock reading.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_Roots.ToArray())
				DestroyTree(go);
			s_Roots.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_Loads.Clear();
			s_KeysUp.Clear();
			QuitRequested = false;
			Time.Reset();
		}

		internal static void AddRoot(GameObject go)
		{
			if (!s_Roots.Contains(go))
				s_Roots.Add(go);
		}

		internal static void RemoveRoot(GameObject go)
		{
			s_Roots.Remove(go);
		}

		// ---- scenes ----

		public static void RegisterScene(int buildIndex, string name, Action build)
		{
			s_SceneNames[buildIndex] = name;
			s_Scenes[name] = build;
		}

		internal static string SceneName(int index)
		{
			return s_SceneNames[index];
		}

		internal static void RequestQuit()
		{
			QuitRequested = true;
		}

		internal static bool HasScene(int index)
		{
			return s_SceneNames.ContainsKey(index);
		}

		internal static bool HasScene(string name)
		{
			return name != null && s_Scenes.ContainsKey(name);
		}

		/// <summary>Loads a scene at once: the old scene's objects go unless kept, then the new one is built and woken.</summary>
		public static void LoadScene(int index, bool additive = false)
		{
			string name;
			if (!s_SceneNames.TryGetValue(index, out name))
			{
				Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			LoadScene(name, additive);
		}

		internal static void LoadScene(string name, bool additive)
		{
			if (!additive)
			{
				foreach (GameObject go in s_Roots.ToArray())
				{
					if (!go.m_KeepOnLoad)
						DestroyTree(go);
				}
			}
			// The new scene is built inside this call, unlike Unity's SceneManager.LoadScene,
			// which finishes the load in the next frame; a name never registered throws
			// KeyNotFoundException here, where Unity logs an error.
			Build(s_Scenes[name]);
		}

		/// <summary>Runs a builder as a scene load does: its objects wake only once all are made.</summary>
		public static void Build(Action build)
		{
			var before = new HashSet<GameObject>(s_Roots);
			s_Loading++;
			try
			{
				build();
			}
			finally
			{
				s_Loading--;
			}
			foreach (GameObject go in s_Roots.ToArray())
			{
				if (!before.Contains(go))
					Activate(go);
			}
		}

		internal static AsyncOperation LoadAsync(string name, bool additive)
		{
			var op = new AsyncOperation { m_Scene = name, m_Additive = additive };
			s_Loads.Add(op);
			return op;
		}

		internal static void RequestLoad(int index)
		{
			var op = new AsyncOperation { m_Index = index, m_Immediate = true };
			s_Loads.Add(op);
		}

		/// <summary>Runs the scene loads Application.LoadLevel asked for, as Unity does at the end of the frame.</summary>
		public static void Flush()
		{
			foreach (AsyncOperation op in s_Loads.ToArray())
			{
				if (!op.m_Immediate)
					continue;
				s_Loads.Remove(op);
				LoadScene(op.m_Index);
			}
		}

		static void AdvanceLoads()
		{
			foreach (AsyncOperation op in s_Loads.ToArray())
			{
				if (op.m_Immediate)
					continue;
				// An async load reaches 0.9 on its first frame and, once activation is allowed,
				// completes on the next, unlike Unity, where progress follows the real loading
				// work.
				if (op.progress < 0.9f)
				{
					op.progress = 0.9f;
				}
				else if (op.allowSceneActivation)
				{
					s_Loads.Remove(op);
					LoadScene(op.m_Scene, op.m_Additive);
					op.progress = 1f;
					op.isDone = true;
				}
			}
		}

		// ---- activation ----

		/// <summary>Wakes an object that became active in the hierarchy: Awake once, then OnEnable, children after parents.</summary>
		internal static void Activate(GameObject go)
		{
			if (Loading || !go.activeInHierarchy)
				return;
			foreach (Component c in go.m_Components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed || !go.activeInHierarchy)
					continue;
				if (!mb.m_Awoken)
				{
					mb.m_Awoken = true;
					Send(mb, "Awake");
				}
				if (mb.enabled && !mb.m_OnEnableSent && go.activeInHierarchy && !mb.m_Destroyed)
				{
					mb.m_OnEnableSent = true;
					Send(mb, "OnEnable");
				}
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
			{
				if (go.activeInHierarchy)
					Activate(child.gameObject);
			}
		}

		/// <summary>OnDisable for an object leaving the active hierarchy; its coroutines stop.</summary>
		internal static void Deactivate(GameObject go)
		{
			foreach (Transform child in go.transform.m_Children.ToArray())
			{
				if (child.gameObject.m_ActiveSelf)
					Deactivate(child.gameObject);
			}
			foreach (Component c in go.m_Components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb == null)
					continue;
				StopCoroutines(mb);
				if (mb.m_OnEnableSent)
				{
					mb.m_OnEnableSent = false;
					Send(mb, "OnDisable");
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			var mb = b as MonoBehaviour;
			if (mb == null || !mb.gameObject.activeInHierarchy || !mb.m_Awoken || Loading)
				return;
			if (mb.enabled && !mb.m_OnEnableSent)
			{
				mb.m_OnEnableSent = true;
				Send(mb, "OnEnable");
			}
			else if (!mb.enabled && mb.m_OnEnableSent)
			{
				mb.m_OnEnableSent = false;
				Send(mb, "OnDisable");
			}
		}

		internal static void DestroyTree(GameObject go)
		{
			if (go.m_Destroyed)
				return;
			if (go.activeInHierarchy)
				Deactivate(go);
			foreach (Transform child in go.transform.m_Children.ToArray())
				DestroyTree(child.gameObject);
			foreach (Component c in go.m_Components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb != null && mb.m_Awoken)
					Send(mb, "OnDestroy");
				c.m_Destroyed = true;
			}
			go.m_Destroyed = true;
			if (go.transform.parent != null)
				go.transform.parent.m_Children.Remove(go.transform);
			s_Roots.Remove(go);
		}

		internal static void DestroyComponent(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb != null)
			{
				StopCoroutines(mb);
				if (mb.m_OnEnableSent)
					Send(mb, "OnDisable");
				if (mb.m_Awoken)
					Send(mb, "OnDestroy");
			}
			c.m_Destroyed = true;
			c.gameObject.m_Components.Remove(c);
		}

		// ---- messages ----

		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			string key = type.FullName + ":" + name + ":" + argCount;
			MethodInfo found;
			if (s_Methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == argCount)
					{
						found = m;
						break;
					}
				}
				if (found != null)
					break;
			}
			s_Methods[key] = found;
			return found;
		}

		internal static object Send(MonoBehaviour mb, string message, params object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), message, args.Length);
			return m == null ? null : Invoke(mb, m, args.Length == 0 ? null : args);
		}

		/// <summary>Runs a script method; an exception is logged, as the Unity console shows it, and the frame goes on.</summary>
		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		/// <summary>The application gains or loses focus: OnApplicationFocus on every active script.</summary>
		public static void SendFocus(bool focus)
		{
			foreach (MonoBehaviour mb in ActiveBehaviours(false))
				Send(mb, "OnApplicationFocus", focus);
		}

		static List<MonoBehaviour> ActiveBehaviours(bool enabledOnly)
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in s_Roots.ToArray())
				Collect(go, list, enabledOnly);
			return list;
		}

		static void Collect(GameObject go, List<MonoBehaviour> list, bool enabledOnly)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.m_Components)
			{
				var mb = c as MonoBehaviour;
				if (mb != null && mb.m_Awoken && (!enabledOnly || mb.enabled))
					list.Add(mb);
			}
			foreach (Transform child in go.transform.m_Children)
				Collect(child.gameObject, list, enabledOnly);
		}

		// ---- frames ----

		/// <summary>A key released during the next frame, for Input.GetKeyUp.</summary>
		public static void KeyUp(KeyCode key)
		{
			s_KeysUp.Add(key);
		}

		internal static bool IsKeyUp(KeyCode key)
		{
			return s_KeysUp.Contains(key);
		}

		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < frames && !QuitRequested; i++)
				Step();
		}

		/// <summary>One frame: Start, FixedUpdate steps, Update, coroutines and Invoke, LateUpdate, scene loads, end of frame.</summary>
		public static void Step()
		{
			Time.BeginFrame();
			RunStarts();
			while (Time.NextFixedStep())
			{
				// Bodies settle before FixedUpdate runs, unlike Unity, which simulates physics
				// after the FixedUpdate calls of each step.
				Rigidbody.Simulate();
				foreach (MonoBehaviour mb in ActiveBehaviours(true))
				{
					if (mb.m_Started && mb.isActiveAndEnabled)
						Send(mb, "FixedUpdate");
				}
			}
			Time.EndFixedSteps();
			RunStarts();
			foreach (MonoBehaviour mb in ActiveBehaviours(true))
			{
				if (mb.m_Started && mb.isActiveAndEnabled)
					Send(mb, "Update");
			}
			RunInvokes();
			ResumeCoroutines(false);
			foreach (MonoBehaviour mb in ActiveBehaviours(true))
			{
				if (mb.m_Started && mb.isActiveAndEnabled)
					Send(mb, "LateUpdate");
			}
			AdvanceLoads();
			ResumeCoroutines(true);
			s_KeysUp.Clear();
			Flush();
		}

		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour mb in ActiveBehaviours(true))
				{
					if (mb.m_Started || !mb.isActiveAndEnabled)
						continue;
					mb.m_Started = true;
					any = true;
					object result = Send(mb, "Start");
					if (result is IEnumerator)
						StartCoroutine(mb, (IEnumerator)result);
				}
			}
		}

		// ---- Invoke ----

		class InvokeCall
		{
			public MonoBehaviour target;
			public string method;
			public float at;
		}

		internal static void ScheduleInvoke(MonoBehaviour target, string method, float delay)
		{
			s_Invokes.Add(new InvokeCall { target = target, method = method, at = Time.time + delay });
		}

		static void RunInvokes()
		{
			foreach (InvokeCall call in s_Invokes.ToArray())
			{
				if (call.target.m_Destroyed)
				{
					s_Invokes.Remove(call);
				}
				else if (Time.time >= call.at)
				{
					s_Invokes.Remove(call);
					Send(call.target, call.method);
				}
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { m_Owner = owner, m_Root = routine };
			co.m_Stack.Push(routine);
			s_Coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine co in s_Coroutines)
			{
				if (co.m_Owner == owner && co.m_Root == routine)
					co.m_Stopped = true;
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in s_Coroutines)
			{
				if (ReferenceEquals(co.m_Owner, owner))
					co.m_Stopped = true;
			}
		}

		/// <summary>Runs a coroutine until it yields something to wait for, or ends.</summary>
		static void Advance(Coroutine co)
		{
			while (!co.m_Stopped && co.m_Stack.Count > 0)
			{
				IEnumerator top = co.m_Stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					co.m_Stopped = true;
					break;
				}
				if (!more)
				{
					co.m_Stack.Pop();
					continue;
				}
				object yielded = top.Current;
				if (yielded is IEnumerator)
				{
					co.m_Stack.Push((IEnumerator)yielded);
					continue;
				}
				co.m_Waiting = yielded;
				co.m_YieldFrame = Time.frameCount;
				var wait = yielded as WaitForSeconds;
				if (wait != null)
					co.m_ResumeAt = Time.time + wait.m_Seconds;
				return;
			}
			co.m_Stopped = true;
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Stopped || co.m_Owner.m_Destroyed)
				{
					co.m_Stopped = true;
					s_Coroutines.Remove(co);
					continue;
				}
				object w = co.m_Waiting;
				bool ready;
				if (w is WaitForEndOfFrame)
					ready = endOfFrame;
				else if (endOfFrame || co.m_YieldFrame == Time.frameCount)
					ready = false;
				else if (w is WaitForSeconds)
					ready = Time.time >= co.m_ResumeAt;
				else if (w is AsyncOperation)
					ready = ((AsyncOperation)w).isDone;
				else if (w is Coroutine)
					ready = ((Coroutine)w).m_Stopped;
				else
					ready = true;
				if (ready)
				{
					co.m_Waiting = null;
					Advance(co);
				}
			}
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Root;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Waiting;
		internal float m_ResumeAt;
		internal int m_YieldFrame;
		internal bool m_Stopped;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string m_Scene;
		internal int m_Index;
		internal bool m_Additive;
		internal bool m_Immediate;

		public bool allowSceneActivation = true;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	/// <summary>Game time: 30 frames a second, scaled by timeScale; FixedUpdate in 0.02 s steps.</summary>
	public static class Time
	{
		static float s_FixedTime;
		static bool s_InFixed;

		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		/// <summary>
		/// Always 0.02 and cannot be set, unlike Unity, where 0.02 is only the default.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static float unscaledDeltaTime { get; private set; }

		static float s_DeltaTime;

		public static float deltaTime
		{
			get { return s_InFixed ? fixedDeltaTime : s_DeltaTime; }
		}

		internal static void Reset()
		{
			time = unscaledTime = s_FixedTime = s_DeltaTime = unscaledDeltaTime = 0;
			frameCount = 0;
			timeScale = 1f;
		}

		internal static void BeginFrame()
		{
			frameCount++;
			unscaledDeltaTime = Engine.FrameTime;
			s_DeltaTime = Engine.FrameTime * timeScale;
			unscaledTime += unscaledDeltaTime;
			time += s_DeltaTime;
		}

		internal static bool NextFixedStep()
		{
			if (s_FixedTime + fixedDeltaTime > time + 1e-5f)
				return false;
			s_FixedTime += fixedDeltaTime;
			s_InFixed = true;
			return true;
		}

		internal static void EndFixedSteps()
		{
			s_InFixed = false;
		}
	}
}
