using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the items got in the stage ("Item" + id) and shows them in the item bar in the order they
/// were got; a used item leaves both. A tap on a held item in the bar opens its close-up.
/// </summary>
public class ItemManager : MonoBehaviour {

	public List<string> item_state = new List<string>();//所持アイテム
	[SerializeField]
	private UISprite[] item_view;//アイテム欄

	private List<string> bar_sprite = new List<string>();//item_stateと同じ順

	public void ItemGet(int id, string spriteName) {
		if (item_state.Contains("Item" + id)) {
			return;
		}
		item_state.Add("Item" + id);
		bar_sprite.Add(spriteName);
		ItemView();
	}

	public void UseItemViewDisable(int id) {
		int i = item_state.IndexOf("Item" + id);
		if (i >= 0) {
			item_state.RemoveAt(i);
			bar_sprite.RemoveAt(i);
			ItemView();
		}
	}

	//アイテム欄タップ：そのアイテムの上画面を開く
	public void ItemTap(int slot) {
		if (slot < bar_sprite.Count) {
			GameObject.Find("GameManager").GetComponent<GameManager>().UpScreen(bar_sprite[slot], "ItemUp");
		}
	}

	/// <summary>
	/// The names of the sprites in the bar, from the left.
	/// </summary>
	public string[] ItemBar() {
		return bar_sprite.ToArray();
	}

	//アイテム欄の表示を所持順に詰める
	private void ItemView() {
		for (int i = 0; i < item_view.Length; i++) {
			item_view[i].enabled = i < bar_sprite.Count;
			item_view[i].spriteName = i < bar_sprite.Count ? bar_sprite[i] : string.Empty;
		}
	}
}
