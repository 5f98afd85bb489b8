// Stand-in for the EasyTween UI animation asset: opening or closing shows or hides the object at once
// (nothing is drawn here); the timing settings are kept.
using UnityEngine;

public class EasyTween : MonoBehaviour
{
    bool unscaledTime;
    float duration = 1f;

    public void OpenCloseObjectAnimation()
    {
        gameObject.SetActive(!gameObject.activeSelf);
    }

    public void SetUnscaledTimeAnimation(bool value)
    {
        unscaledTime = value;
    }

    public void SetAnimatioDuration(float value)
    {
        duration = value;
    }
}
