// Small working replacement of NGUI's tweens: UITweener and the position, scale, alpha and rotation tweens,
// and EventDelegate (a method of a target called by name). A tween moves its value from `from` to `to` over
// `duration` after `delay`, frame by frame, then calls onFinished. Written from the scripts' calls only.
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

/// <summary>
/// A method of a target script, called by name through reflection (private methods too).
/// </summary>
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;

    /// <summary>
    /// Calls the method; nothing happens when the target is gone or has no such method.
    /// </summary>
    public void Execute()
    {
        if (target == null) return;
        for (System.Type t = target.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
            if (m != null)
            {
                try
                {
                    m.Invoke(target, null);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
                return;
            }
        }
    }
}

/// <summary>
/// Base of the tweens. The time runs while the tween is enabled; ResetToBeginning starts it over.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mElapsed;

    void Update()
    {
        mElapsed += Time.deltaTime;
        if (mElapsed < delay) return;
        float t = (duration > 0f) ? (mElapsed - delay) / duration : 1f;

        if (style == Style.Once)
        {
            if (t < 1f)
            {
                Sample(t);
                return;
            }
            Sample(1f);
            enabled = false;
            foreach (EventDelegate del in onFinished.ToArray())
            {
                del.Execute();
            }
        }
        else if (style == Style.Loop)
        {
            Sample(t - Mathf.Floor(t));
        }
        else
        {
            float f = t - Mathf.Floor(t / 2f) * 2f;
            Sample(f > 1f ? 2f - f : f);
        }
    }

    /// <summary>
    /// Back to the start: the time is zero and the value is `from`.
    /// </summary>
    public void ResetToBeginning()
    {
        mElapsed = 0f;
        Sample(0f);
    }

    /// <summary>
    /// Sets the value for a factor from 0 (from) to 1 (to).
    /// </summary>
    protected abstract void Sample(float factor);
}

/// <summary>
/// Moves the object's local position.
/// </summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    void Awake()
    {
        from = to = transform.localPosition;
    }

    protected override void Sample(float factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }
}

/// <summary>
/// Scales the object.
/// </summary>
public class TweenScale : UITweener
{
    public Vector3 from;
    public Vector3 to;

    void Awake()
    {
        from = to = transform.localScale;
    }

    protected override void Sample(float factor)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}

/// <summary>
/// Turns the object (local Euler angles, in degrees).
/// </summary>
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    void Awake()
    {
        from = to = transform.localEulerAngles;
    }

    protected override void Sample(float factor)
    {
        transform.localEulerAngles = Vector3.Lerp(from, to, factor);
    }
}

/// <summary>
/// Fades the widgets and panel of the object.
/// </summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    float mValue = 1f;

    void Awake()
    {
        UIWidget[] widgets = GetComponents<UIWidget>();
        if (widgets.Length > 0) mValue = widgets[0].alpha;
        from = to = mValue;
    }

    public float value
    {
        get { return mValue; }
        set
        {
            mValue = value;
            foreach (UIWidget w in GetComponents<UIWidget>())
            {
                w.alpha = value;
            }
            foreach (UIPanel p in GetComponents<UIPanel>())
            {
                p.alpha = value;
            }
        }
    }

    protected override void Sample(float factor)
    {
        value = Mathf.Lerp(from, to, factor);
    }
}
