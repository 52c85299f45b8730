// Stand-in for the Unity engine (namespace UnityEngine) and the UnityScript runtime's empty
// enumerator, so that the game's scripts run outside the engine. It holds only the members the
// scripts call, and a small runtime that a host drives through Engine: scenes built by a
// registered builder, Awake then Start then Update, prefabs and Instantiate, a fixed-frame clock for
// coroutines, WaitForSeconds and InvokeRepeating, and PlayerPrefs in memory. What a player would
// see or hear is printed as one line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The runtime: one world for the whole process.
	/// </summary>
	public static class Engine
	{
		public const float FrameTime = 1f / 32f;
		public static readonly List<string> Log = new List<string>();
		public static bool quit;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static bool building;
		internal static float time;

		class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public float wakeAt; public AsyncOperation load; }
		class Repeat { public MonoBehaviour owner; public string method; public float next; public float rate; }

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Repeat> repeats = new List<Repeat>();
		static List<Action> later = new List<Action>();
		static int frame;
		static string sceneToLoad;
		static AsyncOperation sceneLoad;

		public static IReadOnlyDictionary<string, object> Prefs { get { return PlayerPrefs.saved; } }

		public static void Print(string line)
		{
			Log.Add(line);
			Console.WriteLine(line);
		}

		public static void AddScene(string name, Action build) { scenes[name] = build; }

		public static void AddResource(string path, Object prefab) { resources[path] = prefab; }

		/// <summary>
		/// A prefab: not in the scene, so Find does not see it and it gets no message.
		/// </summary>
		public static GameObject Prefab(string name)
		{
			GameObject prefab = new GameObject(name);
			prefab.isPrefab = true;
			return prefab;
		}

		/// <summary>
		/// Removes the scene's objects, builds the named scene and wakes all its objects in creation order.
		/// </summary>
		public static void Load(string name)
		{
			List<GameObject> old = objects.Where(o => o.InScene).ToList();
			foreach(MonoBehaviour behaviour in Behaviours(old)) Call(behaviour, "OnDisable");
			foreach(MonoBehaviour behaviour in Behaviours(old)) Call(behaviour, "OnDestroy");
			foreach(GameObject o in old) o.alive = false;
			objects.RemoveAll(o => !o.alive);
			routines.Clear();
			repeats.Clear();
			building = true;
			scenes[name]();
			building = false;
			Print("scene " + name + " loaded");
			Wake(objects.Where(o => o.InScene).ToList());
		}

		internal static AsyncOperation RequestLoad(string name)
		{
			sceneToLoad = name;
			sceneLoad = new AsyncOperation();
			return sceneLoad;
		}

		/// <summary>
		/// One frame: a requested scene load, Start, Update, coroutines, invokes, then the clock.
		/// </summary>
		public static void Step()
		{
			frame++;
			List<Action> due = later;
			later = new List<Action>();
			if(sceneToLoad != null)
			{
				string name = sceneToLoad;
				sceneToLoad = null;
				Load(name);
				sceneLoad.isDone = true;
			}
			foreach(MonoBehaviour behaviour in Behaviours(objects))
			{
				if(behaviour.started) continue;
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			foreach(MonoBehaviour behaviour in Behaviours(objects)) if(behaviour.started) Call(behaviour, "Update");
			foreach(Routine routine in routines.ToList())
				if(routine.frame < frame && time >= routine.wakeAt && (routine.load == null || routine.load.isDone) && routines.Contains(routine)) Resume(routine);
			foreach(Repeat repeat in repeats.ToList())
			{
				if(time < repeat.next || !repeats.Contains(repeat)) continue;
				repeat.next += repeat.rate;
				Call(repeat.owner, repeat.method);
			}
			foreach(Action action in due) action();
			time += Time.deltaTime;
		}

		/// <summary>
		/// Runs the clock for the given seconds of frames.
		/// </summary>
		public static void Run(float seconds)
		{
			for(int i = (int)Math.Round(seconds / FrameTime); i > 0 && !quit; i--) Step();
		}

		/// <summary>
		/// The app goes to the background.
		/// </summary>
		public static void Pause()
		{
			Print("app paused");
			foreach(MonoBehaviour behaviour in Behaviours(objects))
			{
				Call(behaviour, "OnApplicationPause", true);
				Call(behaviour, "OnApplicationFocus", false);
			}
		}

		/// <summary>
		/// Empties the world, for a test to start from nothing.
		/// </summary>
		public static void Reset()
		{
			objects.Clear();
			resources.Clear();
			scenes.Clear();
			routines.Clear();
			repeats.Clear();
			later.Clear();
			Log.Clear();
			PlayerPrefs.DeleteAll();
			time = 0;
			Time.timeScale = 1;
			quit = false;
			sceneToLoad = null;
			Screen.width = 960;
			Screen.height = 640;
			Input.touchCount = 0;
			iPhone.generation = iPhoneGeneration.iPhone4;
			QualitySettings.level = 3;
			NotificationCenter.defaultCenter = null;
			Prime31.GameCenterManager.Reset();
		}

		internal static void Later(Action action) { later.Add(action); }

		static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> from)
		{
			return from.Where(o => o.InScene && o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
		}

		internal static void Wake(List<GameObject> woken)
		{
			foreach(MonoBehaviour behaviour in woken.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
			{
				if(behaviour.awake) continue;
				behaviour.awake = true;
				Call(behaviour, "Awake");
			}
		}

		/// <summary>
		/// Calls a method by name; one that returns IEnumerator is started as a coroutine.
		/// </summary>
		internal static void Call(MonoBehaviour target, string method, params object[] args)
		{
			MethodInfo found = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
			if(found == null || !target.gameObject.alive) return;
			IEnumerator routine = found.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, CultureInfo.InvariantCulture) as IEnumerator;
			if(routine != null) target.StartCoroutine(routine);
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Resume(routine);
		}

		static void Resume(Routine routine)
		{
			routine.frame = frame;
			if(!routine.owner.gameObject.alive || !routine.body.MoveNext())
			{
				routines.Remove(routine);
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.wakeAt = wait == null ? 0 : time + wait.seconds;
			routine.load = routine.body.Current as AsyncOperation;
		}

		internal static void AddRepeat(MonoBehaviour owner, string method, float delay, float rate)
		{
			repeats.Add(new Repeat { owner = owner, method = method, next = time + delay, rate = rate });
		}

		internal static void CancelRepeat(MonoBehaviour owner, string method)
		{
			repeats.RemoveAll(r => r.owner == owner && r.method == method);
		}
	}

	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Copies a game object with its children and components, and wakes the copy at once.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The rotation argument is ignored, unlike Unity, which applies it to the copy.
			int first = Engine.objects.Count;
			GameObject copy = ((GameObject)original).Copy(null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			Engine.Wake(Engine.objects.GetRange(first, Engine.objects.Count - first));
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool alive = true;
		internal bool isPrefab;
		bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public Camera camera { get { return GetComponent<Camera>(); } }

		internal bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		internal bool InScene
		{
			get
			{
				Transform root = transform;
				while(root.parent != null) root = root.parent;
				return alive && !root.gameObject.isPrefab;
			}
		}

		public static GameObject Find(string name)
		{
			// Only exact names match here. Unity also accepts a path with "/".
			return Engine.objects.FirstOrDefault(o => o.name == name && o.InScene && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(o => o.tag == tag && o.InScene && o.activeInHierarchy);
		}

		public void SetActive(bool value)
		{
			if(value != activeSelf) Engine.Print(name + (value ? " shown" : " hidden"));
			activeSelf = value;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if(!Engine.building && InScene) Engine.Wake(new List<GameObject> { this });
			return component;
		}

		/// <summary>
		/// Calls the named method on every behaviour of this object.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach(MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) Engine.Call(behaviour, methodName);
		}

		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.activeSelf = activeSelf;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			foreach(Component component in components) copy.components.Add(component.CopyFor(copy));
			foreach(Transform child in transform.children) child.gameObject.Copy(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

		/// <summary>
		/// A missing method is skipped silently. Unity's default RequireReceiver logs an error when
		/// no component has the method.
		/// </summary>
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }

		/// <summary>
		/// A copy of this component for another object: its fields copied, arrays as new arrays.
		/// </summary>
		internal Component CopyFor(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			for(Type type = GetType(); type != typeof(Component); type = type.BaseType)
				foreach(FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if(field.GetValue(copy) is Array) field.SetValue(copy, ((Array)field.GetValue(copy)).Clone());
			return copy;
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPosition;
		Transform parentTransform;

		public Vector3 position
		{
			// Only the parent's position is added. The parent's rotation and scale, which Unity
			// applies, are ignored.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>
		/// Setting the parent keeps the world position.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if(parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if(value != null) value.children.Add(this);
				position = world;
			}
		}

		/// <summary>
		/// Only direct children are searched by exact name. Unity also accepts a "/" path.
		/// </summary>
		public Transform Find(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }
	}

	public class MonoBehaviour : Component
	{
		internal bool awake;
		internal bool started;

		public void StartCoroutine(IEnumerator routine) { Engine.StartRoutine(this, routine); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddRepeat(this, methodName, time, repeatRate); }

		public void CancelInvoke(string methodName) { Engine.CancelRepeat(this, methodName); }
	}

	/// <summary>
	/// An orthographic camera.
	/// </summary>
	public class Camera : Component
	{
		public float orthographicSize = 5;

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float height = orthographicSize * 2;
			float width = height * Screen.width / Screen.height;
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (position.x / Screen.width - 0.5f) * width, centre.y + (position.y / Screen.height - 0.5f) * height, centre.z + position.z);
		}
	}

	public class Collider : Component
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float pitch = 1;
		bool muted;

		public bool mute
		{
			get { return muted; }
			set
			{
				if(value != muted) Engine.Print("sound " + clip.name + (value ? " muted" : " unmuted"));
				muted = value;
			}
		}

		public void PlayOneShot(AudioClip clip)
		{
			if(!muted) Engine.Print("sound " + clip.name + " at pitch " + pitch.ToString(CultureInfo.InvariantCulture));
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	public struct Quaternion
	{
		/// <summary>
		/// This is all zeros, while Unity's identity is (0, 0, 0, 1).
		/// </summary>
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, object> saved = new SortedDictionary<string, object>(StringComparer.Ordinal);

		public static bool HasKey(string key) { return saved.ContainsKey(key); }

		public static int GetInt(string key, int defaultValue)
		{
			object value;
			return saved.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value) { saved[key] = value; }

		public static void SetString(string key, string value) { saved[key] = value; }

		public static void DeleteAll() { saved.Clear(); }
	}

	public static class Mathf
	{
		public static int Min(int a, int b) { return Math.Min(a, b); }

		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>
		/// NextDouble never reaches 1, so max is never returned. Unity's float Range includes max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
	}

	public static class Input
	{
		public static int touchCount;
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// A fixed 1/32 s per frame, unlike Unity's measured frame time.
		/// </summary>
		public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
	}

	public static class Application
	{
		public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.RequestLoad(levelName); }

		/// <summary>
		/// Unlike Unity, the process does not end here. Only quit is set, which the host's loops
		/// check.
		/// </summary>
		public static void Quit()
		{
			Engine.Print("quit");
			Engine.quit = true;
		}

		/// <summary>
		/// Prints the address instead of opening it.
		/// </summary>
		public static void OpenURL(string url) { Engine.Print("open " + url); }
	}

	public class AsyncOperation
	{
		public bool isDone;
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			Object prefab;
			return Engine.resources.TryGetValue(path, out prefab) ? prefab : null;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class QualitySettings
	{
		internal static int level = 3;

		public static int GetQualityLevel() { return level; }

		/// <summary>
		/// applyExpensiveChanges is ignored, unlike Unity.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			level = index;
			Engine.Print("quality level " + index);
		}
	}

	public static class iPhone
	{
		public static iPhoneGeneration generation = iPhoneGeneration.iPhone4;
	}

	public enum iPhoneGeneration
	{
		Unknown,
		iPhone3GS,
		iPhone4,
		iPhone4S,
		iPhone5,
		iPodTouch3Gen,
		iPodTouch4Gen,
		iPodTouch5Gen,
		iPad1Gen,
		iPad2Gen,
		iPad3Gen,
		iPad4Gen,
		iPadMini1Gen,
		iPhoneUnknown,
		iPadUnknown,
		iPodTouchUnknown
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static System.Collections.IEnumerator EmptyEnumerator { get { return new object[0].GetEnumerator(); } }
	}
}
