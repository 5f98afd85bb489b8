/*
 * Sets up one backpack item button: it stores the id, type and InventoryManager, sets the icon,
 * and makes a click ask that manager to show the item's details.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackpackItem_Panel : MonoBehaviour {

	public enum ButtonItemType { ConsumableItem, WeaponItem, AmmoItem }

	public int BGIPanel_ID;
	public ButtonItemType BGIType;
	public InventoryManager IM_Root;

	public Image BGIIcon;
	public Button ItemButton;
	public GameObject C_CountBG;
	public Text C_CountText;
	public GameObject A_CountBG;
	public Text A_CountText;
	public GameObject SelectedWeaponCheck;

	public void InitilizeItemPanel(int bGIPanel_ID, Sprite bGIIcon, ButtonItemType bGIType, InventoryManager iM_Root) {
		BGIPanel_ID = bGIPanel_ID;
		BGIIcon.sprite = bGIIcon;
		BGIType = bGIType;
		IM_Root = iM_Root;
		// The fields are read when the button is clicked, not when the listener is added, and each
		// call adds one more listener.
		ItemButton.onClick.AddListener(delegate {
			IM_Root.DisplayItemDetails(BGIPanel_ID, BGIType);
		});
	}
}
