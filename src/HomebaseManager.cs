using UnityEngine;

public class HomebaseManager : MonoBehaviour
{
    public GameObject[] UpgradeObjects;

    public void UpgradeHomeBase(int _ID)
    {
        PlayerPrefs.SetInt("BaseUpgradeLevel", _ID);
        UpgradeObjects[_ID - 1].SetActive(true);
    }
}
