/*
 * Reads the unlocked level count in Awake; if the static DirectLS flag was set beforehand, Start
 * opens level select once and clears the flag.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour
{
    public int LevelsUnlocked;
    public static bool DirectLS;
    public GameObject LevelSelectPanel;

    void Awake()
    {
        LevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked", 0);
    }

    void Start()
    {
        if (DirectLS)
        {
            DirectLS = false;
            LevelSelectPanel.SetActive(true);
        }
    }
}
