/*
 * Creates resource panels from a prefab as children of this object, then sets a panel's quantity
 * text, finding the panel by its position in the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackpackResource_Content : MonoBehaviour {

	public List<BackpackResource_Panel> ResourcePanels = new List<BackpackResource_Panel>();

	public void AddResourcePanel(int id, Sprite icon, string title, GameObject prefab) {
		BackpackResource_Panel panel = Instantiate(prefab, transform).GetComponent<BackpackResource_Panel>();
		panel.InitilizeResourcePanel(id, icon, title);
		ResourcePanels.Add(panel);
	}

	public void UpdateQuantity(int id, int quantity) {
		ResourcePanels[id].BGRQuantity.text = quantity.ToString();
	}
}
