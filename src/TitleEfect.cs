using UnityEngine;

/// <summary>
/// Holds sprite and flag arrays set in the Inspector; there is no logic here.
/// </summary>
public class TitleEfect : MonoBehaviour {

	public tk2dSprite[] ManSprite;

	public bool[] EffectFlg;

	// Use this for initialization
	void Start () {
	}
}
