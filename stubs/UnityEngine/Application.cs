// Stand-ins for UnityEngine's Application, Time, Debug and PlayerPrefs. Levels are the scenes
// registered with the frame loop (Engine); opening a URL prints it (the browser is the device's);
// a screenshot is a blank PNG of the screen's size; PlayerPrefs live in a text file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;

namespace UnityEngine {
	public static class Application {
		public static string loadedLevelName { get { return Engine.levelName; } }
		/// <summary>
		/// Unity gives a path that depends on the platform (the project's Assets folder in the
		/// editor), whereas this stub always gives a Data folder under the working directory.
		/// </summary>
		public static string dataPath { get { return Path.Combine(Directory.GetCurrentDirectory(), "Data"); } }

		public static void LoadLevel(string name) {
			Engine.RequestLoad(name);
		}

		public static void OpenURL(string url) {
			Engine.Print("open url: " + url);
		}

		/// <summary>
		/// The file is written before the call returns, whereas Unity captures the frame at the end
		/// of that frame.
		/// </summary>
		public static void CaptureScreenshot(string filename) {
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filename)));
			File.WriteAllBytes(filename, BlankPng(Screen.width, Screen.height));
			Engine.Print("screenshot: " + filename);
		}

		private static byte[] BlankPng(int w, int h) {
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true)) {
				byte[] row = new byte[1 + w * 3];
				for (int y = 0; y < h; y++) {
					z.Write(row, 0, row.Length);
				}
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			BigEndian(ihdr, 0, w);
			BigEndian(ihdr, 4, h);
			ihdr[8] = 8;
			ihdr[9] = 2;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		private static void BigEndian(byte[] b, int at, int v) {
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		private static void Chunk(Stream s, string type, byte[] data) {
			byte[] head = new byte[8];
			BigEndian(head, 0, data.Length);
			for (int i = 0; i < 4; i++) {
				head[4 + i] = (byte)type[i];
			}
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++) {
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int k = 0; k < 8; k++) {
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
				}
			}
			byte[] tail = new byte[4];
			BigEndian(tail, 0, (int)~crc);
			s.Write(tail, 0, 4);
		}
	}

	public static class Time {
		/// <summary>
		/// This is always the fixed step of one thirtieth of a second, unlike Unity, where it is
		/// the measured length of the last frame; time below is the frame count times that step.
		/// </summary>
		public static float deltaTime { get { return Engine.DeltaTime; } }
		public static float time { get { return Engine.time; } }
	}

	public static class Debug {
		public static void Log(object message) {
			Engine.Print("log: " + message);
		}

		public static void LogWarning(object message) {
			Engine.Print("warning: " + message);
		}

		public static void LogError(object message) {
			Engine.Print("error: " + message);
		}
	}

	/// <summary>
	/// Kept in playerprefs.txt in the working directory, or the file that PLAYERPREFS_FILE names;
	/// each write is saved at once, so progress outlives the run.
	/// </summary>
	public static class PlayerPrefs {
		private static string loadedFrom;
		private static readonly SortedDictionary<string, string> values = new SortedDictionary<string, string>(StringComparer.Ordinal);

		private static SortedDictionary<string, string> Values() {
			string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
			if (file != loadedFrom) {
				values.Clear();
				loadedFrom = file;
				if (File.Exists(file)) {
					foreach (string line in File.ReadAllLines(file)) {
						int tab = line.IndexOf('\t');
						if (tab > 0) {
							values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
					}
				}
			}
			return values;
		}

		private static void Save() {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in values) {
				lines.Add(kv.Key + "\t" + kv.Value);
			}
			File.WriteAllLines(loadedFrom, lines);
		}

		// Each value is stored with its kind: i (int), f (float) or s (string).
		private static void Set(string key, char kind, string value) {
			Values()[key] = kind + value;
			Save();
		}

		private static string Get(string key, char kind) {
			string v;
			return Values().TryGetValue(key, out v) && v.Length > 0 && v[0] == kind ? v.Substring(1) : null;
		}

		public static void SetInt(string key, int value) {
			Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetFloat(string key, float value) {
			Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static void SetString(string key, string value) {
			Set(key, 's', value);
		}

		public static int GetInt(string key, int defaultValue = 0) {
			string v = Get(key, 'i');
			return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
		}

		public static float GetFloat(string key, float defaultValue = 0f) {
			string v = Get(key, 'f');
			return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
		}

		public static string GetString(string key, string defaultValue = "") {
			return Get(key, 's') ?? defaultValue;
		}

		public static bool HasKey(string key) {
			return Values().ContainsKey(key);
		}

		public static void DeleteKey(string key) {
			if (Values().Remove(key)) {
				Save();
			}
		}

		/// <summary>Every saved key with its value, for the player's prefs command.</summary>
		public static IEnumerable<KeyValuePair<string, string>> All() {
			foreach (KeyValuePair<string, string> kv in Values()) {
				yield return new KeyValuePair<string, string>(kv.Key, kv.Value.Substring(1));
			}
		}
	}
}
