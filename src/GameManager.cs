/*
 * Per-level hub that the UI and other scene objects call into. Start reads saved progress and
 * first-time flags, shows the character chosen on the select screen, numbers every weapon the
 * player carries and links itself to the survival status singleton. Cash, lockpick and kill
 * counters change through small methods that refresh UI text, and kills and cash feed
 * CheckObjectives, which can end the level. UseItem spends cash on the item in range according to
 * its type. Most remaining methods forward button presses to player components, while level end
 * and failure run as delayed coroutines started by name.
 */
using System.Collections;
using System.Collections.Generic;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;
using Invector;

public class GameManager : MonoBehaviour
{
    public int CurrentUnlockedLevels;
    public GameObject minimapCam;
    public GameObject player;
    public GameObject player_Cam, car_Cam;
    public GameObject currentCar;
    public GameObject[] carControllers;
    public vCharacter vCScript;
    vThirdPersonMotor vTPM_Script;
    public PlayerScript PS;
    public TriggerActionScript_Old currentAreaOfBreak;
    public UIController uicontroller;
    public AudioSource[] audioManager;

    [Header("==================== Inventory / Level Data ====================")]
    [Tooltip("Current Interactable Item in your Range")]
    public vHealthItem currentItem;

  
    /// <summary>
    /// Shown as "defeated / levelEnemies"; CheckObjectives compares the two for equality.
    /// </summary>
    public int enemiesDefeated;
    public int levelEnemies;


    public string Currency;
    public float cashRequired;
    public float cashEarned;


    public int HealthConsumed;
    public int healthRequired;


    public int lockpickCount;
    public int lockPickRequired;

    [Tooltip("Level will complete if all enemies are killed")]
    public bool allKilledComplete;

    public GameObject directional_Light;
    int graphicsQuality;

    [Tooltip("If allow then level will not failed if gun is fired on streets")]
    public bool allowPublic_Firing=true;

    [Header("==========CharacterSelection==========")]
    public GameObject[] CharacterMeshes;
    public GameObject[] CharacterHairProps;
    public GameObject[] CharacterNPCs;



    [Header("========== SkyObjects ==========")]
    public Light Sky_SunLight;
    public Light Sky_MoonLight;
    public Transform Sky_Pivot;
    public GameObject[] WeatherObjects;
    public LightningEffect Lightning;

    [Header("========== Weapon Selection ==========")]
    public List<GameObject> AllWeapons;

    [Header("========== CutScenes ==========")]
    public bool isCutSceneLevel;
    public bool isCutSceneLevelFirstTime;
    public bool isHomeBaseLevel;
    public bool isHomeBaseLevelFirstTime;
    public bool ResetBoolPlayerPrefs;
    public TweenPosition TweenObject;

    public GameObject CutSceneCam1;
    public GameObject CutSceneCam2;

    public GameObject[] EnableAfterCutScene1;
    public GameObject HBCutSceneHolder, HBCutSceneCam;
    public float HBAnimationSpeed;



    
    // Use this for initialization
    void Start() 
    {
        // When set, the saved first-time flags become true and the level count 0 before they are
        // read below, so every run starts as a new save.
        if(ResetBoolPlayerPrefs)
        {
            PlayerPrefsX.SetBool("FirstTimeCutScene", true);
            PlayerPrefsX.SetBool("FirstTimeHomeBase", true);
            PlayerPrefs.SetInt("LevelsUnlocked", 0);
        }


        CurrentUnlockedLevels = PlayerPrefs.GetInt("LevelsUnlocked");
        isCutSceneLevelFirstTime = PlayerPrefsX.GetBool("FirstTimeCutScene", true);
        isHomeBaseLevelFirstTime = PlayerPrefsX.GetBool("FirstTimeHomeBase", true);
        // Only the entry whose index equals the stored selection stays active; with three meshes
        // and index 3 all are hidden.
        for (int i = 0; i < CharacterMeshes.Length; i++) CharacterMeshes[i].SetActive(i == CharacterSelect.SelectedCharacterIndex);
        for (int i = 0; i < CharacterHairProps.Length; i++) CharacterHairProps[i].SetActive(i == CharacterSelect.SelectedCharacterIndex);

        // PS must be set before StoreAllWeapons, which reads its three weapon arrays.
        PS = player.GetComponent<PlayerScript>();
        StoreAllWeapons();
        // vTPM_Script is assigned only inside this block, and PlayerHealthDamage calls through it.
        if (SurvivalStatusManager.UniversalInstance)
        {
            SurvivalStatusManager.UniversalInstance.CurrentGameManager = this;
            vCScript = player.GetComponent<vCharacter>();
            SurvivalStatusManager.UniversalInstance.Initialize();
            vTPM_Script = player.GetComponent<vThirdPersonMotor>();
        }

        Screen.SetResolution(1280, 720, true);

        
    }



    /// <summary>
    /// After 5 real seconds flashes ambient light white, grey, white, grey at 0.1 s steps, then
    /// starts itself again, so it repeats until stopped. Realtime waits keep it running when
    /// Time.timeScale is 0.
    /// </summary>
    IEnumerator Thunder()
    {
        yield return new WaitForSecondsRealtime(5);
        RenderSettings.ambientLight = Color.white;
        yield return new WaitForSecondsRealtime(0.1f);
        RenderSettings.ambientLight = Color.grey;
        yield return new WaitForSecondsRealtime(0.1f);
        RenderSettings.ambientLight = Color.white;
        yield return new WaitForSecondsRealtime(0.1f);
        RenderSettings.ambientLight = Color.grey;
        StartCoroutine("Thunder");
    }


    public void AddCash(float amount)
    {
        // The limit is checked before adding, so 999 plus 500 gives 1499, and once above 999 all
        // further cash is ignored. Each accepted amount is saved and objectives are rechecked.
        if (cashEarned <= 999)
        {
            audioManager[0].Play();
            cashEarned += amount;
            uicontroller.DisplayCurrencyAmount(cashEarned);
            PlayerPrefs.SetFloat("CashEarned", cashEarned);
            CheckObjectives();
        }
    }

    public void RemoveCash(float amount)
    {
        // Checked before subtracting, so 10 minus 25 leaves -15, and removals then stop until cash
        // is added.
        if (cashEarned > 0)
        {
            cashEarned -= amount;
            uicontroller.DisplayCurrencyAmount(cashEarned);
            PlayerPrefs.SetFloat("CashEarned", cashEarned);
        }
    }

    public void AddLockPick(int amount)
    {
        // Same order as AddCash: 99 plus 5 gives 104.
        if (lockpickCount < 100)
        {
            lockpickCount += amount;
            uicontroller.lockPick_Count_UI.GetComponent<Text>().text = lockpickCount.ToString();
        }
    }

    public void RemoveLockPick(int amount)
    {
        if (lockpickCount > 0)
        {
            lockpickCount -= amount;
            uicontroller.lockPick_Count_UI.GetComponent<Text>().text = lockpickCount.ToString();
        }
    }

    public void EnemyKilled()
    {
        enemiesDefeated++;
        // E.g. third kill of ten shows "3 / 10".
        uicontroller.people_text_UI.GetComponent<Text>().text = enemiesDefeated + " / " + levelEnemies;

        CheckObjectives();
    }

    public void CheckObjectives()
    {
        // Completion needs an exact match. A count that skips past levelEnemies never completes
        // the level. It completes once: later calls (AddCash) find the objective done.
        if (allKilledComplete)
        {
            if (enemiesDefeated == levelEnemies)
            {
                allKilledComplete = false;
                StartCoroutine("LevelComplete", 1);
            }
        }

    }

    public void UseItem()
    {
        if (currentItem)
        {
            if (currentItem.Item_Type == vHealthItem.ItemType.Drink_Item)
            {
                vCharacter vChar = player.GetComponent<vCharacter>();
                // E.g. 80 health plus an item value of 30 with a max of 100 gives 100.
                float NewHealth =vChar.currentHealth + currentItem.value;
              
                // Health is bought only below max and rises to maxHealth at most.
                if (vChar.currentHealth < vChar.maxHealth)
                {
                    // Counts drinks across all items this level and is compared with the current
                    // item's noOfBought below.
                    HealthConsumed++;
                    vChar.currentHealth = Mathf.Min(NewHealth, vChar.maxHealth);
                    currentItem.hud.GetComponent<vHUDController>().GetHealth(vChar.currentHealth);
                    RemoveCash(currentItem.item_cost);
                  
                    currentItem.GetComponent<AudioSource>().Play();
                    // Every branch disables the item's collider, hides its buy button and text,
                    // then calls ActivateItemUse on it by name one second later.
                    currentItem.GetComponent<Collider>().enabled = false;
                    currentItem.buyButton.SetActive(false);
                    currentItem.buyText.text = string.Empty;
                    currentItem.Invoke("ActivateItemUse", 1);
                    if (HealthConsumed == currentItem.noOfBought)
                    { 
                        currentItem.NoOfBought.Invoke();
                    }
                    currentItem.ThisBought.Invoke();
                }
            }

            if (currentItem.Item_Type == vHealthItem.ItemType.LockPick)
            {
                AddLockPick((int)currentItem.value);
               
                RemoveCash(currentItem.item_cost);

                currentItem.GetComponent<AudioSource>().Play();

                currentItem.GetComponent<Collider>().enabled = false;
                currentItem.buyButton.SetActive(false);
                currentItem.buyText.text = string.Empty;
                currentItem.Invoke("ActivateItemUse", 1);
            }

            if (currentItem.Item_Type == vHealthItem.ItemType.MeleeWeapon)
            {
                currentItem.GetComponent<AudioSource>().Play();
                

                currentItem.GetComponent<Collider>().enabled = false;
                currentItem.buyButton.SetActive(false);
                currentItem.buyText.text = string.Empty;
                currentItem.Invoke("ActivateItemUse", 1);

                // Payment and unlocking happen only if the object name contains "melee"; buyid
                // indexes MeleeWeaponMeshes. Without that, sound and hiding still happen but
                // nothing is charged.
                if (currentItem.name.Contains("melee"))
                {
                    player.GetComponent<PlayerScript>().MeleeWeaponMeshes[currentItem.buyid].isAvailable = true;
                    RemoveCash(currentItem.item_cost);
                }
            }

            if (currentItem.Item_Type == vHealthItem.ItemType.ThrowWeapon)
            {
                currentItem.GetComponent<AudioSource>().Play();
                

                currentItem.GetComponent<Collider>().enabled = false;
                currentItem.buyButton.SetActive(false);
                currentItem.buyText.text = string.Empty;
                currentItem.Invoke("ActivateItemUse", 1);
                if (currentItem.name.Contains("throwable"))
                {
                    // The first purchase charges full cost and marks the weapon available. Later
                    // purchases only refill roundLeft to maxRounds at half cost, e.g. cost 50
                    // charges 25.
                    if (!player.GetComponent<PlayerScript>().ThrowWeaponPrefabs[currentItem.buyid].isAvailable)
                    {
                        RemoveCash(currentItem.item_cost);

                        player.GetComponent<PlayerScript>().ThrowWeaponPrefabs[currentItem.buyid].isAvailable = true;
                        player.GetComponent<PlayerScript>().ThrowWeaponPrefabs[currentItem.buyid].roundLeft = player.GetComponent<PlayerScript>().ThrowWeaponPrefabs[currentItem.buyid].maxRounds;
                    }
                    else
                    {
                        RemoveCash(currentItem.item_cost/2);

                        player.GetComponent<PlayerScript>().ThrowWeaponPrefabs[currentItem.buyid].roundLeft = player.GetComponent<PlayerScript>().ThrowWeaponPrefabs[currentItem.buyid].maxRounds;
                    }
                }
            }

            if (currentItem.Item_Type == vHealthItem.ItemType.RangedWeapon)
            {
                currentItem.GetComponent<AudioSource>().Play();

                currentItem.GetComponent<Collider>().enabled = false;
                currentItem.buyButton.SetActive(false);
                currentItem.buyText.text = string.Empty;
                currentItem.Invoke("ActivateItemUse", 1);
                if (currentItem.name.Contains("ranged"))
                {
                    // Same rule as throwables: full cost to unlock, half cost to refill rounds.
                    if (!player.GetComponent<PlayerScript>().RangedWeaponMeshes[currentItem.buyid].isAvailable)
                    {
                        RemoveCash(currentItem.item_cost);

                        player.GetComponent<PlayerScript>().RangedWeaponMeshes[currentItem.buyid].isAvailable = true;
                        player.GetComponent<PlayerScript>().RangedWeaponMeshes[currentItem.buyid].roundLeft = player.GetComponent<PlayerScript>().RangedWeaponMeshes[currentItem.buyid].maxRounds;
                    }
                    else
                    {
                        RemoveCash(currentItem.item_cost /2);
                      
                        player.GetComponent<PlayerScript>().RangedWeaponMeshes[currentItem.buyid].roundLeft =
                            player.GetComponent<PlayerScript>().RangedWeaponMeshes[currentItem.buyid].maxRounds;
                    }
                }
            }

        }
    }

    public IEnumerator LevelComplete(int delay)
    {
        yield return new WaitForSeconds(delay);
        // Freezes the player through its motor's own timeScale, leaving global Time.timeScale
        // unchanged.
        player.GetComponent<vThirdPersonMotor>().timeScale = 0f;
        uicontroller.LevelComplete();
    }

    public IEnumerator LevelFailed(int delay)
    {
        yield return new WaitForSeconds(delay);
        // When no player object remains, global time is frozen instead.
        if (player)
        {
            player.GetComponent<vThirdPersonMotor>().timeScale = 0f;
        }
        else
        {
            Time.timeScale = 0;
        }
        uicontroller.LevelFailed();
    }

    public void LevelComplete_Direct(int delay)
    {
        // Started by string name, so StopCoroutine with the same name can cancel it during the
        // delay.
        StartCoroutine("LevelComplete", delay);
    }

    public void LevelFailed_Direct(int delay)
    {
        StartCoroutine("LevelFailed", delay);
    }

    public void PauseGame(int val)
    {
        player.GetComponent<vTopDownController>().PauseGame(val);
    }

    public void ConversationComplete()
    {
        currentAreaOfBreak.ConversationCompleted_OK();

    }

    public void ConversationUpdate()
    {
        currentAreaOfBreak.UpdatePointText();

    }

    public void LockUnlockPlayerMovement(bool val)
    {
        // True stops player movement, false releases it.
        player.GetComponent<vThirdPersonMotor>().LockMovement = val;
    }

    public void Switch_MeleeWeapon()
    {
        player.GetComponent<PlayerScript>().NextMeleeWeapon();
    }
    
    public void Switch_RangedWeapon()
    {
        player.GetComponent<PlayerScript>().NextRangedWeapon();
    }

    public void Switch_ThrowableWeapon()
    {
        player.GetComponent<PlayerScript>().NextThrowableWeapon();
    }

    public void SpecialAttack()
    {
        player.GetComponent<PlayerScript>().SpecialAttack();
    }

    public void WalkRun()
    {
       
        player.GetComponent<vTopDownController>().WalkRun();
    }

    public void Player_Firing()
    {
        player.GetComponent<PlayerScript>().Firing();
    }

    public void Player_StopFiring()
    {
        player.GetComponent<PlayerScript>().StopFiring();
    }

    public void MeleeAttackStart()
    {
        
        player.GetComponent<PlayerScript>().MeleeAttack_Start();
    }

    public void ThrowAttackStart()
    {
        player.GetComponent<PlayerScript>().ThrowWeaponAttack_Start();
    }

    public void PlayPlayerAnimation(int AnimID)
    {
        // The ID is set before the trigger, so the transition the trigger fires sees the new ID.
        player.GetComponent<Animator>().SetInteger("SpecialActionID", AnimID);
        player.GetComponent<Animator>().SetTrigger("SpecialActionTrigger");
    }

    public void SwitchInventoryPanel()
    {
        SurvivalStatusManager.UniversalInstance.SwitchInventoryState();

    }

    public void SwitchMapPanel()
    {
        SurvivalStatusManager.UniversalInstance.SwitchMapState();
    }

    public void OpenHomeBaseUpgradePanel()
    {
        SurvivalStatusManager.UniversalInstance.OpenHomeBaseUpgradeState();
    }

    public void OpenWeaponsCraftingPanel()
    {
        SurvivalStatusManager.UniversalInstance.OpenWeaponCraftingPanel();
    }
    public void PlayerHealthDamage(int DamageValue)
    {
        vTPM_Script.CustomDamage(DamageValue);
    }

    public void StoreAllWeapons()
    {
        // Gives consecutive W_IDs across three arrays in a fixed order, melee, then ranged, then
        // throwables, and collects their objects in AllWeapons. E.g. with 3 melee and 2 ranged,
        // melee get 0 to 2, ranged 3 and 4, and throwables start at 5.
        int weaponID = 0;
        for (int i = 0; i < PS.MeleeWeaponMeshes.Length; i++)
        {
            AllWeapons.Add(PS.MeleeWeaponMeshes[i].gameObject);

            PS.MeleeWeaponMeshes[i].W_ID = weaponID;
            weaponID++;
        }

        for (int i = 0; i < PS.RangedWeaponMeshes.Length; i++)
        {
            AllWeapons.Add(PS.RangedWeaponMeshes[i].gameObject);

            PS.RangedWeaponMeshes[i].W_ID = weaponID;
            weaponID++;
        }

        for (int i = 0; i < PS.ThrowWeaponPrefabs.Length; i++)
        {
            AllWeapons.Add(PS.ThrowWeaponPrefabs[i].gameObject);

            PS.ThrowWeaponPrefabs[i].W_ID = weaponID;
            weaponID++;
        }

    }

    public void DisableAllWeapons()
    {
        // Covers every object StoreAllWeapons collected, including throwable prefabs.
        for (int i = 0; i < AllWeapons.Count; i++)
        {
            AllWeapons[i].SetActive(false);
        }
    }

    public void RestorePlayerVitals()
    {
       
        // Reset comes before Save so the stored data holds the reset vitals.
        SurvivalStatusManager.UniversalInstance.PV.ResetPlayerVitals();
        SurvivalStatusManager.UniversalInstance.Save();
    }

    //Sniper Level

    public void InitiateSniperLevel()
    {
        // Switches from the player view to the sniper view: hides the in-game UI and player,
        // disables the player camera and minimap GUI, runs the fade and shows the sniper object
        // and UI.
        uicontroller.InGameUI.SetActive(false);
        uicontroller.SniperState = true;
        player.SetActive(false);
        player_Cam.GetComponent<Camera>().enabled=false;
        uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        uicontroller.SniperObject.SetActive(true);
        uicontroller.SniperUI.SetActive(true);
        minimapCam.GetComponent<GUIManager>().enabled=false;

    }

    public void SniperHealthDamage(float DamageValue)
    {
        // The fill is an Image amount in 0 to 1, and Unity clamps it on assignment, so 0.1 minus
        // 0.25 leaves 0. Failure comes on the next hit once the fill is already 0.
        if (uicontroller.SniperHealthFiller.fillAmount > 0)
        {
            uicontroller.SniperHealthFiller.fillAmount -= DamageValue;
        }
        else
        {
            // SniperLevelFailed makes the failure run once, even though further hits keep calling
            // this method.
            if (!uicontroller.SniperLevelFailed)
            {
                LevelFailed_Direct(0);
              
                uicontroller.SniperLevelFailed = true;
                uicontroller.SniperUI.SetActive(false);
                // The wait uses scaled time, which still runs because global time is not yet 0;
                // after half a second the whole game stops.
                StartCoroutine(SetTimeScale(0,.5f));
            }
        }
    }

    IEnumerator SetTimeScale(float v, float t)
    {
        yield return new WaitForSeconds(t);
        Time.timeScale = v;
    }
}
