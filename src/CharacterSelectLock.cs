/*
 * Decides from a level count whether one character slot is free, and if so, after a delay tied to
 * its ID, enables the cage's position tween and its own box collider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterSelectLock : MonoBehaviour
{
    public float CharacterID;
    public bool isPlayerLocked;
    float UnlockTime;
    public GameObject CageObject;

    public void UnlockCharacter(int LevelsUnlockedValue)
    {
        // IDs 0 to 3 need 0, 3, 5 and 7 unlocked levels, and their waits are 0.5, 1, 1.5 and 2
        // seconds. Nothing here sets isPlayerLocked back to true.
        if(CharacterID==0)
        {
            isPlayerLocked = false;
            UnlockTime = 0.5f;
        }
        else if (CharacterID == 1)
        {
            if (LevelsUnlockedValue >= 3)
            {
                isPlayerLocked = false;
                UnlockTime = 1.0f;
            }
        }
        else if (CharacterID == 2)
        {
            if (LevelsUnlockedValue >= 5)
            {
                isPlayerLocked = false;
                UnlockTime = 1.5f;
            }
        }
        else if (CharacterID == 3)
        {
            if (LevelsUnlockedValue >= 7)
            {
                isPlayerLocked = false;
                UnlockTime = 2f;
            }
        }

        if (!isPlayerLocked)
        {
            StartCoroutine("UnlockDelay");
        }
    }

    IEnumerator UnlockDelay()
    {
        yield return new WaitForSeconds(UnlockTime);
        CageObject.GetComponent<TweenPosition>().enabled = true;
        GetComponent<BoxCollider>().enabled = true;
    }
}
