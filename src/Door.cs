/*
 * Door logic for a stage. Start caches scene objects by name. Flg records whether the puzzle is
 * solved. DoorMove then either opens the door and, half a second later, enables the clear object's
 * collider, or shows the despair face and raises the dialogue card.
 */
using UnityEngine;
using System.Collections;


//d = door, dm = doormanager 扉のオブジェクトに貼り付けてあるscript
public class Door : MonoBehaviour
{
	GameObject Manager;
	GameObject BtnManager;
	GameObject ClearObj;
	CharacterManager CM;
	bool ClearFlg;
	public tk2dSprite DoorSprite;
	int StageNo; //ステージナンバー

	void Start()
	{
		//ステージナンバーを取得
		StageNo = int.Parse(Application.loadedLevelName.Substring(2));
		Manager = GameObject.Find("Manager");
		BtnManager = GameObject.Find("BtnManager");
		ClearObj = GameObject.Find("ClearObj");
		CM = GameObject.Find("CharacterManager").GetComponent<CharacterManager>();
		//ドアのspriteを取得
		DoorSprite = GameObject.Find("Door").GetComponent<tk2dSprite>();
	}

	//真偽値代入
	public void Flg(bool clearstat)
	{
		// Sets ClearFlg to clearstat.
		if (clearstat == false)
		{
			ClearFlg = false;
		}
		else if (clearstat == true)
		{
			ClearFlg = true;
		}
	}

	//クリア判定
	IEnumerator DoorMove() {	
		if (ClearFlg == true)
		{
			//SE再生
			Singleton<SoundManager>.Instance.PlaySE("ドアが開く音");
			//コライダーオフにして多重押し防止
			this.collider.enabled = false;
			//ドア開くアニメーション
			if (StageNo == 30)
			{
				DoorSprite.SetSprite("30_door_open");
			}
			else
			{
				DoorSprite.SetSprite("2_door_open");
			}
			//30ステージのみテンキー消す
			if(GameObject.Find("Stage/Bg2/Bg2_Wall/TenkeySS")){GameObject.Find("Stage/Bg2/Bg2_Wall/TenkeySS").SetActive(false);} 
			// After half a second the clear object's collider is enabled, so ClearObj's tap
			// handler can then receive the tap.
			yield return new WaitForSeconds(0.5f);
			//クリアオブジェ判定有効
			this.ClearObj.collider.enabled = true;				
		}
		else if (ClearFlg == false)
		{
			//失敗セリフ
			CM.CharaFaceChange("kii_despair");
			//セリフカードを奥から手前へ
			this.BtnManager.SendMessage("UpScreen", "SerifuUp");
		}
	}
}
