// Stand-in for the Unity engine (UnityEngine), which does not run here: only the members that the
// game's scripts call, plus Engine, the host's side (the scene, the frame loop, time and input).
// Standard output is the screen and the speaker: one line for each thing the engine would show or play.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> scene = new List<GameObject>();
		public static int levelToLoad = -1;
		internal static readonly List<(float due, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();
		internal static readonly List<(float due, Object target)> destroys = new List<(float, Object)>();
		static double now;

		public static void Show(string line) => Console.WriteLine(line);

		// Sets a value that the screen or speaker shows, with a line when it changes.
		internal static void Change<T>(ref T field, T value, string line)
		{
			if (!Equals(field, value))
				Show(line);
			field = value;
		}

		public static List<T> Find<T>() => scene.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToList();

		// Unloads the scene, as a level load does, lets build make the next one and starts its scripts.
		public static void Load(Action build)
		{
			scene.Clear();
			invokes.Clear();
			destroys.Clear();
			build();
			Send("Start");
		}

		// One frame, after the given seconds: due Invoke calls, then Update, LateUpdate and OnGUI, then due Destroy calls.
		public static void Frame(double seconds)
		{
			now += seconds;
			Time.time = (float)now;
			Time.frameCount++;
			foreach (var call in invokes.Where(i => i.due <= Time.time).ToList())
			{
				invokes.Remove(call);
				// GetMethod with only a name finds public methods alone, so an Invoke naming a
				// private method logs the failure line here, unlike Unity, which also calls
				// private methods.
				var method = call.target.GetType().GetMethod(call.method);
				if (method == null)
					Debug.Log("Trying to Invoke method: " + call.target.GetType().Name + "." + call.method + " couldn't be called.");
				else
					method.Invoke(call.target, null);
			}
			Send("Update");
			Send("LateUpdate");
			Send("OnGUI");
			foreach (var destroy in destroys.Where(d => d.due <= Time.time).ToList())
			{
				destroys.Remove(destroy);
				// Only GameObjects leave the scene; a Destroy given a component is dropped with no
				// effect, unlike Unity, which removes that component.
				if (destroy.target is GameObject gameObject && scene.Remove(gameObject))
					Show("destroy " + gameObject.name);
			}
		}

		static void Send(string message)
		{
			// Unity also calls private Start, Update and OnGUI methods, but this lookup finds
			// public ones only; and Start goes out once per Load, so a behaviour added later never
			// gets it.
			foreach (MonoBehaviour behaviour in Find<MonoBehaviour>().Where(b => b.enabled))
				behaviour.GetType().GetMethod(message)?.Invoke(behaviour, null);
		}
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// The clone gets only the name, position and rotation, with no components, unlike Unity,
		/// which copies the whole object with its components and children.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = new GameObject(original.name + "(Clone)");
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.scene.Add(clone);
			Engine.Show("create " + clone.name);
			return clone;
		}

		public static void Destroy(Object obj, float t) => Engine.destroys.Add((Time.time + t, obj));
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform = new Transform();
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
		}

		public GameObject gameObject => this;

		public void SetActive(bool value)
		{
			activeSelf = value;
			Engine.Show(name + (value ? " on" : " off"));
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
	}

	public class Transform
	{
		public Vector3 position;
		public Quaternion rotation;
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		public bool enabled = true;

		public void Invoke(string methodName, float time) => Engine.invokes.Add((Time.time + time, this, methodName));

		// Runs the routine through; its waits are not kept.
		public void StartCoroutine(IEnumerator routine)
		{
			while (routine.MoveNext())
			{
			}
		}

		public static void print(object message) => Debug.Log(message);
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The required type is ignored, so AddComponent never adds it, unlike Unity, which adds
		/// the required component along with the script.
		/// </summary>
		public RequireComponent(Type requiredComponent)
		{
		}
	}

	public class Rigidbody : Component
	{
	}

	public class CharacterController : Component
	{
	}

	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Renderer : Component
	{
		bool shown = true;

		public bool enabled
		{
			get => shown;
			set => Engine.Change(ref shown, value, gameObject.name + (value ? " shown" : " hidden"));
		}
	}

	public class ParticleSystem : Component
	{
		public void Play() => Engine.Show(gameObject.name + " particles");
	}

	public class AnimationState
	{
		public int layer;
		public float length;
		internal float end;
	}

	public class Animation : Component
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] => states[name];
		public bool isPlaying => states.Values.Any(s => s.end > Time.time);
		public bool IsPlaying(string name) => states[name].end > Time.time;
		public void AddClip(string name, float length) => states[name] = new AnimationState { length = length };

		public void Play(string animation)
		{
			// Only this clip's end time moves; other clips keep playing, unlike Unity's Play,
			// which by default stops the other clips on the same layer.
			states[animation].end = Time.time + states[animation].length;
			Engine.Show(gameObject.name + " animation " + animation);
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		bool muted;

		public bool mute
		{
			get => muted;
			set => Engine.Change(ref muted, value, gameObject.name + (value ? " muted" : " unmuted"));
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (!muted)
				Engine.Show("sound " + clip.name);
		}

		public void Stop() => Engine.Show(gameObject.name + " sounds stopped");

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Engine.Show("sound " + clip.name);
	}

	public class Camera : Component
	{
		float view = 60;

		public static Camera main => Engine.Find<Camera>().FirstOrDefault();

		public float fieldOfView
		{
			get => view;
			set => Engine.Change(ref view, value, gameObject.name + " field of view " + value);
		}

		// Straight ahead (+z) from the camera: the scripts ask only for the viewport's centre.
		public Ray ViewportPointToRay(Vector3 position) => new Ray { origin = transform.position, direction = new Vector3(0, 0, 1) };
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics
	{
		// The nearest live, active collider that the ray passes, each a box around its object.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default;
			float nearest = float.MaxValue;
			foreach (Collider collider in Engine.Find<Collider>())
			{
				float near = 0, far = float.MaxValue;
				for (int i = 0; i < 3; i++)
				{
					float low = (collider.transform.position[i] - collider.size[i] / 2 - ray.origin[i]) / ray.direction[i];
					float high = (collider.transform.position[i] + collider.size[i] / 2 - ray.origin[i]) / ray.direction[i];
					near = Math.Max(near, Math.Min(low, high));
					far = Math.Min(far, Math.Max(low, high));
				}
				if (near <= far && near < nearest)
				{
					nearest = near;
					hitInfo = new RaycastHit { collider = collider, point = ray.origin + ray.direction * near };
				}
			}
			return hitInfo.collider != null;
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float this[int index] => index == 0 ? x : index == 1 ? y : z;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public struct Quaternion
	{
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color green => new Color { g = 1, a = 1 };
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
	}

	public static class Resources
	{
		// The PNG of that name in the output's Resources folder, sized from its header; null when there is none.
		public static Object Load(string path, Type systemTypeInstance = null)
		{
			// The type argument is ignored and only PNG files are looked up, while Unity returns
			// only an asset of the requested type.
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			if (!File.Exists(file))
				return null;
			byte[] png = File.ReadAllBytes(file);
			return new Texture2D { name = path, width = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), height = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)) };
		}
	}

	public enum ScaleMode
	{
		StretchToFill
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public int fontSize;
	}

	public class GUISkin
	{
		public GUIStyle[] customStyles;
	}

	public static class GUI
	{
		public static GUISkin skin;

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill) => Engine.Show("draw " + image.name);

		public static void Label(Rect position, string text, GUIStyle style) => Engine.Show("label " + text);

		// True while the left button is down inside the button (GUI coordinates: origin at the top left).
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			// This stays true on every frame that the button is held, unlike Unity's GUI.Button,
			// which returns true once, when a click is released over it.
			bool pressed = Input.GetMouseButton(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
			Engine.Show("button " + style.normal.background.name + (pressed ? " pressed" : ""));
			return pressed;
		}
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseButtonDown;
		public static Touch[] touches = new Touch[0];

		public static int touchCount => touches.Length;
		public static bool GetMouseButton(int button) => button == 0 && mouseButtonDown;
		public static Touch GetTouch(int index) => touches[index];
	}

	public enum RuntimePlatform
	{
		WindowsEditor,
		Android
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;

		public static void LoadLevel(int index)
		{
			Engine.Show("load level " + index);
			Engine.levelToLoad = index;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed values, unlike Unity, which reports the real size of the window or device screen.
		/// </summary>
		public static int width = 800, height = 480;
	}

	public static class Time
	{
		public static float time;
		public static int frameCount;
	}

	// Kept in memory while the program runs.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static string GetString(string key) => prefs.GetValueOrDefault(key) as string ?? "";
		public static int GetInt(string key) => prefs.GetValueOrDefault(key) as int? ?? 0;
		public static void SetString(string key, string value) => prefs[key] = value;
		public static void SetInt(string key, int value) => prefs[key] = value;

		public static void Save()
		{
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);
	}

	public enum AndroidActivityIndicatorStyle
	{
		Large
	}

	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style)
		{
		}

		public static void StartActivityIndicator() => Engine.Show("loading indicator");
	}

	public class WaitForSeconds
	{
		public WaitForSeconds(float seconds)
		{
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Show(message.ToString());

		// Drawn in the editor's scene view only.
		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
		}
	}
}
