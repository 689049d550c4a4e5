// Small working replacement of NGUI's events and tools: UIEventListener (delegates for the click, select and
// press messages of an object), UICamera.selectedObject (the focused object, told of OnSelect) and the
// NGUITools members the scripts use. Written from the scripts' calls only.
using UnityEngine;

/// <summary>
/// Turns the OnClick, OnSelect and OnPress messages of its object into delegate calls.
/// </summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public object parameter;
    public VoidDelegate onClick;
    public BoolDelegate onSelect;
    public BoolDelegate onPress;

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }

    void OnSelect(bool selected)
    {
        if (onSelect != null) onSelect(gameObject, selected);
    }

    void OnPress(bool isPressed)
    {
        if (onPress != null) onPress(gameObject, isPressed);
    }

    /// <summary>
    /// The listener of the object, added when it has none.
    /// </summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

/// <summary>
/// The UI camera; it keeps the selected (focused) object.
/// </summary>
public class UICamera : MonoBehaviour
{
    static GameObject mSelected;

    /// <summary>
    /// Setting it sends OnSelect(false) to the old object and OnSelect(true) to the new one.
    /// </summary>
    public static GameObject selectedObject
    {
        get { return mSelected; }
        set
        {
            if (mSelected == value) return;
            GameObject old = mSelected;
            mSelected = value;
            if (old != null) old.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
            if (mSelected != null) mSelected.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
        }
    }
}

/// <summary>
/// Helpers.
/// </summary>
public static class NGUITools
{
    /// <summary>
    /// Volume of the UI sounds, 0 to 1.
    /// </summary>
    public static float soundVolume = 1f;

    /// <summary>
    /// A random int from min to max, both included.
    /// </summary>
    public static int RandomRange(int min, int max)
    {
        return Random.Range(min, max + 1);
    }
}
