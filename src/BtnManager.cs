/*
 * Button handlers that play a click sound, "pi" for opening or advancing and "close" for closing,
 * and then forward to GameManager. Scene changes are started as coroutines on this component, and
 * the joint button consults SubManager before clearing the stage.
 */
using UnityEngine;

public class BtnManager : MonoBehaviour {
	
	[SerializeField] private GameManager GM;
	[SerializeField] private SubManager Sub;
	public string upscreen_name;

	//左回転
	public void PreLeftMove(){
		AudioController.Play("pi");
		GM.LeftMove();
	}

	//右回転
	public void PreRightMove(){
		AudioController.Play("pi");
		GM.RightMove();
	}

	//セリフ送り
	public void PreTapBtn(){
		// Advances the dialogue without playing any sound, unlike the other handlers.
		GM.SerifuChange();
	}

	//セリフカード戻す
	public void PreBackBtn(){
		AudioController.Play("close");
		GM.BackBtnOnMouseDown(upscreen_name);
	}

	//ヒントコールメニューオープン
	public void PreMenuOpen(){
		AudioController.Play("pi");
		GM.MenuOn();
	}

	//ヒントコールメニュークローズ
	public void PreMenuClose(){
		AudioController.Play("close");
		GM.MenuOff();
	}

	//ヒントオープン
	public void PreHintOpen(){
		AudioController.Play("pi");
		GM.HintOn();
	}

	//ヒントクローズ
	public void PreHintClose(){
		AudioController.Play("close");
		GM.HintOff();
	}

	//ホーム
	public void GoHome(){
		AudioController.Play("pi");
		// SceneMove runs as a coroutine owned by this component, so it stops if this object is
		// disabled or destroyed before it finishes.
		StartCoroutine(GM.SceneMove("title"));
	}

	//ステージセレクト
	public void GoSelect(){
		AudioController.Play("pi");
		StartCoroutine(GM.SceneMove("StageSelect"));	
	}

	//結合
	public void GoJoint(){
		AudioController.Play("pi");
		// When next_flg is false, the stage is not cleared. The clear button's collider is
		// switched off and skip_cnt is incremented instead.
		if(Sub.next_flg){
			GM.StageClear();
		}else{
			Sub.result.btn_clear.collider2D.enabled = false;
			Sub.result.skip_cnt++;
		}
	}

	//次のシーンへ
	public void GoNext(){
		AudioController.Play("pi");
		StartCoroutine(GM.SceneMove("next"));
	}

	//リトライ
	public void GoRetry(){
		AudioController.Play("pi");
		StartCoroutine(GM.SceneMove("retry"));
	}

	//エンディング
	public void GoEnding(){
		AudioController.Play("pi");
		StartCoroutine(GM.SceneMove("ending"));
	}

}
