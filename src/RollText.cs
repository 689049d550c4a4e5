/*
 * Shows one announcement at a time on a label. A TweenPosition slides the label down from y 100 to
 * y -23, and five seconds later a second tween slides it back up. The static salf lets other code
 * reach the instance whose Start ran last. AddText keeps only the newest text. IeRollText is a
 * coroutine that scrolls the label left and then calls ShowText again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RollText : MonoBehaviour
{
    private int RollSpeed = 530;
    public UILabel lable_Roll;
    private Vector3 bPos;
    private bool IsRoll = false;
    public static RollText salf;
    static List<string> TxtList = new List<string>();

    void Start()
    {
        salf = this;
    }
    public void AddText(string txt)
    {
        // The list is cleared before adding, so it holds at most one text after AddText.
        TxtList.Clear();
        TxtList.Add(txt);
        if (!IsRoll)
        {
            ShowText();
        }
    }
    void ShowText()
    {

        if (TxtList.Count > 0)
        {
            lable_Roll.text = TxtList[0];
            // If the label already sits at -23, only its text changes. The slide and the
            // five-second timer are not started again, so the new text leaves with the old timer.
            if (lable_Roll.transform.localPosition.y != -23)
            {

                // The last slide's tween is removed before a new one is added, so none build up.
                if (lable_Roll.GetComponent<TweenPosition>() != null)
                    Destroy(lable_Roll.GetComponent<TweenPosition>());
                TweenPosition tTween = lable_Roll.gameObject.AddComponent<TweenPosition>();
                tTween.from = new Vector3(0, 100, 0);
                tTween.to = new Vector3(0, -23, 0);
                tTween.duration = 0.5f;
                // Invoke calls by method name as a string, so renaming resretPosion breaks this
                // without a compile error.
                Invoke("resretPosion", 5);
            }
        }
    }
    void resretPosion()
    {
        // Hides only if the label is not already at 100, then removes the shown text from the
        // list.
        if (lable_Roll.transform.localPosition.y != 100)
        {
            if (lable_Roll.GetComponent<TweenPosition>() != null)
                Destroy(lable_Roll.GetComponent<TweenPosition>());
            TweenPosition tTween = lable_Roll.gameObject.AddComponent<TweenPosition>();
            tTween.from = new Vector3(0, -23, 0);
            tTween.to = new Vector3(0, 100, 0);
            tTween.duration = 0.5f;
            TxtList.Remove(lable_Roll.text);
        }
    }
    /// <summary>
    /// Each frame moves the label left by RollSpeed (530) units per second times deltaTime, holding
    /// y and z at bPos, until x passes endPos.x.
    /// </summary>
    IEnumerator IeRollText(Vector3 endPos)
    {
        lable_Roll.transform.localPosition = bPos;
        Transform rollTransform = lable_Roll.transform;
        while (rollTransform.localPosition.x > endPos.x)
        {
            rollTransform.localPosition = new Vector3(rollTransform.localPosition.x - RollSpeed * Time.deltaTime, bPos.y, bPos.z);
            yield return 1;
        }
        IsRoll = false;
        ShowText();
    }
}
