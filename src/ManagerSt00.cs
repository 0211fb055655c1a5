/*
 * Runs the opening of a stage scene. Start initialises the timer through Sub and calls its light
 * switch, then a coroutine keeps both UI buttons hidden for 3.5 seconds before it calls the light
 * switch again, starts the timer and shows the buttons. SerifuChange passes the action code from
 * TM to a handler and then advances TM's text. Two coroutines fade a tk2dSprite's alpha over time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class ManagerSt00 : MonoBehaviour
{
    //Instance
    public GameManager GM;
    public CharacterManager CM;
    public ItemManager IM;
    public BtnManager BM;
    public TextManager TM;
    public SubManager Sub;

    //仕掛品
    public GameObject BtnTap;
    public GameObject UpscreenCloseBtn;
    public GameObject BottomToolbar;

    public GameObject[] uibtn = new GameObject[2];

    // Use this for initialization
    void Start()
    {
        Sub.TimerInit();
        Sub.LightSwitch();

        // The coroutine is started by its string name, so renaming _Start without updating this
        // string stops it from running.
        StartCoroutine("_Start");
    }

    IEnumerator _Start()
    {
        uibtn[0].SetActive(false);
        uibtn[1].SetActive(false);
        // TimerStart is called only after this delay, so for these 3.5 seconds the buttons stay
        // hidden and the timer has not been started.
        yield return new WaitForSeconds(3.5f);
        Sub.LightSwitch();
        Sub.TimerStart();
        uibtn[0].SetActive(true);
        uibtn[1].SetActive(true);
    }

    public void SerifuChange()
    {
        TextActction(TM.SetAction());
        TM.TextChange(0);
    }

    private void TextActction(int action)
    {
        switch (action)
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

    /// <summary>
    /// Same timing as in TitleManager: halved deltaTime makes the fade last 2 × sec seconds, going
    /// from alpha 1 to 0.
    /// </summary>
    public IEnumerator GoAlpha0(tk2dSprite sprite, float sec)
    {
        float aTime = 0f;
        while (aTime < sec)
        {
            aTime += Time.deltaTime / 2.0f;
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1 - aTime / sec);
            yield return 0;
        }
        yield return 0;
    }

    public IEnumerator GoAlpha255(tk2dSprite sprite, float sec)
    {
        // Fades alpha from 0 up to 1. With sec = 1 at 60 frames per second, each frame adds 1/120,
        // so the fade takes about 120 frames, which is two seconds. A sec of 0 skips the loop and
        // leaves the color unchanged.
        float aTime = 0f;
        while (aTime < sec)
        {
            aTime += Time.deltaTime / 2.0f;
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);
            yield return 0;
        }
        yield return 0;
    }
}
