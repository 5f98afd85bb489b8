/*
 * Holds a resource panel's id and the UI Image and Text it shows, and sets the id, icon and title
 * on request.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackpackResource_Panel : MonoBehaviour {

	public int BGRPanel_ID;

	public Image BGRIcon;
	public Text BGRTitle;
	public Text BGRQuantity;

	public void InitilizeResourcePanel(int bGRPanel_ID, Sprite bGRIcon, string bGRTitle) {
		BGRPanel_ID = bGRPanel_ID;
		BGRIcon.sprite = bGRIcon;
		BGRTitle.text = bGRTitle;
	}
}
