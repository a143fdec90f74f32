/*
 * Runs the main menu. OnGUI draws the logo and then, depending on state, either the button row or
 * a Host or Join window, whose buttons switch state, start a server or connect. Both windows share
 * playerName and infoMessage, and OnFailedToConnect writes its result into infoMessage for the
 * window to show. ResetUIScale runs at start and is registered with Utilities for screen size
 * changes, and OnGUI applies its matrix before drawing.
 */
using UnityEngine;

public class NewGUI : MonoBehaviour
{
	public Rect logoRectangle;
	public Rect buttonRowRectangle;
	public Rect windowRectangle;
	public Texture2D logoImage;
	public GUISkin skin;
	/// <summary>
	/// Scale matrix built by ResetUIScale and applied to all menu drawing, so a layout sized for a
	/// width of 1024 shrinks on narrower screens.
	/// </summary>
	Matrix4x4 guiMatrix;
	float uiScale;

	MainMenuState state = MainMenuState.InitialScreen;

	public GUIStyle infoStyle;

	string playerName = "";
	string gameName = "";
	string remoteIP = "172.31.16.36";
	int remotePort = 25000;
	int listenPort = 25000;
	string gameType = "7-bitPiratesAssemblyBuild";

	string infoMessage = "";

	void Start ()
	{
		Utilities.Init();
		Utilities.AddScreenSizeChangeCallback(ResetUIScale);
		ResetUIScale();

		// Concatenating with an empty string turns a null option into an empty string, so the
		// comparisons below work.
		playerName = UserOptions.playerName + "";
		gameName = UserOptions.gameName + "";

		if(gameName == "" && playerName != "") {
			gameName = playerName + "'s Game";
		}
	}

	void OnGUI ()
	{		
		Utilities.Update();
		GUI.matrix = guiMatrix;

		GUI.skin = skin;

		GUI.DrawTexture(logoRectangle, logoImage);
		
		switch(state) {
		// The default branch also covers InitialScreen, so any state without its own case shows
		// the button row.
		default:
			GUI.BeginGroup(buttonRowRectangle);
					
			GUILayout.BeginHorizontal();
			
			if(GUILayout.Button("Join Game", GUILayout.Width(192), GUILayout.Height(48))) {
				state = MainMenuState.JoinGameScreen;
				// Clears any message left over from the other screen.
				infoMessage = "";
			}

			GUILayout.Space(28);

			if(GUILayout.Button("Ship Shop", GUILayout.Width(192), GUILayout.Height(48))) {
				Application.LoadLevel("ShipShop");
			}

			GUILayout.Space(28);
	
			if(GUILayout.Button("Host Game", GUILayout.Width(192), GUILayout.Height(48))) {
				state = MainMenuState.HostGameScreen;
				infoMessage = "";
			}
			
			GUILayout.EndVertical();
			GUI.EndGroup();
			break;
		case MainMenuState.HostGameScreen:
			// Both windows use id 0; only one of them is shown at a time.
			GUI.Window(0, windowRectangle, HostGameWindow, "Host Game");
			break;
		case MainMenuState.JoinGameScreen:
			GUI.Window(0, windowRectangle, JoinGameWindow, "Join Game");
			break;
		}
	}

	void OnFailedToConnect (NetworkConnectionError error)
	{
		switch(error) {
		case NetworkConnectionError.TooManyConnectedPlayers:
			infoMessage = "Server is full";
			break;
		case NetworkConnectionError.InvalidPassword:
			infoMessage = "Wrong password";
			break;
		default:
			infoMessage = "Failed to connect";
			break;
		}
	}

	void HostGameWindow (int i)
	{
		Rect playerNameLabelRow = new Rect(32, 96, 128, 32);
		GUI.Label(playerNameLabelRow, "Player Name:");
		
		Rect playerNameRow = new Rect(160, 96, 320, 26);
		playerName = GUI.TextField(playerNameRow, playerName);
		
		Rect gameNameLabelRow = new Rect(32, 160, 128, 32);
		GUI.Label(gameNameLabelRow, "Game Name:");
		
		Rect gameNameRow = new Rect(160, 160, 320, 26);
		gameName = GUI.TextField(gameNameRow, gameName);

		Rect portLabelField = new Rect(32, 224, 128, 32);
		GUI.Label(portLabelField, "Port:");

		Rect portField = new Rect(160, 224, 128, 26);
		int parsedListenPort;
		// If the text does not parse, for example when it is empty or "25a", listenPort keeps its
		// last value and the field shows that value again on the next GUI pass.
		if(int.TryParse(GUI.TextField(portField, listenPort.ToString()), out parsedListenPort))
			listenPort = parsedListenPort;
		
		Rect infoMessageRow = new Rect(32, 384, 448, 32);
		GUI.Label(infoMessageRow, infoMessage, infoStyle);
		
		Rect startGameButton = new Rect(32, 432, 208, 48);
		if(GUI.Button(startGameButton, "Start Game")) {
			// When a player name is given but no game name, this click only fills in a default
			// game name, and a second click starts the server.
			if(playerName != "" && gameName == "")
				gameName = playerName + "'s Game";
			else if(playerName == "") {
				infoMessage = "Please enter a name";
			} else {
				UserOptions.playerName = playerName;
				UserOptions.gameName = gameName;
				// Allows up to 30 connections on the entered port.
				Network.InitializeServer(30, listenPort);
			}
		}
		
		Rect cancelButton = new Rect(272, 432, 208, 48);
		if(GUI.Button(cancelButton, "Cancel")) {
			state = MainMenuState.InitialScreen;
		}
	}

	void JoinGameWindow (int i)
	{
		Rect playerNameLabelRow = new Rect(32, 96, 128, 32);
		GUI.Label(playerNameLabelRow, "Player Name:");
	
		Rect playerNameRow = new Rect(160, 96, 320, 26);
		playerName = GUI.TextField(playerNameRow, playerName);

		Rect remoteIPLabel = new Rect(32, 160, 128, 32);
		GUI.Label(remoteIPLabel, "Server IP:");
		
		Rect remoteIPField = new Rect(160, 160, 160, 26);
		remoteIP = GUI.TextField(remoteIPField, remoteIP);

		Rect remotePortLabel = new Rect(368, 160, 128, 32);
		GUI.Label(remotePortLabel, "Port:");
		
		Rect remotePortField = new Rect(416, 160, 64, 26);
		int parsedRemotePort;
		if(int.TryParse(GUI.TextField(remotePortField, remotePort.ToString()), out parsedRemotePort))
			remotePort = parsedRemotePort;
		
		Rect infoMessageRow = new Rect(32, 384, 448, 32);
		GUI.Label(infoMessageRow, infoMessage, infoStyle);
		
		Rect joinGameButton = new Rect(32, 432, 208, 48);
		if(GUI.Button(joinGameButton, "Join Game")) {
			if(playerName == "") {
				infoMessage = "Please enter a name";
			} else {
				// Stays shown until OnFailedToConnect replaces it with a failure message.
				infoMessage = "Connecting..";

				UserOptions.playerName = playerName;
				Network.Connect (remoteIP, remotePort);
			}
		}
		
		Rect cancelButton = new Rect(272, 432, 208, 48);
		if(GUI.Button(cancelButton, "Cancel")) {
			state = MainMenuState.InitialScreen;
		}
	}

	void ResetUIScale ()
	{
		// Scales only down. A screen 800 pixels wide gives 800 / 1024 = 0.78125, while wider
		// screens keep a scale of 1.
		if (Screen.width < 1024) {
			uiScale = Screen.width / 1024f;
			guiMatrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one * uiScale);
		} else {
			uiScale = 1;
			guiMatrix = Matrix4x4.identity;
		}
	}
}
