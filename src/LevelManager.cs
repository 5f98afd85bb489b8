/*
 * Each level button on the map carries one of these components. Pressing it asks the MapManager to
 * show travel details for a level the player is not at. When the avatar already stands on that
 * level, it instead switches the shared EnvironmentManager to the level's environment and loads
 * the level's scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    public MapManager MM;

    public LevelType LType;
    public int LevelSceneNumber;
    public int LevelEnvironmentID;
    public bool PlayerIsHere;
    public bool isLevelUnlocked;

    public string LevelTitle;
    public Sprite LevelImage;
    public float LevelTravelTimeInSeconds;

    public void ShowLevelDetails()
    {
        if (!PlayerIsHere)
        {
            MM.ShowLevelDetails(LevelTitle, LevelImage, this.transform, LevelTravelTimeInSeconds);
        }
        else
        {
            // MapManager disables the close button when a trip starts and leaves it disabled on
            // arrival, so pressing the level the player is at re-enables it here.
            MM.MapUICloseButton.interactable = true;
            LoadLevel();
        }
    }

    void LoadLevel()
    {
        switch (LType)
        {
            case LevelType.HomeBase:
                MM.CloseLevelDetailsPanel();
                EnvironmentManager.UniversalEnvironment.CurrentEnvironmentID = LevelEnvironmentID;
                EnvironmentManager.UniversalEnvironment.EnableEnvironment(LevelEnvironmentID);

                // Build index 1 holds the home base. If that scene is already active, only the
                // survival manager's map state is switched, and the scene is not reloaded.
                if (SceneManager.GetActiveScene().buildIndex != 1)
                {
                    SceneManager.LoadScene(1);
                }
                else
                {
                    SurvivalStatusManager.UniversalInstance.SwitchMapState();
                }
                break;
            case LevelType.StoryLevel:
                EnvironmentManager.UniversalEnvironment.CurrentEnvironmentID = LevelEnvironmentID;
                EnvironmentManager.UniversalEnvironment.EnableEnvironment(LevelEnvironmentID);
                // When the target scene is already active, only the environment switch above takes
                // effect.
                if (SceneManager.GetActiveScene().buildIndex != LevelSceneNumber)
                {
                    SceneManager.LoadScene(LevelSceneNumber);
                }
                break;
            default:
                break;
        }
    }

    public enum LevelType
    {
        HomeBase,
        StoryLevel
    }
}
