// A plain stand-in for the Unity engine, which can't be had here: only the members that the
// game's scripts and the host call, and the smallest loop that runs them. It draws and plays nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// The engine's loop, which the host drives: one call is one frame.
	/// </summary>
	public static class Engine {

		// A power of two, so that whole seconds of frames add up exactly.
		public const float step = 1f / 64;

		public static float time;
		public static bool quit;

		// The scene builders, by build index.
		public static Action[] scenes;

		internal static int pending = -1;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();

		public static void Frame(){
			if(pending >= 0){
				objects.Clear();
				invokes.Clear();
				Application.loadedLevel = pending;
				pending = -1;
				scenes[Application.loadedLevel]();
			}
			List<MonoBehaviour> all = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach(MonoBehaviour b in all){
				if(b.isActiveAndEnabled && !b.started){
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach(MonoBehaviour b in all){
				if(b.isActiveAndEnabled){
					Call(b, "Update");
				}
			}
			time += Time.deltaTime;
			foreach(var i in invokes.Where(i => i.due <= time).ToList()){
				invokes.Remove(i);
				Call(i.target, i.method);
			}
		}

		static void Call(MonoBehaviour b, string method){
			b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null);
		}
	}

	public class GameObject {

		public string name;
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public void SetActive(bool value){
			active = value;
		}

		public Component AddComponent(Type type){
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public T GetComponent<T>(){
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject FindGameObjectWithTag(string tag){
			return Engine.objects.FirstOrDefault(o => o.active && o.tag == tag);
		}
	}

	public class Component {

		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>(){
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component {

		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		Transform parentTransform;
		List<Transform> children = new List<Transform>();

		public Transform parent {
			get { return parentTransform; }
			// Positions stay world positions and don't follow the parent here, a null parent
			// throws, and an old parent keeps the child in its list; Unity moves children with
			// their parent and takes null to detach.
			set {
				parentTransform = value;
				value.children.Add(this);
			}
		}

		public Transform GetChild(int index){
			return children[index];
		}
	}

	public class Behaviour : Component {

		public bool enabled = true;

		/// <summary>
		/// Only the object's own flag counts here; Unity uses activeInHierarchy, so an active child
		/// of an inactive parent runs in this stub but not in Unity.
		/// </summary>
		public bool isActiveAndEnabled { get { return enabled && gameObject.activeSelf; } }
	}

	public class MonoBehaviour : Behaviour {

		internal bool started;

		public void Invoke(string methodName, float time){
			Engine.invokes.Add((this, methodName, Engine.time + time));
		}

		// Unity's log: kept apart from the screen that the host prints.
		public static void print(object message){
			Console.Error.WriteLine(message);
		}
	}

	public class Camera : Behaviour {
	}

	public class AudioSource : Behaviour {

		bool playing;
		bool paused;

		public bool isPlaying { get { return playing && !paused; } }

		public void Play(){
			playing = true;
			paused = false;
		}

		public void Stop(){
			playing = false;
			paused = false;
		}

		public void Pause(){
			paused = true;
		}

		public void UnPause(){
			paused = false;
		}
	}

	public static class AudioListener {
		public static bool pause;
	}

	public class Sprite {
		public string name;
	}

	public struct Vector3 {

		public float x, y, z;

		public static Vector3 forward = new Vector3(0, 0, 1);

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d){ return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t){
			return a + (b - a) * t;
		}
	}

	public struct Quaternion {

		public float x, y, z, w;

		public static Quaternion identity = new Quaternion(0, 0, 0, 1);

		public Quaternion(float x, float y, float z, float w){
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t){
			Quaternion q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
			float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}
	}

	public static class Random {

		static System.Random random = new System.Random();

		// The upper bound is left out.
		public static int Range(int min, int max){
			return random.Next(min, max);
		}
	}

	public static class Time {

		public static float timeScale = 1f;

		/// <summary>
		/// A fixed 1/64 second scaled by timeScale, unlike Unity's measured length of the last
		/// frame.
		/// </summary>
		public static float deltaTime { get { return Engine.step * timeScale; } }
	}

	/// <summary>
	/// Kept in memory for the run; a missing key reads as 0.
	/// </summary>
	public static class PlayerPrefs {

		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key){
			return prefs.GetValueOrDefault(key) is int i ? i : 0;
		}

		public static float GetFloat(string key){
			return prefs.GetValueOrDefault(key) is float f ? f : 0f;
		}

		public static void SetInt(string key, int value){
			prefs[key] = value;
		}

		public static void SetFloat(string key, float value){
			prefs[key] = value;
		}

		public static bool HasKey(string key){
			return prefs.ContainsKey(key);
		}

		public static void DeleteAll(){
			prefs.Clear();
		}
	}

	public static class Application {

		public static int loadedLevel;

		// The scene changes at the start of the next frame, dropping this one's objects and Invokes.
		public static void LoadLevel(int index){
			Engine.pending = index;
		}

		/// <summary>
		/// Returns nothing and loads at the next frame just as LoadLevel, unlike Unity, which
		/// returns an AsyncOperation.
		/// </summary>
		public static void LoadLevelAsync(int index){
			LoadLevel(index);
		}

		public static void Quit(){
			Engine.quit = true;
		}

		// There is no browser: the address is printed.
		public static void OpenURL(string url){
			Console.WriteLine("open " + url);
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Button : Behaviour {
		public Image image;
	}
}
