/// <summary>
/// Where the game's web server is.
/// </summary>
public static class ServerExamination {
	public static string BaseURL {
		get { return "http://game-server.example/prison"; }
	}
}
