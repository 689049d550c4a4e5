/*
 * Renders one card as an NGUI sprite that the player can raise or lower. Start turns the card id
 * and size type into an atlas and sprite name through the static createPokerByIdAndSizeType. The
 * instance overload wraps that call, caches the returned name in spname, and shows or hides the
 * overlay icon. OnClick, OnDragOver and OnHover reuse the cached name, and updateCardPos moves the
 * card between two local heights while isUp records which height it is at. Every interaction is
 * gated by IsClick.
 */
using UnityEngine;

public class CardButton : MonoBehaviour {

    //牌按钮
    private int nId;//牌code
	private Vector3 pos;
    private GameObject cardProb;//牌对象
    private bool isNeedBack = false;//要不要复位
	public Transform selfCard = null;//牌对象
	public UISprite uSprit;//牌对象
	/// <summary>
	/// Chooses the atlas family in the static builder: 0 selects the Poker atlases and 1 the
	/// PokerSmall ones; any other value leaves the sprite unchanged.
	/// </summary>
	int sizeType = 0; //牌类型  0大牌   1小牌

	/// <summary>
	/// While false, clicks, drags and hovers do nothing and updateCardPos ignores requests, though
	/// updateState can still change isUp.
	/// </summary>
	private bool isClick = true;
	/// <summary>
	/// True when the card sits at local y 20, false at y 0; updateState sets it without moving the
	/// card.
	/// </summary>
	private bool isUp = false;
	// 表示在这张牌上面显示什么东东
	public UISprite icon = null;
	private bool isShowICons = false;
    /// <summary>
    /// Sprite name returned by the static builder, kept so that click and hover can reapply the
    /// card's own face to uSprit.
    /// </summary>
    private string spname = string.Empty;
    public int SizeType
    {
        get
        {
            return sizeType;
        }
        set
        {
            sizeType = value;
        }
    }
    public bool IsUp
    {
        get
        {
            return isUp;
        }
        set
        {
            isUp = value;
        }
    }
	public bool IsShowICons
	{
		get {
			return isShowICons;
		}
		set {
			isShowICons = value;
		}
	}
	/// <summary>
	/// Runs once before the first Update, so NId, SizeType and IsShowICons must already be set by
	/// whoever creates the card.
	/// </summary>
	void Start () {
		//設置牌的大小、圖片
		createPokerByIdAndSizeType(nId,sizeType,IsShowICons);
	}
	/// <summary>
	/// While icons are on, this reactivates the icon every frame and keeps its depth one above the
	/// card, so it draws on top even if the card's depth changes.
	/// </summary>
	void Update () {
		if (isShowICons) {
			icon.gameObject.SetActive (true);
			icon.depth = this.uSprit.depth + 1;
		}
	}

    public bool IsClick
    {
        get
        {
            return isClick;
        }
        set
        {
            isClick = value;
        }
    }
    /// <summary>
    /// Read only in Start, so a value assigned after the first frame does not change the displayed
    /// card unless createPokerByIdAndSizeType is called again.
    /// </summary>
    public int NId
    {
        get
        {
            return nId;
        }
        set
        {
            nId = value;
        }
    }
    public GameObject CardProb
    {
        get
        {
            return cardProb;
        }
        set
        {
            cardProb = value;
        }
    }

    public bool IsNeedBack
    {
        get
        {
            return this.isNeedBack;

        }
        set
        {
            this.isNeedBack = value;
        }

    }

    public void OnClick() {
        if (IsClick)
        {
			updateCardPos(!isUp);
            uSprit.spriteName = spname;
        }
    }

    /// <summary>
    /// Dragging across a card toggles it exactly like a click, so a drag over several cards flips
    /// each one it passes.
    /// </summary>
    public void OnDragOver()
    {
        OnClick();

    }

    public void OnHover()
    {
        if (IsClick)
        {
            if (spname != null)
            {
                uSprit.spriteName = spname;
            }
        }

    }
	/**
	 * toUp  当前牌将要改变的状态
	 * */
	public void updateCardPos(bool toUp)
	{
        // Only x is kept; y becomes 20 or 0 and z is reset to 0, so any other height or depth
        // offset on the card is lost.
        if (IsClick)
        {
            this.isUp = toUp;

            if (isUp)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, 20, 0);
            }
            else
            {
                transform.localPosition = new Vector3(transform.localPosition.x, 0, 0);
            }
        }
	}
	
	/**
	 * toUp  当前牌将要改变的状态
	 * */
	public void updateState(bool toUp)
	{
		// Changes only the flag and leaves the transform where it is, so the next OnClick toggles
		// relative to this new state.
		this.isUp = toUp;
		
	}
    //根据Id 和type设置牌的图片
	public  void createPokerByIdAndSizeType(int Ids,int sizeType, bool isShowIcon)
	{
        spname = createPokerByIdAndSizeType(this.uSprit, Ids, sizeType, isShowIcon);
	

		// Size 0 with icons on shows the icon one depth above the card, size 0 with icons off
		// leaves the icon as it was, and any other size hides it.
		if(sizeType==0)
		{
			if (isShowIcon) {
				icon.gameObject.SetActive(true);
				icon.depth = this.uSprit.depth + 1;
			}
		}
		else
		{
			icon.gameObject.SetActive (false);
		}
	}
	
	/// <summary>
	/// Maps an id to an atlas and sprite on uCard and returns the sprite name. Ids 1 to 54 use
	/// their own number as the sprite name in the atlas for their range, so with sizeType 1 an id
	/// of 20 loads PokerSmall/hongtao with sprite "20". Id 55, and any id outside 1 to 54 such as 0
	/// or 60, falls back to sprite "55" in the other atlas. A sizeType other than 0 or 1 changes
	/// neither atlas nor sprite, and the current name is still returned.
	/// </summary>
	public static string createPokerByIdAndSizeType(UISprite uCard,int Ids, int sizeType, bool isShowIcon)
	{
		if(sizeType == 0)
		{
			//大图
            if (Ids != 55)
            {   //黑桃   1-13
                if (Ids >= 1
            && Ids <= 13)
                {
                    uCard.atlas = (UIAtlas)Resources.Load("Poker/heitao", typeof(UIAtlas));
                    uCard.spriteName = Ids.ToString();
                }

                //红桃  14-26
                else if (Ids >= 14
                && Ids <= 26)
                {
                    uCard.atlas = (UIAtlas)Resources.Load("Poker/hongtao", typeof(UIAtlas));
                    uCard.spriteName = Ids.ToString();

                }
                //草花 27-39
                else if (Ids >= 27
                && Ids <= 39)
                {
                    uCard.atlas = (UIAtlas)Resources.Load("Poker/caohua", typeof(UIAtlas));
                    uCard.spriteName = Ids.ToString();

                }
                //方块40-52
                else if (Ids >= 40
                && Ids <= 52)
                {
                    uCard.atlas = (UIAtlas)Resources.Load("Poker/fangkuai", typeof(UIAtlas));
                    uCard.spriteName = Ids.ToString();
                }
                else if (Ids == 53)
                {
                    uCard.atlas = (UIAtlas)Resources.Load("Poker/other", typeof(UIAtlas));
                    uCard.spriteName = Ids.ToString();
                }
                else if (Ids == 54)
                {
                    uCard.atlas = (UIAtlas)Resources.Load("Poker/other", typeof(UIAtlas));
                    uCard.spriteName = Ids.ToString();
                }
                else
                {
                    uCard.atlas = (UIAtlas)Resources.Load("Poker/other", typeof(UIAtlas));
                    uCard.spriteName = 55.ToString();
                }
            }
            else
            {
                //背景
                uCard.atlas = (UIAtlas)Resources.Load("Poker/other", typeof(UIAtlas));
                uCard.spriteName = 55.ToString();
            }
		}
		if(sizeType == 1)
		{
			//小图
            if (Ids != 55)
            {   //黑桃   1-13
                if (Ids >= 1
            && Ids <= 13)
                {
                    uCard.atlas = (UIAtlas)Resources.Load("PokerSmall/heitao", typeof(UIAtlas));
                    uCard.spriteName = Ids.ToString();
                }

                //红桃  14-26
                else if (Ids >= 14
                && Ids <= 26)
                {
                    uCard.atlas = (UIAtlas)Resources.Load("PokerSmall/hongtao", typeof(UIAtlas));
                    uCard.spriteName = Ids.ToString();

                }
                //草花 27-39
                else if (Ids >= 27
                && Ids <= 39)
                {
                    uCard.atlas = (UIAtlas)Resources.Load("PokerSmall/caohua", typeof(UIAtlas));
                    uCard.spriteName = Ids.ToString();

                }
                //方块40-52
                else if (Ids >= 40
                && Ids <= 52)
                {
                    uCard.atlas = (UIAtlas)Resources.Load("PokerSmall/fangkuai", typeof(UIAtlas));
                    uCard.spriteName = Ids.ToString();
                }
                else if (Ids == 53)
                {
                    uCard.atlas = (UIAtlas)Resources.Load("PokerSmall/other", typeof(UIAtlas));
                    uCard.spriteName = Ids.ToString();
                }
                else if (Ids == 54)
                {
                    uCard.atlas = (UIAtlas)Resources.Load("PokerSmall/other", typeof(UIAtlas));
                    uCard.spriteName = Ids.ToString();
                }
                else
                {
                    uCard.atlas = (UIAtlas)Resources.Load("PokerSmall/other", typeof(UIAtlas));
                    uCard.spriteName = 55.ToString();
                }
            }
            else
            {
                //背景
                uCard.atlas = (UIAtlas)Resources.Load("PokerSmall/other", typeof(UIAtlas));
                uCard.spriteName = 55.ToString();
            }
		}
		uCard.MakePixelPerfect();
		return uCard.spriteName;
	}
}
