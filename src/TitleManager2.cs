/*
 * Runs a title menu. Start shows the ActPackage panel when allowed, reads the review URL from
 * PlayerPrefs with a fallback and builds an escaped mail subject. When ads are on it shows the
 * lower banner; when they are off it disables FadeBg's collider. The start and select buttons fade
 * FadeBg in and then load Opening or StageSelect, and the review button opens the store page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TitleManager2 : MonoBehaviour
{
    //仕掛品
    public string email = "None";
    public ActPackage actpackage;
    public string subject;
    private string StorURL;
    private string TelmerexURL;
    public GameObject ReviewPopUpObj;
    private int ReviewDispNum;
    public UISprite FadeBg;
    public GameObject Loding;

	// Use this for initialization
	void Start () 
    {
        // アクトパッケージ ここから ========
        if (actpackage.EnableDisplay())
        {
            actpackage.Display();
        }
        // ========== ここまで

        // レビュー関係 ここから ========
        ReviewDispNum = PlayerPrefs.GetInt("reviewdisp", 0);
		StorURL = PlayerPrefs.GetString("reviewurl", "http://store.example/review");
        // ========== ここまで

        // メールの件名 ここから ========
        email = "report@mail.example";
        subject = "Room West：不具合報告";
		// EscapeURL turns spaces into plus signs, which mail clients show literally, so they are
		// rewritten as %20. The version suffix is added after escaping.
		subject = WWW.EscapeURL(subject).Replace("+", "%20");
		subject += "ver101";
		// ========== ここまで

        // 追加分 ここから ========
        if (AdManager.IsAd)
        {
            Singleton<AdManager>.Instance.BannerShow ("下段バナー");

            if (Singleton<AdManager>.Instance != null)
            {
                Singleton<AdManager>.Instance.BannerShow ("下段バナー");
            }
        }
        else if(!AdManager.IsAd)
        {
            FadeBg.collider2D.enabled = false;
        }
        // ========== ここまで
	}

    void Awake()
    {
    }

    public void OnCloseBtn()
    {
        AudioController.Play("btn_tap");

        // GoCollection enables FadeBg's collider; this method disables it, and so does Start when
        // ads are off.
        FadeBg.collider2D.enabled = false;

        actpackage.Close();
    }

    public void GoStart()
    {
        AudioController.Play("btn_tap");

        // The last argument picks the scene loaded after the fade: 1 for Opening, 2 for
        // StageSelect.
        StartCoroutine(GoAlpha255(FadeBg, 1f, 1));
    }

    public void GoSelect()
    {
        AudioController.Play("btn_tap");

        StartCoroutine(GoAlpha255(FadeBg, 1f, 2));
    }

    public void GoReview()
    {
        AudioController.Play("btn_tap");
        this.Review("Review");
    }

    public void GoCollection()
    {
        AudioController.Play("btn_tap");
        FadeBg.collider2D.enabled = true;
    }

    public void GoMiniGame()
    {
        AudioController.Play("btn_tap");
    }

    // レビュー
    private void Review(string menu)
    {
        switch (menu)
        {
            case "Review":
                // Both branches open the store page, and the first visit also stores ReviewFin =
                // 1. GetInt returns 0 when the key is missing.
                if (PlayerPrefs.GetInt("ReviewFin") != 1)
                {
                    PlayerPrefs.SetInt("ReviewFin", 1);
                    
                    // ブラウザ起動 
                    Application.OpenURL(StorURL);
                }
                else if (PlayerPrefs.GetInt("ReviewFin") == 1)
                {
                    // ブラウザ起動 
                    Application.OpenURL(StorURL);
                }
                break;

            case "Report":
                // メール起動 
                Application.OpenURL("mailto:" + email + "?subject="+subject);

                break;
        }
    }

    public IEnumerator GoAlpha255(UISprite sprite, float sec, int num)
    {
        float aTime = 0f;
        while (aTime < sec)
        {
            aTime += Time.deltaTime / 2.0f;
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);
            yield return 0;
        }

        // Loading starts only after the full fade, about 2 × sec seconds. Any num other than 1 or
        // 2 just leaves FadeBg opaque.
        if (num == 1)
        {
            Application.LoadLevel("Opening");
        }
        else if (num == 2)
        {
            Application.LoadLevel("StageSelect");
        }

        yield return 0;
    }
}
