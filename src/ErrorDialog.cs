/*
 * Shows an error bubble sized to the label width plus 500. It destroys any earlier TweenPosition
 * before adding a 0.1 second one, and it always schedules setPos three seconds later to drop the
 * label back to its start height. The static tar keeps the last label for that delayed call.
 */
using UnityEngine;

public class ErrorDialog : MonoBehaviour {
	public static GameObject tar;
	public static GameObject sou;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	//初始坐标位置(0,-686.54f,0)
	//结束停留坐标位置(0,-282.51f,0)
	public void setTipsPosition( GameObject op, GameObject bg) {
		tar = op;
		sou = bg;
		if (sou != null && tar != null) {
			sou.GetComponent<UISprite>().width = tar.GetComponent<UILabel>().width + 500;
			sou.GetComponent<UISprite>().MakePixelPerfect();
		}
		//修改站立tips位置
		if (op.GetComponent<TweenPosition>() != null)
			Destroy(op.GetComponent<TweenPosition>());
		TweenPosition tween = op.AddComponent<TweenPosition>();
		tween.from = op.transform.localPosition;
		tween.to = new Vector3(0, -282.51f, 0);
		tween.duration = 0.1f;
		//冒泡
		Invoke("setPos", 3f);
		
	}
	public void setPos(){
		tar.GetComponent<TweenPosition>().ResetToBeginning();
		tar.transform.localPosition = new Vector3(0, -686.54f, 0);
	}
}
