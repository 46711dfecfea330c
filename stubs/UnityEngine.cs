// Stand-in for the Unity engine (UnityEngine): a plain replacement with only the members the game's
// scripts call and the engine rules they rely on (../shared/ENGINE.md). Not Unity's code. Frames are
// stepped by Host (Host.cs); there is no renderer, physics, audio or animation timeline.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Unity's Object overloads == so that a destroyed object equals null, but this stub has no
	/// such operator, so a destroyed object still reads as non-null to == and ?. here.
	/// </summary>
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static void Destroy(Object obj) { Host.Destroy(obj); }

		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			activeSelf = value;
			Host.Refresh(transform);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T found) return found;
			return default(T);
		}

		public T[] GetComponentsInChildren<T>() { return transform.GetComponentsInChildren<T>(); }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Host.Refresh(transform);
			return c;
		}

		public void SendMessage(string methodName) { Host.Send(this, methodName, false, null, true); }

		public void SendMessage(string methodName, object value) { Host.Send(this, methodName, true, value, true); }

		public static GameObject Find(string name)
		{
			return Host.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
		}

		public static GameObject FindWithTag(string tag)
		{
			// Any tag is accepted here, and a tag with no active match gives null; Unity throws
			// for a tag that is not defined in the project.
			return Host.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		/// <summary>This object first, then its active children, depth first.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, List<T> found)
		{
			found.AddRange(t.gameObject.components.OfType<T>());
			foreach (Transform child in t.children)
				if (child.gameObject.activeSelf) Collect(child, found);
		}

		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }

		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
				Host.Refresh(this);
			}
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 InverseTransformPoint(Vector3 point) { return Quaternion.Inverse(rotation) * (point - position); }

		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, live, started;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (gameObject != null) Host.Refresh(transform);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

		public void StopCoroutine(IEnumerator routine) { Host.StopCoroutine(routine); }

		/// <summary>Starts the method of that name; only this form can be stopped by name.</summary>
		public Coroutine StartCoroutine(string methodName) { return Host.StartCoroutine(this, methodName); }

		/// <summary>Stops every coroutine this behaviour started under that name.</summary>
		public void StopCoroutine(string methodName) { Host.StopCoroutine(this, methodName); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal int yieldFrame;
		internal double resumeAt;
		internal bool done;
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				// The Camera's own enabled flag is not checked here; Unity's Camera.main takes
				// only an enabled camera tagged MainCamera.
				GameObject go = Host.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == "MainCamera" && o.GetComponent<Camera>() != null);
				return go == null ? null : go.GetComponent<Camera>();
			}
		}
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		/// <summary>Host side: every clip started, by Play or PlayOneShot, in order.</summary>
		public readonly List<AudioClip> played = new List<AudioClip>();

		public void Play() { played.Add(clip); }

		public void PlayOneShot(AudioClip oneShot) { played.Add(oneShot); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class AnimationState
	{
		public string name;
		public float length;
		public float speed = 1f;
		public float normalizedTime;
		public int layer;
		public bool enabled;

		public float time
		{
			get { return normalizedTime * length; }
			set { normalizedTime = length > 0f ? value / length : 0f; }
		}
	}

	/// <summary>
	/// Clips are named states; no timeline runs, so Play only marks a state playing. A clip the host
	/// never added is a blank clip of length 0.
	/// </summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				// An unknown name creates a new state here, so the indexer never gives null;
				// Unity's indexer gives null for a clip the component does not have.
				if (!states.TryGetValue(name, out state)) states[name] = state = new AnimationState { name = name };
				return state;
			}
		}

		/// <summary>Host side: lays out a clip of the given length.</summary>
		public void AddClip(string name, float length) { this[name].length = length; }

		public void Play(string name)
		{
			AnimationState state = this[name];
			foreach (AnimationState other in states.Values)
				if (other.layer == state.layer) other.enabled = false;
			state.enabled = true;
		}

		/// <summary>
		/// Switches at once with no blend; Unity's CrossFade fades between the clips over a time,
		/// 0.3 s by default.
		/// </summary>
		public void CrossFade(string name) { Play(name); }

		public void Stop()
		{
			foreach (AnimationState state in states.Values) state.enabled = false;
		}

		public bool IsPlaying(string name) { return this[name].enabled; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public void SetColor(string property, Color value) { colors[property] = value; }
		public Color GetColor(string property) { Color c; return colors.TryGetValue(property, out c) ? c : Color.white; }
		public void SetFloat(string property, float value) { floats[property] = value; }
		public float GetFloat(string property) { float f; return floats.TryGetValue(property, out f) ? f : 0f; }
		public void SetTextureOffset(string property, Vector2 value) { offsets[property] = value; }
		public Vector2 GetTextureOffset(string property) { Vector2 v; return offsets.TryGetValue(property, out v) ? v : new Vector2(0f, 0f); }
		public void SetTextureScale(string property, Vector2 value) { scales[property] = value; }
		public Vector2 GetTextureScale(string property) { Vector2 v; return scales.TryGetValue(property, out v) ? v : new Vector2(1f, 1f); }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float time { get { return (float)Host.time; } }
		public static float deltaTime { get { return Host.FrameTime * timeScale; } }
	}

	/// <summary>Saved settings, kept in memory.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
		public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string s ? s : ""; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Log.Add("Log: " + message); }
		public static void LogWarning(object message) { Host.Log.Add("Warning: " + message); }
		public static void LogError(object message) { Host.Log.Add("Error: " + message); }
	}

	public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, Android, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
		/// <summary>
		/// Only raises a flag for the host; in a built player, Unity's Quit closes the application.
		/// </summary>
		public static void Quit() { Host.QuitRequested = true; }
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class QualitySettings
	{
		public static QualityLevel currentLevel = QualityLevel.Good;
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int seed) { generator = new System.Random(seed); }

		/// <summary>The max is left out; with max not above min, min comes back.</summary>
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }

		/// <summary>Both ends are included.</summary>
		public static float Range(float min, float max) { return min + (max - min) * value; }

		/// <summary>
		/// Comes in steps of one millionth; Unity's Random.value is not limited to that grain.
		/// </summary>
		public static float value { get { return (float)(generator.Next(0, 1000001) / 1000000.0); } }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name;
	}

	/// <summary>A load takes effect at the end of the frame: every object goes, then sceneLoaded is raised.</summary>
	public static class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		internal static string activeScene = "";

		public static void LoadScene(string sceneName) { Host.pendingScene = sceneName; }

		/// <summary>
		/// The mode is ignored: an additive load here still clears every object and raises
		/// sceneLoaded with Single, while Unity keeps the scenes already loaded.
		/// </summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Host.pendingScene = sceneName; }

		public static Scene GetActiveScene() { return new Scene { name = activeScene }; }

		internal static void RaiseLoaded(string sceneName)
		{
			activeScene = sceneName;
			if (sceneLoaded != null) sceneLoaded(GetActiveScene(), LoadSceneMode.Single);
		}

		internal static void ClearHandlers() { sceneLoaded = null; }
	}
}
