/*
 * Runs the all-clear ending: it reads the saved clear time and ten saved route results, fills the
 * route bars and picks a final rank. Start does the set-up and starts _Start, which plays the door
 * animation and white fade and then shows the ending text. Route counts are written only by
 * RouteCnt and read by RouteSelect, so RouteSelect needs RouteCnt to have run first. clear_flg is
 * set when the text manager returns action 1. After that, the back button fades the stage out and
 * shows the AllClear panel.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt11 : MonoBehaviour {
	public GameManager GM;
	public CharacterManager CM;
	public ItemManager IM;
	public BtnManager BM;
	public TextManager TM;
	public SubManager Sub;

	public GameObject BtnTap;
	public GameObject UpscreenCloseBtn;
	public GameObject TopToolbar;
	public GameObject BottomToolbar;
	public GameObject EP;
	public Animation EP_Anim;
	
	public tk2dSprite EP_White;
	public tk2dSprite Black;
	
	//ルート
	public UISprite[] Evil_Bar;
	public UISprite[] Fool_Bar;
	public UISprite[] Genius_Bar;
	
	public GameObject AllClear;
	public UISprite Fade;
	
	//オールクリア
	public UILabel All_ClearTime;
	public UISprite Ending_Rank;

	/// <summary>
	/// Counts of saved ranks of each kind, filled by RouteCnt and always summing to no more than
	/// 10.
	/// </summary>
	private int fool = 0;
	private int evil = 0;
	private int genius = 0;
	/// <summary>
	/// Set by TextActction when a line returns action 1; BackBtnAction does nothing until then.
	/// </summary>
	private bool clear_flg = false;

	void Start () {
		Singleton<AdManager>.Instance.BannerHide();
		// A missing timer is treated as 3600 seconds. Example: 125 seconds gives minutes 2 and
		// seconds 5, shown as "2:05" by the padded branch.
		float clearTime = PlayerPrefs.GetFloat("timer", 3600f);
		float minutes = Mathf.Floor(clearTime/60f);
		float seconds = Mathf.Floor(clearTime%60f);

		if(seconds < 10f) {
			//シーンス秒表示に0を追加   07、08
			All_ClearTime.text = minutes + ":0" + seconds;
		} else {
			//シーンス秒表示   09
			All_ClearTime.text = minutes + ":" + seconds;
		}
		
		PlayerPrefs.SetString("AllClear","yes");
		TopToolbar.SetActive(false);
		BottomToolbar.SetActive(false);
		// Route bars and rank are settled before the intro sequence starts, and this also hides
		// AllClear.
		RouteCnt();
		Singleton<AdManager>.Instance.BannerHide();
		StartCoroutine("_Start");
	}

	/// <summary>
	/// Timeline: 3.5 s of black, then the door animation; 2 s later the white fade starts
	/// alongside; 4 s after that the door object is hidden and the toolbar and ending text appear.
	/// </summary>
	IEnumerator _Start() {
		Singleton<AdManager>.Instance.BannerHide();
	yield return new WaitForSeconds(3.5f);
		Singleton<AdManager>.Instance.BannerHide();
		EP.SetActive(true);
		Black.renderer.enabled = false;
		EP_Anim.Play("Door_Animation");
		
	yield return new WaitForSeconds(2.0f);
		// Started, not yielded, so the 4 s wait below runs at the same time as the fade.
		StartCoroutine(GoAlpha255(EP_White,1.0f));
		
	yield return new WaitForSeconds(4.0f);
		EP.SetActive (false);
		BottomToolbar.SetActive(true);
		Textup ();
		GimmicText("EP");
		Singleton<AdManager>.Instance.BannerHide();
	}

	public void SerifuChange () {
		AudioController.Play("tap");
		TextActction (TM.SetAction ());
		TM.TextChange (0);
	}
	
	/// <summary>
	/// Only action 1 has an effect here; every other value leaves state unchanged.
	/// </summary>
	void TextActction (int action) {
		switch (action) {
		case 0:
			break;
		case 1:
			clear_flg = true;
			break;
		case 2:
			break;
		case 3:
			break;
		case 4:
			break;
		}
	}
	
	//ギミックの挙動
	void GimmicAction (string GimmicName) {
	}
	
	//中央をタップしたときの挙動
	public void TapBtnAction () {
	}
	
	public void BackBtnAction () {
		if(clear_flg == true) {
			BottomToolbar.SetActive(false);
			Singleton<AdManager>.Instance.BannerHide();
			StartCoroutine("MoveScreen");
		}
	}
	
	//画面切り替えトリガー
	public void RedirectedOnTriggerEnter (Collider collider) {
		if (collider.gameObject.name == "") {
			return;
		}
	}
	
	public void RedirectedOnCollisionEnter (Collision collision) {
		if (collision.gameObject.name.Contains ("")) {
			return;
		}
	}
	
	/// <summary>
	/// StageFadeOut is awaited first, so the panel appears only after the fade ends. The Fade
	/// sprite is then made clear and its collider turned off, so it no longer blocks taps on the
	/// panel.
	/// </summary>
	IEnumerator MoveScreen() {
		yield return StartCoroutine(GM.StageFadeOut ());
		Fade.collider2D.enabled = false;
		Fade.color = new Color (1f, 1f, 1f, 0.00f);
		AllClear.SetActive(true);
		Singleton<AdManager>.Instance.BannerHide();
		StopCoroutine("MoveScreen");
	}
	/// <summary>
	/// Each of rank1 to rank10 is checked in order. A missing key reads as the default "fool" and
	/// counts as fool. A stored "evil" or "genius" falls through to its own branch, and any other
	/// stored value is counted nowhere. Example: seven "genius" and three missing keys give genius
	/// 7, fool 3.
	/// </summary>
	public void RouteCnt(){
		for (int i = 0; i < 10; i++) {
			if (PlayerPrefs.GetString ("rank" + (i + 1), "fool") == "fool") {
				fool ++;
				Fool_Bar [fool - 1].enabled = true;
			} else if (PlayerPrefs.GetString ("rank" + (i + 1), "evil") == "evil") {
				evil ++;
				Evil_Bar [evil - 1].enabled = true;
			} else if (PlayerPrefs.GetString ("rank" + (i + 1), "genius") == "genius") {
				genius ++;
				Genius_Bar [genius - 1].enabled = true;
			}
		}

		RouteSelect ();
		AllClear.SetActive(false);
	}
	
	/// <summary>
	/// The first list holding the exact triple sets both the sprite and the saved "AllClearRank".
	/// Example: genius 7, fool 2, evil 1 matches the first list and gives S. A triple in no list
	/// leaves both unchanged.
	/// </summary>
	public void RouteSelect(){
		// Ranks come from fixed lists of genius/fool/evil counts that add up to 10.
		if (genius == 10 && fool == 0 && evil == 0 || genius == 9 && fool == 1 && evil == 0 || genius == 9 && fool == 0 && evil == 1 ||
		           genius == 8 && fool == 2 && evil == 0 || genius == 8 && fool == 0 && evil == 2 || genius == 8 && fool == 1 && evil == 1 ||
		           genius == 7 && fool == 3 && evil == 0 || genius == 7 && fool == 0 && evil == 3 || genius == 7 && fool == 2 && evil == 1 || genius == 7 && fool == 1 && evil == 2 || genius == 6 && fool == 2 && evil == 2) {
			Ending_Rank.spriteName = "all_rank_s";
			PlayerPrefs.SetString("AllClearRank","S");
		} else if (genius == 6 && fool == 4 && evil == 0 || genius == 4 && fool == 6 && evil == 0 || genius == 5 && fool == 5 && evil == 0 || genius == 6 && fool == 3 && evil == 1 ||
		           genius == 6 && fool == 3 && evil == 1 || genius == 3 && fool == 6 && evil == 1 || genius == 5 && fool == 4 && evil == 1 || genius == 4 && fool == 5 && evil == 1 ||
		           genius == 5 && fool == 3 && evil == 2 || genius == 3 && fool == 5 && evil == 2 || genius == 3 && fool == 3 && evil == 4 || genius == 4 && fool == 4 && evil == 2) {
			Ending_Rank.spriteName = "all_rank_a";
			PlayerPrefs.SetString("AllClearRank","A");
		} else if (genius == 0 && fool == 10 && evil == 0 || genius == 1 && fool == 9 && evil == 0 || genius == 0 && fool == 9 && evil == 1 ||
		           genius == 2 && fool == 8 && evil == 0 || genius == 0 && fool == 8 && evil == 2 || genius == 1 && fool == 8 && evil == 1 ||
		           genius == 3 && fool == 7 && evil == 0 || genius == 0 && fool == 7 && evil == 3 || genius == 2 && fool == 7 && evil == 1 || genius == 1 && fool == 7 && evil == 2 || genius == 2 && fool == 6 && evil == 2) {
			Ending_Rank.spriteName = "all_rank_b";
			PlayerPrefs.SetString("AllClearRank","B");
		} else if (genius == 6 && fool == 0 && evil == 4 || genius == 4 && fool == 0 && evil == 6 || genius == 5 && fool == 0 && evil == 5 || genius == 6 && fool == 1 && evil == 3 ||
		           genius == 3 && fool == 1 && evil == 6 || genius == 5 && fool == 1 && evil == 4 || genius == 4 && fool == 1 && evil == 5 || genius == 5 && fool == 2 && evil == 3 ||
		           genius == 3 && fool == 2 && evil == 5 || genius == 4 && fool == 2 && evil == 4 || genius == 3 && fool == 4 && evil == 3) {
			Ending_Rank.spriteName = "all_rank_c";
			PlayerPrefs.SetString("AllClearRank","C");
		} else if (genius == 0 && fool == 6 && evil == 4 || genius == 0 && fool == 4 && evil == 6 || genius == 0 && fool == 5 && evil == 5 || genius == 1 && fool == 6 && evil == 3 ||
		           genius == 1 && fool == 3 && evil == 6 || genius == 1 && fool == 5 && evil == 4 || genius == 1 && fool == 4 && evil == 5 || genius == 2 && fool == 5 && evil == 3 ||
		           genius == 2 && fool == 3 && evil == 5 || genius == 2 && fool == 4 && evil == 4 || genius == 4 && fool == 3 && evil == 3) {
			Ending_Rank.spriteName = "all_rank_d";
			PlayerPrefs.SetString("AllClearRank","D");
		} else if (genius == 0 && fool == 0 && evil == 10 || genius == 1 && fool == 0 && evil == 9 || genius == 0 && fool == 1 && evil == 9 ||
		           genius == 2 && fool == 0 && evil == 8 || genius == 0 && fool == 2 && evil == 8 || genius == 1 && fool == 1 && evil == 8 ||
		           genius == 3 && fool == 0 && evil == 7 || genius == 0 && fool == 3 && evil == 7 || genius == 2 && fool == 1 && evil == 7 || genius == 1 && fool == 2 && evil == 7 || genius == 2 && fool == 2 && evil == 6) {
			Ending_Rank.spriteName = "all_rank_e";
			PlayerPrefs.SetString("AllClearRank","E");
		}
	}
	
	/// <summary>
	/// Alpha starts at sec and falls by the elapsed time. Because time is halved, a sec of 1 takes
	/// about 2 seconds.
	/// </summary>
	public IEnumerator GoAlpha0(tk2dSprite sprite, float sec) {
		float aTime = 0.0f;
		while (aTime < sec) {
			aTime += Time.deltaTime / 2f;
			sprite.color = new Color (sprite.color.r,sprite.color.g,sprite.color.b,sec - aTime);
			yield return 0;
		}
		yield return 0;
	}

	/// <summary>
	/// Alpha rises as aTime/sec from 0 toward 1, one step per frame. Halving deltaTime makes a sec
	/// of 1 last about 2 seconds.
	/// </summary>
	public IEnumerator GoAlpha255(tk2dSprite sprite, float sec) {
		float aTime = 0.0f;
		while (aTime < sec) {
			aTime += Time.deltaTime / 2f;
			sprite.color = new Color (sprite.color.r,sprite.color.g,sprite.color.b,aTime/sec);
			yield return 0;
		}
		yield return 0;
	}
	//全て演出　ここまで
	
	void GimmicText(string gimmic, int num = 0) {
		TM.SelectEvent (gimmic);
		TM.TextChange (num);
	}
	
	void StageText(string gimmic, int num = 0) {
		// When the light flag is on, the text is skipped and the light-off action runs instead.
		if (Sub.common.light_flg == false) {
			GimmicText(gimmic, num);
		} else {
			GM.LightOffAction ();
		}
	}
	
	void Textup (string gimmic= "TextUp") {
		GM.UpScreen (gimmic,"Upscreen");
	}
	
	void ScreenChange(string screen) {
		GM.UpScreenChange (GM.BackBtnStr,screen);
	}
	
	void Tk2dTrue (tk2dSprite sprite) {
		sprite.collider.enabled = true;
		sprite.renderer.enabled = true;
	}
	
	void Tk2dFalse (tk2dSprite sprite) {
		sprite.collider.enabled = false;
		sprite.renderer.enabled = false;
	}
	
	/// <summary>
	/// The back-button handler runs first, then the item is shown on the upper screen with its text
	/// line num.
	/// </summary>
	void  ItemGet(string sprite,int num = 0) {
		GM.BackBtnOnMouseDown (GM.BackBtnStr);
		GM.UpScreen (sprite,"Upscreen");
		GimmicText (sprite,num);
	}
	
	void InvokeHide(){
		UpscreenCloseBtn.SetActive(false);
		BtnTap.SetActive(false);
	}
}
