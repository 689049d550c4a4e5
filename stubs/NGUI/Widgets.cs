// Small working replacement of the NGUI widget kit: the widgets the game's scripts use (labels, sprites,
// buttons, toggles, inputs, panels, grids, sliders, atlases, fonts, sprite animations). Widgets hold their
// state; nothing is drawn. Written from the scripts' calls only.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every drawn element: depth, size and colour.
/// </summary>
public class UIWidget : MonoBehaviour
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    public int depth;
    public int width = 100;
    public int height = 100;
    public Color color = Color.white;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    /// <summary>
    /// Snaps the widget to whole pixels.
    /// </summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
    }
}

/// <summary>
/// A text widget.
/// </summary>
public class UILabel : UIWidget
{
    public string text = string.Empty;

    UIFont mFont;

    public UIFont bitmapFont
    {
        get { return mFont; }
        set { mFont = value; }
    }
}

/// <summary>
/// A widget showing one sprite of an atlas.
/// </summary>
public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName = string.Empty;
}

/// <summary>
/// A button: shows its normal sprite, and the pressed one while pressed.
/// </summary>
public class UIButton : MonoBehaviour
{
    string mNormal = string.Empty;
    string mPressed = string.Empty;
    bool mIsPressed;

    public string normalSprite
    {
        get { return mNormal; }
        set
        {
            mNormal = value;
            if (!mIsPressed) SetSprite(mNormal);
        }
    }

    public string pressedSprite
    {
        get { return mPressed; }
        set
        {
            mPressed = value;
            if (mIsPressed) SetSprite(mPressed);
        }
    }

    void OnPress(bool isPressed)
    {
        if (!enabled) return;
        mIsPressed = isPressed;
        SetSprite(isPressed ? mPressed : mNormal);
    }

    void SetSprite(string spriteName)
    {
        UISprite[] sprites = GetComponents<UISprite>();
        if (sprites.Length > 0 && !string.IsNullOrEmpty(spriteName)) sprites[0].spriteName = spriteName;
    }
}

/// <summary>
/// A check box: a click flips its value.
/// </summary>
public class UIToggle : MonoBehaviour
{
    public bool value;

    void OnClick()
    {
        if (enabled) value = !value;
    }
}

/// <summary>
/// A text input. Typed text goes through Insert, which applies validation and onValidate to each character;
/// the value shows on the child "Label" (as stars for a password).
/// </summary>
public class UIInput : MonoBehaviour
{
    public enum InputType
    {
        Standard,
        Password,
    }

    public enum Validation
    {
        None,
        Integer,
        Alphanumeric,
    }

    public delegate char OnValidate(string text, int charIndex, char addedChar);

    public InputType inputType = InputType.Standard;
    public Validation validation = Validation.None;
    public OnValidate onValidate;

    string mValue = string.Empty;
    UILabel mLabel;

    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value ?? string.Empty;
            label.text = (inputType == InputType.Password) ? new string('*', mValue.Length) : mValue;
        }
    }

    public string text
    {
        get { return value; }
        set { this.value = value; }
    }

    /// <summary>
    /// The label that shows the value: the child named "Label".
    /// </summary>
    public UILabel label
    {
        get
        {
            if (mLabel == null) mLabel = transform.Find("Label").GetComponent<UILabel>();
            return mLabel;
        }
    }

    /// <summary>
    /// Types the text at the end of the value, character by character; a character that the validation
    /// or onValidate turns into '\0' is dropped.
    /// </summary>
    public void Insert(string typed)
    {
        string result = mValue;
        foreach (char c in typed)
        {
            char ch = Validate(result, result.Length, c);
            if (ch != '\0') result += ch;
        }
        value = result;
    }

    char Validate(string current, int pos, char ch)
    {
        if (validation == Validation.Integer && !char.IsDigit(ch) && !(ch == '-' && pos == 0)) return '\0';
        if (validation == Validation.Alphanumeric && !char.IsLetterOrDigit(ch)) return '\0';
        if (onValidate != null) ch = onValidate(current, pos, ch);
        return ch;
    }
}

/// <summary>
/// A panel holding widgets; clipOffset shifts its clipped view.
/// </summary>
public class UIPanel : MonoBehaviour
{
    public Vector2 clipOffset;
    public float alpha = 1f;
}

/// <summary>
/// Lays its active children out in one row, cellWidth apart, when repositionNow is set.
/// </summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 100f;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
    public bool repositionNow;

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    void Reposition()
    {
        List<Transform> list = new List<Transform>();
        Transform t = transform;
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            if (child.gameObject.activeSelf) list.Add(child);
        }
        float span = (list.Count - 1) * cellWidth;
        float start = 0f;
        if (pivot == UIWidget.Pivot.Top || pivot == UIWidget.Pivot.Center || pivot == UIWidget.Pivot.Bottom) start = -span * 0.5f;
        else if (pivot == UIWidget.Pivot.TopRight || pivot == UIWidget.Pivot.Right || pivot == UIWidget.Pivot.BottomRight) start = -span;
        for (int i = 0; i < list.Count; i++)
        {
            Vector3 pos = list[i].localPosition;
            list[i].localPosition = new Vector3(start + i * cellWidth, 0f, pos.z);
        }
    }
}

/// <summary>
/// A slider: value from 0 to 1.
/// </summary>
public class UISlider : MonoBehaviour
{
    float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}

/// <summary>
/// A scroll bar: value from 0 to 1 (the scrolled position).
/// </summary>
public class UIScrollBar : UISlider
{
    /// <summary>
    /// Brings the drawn bar up to date with its value at once; nothing is drawn here, so there is nothing to do.
    /// </summary>
    public void ForceUpdate()
    {
    }
}

/// <summary>
/// One sprite of an atlas.
/// </summary>
public class UISpriteData
{
    public string name = string.Empty;
}

/// <summary>
/// A sprite atlas. No art is shipped, so an atlas is blank: it lists one blank sprite.
/// </summary>
public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData> { new UISpriteData() };
}

/// <summary>
/// A bitmap font (no art is shipped; it only stands for the asset).
/// </summary>
public class UIFont : MonoBehaviour
{
}

/// <summary>
/// Plays the sprites of the atlas whose names start with namePrefix (in name order) on the object's
/// UISprite, framesPerSecond a second; without loop it stops after the last one.
/// </summary>
[RequireComponent(typeof(UISprite))]
public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public string namePrefix = string.Empty;
    public bool loop = true;

    List<string> mFrames;
    string mPrefix;
    float mTime;
    int mIndex;
    bool mActive = true;

    public bool isPlaying
    {
        get { return enabled && mActive; }
    }

    void Update()
    {
        if (!mActive) return;
        UISprite sprite = GetComponent<UISprite>();
        if (mFrames == null || mPrefix != namePrefix)
        {
            mPrefix = namePrefix;
            mFrames = new List<string>();
            if (sprite.atlas != null)
            {
                foreach (UISpriteData sd in sprite.atlas.spriteList)
                {
                    if (sd.name.StartsWith(namePrefix)) mFrames.Add(sd.name);
                }
            }
            mFrames.Sort(string.CompareOrdinal);
            mIndex = 0;
            mTime = 0f;
            if (mFrames.Count == 0)
            {
                mActive = false;
                return;
            }
            sprite.spriteName = mFrames[0];
        }
        mTime += Time.deltaTime;
        float step = 1f / framesPerSecond;
        while (mTime >= step && mActive)
        {
            mTime -= step;
            if (mIndex + 1 < mFrames.Count) ++mIndex;
            else if (loop) mIndex = 0;
            else mActive = false;
        }
        sprite.spriteName = mFrames[mIndex];
    }
}
