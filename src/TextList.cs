using System;
using UnityEngine;

/// <summary>
/// A dialogue asset: one entry a line, with the speaker's face, the side it stands on and the
/// action number that the line starts (0 for none). A "End" character marks the end of a dialogue.
/// </summary>
public class TextList : UnityEngine.Object {
	public Data[] data;

	[Serializable]
	public class Data {
		public string character;
		public string position;
		public string Text;
		public int num;
	}
}
