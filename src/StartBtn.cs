using UnityEngine;
using System.Collections;

public class StartBtn : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Loads scene "1st" one second after starting; started only by name from outside this class.
	/// </summary>
	IEnumerator StartGame(){
		yield return new WaitForSeconds (1);
		Application.LoadLevel("1st");
	}
}
