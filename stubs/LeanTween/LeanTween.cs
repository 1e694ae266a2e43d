// Stand-in for the LeanTween tweening library: each tween runs over its time in the player loop
// (advanced by an Engine ticker) and sets its eased value each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
    linear, easeInCubic, easeOutCubic, easeInOutCubic, easeOutCirc, easeInOutCirc, easeOutBounce,
    easeOutElastic, easeSpring, punch
}

public class LTDescr
{
    internal GameObject target;
    internal float time, passed;
    internal bool unscaled, done;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal Action<float> apply;

    public LTDescr setEase(LeanTweenType type) { ease = type; return this; }
    public LTDescr setEaseInCubic() => setEase(LeanTweenType.easeInCubic);
    public LTDescr setEaseOutCubic() => setEase(LeanTweenType.easeOutCubic);
    public LTDescr setEaseInOutCubic() => setEase(LeanTweenType.easeInOutCubic);
    public LTDescr setEaseOutCirc() => setEase(LeanTweenType.easeOutCirc);
    public LTDescr setEaseInOutCirc() => setEase(LeanTweenType.easeInOutCirc);
    public LTDescr setEasePunch() => setEase(LeanTweenType.punch);
    public LTDescr setEaseSpring() => setEase(LeanTweenType.easeSpring);
    public LTDescr setIgnoreTimeScale(bool useUnScaledTime) { unscaled = useUnScaledTime; return this; }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    /// <summary>
    /// Unlike LeanTween, which creates a hidden GameObject whose Update advances its tweens, this
    /// stub advances tweens only when the Engine ticker calls Tick. It also drops every pending
    /// tween on Engine.Resetting, so a tween started before a reset never reaches its end value.
    /// </summary>
    static LeanTween()
    {
        Engine.AddTicker(Tick);
        Engine.Resetting += tweens.Clear;
    }

    public static LTDescr move(GameObject go, Vector3 to, float time)
    {
        Vector3 from = go.transform.position;
        return Add(go, time, t => go.transform.position = Vector3.LerpUnclamped(from, to, t));
    }

    public static LTDescr move(GameObject go, Transform to, float time)
    {
        Vector3 from = go.transform.position;
        return Add(go, time, t => go.transform.position = Vector3.LerpUnclamped(from, to.position, t));
    }

    public static LTDescr move(RectTransform rt, Vector3 to, float time)
    {
        Vector2 from = rt.anchoredPosition;
        return Add(rt.gameObject, time, t => rt.anchoredPosition = Vector2.LerpUnclamped(from, to, t));
    }

    public static LTDescr moveLocal(GameObject go, Vector3 to, float time)
    {
        Vector3 from = go.transform.localPosition;
        return Add(go, time, t => go.transform.localPosition = Vector3.LerpUnclamped(from, to, t));
    }

    public static LTDescr moveLocalY(GameObject go, float to, float time)
    {
        float from = go.transform.localPosition.y;
        return Add(go, time, t =>
        {
            Vector3 p = go.transform.localPosition;
            go.transform.localPosition = new Vector3(p.x, from + (to - from) * t, p.z);
        });
    }

    public static LTDescr rotateY(GameObject go, float to, float time)
    {
        float from = go.transform.localEulerAngles.y;
        return Add(go, time, t =>
        {
            Vector3 e = go.transform.localEulerAngles;
            go.transform.localEulerAngles = new Vector3(e.x, from + (to - from) * t, e.z);
        });
    }

    public static LTDescr scale(GameObject go, Vector3 to, float time)
    {
        Vector3 from = go.transform.localScale;
        return Add(go, time, t => go.transform.localScale = Vector3.LerpUnclamped(from, to, t));
    }

    public static LTDescr scale(RectTransform rt, Vector3 to, float time) => scale(rt.gameObject, to, time);

    public static LTDescr size(RectTransform rt, Vector2 to, float time)
    {
        Vector2 from = rt.sizeDelta;
        return Add(rt.gameObject, time, t => rt.sizeDelta = Vector2.LerpUnclamped(from, to, t));
    }

    public static LTDescr alphaCanvas(CanvasGroup group, float to, float time)
    {
        float from = group.alpha;
        return Add(group.gameObject, time, t => group.alpha = from + (to - from) * t);
    }

    public static LTDescr value(GameObject go, Action<float> callOnUpdate, float from, float to, float time) =>
        Add(go, time, t => callOnUpdate(from + (to - from) * t));

    public static void cancel(GameObject go)
    {
        foreach (LTDescr d in tweens)
            if (d.target == go)
                d.done = true;
        tweens.RemoveAll(d => d.done);
    }

    static LTDescr Add(GameObject target, float time, Action<float> apply)
    {
        var d = new LTDescr { target = target, time = time, apply = apply };
        tweens.Add(d);
        return d;
    }

    static void Tick(float dt)
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.done)
                continue;
            if (d.target == null)
            {
                d.done = true;
                continue;
            }
            d.passed += d.unscaled ? Time.unscaledDeltaTime : dt;
            float ratio = d.time <= 0f ? 1f : Math.Min(1f, d.passed / d.time);
            d.apply(Ease(d.ease, ratio));
            if (ratio >= 1f)
                d.done = true;
        }
        tweens.RemoveAll(d => d.done);
    }

    static float Ease(LeanTweenType type, float t)
    {
        float u = 1f - t;
        switch (type)
        {
            case LeanTweenType.easeInCubic: return t * t * t;
            case LeanTweenType.easeOutCubic: return 1f - u * u * u;
            case LeanTweenType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * u * u * u;
            case LeanTweenType.easeOutCirc: return MathF.Sqrt(1f - u * u);
            case LeanTweenType.easeInOutCirc:
                return t < 0.5f ? (1f - MathF.Sqrt(1f - 4f * t * t)) / 2f : (MathF.Sqrt(1f - 4f * u * u) + 1f) / 2f;
            case LeanTweenType.easeOutBounce:
                if (t < 1f / 2.75f) return 7.5625f * t * t;
                if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
            case LeanTweenType.easeOutElastic:
                return t <= 0f || t >= 1f ? t : MathF.Pow(2f, -10f * t) * MathF.Sin((t * 10f - 0.75f) * 2f * MathF.PI / 3f) + 1f;
            case LeanTweenType.easeSpring:
                return (MathF.Sin(t * MathF.PI * (0.2f + 2.5f * t * t * t)) * MathF.Pow(u, 2.2f) + t) * (1f + 1.2f * u);
            case LeanTweenType.punch: return MathF.Sin(t * MathF.PI * 3f) * u;
            default: return t;
        }
    }
}
