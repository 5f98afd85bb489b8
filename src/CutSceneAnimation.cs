/*
 * Plays the Animation component's clip, waits for the clip's length, then tells the UIController
 * object to end the cut scene.
 */
using System.Collections;
using UnityEngine;

public class CutSceneAnimation : MonoBehaviour
{
    public void StartAnimation()
    {
        GetComponent<Animation>().Play();
        StartCoroutine("EndAnimation");
    }

    IEnumerator EndAnimation()
    {
        yield return new WaitForSeconds(GetComponent<Animation>().clip.length);
        GameObject.Find("UIController").GetComponent<UIController>().EndCutScene();
    }
}
