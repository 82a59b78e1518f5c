// Stand-in for the game engine's player loop, scene manager and runtime services (UnityEngine):
// Engine runs the scripts' messages, coroutines and Invokes frame by frame, loads scenes that the
// host registers in code, and delivers the contacts and keys that the host reports. What a player
// would see or hear is printed, one line each. PlayerPrefs live in a file; WWW does a real GET.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>One frame's length in seconds of game time at time scale 1.</summary>
		public const float Step = 0.02f;
		/// <summary>Set by Application.Quit.</summary>
		public static bool quit;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
		internal static readonly List<Timer> timers = new List<Timer>();
		internal static int frameCount;
		internal static string pendingScene;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool building;

		internal class Timer
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public string method;
			public double due;
			public float rate;
			public int frame;
		}

		/// <summary>The loaded objects, in the order they were made.</summary>
		public static IList<GameObject> Loaded
		{
			get { return objects.AsReadOnly(); }
		}

		public static void Say(string line)
		{
			Console.WriteLine(line);
		}

		/// <summary>Registers the code that builds a scene, as the scene file would.</summary>
		public static void AddScene(string name, Action build)
		{
			scenes[name] = build;
		}

		/// <summary>
		/// Destroys the loaded objects but those kept by DontDestroyOnLoad, builds the scene, then
		/// sends Awake and OnEnable to each new component of each active object in added order.
		/// </summary>
		public static void LoadScene(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Say("error: no scene " + name);
				return;
			}
			foreach (GameObject gameObject in objects.ToArray())
				if (gameObject.transform.parent == null && !gameObject.kept)
					Destroy(gameObject);
			Say("scene: " + name);
			int first = behaviours.Count;
			building = true;
			try
			{
				build();
			}
			finally
			{
				building = false;
			}
			foreach (Behaviour behaviour in behaviours.GetRange(first, behaviours.Count - first))
				Sync(behaviour);
		}

		/// <summary>
		/// One frame: Start where due, FixedUpdate (while time runs), Update, coroutines and Invokes
		/// that are due, OnAnimatorMove, LateUpdate; then a scene that was asked for loads, and
		/// what became live in the frame gets its Start.
		/// </summary>
		public static void Frame()
		{
			frameCount++;
			Time.deltaTime = Step * Time.timeScale;
			Time.now += Time.deltaTime;
			StartPending();
			if (Time.deltaTime > 0)
				Broadcast("FixedUpdate");
			Broadcast("Update");
			foreach (Timer timer in timers.ToArray())
			{
				if (timer.owner.gameObject.destroyed)
					timers.Remove(timer);
				else if (timer.frame <= frameCount && timer.due <= Time.now + 1e-6 && timers.Contains(timer))
				{
					if (timer.routine != null)
						Resume(timer);
					else
					{
						timer.due += timer.rate;
						if (timer.rate <= 0)
							timers.Remove(timer);
						Send(timer.owner, timer.method);
					}
				}
			}
			foreach (MonoBehaviour script in Live())
			{
				Animator animator = script.GetComponent<Animator>();
				if (script.live && script.started && animator != null && animator.live)
					Send(script, "OnAnimatorMove");
			}
			Broadcast("LateUpdate");
			Input.keys.Clear();
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				LoadScene(scene);
			}
			StartPending();
		}

		/// <summary>Start, for the live scripts not yet started, before a player can act on them.</summary>
		static void StartPending()
		{
			foreach (MonoBehaviour script in Live())
				if (!script.started && script.live)
				{
					script.started = true;
					Send(script, "Start");
				}
		}

		/// <summary>Holds the key down for the next frame.</summary>
		public static void PressKey(KeyCode key)
		{
			Input.keys.Add(key);
		}

		/// <summary>
		/// A and B touch at that relative speed: OnCollisionEnter to the scripts of both. Objects
		/// without an enabled collider, or inactive, get none; then false.
		/// </summary>
		public static bool Collide(GameObject a, GameObject b, float speed)
		{
			if (!Touchable(a) || !Touchable(b))
				return false;
			Deliver(a, "OnCollisionEnter", new Collision(b, speed));
			Deliver(b, "OnCollisionEnter", new Collision(a, speed));
			return true;
		}

		/// <summary>
		/// A's and B's colliders meet or part as triggers: message is OnTriggerEnter or
		/// OnTriggerExit, sent to the scripts of each with the other's collider.
		/// </summary>
		public static bool Trigger(GameObject a, GameObject b, string message)
		{
			if (!Touchable(a) || !Touchable(b))
				return false;
			Deliver(a, message, b.GetComponent<Collider>());
			Deliver(b, message, a.GetComponent<Collider>());
			return true;
		}

		static bool Touchable(GameObject gameObject)
		{
			Collider collider = gameObject == null ? null : gameObject.GetComponent<Collider>();
			return collider != null && collider.enabled && gameObject.activeInHierarchy;
		}

		static void Deliver(GameObject gameObject, string message, object argument)
		{
			foreach (Component component in gameObject.components.ToArray())
			{
				MonoBehaviour script = component as MonoBehaviour;
				if (script != null && script.live)
					Send(script, message, argument);
			}
		}

		static List<MonoBehaviour> Live()
		{
			return behaviours.OfType<MonoBehaviour>().Where(script => script.live).ToList();
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour script in Live())
				if (script.live && script.started)
					Send(script, message);
		}

		/// <summary>
		/// Calls the component's method of that name, public or not, if it has one. An exception
		/// is printed and the frame goes on, as in the engine.
		/// </summary>
		internal static object Send(Component component, string message, params object[] arguments)
		{
			string key = component.GetType().FullName + "." + message;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
				methods[key] = method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return null;
			try
			{
				return method.Invoke(component, method.GetParameters().Length == 0 ? null : arguments);
			}
			catch (TargetInvocationException e)
			{
				Report(component.GetType().Name + "." + message, e.InnerException);
				return null;
			}
		}

		public static void Report(string place, Exception e)
		{
			Say("error in " + place + ": " + e.GetType().Name + ": " + e.Message);
		}

		/// <summary>
		/// Runs the coroutine to its next yield and keeps it until what it waits for is due.
		/// </summary>
		internal static void Resume(Timer timer)
		{
			bool more;
			try
			{
				more = timer.routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(timer.owner.GetType().Name + " coroutine", e);
				more = false;
			}
			timers.Remove(timer);
			if (!more)
				return;
			WaitForSeconds wait = timer.routine.Current as WaitForSeconds;
			timer.due = wait == null ? 0 : Time.now + wait.seconds;
			timer.frame = frameCount + 1;
			timers.Add(timer);
		}

		/// <summary>
		/// Sends Awake, OnEnable and OnDisable that the object's and its children's activity
		/// calls for.
		/// </summary>
		internal static void Sync(GameObject gameObject)
		{
			foreach (Component component in gameObject.components.ToArray())
				if (component is Behaviour)
					Sync((Behaviour)component);
			foreach (Transform child in gameObject.transform)
				Sync(child.gameObject);
		}

		internal static void Sync(Behaviour behaviour)
		{
			if (building || behaviour.gameObject.destroyed)
				return;
			if (behaviour.gameObject.activeInHierarchy && !behaviour.awoken)
			{
				behaviour.awoken = true;
				Send(behaviour, "Awake");
			}
			bool on = behaviour.gameObject.activeInHierarchy && behaviour.enabled;
			if (on != behaviour.live)
			{
				behaviour.live = on;
				Send(behaviour, on ? "OnEnable" : "OnDisable");
			}
		}

		internal static void Destroy(GameObject gameObject)
		{
			gameObject.SetActive(false);
			MarkDestroyed(gameObject);
			if (gameObject.transform.parent != null)
				gameObject.transform.parent = null;
			objects.RemoveAll(item => item.destroyed);
			behaviours.RemoveAll(item => item.gameObject.destroyed);
		}

		static void MarkDestroyed(GameObject gameObject)
		{
			gameObject.destroyed = true;
			foreach (Transform child in gameObject.transform)
				MarkDestroyed(child.gameObject);
		}
	}

	public static class Time
	{
		internal static double now;
		public static float deltaTime;
		public static float timeScale = 1;

		/// <summary>Game time in seconds; it stands while timeScale is 0.</summary>
		public static float time
		{
			get { return (float)now; }
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Application
	{
		/// <summary>The scene loads at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			Engine.pendingScene = name;
		}

		public static void OpenURL(string url)
		{
			Engine.Say("open url: " + url);
		}

		public static void Quit()
		{
			Engine.Say("quit");
			Engine.quit = true;
		}
	}

	/// <summary>
	/// Kept in the file that PLAYERPREFS names (default: .police-bus-prefs in the home folder),
	/// one "key=value" a line, a float marked with a trailing f; written on each change.
	/// </summary>
	public static class PlayerPrefs
	{
		public static readonly string path = Environment.GetEnvironmentVariable("PLAYERPREFS")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".police-bus-prefs");
		static SortedDictionary<string, object> values;

		static SortedDictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new SortedDictionary<string, object>(StringComparer.Ordinal);
					if (File.Exists(path))
						foreach (string line in File.ReadAllLines(path))
						{
							int at = line.IndexOf('=');
							string value = line.Substring(at + 1);
							if (value.EndsWith("f"))
								values[line.Substring(0, at)] = float.Parse(value.TrimEnd('f'), CultureInfo.InvariantCulture);
							else
								values[line.Substring(0, at)] = int.Parse(value, CultureInfo.InvariantCulture);
						}
				}
				return values;
			}
		}

		/// <summary>0 for a key never set, or set as a float.</summary>
		public static int GetInt(string key)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value);
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, value);
		}

		static void Set(string key, object value)
		{
			object old;
			if (Values.TryGetValue(key, out old) && old.Equals(value))
				return;
			values[key] = value;
			File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture) + (pair.Value is float ? "f" : "")));
		}
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key)
		{
			return keys.Contains(key);
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		static int timeout;

		public static int sleepTimeout
		{
			get { return timeout; }
			set
			{
				timeout = value;
				if (value == SleepTimeout.NeverSleep)
					Engine.Say("screen: kept awake");
			}
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>From min up to max, max excluded.</summary>
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Say("log: " + message);
		}
	}

	public static class SystemInfo
	{
		/// <summary>Stable for this machine and user.</summary>
		public static readonly string deviceUniqueIdentifier = Convert.ToHexString(SHA1.HashData(
			Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant();
	}

	/// <summary>
	/// A real HTTP GET, done when it is made; a coroutine that yields it goes on the next frame.
	/// </summary>
	public class WWW
	{
		public string text;
		public string error;
		public bool isDone;

		public WWW(string url)
		{
			Engine.Say("www: GET " + url);
			try
			{
				using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
					text = client.GetStringAsync(url).Result;
			}
			catch (Exception e)
			{
				error = (e.InnerException ?? e).Message;
				Engine.Say("www: " + error);
			}
			isDone = true;
		}
	}
}
