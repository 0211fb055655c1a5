using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

/// <summary>
/// The game server's stand-in, started once for the test run on a free port of 127.0.0.1; the
/// game reaches it through http_proxy, as the README runs the player. Lines holds what it printed.
/// </summary>
public static class Server {
	public static readonly List<string> Lines = new List<string>();
	private static Process process;

	public static void EnsureStarted() {
		if (process != null) {
			return;
		}
		// Built beside the tests: bin/CONFIG/net10.0 in the project, or bin/GameServer/CONFIG under --artifacts-path.
		string here = AppContext.BaseDirectory;
		DirectoryInfo bin = new DirectoryInfo(here);
		string dll = here.Contains("/bin/Game.Tests/") ? Path.Combine(here.Replace("/bin/Game.Tests/", "/bin/GameServer/"), "GameServer.dll")
			: Path.GetFullPath(Path.Combine(here, "../../../../../stubs/GameServer/bin", bin.Parent.Name, "net10.0/GameServer.dll"));
		if (!File.Exists(dll)) {
			throw new FileNotFoundException("the game server's stand-in is not built", dll);
		}
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + dll + "\" --urls http://127.0.0.1:0") {
			RedirectStandardOutput = true,
			UseShellExecute = false,
		};
		start.Environment.Remove("http_proxy");
		process = Process.Start(start);
		AppDomain.CurrentDomain.ProcessExit += (s, e) => process.Kill();
		string line;
		while ((line = process.StandardOutput.ReadLine()) != null) {
			int at = line.IndexOf("http://127.0.0.1:");
			if (at >= 0) {
				Environment.SetEnvironmentVariable("http_proxy", line.Substring(at).Trim());
				break;
			}
		}
		new Thread(() => {
			string l;
			while ((l = process.StandardOutput.ReadLine()) != null) {
				lock (Lines) {
					Lines.Add(l);
				}
			}
		}) { IsBackground = true }.Start();
	}

	/// <summary>Whether the server printed this line, waiting a little for its output.</summary>
	public static bool Printed(string line) {
		for (int i = 0; i < 50; i++) {
			lock (Lines) {
				if (Lines.Contains(line)) {
					return true;
				}
			}
			Thread.Sleep(20);
		}
		return false;
	}
}
