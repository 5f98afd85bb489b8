/*
 * Saves a numbered screenshot on each K press, keeping the counter in PlayerPrefs so numbering
 * continues across sessions.
 */
using UnityEngine;

public class CaptureScreen : MonoBehaviour 
{
    int num;
    void Start()
    {
        num = PlayerPrefs.GetInt ("Screenshot", 1);
    }

	// Update is called once per frame
	void Update ()
    {
        if (Input.GetKeyDown(KeyCode.K))
        {
            // The name uses the current number before incrementing, such as Screenshot1.png, then
            // stores 2.
            Application.CaptureScreenshot("Screenshot" + num++ + ".png", 4);
            PlayerPrefs.SetInt("Screenshot", num);
        }
	}
}
