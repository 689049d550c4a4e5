/*
 * Shows the clock as HH:mm on the child named Label, refreshed every 60 seconds, and keeps the
 * started instance in a static field so ShowTime can hide or show that label.
 */
using System;
using UnityEngine;

public class UISysTime : MonoBehaviour
{
    private UILabel lbTime;

    void Start()
    {
        lbTime = transform.FindChild("Label").GetComponent<UILabel>();
        instance = this;
        InvokeRepeating("updateTime", 0.0f, 60.0f);
    }

    private static UISysTime instance = null;
    public static void ShowTime(bool boo)
    {
        // Before any instance has run Start, ShowTime does nothing.
        if (instance != null)
        {
            instance.lbTime.gameObject.SetActiveRecursively(boo);
        }
    }
    private void updateTime()
    {
        lbTime.text = DateTime.Now.ToString("HH:mm");
    }

}
