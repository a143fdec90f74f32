// The host program: it does the engine's part, building the levels in code and running frames at
// 60 a second, and takes a person's clicks and typing as text lines.
using System;
using System.Linq;
using UnityEngine;

// Order fixes build indices (Resolution 0 to Sea 3), and LoadLevel by name searches this list, so
// registering comes first.
Levels.Register();
if (args.Contains("--web"))
	Application.platform = RuntimePlatform.WindowsWebPlayer;
// The first argument other than --web names the level; with none, level 0 loads. The level is only
// built at the end of the next frame, and a name not registered gives index -1, so nothing loads.
Application.LoadLevel(args.FirstOrDefault(arg => arg != "--web") ?? Engine.levels[0].name);
Run(2);

string line;
while ((line = Console.ReadLine()) != null)
{
	// Splitting into at most two parts keeps spaces in the rest, so "click Host Game" gives "Host
	// Game"; an empty line gets the help text.
	string[] words = line.Trim().Split(' ', 2);
	string rest = words.Length > 1 ? words[1] : "";
	switch (words[0])
	{
	case "click":
		// A button with exactly this text is pressed in the first frame, which then clears the
		// click; the second frame draws the result.
		Engine.click = rest;
		Run(2);
		break;
	case "type":
		// The label keeps its colon: "Name: Bob" gives labelEnd 5, label "Name:" and text "Bob";
		// with no colon the label is empty. The text fills the TextField drawn right after a Label
		// with that same text.
		int labelEnd = rest.IndexOf(':') + 1;
		Engine.typeLabel = rest.Substring(0, labelEnd);
		Engine.typeText = rest.Substring(labelEnd).Trim();
		Run(2);
		break;
	case "wait":
		// Seconds become whole frames at 60 a second, truncated: 1.5 gives 90, 0.01 gives 0. The
		// invariant culture reads the decimal point as a dot; text that is not a number throws and
		// ends the program.
		Run((int)(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture) * 60));
		break;
	case "screen":
		string[] size = rest.Split(' ');
		Screen.width = int.Parse(size[0]);
		Screen.height = int.Parse(size[1]);
		Run(2);
		break;
	case "press":
		Engine.Send(GameObject.Find(rest), "OnMouseDown");
		Run(1);
		break;
	case "level":
		Application.LoadLevel(rest);
		Run(2);
		break;
	case "objects":
		// Only root objects are listed; the heading is the y Euler angle, 0 to 360 degrees.
		foreach (GameObject g in Engine.objects.Where(g => g.transform.parent == null))
			Console.WriteLine($"  {g.name} at {g.transform.position}, heading {g.transform.eulerAngles.y:F0}");
		break;
	default:
		Console.WriteLine("Commands: click TEXT, type LABEL: TEXT, wait SECONDS, screen W H, press NAME, level NAME, objects");
		break;
	}
}

// Runs the frames, then prints what the host showed and what the GUI drew in the last frame.
static void Run (int frames)
{
	for (int i = 0; i < frames; i++)
		Engine.Frame();
	// shown gathers over every frame run, while drawn holds only the last frame's OnGUI, as each
	// frame clears it first.
	foreach (string shown in Engine.shown)
		Console.WriteLine("> " + shown);
	Engine.shown.Clear();
	foreach ((string kind, string text, Rect rect) in Engine.drawn)
		Console.WriteLine(rect.width > 0 ? $"  {kind} \"{text}\" at {rect.x}, {rect.y}" : $"  {kind} \"{text}\"");
}

// The levels in build order, built as the engine would load them.
public static class Levels
{
	public static void Register ()
	{
		Engine.Level("Resolution", Resolution);
		Engine.Level("MainMenu", MainMenu);
		Engine.Level("ShipShop", ShipShop);
		Engine.Level("Sea", Sea);
	}

	public static void Resolution ()
	{
		ResolutionDialog dialog = new GameObject("ResolutionDialog").AddComponent<ResolutionDialog>();
		dialog.windowPositionNormalized = new Vector2(0.5f, 0.5f);
		dialog.windowSize = new Vector2(320, 400);
	}

	public static void MainMenu ()
	{
		NewGUI menu = new GameObject("MainMenu").AddComponent<NewGUI>();
		menu.logoRectangle = new Rect(256, 16, 512, 128);
		menu.buttonRowRectangle = new Rect(128, 192, 768, 48);
		menu.windowRectangle = new Rect(256, 160, 512, 512);
		menu.logoImage = new Texture2D(512, 128) { name = "logo" };
		GameObject link = new GameObject("FacebookLink");
		link.AddComponent<FacebookLink>();
		link.AddComponent<GUITexture>().pixelInset = new Rect(16, 64, 128, 32);
	}

	public static void ShipShop ()
	{
		Ship("Ship", Vector3.zero, new Vector3(0, 0, 50));
	}

	public static void Sea ()
	{
		GameObject camera = new GameObject("Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 50, -60);
		Zone("SafeZone", 40);
		Zone("SpawnIslandCollision", 5);
		// The ships leave the zone round the spawn island and meet at their targets.
		ShipMovement first = Ship("Anne", new Vector3(-4, 0, 0), new Vector3(-2, 0, 60));
		// Hulls have radius 3 and sit at their ship, so one touches the spawn island zone (radius
		// 5) only when nearer than 8: where they start, Anne at 4 does, Mary at exactly 8 does
		// not.
		ShipMovement second = Ship("Mary", new Vector3(8, 0, 0), new Vector3(2, 0, 60));
		GameObject networkPrefab = new GameObject("NetworkPrefab");
		networkPrefab.AddComponent<NetworkView>();
		NetworkManager manager = networkPrefab.AddComponent<NetworkManager>();
		// View IDs come from NetworkView's counter, so each entry's ID is unique for
		// FindPlayerClass.
		foreach (ShipMovement ship in new[] { first, second })
			manager.players.Add(new PlayerClass { viewID = ship.networkView.viewID, lastTarget = ship.targetPosition });
	}

	static void Zone (string tag, float radius)
	{
		new GameObject(tag) { tag = tag }.AddComponent<CapsuleCollider>().radius = radius;
	}

	static ShipMovement Ship (string name, Vector3 position, Vector3 target)
	{
		GameObject ship = new GameObject(name) { tag = "Player" };
		ship.transform.position = position;
		ship.AddComponent<NetworkView>();
		ShipMovement movement = ship.AddComponent<ShipMovement>();
		movement.targetPosition = target;
		movement.speed = 4;
		movement.maxSpeed = 10;
		movement.waterResistance = 5;
		movement.turningSpeed = 90;
		movement.minDistanceToTarget = 5;
		movement.sidewaysForce = 0.5f;
		movement.forwardForce = 1;
		ship.AddComponent<ShipRebound>().visuals = Child(ship, "Visuals");
		ShipEyeCandy eyeCandy = ship.AddComponent<ShipEyeCandy>();
		eyeCandy.visualObject = ship.GetComponent<ShipRebound>().visuals;
		eyeCandy.sailsBone = Child(ship, "Sails");
		eyeCandy.fullPos = new Vector3(0, 0, 1);
		ship.AddComponent<SafeZone>();
		ship.AddComponent<MeshFilter>();
		ship.AddComponent<Renderer>().material.color = new Color(1, 1, 1);
		Trail trail = ship.AddComponent<Trail>();
		trail.time = 2;
		trail.minDistance = 1;
		trail.vector = Vector3.right * 2;
		GameObject hull = Child(ship, "Hull").gameObject;
		hull.tag = "Hull";
		hull.AddComponent<CapsuleCollider>().radius = 3;
		hull.AddComponent<HullCollision>();
		return movement;
	}

	static Transform Child (GameObject parent, string name)
	{
		Transform child = new GameObject(name).transform;
		// localPosition stays zero, so the child sits at the parent's position and follows its
		// moves.
		child.parent = parent.transform;
		return child;
	}
}
