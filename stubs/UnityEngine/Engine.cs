// A plain stand-in for the engine's player loop, the stand-in's own class: the host registers the
// levels in build order, runs frames, gives the person's input and reads what was drawn and shown.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<(string name, Action build)> levels = new List<(string, Action)>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<(string kind, string text, Rect rect)> drawn = new List<(string, string, Rect)>();
		// Levels loaded, URLs opened and the screen set, for the host to print.
		public static readonly List<string> shown = new List<string>();
		public static readonly HashSet<string> buttonsUp = new HashSet<string>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static string click, typeLabel, typeText;

		internal static readonly List<Object> doomed = new List<Object>();
		internal static int levelToLoad = -1;
		static List<(string name, object[] args)> messages = new List<(string, object[])>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void Level (string name, Action build) => levels.Add((name, build));

		public static void Reset ()
		{
			objects.Clear();
			levels.Clear();
			drawn.Clear();
			shown.Clear();
			doomed.Clear();
			messages.Clear();
			touching.Clear();
			buttonsUp.Clear();
			axes.Clear();
			PlayerPrefs.ints.Clear();
			click = typeLabel = null;
			levelToLoad = -1;
			Time.time = 0;
			Screen.width = 1024;
			Screen.height = 768;
			Application.platform = RuntimePlatform.LinuxPlayer;
			Network.server?.Stop();
			Network.isServer = false;
		}

		public static void Frame (float deltaTime = 1 / 60f)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<(string name, object[] args)> arriving = messages;
			messages = new List<(string, object[])>();

			foreach (MonoBehaviour b in Enabled().Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			CallAll("FixedUpdate");
			Triggers();
			CallAll("Update");
			CallAll("LateUpdate");
			drawn.Clear();
			// OnGUI runs once per frame here; Unity calls it once or more per frame, once for each
			// GUI event such as layout and repaint.
			CallAll("OnGUI");
			click = typeLabel = null;
			buttonsUp.Clear();
			axes.Clear();

			foreach ((string name, object[] args) in arriving)
				foreach (GameObject g in objects.ToArray())
					Send(g, name, args);

			foreach (Object o in doomed)
				o.destroyed = true;
			doomed.Clear();
			objects.RemoveAll(g => !g);

			if (levelToLoad >= 0)
			{
				// All objects go before the level's builder runs.
				foreach (GameObject g in objects)
					g.destroyed = true;
				objects.Clear();
				touching.Clear();
				Application.loadedLevel = levelToLoad;
				levelToLoad = -1;
				levels[Application.loadedLevel].build();
				Show("Level loaded: " + Application.loadedLevelName);
			}
		}

		// Calls the method by name on each behaviour of the object that has it.
		public static void Send (GameObject g, string method, params object[] args)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
				Call(b, method, args);
		}

		internal static void Post (string method, params object[] args) => messages.Add((method, args));

		internal static void Show (string line) => shown.Add(line);

		static MonoBehaviour[] Enabled () => objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b).ToArray();

		static void CallAll (string method)
		{
			foreach (MonoBehaviour b in Enabled())
				Call(b, method);
		}

		static void Call (MonoBehaviour b, string method, params object[] args)
		{
			b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
		}

		// Colliders on different roots touch while their objects are closer than their radii added.
		static void Triggers ()
		{
			// Only the first CapsuleCollider on each object takes part here; Unity considers every
			// collider.
			List<CapsuleCollider> colliders = objects.Select(g => g.GetComponent<CapsuleCollider>()).Where(c => c && c.enabled).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					CapsuleCollider a = colliders[i], b = colliders[j];
					// Colliders are tested as spheres of their radius about the object's position,
					// with no height, no trigger flag and no rigidbody needed; Unity sends trigger
					// messages only when a collider is a trigger and a rigidbody takes part.
					if (a.transform.root != b.transform.root && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
					{
						now.Add((a, b));
						Trigger(a, b, touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
					}
				}
			}
			foreach ((Collider a, Collider b) in touching.Where(pair => !now.Contains(pair)))
				Trigger(a, b, "OnTriggerExit");
			touching = now;
		}

		static void Trigger (Collider a, Collider b, string method)
		{
			foreach ((Collider self, Collider other) in new[] { (a, b), (b, a) })
			{
				Send(self.gameObject, method, other);
				if (self.transform.root != self.transform)
					Send(self.transform.root.gameObject, method, other);
			}
		}
	}
}
