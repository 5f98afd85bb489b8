/*
 * Drives the level-select map: it places the player avatar at the home base, unlocks story buttons
 * from saved progress, and moves the avatar between level buttons over a set time. A LevelManager
 * click fills the detail panel and holds the destination. The walk or fast-travel button then
 * picks a TravelType, and the confirmation's Yes starts the trip. FixedUpdate interpolates the
 * avatar and counts down the timer until arrival hands PlayerIsHere to the new level. Fast travel
 * shows a rewarded ad and starts a two-second trip from the ad-completed event, while menu buttons
 * forward to the current game manager's UI controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ConsoliDLL;

public class MapManager : MonoBehaviour
{
    public GameObject HomeBaseButton;
    public GameObject[] StoryLevelButtons;
    public int LevelsUnlocked;

    /// <summary>
    /// WalkButton or FastTravelButton sets this, and both GetConfirmation and YesButton read it, so
    /// it must be chosen before either of them runs.
    /// </summary>
    TravelType TType;
    public Transform PlayerAvatar;
    public LevelManager PA_CurrentLevel;
    public LevelManager PA_NextLevel;
    public GameObject PA_TravelTimePanel;
    public Text PA_TravelTimeText;
    public Vector3 PA_CurrentLocation;
    public Vector3 PA_Destination;
    /// <summary>
    /// Destination and duration held from ShowLevelDetails until a trip is confirmed;
    /// CloseLevelDetailsPanel clears them.
    /// </summary>
    Transform PA_HoldDestinationTransform;
    float PA_HoldDestinationTravelTime;
    bool isTravelling;
    float tParam;
    float TimeToReachTarget;
    /// <summary>
    /// Separate countdown for the on-screen timer, while tParam is computed from elapsed Time.time.
    /// </summary>
    float TimeToReachTargetAlt;
    float StartTime;

    public GameObject MapUIPanel;
    public Button MapUICloseButton;
    public GameObject LevelDetailPanelRoot;
    public GameObject LevelDetailPanel;
    public Text LevelTitle;
    public Image LevelImage;
    public Text LevelTravelTime;
    public GameObject LDP_ButtonsPanel;
    public GameObject LDP_ConfirmationPanel;
    public Text LDP_CP_Text;
    public EasyTween CreditsPanel;

    #region Travel

    void Start()
    {
        // Each load starts the avatar at the home base and marks that level as the current one.
        PlayerAvatar.transform.localPosition = HomeBaseButton.transform.localPosition;
        PA_CurrentLevel = HomeBaseButton.GetComponent<LevelManager>();
        PA_CurrentLevel.PlayerIsHere = true;
        UpdateMapLevels();
        // Fast travel begins only from this ad-completed event, and OnDestroy removes the handler
        // again.
        ConsoliAds.onRewardedVideoAdCompletedEvent += RewardedVideoCompleteAction;
    }

    void OnDestroy()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardedVideoCompleteAction;
    }

    public void UpdateMapLevels()
    {
        LevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked", 0);
        // The first LevelsUnlocked story buttons, in array order, are unlocked, and with the
        // default of 0 none are. The saved count indexes StoryLevelButtons directly, so it must
        // not exceed the array's length.
        for (int i = 0; i < LevelsUnlocked; i++)
        {
            StoryLevelButtons[i].GetComponent<LevelManager>().isLevelUnlocked = true;
            StoryLevelButtons[i].GetComponent<Button>().interactable = true;

            if (StoryLevelButtons[i].GetComponentInChildren<TweenScale>())
            {
                StoryLevelButtons[i].GetComponentInChildren<TweenScale>().enabled = true;
            }
        }
    }

    void FixedUpdate()
    {
        if (isTravelling)
        {
            // Fraction of the trip completed: with WalkTime 120 and 30 s elapsed, tParam is 0.25
            // and the avatar sits a quarter of the way along. Vector3.Lerp clamps anything above 1
            // to the destination.
            tParam = (Time.time - StartTime) / TimeToReachTarget;

            PlayerAvatar.localPosition = Vector3.Lerp(PA_CurrentLocation, PA_Destination, tParam);

            CalculateTravelTime();

            // Arrival re-enables the unlocked buttons and hands the player to the next level; the
            // map close button stays disabled here.
            if (tParam >= 1)
            {
                SwitchAllLevelButtonsInteractivity(true);
                PA_TravelTimePanel.SetActive(false);
                PA_CurrentLevel = PA_NextLevel;
                PA_CurrentLevel.PlayerIsHere = true;
                PA_NextLevel = null;
                isTravelling = false;
            }
        }
    }

    void CalculateTravelTime()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step. The remaining seconds are
        // truncated, so 125.7 becomes 125 and shows as 02:05.
        TimeToReachTargetAlt -= Time.deltaTime;

        int _second = (int)TimeToReachTargetAlt % 60;
        int _min = (int)TimeToReachTargetAlt / 60;
        PA_TravelTimeText.text = _min.ToString("00") + ":" + _second.ToString("00");
    }

    public void WalkFromAtoB(Transform Destination, float WalkTime)
    {
        tParam = 0f;
        TimeToReachTarget = WalkTime;
        TimeToReachTargetAlt = TimeToReachTarget;
        StartTime = Time.time;

        PA_CurrentLocation = PlayerAvatar.localPosition;
        // The destination's world position is converted into the avatar parent's local space so it
        // can be lerped against localPosition.
        PA_Destination = PlayerAvatar.parent.InverseTransformPoint(Destination.position);
        isTravelling = true;
    }

    public void ShowLevelDetails(string levelTitle, Sprite levelImage, Transform levelPosition, float travelTime)
    {
        LevelTitle.text = levelTitle;
        LevelImage.sprite = levelImage;
        // Seconds are shown as mm:ss, so a travel time of 95 shows as Wait For 01:35.
        LevelTravelTime.text = "Wait For " + ((int)travelTime / 60).ToString("00") + ":" + ((int)travelTime % 60).ToString("00");

        LevelDetailPanelRoot.SetActive(true);

        PA_HoldDestinationTransform = levelPosition;
        PA_HoldDestinationTravelTime = travelTime;
    }

    public void CloseLevelDetailsPanel()
    {
        // Because this clears the held destination, StartWalking must read the destination before
        // calling it.
        LevelDetailPanelRoot.SetActive(false);

        PA_HoldDestinationTransform = null;
        PA_HoldDestinationTravelTime = 0;
    }

    enum TravelType { Walking, FastTravel }

    public void WalkButton()
    {
        TType = TravelType.Walking;
        GetConfirmation();
    }

    public void FastTravelButton()
    {
        TType = TravelType.FastTravel;
        GetConfirmation();
    }

    public void GetConfirmation()
    {
        LDP_ButtonsPanel.SetActive(false);
        LDP_ConfirmationPanel.SetActive(true);

        switch (TType)
        {
            case TravelType.Walking:
                LDP_CP_Text.text = "Are you sure you want to walk to your destination in " + ((int)PA_HoldDestinationTravelTime / 60).ToString("00") + ":" + ((int)PA_HoldDestinationTravelTime % 60).ToString("00") + " ?";
                break;
            case TravelType.FastTravel:
                LDP_CP_Text.text = "Are you sure you want to watch an ad for fast travel?";
                break;
            default:
                break;
        }
    }

    public void YesButton()
    {
        LDP_ButtonsPanel.SetActive(true);
        LDP_ConfirmationPanel.SetActive(false);

        switch (TType)
        {
            case TravelType.Walking:
                // The interstitial coroutine waits one second, so walking starts first and the ad
                // shows during the trip.
                StartCoroutine("AdCall_Loading");
                StartWalking();
                break;
            case TravelType.FastTravel:
                ShowRewardedVideo_FastTravel();
                break;
            default:
                break;
        }
    }

    public void NoButton()
    {
        LDP_ButtonsPanel.SetActive(true);
        LDP_ConfirmationPanel.SetActive(false);
    }

    /// <summary>
    /// Order matters here: the destination's LevelManager is read from the held transform before
    /// CloseLevelDetailsPanel clears it. The current level loses the player and stays null until
    /// arrival, and all level buttons and the close button are locked for the trip.
    /// </summary>
    void StartWalking()
    {
        WalkFromAtoB(PA_HoldDestinationTransform, PA_HoldDestinationTravelTime);
        PA_CurrentLevel.PlayerIsHere = false;
        PA_NextLevel = PA_HoldDestinationTransform.GetComponent<LevelManager>();
        PA_CurrentLevel = null;
        CloseLevelDetailsPanel();
        SwitchAllLevelButtonsInteractivity(false);
        MapUICloseButton.interactable = false;
        PA_TravelTimePanel.SetActive(true);
    }

    void StartFastTravel()
    {
        // Fast travel reuses the walking path with a two-second duration, so the destination must
        // still be held from ShowLevelDetails.
        PA_HoldDestinationTravelTime = 2;
        StartWalking();
    }

    void SwitchAllLevelButtonsInteractivity(bool InteractiveState)
    {
        // Locked story buttons are skipped, so re-enabling after a trip leaves them
        // non-interactive.
        HomeBaseButton.GetComponent<Button>().interactable = InteractiveState;

        for (int i = 0; i < StoryLevelButtons.Length; i++)
        {
            if (StoryLevelButtons[i].GetComponent<LevelManager>().isLevelUnlocked)
            {
                StoryLevelButtons[i].GetComponent<Button>().interactable = InteractiveState;
            }
        }
    }

    #endregion

    #region MenuLinks

    public void ReplayCutScene()
    {
        // Each menu link forwards to the UI controller of the survival manager's current game
        // manager.
        SurvivalStatusManager.UniversalInstance.CurrentGameManager.uicontroller.ReplayCutScene();
    }

    public void RateUsButtonAction()
    {
        SurvivalStatusManager.UniversalInstance.CurrentGameManager.uicontroller.RateUsAction();
    }

    public void MoreAppsButtonAction()
    {
        SurvivalStatusManager.UniversalInstance.CurrentGameManager.uicontroller.MoreAppsAction();
    }

    public void PrivacyPolicyButtonAction()
    {
        SurvivalStatusManager.UniversalInstance.CurrentGameManager.uicontroller.PrivacyPolicyAction();
    }

    public void SwitchCreditsPanelState()
    {
        CreditsPanel.OpenCloseObjectAnimation();
    }

    #endregion
    #region FastTravel

    //Fast Travel Rewarded Ads
    void ShowRewardedVideo_FastTravel()
    {
        // The coroutine is started by name, so the string must match the RewardedVideo method.
        StartCoroutine("RewardedVideo");
    }
    IEnumerator RewardedVideo()
    {
        // The rewarded video is shown after a one-second delay, and its completion arrives through
        // RewardedVideoCompleteAction.
        yield return new WaitForSeconds(1.0f);
        ConsoliAds.Instance.ShowRewardedVideo(ConsoliAdsVideoState.MapLevelSelectVideo);
    }
    public void RewardedVideoCompleteAction()
    {
        StartFastTravel();
    }
    #endregion

    #region AdCall
    IEnumerator AdCall_Loading()
    {
        yield return new WaitForSeconds(1.0f);

        ConsoliAds.Instance.ShowInterstitial(ConsoliAdsState.MapLevelSelect);
    }

    #endregion


}
