/*
 * Drives whole scenes as a player would, loading a level and using Click, Type, Shows and Frames
 * on its menus, then checks network state, saved options, screen settings and how ships move and
 * push each other. FreePort supplies a port that was free a moment before, for hosting, for a join
 * that must fail and for starting a server directly.
 */
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class LevelTests : EngineTest
{
	/// <summary>
	/// Binding to port 0 lets the system pick a free port; the listener is stopped at once so the
	/// game can take the port.
	/// </summary>
	static int FreePort ()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	[Fact]
	public void HostGameStartsAServerOnTheTypedPort ()
	{
		int port = FreePort();
		Load("MainMenu");
		Click("Host Game");
		Click("Start Game");
		Assert.True(Shows("Please enter a name"));

		// Typing a non-number into the port field leaves 25000 shown.
		Type("Port:", "not a number");
		Assert.True(Shows("25000"));
		Type("Player Name:", "Anne");
		Type("Port:", port.ToString());
		// With no game name, the first press only fills it in.
		Click("Start Game");
		Assert.True(Shows("Anne's Game"));
		Assert.False(Network.isServer);
		Click("Start Game");

		Assert.True(Network.isServer);
		Assert.Equal("Anne", UserOptions.playerName);
		Assert.Equal("Anne's Game", UserOptions.gameName);
		// Connect throws if nothing accepts on the port, so it confirms the server took the typed
		// port.
		using (TcpClient client = new TcpClient())
			client.Connect(IPAddress.Loopback, port);
	}

	[Fact]
	public void JoinGameReportsWhyItFailed ()
	{
		Load("MainMenu");
		Click("Join Game");
		Type("Player Name:", "Mary");
		Type("Server IP:", "127.0.0.1");
		// A port that was just free has no server behind it, so the join fails within one frame.
		Type("Port:", FreePort().ToString());
		Click("Join Game");
		Assert.True(Shows("Connecting.."));
		Frames(1);
		Assert.True(Shows("Failed to connect"));

		GameObject menu = GameObject.Find("MainMenu");
		// Each connection error sent to the menu gets its own message.
		Engine.Send(menu, "OnFailedToConnect", NetworkConnectionError.TooManyConnectedPlayers);
		Frames(1);
		Assert.True(Shows("Server is full"));
		Engine.Send(menu, "OnFailedToConnect", NetworkConnectionError.InvalidPassword);
		Frames(1);
		Assert.True(Shows("Wrong password"));

		Click("Cancel");
		Assert.True(Shows("Ship Shop"));
	}

	[Fact]
	public void ShipShopLoadsWithTheShipStill ()
	{
		Load("MainMenu");
		Click("Ship Shop");
		Assert.Equal("ShipShop", Application.loadedLevelName);
		ShipMovement ship = GameObject.Find("Ship").GetComponent<ShipMovement>();
		Frames(60);
		Assert.False(ship.enabled);
		Assert.Equal(Vector3.zero, ship.transform.position);
	}

	[Fact]
	public void MenuScalesDownOnNarrowScreens ()
	{
		Load("MainMenu");
		Screen.width = 800;
		Frames(1);
		// The expected 0.78125 is 800/1024; at 1280 the scale is 1, not larger.
		Assert.Equal(0.78125f, GUI.matrix[0, 0]);
		Assert.Equal(0.78125f, GUI.matrix[1, 1]);
		Screen.width = 1280;
		Frames(1);
		Assert.Equal(1, GUI.matrix[0, 0]);
	}

	[Fact]
	public void ResolutionDialogSavesThePickInWebPlayersOnly ()
	{
		Load("Resolution");
		// Outside a web player the dialog goes straight on to the main menu.
		Assert.Equal("MainMenu", Application.loadedLevelName);

		Application.platform = RuntimePlatform.WindowsWebPlayer;
		Load("Resolution");
		Assert.Equal(4, Engine.drawn.FindAll(drawn => drawn.kind.StartsWith("Toggle")).Count);
		Click("800 x 600");
		Click("Play in Full screen");
		// The first of the four entries, 800 x 600, is saved as index 0.
		Assert.Equal(0, PlayerPrefs.GetInt("SelectedResolution"));
		Assert.Equal(600, Screen.height);
		Assert.Equal("MainMenu", Application.loadedLevelName);

		Load("Resolution");
		Assert.Equal("800 x 600", Engine.drawn.Find(drawn => drawn.kind == "Toggle on").text);
		Click("Play in Pop up");
		Assert.Equal("MainMenu", Application.loadedLevelName);

		// An index saved with a longer list, e.g. on another monitor, picks the last entry.
		PlayerPrefs.SetInt("SelectedResolution", 6);
		Load("Resolution");
		Click("Play in Full screen");
		// The last entry is the 1080-high one.
		Assert.Equal(1080, Screen.height);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ShipSailsToItsTargetAndStops ()
	{
		Load("Sea");
		ShipMovement ship = GameObject.Find("Mary").GetComponent<ShipMovement>();
		Transform sails = ship.GetComponent<ShipEyeCandy>().sailsBone;
		Transform visuals = ship.GetComponent<ShipRebound>().visuals;
		ship.targetPosition = new Vector3(200, 0, 0);
		Frames(30);
		// Heading for +x from rest, the ship is partway through its turn after 30 frames, so its
		// yaw lies strictly between 0 and 90.
		Assert.InRange(ship.transform.eulerAngles.y, 1, 89);
		Assert.True(ship.currentSpeed > 0);
		Assert.True(visuals.localRotation.z != 0 || visuals.localRotation.x != 0);
		Assert.Equal(ship.speedByMaxSpeed, sails.localPosition.z, 3);

		Frames(300);
		Assert.Equal(ship.maxSpeed, ship.currentSpeed, 3);
		Assert.NotEmpty(ship.GetComponent<MeshFilter>().mesh.triangles);
		ship.StartSprint();
		float sprintEnd = ship.sprintUntillTime;
		Frames(30);
		Assert.True(ship.currentSpeed > ship.maxSpeed);
		ship.StartSprint();
		// A second sprint while one is running leaves the end time unchanged.
		Assert.Equal(sprintEnd, ship.sprintUntillTime);

		Frames(1200);
		Assert.False(ship.moving);
		Assert.Equal(0, ship.currentSpeed);
		Assert.InRange(Vector3.Distance(ship.transform.position, new Vector3(200, 0, 0)), 0, 20);
		// Once stopped, the visuals' tilt has returned to identity, w = 1.
		Assert.Equal(1, visuals.localRotation.w, 3);
	}

	static void Place (ShipMovement ship, Vector3 position)
	{
		// Target equal to the position and zero speed and turning keep the ship still, so any
		// later movement comes from pushing.
		ship.transform.position = ship.targetPosition = position;
		ship.SetSpeedAndTurning(0, 0);
	}

	[Fact]
	public void ShipsArePushedApartOutsideTheSafeZoneAndResync ()
	{
		Load("Sea");
		ShipMovement first = GameObject.Find("Anne").GetComponent<ShipMovement>();
		ShipMovement second = GameObject.Find("Mary").GetComponent<ShipMovement>();
		Place(first, new Vector3(0, 0, 20));
		Place(second, new Vector3(4, 0, 20));
		Frames(3);
		// At z 20 the ships, 4 apart, are left alone.
		Assert.Equal(4, Vector3.Distance(first.transform.position, second.transform.position), 3);

		Network.InitializeServer(30, FreePort());
		Place(first, new Vector3(0, 0, 100));
		Place(second, new Vector3(4, 0, 100));
		Frames(2);
		// With a server running at z 100, two frames push the ships to 6 apart, and one more frame
		// leaves each player's recorded last target equal to the ship's target.
		Assert.Equal(6, Vector3.Distance(first.transform.position, second.transform.position), 3);
		Frames(1);
		NetworkManager manager = GameObject.Find("NetworkPrefab").GetComponent<NetworkManager>();
		foreach (ShipMovement ship in new[] { first, second })
			Assert.Equal(manager.FindPlayerClass(ship.networkView.viewID).lastTarget, ship.targetPosition);

		// The island stays where it is and the ship is pushed off it.
		Place(first, new Vector3(3, 0, 0));
		Frames(3);
		// Placed 3 units from the island's centre, the ship ends at x 8.
		Assert.Equal(8, first.transform.position.x, 3);
		Assert.Equal(Vector3.zero, GameObject.Find("SpawnIslandCollision").transform.position);
	}
}
