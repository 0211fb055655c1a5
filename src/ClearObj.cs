/*
 * Handles taps on the opened door's clear object. Awake caches the joint button and reads the ad
 * mode and level from PlayerPrefs. It also draws a random number that decides whether the
 * rectangle ad is delayed by one second. A tap or hover hides the banner, shows the joint button
 * and may show the rectangle ad. Two coroutines fade a sprite's alpha out or in and then invoke an
 * optional callback.
 */
using UnityEngine;
using System;
using System.Collections;


//扉のclearobjのscript(開いて次のフィールドへ)
public class ClearObj : MonoBehaviour
{
	GameObject JointObj;
	GameObject ToolBar;
	int StageNum;

	//モード取得
	string mode;
	//SkipAd用の乱数
	int random;
	//レベルチェック
	int revel;
	// Use this for initialization
	void Awake()
	{
		//ステージナンバーを取得
		if (Application.loadedLevelName.Contains("st")){
			// Parses everything after the first two characters, e.g. "st12" gives 12. A
			// non-numeric remainder makes int.Parse throw.
			StageNum = int.Parse(Application.loadedLevelName.Substring(2));
		}
		ToolBar = GameObject.Find("NGUI Root");
		JointObj = ToolBar.transform.Find("Joint").gameObject;
		mode = PlayerPrefs.GetString("admode","Yuru");
		revel = PlayerPrefs.GetInt("revel",4);
		if (revel == 4){
			// The integer Range excludes its upper bound, so level 4 gives 0 to 3, level 3 gives
			// 10 to 12 and any other level gives 100 or 101. OnMouseDown delays the ad when the
			// value is the lowest one, a chance of 1 in 4, 1 in 3 or 1 in 2.
			random = UnityEngine.Random.Range(0,4);
		}else if(revel == 3){
			random = UnityEngine.Random.Range(10,13);
		}else{
			random = UnityEngine.Random.Range(100,102);
		}
	}

	//扉タップ -> ドアムーブコール -> 消して次のstageへ
	public void OnMouseDown()
	{
		//ネンド消す
		Singleton<AdManager>.Instance.NendBannerHide ();
		//結合ボタン表示
		JointObj.SetActive(true);
		//広告
		if (AdManager.IsAd){
			//通常モード
			if (mode == "Normal"){
				//広告表示
				Singleton<AdManager>.Instance.RectangleShow();
			}else{
				//それ以外のモード
				if (random == 0 || random == 10 || random == 100){
					//遅延して広告表示
					Invoke("InvokeRectangle",1f);
				}else{
					//広告表示
					Singleton<AdManager>.Instance.RectangleShow();
				}
			}
		}
	}

	//ドア上を通過時表示
	public void OnMouseOver(){
		//ネンドバナー消す
		Singleton<AdManager>.Instance.NendBannerHide ();
		//結合ボタン表示
		JointObj.SetActive(true);
		//広告
		if(PlayerPrefs.GetString("adenable") == "adon"){
			//広告表示
			Singleton<AdManager>.Instance.RectangleShow();
		}
	}

	//徐々に透明になっていく
	public IEnumerator GoAlpha0( tk2dSprite sprite, float sec, Action cb ){
		float aTime = 0;
		while(aTime < sec){
			// aTime grows at half of real time, so the loop lasts about twice sec seconds while
			// alpha falls from sec toward 0.
			aTime += Time.deltaTime / 2;
			sprite.color = new Color ( sprite.color.r, sprite.color.g, sprite.color.b, ( sec - aTime) );
			yield return 0;
		}
		// The callback runs once, after the fade ends, and is skipped when null.
		if( cb != null ){ cb(); }
		yield return 0;
	}

	//徐々に見えていく
	public IEnumerator GoAlpha255( tk2dSprite sprite, float sec, Action cb ){
		float aTime = 0;
		while(aTime < sec){
			aTime += Time.deltaTime / 2;
			// Alpha rises as aTime/sec, from 0 up to 1.
			sprite.color = new Color ( sprite.color.r, sprite.color.g, sprite.color.b, ( aTime / sec) );
			yield return 0;
		}
		if( cb != null ){ cb(); }
		yield return 0;
	}

	//遅延処理用のメソッド
	void InvokeRectangle()
	{
		Singleton<AdManager>.Instance.RectangleShow();
	}

}
