// Stand-in for the Unity engine: only what the scripts and the host call; what a device would show or play is printed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// With no delay the object goes at once, unlike Unity, which destroys it after the current
		/// frame's updates.
		/// </summary>
		public static void Destroy(Object obj, float t = 0)
		{
			if(t <= 0)
			{
				Engine.Remove(obj);
			}
			else
			{
				Engine.timers.Add(new Engine.Timer { due = Engine.time + t, call = () => Engine.Remove(obj) });
			}
		}

		public static void DontDestroyOnLoad(Object target) => Engine.kept.Add(target);

		/// <summary>
		/// The copy is a new, empty GameObject that takes only the name and position, unlike Unity,
		/// which clones the original with its components; the rotation is ignored.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject(original.name + "(Clone)");
			copy.transform.position = position;
			Console.WriteLine("show " + copy.name + " at " + position);
			return copy;
		}

		public static T FindObjectOfType<T>() where T : Object => Engine.Live().OfType<T>().FirstOrDefault();
	}

	public class GameObject : Object
	{
		public Transform transform = new();
		public bool activeSelf = true;
		internal List<Component> components = new();

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
		}

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.timers.Add(new Engine.Timer { due = Engine.time + time, rate = repeatRate, call = () => Engine.Call(this, methodName) });
		}
	}

	public class Transform
	{
		public Vector3 position;
		public Quaternion rotation;
	}

	public struct Vector3
	{
		public float x, y, z;

		public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
	}

	public struct Quaternion { }

	public class AudioClip : Object { }

	public class Sprite : Object { }

	public class AudioSource : Component
	{
		public bool playOnAwake, loop;
		public float volume = 1;
		public AudioClip clip;

		public void Play() => Sound(clip, volume, loop ? " looping" : "");

		/// <summary>
		/// The printed volume is volumeScale alone, unlike Unity, where it scales the source's own
		/// volume.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) => Sound(clip, volumeScale, "");

		static void Sound(AudioClip clip, float volume, string how)
		{
			if(!AudioListener.pause)
			{
				Console.WriteLine("sound " + clip.name + " at " + volume + how);
			}
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for one run, unlike Unity, which keeps them between runs.
		/// </summary>
		static Dictionary<string, int> ints = new();

		public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;

		public static void SetInt(string key, int value) => ints[key] = value;
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Debug
	{
		public static void LogError(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		public static void Quit()
		{
			Console.WriteLine("quit");
			Engine.quit = true;
		}

		public static void CancelQuit() => Console.WriteLine("quit cancelled");

		public static void OpenURL(string url) => Console.WriteLine("open " + url);
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	public class SerializeField : Attribute { }

	/// <summary>
	/// The host's side: it builds each scene, runs frames, presses keys and sees a quit.
	/// </summary>
	public static class Engine
	{
		public static Action<int> BuildScene;
		public static bool quit;
		internal static float time;
		internal static int scene = -1, pending = -1;
		public static List<GameObject> objects = new();
		internal static HashSet<Object> kept = new();
		internal static List<Timer> timers = new();
		public static HashSet<KeyCode> keys = new();

		internal class Timer
		{
			public float due, rate;
			public Action call;
		}

		/// <summary>
		/// Runs quarter-second frames for that span of game time, one frame at least.
		/// </summary>
		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Ceiling(seconds * 4));
			for(int i = 0; i < frames && !quit; i++)
			{
				Frame(seconds / frames);
			}
		}

		static void Frame(float deltaTime)
		{
			time += deltaTime;
			if(pending >= 0)
			{
				Load(pending);
			}
			foreach(var script in Scripts().Where(s => !s.started))
			{
				script.started = true;
				Call(script, "Start");
			}
			foreach(var script in Scripts())
			{
				Call(script, "Update");
			}
			keys.Clear();
			foreach(var timer in timers.Where(t => t.due <= time).ToList())
			{
				timer.due += timer.rate;
				timer.call();
			}
			timers.RemoveAll(t => t.due <= time);
		}

		static void Load(int index)
		{
			pending = -1;
			objects.RemoveAll(g => !kept.Contains(g));
			scene = index;
			var old = Scripts();
			BuildScene(index);
			foreach(var script in Scripts().Except(old))
			{
				Call(script, "Awake");
			}
			foreach(var script in Scripts())
			{
				Call(script, "OnLevelWasLoaded", index);
			}
		}

		internal static IEnumerable<Component> Live() => objects.SelectMany(g => g.components);

		static List<MonoBehaviour> Scripts() => Live().OfType<MonoBehaviour>().ToList();

		internal static void Call(MonoBehaviour script, string method, params object[] args)
		{
			if(Live().Contains(script))
			{
				script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
			}
		}

		internal static void Remove(Object obj)
		{
			if(objects.Remove((GameObject)obj))
			{
				Console.WriteLine("hide " + obj.name);
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;

		public static Scene GetActiveScene() => new Scene { buildIndex = Engine.scene };
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}

	public class Button : Component
	{
		public UnityEvent onClick = new();
	}

	public class UnityEvent
	{
		Action calls;

		public void AddListener(Action call) => calls += call;

		public void Invoke() => calls?.Invoke();
	}
}
