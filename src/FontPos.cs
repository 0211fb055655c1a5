/*
 * Start and Update have empty bodies, so this component does nothing.
 */
using UnityEngine;

//フォント読み込み遅延対策
public class FontPos : MonoBehaviour
{

	void Start()
	{

	}


	void Update()
	{

	}
}
