// The start of the game: `dotnet run --project player [-- SCENE]` starts at Title, or at the
// named scene, and reads commands from standard input, one a line.
using System;

public static class Program {
	public static void Main(string[] args) {
		Session session = new Session(Console.WriteLine);
		session.Start(args.Length > 0 ? args[0] : "Title");
		string line;
		while ((line = Console.ReadLine()) != null) {
			// Typed input is on the screen already; piped input is echoed so the transcript reads.
			if (Console.IsInputRedirected && line.Trim().Length > 0) {
				Console.WriteLine("> " + line.Trim());
			}
			if (!session.Command(line)) {
				break;
			}
		}
	}
}
