/*
 * Runs one shop item the player can buy by walking into its trigger collider. On entry it shows
 * the shared buy button, writes a prompt based on the item type, the player's cash in the
 * GameManager and the item's state, and sets the button's interactable flag. When a purchase or
 * refill is possible it stores itself in the GameManager's currentItem. Leaving the trigger hides
 * the button, clears the text and resets currentItem. Start must run first, because the trigger
 * handlers read the GameManager that Start looks up.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Invector;
using UnityEngine.Events;

public class vHealthItem : MonoBehaviour {
	public float value;
	public ItemType Item_Type;
	/// <summary>
	/// Full price; an owned throw or ranged weapon is offered as a refill at half of this.
	/// </summary>
	public float item_cost;
	public GameObject hud;
	public GameObject buyButton;
	public Text buyText;
	/// <summary>
	/// Index into the player's MeleeWeaponMeshes, ThrowWeaponPrefabs or RangedWeaponMeshes,
	/// depending on Item_Type.
	/// </summary>
	public int buyid;
	
	/// <summary>
	/// Found by the object name "GameManager" in Start; it supplies cash, the currency label, the
	/// player and the currentItem slot.
	/// </summary>
	GameManager gm;
	
	[System.Serializable]
	public class TriggerEvents : UnityEvent{}

	[SerializeField]
	public TriggerEvents ThisBought;
	[SerializeField]
	public TriggerEvents NoOfBought;
	public int noOfBought;
	private void Start () {
		gm=GameObject.Find("GameManager").GetComponent<GameManager>();
	}
	
    public enum ItemType
    {
        Drink_Item,
        LockPick,
        MeleeWeapon,
        ThrowWeapon,
        RangedWeapon
    }
	
	/// <summary>
	/// Each item type runs its own checks; the first failing check chooses the message and disables
	/// the button.
	/// </summary>
	private void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag.Equals("Player")){
			if(Item_Type == ItemType.Drink_Item){
				buyButton.SetActive(true);
				// Health is checked before cash, so a player at full health sees "Health is full
				// !" even with enough cash.
				if(other.GetComponent<vCharacter>().currentHealth==other.GetComponent<vCharacter>().maxHealth){
					buyText.text="Health is full !";
					buyButton.GetComponent<Button>().interactable=false;
				}
				else if(gm.cashEarned<item_cost) {
					buyText.text="Need "+item_cost+" "+gm.Currency+" to buy";
					buyButton.GetComponent<Button>().interactable=false;
				}else{
					buyText.text="Buy Drink for "+item_cost+" "+gm.Currency;
					buyButton.GetComponent<Button>().interactable=true;
					// For drinks, lock picks and melee weapons, currentItem is set only when the
					// button is enabled.
					gm.currentItem=this;
				}
			}
			if(Item_Type == ItemType.LockPick){
				buyButton.SetActive(true);
				if(gm.cashEarned<item_cost) {
					buyText.text="Need "+item_cost+" "+gm.Currency+" to buy";
					buyButton.GetComponent<Button>().interactable=false;
				}else{
					buyText.text="Buy LockPick for "+item_cost+" "+gm.Currency;
					buyButton.GetComponent<Button>().interactable=true;
					gm.currentItem=this;
				}
			}
			if(Item_Type == ItemType.MeleeWeapon){
				buyButton.SetActive(true);
				// Ownership is checked before cash, so an owned melee weapon reads "Weapon already
				// have" whatever the cash.
				if(gm.player.GetComponent<PlayerScript>().MeleeWeaponMeshes[buyid].isAvailable){
					buyText.text="Weapon already have";
					buyButton.GetComponent<Button>().interactable=false;
				}
				else if(gm.cashEarned<item_cost) {
					buyText.text="Need "+item_cost+" "+gm.Currency+" to buy";
					buyButton.GetComponent<Button>().interactable=false;
				}else{
					buyText.text="Buy for "+item_cost+" "+gm.Currency;
					buyButton.GetComponent<Button>().interactable=true;
					gm.currentItem=this;
				}
			}
			if(Item_Type == ItemType.ThrowWeapon){
				buyButton.SetActive(true);
				// Cash is checked first, against half the price for an owned weapon's refill.
				if(gm.cashEarned<(gm.player.GetComponent<PlayerScript>().ThrowWeaponPrefabs[buyid].isAvailable?item_cost/2:item_cost)) {
					buyText.text="Need "+item_cost+" "+gm.Currency+" to buy";
					buyButton.GetComponent<Button>().interactable=false;
				}else{
					if(gm.player.GetComponent<PlayerScript>().ThrowWeaponPrefabs[buyid].isAvailable){
						if(gm.player.GetComponent<PlayerScript>().ThrowWeaponPrefabs[buyid].roundLeft==gm.player.GetComponent<PlayerScript>().ThrowWeaponPrefabs[buyid].maxRounds){
							buyText.text="Rounds Full";
							buyButton.GetComponent<Button>().interactable=false;
						}
						else{
							buyText.text="Refill for "+(item_cost/2);
							buyButton.GetComponent<Button>().interactable=true;
						}
					}
					else{
						buyText.text="Buy for "+item_cost+" "+gm.Currency;
						buyButton.GetComponent<Button>().interactable=true;
					}
					// Set whenever the cash check passes, even when the button shows "Rounds Full"
					// and is disabled.
					gm.currentItem=this;
				}
			}
			if(Item_Type == ItemType.RangedWeapon){
				buyButton.SetActive(true);
				// Same order as the throw weapon: the cash check comes first, then ownership and
				// rounds from RangedWeaponMeshes[buyid].
				if(gm.cashEarned<(gm.player.GetComponent<PlayerScript>().RangedWeaponMeshes[buyid].isAvailable?item_cost/2:item_cost)) {
					buyText.text="Need "+item_cost+" "+gm.Currency+" to buy";
					buyButton.GetComponent<Button>().interactable=false;
				}else{
					if(gm.player.GetComponent<PlayerScript>().RangedWeaponMeshes[buyid].isAvailable){
						if(gm.player.GetComponent<PlayerScript>().RangedWeaponMeshes[buyid].roundLeft==gm.player.GetComponent<PlayerScript>().RangedWeaponMeshes[buyid].maxRounds){
							buyText.text="Rounds Full";
							buyButton.GetComponent<Button>().interactable=false;
						}
						else{
							buyText.text="Refill for "+(item_cost/2);
							buyButton.GetComponent<Button>().interactable=true;
						}
					}
					else{
						buyText.text="Buy for "+item_cost+" "+gm.Currency;
						buyButton.GetComponent<Button>().interactable=true;
					}
					gm.currentItem=this;
				}
			}
		}
	}
	
	private void OnTriggerExit(Collider col) {
		if(col.gameObject.tag.Equals("Player")){
			// Every ItemType value is listed, so any player exit resets the shared UI.
			if(Item_Type == ItemType.Drink_Item||Item_Type == ItemType.LockPick||Item_Type == ItemType.MeleeWeapon||Item_Type == ItemType.ThrowWeapon||Item_Type == ItemType.RangedWeapon){	
				buyButton.SetActive(false);
				buyText.text=string.Empty;
				// Clearing currentItem means a stale item cannot be bought after the player walks
				// away.
				gm.currentItem=null;
			}
		}
	}
	////to enable collider again after spawned.
	private void ActivateItemUse(){
		GetComponent<Collider>().enabled = true;
	}
}
