/*
 * Drives the in-game HUD, the level intro, cutscene and home-base sequences, pausing, level end
 * and scene changes, plus a small rotating hint display used on the loading screen. Start picks
 * one opening coroutine from flags on the GameManager found by name, and that coroutine chains
 * timed waits, tween toggles, camera and audio-listener swaps and further coroutines. Pause, help
 * and inventory share one pattern of hiding controls, setting Time.timeScale and telling the
 * player input to pause, and their counterparts undo it. Update animates a resource-extraction
 * loading bar from the LB_ fields. Scene changes go by build index through SceneManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class UIController : MonoBehaviour
{
	[HideInInspector]
	public GameManager gm;

	[Header("==================== Controls UI ====================")]

	public GameObject controls;
	public GameObject  InGameUI;
	public GameObject vehicleControls;
	public GameObject steerUI_Car;
	public GameObject buttonUI_Car;

	/// <summary>
	/// Static, so one value is shared by every instance and outlives scene loads; Start forces it
	/// back to true so each level begins in steering mode.
	/// </summary>
	public static bool isSteering = true;

	public GameObject MiniMap;

	[Header("==================== Important Panels ====================")]

	public GameObject LevelCompletePanel;
	public GameObject LevelFailedPanel;
	public GameObject PausePanel;
	public GameObject FadePanel;
	public GameObject loading;
	public GameObject levelTitle;
	public GameObject Tutorial_Intro_Panel;
	public GameObject blockedAreaText;
	public GameObject cash_text_UI;
	public GameObject cash_image_UI;
	public GameObject people_text_UI;
	public GameObject lockPick_Count_UI;
	public Text throw_Count_UI;
	public Text gunAmmo_Count_UI;

	public GameObject EnterCarDoor_UI;
	public GameObject ExitCarDoor_UI;
	public GameObject LockPick_UI;
	public GameObject CutSceneSamaan;
	public GameObject HelpPanel;

	[Header("==================== Shop UI ====================")]
	
	public bool isShop;

	public Sprite CurrencyImage;

	/// <summary>
	/// Each entry must carry a ShopUI_Root, since DisplayCurrencyAmount reads it from every element
	/// whenever isShop is true.
	/// </summary>
	public GameObject[] Shops;//Used For Shop, ShopPoint, Shop Scripts

	[Header("==================== Inventory UI ====================")]

	public GameObject InventoryPanel;
	public Image[] Detail_Section;

	public Sprite noWeaponImage;   //If no weapon equiped
	public Sprite NoThrowWeaponUIButtonImage;  //If no throw weapon equiped

	public AudioClip buttonPress;  //Audio clip for button press
	public GameObject unityad;

	[Header("========== CutScenes ==========")]

	public EasyTween CutSceneFade;
	public GameObject CutSceneBlackBars;
	public CutSceneAnimation CSA2;
	public GameObject BGMusic;
	public GameObject BGAudio_TStorm;
	public EasyTween SplashImage;
	public EasyTween LogoImage;

	public GameObject LoadingObject;
	public GameObject LoadingUI;

	[Header("========== Sniper Stuff ==========")]

	public bool isSniperLevel;    //True if this level has sniper shots
	public bool SniperLevelFailed;//True if level failed cos of sniper
	public GameObject SniperObject;   //Object which holds the sniper gameobject
	public GameObject SniperUI;  //Crosshairs and reset only
	public Image SniperHealthFiller;
	public bool SniperState;  //For bullet time reset callback

	[Header("==================== WorldSpace UI ====================")]

	public GameObject WorldSpaceUICanvas;
	public GameObject LoadingPanel;
	public Image LoadingBar;

	[Header("=== Non-WorldSpace UI ===")]

	public GameObject PunchAttackButton;
	public GameObject MeleeAttackButton;
	public GameObject RangedAttackButton;
	public GameObject ThrowAttackButton;

	[Header("========== UpgradeButtons ==========")]

	public GameObject HomeBaseUpgradeButton;
	public GameObject WeaponCraftingButton;

	[Header("========== ResourceCollection ==========")]

	public Button ItemPickUpButton;
	public Button ItemExtractionButton;
	[HideInInspector]
	public ResourceCollectionItem CurrentPickUpItem;
	[HideInInspector]
	public ResourceCollectionItem CurrentExtractionItem;

	/// <summary>
	/// The LB_ fields are set from outside this class; Update only reads them while
	/// CurrentExtractionItem is assigned.
	/// </summary>
	[HideInInspector]
	public bool LB_Loading;
	[HideInInspector]
	public bool LB_LoadingBarFull;
	[HideInInspector]
	public float LB_LoadingFillAmount;
	[HideInInspector]
	public float LB_tParam;
	[HideInInspector]
	public GameObject LB_LoadingBarPanel;
	[HideInInspector]
	public Image LB_LoadingBarImage;
	/// <summary>
	/// Fill rate per second of scaled time: 0.2 fills the bar from 0 to 1 in 5 seconds, and the
	/// drain at ten times this rate empties a full bar in 0.5 seconds.
	/// </summary>
	float LB_LoadingBarSpeed=0.2f;

	/// <summary>
	/// Forwards to the current pick-up item, so CurrentPickUpItem must be assigned before this
	/// button event fires.
	/// </summary>
	public void ResourcePickUp_Started()
	{
		CurrentPickUpItem.ResourcePickUp_Start();
	}
	public void ResourcePickUp_Ended()
	{
		CurrentPickUpItem.ResourcePickUp_End();
	}

	/// <summary>
	/// Passes the held or released state straight to the current extraction item, which must be
	/// assigned first.
	/// </summary>
	public void ExtractItem(bool isExtracting)
	{		
			CurrentExtractionItem.ResourceExtraction(isExtracting);		
	}
	/// <summary>
	/// While loading, LB_tParam climbs toward 1 and, on reaching it, LB_LoadingBarFull is set once
	/// and LoadingComplete is called once. While not loading, it falls back at ten times the speed
	/// and the panel is hidden at 0. After the full flag is set neither branch runs, so the bar
	/// stays frozen until the flag is cleared elsewhere. Because it uses Time.deltaTime, the bar
	/// does not move while timeScale is 0.
	/// </summary>
	void Update()
	{
		if (CurrentExtractionItem)
		{
			if (LB_Loading)
			{
				if (LB_tParam < 1f && !LB_LoadingBarFull)
				{
					LB_tParam += Time.deltaTime * LB_LoadingBarSpeed;
					// Lerp from 0 to 1 clamps t, so an overshoot such as 1.02 still gives a fill
					// of 1.
					LB_LoadingFillAmount = Mathf.Lerp(0f, 1f, LB_tParam);
					LB_LoadingBarImage.fillAmount = LB_LoadingFillAmount;
				}
				else if (LB_tParam >= 1f && !LB_LoadingBarFull)
				{
					LB_LoadingBarFull = true;
					CurrentExtractionItem.LoadingComplete();
				}
			}
			else
			{
				if (LB_tParam > 0f && !LB_LoadingBarFull)
				{
					LB_tParam -= Time.deltaTime * (LB_LoadingBarSpeed*10f);
					LB_LoadingFillAmount = Mathf.Lerp(0f, 1f, LB_tParam);
					LB_LoadingBarImage.fillAmount = LB_LoadingFillAmount;
				}
				else if (LB_tParam <= 0f && !LB_LoadingBarFull)
				{
					LB_LoadingBarPanel.SetActive(false);
				}
			}
		}
	}

    void Start()
    {
		// The game starts frozen; ResumeGame, CloseHelpInfo and OpenCloseInventory are the places
		// in this class that set timeScale back to 1.
		Time.timeScale = 0F;
		gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		isSteering = true;

        // Kept from the original comment's purpose: the cursor stays visible because aiming and
        // shooting rely on it.
        Cursor.visible = true;  //Need this for shooting

	    // The cutscene flag wins over the home-base flag when both are set; only when neither is
	    // set does the normal level intro run. The coroutines are started by string, so their
	    // method names must not be renamed.
	    if (!gm.isCutSceneLevel && !gm.isHomeBaseLevel) StartCoroutine("StartingLevel");
		else if (gm.isCutSceneLevel) StartCoroutine("StartCutSceneLevel");
		else if (gm.isHomeBaseLevel) StartCoroutine("StartHomeBaseLevel");
    }

	/// <summary>
	/// The two branches differ only in whether the cutscene props object is shown and whether the
	/// cutscene manager's first cutscene or the tutorial intro tween follows the level title. In
	/// both, the title tween is toggled before and after a 2.5 second wait and the voiced level
	/// name plays. On sniper levels the fade is left up and the player camera is not enabled here.
	/// </summary>
	public IEnumerator StartingLevel()
	{
		yield return new WaitForSeconds(1.5f);

		gm.SwitchMapPanel();

		if (!gm.GetComponent<CutSceneManager_New>().hasCutscene)
		{
			FadePanel.SetActive(true);
			CutSceneSamaan.SetActive(false);
			levelTitle.GetComponent<EasyTween>().OpenCloseObjectAnimation();
			yield return new WaitForSeconds(2.5f);
			levelTitle.GetComponent<EasyTween>().OpenCloseObjectAnimation();
			levelTitle.GetComponent<AudioSource>().Play();     //play the audio clip that says the level name
			yield return new WaitForSeconds(2.5f);

			if (!isSniperLevel)
			{
				FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
				gm.player_Cam.GetComponent<Camera>().enabled = true; //Enable player after level title
			}
			Tutorial_Intro_Panel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		}
		else
		{
			FadePanel.SetActive(true);
			CutSceneSamaan.SetActive(true);
			levelTitle.GetComponent<EasyTween>().OpenCloseObjectAnimation();
			yield return new WaitForSeconds(2.5f);
			levelTitle.GetComponent<AudioSource>().Play();     //play the audio clip that says the level name
			levelTitle.GetComponent<EasyTween>().OpenCloseObjectAnimation();
			yield return new WaitForSeconds(2.5f);

			if (!isSniperLevel)
			{
				FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
				gm.player_Cam.GetComponent<Camera>().enabled = true; //Enable player after level title
			}
			gm.GetComponent<CutSceneManager_New>().StartCutScenes(0);
		}
	}

	/// <summary>
	/// Sets the first-time cutscene pref, then tears down the shared survival-status and
	/// environment manager instances before reloading scene 0.
	/// </summary>
	public void ReplayCutScene()
	{
		PlayerPrefsX.SetBool("FirstTimeCutScene", true);
		SurvivalStatusManager.UniversalInstance.DestroySurvivalStatusManager();
		EnvironmentManager.UniversalEnvironment.DestroyEnvironmentManager();
		SceneManager.LoadScene(0);
	}
	/// <summary>
	/// On the first visit it starts the music, the tween, repeating camera shakes and the black
	/// bars, and then ends; GamePlay or StartCutScene2 take over later. On later visits it runs a
	/// fixed intro of splash, loading and logo steps whose waits add up to 33 seconds
	/// (1+3+2+6+5+13+3) before loading scene 1.
	/// </summary>
	public IEnumerator StartCutSceneLevel()
	{
		CutSceneFade.OpenCloseObjectAnimation();
		gm.Lightning.StartLightningEffect();

		yield return new WaitForSeconds(1f);

		if (gm.isCutSceneLevelFirstTime)
		{
			BGMusic.SetActive(true);
			gm.TweenObject.enabled = true;
			StartCoroutine(ShakeCam(gm.CutSceneCam1.GetComponent<CameraShake>()));
			CutSceneBlackBars.SetActive(true);
		}
		else
		{
			yield return new WaitForSeconds(3f);

			SplashImage.OpenCloseObjectAnimation();

			yield return new WaitForSeconds(2f);

			LoadingObject.SetActive(true);
			LoadingUI.SetActive(true);

			yield return new WaitForSeconds(6f);

			SplashImage.OpenCloseObjectAnimation();

			yield return new WaitForSeconds(5f);
			LogoImage.OpenCloseObjectAnimation();

			yield return new WaitForSeconds(13f);
			BGAudio_TStorm.GetComponent<TweenVolume>().duration = 3f;
			BGAudio_TStorm.GetComponent<TweenVolume>().PlayReverse();
			BGMusic.GetComponent<TweenVolume>().enabled = true;

			LogoImage.OpenCloseObjectAnimation();

			yield return new WaitForSeconds(3f);
			SceneManager.LoadScene(1);
		}
	}
	/// <summary>
	/// Waits one shake duration, shakes, then starts itself again, so shaking repeats for as long
	/// as this object and its coroutines live.
	/// </summary>
	public IEnumerator ShakeCam(CameraShake cam)
	{
			yield return new WaitForSeconds(cam.CameraShakeProperties.duration);
			cam.StartShake(cam.CameraShakeProperties);
			StartCoroutine(ShakeCam(cam.GetComponent<CameraShake>()));
	}
	/// <summary>
	/// After the fade-out the camera and audio listener are handed from the first cutscene camera
	/// to the player. Objects in EnableAfterCutScene1 are then switched on one at a time 0.3
	/// seconds apart, so four of them take 1.2 seconds.
	/// </summary>
	public IEnumerator GamePlay()
	{
		yield return new WaitForSeconds(8f);
		CutSceneFade.OpenCloseObjectAnimation();

		yield return new WaitForSeconds(2f);
		CutSceneBlackBars.SetActive(false);

		gm.CutSceneCam1.GetComponent<Camera>().enabled = false;
		gm.player_Cam.GetComponent<Camera>().enabled = true;

		yield return new WaitForSeconds(1f);
		CutSceneFade.OpenCloseObjectAnimation();

		yield return new WaitForSeconds(1f);

		InGameUI.SetActive(true);

		gm.CutSceneCam1.GetComponent<AudioListener>().enabled = false;
		gm.player_Cam.GetComponent<AudioListener>().enabled = true;

		for (int i = 0; i < gm.EnableAfterCutScene1.Length; i++)
		{
			yield return new WaitForSeconds(0.3f);
			gm.EnableAfterCutScene1[i].SetActive(true);
		}
	}
	/// <summary>
	/// Player movement is locked and the HUD hidden at once; the camera swap waits 2 seconds inside
	/// CutScene2 so it happens under the fade.
	/// </summary>
	public void StartCutScene2()
	{
		gm.LockUnlockPlayerMovement(true);

		InGameUI.SetActive(false);
		CutSceneFade.OpenCloseObjectAnimation();

		StartCoroutine("CutScene2");
	}
	IEnumerator CutScene2()
	{
		yield return new WaitForSeconds(2f);
		// Camera and audio listener are switched together so sound follows the second cutscene
		// camera; the player object is then hidden for the animation started 0.5 seconds later.
		gm.player_Cam.GetComponent<Camera>().enabled = false;
		gm.CutSceneCam2.GetComponent<Camera>().enabled = true;

		gm.player_Cam.GetComponent<AudioListener>().enabled = false;
		gm.CutSceneCam2.GetComponent<AudioListener>().enabled = true;

		gm.player.SetActive(false);
		CutSceneBlackBars.SetActive(true);
		CutSceneFade.OpenCloseObjectAnimation();

		yield return new WaitForSeconds(0.5f);
		CSA2.StartAnimation();
	}
	public void EndCutScene()
	{
		StartCoroutine("EndCutSceneDelay");
	}
	/// <summary>
	/// Runs the splash and logo sequence, fades the storm ambience out over 3 seconds while
	/// enabling the music volume tween, and saves that the cutscene has been seen. The ad coroutine
	/// it starts waits 1 second, so it fires before the scene 1 load 3 seconds later.
	/// </summary>
	IEnumerator EndCutSceneDelay()
	{
		CutSceneFade.OpenCloseObjectAnimation();

		yield return new WaitForSeconds(2f);
		SplashImage.OpenCloseObjectAnimation();

		yield return new WaitForSeconds(2f);
		SplashImage.OpenCloseObjectAnimation();

		yield return new WaitForSeconds(4f);
		LogoImage.OpenCloseObjectAnimation();

		yield return new WaitForSeconds(6f);
		BGAudio_TStorm.GetComponent<TweenVolume>().duration = 3f;
		BGAudio_TStorm.GetComponent<TweenVolume>().PlayReverse();
		BGMusic.GetComponent<TweenVolume>().enabled = true;

		LogoImage.OpenCloseObjectAnimation();
		PlayerPrefsX.SetBool("FirstTimeCutScene", false);

		//Start Ad Loading
		StartCoroutine("AdCall_Loading1");

		yield return new WaitForSeconds(3f);
		SceneManager.LoadScene(1);
	}
	/// <summary>
	/// The first-time branch plays the home-base cutscene animation at gm.HBAnimationSpeed for a
	/// fixed 33 seconds, hides it and then runs the normal StartingLevel intro. Later visits only
	/// fade in, show the HUD, switch the map panel and enable the upgrade colliders.
	/// </summary>
	public IEnumerator StartHomeBaseLevel()
	{
		yield return new WaitForSeconds(1f); //Delay before fade panel in

		if (gm.isHomeBaseLevelFirstTime)
		{
			gm.player_Cam.GetComponent<Camera>().enabled = false;
			gm.HBCutSceneHolder.SetActive(true);
			yield return new WaitForSeconds(2f);

			CutSceneBlackBars.SetActive(true);
			gm.HBCutSceneCam.GetComponent<Camera>().enabled = true;

			// Speeds are set on every animation state before Play so the 33 second wait below is
			// tuned for that speed.
			foreach (AnimationState state in gm.HBCutSceneHolder.GetComponent<Animation>())
			{
				state.speed = gm.HBAnimationSpeed;
			}

			yield return new WaitForSeconds(1f);
			FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
			gm.HBCutSceneHolder.GetComponent<Animation>().Play();
			yield return new WaitForSeconds(33f);
			FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
			yield return new WaitForSeconds(1f);
			gm.HBCutSceneHolder.SetActive(false);
			CutSceneBlackBars.SetActive(false);
			StartCoroutine("StartingLevel");
		}
		else
		{
			yield return new WaitForSeconds(3f);

			FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
			InGameUI.SetActive(true);

			gm.SwitchMapPanel();
			EnvironmentManager.UniversalEnvironment.EnableUpgradeColliders();
		}
	}
	/// <summary>
	/// Writes the home-base pref as false and reads it back into the GameManager, so the
	/// StartHomeBaseLevel started at the end takes the short branch instead of replaying the
	/// cutscene.
	/// </summary>
	public void EndHomeBaseGamePlay()
	{
		FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		PlayerPrefsX.SetBool("FirstTimeHomeBase", false);
		gm.isHomeBaseLevelFirstTime = PlayerPrefsX.GetBool("FirstTimeHomeBase");
		//Set next level unlocked
		if (PlayerPrefs.GetInt("LevelsUnlocked") <= Application.loadedLevel)
		{
			PlayerPrefs.SetInt("LevelsUnlocked", Application.loadedLevel);
		}
		SurvivalStatusManager.UniversalInstance.MM.UpdateMapLevels();
		StartCoroutine("StartHomeBaseLevel");
	}

	public void RateUsAction()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
	}

	public void MoreAppsAction()
	{
		Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
	}

	public void PrivacyPolicyAction()
	{
		Application.OpenURL("http://studio.example/privacy.html");
	}

    /// <summary>
    /// The pause ad waits in real time because timeScale is set to 0 a few lines later and a scaled
    /// wait would never finish while paused.
    /// </summary>
    public void PauseGame()
    {
		StartCoroutine("AdCall_Pause");
		controls.SetActive(false);
        gm.minimapCam.GetComponent<GUIManager>().enabled = false;
        Time.timeScale = 0f;
        gm.player.GetComponent<vThirdPersonInput>().PauseGame(0);
        // The car camera exists only in some states, so its listener is switched only when an
        // object with that name is found.
        if (GameObject.Find("CarCamera") != null) GameObject.Find("CarCamera").GetComponent<AudioListener>().enabled = false;
        GetComponent<AudioSource>().PlayOneShot(buttonPress);
        PausePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }

    public void ResumeGame()
    {
        controls.SetActive(true);
        gm.minimapCam.GetComponent<GUIManager>().enabled = true;
        Time.timeScale = 1f;
        gm.player.GetComponent<vThirdPersonInput>().PauseGame(1);
        if (GameObject.Find("CarCamera") != null) GameObject.Find("CarCamera").GetComponent<AudioListener>().enabled = true;
        GetComponent<AudioSource>().PlayOneShot(buttonPress);
        PausePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }

    /// <summary>
    /// Hides every gameplay HUD element, disables the minimap GUI and opens the result panel, then
    /// records the unlock and refreshes the map levels.
    /// </summary>
    public void LevelComplete()
    {
		//Call level complete ad
		StartCoroutine("AdCall_LevelComplete");

		InGameUI.SetActive(false);
		vehicleControls.SetActive(false);
        SniperUI.SetActive(false);
        gm.minimapCam.GetComponent<GUIManager>().enabled = false;
        LevelCompletePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();

		//Set next level unlocked
		if (PlayerPrefs.GetInt("LevelsUnlocked") <= Application.loadedLevel)
        {
            PlayerPrefs.SetInt("LevelsUnlocked", Application.loadedLevel);
        }

		SurvivalStatusManager.UniversalInstance.MM.UpdateMapLevels();
	}

    public void LevelFailed()
    {
		//Call level failed ad
		StartCoroutine("AdCall_LevelFailed");

		InGameUI.SetActive(false);
		vehicleControls.SetActive(false);
        gm.minimapCam.GetComponent<GUIManager>().enabled = false;
        LevelFailedPanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }

    /// <summary>
    /// Scene index 8 gets the final loading sequence; any other scene goes through Loading, which
    /// returns to scene 0 with the direct flag set.
    /// </summary>
    public void LoadNextLevel()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonPress);

        if (Application.loadedLevel == 8) StartCoroutine("GameFinishLoading");
        else StartCoroutine("Loading");
    }

    /// <summary>
    /// All waits here use real time and the fade is switched to unscaled time, so the sequence runs
    /// even when called while timeScale is 0. The hint rotation is started on the hints child,
    /// which must exist under the loading object.
    /// </summary>
    public IEnumerator Loading()
    {
        FadePanel.GetComponent<EasyTween>().SetUnscaledTimeAnimation(true);
        FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(1f);
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSecondsRealtime(1f);
        FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        loading.SetActive(true);
        loading.transform.Find("hints").GetComponent<hintLoading>().StartCoroutine("ShowHints");
        yield return new WaitForSecondsRealtime(10f);

		MainMenuController.DirectLS = true;
		SceneManager.LoadScene(0);
	}
	public IEnumerator GameFinishLoading()
	{
		FadePanel.GetComponent<EasyTween>().SetUnscaledTimeAnimation(true);
		FadePanel.GetComponent<EasyTween>().SetAnimatioDuration(1f);
		FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		yield return new WaitForSecondsRealtime(1f);
		FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		loading.SetActive(true);
		loading.transform.Find("hints").GetComponent<hintLoading>().StartCoroutine("ShowHints");
		yield return new WaitForSecondsRealtime(8f);

		SceneManager.LoadScene(0);
	}

	/// <summary>
	/// The map state is switched before reloading the current scene by its build index.
	/// </summary>
	public void Restart()
    {
		SurvivalStatusManager.UniversalInstance.SwitchMapState();
		GetComponent<AudioSource>().PlayOneShot(buttonPress);
        SceneManager.LoadScene(Application.loadedLevel);
    }

    public void GoToMainMenu()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonPress);
		SceneManager.LoadScene(1);
    }

	public void ChangeDriveInput()
	{
		if (isSteering)
		{
			isSteering = false;
			steerUI_Car.SetActive(false);
			buttonUI_Car.SetActive(true);

		}
		else
		{
			isSteering = true;
			steerUI_Car.SetActive(true);
			buttonUI_Car.SetActive(false);
		}
	}
		

    /// <summary>
    /// Only an exact timeScale of 1 counts as running; any other value, such as 0 or a slowed
    /// value, is treated as paused and reset to 1.
    /// </summary>
    public void OpenCloseInventory()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonPress);
        if (Time.timeScale == 1f)
        {          
            gm.player.GetComponent<vThirdPersonInput>().PauseGame(0);
            Time.timeScale = 0f;
        }
        else
        {           
            gm.player.GetComponent<vThirdPersonInput>().PauseGame(1);
            Time.timeScale = 1f;
        }

		InventoryPanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
	}

    public void CloseAllDetailPanels()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonPress);
        for (int i = 0; i < Detail_Section.Length; i++)
        {
            Detail_Section[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The float is concatenated with gm.Currency, so 12.5 shows as "12.5" followed by that string;
    /// the same text is copied to each shop footer when isShop is true.
    /// </summary>
    public void DisplayCurrencyAmount(float value)
    {
        cash_text_UI.GetComponent<Text>().text = value + gm.Currency;
		if (isShop)
		{
			for (int i = 0; i < Shops.Length; i++)
			{
				Shops[i].GetComponent<ShopUI_Root>().Footer_CurrencyAmount.text = value + gm.Currency;
			}
		}
	}

	public void OpenHelpInfo()
	{
		controls.SetActive(false);
		gm.minimapCam.GetComponent<GUIManager>().enabled = false;
		Time.timeScale = 0f;
		gm.player.GetComponent<vThirdPersonInput>().PauseGame(0);
		GetComponent<AudioSource>().PlayOneShot(buttonPress);
		HelpPanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
	}
	public void CloseHelpInfo()
	{
		controls.SetActive(true);
		gm.minimapCam.GetComponent<GUIManager>().enabled = true;
		Time.timeScale = 1f;
		gm.player.GetComponent<vThirdPersonInput>().PauseGame(1);
		GetComponent<AudioSource>().PlayOneShot(buttonPress);
		HelpPanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
	}

	public void DisableAllAttackButtons()
	{
		PunchAttackButton.SetActive(false);
		MeleeAttackButton.SetActive(false);
		RangedAttackButton.SetActive(false);
		ThrowAttackButton.SetActive(false);
	}
	/// <summary>
	/// The four ad coroutines differ only in the interstitial index and wait type; only the pause
	/// one uses real time.
	/// </summary>
	IEnumerator AdCall_Loading1()
	{
		yield return new WaitForSeconds(1f);
		ConsoliAds.Instance.ShowInterstitial(1);
	}
	IEnumerator AdCall_Pause()
	{
		yield return new WaitForSecondsRealtime(1f);
		ConsoliAds.Instance.ShowInterstitial(3);
	}
	IEnumerator AdCall_LevelComplete()
	{
		yield return new WaitForSeconds(1f);
		ConsoliAds.Instance.ShowInterstitial(4);
	}
	IEnumerator AdCall_LevelFailed()
	{
		yield return new WaitForSeconds(1f);
		Debug.Log("AdCall_LevelFailed");
		ConsoliAds.Instance.ShowInterstitial(5);
	}

}	

/// <summary>
/// Cycles through hints every 3 seconds by restarting its own coroutine, so it keeps running until
/// the object or its coroutines are stopped.
/// </summary>
public class hintLoading : MonoBehaviour
{
	public string[]		hints;
	public GameObject 	hint_text;             //Text for hints
	public int 			hintsIndex;	    	   //index to change hints
	public bool			isLinear=false;		   //bool whether to move serially or in a random order
	// Use this for initialization
	void Start ()
	{
	}

	/// <summary>
	/// In linear mode the index is advanced first; once it passes the end no text is shown for that
	/// pass and it is set to -1, so the next increment gives 0. With three hints and index 2, the
	/// next pass gets 3, shows nothing and resets to -1, then the following one shows hint 0. In
	/// random mode an empty array gives Random.Range(0, 0) = 0, which is also not below the length,
	/// so the index is set to -1 and nothing is shown.
	/// </summary>
	public IEnumerator ShowHints()
	{
		if (isLinear)hintsIndex++;
		else hintsIndex = Random.Range(0, hints.Length);

		// A real-time wait is chosen while the game is paused, because a scaled wait would never
		// end at timeScale 0.
		if (Time.timeScale == 0f)
		{
			yield return new WaitForSecondsRealtime(3.0f);
		}
		else {
			yield return new WaitForSeconds(3.0f);
		}

		if (hintsIndex < hints.Length) hint_text.GetComponent<Text>().text = hints[hintsIndex];
		else hintsIndex = -1;

		StartCoroutine("ShowHints");
	}
}
