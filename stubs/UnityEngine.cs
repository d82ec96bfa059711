// Stand-in for the Unity engine, which is not rebuilt: only the members that src/, the start and the other stubs call. A fixed clock runs the scene's behaviours, and each change that the trainee would see or hear is one line on standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The scene and its clock. 64 frames a second keep every time step exact in binary.
	/// </summary>
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		internal static int frame;
		public static bool quit;

		public static void Reset ()
		{
			objects.Clear();
			frame = 0;
			quit = false;
		}

		public static void Run (float seconds)
		{
			for (int n = (int)Math.Round(seconds / Time.deltaTime); n > 0 && !quit; n--)
			{
				Step();
			}
		}

		static void Step ()
		{
			frame++;
			List<MonoBehaviour> behaviours = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
			{
				b.started = true;
				b.Call("Start");
			}
			behaviours.ForEach(b => b.Call("Update"));
			foreach (MonoBehaviour b in behaviours)
			{
				foreach (var call in b.invokes.Where(i => i.due <= Time.time).ToList())
				{
					b.invokes.Remove(call);
					b.Call(call.method);
				}
				foreach (var wait in b.routines.Where(r => r.due <= Time.time).ToList())
				{
					b.routines.Remove(wait);
					b.Resume(wait.routine);
				}
			}
			behaviours.ForEach(b => b.Call("LateUpdate"));
			Input.up = null;
		}

		public static void Log (string text)
		{
			Console.WriteLine($"{Time.time:0.00} {text}");
		}
	}

	public static class Time
	{
		/// <summary>
		/// The frame length is fixed here, unlike Unity, where deltaTime is the measured time of
		/// the last frame.
		/// </summary>
		public static float deltaTime => 1 / 64f;
		public static float time => Engine.frame * deltaTime;
	}

	public class Object
	{
		public string name;

		public static GameObject Instantiate (GameObject original)
		{
			// Only the name and the active flag are copied, unlike Unity, which clones every
			// component and child of the original.
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.activeSelf = original.activeSelf;
			return copy;
		}

		public static void Destroy (GameObject obj)
		{
			// The object leaves the scene at once, unlike Unity, which destroys it after the
			// current frame's updates.
			Engine.objects.Remove(obj);
			Engine.Log(obj.name + " destroyed");
		}
	}

	public class GameObject : Object
	{
		public Transform transform = new Transform();
		internal List<Component> components = new List<Component>();
		public bool activeSelf { get; internal set; } = true;
		public GameObject gameObject => this;

		public GameObject (string name)
		{
			this.name = name;
			transform.gameObject = this;
			Engine.objects.Add(this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			(component as MonoBehaviour)?.Call("Awake");
			return component;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive (bool value)
		{
			// No OnEnable or OnDisable is called, unlike Unity.
			if (value != activeSelf)
			{
				Engine.Log(name + (value ? " on" : " off"));
			}
			activeSelf = value;
		}

		public void SendMessage (string methodName)
		{
			foreach (Component c in components)
			{
				// Only public methods are found, and a missing receiver is ignored, unlike Unity,
				// which also reaches private methods and by default logs an error when no
				// component has the method.
				c.GetType().GetMethod(methodName)?.Invoke(c, null);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		public Vector3 position, localEulerAngles;
		public Transform parent;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		internal List<(string method, float due)> invokes = new List<(string, float)>();
		internal List<(IEnumerator routine, float due)> routines = new List<(IEnumerator, float)>();

		MethodInfo Method (string methodName)
		{
			return GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		internal void Call (string methodName)
		{
			Method(methodName)?.Invoke(this, null);
		}

		internal void Resume (IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				routines.Add((routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime)));
			}
		}

		public void StartCoroutine (string methodName)
		{
			Resume((IEnumerator)Method(methodName).Invoke(this, null));
		}

		public void StartCoroutine (IEnumerator routine)
		{
			Resume(routine);
		}

		public void Invoke (string methodName, float time)
		{
			invokes.Add((methodName, Time.time + time));
		}

		public static void print (object message)
		{
			Engine.Log(message.ToString());
		}
	}

	public record WaitForSeconds(float seconds);

	public class Camera : Component
	{
		/// <summary>
		/// Any object with a Camera can be found here, and the first one created wins, unlike
		/// Unity, which takes an enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		public Rect rect { get; set { field = value; Engine.Log($"{gameObject.name} rect {value}"); } } = new Rect(0, 0, 1, 1);
		public float orthographicSize { get; set { field = value; Engine.Log($"{gameObject.name} orthographicSize {value}"); } } = 5;
		public float fieldOfView { get; set { field = value; Engine.Log($"{gameObject.name} fieldOfView {value}"); } } = 60;

		/// <summary>
		/// An orthographic projection: the screen's centre is the camera's position, and its height
		/// spans twice orthographicSize.
		/// </summary>
		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 from = transform.position;
			float scale = Screen.height / 2f / orthographicSize;
			return new Vector3(Screen.width / 2f + (position.x - from.x) * scale, Screen.height / 2f + (position.y - from.y) * scale, position.z - from.z);
		}
	}

	public class Animation : Component
	{
		public AnimationClip clip;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationState this[string name] => states.GetValueOrDefault(name);

		public void AddClip (AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { clip = clip };
		}

		public void AddClip (AnimationClip clip, string newName, int firstFrame, int lastFrame)
		{
			AddClip(new AnimationClip { name = newName, frameRate = clip.frameRate, length = (lastFrame - firstFrame) / clip.frameRate }, newName);
		}

		public void Play ()
		{
			Play(clip.name);
		}

		public void Play (string animation)
		{
			playing = animation;
			Engine.Log($"{gameObject.name} plays {animation}");
		}

		public void Stop (string name)
		{
			if (playing == name)
			{
				playing = null;
				Engine.Log($"{gameObject.name} stops {name}");
			}
		}
	}

	public class AnimationState
	{
		public float speed = 1;
		public AnimationClip clip;
	}

	public class AnimationClip : Object
	{
		public float length, frameRate;
	}

	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
			Engine.Log(gameObject.name + " plays");
		}

		public void Stop ()
		{
			if (isPlaying)
			{
				Engine.Log(gameObject.name + " stops");
			}
			isPlaying = false;
		}
	}

	public class BoxCollider : Component
	{
		public bool enabled = true;
	}

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public record struct Rect(float x, float y, float width, float height);

	public static class Mathf
	{
		public static int RoundToInt (float f)
		{
			return (int)Math.Round(f);
		}
	}

	public static class Screen
	{
		public static int width = 1000, height = 500;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static KeyCode? up;

		public static bool GetKeyUp (KeyCode key)
		{
			return up == key;
		}
	}

	public static class Application
	{
		public static void Quit ()
		{
			Engine.Log("quit");
			Engine.quit = true;
		}
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName) { }
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent (Type requiredComponent) { }
	}

	public class ExecuteInEditMode : Attribute { }
}
