/*
 * Plays a frame animation on a UISprite by switching its sprite name every deltaTime seconds,
 * using names built from aniName plus a frame index; uiControl activates or deactivates a whole
 * transform tree.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(UISprite))]
public class btnAni : MonoBehaviour {
	private UISprite mSprite;
	public bool enable = false;
	public int count=0;			//序列帧数量
	public WrapMode wrapMode = WrapMode.Once;
	public float deltaTime = 0.1f;
	public int ExpCount = 20;
	public string aniName = string.Empty;
	private int currIndex = 0;
	private float passTime = 0.0f;
	private List<string> nameArr = new List<string>();
    
	void Start () {
		RebuildSpriteList();
	}
	
	void Update () {
		if(enable && count>1)
		{
			passTime+=Time.deltaTime;
			if(passTime > deltaTime)
			{
				currIndex++;passTime=0;
				if(currIndex==ExpCount)
				{
					if(wrapMode == WrapMode.Loop)
					{
						currIndex = 0;
					}else if(wrapMode == WrapMode.Once) {
						// Once stops without changing the sprite, so the last frame set stays
						// shown.
						enable = false;
						currIndex = 0;
						return;
					}
				}
				// currIndex runs up to ExpCount, which may exceed count; with count 5 and ExpCount
				// 20, frames 0 to 4 play, then frame 0 shows until the counter wraps.
				mSprite.spriteName = nameArr[currIndex >= count ? 0 : currIndex];
			    mSprite.MakePixelPerfect();
			}
		}
	}
	
    void RebuildSpriteList() {
        if (mSprite == null) mSprite = GetComponent<UISprite>();
        nameArr.Clear();
        for (int i = 0; i < count; i++)
        {
            // With aniName fx and count 3 the list is fx0, fx1, fx2.
            nameArr.Add(aniName + i.ToString("0"));
        }
    }
}

public class uiControl:MonoBehaviour{
	public static void  setVisible (Transform tran ,bool val)
	{
		int childCount = tran.childCount;
		// Children are handled before their parent is set.
		for(int i=0;i<childCount;i++)
		{
			setVisible(tran.GetChild(i),val);
		}
		tran.gameObject.SetActive(val);
	}
}
