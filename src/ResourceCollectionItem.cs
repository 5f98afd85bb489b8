/*
 * Turns a scene object into a collectable resource. When the player enters its trigger, the object
 * registers itself with the UI controller as the current pickup or extraction target. Collection
 * then finishes through UI-driven calls (ResourcePickUp_Start and ResourcePickUp_End, or
 * ResourceExtraction followed by LoadingComplete) or through weapon hits passed to ApplyHitDamage.
 * Every finishing path starts the DisableObject coroutine. That coroutine adds each
 * CollectResource entry to the inventory, switches linked objects on or off, and after
 * ObjectDisableTime either turns off the collider or deactivates the object. UIC's
 * CurrentPickUpItem, CurrentExtractionItem and LB_ loading-bar fields are shared state: they are
 * set on trigger entry and cleared on exit or completion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResourceCollectionItem : MonoBehaviour {

	/// <summary>
	/// Assigned in Start from the universal instance; UpdateInventory reads its IM to add the
	/// collected amounts.
	/// </summary>
	private SurvivalStatusManager SSM;

	public GameManager GM;

	public UIController UIC;

	/// <summary>
	/// Only assigned in OnTriggerEnter, so the pickup and extraction calls below rely on the player
	/// having entered the trigger first.
	/// </summary>
	private Animator PlayerAnimator;

	public List <CollectResource> ResourceToCollect;

	[TooltipAttribute ("PickUpItems are collected after Pressing a button once. \n" +
					   "ExtractionItems are collected after holding a button until the loading bar is filled. \n" +
					   "CutDownItems are collected after an items like Trees are cutdown with an axe. \n" +
					   "DisintegrateItems are collected after items like Rocks are destroyed with a PickAxe.")]
	public CollectionItemType ResourceType;
	[TooltipAttribute ("SingleMesh that includes the tree's RootTrunk, MainTrunk, and Branches \n" +
					   "SplitMesh with seperated RootTrunk, MainTrunk, and Branches. \n")]
	public CutDownItemType TreeType;

	[TooltipAttribute ("Health needed for CutDown/Disintegrate Items.")]
	public int ResourceHealth;

	[TooltipAttribute ("DamageAmount needed for CutDown/Disintegrate Items.")]
	public int DamageAmount;

	[TooltipAttribute ("If Enabled, ExtractionItem will disappear after loading bar is filled.")]
	public bool DisableObjectAfterExtraction;

	[TooltipAttribute ("HitAudio Needed for CutDown/Disintegrate Items")]
	public AudioClip[] HitAudio;

	[TooltipAttribute ("FinalHitAudio Needed for CutDown/Disintegrate Items")]
	public AudioClip FinalHitAudio;

	[TooltipAttribute ("HitParticle Needed for CutDown/Disintegrate Items")]
	public ParticleSystem HitParticle;

	[TooltipAttribute ("FinalHitParticle Needed for CutDown/Disintegrate Items")]
	public ParticleSystem FinalHitParticle;

	private AudioSource ObjectAudioSource;

	private GameObject LoadingBarPanel;
	private Image LoadingBarImage;

	private Button ActionButton;


	[HeaderAttribute ("========== After Resource Collecion Action ==========")]

	public GameObject[] enableObject;
	/// <summary>
	/// Read in parallel with enableObject by index, so it needs an entry for every element of
	/// enableObject.
	/// </summary>
	public EnableAfter[] enableAfter;
	public int[] numberOfObjects1;

	public GameObject[] disableobject;
	/// <summary>
	/// Read in parallel with disableobject by index, so it needs an entry for every element of
	/// disableobject.
	/// </summary>
	public DisableAfter[] disableAfter;
	public int[] numberOfObjects2;

	[TooltipAttribute("The time after which the GameObject will disappear.")]
	public float ObjectDisableTime = 5;

	public enum CollectionItemType
	{
		PickUpItem,
		ExtractionItem,
		CutDownItem,
		DisintegrateItem
	};

	public enum CutDownItemType
	{
		SingleMeshTree,
		SplitMeshTree
	};

	public enum EnableAfter
	{
		ThisObjectCollected,
		NumberOfObjectsCollected
	};

	public enum DisableAfter
	{
		ThisObjectCollected,
		NumberOfObjectsCollected
	};

	private void Start(){
		SSM = SurvivalStatusManager.UniversalInstance;
	}

	void OnTriggerEnter(Collider CollisionObject){

		// GM, UIC and the animator are fetched again on every trigger entry by any collider,
		// before the Player tag check. The AudioSource is added only if the object has none, and
		// is reused after that.
		GM = SurvivalStatusManager.UniversalInstance.CurrentGameManager;
		UIC = GM.uicontroller;
		PlayerAnimator = GM.player.GetComponent<Animator> ();

		if(!gameObject.GetComponent<AudioSource>())
		{
			ObjectAudioSource = gameObject.AddComponent<AudioSource>();
		}
		else
		{
			ObjectAudioSource = gameObject.GetComponent<AudioSource>();
		}

		// Only pickup and extraction items register with the UI here; cut-down and disintegrate
		// items are handled through ApplyHitDamage instead.
		if (CollisionObject.CompareTag("Player"))
		{

			if (ResourceType == CollectionItemType.PickUpItem)
			{
                ActionButton = UIC.ItemPickUpButton;
                ActionButton.gameObject.SetActive(true);
                UIC.CurrentPickUpItem = this;
			}
			else if (ResourceType == CollectionItemType.ExtractionItem) {

				ActionButton = UIC.ItemExtractionButton;
				ActionButton.gameObject.SetActive(true);

				LoadingBarPanel = UIC.LoadingPanel;
				UIC.LB_LoadingBarPanel = LoadingBarPanel;

				LoadingBarImage = UIC.LoadingBar;
				UIC.LB_LoadingBarImage = LoadingBarImage;

                UIC.CurrentExtractionItem = this;
			}
		}
	}

	void OnTriggerExit(Collider CollisionObject){

		if (CollisionObject.tag == "Player")
		{
			if (ResourceType == CollectionItemType.PickUpItem)
			{
				if (ActionButton) {
					ActionButton.gameObject.SetActive(false);
					ActionButton = null;
				}

                // Clearing the controller's current item means UI actions no longer reach this
                // object once the player has walked away.
                UIC.CurrentPickUpItem = null;
			}
			else if (ResourceType == CollectionItemType.ExtractionItem) {

				if (ActionButton) {
                    ActionButton.gameObject.SetActive(false);
                    ActionButton = null;
                }

				LoadingBarPanel = null;
				LoadingBarImage = null;

                UIC.LB_LoadingBarPanel = null;
                UIC.LB_LoadingBarImage = null;

                UIC.CurrentExtractionItem = null;
            }
		}
    }

    //========================================= Functions for Pickup Items

    public void ResourcePickUp_Start()
    {
        PlayerAnimator.SetBool("ObjectPickUp", true);
    }
    
    /// <summary>
    /// Uses ActionButton without a null check, so it must run while the player is still inside the
    /// trigger and the button is still assigned.
    /// </summary>
    public void ResourcePickUp_End() {

        PlayerAnimator.SetBool("ObjectPickUp", false);
        ActionButton.gameObject.SetActive(false);
        ActionButton = null;
        UIC.CurrentPickUpItem = null;

        StartCoroutine("DisableObject");
    }

    //========================================= Functions for Extraction Items

    public void ResourceExtraction(bool isLoading) {

        // Resets the loading-bar state on every call. Passing true starts a fresh fill from zero
        // and shows the panel; passing false hides the panel and stops the extraction animation.
        // LB_LoadingBarPanel must already be set by OnTriggerEnter.
        UIC = SurvivalStatusManager.UniversalInstance.CurrentGameManager.uicontroller;
        UIC.LB_LoadingBarFull = false;
        UIC.LB_LoadingFillAmount = 0f;
        UIC.LB_tParam = 0f;
        UIC.LB_Loading = isLoading;
        UIC.LB_LoadingBarPanel.SetActive(isLoading);

        PlayerAnimator.SetBool("ObjectExtraction", isLoading);
    }

    /// <summary>
    /// Clears the same references that OnTriggerExit clears for extraction items, then empties and
    /// hides the bar before collection runs.
    /// </summary>
    public void LoadingComplete() {

        ActionButton.gameObject.SetActive(false);
        ActionButton = null;

        LoadingBarPanel = null;
        LoadingBarImage = null;

        UIC.LB_LoadingBarPanel = null;
        UIC.LB_LoadingBarImage = null;

        UIC.CurrentExtractionItem = null;

        PlayerAnimator.SetBool("ObjectExtraction", false);

        UIC.LoadingBar.fillAmount = 0f;
        UIC.LoadingPanel.SetActive(false);

        StartCoroutine("DisableObject");
    }

    //========================================= Functions for CutDown/DisintegrateItem Items

    public void ApplyHitDamage(Transform WeaponTransform, PlayerAttackCheck.WeaponDamageType wdt)
    {

        // Damage applies only for matching pairs, an Axe on a CutDownItem or a PickAxe on a
        // DisintegrateItem; any other combination does nothing.
        if (ResourceType == CollectionItemType.CutDownItem && wdt == PlayerAttackCheck.WeaponDamageType.Axe)
        {
            // The final branch runs on the hit after health reaches zero or below. For example,
            // with ResourceHealth 10 and DamageAmount 4, hits leave 6, 2 and -2, and the fourth
            // hit falls the tree.
            if (ResourceHealth > 0)
            {
                ResourceHealth -= DamageAmount;
                PlayRandomHitAudio();
                Instantiate(HitParticle, WeaponTransform.position, WeaponTransform.rotation);
            }
            else {

                transform.tag = "Untagged";
                gameObject.layer = 24;

                // Both tree types currently get the same Rigidbody settings and forces.
                if (TreeType == CutDownItemType.SingleMeshTree)
                {

                    Rigidbody TreeBody = gameObject.AddComponent<Rigidbody>();
                    // The fall direction takes its horizontal part from the player-to-tree offset
                    // and its y from the tree's forward vector. For example, a tree at (5,0,0), a
                    // player at the origin and forward.y 0 give (5,0,0), which becomes an impulse
                    // of (10,0,0).
                    Vector3 fallVectorA = transform.position - GM.player.transform.position;
                    Vector3 fallVector = new Vector3(fallVectorA.x, transform.forward.y, fallVectorA.z);
                    TreeBody.drag = 1;
                    TreeBody.angularDrag = 0.05f;
                    TreeBody.mass = 1f;
                    TreeBody.AddForce((fallVector) * 2f, ForceMode.Impulse);
                    TreeBody.AddRelativeForce((fallVector) * 1, ForceMode.VelocityChange);
                }
                else if (TreeType == CutDownItemType.SplitMeshTree) {

                    Rigidbody TreeBody = gameObject.AddComponent<Rigidbody>();
                    Vector3 fallVectorA = transform.position - GM.player.transform.position;
                    Vector3 fallVector = new Vector3(fallVectorA.x, transform.forward.y, fallVectorA.z);
                    TreeBody.drag = 1;
                    TreeBody.angularDrag = 0.05f;
                    TreeBody.mass = 1f;
                    TreeBody.AddForce((fallVector) * 2f, ForceMode.Impulse);
                    TreeBody.AddRelativeForce((fallVector) * 1, ForceMode.VelocityChange);
                }

                ObjectAudioSource.PlayOneShot(FinalHitAudio);
                Instantiate(FinalHitParticle, WeaponTransform.position, WeaponTransform.rotation);

                StartCoroutine("DisableObject");
            }
        }
        else if (ResourceType == CollectionItemType.DisintegrateItem && wdt == PlayerAttackCheck.WeaponDamageType.PickAxe) {

            if (ResourceHealth > 0)
            {
                ResourceHealth -= DamageAmount;
                PlayRandomHitAudio();
                Instantiate(HitParticle, WeaponTransform.position, WeaponTransform.rotation);
            }
            else {

                transform.tag = "Untagged";
                gameObject.layer = 24;

                // Shrinks the rock to zero scale over 0.2 seconds. Because ignoreTimeScale is
                // false, the tween follows game time.
                TweenScale RockObject = gameObject.AddComponent<TweenScale>();
                RockObject.ignoreTimeScale = false;
                RockObject.duration = 0.2f;
                RockObject.to = new Vector3(0, 0, 0);
                
                ObjectAudioSource.PlayOneShot(FinalHitAudio);
                // Unlike the tree, the final particle spawns at the rock's own position rather
                // than at the weapon.
                Instantiate(FinalHitParticle, transform.position, transform.rotation);

                StartCoroutine("DisableObject");
            }
        }
    }

    /// <summary>
    /// An empty HitAudio array plays nothing; otherwise one clip is picked uniformly at random.
    /// </summary>
    void PlayRandomHitAudio() {

        if(HitAudio.Length > 0)
        {
            int RandomNumber = Random.Range(0, HitAudio.Length);
            ObjectAudioSource.PlayOneShot(HitAudio[RandomNumber]);
        }
    }

    /// <summary>
    /// Inventory and linked objects update immediately, while hiding waits ObjectDisableTime
    /// seconds of scaled time.
    /// </summary>
    IEnumerator DisableObject() {

        // for resources like wood, food... Loop through all ResourceToCollect to update Inventory Amounts for each.
        UpdateInventory();
			
        // Enables/Disables given GameObject(s) only after current GameObject is collected once or for multiple uses.
        OnObjectCollectedActions();

        yield return new WaitForSeconds(ObjectDisableTime);

        // An extraction item kept visible loses only its collider, so OnTriggerEnter no longer
        // fires and it cannot be offered for collection again.
        if(ResourceType == CollectionItemType.ExtractionItem && DisableObjectAfterExtraction == false) {

            if (GetComponent<Collider>())
            {
                GetComponent<Collider>().enabled = false;
            }
        }
        else {
            gameObject.SetActive(false);
        }
    }

    //Loops through all Resources to collect and increments values in Inventory display
    void UpdateInventory() {

        // Each entry's id, increment and type are passed straight to the inventory; an empty list
        // adds nothing.
        for (int i = 0; i < ResourceToCollect.Count; i++)
        {
            SSM.IM.IncreaseResourceAmount(ResourceToCollect[i].RCI_ID, ResourceToCollect[i].RCI_IncrementValue, ResourceToCollect[i].RCI_CRType);
        }
    }

	// Enables/Disables given GameObject(s) only after current GameObject is collected once or for multiple uses.
    void OnObjectCollectedActions() {

        for (int i = 0; i < enableObject.Length; i++)
        {
            // Entries marked NumberOfObjectsCollected are skipped here; only ThisObjectCollected
            // entries are acted on.
            if (enableAfter[i] == EnableAfter.NumberOfObjectsCollected)
            {
                continue;
            }

            if (enableAfter[i] == EnableAfter.ThisObjectCollected) // Enable an object after active use of this gameObject
            {
                enableObject[i].SetActive(true);
            }
        }

        for (int i = 0; i < disableobject.Length; i++)
        {
            // Same rule as the enable loop: only ThisObjectCollected entries are deactivated here.
            if (disableAfter[i] == DisableAfter.NumberOfObjectsCollected)
            {
                continue;
            }

            if (disableAfter[i] == DisableAfter.ThisObjectCollected)  // Disable an object after active use of this gameObject
            {
                disableobject[i].SetActive(false);
            }
        }
    }
}

/// <summary>
/// One inventory grant per collection, giving the item type, the item id and the amount to add.
/// Serializable so the list can be filled in the Inspector.
/// </summary>
[System.Serializable]
public class CollectResource {

    public enum CollectedResourceType
    {
        ResourceItem,
        ConsumableItem,
        AmmoItem,
    }
    /// <summary>
    /// Passed with the id and increment to the inventory, which uses it together with the id to
    /// select the item.
    /// </summary>
    public CollectedResourceType RCI_CRType;
    public int RCI_ID;
    public int RCI_IncrementValue;

    public CollectResource() {}
}
