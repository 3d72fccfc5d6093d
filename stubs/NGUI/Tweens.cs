// Stand-in for the NGUI plug-in: tweeners, advanced by Time.deltaTime each StandIn frame while
// enabled, with the members this project calls. Not NGUI's code; see README.md.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float delay;
    public float duration = 1;
    private float elapsed;

    /// <summary>Waits delay seconds, then runs factor 0 to 1 over duration and disables itself.</summary>
    protected void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay)
            return;
        var factor = duration > 0 ? Mathf.Clamp01((elapsed - delay) / duration) : 1;
        OnUpdate(factor, factor >= 1);
        if (factor >= 1)
            enabled = false;
    }

    /// <summary>Shows the start value at once and starts the delay again.</summary>
    public void ResetToBeginning()
    {
        elapsed = 0;
        OnUpdate(0, false);
    }

    public void PlayForward() => enabled = true;

    protected abstract void OnUpdate(float factor, bool isFinished);
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void OnUpdate(float factor, bool isFinished) => GetComponent<UIWidget>().color = Color.Lerp(from, to, factor);
}

public class TweenAlpha : UITweener
{
    public float from = 1;
    public float to = 1;

    protected override void OnUpdate(float factor, bool isFinished) => GetComponent<UIWidget>().alpha = Mathf.Lerp(from, to, factor);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished) => transform.localScale = Vector3.Lerp(from, to, factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished) => transform.localPosition = Vector3.Lerp(from, to, factor);
}
