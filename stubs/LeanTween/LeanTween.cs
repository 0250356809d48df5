// Stand-in for the LeanTween tweening library: tweens advance on the engine stand-in's frames (Host.Updating).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only two eases exist here, and Step applies only easeOutSine; the library's LeanTweenType has
/// many more curves.
/// </summary>
public enum LeanTweenType { linear, easeOutSine }

public class LTDescr
{
    internal GameObject target; // null for delayedCall
    internal Func<Vector3> get;
    internal Func<Vector3, Vector3> end;
    internal Action<Vector3> set;
    internal Vector3 from, to;
    internal float time, delay;
    internal double passed;
    internal int loops; // 0 once, -1 ping-pong for ever, n round trips
    internal bool started;
    internal LeanTweenType ease;
    internal Action onComplete;
    internal Action<object> onCompleteObject;

    public LTDescr setLoopPingPong() { loops = -1; return this; }
    public LTDescr setLoopPingPong(int loops) { this.loops = loops; return this; }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setOnComplete(Action<object> onComplete) { onCompleteObject = onComplete; return this; }
    public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }

    // Advances by dt seconds; true once finished.
    internal bool Step(float dt)
    {
        passed += dt;
        // The small slack keeps summed float frame steps from landing a frame late.
        const double slack = 1e-4;
        double e = passed - delay;
        if (e + slack < 0) return false;
        if (!started)
        {
            started = true;
            if (get != null) { from = get(); to = end(from); }
        }
        bool done = true;
        double h = 1; // half trips run: 0..1 goes there, 1..2 comes back
        if (time > 0)
        {
            double n = loops < 0 ? double.MaxValue : loops == 0 ? 1 : loops * 2;
            done = (e + slack) / time >= n;
            h = done ? n : Math.Max(e / time, 0);
        }
        double phase = h % 2;
        float t = (float)(phase <= 1 ? phase : 2 - phase);
        if (ease == LeanTweenType.easeOutSine) t = Mathf.Sin(t * Mathf.PI / 2);
        if (set != null) set(Vector3.Lerp(from, to, t));
        return done;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LeanTween()
    {
        Host.Updating += Update;
    }

    static void Update()
    {
        float dt = Time.deltaTime;
        // A copy, as callbacks may add or cancel tweens.
        foreach (LTDescr d in tweens.ToArray())
        {
            if (!tweens.Contains(d)) continue;
            if ((object)d.target != null && d.target == null)
            {
                tweens.Remove(d); // its object was destroyed
            }
            else if (d.Step(dt))
            {
                tweens.Remove(d);
                if (d.onComplete != null) d.onComplete();
                if (d.onCompleteObject != null) d.onCompleteObject(d.target);
            }
        }
    }

    static LTDescr Add(GameObject target, float time, Func<Vector3> get, Func<Vector3, Vector3> end, Action<Vector3> set)
    {
        LTDescr d = new LTDescr { target = target, time = time, get = get, end = end, set = set };
        tweens.Add(d);
        return d;
    }

    public static LTDescr scale(GameObject go, Vector3 to, float time)
    {
        return Add(go, time, () => go.transform.localScale, s => to, v => go.transform.localScale = v);
    }

    public static LTDescr scale(RectTransform rectTrans, Vector3 to, float time)
    {
        return scale(rectTrans.gameObject, to, time);
    }

    public static LTDescr rotateAround(GameObject go, Vector3 axis, float degrees, float time)
    {
        return Add(go, time, () => go.transform.eulerAngles, s => s + axis * degrees, v => go.transform.eulerAngles = v);
    }

    public static LTDescr moveX(RectTransform rectTrans, float to, float time)
    {
        return Add(rectTrans.gameObject, time, () => new Vector3(rectTrans.anchoredPosition.x, 0, 0), s => new Vector3(to, 0, 0),
            v => rectTrans.anchoredPosition = new Vector2(v.x, rectTrans.anchoredPosition.y));
    }

    public static LTDescr delayedCall(float delay, Action onComplete)
    {
        return Add(null, 0, null, null, null).setDelay(delay).setOnComplete(onComplete);
    }

    // Drops the tweens of that object; delayed calls have none and stay.
    public static void cancel(GameObject go)
    {
        if ((object)go != null) tweens.RemoveAll(d => ReferenceEquals(d.target, go));
    }
}
