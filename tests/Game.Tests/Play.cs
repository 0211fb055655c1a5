using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh run of the game for one test: its own saved values, the player's scene builder and
/// commands, and everything it printed.
/// </summary>
public sealed class Play : IDisposable {
	public readonly List<string> Lines = new List<string>();
	public readonly Session Session;
	private readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	public Play(string scene, params string[] saved) {
		Server.EnsureStarted();
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		foreach (string kv in saved) {
			string[] p = kv.Split('=');
			int i;
			float f;
			if (int.TryParse(p[1], out i)) {
				PlayerPrefs.SetInt(p[0], i);
			} else if (p[1].Contains(".") && float.TryParse(p[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f)) {
				PlayerPrefs.SetFloat(p[0], f);
			} else {
				PlayerPrefs.SetString(p[0], p[1]);
			}
		}
		Session = new Session(Lines.Add);
		Session.Start(scene);
	}

	public Play Do(params string[] commands) {
		Session.Play(commands);
		return this;
	}

	public bool Printed(string line) {
		return Lines.Contains(line);
	}

	public string Level { get { return Application.loadedLevelName; } }

	/// <summary>What a stage's clear saves: the route, the stage as the last save and the best score.</summary>
	public static void Cleared(int stage, string route) {
		Assert.Equal(route, PlayerPrefs.GetString("rank" + stage));
		Assert.Equal(stage, PlayerPrefs.GetInt("save"));
		Assert.Equal(stage, PlayerPrefs.GetInt("StageNo" + stage));
		Assert.Equal("Clear", PlayerPrefs.GetString("ClearStage" + stage));
		Assert.Equal(stage, PlayerPrefs.GetInt("MyScore"));
	}

	public void Dispose() {
		File.Delete(prefs);
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", null);
	}
}
