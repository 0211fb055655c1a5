using System;
using UnityEngine;

/// <summary>
/// A dialogue asset of named events; each event holds its lines with the speaker, the side, the
/// text and the action number read by SetAction. An "End" chara marks the end of an event.
/// </summary>
public class TextSetting : UnityEngine.Object {
	public Data[] data;

	[Serializable]
	public class Data {
		public string name;
		public Param[] param;
	}

	[Serializable]
	public class Param {
		public string chara;
		public string pos;
		public string text;
		public int action;
	}
}
