using System.Collections;
using UnityEngine;

namespace ActTransmission {
	/// <summary>
	/// Posts a log to the game's web server, one form field per PostData; with debug on the
	/// server's reply is logged.
	/// </summary>
	public static class DataTransmission {

		public static IEnumerator LogToServer(bool debug, PostData[] data) {
			WWWForm form = new WWWForm();
			foreach (PostData d in data) {
				form.AddField(d.name, d.value);
			}
			WWW www = new WWW(ServerExamination.BaseURL + "/log.php", form);
			yield return www;
			if (debug) {
				Debug.Log(www.error ?? www.text);
			}
		}
	}
}
