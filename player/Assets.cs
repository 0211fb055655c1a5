// The engine's part of deserializing a dialogue asset: a TextList or TextSetting is read from a
// TSV file in src/Text/ whose header row names the fields. A TextSetting's rows are grouped into
// events by their "name" column, in order.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

public static class Assets {
	public static readonly string Folder = Path.Combine(AppContext.BaseDirectory, "Text");

	public static object Load(Type type, string file) {
		string[] lines = File.ReadAllLines(Path.Combine(Folder, file));
		string[] header = lines[0].Split('\t');
		List<string[]> rows = new List<string[]>();
		for (int i = 1; i < lines.Length; i++) {
			if (lines[i].Trim().Length > 0) {
				rows.Add(lines[i].Split('\t'));
			}
		}
		if (type == typeof(TextList)) {
			TextList list = new TextList { name = file };
			list.data = new TextList.Data[rows.Count];
			for (int i = 0; i < rows.Count; i++) {
				list.data[i] = Row<TextList.Data>(header, rows[i]);
			}
			return list;
		}
		TextSetting setting = new TextSetting { name = file };
		List<TextSetting.Data> events = new List<TextSetting.Data>();
		List<TextSetting.Param> param = null;
		foreach (string[] row in rows) {
			string name = row[Array.IndexOf(header, "name")];
			if (events.Count == 0 || events[events.Count - 1].name != name) {
				param = new List<TextSetting.Param>();
				events.Add(new TextSetting.Data { name = name });
			}
			param.Add(Row<TextSetting.Param>(header, row));
			events[events.Count - 1].param = param.ToArray();
		}
		setting.data = events.ToArray();
		return setting;
	}

	private static T Row<T>(string[] header, string[] cells) where T : new() {
		T item = new T();
		for (int c = 0; c < header.Length; c++) {
			FieldInfo f = typeof(T).GetField(header[c], BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
			if (f == null) {
				continue;
			}
			string cell = c < cells.Length ? cells[c] : string.Empty;
			f.SetValue(item, f.FieldType == typeof(int) ? (object)(cell.Length == 0 ? 0 : int.Parse(cell)) : cell);
		}
		return item;
	}

	/// <summary>The row of a loaded asset that holds this text, for the speaker shown beside it.</summary>
	public static string Speaker(IEnumerable<object> assets, string text) {
		foreach (object asset in assets) {
			if (asset is TextList list) {
				foreach (TextList.Data d in list.data) {
					if (d.Text == text) {
						return d.character;
					}
				}
			} else if (asset is TextSetting setting) {
				foreach (TextSetting.Data e in setting.data) {
					foreach (TextSetting.Param p in e.param) {
						if (p.text == text) {
							return p.chara;
						}
					}
				}
			}
		}
		return null;
	}
}
