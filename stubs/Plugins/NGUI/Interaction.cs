// Stand-in for NGUI 2.x interaction scripts (UISlider, UIPopupList, UIButtonColor, UIButtonMessage, UIButtonSound): plain; see README.md.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only stores and reports the value; NGUI's UISlider also resizes its foreground, moves its thumb
/// and follows drags, none of which happen here.
/// </summary>
public class UISlider : MonoBehaviour
{
    public GameObject eventReceiver;
    public string functionName = "OnSliderChange";
    public int numberOfSteps = 0;
    [SerializeField] float rawValue = 1f;

    // The value snapped to numberOfSteps; setting it to a new value sends functionName to eventReceiver.
    public float sliderValue
    {
        get
        {
            float val = rawValue;
            if (numberOfSteps > 1)
            {
                val = Mathf.Round(val * (numberOfSteps - 1)) / (numberOfSteps - 1);
            }
            return val;
        }
        set
        {
            float val = Mathf.Clamp01(value);
            if (rawValue != val)
            {
                rawValue = val;
                if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
                {
                    eventReceiver.SendMessage(functionName, sliderValue, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
}

/// <summary>
/// The selection changes only from code here; NGUI's UIPopupList also opens its item list on a
/// click and shows the choice in a label.
/// </summary>
public class UIPopupList : MonoBehaviour
{
    public List<string> items = new List<string>();
    public GameObject eventReceiver;
    public string functionName = "OnSelectionChange";
    [SerializeField] string mSelectedItem;

    // Setting a new selection sends functionName with it to eventReceiver.
    public string selection
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem != value)
            {
                mSelectedItem = value;
                if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
                {
                    eventReceiver.SendMessage(functionName, mSelectedItem, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
}

public class UIButtonColor : MonoBehaviour
{
    public GameObject tweenTarget;
    public Color hover = new Color(0.6f, 1f, 0.2f, 1f);
    public Color pressed = Color.grey;
    public float duration = 0.2f;

    protected Color mColor = Color.white;
    protected bool mStarted = false;

    public Color defaultColor
    {
        get
        {
            if (!mStarted)
            {
                mStarted = true;
                Init();
            }
            return mColor;
        }
    }

    protected void Start()
    {
        if (!mStarted)
        {
            mStarted = true;
            Init();
        }
    }

    /// <summary>
    /// Empty here, and there is no OnDisable, so a button disabled mid-tween keeps its hover or
    /// pressed tint, where NGUI resets it.
    /// </summary>
    protected virtual void OnEnable()
    {
    }

    // Takes the target's widget color as the normal color, then runs OnEnable as NGUI does.
    protected void Init()
    {
        if (tweenTarget == null)
        {
            tweenTarget = gameObject;
        }
        // Only a UIWidget supplies the normal color here; without one it stays white.
        UIWidget widget = tweenTarget.GetComponent<UIWidget>();
        if (widget != null)
        {
            mColor = widget.color;
        }
        OnEnable();
    }

    public virtual void OnHover(bool isOver)
    {
        if (enabled)
        {
            Start();
            TweenColor.Begin(tweenTarget, duration, isOver ? hover : mColor);
        }
    }

    public virtual void OnPress(bool isPressed)
    {
        if (enabled)
        {
            Start();
            TweenColor.Begin(tweenTarget, duration, isPressed ? pressed : mColor);
        }
    }
}

public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
        OnDoubleClick,
    }

    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;
    public bool includeChildren = false;

    void OnHover(bool isOver)
    {
        if (enabled && ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut)))
        {
            Send();
        }
    }

    void OnPress(bool isPressed)
    {
        if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease)))
        {
            Send();
        }
    }

    void OnClick()
    {
        if (enabled && trigger == Trigger.OnClick)
        {
            Send();
        }
    }

    void OnDoubleClick()
    {
        if (enabled && trigger == Trigger.OnDoubleClick)
        {
            Send();
        }
    }

    // Sends functionName, with this button's GameObject, to the target (this object when none is set).
    void Send()
    {
        if (string.IsNullOrEmpty(functionName))
        {
            return;
        }
        if (target == null)
        {
            target = gameObject;
        }
        if (includeChildren)
        {
            foreach (Transform t in target.GetComponentsInChildren<Transform>())
            {
                t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }
}

public class UIButtonSound : MonoBehaviour
{
    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
    }

    public AudioClip audioClip;
    public Trigger trigger = Trigger.OnClick;
    public float volume = 1f;
    public float pitch = 1f;

    void OnHover(bool isOver)
    {
        if (enabled && ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut)))
        {
            NGUITools.PlaySound(audioClip, volume, pitch);
        }
    }

    void OnPress(bool isPressed)
    {
        if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease)))
        {
            NGUITools.PlaySound(audioClip, volume, pitch);
        }
    }

    void OnClick()
    {
        if (enabled && trigger == Trigger.OnClick)
        {
            NGUITools.PlaySound(audioClip, volume, pitch);
        }
    }
}
