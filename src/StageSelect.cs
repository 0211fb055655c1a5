/*
 * Runs the stage select screen. On start it hides the ads and stops the music, then makes stage
 * buttons 0 to 9 opaque and enables their 2D colliders. Each saved key "StageNo1" to "StageNo9"
 * also re-enables the button at that same index. Each GoStageNN handler plays a tap sound and
 * starts FadeOutAnime with scene "StNN". FadeOutAnime fades Fade_SS in and then loads that scene.
 * StageObj and StageActive must hold at least ten entries, or the loops index out of range.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class StageSelect : MonoBehaviour {

	public GameObject[] StageObj;
	public UISprite[] StageActive;
	public UISprite[] StageActiveClear;
	private int TagetStageNum;
	private int StageCount;
	public UISprite Fade_SS;

	public GameObject Loding;

	void Start () {
		Singleton<AdManager>.Instance.NendBannerHide( string.Empty );
		Singleton<AdManager>.Instance.IconHide();
		Singleton<AdManager>.Instance.RectangleHide( string.Empty );
		AudioController.StopMusic();
		// Indices 0 to 9 are all set opaque and clickable here, whatever is saved.
		for(int i = 0; i < 10; i++){
			StageActive[i].color=new Color(1f, 1f, 1f, 1f);
			StageObj[i].collider2D.enabled = true;
		}
		StageActive[0].color=new Color(1f, 1f, 1f, 1f);
		StageObj[0].collider2D.enabled = true;			

		// Although the loop runs 25 times, the i < 9 guard limits its effect to i = 0 to 8, which
		// touches buttons 1 to 9. Example: if "StageNo3" exists, then i = 2 and button 3 is
		// enabled.
		for(int i = 0; i < 25; i++){
			if( PlayerPrefs.HasKey( "StageNo" + (i+1) ) && i < 9){
				StageActive[i+1].color=new Color(1f, 1f, 1f, 1f);
				StageObj[i+1].collider2D.enabled = true;
			}
		}
	}
	
	public void GoHome()
	{
		Debug.Log ("Home");
		AudioController.Play ("btn_tap");
		Application.LoadLevel ("Title");
	}

	public void GoStage01()
	{
		AudioController.Play ("btn_tap");
		StartCoroutine( FadeOutAnime(0.5f,"St01") );
	}
	
	public void GoStage02()
	{
		AudioController.Play ("btn_tap");
		StartCoroutine( FadeOutAnime(0.5f,"St02") );
	}
	
	public void GoStage03()
	{
		AudioController.Play ("btn_tap");
		StartCoroutine( FadeOutAnime(0.5f,"St03") );
	}
	
	public void GoStage04()
	{
		AudioController.Play ("btn_tap");
		StartCoroutine( FadeOutAnime(0.5f,"St04") );
	}
	public void GoStage05()
	{
		AudioController.Play ("btn_tap");
		StartCoroutine( FadeOutAnime(0.5f,"St05") );
	}
	
	public void GoStage06()
	{
		AudioController.Play ("btn_tap");
		StartCoroutine( FadeOutAnime(0.5f,"St06") );
	}
	
	public void GoStage07()
	{
		AudioController.Play ("btn_tap");
		StartCoroutine( FadeOutAnime(0.5f,"St07") );
	}
	
	public void GoStage08()
	{
		AudioController.Play ("btn_tap");
		StartCoroutine( FadeOutAnime(0.5f,"St08") );
	}
	
	public void GoStage09()
	{
		AudioController.Play ("btn_tap");
		StartCoroutine( FadeOutAnime(0.5f,"St09") );
	}
	public void GoStage10()
	{
		AudioController.Play ("btn_tap");
		StartCoroutine( FadeOutAnime(0.5f,"St10") );
	}
	
	public void GoStage11()
	{
		AudioController.Play ("btn_tap");
		StartCoroutine( FadeOutAnime(0.5f,"St11") );
	}
	
	public void GoStage12()
	{
		AudioController.Play ("btn_tap");
		StartCoroutine( FadeOutAnime(0.5f,"St12") );
	}
	
	public void GoStage13()
	{
		AudioController.Play ("btn_tap");
		StartCoroutine( FadeOutAnime(0.5f,"St13") );
	}
	
	public void GoStage14()
	{
		AudioController.Play ("btn_tap");
		StartCoroutine( FadeOutAnime(0.5f,"St14") );
	}
	public void GoStage15()
	{
		AudioController.Play ("btn_tap");
		StartCoroutine( FadeOutAnime(0.5f,"St15") );
	}
	
	public void GoStage16()
	{
		AudioController.Play ("btn_tap");
		StartCoroutine( FadeOutAnime(0.5f,"St16") );
	}
	
	public void GoStage17()
	{
		AudioController.Play ("btn_tap");
		StartCoroutine( FadeOutAnime(0.5f,"St17") );
	}
	
	public void GoStage18()
	{
		AudioController.Play ("btn_tap");
		StartCoroutine( FadeOutAnime(0.5f,"St18") );
	}
	
	public void GoStage19()
	{
		AudioController.Play ("btn_tap");
		StartCoroutine( FadeOutAnime(0.5f,"St19") );
	}
	public void GoStage20()
	{
		AudioController.Play ("btn_tap");
		StartCoroutine( FadeOutAnime(0.5f,"St20") );
	}
	
	public void GoStage21()
	{
		AudioController.Play ("btn_tap");
		StartCoroutine( FadeOutAnime(0.5f,"St21") );
	}
	
	public void GoStage22()
	{
		AudioController.Play ("btn_tap");
		StartCoroutine( FadeOutAnime(0.5f,"St22") );
	}
	
	public void GoStage23()
	{
		AudioController.Play ("btn_tap");
		StartCoroutine( FadeOutAnime(0.5f,"St23") );
	}
	
	public void GoStage24()
	{
		AudioController.Play ("btn_tap");
		StartCoroutine( FadeOutAnime(0.5f,"St24") );
	}
	
	public void GoStage25()
	{
		AudioController.Play ("btn_tap");
		StartCoroutine( FadeOutAnime(0.5f,"St25") );
	}

	/// <summary>
	/// The overlay's collider is enabled before the fade starts. Alpha then rises as aTime / sec,
	/// and the scene loads only after the loop ends. Time advances at half speed, so with sec = 0.5
	/// at 60 fps each frame adds about 0.0083 and the fade takes about 1 s.
	/// </summary>
	public IEnumerator FadeOutAnime(float sec, string st_num){
		float aTime = 0;
		Fade_SS.collider2D.enabled = true;
		while(aTime < sec){
			aTime+=Time.deltaTime/2;
			Fade_SS.color = new Color(Fade_SS.color.r,Fade_SS.color.g,Fade_SS.color.b,aTime/sec);
			yield return 0;
		}
		// st_num is a scene name such as "St07", passed directly to LoadLevel.
		Application.LoadLevel (st_num);
		yield return 0;
	}
}
