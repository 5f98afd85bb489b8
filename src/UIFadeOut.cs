/*
 * Shows a message panel and hides it after FadeDelay real seconds, so timeScale has no effect; a
 * new message restarts the timer, and the panel stays up until the latest delay ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIFadeOut : MonoBehaviour
{
    public GameObject MessagePanel;
    public Text MessageText;
    public float FadeDelay = 2f;

    public void ResetFadeOut(string message)
    {
        MessageText.text = message;
        MessagePanel.SetActive(true);
        StopCoroutine("FadeOut");
        StartCoroutine("FadeOut");
    }

    IEnumerator FadeOut()
    {
        yield return new WaitForSecondsRealtime(FadeDelay);
        MessagePanel.SetActive(false);
    }
}
