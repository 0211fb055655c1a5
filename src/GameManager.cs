/*
 * Runs one stage scene. Awake takes the stage number from the scene name and records each
 * up-screen panel's home position, and Update raycasts every click and sends the hit object's name
 * to panel opening, item pickup and the gimmick switch. RightMove and LeftMove step through stage
 * states 0 to 3, keep StagetState in step with StageStat.Stage, and swap the chosen screen into
 * the saved centre. An up-screen stays open, with the arrow buttons locked, until
 * BackBtnOnMouseDown sends it home. An empty UpScreenNameString is what lets UpScreen open another
 * panel. Dialogue comes from SerifuBase rows by index, and clearing or leaving a stage writes
 * PlayerPrefs and fades before the next scene loads.
 */
using ActTransmission;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour {
	[SerializeField]
	private GameObject Manager;
	[SerializeField]
	private BtnManager BM;//上画面情報取得
	[SerializeField]
	private ItemManager IM;//アイテム最大獲得用
	[SerializeField]
	private CharacterManager CM;//キャラクターマネージャー
	[SerializeField]
	private SubManager Sub;//シーン内ギミックス管理クラス
	[SerializeField]
	private ClearObj Clear;//クリア画面管理クラス

	/// <summary>
	/// Set only by GameOver; once true, every later back-button press also shows Sub.TimeOver_Obj.
	/// </summary>
	private bool GameOver_flg;

	#region Screen・Stage管理関係
	[SerializeField]
	private GameObject[] ScreenSet;//画面左右の移動用
	/// <summary>
	/// Local position of ScreenSet[0] taken in Awake. StageMove puts the active screen here, and
	/// UpScreen reuses its x and y as the world x and y for an opened panel.
	/// </summary>
	private Vector3 TempCenterPos;//画面センター

	/// <summary>
	/// Index (0 to 3) of the screen now at the centre, re-read from StageStat.Stage after every
	/// change so both agree.
	/// </summary>
	private int StagetState;
	/// <summary>
	/// Screen being left; StageMove sends it to the slot the incoming screen vacates.
	/// </summary>
	private int PrevStageState;
	/// <summary>
	/// In the code shown only StageWarp assigns it, always to 0, and RightMove and LeftMove do
	/// nothing unless it is 0.
	/// </summary>
	private int FloorNum;//初期値0、１階移動時1、２階移動時2、３階移動時9
	/// <summary>
	/// Stays 0 when the scene name lacks "st"; otherwise it is parsed from the name after its first
	/// two characters, e.g. "st12" gives 12.
	/// </summary>
	private int StageNum;
	#endregion

	#region UI関係
	[SerializeField]
	private GameObject[] upscreen_obj;//上画面のオブジェクト
	/// <summary>
	/// World positions taken in Awake, same index as upscreen_obj; a panel is sent back to its
	/// entry here when closed.
	/// </summary>
	private Vector3[] upscreen_pos;//上画面座標の保存用
	private int up_num;//上画面の選択ナンバー
	/// <summary>
	/// Name of the open panel. Empty means none is open, and UpScreen only acts in that case.
	/// </summary>
	private string UpScreenNameString;//上画面情報取得用
	/// <summary>
	/// LightOffAction and GameOver pass this back to BackBtnOnMouseDown to close whichever panel
	/// was opened last.
	/// </summary>
	public string BackBtnStr { get; set; }//Backボタン情報取得用
	[SerializeField]
	private GameObject NGUIRoot;
	[SerializeField]
	private Tool tool;
	/// <summary>
	/// These structs are serializable only so the Inspector can fill their grouped references.
	/// </summary>
	[Serializable]
	struct Tool {
		public GameObject TopToolBar;//画面上部のバーオブジェクト
		public UISprite MenuOpen;//メニュー画面を開くボタン
		public GameObject BottomToolBar;//画面下部のバーオブジェクト
		public GameObject BottomBtnBase;//ボタン群ベース
		public UISprite[] UiBtn;//右左移動ボタン
		public GameObject BtnTap;//動作ブロッカー
		public GameObject UpscreenCloseBtn;//下画面の前に表示される上画面を閉じるためのボタン
		public UISprite SerifuFrame;//セリフ枠
		public UILabel SerifuLabel;//セリフ文
	}

	[SerializeField]
	private Menu menu;
	[Serializable]
	struct Menu {
		public GameObject MenuObj;//メニューオブジェクトそのもの
		public UISprite MenuClose;//メニューを閉じるためのボタン
		public UILabel MenuStNum;//メニュー内ステージ名のラベル
	}

	[SerializeField]
	private Joint joint;
	[Serializable]
	struct Joint {
		public GameObject JointObj;
		public UILabel JointStNum;
	}

	[SerializeField]
	private Fade fade;

	[Serializable]
	struct Fade {
		public NGUIFade fade_sprt;//NGUIFadeクラス
		public GameObject Tk2d_Collider;//２Ｄコライダー
	}

	/// <summary>
	/// Each row carries a position, a character and Text; SerifuProcessing shows a row by its
	/// index.
	/// </summary>
	public TextList SerifuBase;
	public TextList SerifuItem;

	/// <summary>
	/// Index of the next SerifuBase row SerifuChange shows; starts at 0 and only SerifuChange
	/// advances it.
	/// </summary>
	private int SerifuCnt;
	#endregion

	//上画面表示中かどうか
	public bool up_state { get; set; }

	private void Awake() {
		// Resets the shared state to 0 before reading it, so a scene never starts from a previous
		// scene's screen index.
		StageStat.Stage.SetStageState(0);//保存用
		StagetState = StageStat.Stage.GetStageState();//現在のステージ状態を取得
		// This assumes screen 0 starts at the centre, since its position becomes the centre for
		// every later swap.
		TempCenterPos = ScreenSet[0].transform.localPosition;//画面センターを保存

		if (Application.loadedLevelName.Contains("st")) {
			// int.Parse throws a FormatException if the rest of the name is not a plain number.
			StageNum = int.Parse(Application.loadedLevelName.Substring(2));
		}

		// Taken before anything moves a panel, so each entry is that panel's home.
		upscreen_pos = new Vector3[upscreen_obj.Length];
		UpScreenNameString = string.Empty;

		for (int i = 0; i < upscreen_obj.Length; i++) {
			upscreen_pos[i] = upscreen_obj[i].transform.position;
		}

		// The fade sprite and the enabled 2D collider block input until StageFadeIn turns the
		// collider off.
		fade.fade_sprt.UIFadeOn();
		fade.Tk2d_Collider.collider.enabled = true;

		// Only the last two digits are shown, zero-padded: 7 gives "07", and 123 gives (12 % 10)
		// and 3, that is "23".
		int tenPlaceOfStageNum = (StageNum / 10) % 10;
		int onePlaceOfStageNum = (StageNum / 1) % 10;
		menu.MenuStNum.text = "" + tenPlaceOfStageNum + onePlaceOfStageNum;
		joint.JointStNum.text = "" + tenPlaceOfStageNum + onePlaceOfStageNum;
	}

	private void Start() {
		// Hides the blocker, the close button and the speech frame on a later frame rather than
		// during Start.
		Invoke("ActiveFalse", 0.001f);

		// Centres screen 0 again and enables both arrow buttons.
		StageSetUp();
		if (Application.loadedLevelName.Contains("st")) {
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
			// Started by name so it can also be stopped by name.
			StartCoroutine("StageFadeIn");
		}
	}

	private void Update() {
		// Physics.Raycast only hits 3D colliders, so clickable objects need one to be found here.
		if (Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);//マウス位置へレイの取得
			RaycastHit hit;//レイがヒットしたものの情報を取得
			if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {//動作保持時間をMathf.Infinityで設定
				#region 上画面関係
				// There is no break, so every panel with the hit name gets the same call, though
				// UpScreen ignores all but the first while one is open.
				for (int i = 0; i < upscreen_obj.Length; i++) {
					if (hit.transform.name == upscreen_obj[i].name) {
						Debug.Log(hit.transform.name);
						UpScreen(hit.transform.name, "Upscreen");
					}
				}
				#endregion

				#region Item取得
				// Names of five or more characters starting "Item" are pickups, and the rest is
				// the item id, e.g. "Item12" gives 12; a non-numeric rest makes int.Parse throw.
				if (hit.transform.name.Length >= 5) {
					if (hit.transform.name.Substring(0, 4) == "Item") {
						int ItemId = int.Parse(hit.transform.name.Substring(4));
						// The item is named after the sprite it currently shows, not after the
						// GameObject.
						string ItemName = hit.transform.GetComponent<tk2dSprite>().GetCurrentSpriteDef().name;
						IM.ItemGet(ItemId, ItemName);
						hit.transform.gameObject.Disable();
					}
				}
				#endregion

				// Every hit name, items and panels included, also goes through UpScreenGimmic;
				// names it does not list are still forwarded to Manager.
				UpScreenGimmic(hit.transform.name);
			}
		}
	}

	private void ActiveFalse() {
		tool.BtnTap.SetActive(false);
		tool.UpscreenCloseBtn.SetActive(false);
		tool.SerifuFrame.SetActive(false);//セリフ枠、イベント終了まで非表示
	}

	private void OnDestroy() {
		StopAllCoroutines();
	}

	#region ステージ画面移動用
	private void StageSetUp() {
		StageWarp("Bg01");
	}

	/// <summary>
	/// Only "Bg01" is handled: it saves the current screen, sets state 0, swaps screen 0 to the
	/// centre, enables the arrows and sets FloorNum to 0. Other names do nothing.
	/// </summary>
	public void StageWarp(string StageName) {
		switch (StageName) {
			case "Bg01":
				PrevStageState = StageStat.Stage.GetStageState();
				StageStat.Stage.SetStageState(0);
				StagetState = StageStat.Stage.GetStageState();
				StageMove(PrevStageState);
				tool.UiBtn[0].enabled = true;
				tool.UiBtn[1].enabled = true;
				FloorNum = 0;
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Waits for the fade-in to finish before the fade is turned off and the blocking collider
	/// disabled, so input returns only then.
	/// </summary>
	public IEnumerator StageFadeIn() {
		yield return StartCoroutine(fade.fade_sprt.UIFadeIn(255, 1.5f));
		fade.fade_sprt.UIFadeOff();
		fade.Tk2d_Collider.collider.enabled = false;
		StopCoroutine("StageFadeIn");
	}

	/// <summary>
	/// Turns the blocker on again before fading out over 0.5 seconds; SceneMove waits on this
	/// before loading.
	/// </summary>
	public IEnumerator StageFadeOut() {
		fade.fade_sprt.UIFadeOn();
		fade.Tk2d_Collider.collider.enabled = true;
		yield return StartCoroutine(fade.fade_sprt.UIFadeOut(0, 0.5f));
		StopCoroutine("StageFadeOut");
	}

	/// <summary>
	/// Cycles 0→1→2→3→0. From 3, for example, the state becomes 0, so ScreenSet[3] takes
	/// ScreenSet[0]'s old spot and ScreenSet[0] moves to the centre.
	/// </summary>
	public void RightMove() {
		if (FloorNum == 0) {
			PrevStageState = StageStat.Stage.GetStageState();//移動前のステージ保存
			switch (StagetState) {
				case 0:
					StageStat.Stage.SetStageState(1);
					StagetState = StageStat.Stage.GetStageState();//現在のステージ状態を取得
					break;
				case 1:
					StageStat.Stage.SetStageState(2);
					StagetState = StageStat.Stage.GetStageState();//現在のステージ状態を取得
					break;
				case 2:
					StageStat.Stage.SetStageState(3);
					StagetState = StageStat.Stage.GetStageState();//現在のステージ状態を取得
					break;
				case 3:
					StageStat.Stage.SetStageState(0);
					StagetState = StageStat.Stage.GetStageState();//現在のステージ状態を取得
					break;
				default:
					Debug.Log("Stage Load Error ----> Staget = " + StagetState);
					break;
			}
			// Read again after the switch so StagetState matches the shared store even when the
			// default branch ran.
			StagetState = StageStat.Stage.GetStageState();//現在のステージ状態を取得
			StageMove(PrevStageState);
		}
	}

	/// <summary>
	/// Reverse cycle 0→3→2→1→0, with the same swap through StageMove.
	/// </summary>
	public void LeftMove() {
		if (FloorNum == 0) {
			PrevStageState = StageStat.Stage.GetStageState();//移動前のステージ保存
			switch (StagetState) {
				case 0:
					StageStat.Stage.SetStageState(3);
					StagetState = StageStat.Stage.GetStageState();//現在のステージ状態を取得
					break;
				case 1:
					StageStat.Stage.SetStageState(0);
					StagetState = StageStat.Stage.GetStageState();//現在のステージ状態を取得
					break;
				case 2:
					StageStat.Stage.SetStageState(1);
					StagetState = StageStat.Stage.GetStageState();//現在のステージ状態を取得
					break;
				case 3:
					StageStat.Stage.SetStageState(2);
					StagetState = StageStat.Stage.GetStageState();//現在のステージ状態を取得
					break;
				default:
					Debug.Log("Stage Load Error ----> Staget = " + StagetState);
					break;
			}
			StagetState = StageStat.Stage.GetStageState();//現在のステージ状態を取得
			StageMove(PrevStageState);
		}
	}

	/// <summary>
	/// Swaps two screens rather than shifting all of them. The order matters: the incoming screen's
	/// old position must be copied before it moves to the centre.
	/// </summary>
	private void StageMove(int prevstage) {
		ScreenSet[prevstage].transform.localPosition = ScreenSet[StagetState].transform.localPosition;
		ScreenSet[StagetState].transform.localPosition = TempCenterPos;
	}
	#endregion

	#region 上画面関係
	/// <summary>
	/// Calls made while a panel is open are ignored. Otherwise it swaps the lower banner for its
	/// alternative, shows the close button, records the name in three places and locks the arrows.
	/// If no panel has the name, only this state and the buttons change.
	/// </summary>
	public void UpScreen(string UpScreenName, string Situation) {
		if (UpScreenNameString == string.Empty) {
			Singleton<AdManager>.Instance.BannerHide("下段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナーUP");
			tool.UpscreenCloseBtn.SetActive(true);//上画面を閉じるためのボタンを表示
			UpScreenNameString = UpScreenName;//Backボタン情報取得用
			BackBtnStr = UpScreenName;
			BM.upscreen_name = UpScreenName;//アイテム取得用情報取得用
			tool.UiBtn[0].enabled = false;
			tool.UiBtn[1].enabled = false;
			up_state = true;

			if (Situation == "Upscreen") {
			} else if (Situation == "TextUp") {
			} else if (Situation == "ItemUp") {
				// Only "ItemUp" also runs the gimmick for the name; "Upscreen" and "TextUp" add
				// nothing.
				UpScreenGimmic(UpScreenName);
			}

			//上画面制御
			for (int i = 0; i < upscreen_obj.Length; i++) {
				if (UpScreenName == upscreen_obj[i].name) {
					upscreen_obj[i].transform.position = new Vector3(TempCenterPos.x, TempCenterPos.y, upscreen_obj[i].transform.position.z);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Replaces one open panel with another directly: it sends back home and centres show, without
	/// touching banners, arrows or up_state.
	/// </summary>
	public void UpScreenChange(string back, string show) {
		for (int i = 0; i < upscreen_obj.Length; i++) {
			if (back == upscreen_obj[i].name) {
				upscreen_obj[i].transform.position = upscreen_pos[i];
				UpScreenNameString = string.Empty;
				break;
			}
		}

		UpScreenNameString = show;//Backボタン情報取得用
		BackBtnStr = show;
		BM.upscreen_name = show;//アイテム取得用情報取得用
		for (int i = 0; i < upscreen_obj.Length; i++) {
			if (show == upscreen_obj[i].name) {
				upscreen_obj[i].transform.position = new Vector3(TempCenterPos.x, TempCenterPos.y, upscreen_obj[i].transform.position.z);
				break;
			}
		}
	}

	/// <summary>
	/// Undoes UpScreen's banner, arrow and close-button changes and hides the character, then runs
	/// the sub-gimmick checks. UpScreenNameString is cleared only if BackBtnName matches a panel;
	/// otherwise it keeps its value and UpScreen stays blocked.
	/// </summary>
	public void BackBtnOnMouseDown(string BackBtnName) {
		Singleton<AdManager>.Instance.BannerHide("下段バナーUP");
		Singleton<AdManager>.Instance.BannerShow("下段バナー");
		tool.UiBtn[0].enabled = true;
		tool.UiBtn[1].enabled = true;
		tool.UpscreenCloseBtn.SetActive(false);
		CM.CharaOff();
		up_state = false;

		//タイムオーバー
		if (GameOver_flg) {
			Sub.TimeOver_Obj.SetActive(true);
		}

		#region サブギミックス
		#region Bg02TV
		if (Sub.common.bg02_rack_flg) {
			Sub.TVRack();
		}
		#endregion

		#region Bg03ロッカー
		// Both flags are cleared before the nested calls, so those calls skip this block and the
		// recursion stays one level deep. It closes both compartments, reopens the parent locker
		// panel and shows row 9, or row 30 in stage 10.
		if (Sub.common.bg03_locker01_flg || Sub.common.bg03_locker02_flg) {
			Sub.common.bg03_locker01_flg = false;
			Sub.common.bg03_locker02_flg = false;
			BackBtnOnMouseDown("Bg03_Locker_01");
			BackBtnOnMouseDown("Bg03_Locker_02");
			UpScreen("Bg03_Locker", "Upscreen");
			SerifuProcessing(9, SerifuBase);
			if (StageNum == 10) {
				SerifuProcessing(30, SerifuBase);
			}
		}
		#endregion

		#region 暗転関係
		// When light_flg is set, the up-screen filter's renderer and collider are turned off on
		// every close.
		if (Sub.common.light_flg) {
			Sub.common.UpScreen_Filter.renderer.enabled = false;
			Sub.common.UpScreen_Filter.collider.enabled = false;
		}
		#endregion
		#endregion

		for (int i = 0; i < upscreen_obj.Length; i++) {
			if (BackBtnName == upscreen_obj[i].name) {
				upscreen_obj[i].transform.position = upscreen_pos[i];
				UpScreenNameString = string.Empty;
				break;
			}
		}
	}
	#endregion

	#region メニュー関係
	/// <summary>
	/// Pauses the timer, hides both toolbars and enables the fade collider so clicks cannot reach
	/// the stage behind the menu; MenuOff undoes each step.
	/// </summary>
	public void MenuOn() {
		if (Singleton<AdManager>.Instance != null) {
			Singleton<AdManager>.Instance.BannerHide("下段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナーUP");
			if (AdManager.IsAd) {
				Singleton<AdManager>.Instance.RectangleShow(string.Empty);
			}
		}
		Sub.TimerPause();
		tool.TopToolBar.SetActive(false);
		tool.BottomToolBar.SetActive(false);
		fade.Tk2d_Collider.collider.enabled = true;
		menu.MenuObj.SetActive(true);
	}

	public void MenuOff() {
		if (Singleton<AdManager>.Instance != null) {
			Singleton<AdManager>.Instance.BannerHide("下段バナーUP");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
			if (AdManager.IsAd) {
				Singleton<AdManager>.Instance.RectangleHide(string.Empty);
			}
		}
		Sub.TimerStart();
		menu.MenuObj.SetActive(false);
		fade.Tk2d_Collider.collider.enabled = false;
		tool.TopToolBar.SetActive(true);
		tool.BottomToolBar.SetActive(true);
	}

	/// <summary>
	/// While the hint is open the rectangle ad is hidden, and HintOff shows it again for the menu
	/// underneath.
	/// </summary>
	public void HintOn() {
		if (AdManager.IsAd) {
			Singleton<AdManager>.Instance.RectangleHide(string.Empty);
		}
	}
	public void HintOff() {
		if (AdManager.IsAd) {
			Singleton<AdManager>.Instance.RectangleShow(string.Empty);
		}
	}
	#endregion

	#region メニューセレクト関係
	/// <summary>
	/// A coroutine, so callers must start it with StartCoroutine. Scene names are zero-padded to
	/// two digits: retry on 7 loads "St07", and next from 9 loads "St10". "StageSelect" does
	/// nothing.
	/// </summary>
	public IEnumerator SceneMove(string where) {
		switch (where) {
			case "retry":
				yield return StartCoroutine("StageFadeOut");
				// Retry also stores a timer value of 300 before the scene loads.
				PlayerPrefs.SetFloat("timer", 300.0f);

				if (StageNum < 10) {
					Application.LoadLevel("St0" + StageNum.ToString());
				} else if (StageNum >= 10) {
					Application.LoadLevel("St" + StageNum.ToString());
				}
				break;
			case "StageSelect":
				break;
			case "next":
				yield return StartCoroutine("StageFadeOut");

				if (StageNum < 9) {
					Application.LoadLevel("St0" + (StageNum + 1).ToString());
				} else if (StageNum >= 9) {
					Application.LoadLevel("St" + (StageNum + 1).ToString());
				}
				break;
			case "title":
				yield return StartCoroutine("StageFadeOut");
				Application.LoadLevel("Title");
				break;
			case "ending":
				yield return StartCoroutine("StageFadeOut");
				Application.LoadLevel("Ending");
				break;
		}
	}
	#endregion

	#region ステージクリア判定＆セーブ、ランキングタイム・手数送信
	/// <summary>
	/// ServerSend is started but not waited on, so the save and the clear screen run while the send
	/// is still in progress.
	/// </summary>
	public void StageClear() {
		PlayerPrefs.SetString("rank" + StageNum, Sub.route);
		PlayerPrefs.SetInt("save", StageNum);
		
		StartCoroutine("ServerSend");
		StageSave();
		Clear.OnMouseDown();
	}

	private IEnumerator ServerSend() {
		// Sends one record keyed "clearstage" with the stage number.
		var clearstage = new PostData("clearstage", StageNum);
		yield return StartCoroutine(DataTransmission.LogToServer(false, new PostData[] { clearstage }));
	}

	void StageSave() {
		PlayerPrefs.SetInt("StageNo", StageNum);
		PlayerPrefs.SetInt("StageNo" + StageNum, StageNum);

		// MyScore keeps the highest stage cleared: with 5 stored, clearing 3 leaves 5 and clearing
		// 8 stores 8.
		if (!PlayerPrefs.HasKey("MyScore")) {
			PlayerPrefs.SetInt("MyScore", StageNum);
		} else if (StageNum > PlayerPrefs.GetInt("MyScore")) {
			PlayerPrefs.SetInt("MyScore", StageNum);
		}

		PlayerPrefs.SetString("ClearStage" + StageNum, "Clear");
	}
	#endregion

	#region 上画面ギミックス
	/// <summary>
	/// Every path that breaks reaches the SendMessage at the end, so Manager gets GimmicAction for
	/// each name, unknown ones included. The lit curtain cases send it themselves and return, so it
	/// is still sent once.
	/// </summary>
	private void UpScreenGimmic(string Name) {
		switch (Name) {
			#region 共通ギミックス
			case "Bg01_Switch":
				AudioController.Play("pachi");
				Sub.LightSwitch();
				break;
			case "Up_Bg03_Light":
				AudioController.Play("pachi");
				Sub.Locker_Light();
				break;
			case "Up_Bg04_Switch_01":
				AudioController.Play("pachi");
				Sub.Mirror_Light(0);
				break;
			case "Up_Bg04_Switch_02":
				AudioController.Play("pachi");
				Sub.Mirror_Light(1);
				break;
			case "Up_Bg04_Switch_03":
				AudioController.Play("pachi");
				Sub.Mirror_Light(2);
				break;

			// In stage 10 the second SerifuProcessing call replaces the first row's text and
			// character, so only the stage-10 row shows.
			case "Bg01_Door01":
				UpScreen("TextUp", "TextUp");
				SerifuProcessing(0, SerifuBase);
				if (StageNum == 10) {
					SerifuProcessing(20, SerifuBase);
				}
				// When the room is dark, LightOffAction closes the panel and shows row 14 in place
				// of the object's own line.
				LightOffAction();
				break;
			case "Bg01_Door02":
				UpScreen("TextUp", "TextUp");
				SerifuProcessing(0, SerifuBase);
				if (StageNum == 10) {
					SerifuProcessing(20, SerifuBase);
				}
				LightOffAction();
				break;
			case "Bg01_Phone":
				if (!Sub.common.light_flg) {
					AudioController.Play("pu-pu-pu-");
					Bg01_Phone();
				} else {
					LightOffAction();
				}
				break;
			case "Bg01_Umbrella":
				UpScreen("TextUp", "TextUp");
				SerifuProcessing(2, SerifuBase);
				LightOffAction();
				break;
			case "Bg01_DustBox":
				AudioController.Play("pako");
				SerifuProcessing(3, SerifuBase);
				if (StageNum == 10) {
					SerifuProcessing(22, SerifuBase);
				}
				LightOffAction();
				break;
			case "Bg01_Chair":
				UpScreen("TextUp", "TextUp");
				SerifuProcessing(4, SerifuBase);
				if (StageNum == 10) {
					SerifuProcessing(23, SerifuBase);
				}
				LightOffAction();
				break;
			case "Bg02_Drink":
				SerifuProcessing(5, SerifuBase);
				if (StageNum == 10) {
					SerifuProcessing(25, SerifuBase);
				}
				LightOffAction();
				break;
			case "Bg02_Snack":
				SerifuProcessing(6, SerifuBase);
				if (StageNum == 10) {
					SerifuProcessing(24, SerifuBase);
				}
				LightOffAction();
				break;
			case "Bg02_Clock":
				SerifuProcessing(7, SerifuBase);
				if (StageNum == 10) {
					SerifuProcessing(26, SerifuBase);
				}
				LightOffAction();
				break;
			case "Bg02_TV":
				UpScreen("TextUp", "TextUp");
				SerifuProcessing(8, SerifuBase);
				if (StageNum == 10) {
					SerifuProcessing(27, SerifuBase);
				}
				LightOffAction();
				break;
			case "Bg02_Rack":
				AudioController.Play("pako");
				SerifuProcessing(9, SerifuBase);
				if (StageNum == 10) {
					SerifuProcessing(30, SerifuBase);
				}
				LightOffAction();
				break;
			case "Up_Bg02_Rack":
				Sub.TVRack();
				SerifuProcessing(10, SerifuBase);
				if (StageNum == 10) {
					SerifuProcessing(31, SerifuBase);
				}
				LightOffAction();
				break;
			case "Bg03_Locker":
				SerifuProcessing(9, SerifuBase);
				if (StageNum == 10) {
					SerifuProcessing(30, SerifuBase);
				}
				LightOffAction();
				break;
			// The parent locker panel must close first because UpScreen does nothing while a panel
			// is open. The flag makes the next back press return to the parent locker.
			case "Bg03_Locker_01":
				AudioController.Play("gacha");
				BackBtnOnMouseDown("Bg03_Locker");
				UpScreen("Bg03_Locker_01", "Upscreen");
				Sub.common.bg03_locker01_flg = true;
				SerifuProcessing(10, SerifuBase);
				if (StageNum == 10) {
					SerifuProcessing(31, SerifuBase);
				}
				LightOffAction();
				break;
			case "Bg03_Locker_02":
				AudioController.Play("gacha");
				BackBtnOnMouseDown("Bg03_Locker");
				UpScreen("Bg03_Locker_02", "Upscreen");
				Sub.common.bg03_locker01_flg = true;
				SerifuProcessing(10, SerifuBase);
				if (StageNum == 10) {
					SerifuProcessing(31, SerifuBase);
				}
				LightOffAction();
				break;
			case "Bg03_Locker_03":
				AudioController.Play("gacha");
				BackBtnOnMouseDown("Bg03_Locker");
				UpScreen("Bg03_Locker_03", "Upscreen");
				Sub.common.bg03_locker01_flg = true;
				SerifuProcessing(10, SerifuBase);
				if (StageNum == 10) {
					SerifuProcessing(31, SerifuBase);
				}
				LightOffAction();
				break;
			case "Bg03_Locker_04":
				AudioController.Play("gacha");
				BackBtnOnMouseDown("Bg03_Locker");
				UpScreen("Bg03_Locker_04", "Upscreen");
				Sub.common.bg03_locker01_flg = true;
				SerifuProcessing(10, SerifuBase);
				if (StageNum == 10) {
					SerifuProcessing(31, SerifuBase);
				}
				LightOffAction();
				break;
			case "Bg03_Locker_05":
				AudioController.Play("gacha");
				BackBtnOnMouseDown("Bg03_Locker");
				UpScreen("Bg03_Locker_05", "Upscreen");
				Sub.common.bg03_locker02_flg = true;
				SerifuProcessing(10, SerifuBase);
				if (StageNum == 10) {
					SerifuProcessing(31, SerifuBase);
				}
				LightOffAction();
				break;
			case "Bg03_Locker_06":
				AudioController.Play("gacha");
				BackBtnOnMouseDown("Bg03_Locker");
				UpScreen("Bg03_Locker_06", "Upscreen");
				Sub.common.bg03_locker02_flg = true;
				SerifuProcessing(10, SerifuBase);
				if (StageNum == 10) {
					SerifuProcessing(31, SerifuBase);
				}
				LightOffAction();
				break;
			// The sound plays before the light check, so it plays in both branches.
			case "Bg03_Curtain_Left_Open":
			AudioController.Play("sya");
				if (!Sub.common.light_flg || Sub.common.bg03_Light_flg) {
					Sub.Curtain_Left();
					Manager.SendMessage("GimmicAction", Name);
					return;
				} else {
					LightOffAction();
				}
				break;
			case "Bg03_Curtain_Left_Close":
			AudioController.Play("sya");
				if (!Sub.common.light_flg || Sub.common.bg03_Light_flg) {
					Sub.Curtain_Left();
					Manager.SendMessage("GimmicAction", Name);
					return;
				} else {
					LightOffAction();
				}
				break;
			case "Bg03_Curtain_Right_Open":
			AudioController.Play("sya");
				if (!Sub.common.light_flg || Sub.common.bg03_Light_flg) {
					Sub.Curtain_Right();
					Manager.SendMessage("GimmicAction", Name);
					return;
				} else {
					LightOffAction();
				}
				break;
			case "Bg03_Curtain_Right_Close":
			AudioController.Play("sya");
				if (!Sub.common.light_flg || Sub.common.bg03_Light_flg) {
					Sub.Curtain_Right();
					Manager.SendMessage("GimmicAction", Name);
					return;
				} else {
					LightOffAction();
				}
				break;
			// Here LightOffAction depends on this room's own light flag rather than light_flg.
			case "Bg03_Mirror":
				SerifuProcessing(11, SerifuBase);
				if (!Sub.common.bg03_Light_flg) {
					LightOffAction();
				}
				break;
			case "Bg03_Hunger":
				UpScreen("TextUp", "TextUp");
				SerifuProcessing(12, SerifuBase);
				if (StageNum == 10) {
					SerifuProcessing(28, SerifuBase);
				}
				LightOffAction();
				break;
			case "Bg04_Mirror_01":
				SerifuProcessing(15, SerifuBase);
				// Each mirror has its own flag, with indexes 0 to 2 matching the three
				// Mirror_Light switches.
				if (!Sub.common.bg04_Light_flg[0]) {
					LightOffAction();
				}
				break;
			case "Bg04_Mirror_02":
				SerifuProcessing(15, SerifuBase);
				if (!Sub.common.bg04_Light_flg[1]) {
					LightOffAction();
				}
				break;
			case "Bg04_Mirror_03":
				SerifuProcessing(15, SerifuBase);
				if (!Sub.common.bg04_Light_flg[2]) {
					LightOffAction();
				}
				break;
			case "Bg04_Chair":
				UpScreen("TextUp", "TextUp");
				SerifuProcessing(4, SerifuBase);
				if (StageNum == 10) {
					SerifuProcessing(23, SerifuBase);
				}
				LightOffAction();
				break;
			case "Bg04_Wash":
				SerifuProcessing(9, SerifuBase);
				if (StageNum == 10) {
					SerifuProcessing(30, SerifuBase);
				}
				LightOffAction();
				break;
			case "Bg04_Faucet":
				SerifuProcessing(13, SerifuBase);
				if (StageNum == 10) {
					SerifuProcessing(29, SerifuBase);
				}
				LightOffAction();
				break;
			#endregion
			#region デフォルト
			default:
				break;
				#endregion
		}
		Manager.SendMessage("GimmicAction", Name);
	}

	/// <summary>
	/// When light_flg is set, closes the current panel, opens the text panel with the close button
	/// shown and the blocker hidden, and shows row 14.
	/// </summary>
	public void LightOffAction() {
		if (Sub.common.light_flg) {
			BackBtnOnMouseDown(BackBtnStr);
			UpScreen("TextUp", "TextUp");
			tool.UpscreenCloseBtn.SetActive(true);//上画面を閉じるためのボタンを表示
			tool.BtnTap.SetActive(false);
			SerifuProcessing(14, SerifuBase);
		}
	}
	#endregion

	#region エラー修正なしと言われた時の処理
	/// <summary>
	/// Shows row 1, or row 21 in stage 10.
	/// </summary>
	private void Bg01_Phone() {
		SerifuProcessing(1, SerifuBase);
		if (StageNum == 10) {
			SerifuProcessing(21, SerifuBase);
		}
		StopCoroutine("Bg01_Phone");
	}
	#endregion

	#region セリフ制御
	/// <summary>
	/// Shows row SerifuCnt, then advances. If the next row's character is "End", it also hides the
	/// blocker and shows the close button, e.g. with SerifuCnt 3 and row 4 "End" it shows row 3 and
	/// stops at 4. The row after the current one must exist.
	/// </summary>
	public void SerifuChange() {
		if (SerifuBase.data[SerifuCnt + 1].character.ToString() == "End") {
			SerifuProcessing(SerifuCnt, SerifuBase);
			tool.BtnTap.SetActive(false);
			tool.UpscreenCloseBtn.SetActive(true);
		} else {
			SerifuProcessing(SerifuCnt, SerifuBase);
		}
		SerifuCnt++;
	}

	/// <summary>
	/// The position picks label anchors: Left is 152/0, Right is 11/-141 and Center is 76/-76 with
	/// a Top pivot. Any other value keeps the previous anchors. The character image and the text
	/// change in every case.
	/// </summary>
	void SerifuProcessing(int num, TextList text) {
		string setPos = text.data[num].position.ToString();
		string speaker = text.data[num].character.ToString();
		if (setPos == "Left") {
			tool.SerifuLabel.leftAnchor.absolute = 152;
			tool.SerifuLabel.rightAnchor.absolute = 0;
			tool.SerifuLabel.ResetAndUpdateAnchors();
			tool.SerifuLabel.pivot = UIWidget.Pivot.TopLeft;
		} else if (setPos == "Right") {
			tool.SerifuLabel.leftAnchor.absolute = 11;
			tool.SerifuLabel.rightAnchor.absolute = -141;
			tool.SerifuLabel.ResetAndUpdateAnchors();
			tool.SerifuLabel.pivot = UIWidget.Pivot.TopLeft;
		} else if (setPos == "Center") {
			tool.SerifuLabel.leftAnchor.absolute = 76;
			tool.SerifuLabel.rightAnchor.absolute = -76;
			tool.SerifuLabel.ResetAndUpdateAnchors();
			tool.SerifuLabel.pivot = UIWidget.Pivot.Top;
		}
		CM.CharaOn(speaker, setPos);//キャラクター画像の表示
		tool.SerifuLabel.text = text.data[num].Text;
	}
	#endregion

	#region Pause動作時
	void OnApplicationPause(bool Pause) {
		// Only on resume, with ads on, in a scene whose name contains "st". Either of the two
		// interstitial modes shows the ad; any other stored mode shows nothing.
		if (AdManager.IsAd && Pause == false) {
			if (Application.loadedLevelName.Contains("st")) {
				if (PlayerPrefs.GetString("interstitialmode") == "nend") {
					Singleton<AdManager>.Instance.InterstitialShow();
				} else if (PlayerPrefs.GetString("interstitialmode") == "goodad") {
					Singleton<AdManager>.Instance.InterstitialShow();
				}
			}
		}
	}
	#endregion

	/// <summary>
	/// Closes the current panel and shows row 32 in the text panel. The flag makes every later back
	/// press show the time-over object.
	/// </summary>
	public void GameOver() {
		BackBtnOnMouseDown(BackBtnStr);
		UpScreen("TextUp", "Upscreen");
		SerifuProcessing(32, SerifuBase);
		GameOver_flg = true;
	}
}
