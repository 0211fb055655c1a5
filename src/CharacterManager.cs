/*
 * Shows and hides the character portrait together with the dialogue frame, and picks which
 * portrait sprite, name plate and expression are visible. CharaOn activates both objects and then
 * applies position, character and face in that order. Each step first turns sprites off and then
 * enables the one chosen by its string argument, so every call resets what the previous call
 * showed.
 */
using UnityEngine;

public class CharacterManager : MonoBehaviour {
	
	[SerializeField] private GameManager GM;
	[SerializeField] private GameObject CharacterObj;
	[SerializeField] private GameObject SerifuFrameObj;
	[SerializeField]
	private Character chara;
	//初期化[喜衣用]
	public void CharaOn(string Character,string Position){
		CharacterObj.SetActive(true);
		SerifuFrameObj.SetActive(true);
		CharaPosition(Position);
		// The same string is passed to CharaSelect and to CharaFaceChange, so it must contain the
		// character's name and also exactly match a face case. For example, "aya_normal" turns on
		// the aya sprite and sets the right-hand plate to tool_name_aya.
		CharaSelect(Character);
		CharaFaceChange(Character);
	}
	//[喜衣用]
	public void CharaOff(){
		CharacterObj.SetActive(false);
		SerifuFrameObj.SetActive(false);
	}
	public void CharaSelect(string CharaName){
		chara.kii_sprt.enabled = false;
		chara.aya_sprt.enabled = false;
		if (CharaName.Contains("kii")){
			chara.kii_sprt.enabled = true;
		}else if(CharaName.Contains("aya")){
			chara.aya_sprt.enabled = true;
		}else if(CharaName.Contains("kyuu")){
			// kyuu is drawn with the aya sprite. CharaFaceChange tells the two apart by swapping
			// the sprite name and the name plate.
			chara.aya_sprt.enabled = true;
		}else{
			Debug.Log("Error Dont Select Charactor");
		}
	}

	[System.Serializable]
	private struct Character {
		public UISprite kii_sprt;
		public UISprite aya_sprt;
		public UISprite CharaNameLeft_sprt;
		public UISprite CharaNameRight_sprt;
	}

	//座標
	public void CharaPosition(string pos){
		chara.CharaNameLeft_sprt.enabled = false;
		chara.CharaNameRight_sprt.enabled = false;
		switch(pos){
		case ("Left"):
			chara.CharaNameLeft_sprt.enabled = true;
			break;
		case ("Right"):
			chara.CharaNameRight_sprt.enabled = true;
			break;
		// Center, or any unmatched string, leaves both name plates off, because both were disabled
		// above.
		case ("Center"):
			break;
		}
	}

	//表情変化
	public void CharaFaceChange(string FaceName)
	{
		switch(FaceName){
		//喜衣
		case ("kii_normal"):
			// kii faces change only the portrait and keep the name plate's current sprite.
			chara.kii_sprt.spriteName = "kii_normal";
			break;
		case ("kii_happy"):
			chara.kii_sprt.spriteName = "kii_happy";
			break;
		case ("kii_surprise"):
			chara.kii_sprt.spriteName = "kii_surprise";
			break;
		case ("kii_confuse"):
			chara.kii_sprt.spriteName = "kii_confuse";
			break;
		case ("kii_angry"):
			chara.kii_sprt.spriteName = "kii_angry";
			break;
		case ("kii_cry"):
			chara.kii_sprt.spriteName = "kii_cry";
			break;
		case ("kii_decision"):
			chara.kii_sprt.spriteName = "kii_decision";
			break;
		case ("kii_despair"):
			chara.kii_sprt.spriteName = "kii_despair";
			break;
		case ("kii_shout"):
			chara.kii_sprt.spriteName = "kii_shout";
			break;
		case ("kii_evil"):
			chara.kii_sprt.spriteName = "kii_evil";
			break;
			//アヤ
		case ("aya_normal"):
			chara.aya_sprt.spriteName = "aya_normal";
			chara.CharaNameRight_sprt.spriteName = "tool_name_aya";
			break;
			//キュウ
		case ("kyuu_normal"):
			chara.aya_sprt.spriteName = "kyuu_normal";
			chara.CharaNameRight_sprt.spriteName = "tool_name_kyuu";
			break;
		// An unknown face also hides both plates, overriding whatever CharaPosition has just
		// enabled.
		default:
			Debug.Log("NoSprite:"+FaceName);
			chara.CharaNameLeft_sprt.enabled = false;
			chara.CharaNameRight_sprt.enabled = false;
			break;
		}
	}

	
}
