/*
 * Runs a level's countdown timer and results screen, and toggles a set of room props. Update
 * drains timer only between TimerStart and a pause or stop. TimerInit loads the remaining time
 * from PlayerPrefs and TimerStop saves it back, so the countdown carries across scenes until
 * TimerReset clears it. GoResult stops the clock, shows the rank sprite matching route, and runs
 * ResultAnime. ResultAnime plays four slide-in coroutines one after another, each cut short when
 * result.skip_cnt reaches its step number, and then sets next_flg. The light, rack, curtain,
 * locker and mirror methods flip flags in common and swap sprites, renderers and colliders to
 * match, with the light methods calling each other to keep the top-screen filter and curtain
 * colours in step.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SubManager : MonoBehaviour
{
    //時間切れ検知
    public float timer { get; set; }
    /// <summary>
    /// Starts true, so Update does nothing until TimerStart is called.
    /// </summary>
    private bool paused = true;

    /// <summary>
    /// start_time is set only by TimerInit, to the loaded value; end_time is set by TimerStop, to
    /// the value it saves.
    /// </summary>
    private float start_time;
    private float end_time;

    /// <summary>
    /// Scratch values that each formatting method recomputes before use.
    /// </summary>
    private float min;
    private float sec;

    [SerializeField]
    private UILabel main_timer;
    [SerializeField]
    private UILabel menu_timer;
    [SerializeField]
    private UILabel joint_timer;
    [SerializeField]
    private UILabel result_timer;

    public GameManager GM;

    /// <summary>
    /// result and common are struct fields, so member writes such as result.slide_time = ... change
    /// the stored struct in place rather than a copy.
    /// </summary>
    public Result result;
    public Common common;
    public GameObject TimeOver_Obj;
    public bool next_flg { get; set; }

    /// <summary>
    /// GoResult compares this with "fool", "evil" and "genius"; the empty default or any other
    /// value shows no rank sprite.
    /// </summary>
    public string route = string.Empty;

    /// <summary>
    /// Groups the results-screen widgets. The four *_obj widgets slide in, while the *_base and
    /// result_bg widgets are only switched on.
    /// </summary>
    [Serializable]
    public struct Result
    {
        /// <summary>
        /// Length in seconds of each slide, read in InvokeAction from PlayerPrefs key "slide" with
        /// a default of 1.5.
        /// </summary>
        public float slide_time { get; set; }
        public GameObject obj;
        public UI2DSprite stage_base;
        public UISprite cutin_base;
        public UI2DSprite rank_base;
        public UI2DSprite time_base;
        public UI2DSprite result_bg;
        public UISprite stage_obj;
        public UILabel ResultStNum;
        public UI2DSprite cutin_obj;
        public UISprite rank_obj;
        public UISprite time_obj;
        public UISprite btn_clear;
        public UISprite rank_evil;
        public UISprite rank_genius;
        public UISprite rank_fool;
        /// <summary>
        /// Slide offset, copied from stage_obj.width in InvokeAction; the slides travel from plus
        /// or minus this value to 0.
        /// </summary>
        public int width_size;
        /// <summary>
        /// Slide step to cut short: 1 stage, 2 cut-in, 3 rank, 4 time. Each slide breaks its loop
        /// only when this equals its own number.
        /// </summary>
        public int skip_cnt { get; set; }
    }
    /// <summary>
    /// Scene props filled by CommonFind. Bg03_Curtain holds four entries and the Bg04 arrays three,
    /// matching the indices used by the curtain and mirror methods.
    /// </summary>
    [Serializable]
    public struct Common
    {
        //暗幕
        public SpriteRenderer Bg_Filter;

        //バラエティ局スイッチ
        public tk2dSprite bg01_switch;
        //上画面フィルター
        public tk2dSprite UpScreen_Filter;
        //ラック
        public tk2dSprite Up_Bg02_Rack;
        //カーテン
        public tk2dSprite[] Bg03_Curtain;
        //ロッカー
        public tk2dSprite Bg03_Light_Glow;
        public tk2dSprite  Up_Bg03_Light;
        //スイッチ
        public tk2dSprite[] Up_Bg04_Switch;
        public tk2dSprite[] Bg04_LightGlow;

        public bool light_flg { get; set; }
        public bool bg02_rack_flg { get; set; }
        public bool bg03_locker01_flg { get; set; }
        public bool bg03_locker02_flg { get; set; }
        public bool bg03_curtain01_flg { get; set; }
        public bool bg03_curtain02_flg { get; set; }
        public bool bg03_Light_flg { get; set; }
        /// <summary>
        /// One flag per mirror light, indexed 0 to 2 like Up_Bg04_Switch and Bg04_LightGlow.
        /// </summary>
        public bool[] bg04_Light_flg;
    }

    void Start()
    {
        result.obj.SetActive(true);
        //リザルトに差し込む数字をセット
        if (Application.loadedLevelName.Contains("st"))
        {
            //数値変換
            int num = int.Parse(Application.loadedLevelName.Substring(2));
            int ten_place = (num / 10) % 10;
            int one_place = (num / 1) % 10;
            //セット
            result.ResultStNum.text = string.Empty + ten_place + one_place;
        }
        else
        {
            result.ResultStNum.text = "0";
        }


        // Slide start positions and slide_time are set in InvokeAction, which runs once 0.01
        // seconds later.
        Invoke("InvokeAction", 0.01f);
    }

    void Update()
    {
        TimerProcessing();
    }

    void TimerProcessing()
    {
        if (paused)
            return;

        timer -= Time.deltaTime;

        // Runs before the zero check, so on the last frame the label can get a negative reading,
        // such as "-1:0-1" for -0.3 seconds. The "00:00" write below replaces it in the same
        // frame.
        TimerText();

        if (timer <= 0)
        {
            timer = 0;//0以下にさせない
            // Pausing here keeps GameOver from being called again on later frames.
            paused = true;
            AudioController.Play("bad");
            main_timer.text = "00:00";

            GM.GameOver();
        }
    }

    [ContextMenu("TimerReset")]
    public void TimerReset()
    {
        // Deleting the saved keys makes the next TimerInit fall back to this same 3600-second
        // default.
        timer = 3600f;

        PlayerPrefs.DeleteKey("timer");
        PlayerPrefs.DeleteKey("stage_clear");
    }
    public void TimerInit()
    {
        // Resumes from the value TimerStop last saved, or 3600 seconds if there is none. It does
        // not start counting; TimerStart does that.
        timer = PlayerPrefs.GetFloat("timer", 3600f);
        TimerText();
        start_time = timer;
    }

    public void TimerStart()
    {
        paused = false;
    }

    /// <summary>
    /// Stops the countdown and writes the remaining time to the menu label only. Unlike TimerStop
    /// it saves nothing, so TimerStart resumes from the same value.
    /// </summary>
    public void TimerPause()
    {
        paused = true;
        min = Mathf.Floor(timer / 60f);
        sec = Mathf.Floor(timer % 60f);
        //0埋め
        if (sec < 10)
        {
            menu_timer.text = min + ":0" + sec;
        }
        else
        {
            menu_timer.text = min + ":" + sec;
        }
    }

    //時間停止
    public void TimerStop()
    {
        // Besides pausing, this records the time, writes it to both the joint and results labels,
        // and persists it under "timer" so the next TimerInit continues from it.
        paused = true;
        end_time = timer;
        min = Mathf.Floor(timer / 60f);
        sec = Mathf.Floor(timer % 60f);
        //0埋め
        if (sec < 10)
        {
            joint_timer.text = min + ":0" + sec;
            result_timer.text = min + ":0" + sec;
        }
        else
        {
            joint_timer.text = min + ":" + sec;
            result_timer.text = min + ":" + sec;
        }

        PlayerPrefs.SetFloat("timer", end_time);
    }

    /// <summary>
    /// Formats timer into main_timer on each running frame. Mathf.Floor drops fractions, so 9.9
    /// seconds shows "0:09".
    /// </summary>
    void TimerText()
    {
        min = Mathf.Floor(timer / 60f);
        sec = Mathf.Floor(timer % 60f);
        //0埋め
        if (sec < 10)
        {
            main_timer.text = min + ":0" + sec;
        }
        else
        {
            main_timer.text = min + ":" + sec;
        }
    }

    public void GoNext()
    {
    }
   
    //リザルトに遷移、リザルトの演出
    public void GoResult()
    {
        // Stopping first pauses the countdown, saves it and fills the results time label before
        // the slides start.
        TimerStop();
        //バラエティバナー不可視
        Singleton<AdManager>.Instance.BannerHide(string.Empty);
        //ルートによってボタンを最終ルートに応じたものにする
        switch (route)
        {
            case "fool":
                result.rank_fool.enabled = true;
                break;
            case "evil":
                result.rank_evil.enabled = true;
                break;
            case "genius":
                result.rank_genius.enabled = true;
                break;
            default:
                break;
        }

        
        //リザルト画面に遷移
        StartCoroutine("ResultAnime");
        
    }

    /// <summary>
    /// Enables the results backgrounds and the clear button with its collider, then awaits
    /// StageSlide, CutInSlide, RankSlide and TimeSlide in that order. next_flg is set only after
    /// the last slide ends, whether skipped or not.
    /// </summary>
    IEnumerator ResultAnime()
    {
        result.result_bg.enabled = true;
        result.result_bg.collider2D.enabled = true;
        result.stage_base.enabled = true;
        result.cutin_base.enabled = true;
        result.rank_base.enabled = true;
        result.time_base.enabled = true;
        result.btn_clear.enabled = true;
        result.btn_clear.collider2D.enabled = true;

        //ステージセレクト演出
        yield return StartCoroutine("StageSlide");
        StopCoroutine("StageSlide");
        //キャラクターウインドウ演出
        yield return StartCoroutine("CutInSlide");
        StopCoroutine("CutInSlide");
        //ランク演出
        yield return StartCoroutine("RankSlide");
        StopCoroutine("RankSlide");
        //終了時間演出
        yield return StartCoroutine("TimeSlide");
        next_flg = true;
        StopCoroutine("TimeSlide");

        StopCoroutine("ResultAnime");
    }

    /// <summary>
    /// Moves stage_obj from x = width_size to 0 over slide_time, keeping the y and z read at the
    /// start. With width 400 and slide_time 1.5, at 0.75 seconds x = 400 - 0.5 * 400 = 200.
    /// </summary>
    IEnumerator StageSlide()
    {
        float sTime = 0;
        float x = result.stage_obj.transform.localPosition.x;
        float y = result.stage_obj.transform.localPosition.y;
        float z = result.stage_obj.transform.localPosition.z;
        while (sTime <= result.slide_time)
        {
            if (result.skip_cnt == 1)
                break;

            // Yielding before advancing time leaves the widget at its start position for the first
            // frame; the other three slides move first and then yield.
            yield return 0;
            sTime += Time.deltaTime;
            x = result.width_size - (sTime / result.slide_time) * (result.width_size);
            result.stage_obj.transform.localPosition = new Vector3(x, y, z);
        }
        // Snaps to exactly 0, because the last loop step usually passes slightly beyond it; this
        // also finishes a skipped slide.
        result.stage_obj.transform.localPosition = new Vector3(0, y, z);//誤差
        yield return 0;
    }

    /// <summary>
    /// Mirrors StageSlide from the left, x = -width_size + (sTime / slide_time) * width_size. With
    /// width 400, at a third of slide_time x is about -267.
    /// </summary>
    IEnumerator CutInSlide()
    {
        float sTime = 0;
        float x = result.cutin_obj.transform.localPosition.x;
        float y = result.cutin_obj.transform.localPosition.y;
        float z = result.cutin_obj.transform.localPosition.z;

        result.btn_clear.collider2D.enabled = true;
        while (sTime <= result.slide_time)
        {
            if (result.skip_cnt == 2)
                break;

            sTime += Time.deltaTime;
            x = -1 * result.width_size + (sTime / result.slide_time) * (result.width_size);
            result.cutin_obj.transform.localPosition = new Vector3(x, y, z);
            yield return 0;
        }
        result.cutin_obj.transform.localPosition = new Vector3(0, y, z);//誤差
        yield return 0;
    }

    /// <summary>
    /// Same path as StageSlide, for rank_obj: from +width_size to 0, cut short when skip_cnt is 3.
    /// </summary>
    IEnumerator RankSlide()
    {
        float sTime = 0;
        float x = result.rank_obj.transform.localPosition.x;
        float y = result.rank_obj.transform.localPosition.y;
        float z = result.rank_obj.transform.localPosition.z;

        result.btn_clear.collider2D.enabled = true;
        while (sTime <= result.slide_time)
        {
            if (result.skip_cnt == 3)
                break;

            sTime += Time.deltaTime;
            x = result.width_size - (sTime / result.slide_time) * (result.width_size);
            result.rank_obj.transform.localPosition = new Vector3(x, y, z);
            yield return 0;
        }
        result.rank_obj.transform.localPosition = new Vector3(0, y, z);//誤差
        yield return 0;
    }

    /// <summary>
    /// Same path as CutInSlide, for time_obj: from -width_size to 0, cut short when skip_cnt is 4.
    /// The clear button collider is enabled again once it ends.
    /// </summary>
    IEnumerator TimeSlide()
    {
        float sTime = 0;
        float x = result.time_obj.transform.localPosition.x;
        float y = result.time_obj.transform.localPosition.y;
        float z = result.time_obj.transform.localPosition.z;

        result.btn_clear.collider2D.enabled = true;

        while (sTime <= result.slide_time)
        {
            if (result.skip_cnt == 4)
                break;

            sTime += Time.deltaTime;
            x = -1 * result.width_size + (sTime / result.slide_time) * (result.width_size);
            result.time_obj.transform.localPosition = new Vector3(x, y, z);
            yield return 0;
        }
        result.time_obj.transform.localPosition = new Vector3(0, y, z);//誤差
        result.btn_clear.collider2D.enabled = true;
        yield return 0;
    }

    /// <summary>
    /// Toggles the dark filter through light_flg. Turning it on recolours the curtains only if the
    /// locker light is lit, and moves the locker glow to z -0.52. Turning it off always restores
    /// the normal curtains and puts the glow back at z -0.02.
    /// </summary>
    public void LightSwitch()
    {
        if (!common.light_flg)
        {
            common.Bg_Filter.enabled = true;
            common.light_flg = true;
            
            //全スタンド標準装備のボタンON
            Curtain_Change(common.bg03_Light_flg);

            common.Bg03_Light_Glow.transform.localPosition = new Vector3(0f, 1.8f, -0.52f);
            
        }
        else if (common.light_flg)
        {
            common.Bg_Filter.enabled = false;
            common.light_flg = false;
            //全スタンド標準装備のボタンOFF
            Curtain_Change(false);

            common.Bg03_Light_Glow.transform.localPosition = new Vector3(0f, 1.8f, -0.02f);
        }
    }

    /// <summary>
    /// Acts only while light_flg is on. num 0 to 2 reads the matching mirror flag and num 3 the
    /// locker flag. A lit light hides the top-screen filter and disables its collider; an unlit one
    /// shows it, and num 3 also sets the curtain colours. Callers flip the flag before calling, so
    /// this sees the new state: Mirror_Light(1) turning flag 1 on hides the filter. Other values of
    /// num do nothing.
    /// </summary>
    public void LightSwitchAxu(int num)
    {
        //全スタンド標準装備プロシージャ
        if (common.light_flg)
        {
            //スタンド消した状態で他のボタン切り替えたらスタンドがもう一度光る
            if (num == 3)
            {
                if (!common.bg03_Light_flg)
                {
                    common.UpScreen_Filter.renderer.enabled = true;
                    common.UpScreen_Filter.collider.enabled = true;
                    Curtain_Change(false);
                }
                else if (common.bg03_Light_flg)
                {
                    common.UpScreen_Filter.renderer.enabled = false;
                    common.UpScreen_Filter.collider.enabled = false;
                    Curtain_Change(true);
                }
            }
            if (num == 0)
            {
                if (!common.bg04_Light_flg[0])
                {
                    common.UpScreen_Filter.renderer.enabled = true;
                    common.UpScreen_Filter.collider.enabled = true;
                }
                else if (common.bg04_Light_flg[0])
                {
                    common.UpScreen_Filter.renderer.enabled = false;
                    common.UpScreen_Filter.collider.enabled = false;
                }
            }
            if (num == 1)
            {
                if (!common.bg04_Light_flg[1])
                {
                    common.UpScreen_Filter.renderer.enabled = true;
                    common.UpScreen_Filter.collider.enabled = true;
                }
                else if (common.bg04_Light_flg[1])
                {
                    common.UpScreen_Filter.renderer.enabled = false;
                    common.UpScreen_Filter.collider.enabled = false;
                }
            }
            if (num == 2)
            {
                if (!common.bg04_Light_flg[2])
                {
                    common.UpScreen_Filter.renderer.enabled = true;
                    common.UpScreen_Filter.collider.enabled = true;
                }
                else if (common.bg04_Light_flg[2])
                {
                    common.UpScreen_Filter.renderer.enabled = false;
                    common.UpScreen_Filter.collider.enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Flips bg02_rack_flg and shows the matching rack sprite: _02 when the flag becomes true, _01
    /// when it becomes false.
    /// </summary>
    public void TVRack()
    {
        if(!common.bg02_rack_flg)
        {
            common.Up_Bg02_Rack.SetSprite("bg02_up_rack_02");
            common.bg02_rack_flg = true;
        }
        else
        {
            common.Up_Bg02_Rack.SetSprite("bg02_up_rack_01");
            common.bg02_rack_flg = false;
        }
    }

    /// <summary>
    /// Shows one of two left curtain sprites: entry 0 (found as Bg03_Curtain_Left_Open) when the
    /// flag turns true, or entry 2 (Left_Close) when it turns false. It enables the renderer and
    /// collider of the shown entry and disables both on the other, so only one has an active
    /// collider.
    /// </summary>
    public void Curtain_Left()
    {
        if(!common.bg03_curtain01_flg)
        {
            common.Bg03_Curtain[0].renderer.enabled = true;
            common.Bg03_Curtain[0].collider.enabled = true;

            common.Bg03_Curtain[2].renderer.enabled = false;
            common.Bg03_Curtain[2].collider.enabled = false;

            common.bg03_curtain01_flg = true;
        }
        else
        {
            common.Bg03_Curtain[2].renderer.enabled = true;
            common.Bg03_Curtain[2].collider.enabled = true;

            common.Bg03_Curtain[0].renderer.enabled = false;
            common.Bg03_Curtain[0].collider.enabled = false;

            common.bg03_curtain01_flg = false;
        }
    }
    /// <summary>
    /// Same toggle for the right curtain, using entries 1 and 3 with bg03_curtain02_flg.
    /// </summary>
    public void Curtain_Right()
    {
        if (!common.bg03_curtain02_flg)
        {
            common.Bg03_Curtain[1].renderer.enabled = true;
            common.Bg03_Curtain[1].collider.enabled = true;

            common.Bg03_Curtain[3].renderer.enabled = false;
            common.Bg03_Curtain[3].collider.enabled = false;

            common.bg03_curtain02_flg = true;
        }
        else
        {
            common.Bg03_Curtain[3].renderer.enabled = true;
            common.Bg03_Curtain[3].collider.enabled = true;

            common.Bg03_Curtain[1].renderer.enabled = false;
            common.Bg03_Curtain[1].collider.enabled = false;

            common.bg03_curtain02_flg = false;
        }
    }

    /// <summary>
    /// ライトスタンド切り替え
    /// カーテンの色チェンジ
    /// </summary>
    public void Curtain_Change(bool tog)
    {
        // true gives every curtain entry the _03/_04 sprites and z -0.54; false gives the _01/_02
        // sprites and z -0.04. Entries 0 and 1 share one sprite, and entries 2 and 3 share the
        // other.
        if (tog == true)
        {
            common.Bg03_Curtain[0].SetSprite("bg03_curtain_03");
            common.Bg03_Curtain[1].SetSprite("bg03_curtain_03");

            common.Bg03_Curtain[2].SetSprite("bg03_curtain_04");
            common.Bg03_Curtain[3].SetSprite("bg03_curtain_04");

            for(int i = 0; i < common.Bg03_Curtain.Length; i++)
            {
              common.Bg03_Curtain[i].transform.localPosition  = new Vector3(0f,0f,-0.54f);  
            }
        }
        else if (tog == false)
        {
            common.Bg03_Curtain[0].SetSprite("bg03_curtain_01");
            common.Bg03_Curtain[1].SetSprite("bg03_curtain_01");

            common.Bg03_Curtain[2].SetSprite("bg03_curtain_02");
            common.Bg03_Curtain[3].SetSprite("bg03_curtain_02");

            for(int i = 0; i < common.Bg03_Curtain.Length;i++)
            {
                common.Bg03_Curtain[i].transform.localPosition = new Vector3(0f,0f,-0.04f);
            }
        }
    }

    /// <summary>
    /// Flips the locker light flag and both of its glow renderers together, then calls
    /// LightSwitchAxu(3) with the new state to update the filter and curtains.
    /// </summary>
    public void Locker_Light()
    {
        if(!common.bg03_Light_flg)
        {
            common.Bg03_Light_Glow.renderer.enabled = true;
            common.Up_Bg03_Light.renderer.enabled = true;
            common.bg03_Light_flg = true;

            LightSwitchAxu(3);
        }
        else
        {
            common.Bg03_Light_Glow.renderer.enabled = false;
            common.Up_Bg03_Light.renderer.enabled = false;
            common.bg03_Light_flg = false;

            LightSwitchAxu(3);
        }
    }

    /// <summary>
    /// num must be a valid index into the three mirror arrays, which CommonFind sizes at 3;
    /// otherwise IndexOutOfRangeException is thrown. The flag is flipped before LightSwitchAxu(num)
    /// reads it.
    /// </summary>
    public void Mirror_Light(int num)
    {
        if(!common.bg04_Light_flg[num])
        {
            common.Bg04_LightGlow[num].renderer.enabled = true;
            common.Up_Bg04_Switch[num].renderer.enabled = true;
            common.bg04_Light_flg[num] = true;

            LightSwitchAxu(num);
        }
        else if(common.bg04_Light_flg[num])
        {
            common.Bg04_LightGlow[num].renderer.enabled = false;
            common.Up_Bg04_Switch[num].renderer.enabled = false;
            common.bg04_Light_flg[num] = false;

            LightSwitchAxu(num);
        }
    }

    /// <summary>
    /// Sets slide_time and width_size, then places stage and rank at +width_size and cut-in and
    /// time at -width_size. These are the start points from which the slides move toward 0.
    /// </summary>
    void InvokeAction()
    {
        result.slide_time = PlayerPrefs.GetFloat("slide", 1.5f);
        result.width_size = result.stage_obj.width;
        result.stage_obj.transform.localPosition = new Vector3(result.width_size, result.stage_obj.transform.localPosition.y, result.stage_obj.transform.localPosition.z);
        result.cutin_obj.transform.localPosition = new Vector3(result.width_size * -1, result.cutin_obj.transform.localPosition.y, result.cutin_obj.transform.localPosition.z);
        result.rank_obj.transform.localPosition = new Vector3(result.width_size, result.rank_obj.transform.localPosition.y, result.rank_obj.transform.localPosition.z);
        result.time_obj.transform.localPosition = new Vector3(result.width_size * -1, result.time_obj.transform.localPosition.y, result.time_obj.transform.localPosition.z);
    }

    /// <summary>
    /// Editor context-menu helper that fills the label and results references by scene object name.
    /// GameObject.Find returns null for a missing or inactive object, and the GetComponent call on
    /// it then throws NullReferenceException.
    /// </summary>
    [ContextMenu("Init")]
    void Init()
    {
        main_timer = GameObject.Find("TimerLabel").GetComponent<UILabel>();
        menu_timer = GameObject.Find("TimerMenuLabel").GetComponent<UILabel>();
        joint_timer = GameObject.Find("TimerJointLabel").GetComponent<UILabel>();
        result_timer = GameObject.Find("TimerResultLabel").GetComponent<UILabel>();

        //リザルトシーン2D用オブジェ
        result.obj = GameObject.Find("Result");
        result.result_bg = GameObject.Find("ResultBg").GetComponent<UI2DSprite>();
        result.stage_obj = GameObject.Find("ResultStage").GetComponent<UISprite>();
        result.cutin_obj = GameObject.Find("ResultCutIn").GetComponent<UI2DSprite>();
        result.rank_obj = GameObject.Find("ResultRank").GetComponent<UISprite>();
        result.time_obj = GameObject.Find("ResultTime").GetComponent<UISprite>();
        result.btn_clear = GameObject.Find("BtnClear").GetComponent<UISprite>();
        result.rank_evil = GameObject.Find("ResultRankEvil").GetComponent<UISprite>();
        result.rank_genius = GameObject.Find("ResultRankGenius").GetComponent<UISprite>();
        result.rank_fool = GameObject.Find("ResultRankFool").GetComponent<UISprite>();
        result.ResultStNum = GameObject.Find("StageNumResult").GetComponent<UILabel>();

        result.stage_base = GameObject.Find("ResultStageBase").GetComponent<UI2DSprite>();
        result.cutin_base = GameObject.Find("ResultCutInBase").GetComponent<UISprite>();
        result.time_base = GameObject.Find("ResultTimeBase").GetComponent<UI2DSprite>();
        result.rank_base = GameObject.Find("ResultRankBase").GetComponent<UI2DSprite>();
    }

    /// <summary>
    /// Editor helper that fills common by name, allocating four curtain entries and three of each
    /// mirror array. This also resets every mirror flag to false.
    /// </summary>
    [ContextMenu("Common")]
    void CommonFind()
    {
        //ラック
        common.Up_Bg02_Rack = GameObject.Find("Up_Bg02_Rack").GetComponent<tk2dSprite>();
        
        //カーテン
        common.Bg03_Curtain = new tk2dSprite[4];
        common.Bg03_Curtain[0] = GameObject.Find("Bg03_Curtain_Left_Open").GetComponent<tk2dSprite>();
        common.Bg03_Curtain[1] = GameObject.Find("Bg03_Curtain_Right_Open").GetComponent<tk2dSprite>();
        common.Bg03_Curtain[2] = GameObject.Find("Bg03_Curtain_Left_Close").GetComponent<tk2dSprite>();
        common.Bg03_Curtain[3] = GameObject.Find("Bg03_Curtain_Right_Close").GetComponent<tk2dSprite>();

        //ロッカー
        common.Bg03_Light_Glow = GameObject.Find("Bg03_Light_Glow").GetComponent<tk2dSprite>();
        common.Up_Bg03_Light  = GameObject.Find("Up_Bg03_Light").GetComponent<tk2dSprite>();

        //スイッチ
        common.Up_Bg04_Switch = new tk2dSprite[3];
        common.Bg04_LightGlow = new tk2dSprite[3];
        common.bg04_Light_flg = new bool[3];
        common.bg01_switch = GameObject.Find("Bg01_Switch").GetComponent<tk2dSprite>();
        for (int i = 0; i < 3; i++)
        {
            // Builds names from i + 1, so i = 0 looks up "Up_Bg04_Switch_01" and
            // "Bg04_LightGlow01".
            common.Up_Bg04_Switch[i] = GameObject.Find("Up_Bg04_Switch_0" + (i + 1)).GetComponent<tk2dSprite>();
            common.Bg04_LightGlow[i] = GameObject.Find("Bg04_LightGlow0" + (i + 1)).GetComponent<tk2dSprite>();
        }
        //暗幕
        common.Bg_Filter = GameObject.Find("Bg_Filter").GetComponent<SpriteRenderer>();
        //上画面フィルター用スプライト
        common.UpScreen_Filter = GameObject.Find("UpScreen_Filter").GetComponent<tk2dSprite>();
        
        //タイムオーバー演出用オブジェ
        TimeOver_Obj = GameObject.Find("TimeOver");
            
   }
}
