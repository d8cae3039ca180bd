// Stand-in for the Unity engine, which can't be had here: only the members that the scripts under src/ use,
// plain but working, and Engine, the player's part (the live scene, the build settings, the frame loop) that the
// example drives. Nothing is drawn or heard: art is named placeholders, and an Animator has no controller.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { None, UpArrow, DownArrow, RightArrow, Escape }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	// Kept as Euler angles: nothing here renders a rotation.
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) => (int)Math.Floor(f);
	}

	public static class Random
	{
		static System.Random generator = new System.Random();
		public static void InitState(int seed) => generator = new System.Random(seed);
		public static int Range(int min, int max) => generator.Next(min, max);
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime => Engine.FrameTime * timeScale;
	}

	// A touch lasts one frame. A key goes down in one frame and, as a tap spans frames, is still held in the next:
	// Engine.Frame moves it from pressed to held at its end, and releases the held one.
	public static class Input
	{
		public static int touchCount;
		public static KeyCode pressed, held;
		public static bool GetKey(KeyCode key) => key == pressed || key == held;
		public static bool GetKeyDown(KeyCode key) => key == pressed;
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public static class Application
	{
		public static bool quitting;
		public static void Quit() => quitting = true;
	}

	public static class RenderSettings
	{
		public static float ambientIntensity = 1;
	}

	public class Object
	{
		public string name;
		internal bool destroyed;
		internal virtual bool alive => !destroyed;
		public static implicit operator bool(Object o) => o != null && o.alive;

		public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);

		/// <summary>
		/// Fields are copied shallowly, so a reference to another component of the source still
		/// points at the source, unlike Unity, which remaps references inside the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var c in source.components.Where(c => c is not Transform))
				copy.Add(c.CopyTo(copy));
			return copy;
		}

		public static T[] FindObjectsOfType<T>() =>
			Engine.live.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public GameObject gameObject => this;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.live.Add(this);
		}

		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

		internal Component Add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>
		/// A name that no script has is silently ignored, unlike Unity, whose default SendMessage
		/// logs an error when there is no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToList())
				b.Call(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		internal override bool alive => !destroyed && gameObject;
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal Component CopyTo(GameObject target)
		{
			var copy = (Component)MemberwiseClone();
			copy.gameObject = target;
			if (copy is MonoBehaviour b)
				b.started = false;
			return copy;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;
		public Transform parent;
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation.eulerAngles = value; }
		// In world space: no object that moves is turned.
		public void Translate(Vector3 translation) => position = position + translation;
		public void Rotate(float xAngle, float yAngle, float zAngle) => eulerAngles = eulerAngles + new Vector3(xAngle, yAngle, zAngle);
	}

	public class RectTransform : Transform { }

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(string methodName) => Engine.StartCoroutine(this, (IEnumerator)Call(methodName));

		// Calls the script's own method by name, private or not, as Unity calls Start, Update and messages.
		internal object Call(string methodName, params object[] args) =>
			GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public float normalizedTime;
		public bool IsName(string name) => name == state;
	}

	// No controller: CrossFade makes a state current at once, each clip lasts one second times speed, and a state
	// goes to the one that exits names for it when its clip ends.
	public class Animator : Behaviour
	{
		public float speed = 1;
		public readonly Dictionary<string, string> exits = new Dictionary<string, string>();
		public string state { get; private set; } = "";
		float time;

		public void CrossFade(string stateName, float transitionDuration)
		{
			state = stateName;
			time = 0;
		}

		// The parameters feed the controller's transitions, which are art.
		public void SetBool(string name, bool value) { }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state, normalizedTime = time };

		internal void Advance(float seconds)
		{
			time += seconds * speed;
			if (time >= 1 && exits.TryGetValue(state, out var next))
				CrossFade(next, 0);
		}
	}

	public class AudioClip : Object { }
	public class Sprite : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, unlike Unity, where it turns false when a clip that
		/// does not loop ends.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	// Particles are only drawn.
	public class ParticleSystem : Component
	{
		public void Play() { }
	}

	public class AsyncOperation
	{
		internal int scene;
		public float progress;
		public bool allowSceneActivation = true;
		public bool isDone;
	}

	// The player's part: the live scene, the build settings, and one frame at a time, 50 a second.
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		public static Action[] scenes = new Action[0];
		internal static readonly List<GameObject> live = new List<GameObject>();
		internal static readonly List<Action> frameEnd = new List<Action>();
		static readonly List<(Object target, float seconds)> doomed = new List<(Object, float)>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
		static AsyncOperation loading;

		// A prefab is no part of the scene: it never updates, and Instantiate makes live copies of it.
		public static GameObject Prefab(string name)
		{
			var prefab = new GameObject(name);
			live.Remove(prefab);
			return prefab;
		}

		// Launches the player on the scene of that build index.
		public static void Start(int scene)
		{
			Time.timeScale = 1;
			Application.quitting = false;
			Advertisements.Advertisement.skipNext = false;
			Input.pressed = Input.held = KeyCode.None;
			frameEnd.Clear();
			doomed.Clear();
			loading = null;
			Load(scene);
		}

		static void Load(int scene)
		{
			foreach (var g in live)
				g.destroyed = true;
			live.Clear();
			coroutines.Clear();
			scenes[scene]();
		}

		internal static void Destroy(Object target, float seconds) => doomed.Add((target, seconds));

		internal static AsyncOperation LoadAsync(int scene) => loading = new AsyncOperation { scene = scene };

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				coroutines.Add((owner, routine));
		}

		public static void Frame()
		{
			foreach (var b in Behaviours().Where(b => !b.started))
			{
				b.started = true;
				b.Call("Start");
			}
			foreach (var b in Behaviours())
				b.Call("Update");

			for (int i = doomed.Count - 1; i >= 0; i--)
			{
				var (target, seconds) = doomed[i];
				seconds -= Time.deltaTime;
				if (seconds > 0.0001f)
				{
					doomed[i] = (target, seconds);
					continue;
				}
				doomed.RemoveAt(i);
				target.destroyed = true;
				if (target is GameObject g)
					live.Remove(g);
			}
			foreach (var a in Object.FindObjectsOfType<Animator>())
				a.Advance(Time.deltaTime);
			foreach (var c in coroutines.ToList())
				if (!c.owner || !(c.routine.Current is AsyncOperation op && !op.isDone) && !c.routine.MoveNext())
					coroutines.Remove(c);
			if (loading != null)
			{
				loading.progress = Math.Min(0.9f, loading.progress + 0.05f);
				if (loading.progress >= 0.9f && loading.allowSceneActivation)
				{
					var done = loading;
					loading = null;
					Load(done.scene);
					done.progress = 1;
					done.isDone = true;
				}
			}
			var due = frameEnd.ToList();
			frameEnd.Clear();
			foreach (var report in due)
				report();
			Input.touchCount = 0;
			Input.held = Input.pressed;
			Input.pressed = KeyCode.None;
		}

		static MonoBehaviour[] Behaviours() => Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled).ToArray();
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		/// <summary>
		/// A separate RectTransform that belongs to no GameObject, unlike Unity, where it is the
		/// object's own transform.
		/// </summary>
		public RectTransform rectTransform = new RectTransform();
	}

	public class Button : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.LoadAsync(sceneBuildIndex);
	}
}
