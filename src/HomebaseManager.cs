/*
 * Stores the home base upgrade level in PlayerPrefs and shows that many upgrade objects from the
 * start of the array; a level of 2, for example, shows objects 0 and 1.
 */
using UnityEngine;

public class HomebaseManager : MonoBehaviour
{
    public GameObject[] UpgradeObjects;

    void Start()
    {
        for (int i = 0; i < PlayerPrefs.GetInt("BaseUpgradeLevel", 0); i++)
        {
            UpgradeObjects[i].SetActive(true);
        }
    }

    public void UpgradeHomeBase(int _ID)
    {
        PlayerPrefs.SetInt("BaseUpgradeLevel", _ID);
        UpgradeObjects[_ID - 1].SetActive(true);
    }
}
