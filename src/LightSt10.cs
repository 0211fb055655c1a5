/*
 * Lets the player drag this object with the mouse. Each drag frame schedules Action, which moves
 * the object under the cursor but keeps its z.
 */
using UnityEngine;

public class LightSt10 : MonoBehaviour {

	void OnMouseDrag()
	{

		Invoke("Action",0.01f);  
	}
	
	void Action(){

		Vector3 screenPos = Camera.main.WorldToScreenPoint (transform.position);

		Vector3 mouseScreenPos = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPos.z);

		Vector3 worldPos = Camera.main.ScreenToWorldPoint (mouseScreenPos);

		worldPos.z = transform.position.z;

		transform.position = worldPos;

	}
}
