using UnityEngine;
using System.Collections;

public class TwitterBtn : MonoBehaviour {
	
	void start () {
	
	}

	void SendTwitterBtn(){
		StartCoroutine (sendTwitter ());
	}
	
	/// <summary>
	/// Posts the saved score; the server's reply text becomes the post body, URL-escaped into the
	/// share link. A failed request opens nothing.
	/// </summary>
	public IEnumerator sendTwitter () {
		
		string getMessageUrl = "http://game-server.example/prison/twitter/str_a.php";
		
		WWWForm form = new WWWForm ();
		form.AddField ("com",0);
		form.AddField ("point",PlayerPrefs.GetInt("MyScore"));
		
		WWW www = new WWW (getMessageUrl,form);
		yield return www;		
		
		Debug.Log (www.text);
		if (www.error != null) yield break;
		
		string format = "https://twitter.com/intent/tweet?&text={0}";
		string url = string.Format(format,WWW.EscapeURL(www.text));
		

		
		Application.OpenURL (url);
		
	}
}
