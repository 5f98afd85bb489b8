/*
 * Keeps the backpack's resources, consumables, weapons and ammo in lists where position i holds
 * the entry with id i, builds a UI panel for each, shows details for a pressed item and carries
 * out its use action. It also writes and reads the whole state as XML. BuildInventory creates
 * resource and consumable panels, while ammo and weapon panels come from Instantiate_bPI_Ammo and
 * Instantiate_bPI_Weapons, and ammo must be built first because weapon setup writes into ammo
 * entries and panels at the same index. The increase, decrease and unlock methods refresh the
 * matching panel text and then call SurvivalStatusManager.UniversalInstance.Save. Load uses saved
 * ids as list indexes, so the lists must be built in the same order before it runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;

/// <summary>
/// One resource entry; Instantiate_backPackResources overwrites ResourceID with its list index, and
/// Load relies on that when it treats a saved id as an index.
/// </summary>
[System.Serializable]
public class BackPackResources
{
	public int ResourceID;

	public int ResouceQuantity;

	[HideInInspector]
	public Sprite ResourceIcon;

	public string ResourceName;

	/// <summary>
	/// Writes id, name and quantity; the "" prefix turns a null name into an empty string, and only
	/// id and quantity are read back by InventoryManager.Load.
	/// </summary>
	public void Save(XmlDocument d, XmlElement parent)
	{
		XmlElement ele = d.CreateElement("Resource");
		ele.SetAttribute("id", ResourceID.ToString());
		ele.SetAttribute("name", "" + ResourceName);
		ele.SetAttribute("quantity", ResouceQuantity.ToString());
		parent.AppendChild(ele);
	}
}

/// <summary>
/// Groups the three item lists; in each list, position i holds the entry whose id is i, because
/// Load indexes them with saved ids.
/// </summary>
[System.Serializable]
public class BackPackItems
{
	public List<BackPackItemConsumables> BPI_Consumables;
	public List<BackPackItemWeapons> BPI_Weapons;
    public List<BackPackItemAmmo> BPI_Ammo;

	/// <summary>
	/// Emits a Consumables, Weapons and Ammunitions container in that order, each appended even
	/// when its list is empty, so an empty backpack still saves three empty containers.
	/// </summary>
	public void Save(XmlDocument d, XmlElement parent)
	{
		XmlElement consumables = d.CreateElement("Consumables");
		foreach(BackPackItemConsumables item in BPI_Consumables)
		{
			item.Save(d, consumables);
		}
		parent.AppendChild(consumables);

		XmlElement weapons = d.CreateElement("Weapons");
		foreach(BackPackItemWeapons item in BPI_Weapons)
		{
			item.Save(d, weapons);
		}
		parent.AppendChild(weapons);

		XmlElement ammunitions = d.CreateElement("Ammunitions");
		foreach(BackPackItemAmmo item in BPI_Ammo)
		{
			item.Save(d, ammunitions);
		}
		parent.AppendChild(ammunitions);
	}

	/// <summary>
	/// Dispatches on each child's name and ignores unknown names; for every entry it parses the id
	/// and uses it directly as an index into the list and the matching panel content. For example,
	/// &lt;Consumable id="2" quantity="5"/&gt; sets BPI_Consumables[2].C_Quanity to 5 and calls
	/// UpdateConsumableCount(2, 5). An id outside a list's range throws
	/// ArgumentOutOfRangeException, and a non-numeric value throws FormatException. Names and
	/// descriptions are not restored.
	/// </summary>
	public void Load(XmlElement ele, BackpackItem_Content bpi_csv_content, BackpackItem_Content bpi_wsv_content, BackpackItem_Content bpi_asv_content, GameManager GM)
	{
		
		foreach(XmlElement element in ele.ChildNodes)
		{
			if(element.Name == "Consumables")
			{
				foreach(XmlElement element2 in element.ChildNodes)
				{
					BPI_Consumables[int.Parse(element2.GetAttribute("id"))].C_Quanity = int.Parse(element2.GetAttribute("quantity"));
					bpi_csv_content.UpdateConsumableCount(int.Parse(element2.GetAttribute("id")), BPI_Consumables[int.Parse(element2.GetAttribute("id"))].C_Quanity);
				}
			} 
			else if (element.Name == "Weapons")
			{
				foreach(XmlElement element2 in element.ChildNodes)
				{
					BPI_Weapons[int.Parse(element2.GetAttribute("id"))].W_isUnlocked = bool.Parse(element2.GetAttribute("unlocked"));
					// The panel button's interactable state mirrors the restored unlock flag, so
					// locked weapons cannot be picked in the UI.
					bpi_wsv_content.ItemPanels[int.Parse(element2.GetAttribute("id"))].ItemButton.interactable = BPI_Weapons[int.Parse(element2.GetAttribute("id"))].W_isUnlocked;
                }
			}
            else if (element.Name == "Ammunitions")
            {
                foreach(XmlElement element2 in element.ChildNodes)
				{
                    // The ammo id is also treated as an index into GM.AllWeapons, since ammo
                    // entries are created one per weapon in the same order.
                    BPI_Ammo[int.Parse(element2.GetAttribute("id"))].A_CurrentAmmo = int.Parse(element2.GetAttribute("amount"));
					bpi_asv_content.UpdateAmmoCount(int.Parse(element2.GetAttribute("id")), BPI_Ammo[int.Parse(element2.GetAttribute("id"))].A_CurrentAmmo);
					// Only weapons carrying a PlayerWeaponScript get their roundLeft synced; other
					// objects in AllWeapons are skipped.
					if(GM.AllWeapons[int.Parse(element2.GetAttribute("id"))].GetComponent<PlayerWeaponScript>())
					{
						GM.AllWeapons[int.Parse(element2.GetAttribute("id"))].GetComponent<PlayerWeaponScript>().roundLeft = BPI_Ammo[int.Parse(element2.GetAttribute("id"))].A_CurrentAmmo;
					}
                }
            }
		}
	}

}

public class InventoryManager : MonoBehaviour
{
	/// <summary>
	/// GM supplies AllWeapons, the attack UI controller and player state; PV receives the effects
	/// of used consumables.
	/// </summary>
	public GameManager GM;
	public PlayerVitals PV;

	[Header("========== BackPack-BP Inventory ==========")]
	public GameObject BP_Inventory;

	[Header("==== BP Resources ====")]
	public GameObject BP_Resources;

	public GameObject BPR_ScrollView;

	public BackpackResource_Content BPRSV_Content;

	public GameObject BPR_ResourcePanelPrefab;

	[Header("==== BP Items ====")]
	public GameObject BP_Item;

	public GameObject BPI_ConsumablesScrollView;
	public BackpackItem_Content BPI_CSV_Content;

	public GameObject BPI_WeaponsScrollView;
	public BackpackItem_Content BPI_WSV_Content;

    public GameObject BPI_AmmoScrollView;
    public BackpackItem_Content BPI_ASV_Content;

	public GameObject BPI_ItemButtonPrefab;

	[Header("==== BP Selected Item Details ====")]
	public GameObject BP_SelectedItemDetails;
	public Image BPSID_ItemIcon;
	public Text BPSID_DP_Title;
	public Text BPSID_DP_Description;
	public Button BPSID_DP_UseButton;

	[Header("==== Add/Remove BackPack Resources Here ====")]
	public List<BackPackResources> backPackResources;

	[Header("==== Match Icon Indexes to Resources ====")]
	public List<Sprite> BPR_Icons;

	[Header("==== Add/Remove BackPack Items Here ====")]
	public BackPackItems backPackItems;

	[Header("==== Match Icon Indexes to Items ====")]
	public List<Sprite> BPI_Consumable_Icons;


	[Header("========== Stats-ST Panel ==========")]

	public GameObject ST_Panel;


	[Header("==== StatusBar ====")]

	public GameObject STP_StatusBar;
	public Text TimeText;
	public Image WeatherTypeIcon;
	public Image DayTypeIcon;
	public Image HungerSliderImage;
	public Text HungerPercentage;
	public Image ThirstSliderImage;
	public Text ThirstPercentage;
	public Button CloseButton;

	[Header("==== PlayerInfo ====")]

	public GameObject STP_PlayerInfo;
	public Text PlayerName;
	public Text PlayerHealthValue;
	public Image PlayerHealthBar;

	[Header("========== Misc ==========")]
	public UIFadeOut WarningPanel;

	/// <summary>
	/// Points each of the three content objects back to this manager, then builds resource and
	/// consumable panels. Weapon and ammo panels are not built here.
	/// </summary>
	public void BuildInventory()
	{
        BPI_CSV_Content.IM_Root = this;
        BPI_WSV_Content.IM_Root = this;
        BPI_ASV_Content.IM_Root = this;

		Instantiate_backPackResources();
        Instantiate_backPackItems();

	}

	#region Backpack Resources

	/// <summary>
	/// Resets every ResourceID to its index and takes icon i from BPR_Icons; with three resources
	/// the ids become 0, 1 and 2. A shorter icon list throws at the first missing index.
	/// </summary>
	void Instantiate_backPackResources()
	{
		for (int i = 0; i < backPackResources.Count; i++) {
			backPackResources[i].ResourceID = i;

			backPackResources[i].ResourceIcon = BPR_Icons[i];

			BPRSV_Content.AddResourcePanel(backPackResources[i].ResourceID, backPackResources[i].ResourceIcon, backPackResources[i].ResourceName, BPR_ResourcePanelPrefab);
		}
	}

	#endregion

	#region BackPack Item

	void Instantiate_backPackItems()
	{
        Instantiate_bPI_Consumables();
	}

	/// <summary>
	/// Reads ItemPanels[i] right after AddItemPanel, so it relies on panel i belonging to
	/// consumable i. The count badge is turned on and shows the current quantity.
	/// </summary>
	void Instantiate_bPI_Consumables()
	{
		
		for (int i = 0; i < backPackItems.BPI_Consumables.Count; i++) {
			backPackItems.BPI_Consumables[i].C_ID = i;

			backPackItems.BPI_Consumables[i].C_Icon = BPI_Consumable_Icons[i];

			BPI_CSV_Content.AddItemPanel(backPackItems.BPI_Consumables[i].C_ID, backPackItems.BPI_Consumables[i].C_Icon, BPI_ItemButtonPrefab, BackpackItem_Panel.ButtonItemType.ConsumableItem);

			BPI_CSV_Content.ItemPanels[i].C_CountBG.SetActive(true);
			BPI_CSV_Content.ItemPanels[i].C_CountText.text = backPackItems.BPI_Consumables[i].C_Quanity.ToString();
		}
	}

	/// <summary>
	/// Returns at once when ammo entries already exist, so repeated calls do not add duplicates.
	/// Otherwise it creates one ammo entry and one hidden panel per object in GM.AllWeapons, melee
	/// included, keeping ammo index equal to weapon index.
	/// </summary>
	public void Instantiate_bPI_Ammo()
	{
		if(backPackItems.BPI_Ammo.Count > 0)
		{
			return;
		}

        for(int i = 0; i < GM.AllWeapons.Count; i++)
        {
			// Insert at index i on a list holding i items appends, so entries line up with their
			// loop index.
			backPackItems.BPI_Ammo.Insert(i, new BackPackItemAmmo());

			backPackItems.BPI_Ammo[i].A_ID = i;

			// A_Icon is still null on the new entry here; SetAmmoButtonValues later fills it and
			// unhides the panel for weapons with a PlayerWeaponScript.
			BPI_ASV_Content.AddItemPanel(backPackItems.BPI_Ammo[i].A_ID, backPackItems.BPI_Ammo[i].A_Icon, BPI_ItemButtonPrefab, BackpackItem_Panel.ButtonItemType.AmmoItem);

			BPI_ASV_Content.ItemPanels[i].gameObject.SetActive(false);
		}

	}

	/// <summary>
	/// Returns early when weapon entries already exist. Otherwise it adds entry i for each object
	/// in GM.AllWeapons that has a PlayerWeaponScript or PlayerAttackCheck. Insert(i, ...) needs i
	/// to be no greater than Count, so every object must carry one of the two components to keep
	/// indexes aligned. Instantiate_bPI_Ammo must already have run, because SetAmmoButtonValues
	/// indexes BPI_Ammo.
	/// </summary>
	public void Instantiate_bPI_Weapons()
	{

		if(backPackItems.BPI_Weapons.Count > 0)
		{
			return;
		}

		for(int i = 0; i < GM.AllWeapons.Count; i++)
		{
			if(GM.AllWeapons[i].GetComponent<PlayerWeaponScript>())
			{
				
				backPackItems.BPI_Weapons.Insert(i, new BackPackItemWeapons());

				// W_ID comes from the component rather than being set to i, yet Load and
				// SwitchCurrentlyEquippedWeapon index by id, so the component's W_ID is expected
				// to equal its position in AllWeapons.
				backPackItems.BPI_Weapons[i].W_ID = GM.AllWeapons[i].GetComponent<PlayerWeaponScript>().W_ID;

				BPI_WSV_Content.AddItemPanel(backPackItems.BPI_Weapons[i].W_ID, GM.AllWeapons[i].GetComponent<PlayerWeaponScript>().W_Icon, BPI_ItemButtonPrefab, BackpackItem_Panel.ButtonItemType.WeaponItem);

				// A freshly created entry has W_isUnlocked false, so the button starts
				// non-interactable until Load or UnlockWeapon enables it.
				if(backPackItems.BPI_Weapons[i].W_isUnlocked == true)
				{
					BPI_WSV_Content.ItemPanels[i].ItemButton.interactable = true;
				}
				else
				{
					BPI_WSV_Content.ItemPanels[i].ItemButton.interactable = false;
				}

				// Only ranged or throwable weapons (those with a PlayerWeaponScript) get their
				// ammo panel filled and shown.
				SetAmmoButtonValues(i);
			}
			else if(GM.AllWeapons[i].GetComponent<PlayerAttackCheck>())
			{
				backPackItems.BPI_Weapons.Insert(i, new BackPackItemWeapons());

				backPackItems.BPI_Weapons[i].W_ID = GM.AllWeapons[i].GetComponent<PlayerAttackCheck>().W_ID;

				BPI_WSV_Content.AddItemPanel(backPackItems.BPI_Weapons[i].W_ID, GM.AllWeapons[i].GetComponent<PlayerAttackCheck>().W_Icon, BPI_ItemButtonPrefab, BackpackItem_Panel.ButtonItemType.WeaponItem);

				if(backPackItems.BPI_Weapons[i].W_isUnlocked == true)
				{
					BPI_WSV_Content.ItemPanels[i].ItemButton.interactable = true;
				}
				else
				{
					BPI_WSV_Content.ItemPanels[i].ItemButton.interactable = false;
				}
			}
		}

		// Shows the check mark on the first entry flagged as equipped and stops there.
		for(int i = 0; i < backPackItems.BPI_Weapons.Count; i++)
		{
			if(backPackItems.BPI_Weapons[i].W_isEquipped == true)
			{
				BPI_WSV_Content.ItemPanels[i].SelectedWeaponCheck.SetActive(true);
				return;
			}
		}

		// When no entry is flagged, entry 0 becomes the default equipped weapon.
		if(backPackItems.BPI_Weapons.Count > 0)
		{
			backPackItems.BPI_Weapons[0].W_isEquipped = true;
			BPI_WSV_Content.ItemPanels[0].SelectedWeaponCheck.SetActive(true);
		}
	}

	/// <summary>
	/// Requires the weapon at _ID to have a PlayerWeaponScript and BPI_Ammo to hold index _ID. It
	/// stores _ID on the weapon as its ammo id and copies the weapon's ammo name, description and
	/// icon into ammo entry _ID. It then shows that icon and the current count on the panel and
	/// makes the panel visible.
	/// </summary>
	void SetAmmoButtonValues(int _ID)
	{
		GM.AllWeapons[_ID].GetComponent<PlayerWeaponScript>().A_ID = _ID;

		backPackItems.BPI_Ammo[_ID].A_Name = GM.AllWeapons[_ID].GetComponent<PlayerWeaponScript>().A_Name;
		backPackItems.BPI_Ammo[_ID].A_Description = GM.AllWeapons[_ID].GetComponent<PlayerWeaponScript>().A_Description;
		backPackItems.BPI_Ammo[_ID].A_Icon = GM.AllWeapons[_ID].GetComponent<PlayerWeaponScript>().A_Icon;

		BPI_ASV_Content.ItemPanels[_ID].BGIIcon.sprite = backPackItems.BPI_Ammo[_ID].A_Icon;

		BPI_ASV_Content.ItemPanels[_ID].A_CountText.text = backPackItems.BPI_Ammo[_ID].A_CurrentAmmo.ToString();
		BPI_ASV_Content.ItemPanels[_ID].A_CountBG.SetActive(true);

        BPI_ASV_Content.ItemPanels[_ID].gameObject.SetActive(true);

	}

	#endregion

	#region Button Feedback

	/// <summary>
	/// Clears old listeners first so the Use button runs only the action for the item shown now;
	/// otherwise one press would also replay earlier selections. The delegate captures ItemID and
	/// buttonType by value. Weapon details are read live from the weapon component, while
	/// consumable and ammo details come from the backpack lists. A weapon with neither component
	/// leaves the previous text in place.
	/// </summary>
	public void DisplayItemDetails(int ItemID, BackpackItem_Panel.ButtonItemType buttonType)
	{
		BPSID_DP_UseButton.onClick.RemoveAllListeners();

		BPSID_DP_UseButton.onClick.AddListener(delegate {
            OnUseButtonPressed(ItemID, buttonType);
        });

		if(buttonType == BackpackItem_Panel.ButtonItemType.ConsumableItem)
		{
			BPSID_DP_Title.text = backPackItems.BPI_Consumables[ItemID].C_Name;
			BPSID_DP_Description.text = backPackItems.BPI_Consumables[ItemID].C_Description;
			BPSID_ItemIcon.sprite = backPackItems.BPI_Consumables[ItemID].C_Icon;
		}
		else if (buttonType == BackpackItem_Panel.ButtonItemType.WeaponItem)
		{
			if(GM.AllWeapons[ItemID].GetComponent<PlayerWeaponScript>())
			{
				BPSID_DP_Title.text = GM.AllWeapons[ItemID].GetComponent<PlayerWeaponScript>().W_Name;
				BPSID_DP_Description.text = GM.AllWeapons[ItemID].GetComponent<PlayerWeaponScript>().W_Description;
				BPSID_ItemIcon.sprite = GM.AllWeapons[ItemID].GetComponent<PlayerWeaponScript>().W_Icon;
			}
			else if (GM.AllWeapons[ItemID].GetComponent<PlayerAttackCheck>())
			{
				BPSID_DP_Title.text = GM.AllWeapons[ItemID].GetComponent<PlayerAttackCheck>().W_Name;
				BPSID_DP_Description.text = GM.AllWeapons[ItemID].GetComponent<PlayerAttackCheck>().W_Description;
				BPSID_ItemIcon.sprite = GM.AllWeapons[ItemID].GetComponent<PlayerAttackCheck>().W_Icon;
			}
		}

		else if (buttonType == BackpackItem_Panel.ButtonItemType.AmmoItem)
		{
			BPSID_DP_Title.text = backPackItems.BPI_Ammo[ItemID].A_Name;
			BPSID_DP_Description.text = backPackItems.BPI_Ammo[ItemID].A_Description;
			BPSID_ItemIcon.sprite = backPackItems.BPI_Ammo[ItemID].A_Icon;
		}

	}

	#endregion

	#region BP Item - Use Item Button

	/// <summary>
	/// Consumables are used only when their quantity is above zero. This method does not change
	/// C_Quanity itself; it passes the three effect values and the id to PV.SetPlayerVitals and
	/// then refreshes the count text. An empty stack shows a warning naming the item instead.
	/// </summary>
	void OnUseButtonPressed(int ItemID, BackpackItem_Panel.ButtonItemType buttonType)
	{
		if(buttonType == BackpackItem_Panel.ButtonItemType.ConsumableItem)
		{
			if(backPackItems.BPI_Consumables[ItemID].C_Quanity > 0)
            {
				PV.SetPlayerVitals(backPackItems.BPI_Consumables[ItemID].HealthIncreaseValue, backPackItems.BPI_Consumables[ItemID].HungerDecreaseValue, backPackItems.BPI_Consumables[ItemID].ThirstDecreaseValue, ItemID);
				BPI_CSV_Content.ItemPanels[ItemID].C_CountText.text = backPackItems.BPI_Consumables[ItemID].C_Quanity.ToString();
			}
			else
			{
				WarningPanel.ResetFadeOut("You need more " + backPackItems.BPI_Consumables[ItemID].C_Name);
			}

		}
		else if (buttonType == BackpackItem_Panel.ButtonItemType.WeaponItem)
		{

			// FOR RANGED WEAPONS
			if(GM.AllWeapons[ItemID].GetComponent<PlayerWeaponScript>())
			{
				if(GM.AllWeapons[ItemID].GetComponent<PlayerWeaponScript>().W_Type == PlayerWeaponScript.WeaponType.RangedWeapon)
				{
					GM.uicontroller.DisableAllAttackButtons();
					GM.uicontroller.RangedAttackButton.GetComponent<Image>().sprite = GM.AllWeapons[ItemID].GetComponent<PlayerWeaponScript>().W_Icon;
					GM.uicontroller.RangedAttackButton.SetActive(true);
					// All weapons are disabled before the chosen one is activated, so only the
					// selected weapon object stays active.
					GM.DisableAllWeapons();
					GM.AllWeapons[ItemID].SetActive(true);
					GM.PS.currentRangedWeapon = GM.AllWeapons[ItemID].GetComponent<PlayerWeaponScript>();
					SwitchCurrentlyEquippedWeapon(ItemID);
				}
				else if (GM.AllWeapons[ItemID].GetComponent<PlayerWeaponScript>().W_Type == PlayerWeaponScript.WeaponType.ThrowableWeapon)
				{
					GM.uicontroller.DisableAllAttackButtons();
					GM.uicontroller.ThrowAttackButton.GetComponent<Image>().sprite = GM.AllWeapons[ItemID].GetComponent<PlayerWeaponScript>().W_Icon;
					GM.uicontroller.ThrowAttackButton.SetActive(true);
					GM.DisableAllWeapons();
					GM.AllWeapons[ItemID].SetActive(true);
					GM.PS.currentThrowWeapon = GM.AllWeapons[ItemID].GetComponent<PlayerWeaponScript>();
					SwitchCurrentlyEquippedWeapon(ItemID);
				}
			}

			// FOR MELEE WEAPONS
			else if (GM.AllWeapons[ItemID].GetComponent<PlayerAttackCheck>())
			{
				if(GM.AllWeapons[ItemID].GetComponent<PlayerAttackCheck>().hittingObject == PlayerAttackCheck.HittingObject.specialMelee)
				{
					GM.uicontroller.DisableAllAttackButtons();
					GM.uicontroller.MeleeAttackButton.GetComponent<Image>().sprite = GM.AllWeapons[ItemID].GetComponent<PlayerAttackCheck>().W_Icon;
					GM.uicontroller.MeleeAttackButton.SetActive(true);
					GM.DisableAllWeapons();
					GM.AllWeapons[ItemID].SetActive(true);
					GM.PS.currentMeleeWeapon = GM.AllWeapons[ItemID].GetComponent<PlayerAttackCheck>();
					SwitchCurrentlyEquippedWeapon(ItemID);
				}
				else if(GM.AllWeapons[ItemID].GetComponent<PlayerAttackCheck>().hittingObject == PlayerAttackCheck.HittingObject.PunchMelee)
				{
					// Punching activates no weapon object; it only shows the punch button after
					// all weapons are disabled. Melee kinds other than the two checked here do
					// nothing.
					GM.uicontroller.DisableAllAttackButtons();

					GM.uicontroller.PunchAttackButton.SetActive(true);

					GM.DisableAllWeapons();
					SwitchCurrentlyEquippedWeapon(ItemID);
				}
			}

			
		}

		else if (buttonType == BackpackItem_Panel.ButtonItemType.AmmoItem)
		{
			// The ammo id doubles as the weapon index, so the weapon at the same position crafts
			// the ammo.
			GM.AllWeapons[ItemID].GetComponent<PlayerWeaponScript>().CraftAmmo();
		}

	}

	/// <summary>
	/// Clears the first equipped flag and check mark it finds, then marks _ID. This keeps at most
	/// one weapon equipped as long as no more than one was flagged before. If _ID was already
	/// equipped, it is cleared and then set again.
	/// </summary>
	void SwitchCurrentlyEquippedWeapon(int _ID)
	{
		for(int i = 0; i < backPackItems.BPI_Weapons.Count; i++)
		{
			if(backPackItems.BPI_Weapons[i].W_isEquipped == true)
			{
				BPI_WSV_Content.ItemPanels[i].SelectedWeaponCheck.SetActive(false);
				backPackItems.BPI_Weapons[i].W_isEquipped = false;
				break;
			}
		}

		backPackItems.BPI_Weapons[_ID].W_isEquipped = true;
		BPI_WSV_Content.ItemPanels[_ID].SelectedWeaponCheck.SetActive(true);
	}

	#endregion

	#region Modify Resource Amount

	/// <summary>
	/// _ID indexes the list picked by _CRT, and other _CRT values do nothing. For example, a
	/// resource 1 holding 4, increased by 3, becomes 7, UpdateQuantity(1, 7) runs, and the game
	/// state is saved. A negative _Value lowers the amount without any check.
	/// </summary>
	public void IncreaseResourceAmount(int _ID, int _Value, CollectResource.CollectedResourceType _CRT)
	{
		if(_CRT == CollectResource.CollectedResourceType.ResourceItem)
		{
			backPackResources[_ID].ResouceQuantity += _Value;
			BPRSV_Content.UpdateQuantity(_ID, backPackResources[_ID].ResouceQuantity);
			SurvivalStatusManager.UniversalInstance.Save();
		}
		else if (_CRT == CollectResource.CollectedResourceType.ConsumableItem)
		{
			backPackItems.BPI_Consumables[_ID].C_Quanity += _Value;
			BPI_CSV_Content.ItemPanels[_ID].C_CountText.text = backPackItems.BPI_Consumables[_ID].C_Quanity.ToString();
			SurvivalStatusManager.UniversalInstance.Save();
		}
        else if (_CRT == CollectResource.CollectedResourceType.AmmoItem)
        {
            backPackItems.BPI_Ammo[_ID].A_CurrentAmmo += _Value;
            BPI_ASV_Content.ItemPanels[_ID].A_CountText.text = backPackItems.BPI_Ammo[_ID].A_CurrentAmmo.ToString();
			SurvivalStatusManager.UniversalInstance.Save();
		}
	}

	/// <summary>
	/// The only check is that the current amount is above zero, not that it covers _Value, so 2
	/// minus 5 leaves -3. After that, every call shows the warning and changes nothing.
	/// </summary>
	public void DecreaseResourceAmount(int _ID, int _Value, CollectResource.CollectedResourceType _CRT)
	{
		if(_CRT == CollectResource.CollectedResourceType.ResourceItem)
		{
			if(backPackResources[_ID].ResouceQuantity > 0)
			{
				backPackResources[_ID].ResouceQuantity -= _Value;
				BPRSV_Content.UpdateQuantity(_ID, backPackResources[_ID].ResouceQuantity);
				SurvivalStatusManager.UniversalInstance.Save();
			}
			else
			{
				WarningPanel.ResetFadeOut("Not Enough Resources.");
			}


		}

		else if (_CRT == CollectResource.CollectedResourceType.ConsumableItem)
		{
			if(backPackItems.BPI_Consumables[_ID].C_Quanity > 0)
			{
				
				backPackItems.BPI_Consumables[_ID].C_Quanity -= _Value;
				BPI_CSV_Content.ItemPanels[_ID].C_CountText.text = backPackItems.BPI_Consumables[_ID].C_Quanity.ToString();
				SurvivalStatusManager.UniversalInstance.Save();
			}
			else
			{
				WarningPanel.ResetFadeOut("Not Enough Consumables.");
			}
		}

        else if (_CRT == CollectResource.CollectedResourceType.AmmoItem)
        {
			if(backPackItems.BPI_Ammo[_ID].A_CurrentAmmo > 0)
            {
                backPackItems.BPI_Ammo[_ID].A_CurrentAmmo -= _Value;
                BPI_ASV_Content.ItemPanels[_ID].A_CountText.text = backPackItems.BPI_Ammo[_ID].A_CurrentAmmo.ToString();
				SurvivalStatusManager.UniversalInstance.Save();
			}
			else
			{
				WarningPanel.ResetFadeOut("Not Enough Ammo.");
			}
		}
	}

	/// <summary>
	/// Resource-only variant with the same above-zero check and its own warning text.
	/// </summary>
	public void DecreaseResourceAmount(int _ID, int _Value)
	{
		if(backPackResources[_ID].ResouceQuantity > 0)
		{
			backPackResources[_ID].ResouceQuantity -= _Value;
			BPRSV_Content.UpdateQuantity(_ID, backPackResources[_ID].ResouceQuantity);
			SurvivalStatusManager.UniversalInstance.Save();
		}
		else
		{
			WarningPanel.ResetFadeOut("Not Enough Resources to Deplete.");
		}
	}

	/// <summary>
	/// Also copies the new ammo total into roundLeft of the weapon at the same index, which
	/// therefore must have a PlayerWeaponScript.
	/// </summary>
	public void IncreaseAmmoAmount(int _ID, int _Value)
	{
        backPackItems.BPI_Ammo[_ID].A_CurrentAmmo += _Value;
        GM.AllWeapons[_ID].GetComponent<PlayerWeaponScript>().roundLeft = backPackItems.BPI_Ammo[_ID].A_CurrentAmmo;
        BPI_ASV_Content.ItemPanels[_ID].A_CountText.text = backPackItems.BPI_Ammo[_ID].A_CurrentAmmo.ToString();
		SurvivalStatusManager.UniversalInstance.Save();
	}

	#endregion

	#region Modify Weapon Unlock State

	/// <summary>
	/// Sets the flag and enables the panel button at the same index, then saves.
	/// </summary>
	public void UnlockWeapon(int _ID)
	{
		backPackItems.BPI_Weapons[_ID].W_isUnlocked = true;
		BPI_WSV_Content.ItemPanels[_ID].ItemButton.interactable = true;
		SurvivalStatusManager.UniversalInstance.Save();
	}

	#endregion

	#region Save and Load

	/// <summary>
	/// Produces Backpack &gt; Resources (one Resource per entry) and Backpack &gt; Items (the three
	/// item containers) under the given parent.
	/// </summary>
	public void Save(XmlDocument d, XmlElement parent)
	{
		XmlElement backpack = d.CreateElement("Backpack");
		XmlElement resources = d.CreateElement("Resources");
		foreach(BackPackResources bpr in backPackResources)
		{	
			bpr.Save(d, resources);
		}
		backpack.AppendChild(resources);
		XmlElement items = d.CreateElement("Items");
		backPackItems.Save(d, items);
		backpack.AppendChild(items);
		parent.AppendChild(backpack);
	}

	/// <summary>
	/// Looks for a Backpack child of ele and restores resource quantities by using each saved id as
	/// an index, then hands Items to BackPackItems.Load. The lists and panels must already exist,
	/// because nothing is created here.
	/// </summary>
	public void Load(XmlElement ele)
	{
		foreach(XmlElement element in ele.ChildNodes)
		{
			if(element.Name == "Backpack")
			{
				foreach(XmlElement element2 in element.ChildNodes)
				{
					if(element2.Name == "Resources")
					{
						foreach(XmlElement element3 in element2.ChildNodes)
						{
							backPackResources[int.Parse(element3.GetAttribute("id"))].ResouceQuantity = int.Parse(element3.GetAttribute("quantity"));
							BPRSV_Content.UpdateQuantity(int.Parse(element3.GetAttribute("id")), int.Parse(element3.GetAttribute("quantity")));
						}
					}
					else if(element2.Name == "Items")
					{
						backPackItems.Load(element2, BPI_CSV_Content, BPI_WSV_Content, BPI_ASV_Content, GM);
					}
				}
			}
		}
	}

	#endregion

}
