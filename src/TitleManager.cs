/*
 * Drives the title scene. Start clears the NGUI fade, unlocks ending doors from saved PlayerPrefs
 * flags, shows the ActPackage panel when it allows it and hides the banner. If the scene was
 * entered from an ending, Start also reopens the collection. A new game wipes the save keys and
 * plays the opening dialogue, where SerifuChange and SerifuProcessing step through the serifu list
 * with SerifuCnt as the shared cursor. Continue maps the saved stage number to a scene name, and
 * the ending buttons write flags that Start reads on the way back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TitleManager : MonoBehaviour
{
    public GameManager GM;
    public CharacterManager CM;
    public ItemManager IM;
    public BtnManager BM;
    public SubManager Sub;
    public NGUIFade Fade;

    //仕掛品
    public GameObject BtnTap;
    public GameObject UpscreenCloseBtn;

    //会話
    public UILabel SerifuLabel;
    public TextList serifu;
    /// <summary>
    /// Index of the next serifu entry to show. It starts at 0 and only SerifuProcessing changes it.
    /// </summary>
    int SerifuCnt;

    private bool clear_flg;

    public ActPackage actpackage;

    public GameObject Opening;
    public GameObject Title;
    public GameObject BottomToolbar;
    public GameObject Overwrite;
    public GameObject Collection;
    public GameObject Memo;
    public GameObject MemoBtn;
    public UISprite[] RankDoor;

    // Use this for initialization
    void Start()
    {
        Fade.UIFadeOff();
        RankCheck();

        if (actpackage.EnableDisplay())
        {
            actpackage.Display();
        }
        Singleton<AdManager>.Instance.BannerHide(string.Empty);

        // GoEnding* sets EndingMode to on before leaving. Clearing it here makes the collection
        // reopen only once, on the first return from the ending.
        if (PlayerPrefs.GetString("EndingMode", "off") == "on")
        {
            PlayerPrefs.SetString("EndingMode", "off");
            PreCollectionBtn();
            PreCloseBtn();
        }
    }

    public void SerifuChange()
    {
        // Looks one entry ahead. If the next entry is marked End, the current line is the last
        // one, so the tap button is swapped for the close button. The list must hold an entry at
        // SerifuCnt + 1 on every call.
        if (serifu.data[SerifuCnt + 1].character.ToString() == "End")
        {
            SerifuProcessing(SerifuCnt, serifu);
            BtnTap.SetActive(false);
            UpscreenCloseBtn.SetActive(true);
        }
        else
        {
            BtnTap.SetActive(true);
            UpscreenCloseBtn.SetActive(false);
            SerifuProcessing(SerifuCnt, serifu);
        }
    }

    private void SerifuProcessing(int num, TextList text)
    {
        string position = text.data[num].position.ToString();
        string actor = text.data[num].character.ToString();

        // Positions other than Left, Right and Center leave the anchors and pivot from the
        // previous line in place. ResetAndUpdateAnchors is called after the offsets are set so
        // that NGUI applies them.
        if (position == "Left")
        {
            SerifuLabel.leftAnchor.absolute = 152;
            SerifuLabel.rightAnchor.absolute = 0;
            SerifuLabel.ResetAndUpdateAnchors();
            SerifuLabel.pivot = UIWidget.Pivot.TopLeft;
        }
        else if (position == "Right")
        {
            SerifuLabel.leftAnchor.absolute = 11;
            SerifuLabel.rightAnchor.absolute = -141;
            SerifuLabel.ResetAndUpdateAnchors();
            SerifuLabel.pivot = UIWidget.Pivot.TopLeft;
        }
        else if (position == "Center")
        {
            // Center uses equal insets (76 and -76) with a Top pivot, so the text is centred
            // between them. Left and Right use a TopLeft pivot.
            SerifuLabel.leftAnchor.absolute = 76;
            SerifuLabel.rightAnchor.absolute = -76;
            SerifuLabel.ResetAndUpdateAnchors();
            SerifuLabel.pivot = UIWidget.Pivot.Top;
        }
        CM.CharaOn(actor, position);

        SerifuLabel.text = text.data[num].Text;

        // An action number of 0 means the line has no action.
        if (text.data[num].num != 0)
        {
            TextActction(text.data[num].num);
        }

        // After this increment SerifuCnt points at the next entry, so the next SerifuChange shows
        // that entry and looks one past it.
        SerifuCnt++;
    }

    private void TextActction(int num)
    {
        switch (num)
        {
            default:
                break;
        }
    }

    private void GimmicAction(string GimmicName)
    {
        switch (GimmicName)
        {
            default:
                break;
        }
    }

    public void TapBtnAction()
    {
    }

    public void BackBtnAction()
    {
        // The back button only leaves for St01 after exactly eight SerifuProcessing calls have
        // run; at any other count a press does nothing.
        if (SerifuCnt == 8)
        {
            BottomToolbar.SetActive(false);
            Application.LoadLevel("St01");
        }
    }

    public void RedirectedOnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.name == string.Empty)
        {
        }
    }

    public void RedirectedOnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name.Contains(string.Empty))
        {
        }
    }

    void RankCheck()
    {
        // Each flag defaults to no, so a fresh install leaves every door locked. RankDoor must
        // hold at least six entries, ordered S, A, B, C, D, E. Unlocking swaps the sprite and
        // enables the 2D collider so the door can be tapped.
        if (PlayerPrefs.GetString("AllClear", "no") == "yes")
        {
            MemoBtn.SetActive(true);
        }
        if (PlayerPrefs.GetString("RankS", "no") == "yes")
        {
            RankDoor[0].spriteName = "edlist_unlock";
            RankDoor[0].collider2D.enabled = true;
        }
        if (PlayerPrefs.GetString("RankA", "no") == "yes")
        {
            RankDoor[1].spriteName = "edlist_unlock";
            RankDoor[1].collider2D.enabled = true;
        }
        if (PlayerPrefs.GetString("RankB", "no") == "yes")
        {
            RankDoor[2].spriteName = "edlist_unlock";
            RankDoor[2].collider2D.enabled = true;
        }
        if (PlayerPrefs.GetString("RankC", "no") == "yes")
        {
            RankDoor[3].spriteName = "edlist_unlock";
            RankDoor[3].collider2D.enabled = true;
        }
        if (PlayerPrefs.GetString("RankD", "no") == "yes")
        {
            RankDoor[4].spriteName = "edlist_unlock";
            RankDoor[4].collider2D.enabled = true;
        }
        if (PlayerPrefs.GetString("RankE", "no") == "yes")
        {
            RankDoor[5].spriteName = "edlist_unlock";
            RankDoor[5].collider2D.enabled = true;
        }
    }


    public IEnumerator GoAlpha0(tk2dSprite sprite, float sec)
    {
        float aTime = 0f;
        while (aTime < sec)
        {
            aTime += Time.deltaTime / 2.0f;
            // Alpha here is sec - aTime, not a ratio. With sec = 1 it falls from 1 to 0 over about
            // two seconds. With sec = 2 it starts near 2, drops to 1 only after two seconds and
            // reaches 0 after four.
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, sec - aTime);
            yield return 0;
        }
        yield return 0;
    }

    public IEnumerator GoAlpha255(tk2dSprite sprite, float sec)
    {
        float aTime = 0f;
        while (aTime < sec)
        {
            aTime += Time.deltaTime / 2.0f;
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);
            yield return 0;
        }
        yield return 0;
    }

    public void PreStartBtn()
    {
        Overwrite.SetActive(true);
    }

    public void PreContinue()
    {
        // 100 is the default when no save exists, and it starts a new run at St01. Values below 9
        // load the next stage with a leading zero, so 3 loads St04. 10 reloads St10, and other
        // values load the next stage without padding, so 9 loads St10 and 11 loads St12.
        int savedStage = PlayerPrefs.GetInt("save", 100);

        if (savedStage == 100)
        {
            Application.LoadLevel("St01");
        }
        else if (savedStage < 9)
        {
            Application.LoadLevel("St0" + (savedStage + 1));
        }
        else if (savedStage == 10)
        {
            Application.LoadLevel("St10");

        }
        else
        {
            Application.LoadLevel("St" + (savedStage + 1));
        }
    }

    public void PreYesBtn()
    {
        Overwrite.SetActive(false);

        Opening.SetActive(true);
        Title.SetActive(false);
        BottomToolbar.SetActive(true);


        // The buttons are set before SerifuChange, which then sets them again from its look-ahead.
        GM.UpScreen("TextUp", "Upscreen");
        UpscreenCloseBtn.SetActive(false);
        BtnTap.SetActive(true);
        SerifuChange();
        Singleton<AdManager>.Instance.BannerHide(string.Empty);
        AudioController.Stop("title");
        Sub.TimerReset();

        // Removes rank1 to rank10, which are separate from the RankS to RankE flags that RankCheck
        // reads, so ending unlocks survive a new game. Deleting save makes PreContinue fall back
        // to 100 and load St01.
        for (int i = 0; i < 10; i++)
        {
            PlayerPrefs.DeleteKey("rank" + (i + 1));
        }

        PlayerPrefs.DeleteKey("save");
    }
    public void PreNoBtn()
    {
        Overwrite.SetActive(false);
    }

    public void PreCloseBtn()
    {
        // Start also calls this when returning from an ending, so the title music starts and the
        // panel closes there too.
        AudioController.PlayMusic("title");
        actpackage.Close();
    }
    public void PreCollectionBtn()
    {
        Collection.SetActive(true);
    }

    public void PreCollectionCloseBtn()
    {
        Collection.SetActive(false);
    }

    public void PreMemoBtn()
    {
        Memo.SetActive(true);
    }

    public void PreMemoCloseBtn()
    {
        Memo.SetActive(false);
    }
    public void GoEndingS()
    {
        // Start reads and clears EndingMode when this scene loads again. AllClearRank records
        // which ending was chosen, here S. The five methods below differ only in this letter.
        PlayerPrefs.SetString("EndingMode", "on");
        PlayerPrefs.SetString("AllClearRank", "S");
        StartCoroutine(GM.SceneMove("ending"));
    }
    public void GoEndingA()
    {
        PlayerPrefs.SetString("EndingMode", "on");
        PlayerPrefs.SetString("AllClearRank", "A");
        StartCoroutine(GM.SceneMove("ending"));
    }
    public void GoEndingB()
    {
        PlayerPrefs.SetString("EndingMode", "on");
        PlayerPrefs.SetString("AllClearRank", "B");
        StartCoroutine(GM.SceneMove("ending"));
    }
    public void GoEndingC()
    {
        PlayerPrefs.SetString("EndingMode", "on");
        PlayerPrefs.SetString("AllClearRank", "C");
        StartCoroutine(GM.SceneMove("ending"));
    }
    public void GoEndingD()
    {
        PlayerPrefs.SetString("EndingMode", "on");
        PlayerPrefs.SetString("AllClearRank", "D");
        StartCoroutine(GM.SceneMove("ending"));
    }
    public void GoEndingE()
    {
        PlayerPrefs.SetString("EndingMode", "on");
        PlayerPrefs.SetString("AllClearRank", "E");
        StartCoroutine(GM.SceneMove("ending"));
    }

    IEnumerator SceneMove()
    {
        yield return StartCoroutine(GM.StageFadeOut());
    }

    /// <summary>
    /// The ten test methods load stage scenes directly by lowercase names, without reading or
    /// writing any save key.
    /// </summary>
    public void test1()
    {
        Application.LoadLevel("st01");
    }

    public void test2()
    {
        Application.LoadLevel("st02");
    }

    public void test3()
    {
        Application.LoadLevel("st03");
    }

    public void test4()
    {
        Application.LoadLevel("st04");
    }

    public void test5()
    {
        Application.LoadLevel("st05");
    }

    public void test6()
    {
        Application.LoadLevel("st06");
    }

    public void test7()
    {
        Application.LoadLevel("st07");
    }

    public void test8()
    {
        Application.LoadLevel("st08");
    }

    public void test9()
    {
        Application.LoadLevel("st09");
    }

    public void test10()
    {
        Application.LoadLevel("st10");
    }
}
