/// <summary>
/// Static shared settings: two name strings, unset at first, and a music flag starting true.
/// </summary>
public static class UserOptions
{
	public static string playerName;
	public static string gameName;
	public static bool musicOn = true;
}
