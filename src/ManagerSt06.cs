/*
 * Runs one escape-room stage. A short intro hides the UI buttons, starts the timer and opens a
 * text screen. After that, taps on named scene objects go through a string switch to small
 * handlers that toggle sprite renderers and colliders, hand out items through the item manager and
 * queue text events. Advancing the text feeds back in: the text manager returns an action number,
 * and TextActction maps it to stage steps such as showing the yes/no choice, granting items or
 * unlocking lockers. A six-digit keypad sets the fool or genius route in Sub.route, and answering
 * yes sets the evil route; GimmicKey later reads that route. Progress is kept as flags in the
 * serialized structs, and BackBtnAction reads them to restore the scene when a close-up screen is
 * left.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

public class ManagerSt06 : MonoBehaviour {
    //必要マネージャー参照-----------------------------------------------------
    public GameManager GM;
    public CharacterManager CM;
    public ItemManager IM;
    public BtnManager BM;
    public TextManager TM;
    public SubManager Sub;

    /// <summary>
    /// The flags in these structs are auto-properties, which Unity does not serialize, so every
    /// flag starts false each time the scene loads.
    /// </summary>
    [SerializeField]private DoorData door;
    [SerializeField]private CommonData com;
    [SerializeField]private InputPass input;
    [SerializeField]private Select select;
    [SerializeField]private FoolData fool;
    [SerializeField]private EvilData evil;
    [SerializeField]private GeniusData genius;
    [SerializeField]private PassLock pass;

    //UIオブジェクト----------------------------------------------------
    public GameObject BtnTap, UpscreenCloseBtn;
    bool clear_flg = false;
    public GameObject[] uibtn = new GameObject[2];
    public GameObject BottomToolbar;
    /// <summary>
    /// Set by text action 200. BackBtnAction consumes it once: it starts the music, re-enables the
    /// menu collider and shows both uibtn again.
    /// </summary>
    bool start_timer = false;
    public UISprite BtnMenu;

    /// <summary>
    /// TimerInit and the first LightSwitch run at once, while _Start waits before starting the
    /// timer and calling LightSwitch a second time. The coroutine is started by its name string, so
    /// renaming _Start breaks this call.
    /// </summary>
    void Start() {
        Sub.TimerInit();
        Sub.LightSwitch();
        StartCoroutine("_Start");
    }

    IEnumerator _Start() {
        // Both buttons stay hidden through the 3.5 second intro. They only come back through
        // BackBtnAction after text action 200 has set start_timer.
        uibtn[0].SetActive(false);
        uibtn[1].SetActive(false);
        yield return new WaitForSeconds(3.5f);
        Sub.TimerStart();
        door.Bg01_DoorOpen.renderer.enabled = false;
        Sub.LightSwitch();
        Textup();
        GimmicText("Intro");
    }

    public void SerifuChange() {
        AudioController.Play("pi");
        // The action number is read and applied before TM.TextChange moves the text on, so the
        // stage change happens before the next line is shown.
        TextActction(TM.SetAction());
        TM.TextChange();
    }

    //テキストチェンジでの動作
    void TextActction(int num) {
        // Cases 1, 4, 7 and 100, and any unknown number, do nothing.
        switch (num) {
            case 1:
                break;
            case 2:
                FoolSub();
                break;
            case 3:
                FoolSubSub();
                break;
            case 4:
                break;
            case 5:
                // Clearing input_up first means leaving the yes/no choice does not send the player
                // back to the locker close-up in BackBtnAction.
                com.input_up = false;
                ShowSelect();
                break;
            case 6:
                PageNext();
                break;
            case 7:
                break;
            case 8:
                GeniusSub();
                break;
            case 9:
                fool.st06_filter.renderer.enabled = true;
                break;
            case 50:
                AudioController.Play("item_get");
                IM.ItemGet(1, "item_st06_met01");
                IM.ItemGet(2, "item_st06_batch_01");
                // Once item01_02get is true, GimmicHint01 and BackBtnAction stop showing or hiding
                // the costume sprite.
                com.item01_02get = true;
                Tk2dFalse(com.st06_Costume);
                break;
            case 51:
                AudioController.Play("item_get");
                IM.ItemGet(4, "item_st06_remover");
                IM.ItemGet(5, "item_st06_cotton");
                Tk2dFalse(genius.st06_cotton_rev);
                genius.st06_cotton_rev_dummy.renderer.enabled = false;
                break;
            case 52:
                AudioController.Play("item_get");
                fool.st06_filter.renderer.enabled = false;
                // key_get stops the Bg03_Locker_03 tap from showing the locked text again. Item 3
                // granted here is the one GimmicDoor requires.
                com.key_get = true;
                IM.ItemGet(3, "item_st01_key");
                Tk2dFalse(com.St06_Key);
                Tk2dFalse(com.St06_Key2);
                break;
            case 100:
                break;
            case 200:
                start_timer = true;
                break;
            default:
                break;
        }
    }

    //ギミック
    void GimmicAction(string GimmicName) {
        // Exact object names are handled first. Names the switch does not list, such as the keypad
        // keys, fall through to the checks below, which run after the switch on every tap.
        switch (GimmicName) {
            //ドアギミック
            case "Bg01_Door02":
                GimmicDoor();
                break;
            //ドアオープン
            //ドアオープン動作。リステア
            case "Bg01_DoorOpen":
                AudioController.Stop("main");
                Sub.GoResult();
                break;
            //-----------------------------------------
            case "Btn_Yes":
                GimmicAnswer("yes");
                break;
            case "Btn_No":
                GimmicAnswer("no");
                break;
            //-----------------------------------------
            //ロッカー
            case "Bg03_Locker":
                StageText("GimmicLocker");
                break;
            //ミラー
            case "Bg04_Mirror_02":
                StageText("GimmicMirror2");
                break;
            //ラック
            case "Bg02_Rack":
                GimmicText("GimmicRack");
                break;
            //アップラック
            case "Up_Bg02_Rack":
                GimmicHint01();
                break;
            case "St06_Costume":
                genius.costume_flg = true;
                ItemGet("item_st06_met01");
                break;
            //ロック
            case "St06_Lock":
                GimmicText("GimmicLocker_01");
                break;
            case "St06_Input":
                GimmicInput();
                break;
            case "St06_Cotton_Rev":
                GimmicCotton_Rev();
                break;
            case "St06_Magazine":
                GimmicMagazine();
                break;
            case "Up_St06_Cotton":
                GimmicCotton();
                break;
            case "Up_St06_Met01":
                GimmicCottonMet();
                break;
            case "Up_St06_Batch01":
                GimmicCottonBatch();
                break;
            case "Bg03_Locker_04":
                GimmicLocker_Fool();
                break;
            case "St06_Key":
                GimmicKey();
                break;
            case "Bg03_Locker_03":
                if (!com.key_get) {
                    GimmicText("GimmicLocker_02");
                }
                break;
            case "Up_St06_Magazine":
                GimmicUpMagazine();
                break;
        }

        // Key names carry their digit after the prefix. For example, "input_05" becomes "5" and is
        // parsed to 5 for pass.Input. If parsing fails, TryParse leaves num at 0.
        if (GimmicName.Contains("input_0")) {
            // While Item1 is held, every keypad press, including enter and delete, only shows
            // variant 2 of the input text.
            if (IM.item_state.Contains("Item1")) {
                GimmicText("GimmicInput", 2);
            }else {
                AudioController.Play("tenkey");
                int num;
                int.TryParse(GimmicName.Replace("input_0", string.Empty), out num);
                pass.Input(num);
            }
        }else if (GimmicName == "InputEnter") {
            if (IM.item_state.Contains("Item1")) {
                GimmicText("GimmicInput", 2);
            }else {
                AudioController.Play("tenkey");
                TenkeyCheck();
            }
        }else if (GimmicName == "InputDelete") {
            if (IM.item_state.Contains("Item1")) {
                GimmicText("GimmicInput", 2);
            }else {
                AudioController.Play("tenkey");
                pass.Reset();
            }
        }
    }



    //矢印のタップ判定 前へ進む
    public void TapBtnAction() {
        
    }

    //バックボタン
    public void BackBtnAction() {
        // Each block checks its own flag, so several can run in one back press.
        if (start_timer) {
            AudioController.PlayMusic("main");
            BtnMenu.collider2D.enabled = true;
            uibtn[0].SetActive(true);
            uibtn[1].SetActive(true);
            start_timer = false;
        }

        // Leaving the keypad screen goes back to the locker close-up with the locker text, unless
        // light_flg swaps that text for the light action.
        if (com.input_up) {
            GM.BackBtnOnMouseDown(GM.BackBtnStr);
            GM.UpScreen("Bg03_Locker", "Upscreen");
            StageText("GimmicLocker");
            com.input_up = false;
        }

        if (com.hint01_tgl) {
            com.st06_hint01.renderer.enabled = true;
            com.hint01_tgl = false;
        }

        if (!com.item01_02get) {
            com.st06_Costume.renderer.enabled = false;
            com.st06_Costume.collider.enabled = false;
        }

        if (genius.magazine_page) {
            genius.up_st06_magazine.SetSprite("st06_up_magazine01");
            genius.up_st06_magazine.collider.enabled = true;
            genius.magazine_page = false;
        }

        // Leaving the magazine close-up reopens the mirror close-up and starts the magazine text
        // at index 11.
        if (com.magazine_up) {
            GM.BackBtnOnMouseDown(GM.BackBtnStr);
            GM.UpScreen("Bg04_Mirror_01", "Upscreen");
            TM.SelectEvent("GimmicUpMagazine");
            TM.TextChange(11);
            com.magazine_up = false;
        }

        // After the first fool-locker visit has set locker_once, every back press hides the filter
        // that GimmicLocker_Fool shows.
        if (fool.locker_once) {
            fool.st06_filter.renderer.enabled = false;
        }
    }


    public void RedirectedOnTriggerEnter(Collider collider) {
        if (collider.gameObject.name == string.Empty) {
        
        }
    }

    public void RedirectedOnCollisionEnter(Collision collision) {
        if (collision.gameObject.name.Contains(string.Empty)) {

        }
    }


    /// <summary>
    /// aTime grows by half of each frame's time, so the fade lasts about twice sec. With sec = 1 it
    /// runs about 2 seconds while alpha falls from about 1 toward 0.
    /// </summary>
    public IEnumerator GoAlpha0(tk2dSprite sprite, float sec) {
        float aTime = 0f;
        while (aTime < sec) {
            aTime += Time.deltaTime / 2f;
            sprite.color = new Color(
                sprite.color.r,
                sprite.color.g,
                sprite.color.b,
                sec - aTime);
            yield return 0;
        }
        yield return 0;
    }

    /// <summary>
    /// Alpha is aTime / sec, so it rises from 0 to 1 over about twice sec. For example, sec = 1.5
    /// takes about 3 seconds.
    /// </summary>
    public IEnumerator GoAlpha255(tk2dSprite sprite, float sec) {
        float aTime = 0f;
        while (aTime < sec) {
            aTime += Time.deltaTime / 2f;
            sprite.color = new Color(
                sprite.color.r,
                sprite.color.g,
                sprite.color.b,
                aTime / sec);
            yield return 0;
        }
        yield return 0;
    }

    //テキスト★
    void GimmicText(string gimmic, int num = 0) {      
        TM.SelectEvent(gimmic);
        TM.TextChange(num);
    }

    void StageText(string gimmic, int num = 0) {
        // While light_flg is set, the light-off action runs in place of the text.
        if (!Sub.common.light_flg) {
            GimmicText(gimmic, num);
        }else {
            GM.LightOffAction();
        }
    }

    //デフォルトアップ画面★
    void Textup(string gimmic = "TextUp") { //デフォルトはTextUp
        GM.UpScreen(gimmic, "Upscreen");
    }

    //アップ画面変更★
    void ScreenChange(string screen) {
        GM.UpScreenChange(GM.BackBtnStr, screen);
    }

	/// <summary>
	/// The renderer and collider are switched together so that a hidden sprite can never catch a
	/// tap.
	/// </summary>
	void Tk2dTrue(tk2dSprite sprite){
		sprite.collider.enabled = true;
		sprite.renderer.enabled = true;
	}

    void Tk2dFalse(tk2dSprite sprite) {
        sprite.collider.enabled = false;
        sprite.renderer.enabled = false;
    }

    //アイテム獲得★
    void ItemGet(string sprite, int num = 0) {
        GM.BackBtnOnMouseDown(GM.BackBtnStr);
        GM.UpScreen(sprite, "Upscreen");
        GimmicText(sprite, num);
    }

    void GimmicDoor() {
        // A light_flg check comes first. Without Item3, which is the key granted by text action
        // 52, the tap does nothing.
        if (Sub.common.light_flg) {
            GM.LightOffAction();
        }else if (IM.item_state.Contains("Item3")) {
            AudioController.Play("kacha");
            IM.UseItemViewDisable(3);
            TM.SelectEvent("GimmicDoor");
            TM.TextChange();
            DoorOpen();
        }
    }

    void DoorOpen() {
        AudioController.Play("gacha");
        // Disabling the closed door's collider leaves only the open door tappable, and tapping it
        // stops the music and goes to the result.
        door.Bg01_Door02.collider.enabled = false;
        door.Bg01_DoorOpen.renderer.enabled = true;
        door.Bg01_DoorOpen.collider.enabled = true;
    }

    void GimmicHint01() {
        // Each tap toggles the hint sprite. The costume appears and becomes tappable only while
        // hint01_tgl is on and the items have not been taken.
        if (!com.hint01_tgl) {
            com.st06_hint01.renderer.enabled = false;
            com.hint01_tgl = true;
            if (!com.item01_02get) {
                com.st06_Costume.renderer.enabled = true;
                com.st06_Costume.collider.enabled = true;
                GimmicText("GimmicHint01");
            }
        }else {
            com.st06_hint01.renderer.enabled = true;
            com.hint01_tgl = false;
            if (!com.item01_02get) {
                com.st06_Costume.renderer.enabled = false;
                com.st06_Costume.collider.enabled = false;
            }
        }
    }

    void GimmicCottonMet() {
        // Requires Item5, the cotton from text action 51, and cotton_flg, which GimmicCotton sets.
        // Item view 1 is replaced by item 6.
        if (IM.item_state.Contains("Item5") && genius.cotton_flg) {
            IM.UseItemViewDisable(1);
            AudioController.Play("item_get");
            IM.ItemGet(6, "item_st06_met02");
            ScreenChange("item_st06_met02"); 
            GimmicText("GimmicCottonMet");
        }
    }

    void GimmicCottonBatch() {
        // Same conditions as GimmicCottonMet, but item view 2 is replaced by item 7.
        if (IM.item_state.Contains("Item5") && genius.cotton_flg) {
            IM.UseItemViewDisable(2);
            AudioController.Play("item_get");
            IM.ItemGet(7, "item_st06_batch_02");
            ScreenChange("item_st06_batch_02");
            GimmicText("GimmicCottonBatch");
        }
    }

    void GimmicInput() {
        // With Item1 held, the keypad screen opens with only variant 2 of the text. Otherwise
        // locker_flg is set for GimmicCotton_Rev and input_up is set so that back returns to the
        // locker.
        if (IM.item_state.Contains("Item1")) {
            GM.BackBtnOnMouseDown("Bg03_Locker");
            Textup("St06_Input");
            Sub.common.bg03_locker01_flg = false;
            GimmicText("GimmicInput", 2);
        }else {
            genius.locker_flg = true;
            com.input_up = true;
            GM.BackBtnOnMouseDown("Bg03_Locker");
            Textup("St06_Input");
            GimmicText("GimmicInput");
        }
    }

    void GimmicCotton_Rev() {
        // All three flags are required: magazine_flg from GimmicUpMagazine, locker_flg from
        // GimmicInput without Item1, and costume_flg from tapping St06_Costume.
        if (genius.magazine_flg && genius.locker_flg && genius.costume_flg) {
            AudioController.Play("hirameki");
            ItemGet("item_st06_remover");
        }else {
            GimmicText("GimmicCotton_Rev");
        }
    }

    void GimmicMagazine() {
        // magazine_up tells BackBtnAction to return to the mirror close-up when this screen is
        // left.
        com.magazine_up = true;
        ScreenChange("St06_Magazine");
        GimmicText("GimmicMagazine");
    }

    void GimmicUpMagazine() {
        // magazine_page makes BackBtnAction reset the sprite to page one and re-enable its
        // collider. Until then the collider stays off, so the page cannot be tapped again during
        // its text.
        genius.magazine_flg = true;
        genius.magazine_page = true;
        genius.up_st06_magazine.collider.enabled = false;
        GimmicText("GimmicUpMagazine");
    }

    void PageNext() {
        // Run by text action 6 partway through the magazine text.
        genius.up_st06_magazine.SetSprite("st06_up_magazine02");
    }

    void GimmicKey() {
        com.input_up = false;
        GM.BackBtnOnMouseDown(GM.BackBtnStr);
        // The route picks where the key text starts: index 6 for genius, 3 for evil and 0 for
        // fool. With any other route, only the back action runs.
        if (Sub.route == "genius") {
            ItemGet("item_st01_key", 6);
        }else if (Sub.route == "evil") {
            ItemGet("item_st01_key", 3);
        }else if (Sub.route == "fool") {
            ItemGet("item_st01_key", 0);
        }
    }

    void GimmicCotton() {
        // Needs Item4, the item granted by text action 51. Setting cotton_flg here unlocks
        // GimmicCottonMet and GimmicCottonBatch.
        if (IM.item_state.Contains("Item4")) {
            IM.UseItemViewDisable(4);
            genius.st06_mask.renderer.enabled = true;
            genius.cotton_flg = true;
            GimmicText("GimmicCotton");
        }
    }

    void FoolRoute() {
        Sub.route = "fool";
        TM.SelectEvent("FoolRoute");
        TM.TextChange();
    }

    /// <summary>
    /// Text action 2 on the fool route: the keypad close-up is swapped for the locker and the sign
    /// is shown, as the comments below state.
    /// </summary>
    void FoolSub() {
        com.input_up = false;
        GM.UpScreenChange("St06_Input", "Bg03_Locker");
        fool.st06_sign.renderer.enabled = true;
        //入力無効化
        fool.st06_lock.collider.enabled = false;
        //ロッカークリック可能
        fool.bg03_locker_04.collider.enabled = true;
    }

    void GimmicLocker_Fool() {
        // The first visit resets text_cnt and plays the text from the start. After FoolSubSub has
        // set locker_once, later visits show the filter and start at index 6.
        if (fool.locker_once) {
            fool.st06_filter.renderer.enabled = true;
            TM.SelectEvent("GimmicLocker_Fool");
            TM.TextChange(6);
        }else {
            TM.text_cnt = 0;
            TM.SelectEvent("GimmicLocker_Fool");
            TM.TextChange();
        }
    }

    /// <summary>
    /// Text action 3: hides the filter, enables the key collider and marks the locker as visited.
    /// </summary>
    void FoolSubSub() {
        fool.st06_filter.renderer.enabled = false;
        GM.UpScreenChange(GM.BackBtnStr, "Bg03_Locker");
        Sub.common.bg03_locker01_flg = false;
        com.St06_Key.collider.enabled = true;
        fool.locker_once = true;
    }

    void EvilRoute() {
        // Reached only by answering yes. It reuses the red open text, then turns off the keypad
        // collider and enables locker 03.
        Sub.route = "evil";
        AudioController.Play("gan");
        AudioController.Play("pi");
        GM.UpScreenChange(GM.BackBtnStr, "Bg03_Locker");
        evil.st06_break.renderer.enabled = true;
        ClearText("red");
        evil.st06_sign2.renderer.enabled = true;
        //入力無効化
        input.st06_input.collider.enabled = false;
        //ロッカークリック可能
        com.bg03_locker_03.collider.enabled = true;
        TM.SelectEvent("EvilRoute");
        TM.TextChange();
    }

    void GeniusRoute() {
        Sub.route = "genius";
        TM.SelectEvent("GeniusRoute");
        TM.TextChange();
    }

    void GeniusSub() {
        // Text action 8 on the genius route enables locker 03 and turns off locker 04, which the
        // fool route would use.
        Sub.common.bg03_locker01_flg = false;
        genius.st06_sign.renderer.enabled = true;
        GM.UpScreenChange(GM.BackBtnStr, "Bg03_Locker");
        com.bg03_locker_03.collider.enabled = true;
        fool.bg03_locker_04.collider.enabled = false;
    }

    void ShowSelect() {
        // Text action 5 dims the text background and shows both choice buttons.
        select.text_bg.SetColor(0.5019608f);
        ScreenChange("TextUp");
        Tk2dTrue(select.btn_yes);
        Tk2dTrue(select.btn_no);       
        // The close and tap buttons are hidden by an Invoke that runs on a later frame, after
        // ScreenChange has returned.
        Invoke("InvokeHide", 0.001f);
    }

    void InvokeHide() {
        UpscreenCloseBtn.SetActive(false);
        BtnTap.SetActive(false);
    }

    void GimmicAnswer(string ans) {
        Tk2dFalse(select.btn_yes);
        Tk2dFalse(select.btn_no);
        // The background alpha is reset to 0 whichever answer is given. "No" resets text_cnt and
        // closes the screen without picking a route.
        select.text_bg.SetColor(0f);
        if (ans == "yes") {
            EvilRoute();
        }else if (ans == "no") {
            TM.text_cnt = 0;
            GM.BackBtnOnMouseDown(GM.BackBtnStr);
        }
    }

    //ここから下は暗証番号
    //TenkeyCheckのチェック文字列を切り替える★
    void TenkeyCheck() {
        // The first code gives the red text and the fool route, and the second gives the green
        // text and the genius route. Either way the keys, the display and the keypad collider are
        // switched off so that no more input is taken.
        if (pass.Check("531246")) {
            AudioController.Play("good_red");
            ClearText("red");
            pass.Key(false);
            pass.Disp(false);
            pass.sprt.collider.enabled = false;
            FoolRoute();
        } else if (pass.Check("216453")) {
            AudioController.Play("good_green");
            ClearText("green");
            pass.Key(false);
            pass.Disp(false);
            pass.sprt.collider.enabled = false;
            GeniusRoute();
        }else {
            AudioController.Play("bad");
            GimmicText("PassLock", 2);
            // The entered digits are kept through the error. A wrong six-digit entry therefore
            // needs InputDelete, because Input ignores presses once six digits are held.
            StartCoroutine("Error");
        }      
    }

    //クリア文字色を設定★
    void ClearText(string color) {
        // Only "red" and "green" do anything; any other color leaves the text unchanged.
        if (color == "red") {
            pass.open_text.color = new Color(1f, 0, 0);
            pass.open_text.renderer.enabled = true;
            pass.Disp(false);
        } else if (color == "green") {
            pass.open_text.color = new Color(0, 1f, 0);
            pass.open_text.renderer.enabled = true;
            pass.Disp(false);
        } 
    }

    //エラー★
    IEnumerator Error() {
        // Keys and digits are off for 1.5 seconds while the error text shows, then both return.
        // The coroutine is started by name from TenkeyCheck.
        pass.Disp(false);
        pass.Key(false);
        pass.error_text.renderer.enabled = true;
        yield return new WaitForSeconds(1.5f);
        pass.Disp(true);
        pass.Key(true);
        pass.error_text.renderer.enabled = false;
        StopCoroutine("Error");
    }

    [System.Serializable]
    struct CommonData {
        public tk2dSprite st06_hint01;
        public tk2dSprite st06_hint01_dummy;
        public tk2dSprite st06_Costume;
        public tk2dSprite St06_Key;
        public tk2dSprite St06_Key2;
        public GameObject bg03_locker_03;

        public bool input_up { get; set; }

        public bool magazine_up { get; set; }

        public bool hint01_tgl { get; set; }

        public bool key_get { get; set; }

        public bool item01_02get { get; set; }
    }

    [System.Serializable]
    struct InputPass {
        public tk2dSprite[] num_sprt;
        public GameObject[] input_obj; //入力オブジェクト
        public string num; //記憶させる番号
        public GameObject st06_input; //オブジェクト紐付け
        public tk2dSprite open_text;
        public tk2dSprite error_text;

        public bool up_flg { get; set; }
        public int cnt { get; set; }
    }

    [System.Serializable]
    struct Select {
        public tk2dSprite btn_yes;
        public tk2dSprite btn_no;
        public tk2dSprite text_bg;

        public string mode { get; set; }
    }

    [System.Serializable]
    struct FoolData {
        public tk2dSprite st06_sign;
        public tk2dSprite st06_filter;
        public GameObject st06_lock;
        public GameObject bg03_locker_04;

        public bool locker_once { get; set; }

    }
    [System.Serializable]
    struct GeniusData {
        public tk2dSprite st06_sign;
        public tk2dSprite st06_cotton_rev;
        public tk2dSprite st06_cotton_rev_dummy;
        public tk2dSprite up_st06_magazine;
        public tk2dSprite st06_mask;

        public bool magazine_flg { get; set; }
        public bool cotton_flg { get; set; }
        public bool costume_flg { get; set; }
        public bool locker_flg { get; set; }
        public bool magazine_page { get; set; }
    }

    [System.Serializable]
    public class PassLock {
        int input_cnt = 0;
        string input_num;
        public tk2dSprite sprt;
        public tk2dSprite[] display;
        public GameObject[] tenkey;
        public tk2dSprite open_text;
        public tk2dSprite error_text;
        int max_num = 6;

        public void Input(int num) {
            // Presses after the sixth digit are ignored, so display must have at least max_num
            // entries.
            if (input_cnt != max_num) {
                display[input_cnt].SetSprite("tenkey_n_" + num);
                display[input_cnt].renderer.enabled = true;
                input_num += num;
                input_cnt++;
            }

        }

        public bool Check(string answer) {
            // The match is an exact string comparison, so an entry shorter than six digits never
            // matches either code.
            if (input_num == answer) {
                return true;
            }else {
                return false;
            }
        }

        public void Reset() {
            // Empties the entry and hides every display slot, whatever input_cnt was.
            input_num = string.Empty;
            input_cnt = 0;
            for (int i = 0; i < display.Length; i++) {
                display[i].renderer.enabled = false;
            }

        }

        public void Disp(bool disp = false) {
            Debug.Log(input_cnt);
            if (disp == true) {
                // Only the first input_cnt slots are shown or hidden, so slots with no digit stay
                // hidden.
                for (int i = 0; i < input_cnt; i++) {
                    display[i].renderer.enabled = true;
                }
            } else if (disp == false) {
                for (int i = 0; i < input_cnt; i++) {
                    display[i].renderer.enabled = false;
                }
            }
        }

        public void Key(bool key = false) {
            if (key == true) {
                // Turns the collider of every tenkey object on or off, which allows or blocks key
                // taps.
                for (int i = 0; i < tenkey.Length; i++) {
                    tenkey[i].collider.enabled = true;
                }

            }else if (key == false) {
                for (int i = 0; i < tenkey.Length; i++) {
                    tenkey[i].collider.enabled = false;
                }
            }
        }


    }

    [System.Serializable]
    struct DoorData {
        public GameObject Bg01_Door02;
        public tk2dSprite Bg01_DoorOpen;
    }

    [System.Serializable]
    struct EvilData {
        public tk2dSprite st06_break;
        public tk2dSprite st06_sign2;
    }
}
