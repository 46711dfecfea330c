// The host of the engine stand-in: not Unity API. It keeps the world's objects, steps frames of
// 0.02 s (Start, FixedUpdate, Update, LateUpdate, then time moves on and coroutines resume, then a
// pending scene load), calls lifecycle and message methods by name at any visibility, and resets the
// world between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 0.02f;
		/// <summary>Everything Debug logged since the last reset, behind "Log: ", "Warning: " or "Error: ".</summary>
		public static readonly List<string> Log = new List<string>();
		public static bool QuitRequested;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static double time;
		internal static int frame;
		internal static string pendingScene;
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

		public static void Reset()
		{
			objects.Clear();
			coroutines.Clear();
			Log.Clear();
			time = 0;
			frame = 0;
			Time.timeScale = 1f;
			pendingScene = null;
			QuitRequested = false;
			AudioListener.pause = false;
			Application.platform = RuntimePlatform.LinuxPlayer;
			SceneManager.activeScene = "";
			SceneManager.ClearHandlers();
			GoogleMobileAds.Api.RewardBasedVideoAd.Instance = new GoogleMobileAds.Api.RewardBasedVideoAd();
			Advertisements.Advertisement.ready = false;
			InvDatabase.list.Clear();
			UIItemSlot.carried = null;
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++) Frame();
		}

		public static void Seconds(float seconds) { Frames((int)Math.Round(seconds / FrameTime)); }

		public static void Frame()
		{
			frame++;
			foreach (Behaviour b in LiveBehaviours())
			{
				if (b.started || !b.live) continue;
				b.started = true;
				Call(b, "Start");
			}
			foreach (string step in new[] { "FixedUpdate", "Update", "LateUpdate" })
				foreach (Behaviour b in LiveBehaviours())
					if (b.live) Call(b, step);
			time += Time.deltaTime;
			// Coroutines resume here, after LateUpdate. Unity resumes those waiting on null or
			// WaitForSeconds after Update and before LateUpdate, so a routine's changes reach
			// LateUpdate one frame later than they would in Unity.
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && c.yieldFrame < frame && time >= c.resumeAt - 1e-6) Step(c);
			coroutines.RemoveAll(c => c.done);
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList()) Destroy(go);
				SceneManager.RaiseLoaded(scene);
			}
		}

		static List<Behaviour> LiveBehaviours()
		{
			return objects.SelectMany(o => o.components).OfType<Behaviour>().Where(b => b.live).ToList();
		}

		/// <summary>Brings every behaviour under root in line with its object's state: Awake once when
		/// first active, OnEnable and OnDisable as it goes live or stops, coroutines stopped with it.</summary>
		internal static void Refresh(Transform root)
		{
			GameObject go = root.gameObject;
			foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
			{
				if (go.activeInHierarchy && !b.awoken)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
				bool shouldLive = go.activeInHierarchy && b.enabled && !b.destroyed;
				if (shouldLive && !b.live)
				{
					b.live = true;
					Call(b, "OnEnable");
				}
				else if (!shouldLive && b.live)
				{
					b.live = false;
					Call(b, "OnDisable");
				}
				if (!go.activeInHierarchy || b.destroyed) StopAll(b);
			}
			foreach (Transform child in root.children.ToList()) Refresh(child);
		}

		/// <summary>
		/// Destruction takes effect during this call: OnDisable runs and the objects leave the
		/// world list at once, and no OnDestroy is called here. Unity instead delays destruction to
		/// the end of the current frame and then calls OnDestroy.
		/// </summary>
		internal static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Component c in go.GetComponentsInChildrenAll()) c.destroyed = true;
				MarkDestroyed(go.transform);
				Refresh(go.transform);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.RemoveAll(o => o.destroyed);
				return;
			}
			Component component = obj as Component;
			if (component == null || component is Transform) return;
			component.destroyed = true;
			if (component is Behaviour) Refresh(component.transform);
			component.gameObject.components.Remove(component);
		}

		static void MarkDestroyed(Transform t)
		{
			t.gameObject.destroyed = true;
			foreach (Transform child in t.children) MarkDestroyed(child);
		}

		static IEnumerable<Component> GetComponentsInChildrenAll(this GameObject go)
		{
			return go.components.Concat(go.transform.children.SelectMany(c => c.gameObject.GetComponentsInChildrenAll()));
		}

		/// <summary>SendMessage: every behaviour on an active object that has the method; a method
		/// that returns IEnumerator runs as a coroutine. No receiver: an error is logged when required.</summary>
		internal static bool Send(GameObject go, string name, bool hasValue, object value, bool required)
		{
			bool found = false;
			if (go.activeInHierarchy)
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
					found |= Call(b, name, hasValue, value);
			if (!found && required) Debug.LogError("SendMessage " + name + " has no receiver on " + go.name);
			return found;
		}

		static bool Call(Behaviour b, string name) { return Call(b, name, false, null); }

		static bool Call(Behaviour b, string name, bool hasValue, object value)
		{
			MethodInfo m = Find(b.GetType(), name, hasValue) ?? Find(b.GetType(), name, !hasValue);
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 1 ? new[] { value } : new object[0];
			object result;
			try { result = m.Invoke(b, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			IEnumerator routine = result as IEnumerator;
			if (routine != null) StartCoroutine((MonoBehaviour)b, routine);
			return true;
		}

		static MethodInfo Find(Type type, string name, bool oneParameter)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name, oneParameter), out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (oneParameter ? 1 : 0));
			methods[(type, name, oneParameter)] = found;
			return found;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because " + owner.name + " is inactive");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in coroutines)
				if (c.routine == routine) c.done = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, string name)
		{
			IEnumerator routine = (IEnumerator)Find(owner.GetType(), name, false).Invoke(owner, null);
			Coroutine c = StartCoroutine(owner, routine);
			if (c != null) c.name = name;
			return c;
		}

		internal static void StopCoroutine(MonoBehaviour owner, string name)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == owner && c.name == name) c.done = true;
		}

		static void StopAll(Behaviour owner)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == owner) c.done = true;
		}

		static void Step(Coroutine c)
		{
			if (!c.routine.MoveNext())
			{
				c.done = true;
				return;
			}
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.yieldFrame = frame;
			c.resumeAt = time + (wait == null ? 0 : wait.seconds);
		}
	}
}
