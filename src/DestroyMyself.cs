using UnityEngine;

/// <summary>
/// Removes only this component after 0.2 s; the GameObject stays.
/// </summary>
public class DestroyMyself : MonoBehaviour {

	public TitleEfect TE;

	// Use this for initialization
	void Start () {
		Destroy(this,0.2f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
