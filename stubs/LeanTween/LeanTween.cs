// Stand-in for LeanTween (small working replacement): tweens advanced once a frame on UnityEngine.FrameLoop.Updated, in scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static bool hooked;

    static LeanTween()
    {
        // FrameLoop.Reset forgets the Updated listeners: a fresh world starts with no tweens.
        FrameLoop.Resetting += () => { tweens.Clear(); hooked = false; };
    }

    // Tweens a float from `from` to `to` over `time` seconds, calling `callOnUpdate` each frame.
    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        return Add(new LTDescr(gameObject, time, ratio => callOnUpdate(from + (to - from) * ratio)));
    }

    // Moves a RectTransform's anchoredPosition3D to `to` over `time` seconds (from where it is when the tween starts).
    public static LTDescr move(RectTransform rectTrans, Vector3 to, float time)
    {
        var start = Vector3.zero;
        var descr = new LTDescr(rectTrans.gameObject, time, ratio => rectTrans.anchoredPosition3D = start + (to - start) * ratio);
        descr.onStart = () => start = rectTrans.anchoredPosition3D;
        descr.position = () => rectTrans.anchoredPosition;
        return Add(descr);
    }

    // Stops every tween on the object, without calling its on-complete.
    public static void cancel(GameObject gameObject)
    {
        tweens.RemoveAll(t => t.gameObject == gameObject);
    }

    static LTDescr Add(LTDescr descr)
    {
        if (!hooked)
        {
            hooked = true;
            FrameLoop.Updated += Update;
        }
        tweens.Add(descr);
        return descr;
    }

    static void Update()
    {
        foreach (var tween in tweens.ToArray())
        {
            if (!tweens.Contains(tween)) continue;
            if (tween.gameObject == null || tween.Advance(Time.deltaTime))
            {
                tweens.Remove(tween);
                if (tween.gameObject != null) tween.onComplete?.Invoke();
            }
        }
    }
}
