// Stand-in for NGUI: EventDelegate and the input controls (UIInput, UIProgressBar, UISlider, UIScrollBar, UIScrollView, UIButton).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    MonoBehaviour _target;
    string _methodName;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        _target = target;
        _methodName = methodName;
    }

    public void Execute()
    {
        if (_target == null || string.IsNullOrEmpty(_methodName))
        {
            return;
        }
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        for (System.Type type = _target.GetType(); type != null; type = type.BaseType)
        {
            MethodInfo method = type.GetMethod(_methodName, flags | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
            if (method != null)
            {
                method.Invoke(_target, null);
                return;
            }
        }
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; )
        {
            EventDelegate del = list[i];
            if (del != null)
            {
                del.Execute();
                if (i >= list.Count || list[i] != del)
                {
                    continue;
                }
            }
            i++;
        }
    }
}

public class UIInput : MonoBehaviour
{
    public static UIInput current;

    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    string _value = "";

    public string value
    {
        get { return _value; }
        set { _value = value ?? ""; }
    }

    /// <summary>
    /// Runs onSubmit with current set to this input, as pressing Enter does.
    /// </summary>
    public void Submit()
    {
        UIInput previous = current;
        current = this;
        EventDelegate.Execute(onSubmit);
        current = previous;
    }
}

public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;

    public UIWidget foregroundWidget;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    float _value = 1f;

    /// <summary>
    /// Setting the value here only runs onChange and OnValueSet, while NGUI's progress bar also
    /// redraws foregroundWidget to the new value, which this stub never touches.
    /// </summary>
    public float value
    {
        get { return _value; }
        set
        {
            float clamped = Mathf.Clamp01(value);
            if (_value == clamped)
            {
                return;
            }
            _value = clamped;
            UIProgressBar previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            OnValueSet();
            current = previous;
        }
    }

    protected virtual void OnValueSet()
    {
    }
}

public class UISlider : UIProgressBar
{
    public event System.Action<bool> OnDragStart;

    protected void OnPress(bool pressed)
    {
        if (OnDragStart != null)
        {
            OnDragStart(pressed);
        }
    }
}

public class UIScrollBar : UISlider
{
    public event System.Action OnValueChanged;

    protected override void OnValueSet()
    {
        if (OnValueChanged != null)
        {
            OnValueChanged();
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    public UIProgressBar horizontalScrollBar;

    /// <summary>
    /// Only the horizontal bar is reset here, while NGUI's ResetPosition moves the scrolled content
    /// back to its start.
    /// </summary>
    public void ResetPosition()
    {
        if (horizontalScrollBar != null)
        {
            horizontalScrollBar.value = 0f;
        }
    }
}

/// <summary>
/// The body is empty here, while NGUI's UIButton tints its target on hover and press and runs its
/// onClick delegates.
/// </summary>
public class UIButton : MonoBehaviour
{
}
