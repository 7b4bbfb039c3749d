// Stand-in for LeanTween's LTDescr: one tween and its options (ease, delay, ping-pong loops, on-complete).
using System;
using UnityEngine;

public class LTDescr
{
    internal readonly GameObject gameObject;
    internal Action onStart;
    internal Action onComplete;
    // The moved position, for setOnUpdateVector2 (set by move).
    internal Func<Vector2> position;
    Action<Vector2> onUpdateVector2;
    readonly float time;
    readonly Action<float> apply;
    LeanTweenType ease = LeanTweenType.linear;
    float delay;
    float passed;
    bool started;
    bool backwards;
    // Legs still to run in ping-pong (one leg = one way); -1 runs for ever, 0 = no ping-pong.
    int legs;

    internal LTDescr(GameObject gameObject, float time, Action<float> apply)
    {
        this.gameObject = gameObject;
        this.time = time;
        this.apply = apply;
    }

    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }

    public LTDescr setDelay(float delay) { this.delay = delay; return this; }

    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }

    // Called each frame with the moved position.
    public LTDescr setOnUpdateVector2(Action<Vector2> onUpdate) { onUpdateVector2 = onUpdate; return this; }

    public uint id { get; private set; }

    public LTDescr setId(uint id) { this.id = id; return this; }

    // There and back `loops` times (0: for ever); on-complete runs after the last way back.
    public LTDescr setLoopPingPong(int loops) { legs = loops == 0 ? -1 : loops * 2; return this; }

    // Moves the tween on by dt seconds; true when it has finished.
    internal bool Advance(float dt)
    {
        if (delay > 0f)
        {
            delay -= dt;
            if (delay > 0f) return false;
            dt = -delay;
            delay = 0f;
        }
        if (!started)
        {
            started = true;
            onStart?.Invoke();
        }
        passed += dt;
        float ratio = time <= 0f ? 1f : Mathf.Clamp01(passed / time);
        apply(Eased(backwards ? 1f - ratio : ratio));
        if (onUpdateVector2 != null && position != null) onUpdateVector2(position());
        if (ratio < 1f) return false;
        if (legs == 0) return true;
        if (legs > 0 && --legs == 0) return true;
        backwards = !backwards;
        passed = 0f;
        return false;
    }

    float Eased(float t)
    {
        switch (ease)
        {
            case LeanTweenType.easeInOutQuad:
                return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            case LeanTweenType.easeInOutCubic:
                return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
            default:
                return t;
        }
    }
}
