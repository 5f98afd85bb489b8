/*
 * Plays intro cutscene objects one after another, each on a fixed timeline of caption tween, fade
 * panel and black-screen text. Three counters advance together after each scene, so scene N pairs
 * with camera caption N and black text N. After the last scene it enables the player camera, opens
 * the tutorial panel, enables the minimap's GUIManager and turns fog off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CutSceneManager_New : MonoBehaviour
{
    private UIController uicontroller;
    public bool hasCutscene;
    public GameObject[] Intro_CutScenes;
    public GameObject[] cutscenes_Texts_Black;
    public GameObject[] cutscenes_Texts_Cam;
    public int currentCutScene, currentText, currentTextCam;

    // Use this for initialization
    void Start()
    {
        uicontroller = GameObject.Find("UIController").GetComponent<UIController>();
    }

    public void StartCutScenes(int cutSceneNo)
    {
        // Later scenes come from currentCutScene, not this argument, so starting at any other
        // number leaves scene and caption counters out of step.
        StartCoroutine("PlayCutScene", cutSceneNo);
    }

    public IEnumerator PlayCutScene(int cutSceneNo)
    {
        Intro_CutScenes[cutSceneNo].SetActive(true);
        yield return new WaitForSeconds(1f);


        if (cutscenes_Texts_Cam.Length != 0 && currentTextCam < cutscenes_Texts_Cam.Length)
        {
            cutscenes_Texts_Cam[currentTextCam].GetComponent<EasyTween>().OpenCloseObjectAnimation();
        }

        //Sound Play
        if (Intro_CutScenes[cutSceneNo].GetComponent<AudioSource>())
        {
            Intro_CutScenes[cutSceneNo].GetComponent<AudioSource>().Play();
        }


        // Per scene: wait 1 s, caption animation, 4 s, caption animation again plus fade, 2 s,
        // black text on, 2 s, black text off and fade again, about 9 s in all.
        yield return new WaitForSeconds(4f);
        if (cutscenes_Texts_Cam.Length != 0 && currentTextCam < cutscenes_Texts_Cam.Length)
        {
            cutscenes_Texts_Cam[currentTextCam].GetComponent<EasyTween>().OpenCloseObjectAnimation();
        }
        uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(2f);
        if (cutscenes_Texts_Black.Length != 0 && currentText < cutscenes_Texts_Black.Length)
        {
            cutscenes_Texts_Black[currentText].SetActive(true);
        }

        yield return new WaitForSeconds(2f);
        if (cutscenes_Texts_Black.Length != 0 && currentText < cutscenes_Texts_Black.Length)
        {
            cutscenes_Texts_Black[currentText].SetActive(false);
        }
        Intro_CutScenes[cutSceneNo].SetActive(false);
        uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        currentCutScene++;
        currentText++;
        currentTextCam++;


            // Each scene starts a new run of this coroutine for the next index until the index
            // passes the last scene.
            if (currentCutScene <= Intro_CutScenes.Length - 1)
            {
                StartCoroutine("PlayCutScene", currentCutScene);
            }
            else
            {
                this.gameObject.GetComponent<GameManager>().player_Cam.GetComponent<Camera>().enabled = true;
                uicontroller.Tutorial_Intro_Panel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
                GameObject.Find("MiniMapCamera").GetComponent<GUIManager>().enabled = true;
                if (GameObject.Find("CutScenes_Jalvebex"))
                {
                    GameObject.Find("CutScenes_Jalvebex").SetActive(false);
                }
                RenderSettings.fog = false;
            }
        }
    }
