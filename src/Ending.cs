/*
 * Runs the ending scene. On start it hides the banner, icon and rectangle ads, reads the
 * review-store URL and builds a bug-report mail subject, then fades a black overlay out before
 * showing the bottom toolbar. Closing hides the toolbar, fades the ending logo in, and only then
 * shows the result buttons. Those buttons lead back to the title scene or to the store page
 * through Review. CharaNameChange sets the speaker label from a character identifier.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Ending : MonoBehaviour {

	public GameObject BottomToolbarAnchor;
	public GameObject ResultBottunAnchor;
	public GameObject UpScreenCloseBtn;
	public GameObject BtnTap;
	public UILabel TextLabel;
	public UILabel NameLabel;
	public TextList EndText;
	public UI2DSprite End_Logo;
	
	public UISprite FadeBlack;
	private int SerifuCnt;
	[System.NonSerialized]
	public string fooko_name = "ふー子";
	[System.NonSerialized]
	public string heeko_name = "へー子";
	[System.NonSerialized]
	public string hoochan_name = "ほーちゃん";
	[System.NonSerialized]
	public string witch_name = "魔女";
	[System.NonSerialized]
	public string devil_name = "ファミー";
	[System.NonSerialized]
	public string devilst01_name = "ぬいぐるみ?";
	[System.NonSerialized]
	public string pumpkinman_name = "ジャック";
	
	//報告用
	public string subject;
	public string email = "None";
	private string StorURL;
	private string AsobiURL;
	public GameObject ReviewPopUpObj;
	
	private int ReviewDispNum;
	
	void Start () {
		Singleton<AdManager>.Instance.NendBannerHide( string.Empty );
		Singleton<AdManager>.Instance.IconHide();
		Singleton<AdManager>.Instance.RectangleHide( string.Empty );
		StartCoroutine ("_Start");
		
		// When a PlayerPrefs key is missing, the given default is returned, so a first run gets 0
		// here and the built-in URL below.
		ReviewDispNum = PlayerPrefs.GetInt("reviewdisp",0);	
		//レビュー情報
		StorURL = PlayerPrefs.GetString("reviewurl","http://review.example/app");
		
		email = "support@mail.example";
		subject = "Room West：不具合報告";
		// EscapeURL encodes spaces as '+'. Swapping in %20 keeps them as spaces in the mailto
		// subject. The suffix is appended after escaping, so it stays literal.
		subject = WWW.EscapeURL (subject).Replace ("+", "%20");
		subject += "ver101";

	}
	
	IEnumerator _Start(){
		// The toolbar appears only once the overlay has fully faded out.
		yield return StartCoroutine (GoAlpha0 (FadeBlack, 1.5f));
		BottomToolbarAnchor.SetActive (true);
		UpScreenCloseBtn.SetActive (false);
	}
	
	public void TapAction(){
	}
	
	public void CloseAction()
	{
		BottomToolbarAnchor.SetActive (false);
		// SceneChangeAction is started after the toolbar is hidden, so the logo fades in over a
		// cleared screen.
		StartCoroutine ("SceneChangeAction");
	}
	
	public void GoHome()
	{
		Application.LoadLevel("Title");
	}
	
	public void GoReview()
	{
		Review ("Review");
	}
	
	
	IEnumerator SceneChangeAction()
	{
		yield return StartCoroutine( GoAlpha255 (  End_Logo, 1.5f));
		ResultBottunAnchor.SetActive (true);
	}

	/// <summary>
	/// Alpha falls as 1 - aTime / sec from 1 to 0. Time advances at half speed: 1.5 s takes about
	/// 3 s.
	/// </summary>
	public IEnumerator GoAlpha0(UISprite sprite, float sec){
		float aTime = 0;
		while (aTime < sec) {
			aTime += Time.deltaTime / 2;
			sprite.color = new Color( sprite.color.r,sprite.color.g,sprite.color.b,1 - aTime / sec );
			yield return 0;
		}
		yield return 0;
	}
	
	/// <summary>
	/// Alpha rises as aTime / sec, the mirror of GoAlpha0. With sec = 1.5 at about 60 fps, each
	/// frame adds about 0.0083, so the logo reaches full opacity after about 180 frames, roughly 3
	/// s.
	/// </summary>
	public IEnumerator GoAlpha255(UI2DSprite sprite, float sec){
		float aTime = 0;
		while (aTime < sec) {
			aTime += Time.deltaTime / 2;
			sprite.color = new Color( sprite.color.r,sprite.color.g,sprite.color.b,aTime / sec );
			yield return 0;
		}
		yield return 0;
	}
	
	/// <summary>
	/// Checks run top to bottom and the first match wins. An identifier containing both "Fooko_"
	/// and "Heeko_" shows fooko_name. An unmatched identifier leaves NameLabel unchanged.
	/// </summary>
	public void CharaNameChange(string CharaName)
	{
		if (CharaName.Contains("Fooko_")) {
			NameLabel.text=fooko_name;
		}
		else if(CharaName.Contains("Heeko_")){
			NameLabel.text=heeko_name;
		}
		else if(CharaName.Contains("Hoochan_")){
			NameLabel.text=hoochan_name;
		}
		else if(CharaName.Contains("Witch_")){
			NameLabel.text=witch_name;
		}
		else if(CharaName.Contains("Devil_")){
			NameLabel.text=devil_name;
		}
		else if(CharaName.Contains("DevilSt01")){
			NameLabel.text=devilst01_name;
		}
		else if(CharaName.Contains("PumpkinMan")){
			NameLabel.text=pumpkinman_name;
		}
		else {
		}
	}	
	
	//レビュー
	private void Review(string menu)
	{
		// GetInt returns 0 when ReviewFin is absent, so the first call marks it as 1. Every call
		// opens StorURL. Only the "PopUpReview" case also hides ReviewPopUpObj, and only on that
		// first call.
		switch (menu) {
		case "PopUpReview":
			if (PlayerPrefs.GetInt ("ReviewFin") != 1) {
				PlayerPrefs.SetInt ("ReviewFin", 1);
				ReviewPopUpObj.SetActive (false);
				Application.OpenURL (StorURL);
			} else if (PlayerPrefs.GetInt ("ReviewFin") == 1) {
				Application.OpenURL (StorURL);
			}
			break;
			
		case "Review":
			if (PlayerPrefs.GetInt ("ReviewFin") != 1) {
				PlayerPrefs.SetInt ("ReviewFin", 1);
				Application.OpenURL (StorURL);
			} else if (PlayerPrefs.GetInt ("ReviewFin") == 1) {
				Application.OpenURL (StorURL);
			}
			break;
			
		case "Report":
			// Builds a mailto link from email and the pre-escaped subject prepared in Start.
			Application.OpenURL ("mailto:" + email + "?subject=" + subject);
			break;
			
		default:
			break;
		}
	}	

}
