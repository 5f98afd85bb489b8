using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Invector;

public class LightningEffect : MonoBehaviour {

    public bool Lightning; //Variable used by thunder to begin/stop thunder waiting times.

    public bool StopLightning; //Variable used to disable any Awake SkyBox lightning effects.

    public Light DLightning; //The directional light that simulates lightning entering from above.

    private float Random_T = 3; //The delay of the Light Flicks

    private float Random_T1 = .1f; //Time of first light flick
    private float Random_T2 = .1f; //Time of second light flick
    private float Random_T3 = .1f; //Time of third light flick

    public AudioClip[] ThunderSounds; // Multiple Sound effects for Thunder.

    public AudioSource audioSource; // The Audio Source used to play random thunder sounds.

    public Material SkyBoxMaterial; //Skybox material that has an edited color tint shader in order to affect color tint by Thunder lightning.
    public Color OriginalSkyBoxColor;  // The original color of the skybox.

    // Use this for initialization
    void Start () {
        if (SkyBoxMaterial)
        {
            OriginalSkyBoxColor = Color.gray;
        }
        
    }

    public void StartLightningEffect() {
        Lightning = true;
        StartCoroutine("Thunder");
        StartCoroutine("PlaySound");
    }

    public void StopLightningEffect()
    {
        Lightning = false;

        DLightning.enabled = false;

        if (SkyBoxMaterial)
        {
            SkyBoxMaterial.SetColor("_Tint", OriginalSkyBoxColor);
        }
    }

    IEnumerator PlaySound() {

        int RandomValue = Random.Range(0, ThunderSounds.Length);

        audioSource.clip = ThunderSounds[RandomValue];
        audioSource.Play();

        yield return new WaitForSeconds(audioSource.clip.length);

        if (Lightning)
        {
            StartCoroutine("PlaySound");
        }
    }

    IEnumerator Thunder() {

        yield return new WaitForSecondsRealtime(Random_T);

        DLightning.enabled = true;
        DLightning.color = Color.white;
        SkyBoxThunder(Color.white);

        yield return new WaitForSecondsRealtime(Random_T1);
        DLightning.color = Color.grey;
        SkyBoxThunder(Color.grey);

        yield return new WaitForSecondsRealtime(Random_T2);
        DLightning.color = Color.white;
        SkyBoxThunder(Color.white);

        yield return new WaitForSecondsRealtime(Random_T3);
        DLightning.color = Color.grey;
        SkyBoxThunder(OriginalSkyBoxColor);

        DLightning.enabled = false;
        Random_T = Random.Range(0.5f, 7);
        Random_T1 = Random.Range(0.01f, 0.1f);
        Random_T2 = Random.Range(0.01f, 0.1f);
        Random_T3 = Random.Range(0.01f, 0.1f);

        if (Lightning)
        {
            StartCoroutine("Thunder");
        }
    }

    void SkyBoxThunder(Color _Color)
    {
        if (SkyBoxMaterial)
        {
            SkyBoxMaterial.SetColor("_Tint", _Color);
        }
    }
}
