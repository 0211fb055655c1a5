/*
 * Holds a stage number; its Start and HintView methods are empty.
 */
using UnityEngine;

public class HintBtn : MonoBehaviour {

	public int StageNo;

	void Start() {
		
	}

	void HintView() {
	}
}
