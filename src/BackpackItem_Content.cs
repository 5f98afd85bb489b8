/*
 * Builds backpack item buttons from a prefab as children of this object, then rewrites a button's
 * consumable or ammo count label on request.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackpackItem_Content : MonoBehaviour {

	public InventoryManager IM_Root;
	/// <summary>
	/// The Update methods index this list by position, not by each panel's stored id, so the two
	/// only line up when panels are added in id order from zero.
	/// </summary>
	public List<BackpackItem_Panel> ItemPanels = new List<BackpackItem_Panel>();

	public void AddItemPanel(int id, Sprite icon, GameObject prefab, BackpackItem_Panel.ButtonItemType type) {
		BackpackItem_Panel panel = Instantiate(prefab, transform).GetComponent<BackpackItem_Panel>();
		panel.InitilizeItemPanel(id, icon, type, IM_Root);
		ItemPanels.Add(panel);
	}

	public void UpdateConsumableCount(int id, int count) {
		ItemPanels[id].C_CountText.text = count.ToString();
	}

	public void UpdateAmmoCount(int id, int count) {
		ItemPanels[id].A_CountText.text = count.ToString();
	}
}
