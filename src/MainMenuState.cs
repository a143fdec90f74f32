/// <summary>
/// An enum of three values; InitialScreen is the zero default.
/// </summary>
public enum MainMenuState
{
	InitialScreen,
	HostGameScreen,
	JoinGameScreen
}
