/*
 * Plays a short scripted exchange between two characters. Two seconds after the scene starts, the
 * first step runs. Each later call to tapaction2 shows one character's body, hides the other's,
 * sets the shown character's face sprite and advances a shared step counter.
 */
using UnityEngine;
using System.Collections;

public class Ending2 : MonoBehaviour
{

		public UI2DSprite Fooko_Base;
		public UI2DSprite HooChan_Base;
	
		public UISprite Fooko_Face;
		public UISprite HooChan_Face;

		/// <summary>
		/// Step counter for tapaction2. It runs from 0 to 9; at 9 no case matches, so further calls
		/// change nothing.
		/// </summary>
		int tap_cnt = 0;

		void Start ()
		{
				// The coroutine is started by name, so it must keep the name _Start.
				StartCoroutine ("_Start");
		}

		IEnumerator _Start ()
		{
				yield return new WaitForSeconds (2f);
				tapaction2 ();
		}


		public void tapaction2 ()
		{
				// Even steps show the first character and odd steps the second. Step 8 hides both,
				// which ends the exchange.
				switch (tap_cnt) {
				case 0:
						Fooko_Base.gameObject.SetActive (true);
						HooChan_Base.gameObject.SetActive (false);
						Fooko_Face.spriteName = "face_fooko_surprise";
						tap_cnt++;
						break;
				case 1:
						Fooko_Base.gameObject.SetActive (false);
						HooChan_Base.gameObject.SetActive (true);
						HooChan_Face.spriteName = "face_hoochan_surprise";
						tap_cnt++;
						break;
				case 2:
						Fooko_Base.gameObject.SetActive (true);
						HooChan_Base.gameObject.SetActive (false);
						Fooko_Face.spriteName = "face_fooko_trouble";
						tap_cnt++;
						break;
				case 3:
						Fooko_Base.gameObject.SetActive (false);
						HooChan_Base.gameObject.SetActive (true);
						HooChan_Face.spriteName = "face_hoochan_surprise";
						tap_cnt++;
						break;
				case 4:
						Fooko_Base.gameObject.SetActive (true);
						HooChan_Base.gameObject.SetActive (false);
						Fooko_Face.spriteName = "face_fooko_trouble";
						tap_cnt++;
						break;
				case 5:
						Fooko_Base.gameObject.SetActive (false);
						HooChan_Base.gameObject.SetActive (true);
						HooChan_Face.spriteName = "face_hoochan_surprise";
						tap_cnt++;
						break;
				case 6:
						Fooko_Base.gameObject.SetActive (true);
						HooChan_Base.gameObject.SetActive (false);
						Fooko_Face.spriteName = "face_fooko_happy";
						tap_cnt++;
						break;
				case 7:
						Fooko_Base.gameObject.SetActive (false);
						HooChan_Base.gameObject.SetActive (true);
						HooChan_Face.spriteName = "face_hoochan_smile";
						tap_cnt++;
						break;
				case 8:
						Fooko_Base.gameObject.SetActive (false);
						HooChan_Base.gameObject.SetActive (false);
						tap_cnt++;
						break;
				}
		}
}
