/*
 * Animates a UILabel's number from a start value to an end value over speed seconds, with an
 * optional text prefix; Start caches the label, so StartNumber must be called after Start has run.
 */
using UnityEngine;
using System.Collections;

public class NumberAni : MonoBehaviour
{
	private UILabel lable;
	// Use this for initialization
	void Start ()
	{
		lable = this.GetComponent<UILabel>();
	}
	
	public void StartNumber(long bNumber,long Enumber,float speed)
	{
		StartCoroutine(ani1over(bNumber,Enumber,speed,string.Empty));	
	}
	
	public void StartNumber(long bNumber,long Enumber,float speed,string bStr)
	{
    	StartCoroutine(ani1over(bNumber,Enumber,speed,bStr));
	}
	
	private IEnumerator ani1over(long bNumber,long eNumber,float speed,string bStr)
	{
		float btime = Time.time;
		float passtime = 0;
        lable.text = bNumber.ToString();
        while (passtime < speed)
        {
			passtime = Time.time - btime;
            // Lerp clamps the ratio, so counting 0 to 100 over 0.5 s shows 50 at 0.25 s, and a
            // frame past the end shows 100.
            lable.text = bStr + ((long)Mathf.Lerp(bNumber, eNumber, passtime / speed)).ToString();
            yield return 1;
        }
        lable.text = bStr + eNumber.ToString();
    }
}
