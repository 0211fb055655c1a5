/*
 * Drives the result screen's buttons. Awake reads the store URL and builds the escaped report
 * subject before any button handler can run. Start hides the ads and starts the main music. The
 * handlers play a tap sound, then go to the title scene or send the review or report menu choice
 * to Review.
 */
using UnityEngine;

public class ResultManager : MonoBehaviour {

	//報告用
	public string subject;
	public string email = "None";
	private string StorURL;
	private string AsobiURL;
	public GameObject ReviewPopUpObj;
	
	private int ReviewDispNum;

	void Awake () {
		
		ReviewDispNum = PlayerPrefs.GetInt("reviewdisp",0);

		//レビュー情報
		StorURL = PlayerPrefs.GetString("reviewurl","http://review.example/app");
		
		email = "support@mail.example";
		subject = "Room West：不具合報告";
		// Spaces come out of EscapeURL as '+'. They are changed to %20 so the mailto subject shows
		// real spaces.
		subject = WWW.EscapeURL (subject).Replace ("+", "%20");
		subject += "ver101";

	}

	void Start () {
		Singleton<AdManager>.Instance.NendBannerHide( string.Empty );
		Singleton<AdManager>.Instance.IconHide();
		Singleton<AdManager>.Instance.RectangleHide( string.Empty );
		AudioController.PlayMusic( "main_bgm" );
	}

	public void GoHome()
	{
		Debug.Log ("Home");
		AudioController.Play ("btn_tap");
		Application.LoadLevel ("Title");
	}

	public void GoReview()
	{	
		AudioController.Play ("btn_tap");
		Review ("Review");
	}

	public void GoReport()
	{	

		AudioController.Play ("btn_tap");
		Review ("Report");
	}
	
	//レビュー
	private void Review(string menu)
	{
		switch (menu) {
			case "Review":
				// When ReviewFin is absent it reads as 0, so the first tap sets it to 1. Every tap
				// opens StorURL.
				if (PlayerPrefs.GetInt ("ReviewFin") != 1) {
					PlayerPrefs.SetInt ("ReviewFin", 1);
					Application.OpenURL (StorURL);
				} else if (PlayerPrefs.GetInt ("ReviewFin") == 1) {
					Application.OpenURL (StorURL);
				}
				break;
			
			case "Report":
				Application.OpenURL ("mailto:" + email + "?subject=" + subject);
				break;
			
			default:
				break;
		}
	}
}
