/*
 * Runs the seventh stage's room: it turns tapped object names and dialogue action codes into
 * sprite and collider changes, item pickups and text events. Taps enter through GimmicAction and
 * text actions through SerifuChange, which passes codes to TextActction; both then reach helpers
 * that call GameManager, ItemManager, TextManager and SubManager. The serialized structs hold the
 * scene references along with the flags that link steps: number_up, call_flg, light_flg, move_cnt
 * and start_timer. A correct phone number unlocks the mark inputs, a mark combination picks the
 * fool or genius route, and a "yes" answer picks the evil route, which ends with the door opening.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class ManagerSt07 : MonoBehaviour {

    public GameManager GM;
    public CharacterManager CM;
    public ItemManager IM;
    public BtnManager BM;
    public TextManager TM;
    public SubManager Sub;
    public GameObject BtnTap;
    public GameObject UpscreenCloseBtn;
    bool clear_flg = false;
    /// <summary>
    /// Hidden in _Start and shown again by BackBtnAction once start_timer has been set, so index 0
    /// and 1 must both be assigned.
    /// </summary>
    public GameObject[] uibtn = new GameObject[2];
    public GameObject BottomToolbar;
    /// <summary>
    /// Set by text action code 200 and read once by BackBtnAction, which restores music, the menu
    /// collider and uibtn, then clears it.
    /// </summary>
    bool start_timer = false;
    public UISprite BtnMenu;

    [System.Serializable] struct DoorData
    {
        public GameObject Bg01_Door01;
        public tk2dSprite Bg01_DoorOpen;
    }

    [System.Serializable] struct CommonData
    {
        public tk2dSprite st07_water;
        public tk2dSprite st07_light;
        public tk2dSprite st07_light_dummy;
        public tk2dSprite st07_Input;
        public tk2dSprite St07_Blower;
        /// <summary>
        /// True while the phone keypad is the up screen. BackBtnAction uses it to return to the
        /// phone view instead of only closing, and NumberCheck clears it after a correct call.
        /// </summary>
        public bool number_up { get; set; }
        public bool cola_up { get; set; }
        public tk2dSprite up_st07_input;
        public tk2dSprite st07_light_dumian;
    }

    [System.Serializable]
    struct SwipeData
    {
        public GameObject obj;
        public Vector2 Start_Pos;
        public Vector2 Direction_Pos;
        public Vector2 End_Pos;
        public tk2dSprite[] can;
        public tk2dSprite[] can_dummy;
        /// <summary>
        /// Counts swipes and indexes can and can_dummy as move_cnt - 1, so both arrays need at
        /// least three entries for the three swipes MoveCan allows.
        /// </summary>
        public int move_cnt { get; set; }
    }

    [System.Serializable] struct EvilData
    {
        public UISprite flash;
        public tk2dSprite st07_steam;
    }

    [System.Serializable] struct Select
    {
        public tk2dSprite btn_yes;
        public tk2dSprite btn_no;
        public tk2dSprite text_bg;
        public string mode { get; set; }
    }

    [System.Serializable]
    struct FoolData
    {
        public tk2dSprite up_st07_input;
    }

    [System.Serializable]
    struct GeniusData
    {
        public tk2dSprite st07_steamer;
        public tk2dSprite st07_steam;
        public tk2dSprite st07_poster;
        public tk2dSprite bg02_poster;
        public tk2dSprite st07_hint;
        /// <summary>
        /// Toggled only by GimmicSwitch and kept apart from Sub.common.light_flg, which StageText
        /// and GimmicMirror check.
        /// </summary>
        public bool light_flg;
    }

    [System.Serializable]
    struct InputData
    {
        public tk2dSprite open_text;
        public tk2dSprite error_text;
        public tk2dSprite up_st07_input;
        public tk2dSprite[] st07_mark;
        public GameObject[] obj;
        public GameObject st07_Seald;
        /// <summary>
        /// One value per mark, cycled 0..5 by TenkeyChange. TenkeyCheck compares only the first
        /// three.
        /// </summary>
        public int[] num;
    }

    [System.Serializable]
    struct NumberData
    {
        public tk2dSprite[] sprt;
        public tk2dSprite st07_number;
        /// <summary>
        /// Digits entered so far, capped at 7 by NumberChange and reset by TenkeyReset.
        /// </summary>
        public int cnt { get; set; }
        /// <summary>
        /// Digits are appended as text, so pressing 1, 7, 7 builds "177", the string NumberCheck
        /// compares against.
        /// </summary>
        public string num { get; set; }
        /// <summary>
        /// Set after the correct call, it switches GimmicPhone and GimmicInput to their later text
        /// variants.
        /// </summary>
        public bool call_flg { get; set; }
    }

    [SerializeField] DoorData door;
    [SerializeField] CommonData com;
    [SerializeField] FoolData fool;
    [SerializeField] EvilData evil;
    [SerializeField] GeniusData genius;
    [SerializeField] InputData input;
    [SerializeField] SwipeData swipe;
    [SerializeField] Select select;
    [SerializeField] NumberData number;

    /// <summary>
    /// Holds the latest button-flash coroutine. Each press replaces it, and the earlier flash keeps
    /// running to its own end.
    /// </summary>
    public IEnumerator push;
    IEnumerator tenkeytext;

    /// <summary>
    /// Sets up the timer and lights, refreshes all three mirrors (indices 0..2), then starts the
    /// delayed intro by coroutine name.
    /// </summary>
    void Start()
    {
        Sub.TimerInit();
        Sub.LightSwitch();
        Sub.Mirror_Light(0);
        Sub.Mirror_Light(1);
        Sub.Mirror_Light(2);
        StartCoroutine("_Start");
    }

    /// <summary>
    /// Hides the two UI buttons during the 3.5 s opening, then starts the timer, hides the
    /// open-door sprite, calls LightSwitch again and shows the "Intro" event on the text up screen.
    /// </summary>
    IEnumerator _Start()
    {
        uibtn[0].SetActive(false);
        uibtn[1].SetActive(false);
        yield return new WaitForSeconds(3.5f);
        Sub.TimerStart();
        door.Bg01_DoorOpen.renderer.enabled = false;
        Sub.LightSwitch();
        Textup();
        GimmicText("Intro");
    }

    public void SerifuChange()
    {
        // The action for the code from TM.SetAction runs before TM.TextChange, so any screen or
        // item change happens before the next text is shown.
        AudioController.Play("pi");
        TextActction(TM.SetAction());
        TM.TextChange();
    }


    void TextActction(int num)
    {
        // Codes: 1 water item, 2 light item, 3 fool text, 4 door, 5 yes/no choice, 6 poster item,
        // 7 door plus switching to the text screen, 200 arms start_timer. Any other code does
        // nothing.
        switch (num)
        {
            case 1: GimmicWater(); break;
            case 2: GimmicLight(); break;
            case 3: FoolSub(); break;
            case 4: DoorOpen(); break;
            case 5: ShowSelect(); break;
            case 6: GimmicCorner(); break;
            case 7:
                DoorOpen();
                GM.UpScreenChange(GM.BackBtnStr, "TextUp");
                break;
            case 200:
                start_timer = true;
                break;

        }
    }

    void GimmicAction(string GimmicName)
    {
        // The switch and the prefix checks below are independent, so a name is tested against
        // both. Unmatched names fall through silently.
        switch (GimmicName)
        {
            case "Bg01_DoorOpen": AudioController.Stop("main"); Sub.GoResult(); break;
            case "St07_Switch": GimmicSwitch(); break;
            case "Bg01_Phone": GimmicPhone(); break;
            case "St07_Number": GimmicNumber(); break;
            case "Bg01_DustBox": StageText("GimmicDustBox"); break;
            case "St07_Blower": St07_Blower(); break;
            case "St07_Water": ItemGet("item_st07_water"); break;
            case "Bg02_Poster": StageText("GimmicPoster"); break;
            case "St07_Poster": StageText("GimmicPoster"); break;
            case "St07_Corner": ItemGet("item_st07_poster"); break;
            case "St07_Steamer": GimmicSteamer(); break;
            case "St07_Light": ItemGet("item_st07_light"); break;
            case "Up_St07_Input": GimmicText("GimmicInput", 2); break;
            case "St07_Input": GimmicInput(); break;
            // Without Item2 in the item state, this tap does nothing.
            case "Up_St07_Blower": if (IM.item_state.Contains("Item2")) { GimmicText("GimmicBlower", 2); } break;
            case "St07_Swiap": MoveCan(); break;
            case "Bg04_Mirror_01": GimmicMirror(); break;
            case "Bg04_Mirror_02": GimmicMirror(); break;
            case "Bg04_Mirror_03": GimmicMirror(); break;
            case "St07_Seald": GimmicText("GimmicSeald"); break;
            case "Btn_Yes": GimmicAnswer("yes"); break;
            case "Btn_No": GimmicAnswer("no"); break;

            default: break;
        }
        // Example: "InputNum_03" minus the prefix gives "3", so NumberChange(3) runs. If parsing
        // fails, num stays 0.
        if (GimmicName.Contains("InputNum_0"))
        {
            AudioController.Play("tenkey");
            int num;
            int.TryParse(GimmicName.Replace("InputNum_0", string.Empty), out num);
            NumberChange(num);
        }
        else if (GimmicName == "InputSharp")
        {
            AudioController.Play("tenkey");
            push = NumberPush(10);
            StartCoroutine(push);
        }
        else if (GimmicName == "InputCall")
        {
            AudioController.Play("tenkey");
            NumberCheck();
        }
        // Example: "St07_Mark02" gives 2, so TenkeyChange(2) cycles the second mark.
        if (GimmicName.Contains("St07_Mark0")) 
        {
            AudioController.Play("tenkey");
            int num;
            int.TryParse(GimmicName.Replace("St07_Mark0", string.Empty), out num);
            TenkeyChange(num);
        }
    }

    public void TapBtnAction()
    {
    }

    public void BackBtnAction()
    {
        // The two checks are separate, so one back press can both restore the UI and reopen the
        // phone.
        if (start_timer)
        {
            AudioController.PlayMusic("main");
            BtnMenu.collider2D.enabled = true;
            uibtn[0].SetActive(true);
            uibtn[1].SetActive(true);
            start_timer = false;
        }
        if (com.number_up)
        {
            GM.BackBtnOnMouseDown(GM.BackBtnStr);
            GM.UpScreen("Bg01_Phone", "Upscreen");
            GimmicText("GimmicPhone");
            com.number_up = false;
        }
    }

    void DoorOpen() {
        AudioController.Play("gacha");
        com.st07_Input.SetActive(false);
        com.St07_Blower.SetActive(false);
        door.Bg01_Door01.collider.enabled = false;
        door.Bg01_DoorOpen.renderer.enabled = true;
        door.Bg01_DoorOpen.collider.enabled = true;
    }
    void GimmicDoor() {
        // With the room light flag set, the light-off effect plays instead of the door opening.
        if (Sub.common.light_flg) { 
            GM.LightOffAction(); 
        }
        else { 
            DoorOpen(); 
        }
    }

    void FoolRoute()
    {
        Sub.route = "fool";
        GimmicText("FoolRoute");
    }
    void FoolSub()
    {
        AudioController.Play("pusyu-");
        GM.BackBtnOnMouseDown(GM.BackBtnStr);
        GM.UpScreen("TextUp", "Upscreen");
        GimmicText("FoolRoute", 2);
    }
    void EvilRoute() {
        Sub.route = "evil";
        // Hides item view slot 2 before the flash sequence, which finishes by opening the door.
        IM.UseItemViewDisable(2);
        StartCoroutine("Flash");
    }
    void GeniusRoute()
    {
       Sub.route = "genius";
       GimmicText("GeniusRoute");
    }

    void GimmicSwitch()
    {
        // Without Item3 the switch only shows text. With it, every tap toggles the light and
        // genius.light_flg.
        if (IM.item_state.Contains("Item3"))
        {
            Sub.LightSwitch();
            if (!genius.light_flg)
            {
                genius.light_flg = true;
                genius.st07_hint.renderer.enabled = true;
                Sub.Mirror_Light(0);
                Sub.Mirror_Light(1);
                Sub.Mirror_Light(2);
                // Only the first switch-on hides the up-screen filter. Switching off again leaves
                // it hidden.
                Sub.common.UpScreen_Filter.renderer.enabled = false;
                Sub.common.UpScreen_Filter.collider.enabled = false;
            }
            else { 
                genius.light_flg = false;
                genius.st07_hint.renderer.enabled = false;
                Sub.Mirror_Light(0);
                Sub.Mirror_Light(1);
                Sub.Mirror_Light(2);
            }
        }
        else
        {
            GM.UpScreen("TextUp", "upscreen");
            GimmicText("GimmicSwitch");
        }

    }

    void GimmicMirror()
    {
        // Works only while the shared light flag is on, and disables the seal's collider so that
        // its text no longer triggers.
        if (Sub.common.light_flg)
        {
            GM.BackBtnOnMouseDown(GM.BackBtnStr);
            GM.UpScreen("TextUp", "TextUp");
            GimmicText("GimmicMirror");
            input.st07_Seald.collider.enabled = false;
        }
    }

    void GimmicNumber()
    {
        ScreenChange("St07_Number");
        GimmicText("GimmicNumber");
        com.number_up = true;
    }

    void St07_Blower()
    {
        if (IM.item_state.Contains("Item2"))
        {
            StageText("GimmicBlower", 2);
        }
        else
        {
            StageText("GimmicBlower");
        }
    }

    void GimmicWater()
    {
        ScreenChange("item_st07_water");
        Tk2dFalse(com.st07_water);
        AudioController.Play("item_get");
        IM.ItemGet(1, "item_st07_water");
    }
    void GimmicLight()
    {

        ScreenChange("item_st07_light");
        Tk2dFalse(com.st07_light);
        com.st07_light_dummy.SetActive(false);
        AudioController.Play("item_get");
        IM.ItemGet(2, "item_st07_light");
    }

    void GimmicSteamer()
    {
        // With Item1 the steamer is used once: its collider goes off, the steam shows, and the
        // poster moves from the bg02 sprite to the st07 one.
        if (IM.item_state.Contains("Item1"))
        {
            AudioController.Play("shu-");
            IM.UseItemViewDisable(1);
            genius.st07_steam.renderer.enabled = true;
            genius.st07_steamer.collider.enabled = false;
            Tk2dTrue(genius.st07_poster);
            Tk2dFalse(genius.bg02_poster);
        }
        else
        {
            Textup();
            StageText("GimmicSteamer");
        }
    }

    void GimmicPhone()
    {
        // Before the correct call the phone shows its first text; afterwards it shows the
        // "GimmicCall" event at index 1.
        if (!number.call_flg)
        {
            StageText("GimmicPhone");
        }
        else
        {
            StageText("GimmicCall",1);
        }
    }

    void GimmicCorner()
    {
        ScreenChange("item_st07_poster");
        AudioController.Play("item_get");
        IM.ItemGet(3, "item_st07_poster");
        Tk2dFalse(genius.st07_poster);
    }

    void GimmicInput()
    {
        if (!number.call_flg)
        {
            StageText("GimmicInput");
        }
        else
        {
            StageText("GimmicInput", 4);
        }
    }

    /// <summary>
    /// Timeline: a 0.1 s flash, a 0.5 s gap, a second 0.1 s flash, 1 s, then 2 s of steam. That is
    /// about 3.7 s before the door opens and blower text 6 appears.
    /// </summary>
    IEnumerator Flash()
    {
        AudioController.Play("st03_pachi");
        com.st07_light_dumian.renderer.enabled = true;
        evil.flash.enabled = true;
        yield return new WaitForSeconds(0.1f);
        evil.flash.enabled = false;
        yield return new WaitForSeconds(0.5f);
        evil.flash.enabled = true;
        yield return new WaitForSeconds(0.1f);
        evil.flash.enabled = false;
        yield return new WaitForSeconds(1.0f);
        evil.st07_steam.renderer.enabled = true;
        yield return new WaitForSeconds(2.0f);
        evil.st07_steam.renderer.enabled = false;
        DoorOpen();
        GimmicText("GimmicBlower", 6);
        StopCoroutine("Flash");

    }
    #region 不透明度増減コルーチン

    /// <summary>
    /// 徐々に不透明度を下げる(AlphaValue => 0)
    /// </summary>
    public IEnumerator GoAlpha0(tk2dSprite sprite, float sec)
    {
        // aTime advances at half of deltaTime, so the loop lasts about 2 * sec seconds. Alpha is
        // sec - aTime; with sec = 1 it falls from 1 to 0 over about 2 s.
        float aTime = 0;
        while (aTime < sec)
        {
            aTime += Time.deltaTime / 2f;
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, sec - aTime);
            yield return 0;
        }
        yield return 0;
    }

    /// <summary>
    /// 徐々に不透明度を上げる(AlphaValue => 255)
    /// </summary>

    public IEnumerator GoAlpha255(tk2dSprite sprite, float sec)
    {
        // Alpha is aTime / sec, rising from 0 to 1 over about 2 * sec seconds; for example, sec =
        // 1.5 takes about 3 s.
        float aTime = 0;
        while (aTime < sec)
        {
            aTime += Time.deltaTime / 2f;
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);
            yield return 0;
        }
        yield return 0;
    }

    #endregion
    #region コルーチン以降 - 関数化
    /// <summary>
    /// Selects the named event first, then shows its text at index num, where 0 is the default
    /// start.
    /// </summary>
    void GimmicText(string gimmic, int num = 0)
    {
        TM.SelectEvent(gimmic);
        TM.TextChange(num);
    }

    /// <summary>
    /// スイッチオフの場合は停電演出
    /// スイッチオンならフラグモードのイベント後テキスト表示
    /// </summary>
    /// <param name="gimmic">イベント名</param>
    /// <param name="num">テキストＮｏ</param>
    void StageText(string gimmic, int num = 0)
    {
        if (!Sub.common.light_flg) {
            GimmicText(gimmic, num);
        }
        else {
            GM.LightOffAction();
        }
    }

    void Textup(string gimmic = "TextUp")
    {
        // Opens the named up screen. The default "TextUp" is the plain text view.
        GM.UpScreen(gimmic , "Upscreen");
    }

    void ScreenChange(string screen)
    {
        GM.UpScreenChange(GM.BackBtnStr, screen);
    }

    void Tk2dTrue(tk2dSprite sprite)
    {
        sprite.collider.enabled = true;
        sprite.renderer.enabled = true;
    }
    void Tk2dFalse(tk2dSprite sprite)
    {
        sprite.collider.enabled = false;
        sprite.renderer.enabled = false;
    }

    /// <summary>
    /// Closes the current up screen through the back button, then opens the item's up screen and
    /// event, both using the same name.
    /// </summary>
    void ItemGet(string sprite, int num = 0)
    {
        GM.BackBtnOnMouseDown(GM.BackBtnStr);
        GM.UpScreen(sprite, "Upscreen");
        GimmicText(sprite,num);
    }

    /// <summary>
    /// Called through Invoke from ShowSelect, so the tap and close buttons are hidden on a later
    /// frame rather than at once.
    /// </summary>
    void InvokeHide()
    {
        UpscreenCloseBtn.SetActive(false);
        BtnTap.SetActive(false);
    }

    void NumberChange(int num)
    {
        // Input stops after seven digits, and further digit presses are ignored until TenkeyReset.
        if (number.cnt == 7) { return; }
        // Flash sprites are zero-based by digit: digit 1 uses sprt[0], "#" uses sprt[10] and call
        // uses sprt[11], so sprt needs twelve entries.
        push = NumberPush(num-1);
        StartCoroutine(push);
        number.num = number.num + num;
        number.cnt++;
    }

    IEnumerator NumberPush(int num)
    {
        // The key sprite stays visible for 0.1 s, then hides again.
        number.sprt[num].renderer.enabled = true;
        yield return new WaitForSeconds(0.1f);
        number.sprt[num].renderer.enabled = false;
        yield break;
    }

    void NumberCheck()
    {
        // Only the exact text "177" succeeds. Success turns off the keypad colliders, sets
        // call_flg, clears number_up and activates every input.obj.
        if (number.num == "177")
        {
            AudioController.Play("pururu");
            for (int i = 0; i < number.sprt.Length; i++)
            {
                number.sprt[i].collider.enabled = false;
            }
            number.st07_number.collider.enabled = false;
            com.up_st07_input.collider.enabled = false;
            number.call_flg = true;
            com.number_up = false;
            for (int i = 0; i < input.obj.Length; i++)
            {
                input.obj[i].SetActive(true);
            }
            input.st07_Seald.collider.enabled = false;
            GimmicText("GimmicCall");
        }
        else
        {
            // A wrong number clears the digits so the next attempt starts from an empty string.
            TenkeyReset();
            GimmicText("GimmicNumber", 2);
        }

            // The call key flashes whether or not the number was right.
            push = NumberPush(11);
            StartCoroutine(push);
    }

    void TenkeyReset()
    {
        // Resets the digit string, the count and every key sprite, so NumberChange accepts seven
        // new digits.
        number.num = string.Empty;
        number.cnt = 0;
        for (int i = 0; i < number.sprt.Length; i++)
        {
            number.sprt[i].renderer.enabled = false;
        }
    }

    void MoveCan()
    {
        // The counter is increased before indexing: the first swipe hides can[0] and shows
        // can_dummy[0].
        swipe.move_cnt++;
        swipe.can[swipe.move_cnt - 1].renderer.enabled = false;
        swipe.can_dummy[swipe.move_cnt - 1].renderer.enabled = true;
        // After the third swipe the swipe area's collider is turned off and the water becomes
        // tappable.
        if (swipe.move_cnt == 3)
        {
            swipe.obj.collider.enabled = false;
            com.st07_water.collider.enabled = true;
        }
    }

    void TenkeyChange(int num)
    {
        Debug.Log(num);
        // num is 1-based. Each value runs 0..5 and wraps, so 5 becomes 0.
        if (input.num[num-1] == 5)
        {
            input.num[num-1] = 0;
        }
        else
        {
            input.num[num-1]++;
        }
        // The sprite name uses value + 1: value 0 shows "st07_mark_01" and value 5 shows
        // "st07_mark_06".
        var i = input.num[num-1] + 1;
        input.st07_mark[num-1].SetSprite("st07_mark_0" + i);
        TenkeyCheck();
    }

    void TenkeyCheck()
    {
        // Marks 0,5,3 open the red text and the fool route, and marks 1,2,0 open the green text
        // and the genius route. Either way the marks, the input and the blower stop taking taps.
        if (input.num[0] == 0 && input.num[1] == 5 && input.num[2] == 3) 
        {
            for (int i = 0; i < input.st07_mark.Length; i++)
            {
                input.st07_mark[i].collider.enabled = false;
            }
            com.st07_Input.collider.enabled = false;
            com.St07_Blower.collider.enabled = false;
            tenkeytext = TenkeyText("red");
            StartCoroutine(tenkeytext);
            FoolRoute();
        }
        else if (input.num[0] == 1 && input.num[1] == 2 && input.num[2] == 0) 
        {
            for (int i = 0; i < input.st07_mark.Length; i++)
            {
                input.st07_mark[i].collider.enabled = false;
            }
            com.st07_Input.collider.enabled = false;
            com.St07_Blower.collider.enabled = false;
            tenkeytext = TenkeyText("green");
            StartCoroutine(tenkeytext);
            GeniusRoute();
        }
    }

    IEnumerator TenkeyText(string mode)
    {
        // The colour is set before the text is shown. Any other mode leaves open_text unchanged.
        switch (mode)
        {
            case "red":
                input.open_text.color = new Color(1.0f, 0, 0);
                input.open_text.renderer.enabled = true;
                break;
            case "green":
                input.open_text.color = new Color(0, 1.0f, 0);
                input.open_text.renderer.enabled = true;
                break;
        }

        StopCoroutine("tenkeytext");
        yield return 0;
    }


    //-----------
    //----選択肢----

    void ShowSelect()
    {
        // Half-transparent background behind the question. GimmicAnswer sets it back to 0.
        select.text_bg.SetColor(0.5019608f);
        ScreenChange("TextUp");
        Tk2dTrue(select.btn_yes);
        Tk2dTrue(select.btn_no);
        Invoke("InvokeHide", 0.001f);
    }

    void GimmicAnswer(string ans)
    {
        Tk2dFalse(select.btn_yes);
        Tk2dFalse(select.btn_no);
        select.text_bg.SetColor(0);
        if (ans == "yes")
        {
            AudioController.Play("gyugyu");
            EvilRoute();
        }
        else if (ans == "no")
        {
            // "No" sets TM.text_cnt back to 0 before closing through the back button, and no route
            // is chosen.
            TM.text_cnt = 0;
            GM.BackBtnOnMouseDown(GM.BackBtnStr);
        }
    }
    #endregion
}
