// Stand-in for the NGUI-style tween components: enabling one plays it from `from` to `to` over
// `duration`, PlayReverse plays it back, and it disables itself when done.
using UnityEngine;

/// <summary>
/// Plays each tween once along a straight line, with none of the delay, animation curve or loop
/// styles of NGUI's UITweener.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public bool ignoreTimeScale;

    float factor;
    bool reverse;

    void OnEnable()
    {
        factor = 0f;
    }

    public void PlayReverse()
    {
        reverse = true;
        factor = 0f;
        enabled = true;
    }

    void Update()
    {
        factor = Mathf.Min(1f, factor + (ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) / duration);
        Apply(reverse ? 1f - factor : factor);
        if (factor >= 1f)
        {
            reverse = false;
            enabled = false;
        }
    }

    protected abstract void Apply(float t);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Apply(float t)
    {
        transform.localPosition = Vector3.Lerp(from, to, t);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Apply(float t)
    {
        transform.localScale = Vector3.Lerp(from, to, t);
    }
}

public class TweenVolume : UITweener
{
    public float from;
    public float to = 1f;

    protected override void Apply(float t)
    {
        GetComponent<AudioSource>().volume = Mathf.Lerp(from, to, t);
    }
}
