/*
 * Runs the ending screen. On start it hides two buttons, fades in and tallies the ten stored stage
 * results. A moment later it reads the stored clear rank to pick the ending banner and that rank's
 * first dialogue entry. SerifuChange advances the dialogue by handing the current entry to
 * SerifuProcessing, which places the label, shows the speaker and bumps SerifuCnt. Button handlers
 * open the store page, compose a bug-report mail, go home, or restart by clearing saved progress
 * and loading the first stage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EndingManager : MonoBehaviour {
	/// <summary>
	/// ゲームマネージャーです。
	/// </summary>
	public GameManager GM;
	public CharacterManager CM;
	public ItemManager IM;
	public BtnManager BM;
	public SubManager Sub;
	public NGUIFade Fade;
	/// <summary>
	/// タップ促すのに使います。
	/// </summary>
	public UISprite BtnTap;
	/// <summary>
	/// テキストウィンドウ上の×ボタンです。消えたりつけたり
	/// </summary>
	public UISprite UpscreenCloseBtn;
	/// <summary>
	/// セリフのラベルです
	/// </summary>
	public UILabel SerifuLabel;
	/// <summary>
	/// セリフリスト
	/// </summary>
	public TextList serifu;
	/// <summary>
	/// 台詞外部ファイル取得のためのカウント。
	/// </summary>
	int SerifuCnt;
	/// <summary>
	/// ボトムツールバーです。
	/// </summary>
	public GameObject BottomToolbar;
	/// <summary>
	/// レビューのガイドを出します。
	/// </summary>
	public GameObject Review_obj;
	public GameObject EndingText;
	public UISprite ed_route;
	/// <summary>
	/// RouteCnt fills these tallies from the stored per-stage results, one tally per result string.
	/// </summary>
	int fool;
	int evil;
	int genius;
	/// <summary>
	/// RouteSelect sets this flag. BackBtnAction shows the guide object only once it is true.
	/// </summary>
	bool clear_flg;
	public string subject;
	string StorURL;
	string AsobiURL;
	/// <summary>
	/// レビューの要求が出る頻度です。
	/// </summary>
	public GameObject ReviewPopUpObj;
	int ReviewDispNum;

	public GameObject[] uibtn = new GameObject[2];

	public string email = "None";


	void Start () {
		uibtn[0].SetActive(false);
		uibtn[1].SetActive(false);
	
		Fade.UIFadeOff ();

		RouteCnt();

		ReviewDispNum = PlayerPrefs.GetInt("reviewdisp",0);
		StorURL = PlayerPrefs.GetString("reviewurl","http://store.example/review");

		email = "bugreport@mail.example";
		subject = "アイドル：不具合報告";
		// EscapeURL encodes spaces as '+', which a mailto subject would show literally, so they
		// are rewritten as %20.
		subject = WWW.EscapeURL(subject).Replace ("+", "%20");
		subject += "ver101";

	}



	/// <summary>
	/// 台詞の表示。

	/// </summary>
	public void SerifuChange () {

		// Looks one entry ahead. If the next entry's character is "End", the current entry is the
		// last one, so the tap prompt is hidden and the close button shown. The list must hold an
		// entry at SerifuCnt + 1.
		if (serifu.data [SerifuCnt + 1].character.ToString () == "End") {
			SerifuProcessing (SerifuCnt, serifu);
			BtnTap.SetActive (false);
			UpscreenCloseBtn.SetActive (true);

		} else {
			BtnTap.SetActive (true);
			UpscreenCloseBtn.SetActive (false);
			SerifuProcessing (SerifuCnt, serifu);

		}
	}
	/// <summary>
	///  台詞の表示2
	/// </summary>
	/// <param name="num">Number.</param>
	/// <param name="text">Text.</param>.
	void SerifuProcessing (int num, TextList text) {
		// Position and character are compared as strings. A position other than Left, Right or
		// Center leaves the label's anchors and pivot unchanged.
		string serifuPos = text.data [num].position.ToString ();
		string serifuName = text.data [num].character.ToString ();
		//キャラが右側

		if (serifuPos == "Left") {
			// Anchor offsets in pixels keep the text clear of the portrait. Left reserves 152 on
			// the left edge, Right reserves 141 on the right, and Center reserves 76 on both.
			SerifuLabel.leftAnchor.absolute = 152;
			SerifuLabel.rightAnchor.absolute = 0;
			SerifuLabel.ResetAndUpdateAnchors ();
			SerifuLabel.pivot = UIWidget.Pivot.TopLeft;
		//キャラが左側
		} else if (serifuPos == "Right") {
			SerifuLabel.leftAnchor.absolute = 11;
			SerifuLabel.rightAnchor.absolute = -141;
			SerifuLabel.ResetAndUpdateAnchors ();
			SerifuLabel.pivot = UIWidget.Pivot.TopLeft;
		//キャラがどちらにもない
		} else if (serifuPos == "Center") {
			SerifuLabel.leftAnchor.absolute = 76;
			SerifuLabel.rightAnchor.absolute = -76;
			SerifuLabel.ResetAndUpdateAnchors ();
			SerifuLabel.pivot = UIWidget.Pivot.Top;
		}
		CM.CharaOn (serifuName, serifuPos);
		SerifuLabel.text = text.data [num].Text;
		// A non-zero num on the entry is passed to TextActction.
		if (text.data [num].num != 0) {
			TextActction (text.data [num].num);
		}
		// Each SerifuChange call moves on by exactly one entry.
		SerifuCnt++;
	}
	/// <summary>
	/// 台詞内コマンド指示
	/// </summary>
	/// <param name="num">Number.</param>
	void TextActction (int num) {


		
	}

	/// <summary>
	/// 公式サイトにある、ギミックリストによる処理。台詞リストと同じ管理フレキシブル
	/// </summary>
	void GimmicAction (string GimmicName) {
	}

	/// <summary>
	/// タップボタンを押すとイベントが進みます。
	/// </summary>
	public void TapBtnAction () {
	}

	/// <summary>
	/// 戻るボタン。ガイドを出す役割
	/// </summary>
	public void BackBtnAction () {
		// If "EndingMode" is saved as "on", the back button goes straight home. Otherwise it hides
		// the banner ad and shows the guide, but only after RouteSelect has set clear_flg.
		if (PlayerPrefs.GetString ("EndingMode", "off") == "on") {
			BM.GoHome ();
		} else {
			if (clear_flg) 
			{
				Singleton<AdManager>.Instance.BannerHide ("");
				Review_obj.SetActive (true);
			}
		}
	}



	/// <summary>
	/// トリガーに入ると遷移する処理。


	//私は使っていません。
	/// </summary>
	public void RedirectedOnTriggerEnter (Collider collider) {
		if (collider.gameObject.name == "") {
			
		}
	}

	/// <summary>
	/// 当たり判定に入ると遷移する処理。

	/// </summary>
	public void RedirectedOnCollisionEnter (Collision collision) {
		if (collision.gameObject.name.Contains ("")) {

		}
	}

	/// <summary>
	/// だんだん透明になる処理。
	/// </summary>
	public IEnumerator GoAlpha0 (tk2dSprite sprite, float sec) {
		float aTime = 0f;
		while (aTime < sec) {
			// Halving deltaTime makes the fade last twice sec seconds. With sec 1, alpha runs from
			// 1 down to about 0 over roughly two seconds.
			aTime += Time.deltaTime / 2f;
			sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, sec - aTime);
			yield return 0;
		}
		yield return 0;
	}
	/// <summary>
	/// だんだんはっきりする処理。
	/// </summary>
	public IEnumerator GoAlpha255 (tk2dSprite sprite, float sec) {
		float aTime = 0f;
		while (aTime < sec) {
			aTime += Time.deltaTime / 2f;
			// Alpha is aTime / sec, rising from 0 to 1 at the same half speed as GoAlpha0. With
			// sec 0.5, the fade takes about one second.
			sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);
			yield return 0;
		}
		yield return 0;
	}

	/// <summary>
	/// どの学校で遊んだか
	/// </summary>
	public void RouteCnt () {

			// Reads keys rank1 to rank10. A missing key counts as "fool" through its default, so
			// with no saved results fool ends at 10.
			for (int i = 0; i < 10; i++) {
			if (PlayerPrefs.GetString ("rank" + (i + 1), "fool") == "fool") {
				fool++;
			} else  if (PlayerPrefs.GetString ("rank" + (i + 1), "fool") == "evil") {
				evil++;
			} else  if (PlayerPrefs.GetString ("rank" + (i + 1), "fool") == "genius") {
				genius++;
			}
			}
		// The call is delayed so RouteSelect runs after Start has finished.
		Invoke ("RouteSelect", 0.01f);
	}


	/// <summary>
	/// どの学校で遊んだか判定し、

	/// その結果に応じたしおりの色を表示する
	/// </summary>
	public void RouteSelect () {
		clear_flg = true;
		UpscreenCloseBtn.enabled = true;
		UpscreenCloseBtn.SetActive (false);
		EndingText.SetActive (true);
		BtnTap.SetActive (true);
		BtnTap.enabled = true;

		//SSランクのEDに行った
		if (PlayerPrefs.GetString ("AllClearRank") == "S") {
			// Records under a per-rank key that this rank's ending has been seen.
			PlayerPrefs.SetString ("RankS", "yes");

			ed_route.spriteName = "Ending_S";
			SerifuCnt = 0;
			SerifuChange ();
		}
		//Aランクのスコアで終了
		if (PlayerPrefs.GetString ("AllClearRank") == "A") {
			PlayerPrefs.SetString ("RankA", "yes");

			ed_route.spriteName = "Ending_A";
			SerifuCnt = 11;
			SerifuChange ();
		}
		//Bランクのスコアで終了
		if (PlayerPrefs.GetString ("AllClearRank") == "B") {
			PlayerPrefs.SetString ("RankB", "yes");

			ed_route.spriteName = "Ending_B";
			SerifuCnt = 21;
			SerifuChange ();
		}
		//Cランクのスコアで終了
		if (PlayerPrefs.GetString ("AllClearRank") == "C") {
			PlayerPrefs.SetString ("RankC", "yes");

			ed_route.spriteName = "Ending_C";
			SerifuCnt = 31;
			SerifuChange ();
		}
		//Dランクのスコアで終了
		if (PlayerPrefs.GetString ("AllClearRank") == "D") {
			PlayerPrefs.SetString ("RankD", "yes");

			ed_route.spriteName = "Ending_D";
			SerifuCnt = 41;
			SerifuChange ();
		}
		//Eランクのスコアで終了
		if (PlayerPrefs.GetString ("AllClearRank") == "E") {
			PlayerPrefs.SetString ("RankE", "yes");

			ed_route.spriteName = "Ending_E";
			SerifuCnt = 51;
			SerifuChange ();
		}
	}
	/// <summary>
	/// レビューアクティブ
	/// </summary>
	void Review (string menu) {
		if (menu == "Review") {
			//一回だけ飛ばす
			if (PlayerPrefs.GetInt ("ReviewFin") != 1) {
				PlayerPrefs.SetInt ("ReviewFin", 1);
				Application.OpenURL (StorURL);
			} else if( PlayerPrefs.GetInt ("ReviewFin") == 1) {
				Application.OpenURL (StorURL);

			}
		} else if (menu == "Report") {
			// Uses the subject already escaped in Start.
			Application.OpenURL ("mailto:" + email + "?subject=" + subject);
			
		}
	}
	/// <summary>
	/// スタートするボタン
	/// </summary>
	public void PreStartBtn () {
		BottomToolbar.SetActive (true);
		UpscreenCloseBtn.enabled = true;
		UpscreenCloseBtn.SetActive (false);
		EndingText.SetActive (true);
		BtnTap.SetActive (true);
		BtnTap.enabled = true;
		
		
		
		
		
		// Shows the next dialogue entry before the scene is replaced below.
		SerifuChange ();
		
		Sub.TimerReset ();
		



		// Clears the ten per-stage results and the save key so the next run starts empty, then
		// loads the first stage.
		for (int i = 0; i < 10; i++) {
			PlayerPrefs.DeleteKey ("rank" + (i + 1));
		}
		//セーブデータ
		PlayerPrefs.DeleteKey ("save");


		Application.LoadLevel ("St01");
		
	}

	///////////////////////////////////////////
	/////Button処理

	/////////////////////////////////////////
	public void GoReview () {
		Review ("Review");
	}

	public void GoReport () {
		Review ("Report");
	}

	/// <summary>
	/// 遷移先
	/// </summary>
	/// <returns>The move.</returns>
	IEnumerator SceneMove () {
		yield return StartCoroutine (GM.StageFadeOut ());
	}
}
