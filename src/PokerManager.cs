/*
 * Drives the table visuals of a three-seat card game from one persistent MonoBehaviour: the deal
 * animation, the local player's hand, the cards each seat has played, the three bottom cards, and
 * the banners, icons and task panels around them. Seat 0 is the local player, whose hand lives in
 * the static CardList, while seats 1 and 2 appear as card counters and as played cards held in
 * p1Cards and p2Cards. A deal runs playShuffCard, then startSendPoker, which resets state and
 * starts repeating invokes that add one card or one count step per tick. The local hand is finally
 * re-faced from IdSort, so Id and IdSort must be set before dealing. Most animations chain NGUI
 * tweens whose onFinished delegates call back into this class by method name, so those callbacks
 * read their context from fields such as hei4Posi, vDistance and _type. Static members let other
 * classes read the hand and wipe the table through ClearAllCardUI, which reaches the instance
 * through pManage.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System;

public class PokerManager : MonoBehaviour
{
    public GameObject animObjLeft;
    public GameObject animObjRught;
    public GameObject[] gPokerDipai;
    private GameObject[] gPoker;//牌洗动画
    private Vector3 vDeauftPos;//初始位置
    public GameObject[] gModleDia;//托管控件
    /// <summary>
    /// Rows of the "cardlist" text asset split on '\r' and then on tabs; row 0 holds the column
    /// names that GetDataByIdAndName matches against.
    /// </summary>
    private string[][] cardRows;
    /// <summary>
    /// Card ids for the local deal, in deal order; their count sets how many ticks finshSendPoker
    /// runs and how wide the hand is spaced.
    /// </summary>
    private string[] id;
    /// <summary>
    /// Card ids used to re-face the dealt hand once dealing ends; UpdateCardForPzero indexes
    /// CardList by these, so it needs at least as many entries in CardList.
    /// </summary>
    private string[] idSort;
    /// <summary>
    /// Horizontal spacing between hand cards, picked per device type and card count by
    /// updateCellwidthByPokercount; it keeps its last value when no branch matches.
    /// </summary>
    private float offsetOfPoker;
    private static PokerManager pManage = null;//单例

    public GameObject mBomb;                //爆炸动画
    /// <summary>
    /// Seat of the landlord, or -1 when none; the last card of any row built for this seat gets its
    /// icon shown.
    /// </summary>
    private int dizhuPosition = -1;
    private int nWhoChuaiPosition = -1;
    public GameObject[] mTextChuai;         //喊词 
    public GameObject[] mTextMeishi; 
    public GameObject[] mTextBujiao;         
    public GameObject[] mTextJiaofen;      //叫分控件
    public GameObject[] mTextDifenAndBeishu;
    public GameObject topTuoGuan;
    public GameObject[] Ui;
    public GameObject turnShine;
    public GameObject PangxieAddAnmi;
    public GameObject[] firstPlayer; // 叫分 
    public GameObject[] pingjuText;
    private int nPos_x;
    /// <summary>
    /// Index of the next card finshSendPoker deals; it is reset to 0 by ReSetAllData and when
    /// dealing completes.
    /// </summary>
    private int count;
    public static List<GameObject> p1Cards = new List<GameObject>();//玩家1的手牌
    public static List<GameObject> p2Cards = new List<GameObject>();//玩家2的手牌

    //牌打出去之后的背景
    public GameObject pokerbgsssss;
    private int nNowIndexP1;
    private int nNowIndexP2;
    public GameObject btnmenu;
    /// <summary>
    /// Each opponent's counter animation runs from 0 up to this value inclusive, so 17 gives 18
    /// ticks.
    /// </summary>
    private int nNeedCountP1 = 17;
    private int nNeedCountP2 = 17;
    private int nNeedCountDipai = 3;
    private int nNowIndexDipai;
    public static List<CardButton> CardList = new List<CardButton>();//出牌界面存储牌的列表  以玩家身份为准
    public GameObject[] hero;

    public static int _cur_wincount_phone = 0;
    public static int _renwu_wincount_phone = 0;
    public static int _renwu_jiangli_phone = 0;
    public GameObject[] bombCardtran;    //炸弹牌
    public GameObject[] hong4Cardtran;
    public GameObject[] mypanelButtons;
    public GameObject footSprite;           //脚印
    /// <summary>
    /// End point of the last foot animation; overChuai places the particle burst here because the
    /// tween callback takes no arguments.
    /// </summary>
    private Vector3 vDistance;
    /// <summary>
    /// Set once bottom cards have been shown this round; while false, Show_Dipai forces them hidden
    /// and pressPhoneInfo cannot switch to them.
    /// </summary>
    internal static bool canshow_dipai = false;
    public GameObject gPar;
    public GameObject[] hei4;              //黑红梅方
    /// <summary>
    /// showcard_index of the bomb seat when the bomb move starts, compared in OverPlayGetBombCard
    /// before that seat's desk cards are deleted.
    /// </summary>
    private int pre_showcard_index = -1;
    public GameObject[] mRenwuObj;//任务动画

    public static List<GameObject> nowSendCard = new List<GameObject>();//本次我出牌的牌 为了解决牌拖动之后会消失的BUG 
    public static bool isCanClicktuoguan = false;
    public static bool toguanState = false;

    public GameObject[] Phoneinfos;
    public static string ZhuaPaiRenwu = string.Empty;
    public static int zhuapaiJIangli = 0;
    /// <summary>
    /// 0 or 1, chosen in showZhuaPaiRenWu by whether the second message field is zero; picks which
    /// reward icon the task panels show.
    /// </summary>
    public static int renwuJianliType=0;

    public GameObject phoneRenwuAnmis;
    public GameObject phonerRenwu;
    public GameObject[] chuai_fanchuai_icon;
    /// <summary>
    /// Toggle read by pressPhoneInfo: true means the next call shows the phone-info objects and
    /// hides the bottom cards; false means the opposite.
    /// </summary>
    public static bool isShowPhoneInfo = true;

    private Vector3 vPosOne;
    private Vector3 vPosTwo;
    private Vector3 vPosThird;
    private Vector3 vPosFour;
    private Vector3 vPosFive;
    /// <summary>
    /// Seat whose first-to-play bubble is showing, so HideTishiXianchu knows which bubble to close.
    /// </summary>
    private int xianchuTxtPosi = -1;
    /// <summary>
    /// Seat whose suit icon animation is running; hei4ScaleStep2 and hei4ScaleStep3 read it because
    /// their tween callbacks take no arguments, and step 3 resets it to -1.
    /// </summary>
    private int hei4Posi = -1;
    /// <summary>
    /// Which parts of startSendPoker run: index 0 the local hand, 1 and 2 the opponent counters, 3
    /// the bottom cards.
    /// </summary>
    private bool[] isSend = new bool[] { true, true, true, true, true };
    public int[] PSiteCardCount = new int[3];
    /// <summary>
    /// Type passed to playPhoneRenwuAnmi, kept so OverTpPhoneRenwuAnmi can forward it to phoneRenwu
    /// after a tween finishes.
    /// </summary>
    private static string _type = string.Empty;

    /// <summary>
    /// Returns the cached instance, searching the scene for one only when none has been stored yet
    /// or the stored one has been destroyed.
    /// </summary>
    public static PokerManager getIntence()
    {
        if (!pManage)
        {
            pManage = (PokerManager)FindObjectOfType(typeof(PokerManager));
        }
        return pManage;

    }
    /// <summary>
    /// Seat 0 turns the turn glow on outright; for any other seat the glow is polled every 0.02s by
    /// Check, which decides how it goes away.
    /// </summary>
    public void setTurnShineShowOrNotByPos(int posi)
    {
        if (posi == 0)
        {
            turnShine.SetActive(true);

        }
        else
        {
            InvokeRepeating("Check", 0f, 0.02f);
        }
    }

    /// <summary>
    /// Scheduled by Check; stops any remaining polling and hides the glow.
    /// </summary>
    private void shineOver()
    {
        CancelInvoke("Check");
        turnShine.SetActive(false);
    }

    /// <summary>
    /// Hides the glow once its alpha falls below 0.1; otherwise polling stops and shineOver hides
    /// it 0.5s later.
    /// </summary>
    void Check()
    {
        TweenAlpha tw = turnShine.GetComponent<TweenAlpha>();
        if (tw.value < 0.1f)
        {
            turnShine.SetActive(false);
            CancelInvoke("Check");
        }
        else
        {
            CancelInvoke("Check");
            Invoke("shineOver", 0.5f);
        }
    }

    /// <summary>
    /// Only counts 1 to 3 raise the "cards left" bubble above that seat; every bubble on all three
    /// seats is cleared 2s later.
    /// </summary>
    public void setTishiPlayerCardNum(int posi, int count)
    {
        if (count > 0 && count < 4)
        {
            string tishi = "就剩" + count + "张了";
            UIManage.getInstance().ShowFunnyTalkTxt(posi, tishi, 0);
            Invoke("hideTishiPlayercardNum", 2f);
        }
    }

    void hideTishiPlayercardNum()
	{
        for(int i=0;i<3;i++)
        {
            UIManage.getInstance().HideFunnyTalkTxt(i);
        }
	}
    void Start()
    {
        PangxieAddAnmi.SetActive(false);
    }
    /// <summary>
    /// Runs each physics step: it keeps the hosting toggle off while isCanClicktuoguan is false,
    /// shows the played-card background while the hand holds cards and hides it, together with the
    /// turn glow, once the hand is empty.
    /// </summary>
    void FixedUpdate()
    {
        if (!isCanClicktuoguan)
        {
            if (topTuoGuan.GetComponent<UIToggle>().value)
            {
                topTuoGuan.GetComponent<UIToggle>().value = false;
            }
        }

        
        if (CardList.Count > 0)
        {
            if (pokerbgsssss != null)
            {
                setPokerBgShowOrNot(true);
            }
        }
        else
        {
            setPokerBgShowOrNot(false);
        }
        if (CardList.Count == 0)
        {
            turnShine.SetActive(false);
        }
    }
    /// <summary>
    /// Builds the play string from raised cards: 'K' followed by their ids separated by commas,
    /// e.g. raised cards 5 and 12 give "K5,12". Every card also has updateCardPos called with its
    /// raised state.
    /// </summary>
    public static string getSelectedCards()
    {
        StringBuilder ret = new StringBuilder(80);
        ret.Append('K');
        for (int i = 0; i < CardList.Count; ++i)
        {
            bool up = CardList[i].IsUp;
            if (up)
            {
                int id = CardList[i].NId;
                if (ret.Length > 1)
                {
                    ret.Append(',');
                }
                ret.Append(id);
            }
            CardList[i].updateCardPos(up);
        }

        // Length 1 means only the 'K' prefix was written, so no card was raised and null is
        // returned instead.
        return ret.Length > 1 ? ret.ToString() : null;
    }

    /// <summary>
    /// Only acts while the game panel is active; any exception from the lookup is swallowed, so a
    /// missing manager leaves the background unchanged.
    /// </summary>
    public void setPokerBgShowOrNot(bool show)
    {
        try
        {
            if (GameManage.getInstance().myddzpanel.activeSelf && pokerbgsssss!=null)
            {
                pokerbgsssss.SetActive(show);
            }
        }
        catch (System.Exception) 
        {}
    }
    void Update()
    {
    }
    //初始化动画物体
    protected void InitXipaiPoker()
    {
        // Four shuffle cards are created under the "xipai" object, placed at vDeauftPos, turned 90
        // degrees and left inactive until shown.
        gPoker = new GameObject[4];
        for (int i = 0; i < gPoker.Length; i++)
        {
            gPoker[i] = (GameObject)Instantiate(Resources.Load("mYProbs/PokerCard"));
            gPoker[i].transform.parent = GameObject.Find("xipai").transform;
            gPoker[i].transform.localPosition = vDeauftPos;
            gPoker[i].transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
            gPoker[i].GetComponent<UISprite>().depth = 100;
            gPoker[i].SetActive(false);
        }
    }

    /// <summary>
    /// Shows the "+count" badge with a width stepped by digit count: 5 gives 112, 42 gives 122, 350
    /// gives 142, 1200 gives 153; negative counts land in the first branch. The badge clears after
    /// 5s.
    /// </summary>
    public void tishiGetPangXie(int nCount)
    {
        PangxieAddAnmi.SetActive(true);
        UISprite UiSprite= PangxieAddAnmi.GetComponent<UISprite>();
        if (nCount < 10)
        {
            UiSprite.width = 112;
        }
        else if (nCount > 9 && nCount < 100)
        {
            UiSprite.width = 122;
        }
        else if (nCount > 99 && nCount < 1000)
        {
            UiSprite.width = 142;
        }
        else if (nCount > 999)
        {
            UiSprite.width = 153;
        }
        UILabel lael = PangxieAddAnmi.transform.FindChild("Num").GetComponent<UILabel>();
        lael.text = "+" + nCount;
        Invoke("cleartishiGetPangXie", 5f);
    }
    private void cleartishiGetPangXie()
    {
        PangxieAddAnmi.SetActive(false);
        UILabel lael = PangxieAddAnmi.transform.FindChild("Num").GetComponent<UILabel>();
        lael.text = string.Empty;
    }
    /// <summary>
    /// Keeps one instance: a second copy destroys its own object, while the first stores itself and
    /// loads the card table before survival across scene loads is requested.
    /// </summary>
    void Awake()
    {
        if (pManage!=null && pManage!=this)
        {
            Destroy(gameObject);
        }
        else
        {
            pManage = this;
            readTxt("cardlist");
        }
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Splitting on '\r' alone leaves a leading '\n' on every row after the first in a CRLF file,
    /// which is why GetDataByIdAndName compares against "\n" plus the id.
    /// </summary>
    void readTxt(string fileName)
    {
        TextAsset card_info = (TextAsset)Resources.Load(fileName, typeof(TextAsset));
        string[] arr = card_info.text.Split('\r');
        cardRows = new string[arr.Length][];
        for (int i = 0; i < arr.Length; i++)
        {
            cardRows[i] = arr[i].Split('\t');
        }
    }

    /// <summary>
    /// Returns the raw cell at a row and column, or an empty string when the indexes pass the range
    /// checks below; columns are checked against the header row's width.
    /// </summary>
    string GetDataByRowAndCol(int nRow, int nCol)
    {
        if (cardRows.Length < 0 || nRow>cardRows.Length)
        {
            return string.Empty;
        }
        if (nCol > cardRows[0].Length)
        {
            return string.Empty;
        }
        return cardRows[nRow][nCol];
    }

    /// <summary>
    /// Looks up a cell by card id and column name: it scans data rows from 1 for a first cell equal
    /// to "\n" plus the id, then finds the header column whose text equals name. For id 7 it
    /// matches a row starting "\n7". An empty string means no match.
    /// </summary>
    public string GetDataByIdAndName(int id,string name)
    {
        if (cardRows.Length < 0)
        {
            return string.Empty;
        }
        int nRow = cardRows.Length;
        int nCol = cardRows[0].Length;
        for (int i = 1; i < nRow; i++)
        {
            string temp = string.Format("\n{0}", id);
            if (temp == cardRows[i][0])
            {
                for (int j = 0; j < nCol; j++)
                {
                    if (cardRows[0][j] == name)
                    {
                        return cardRows[i][j];
                    }
                }
            }
        }
        return string.Empty;
    }
    //播放发牌音效
    public void playShuffCard()
    {
        SoundHelper.PlaySound(SoundHelper.E_Fapai_1, SoundType.effectSound, false);
        Invoke("stopAnmi", 0.5f);
    }

    public void stopAnmi()
    {
        startSendPoker();
    }

    //重置 将动画数据中所有节点归0
    public void ReSetAllData()
    {
        if (CardList.Count > 0)
        {
            for (int i = 0; i < CardList.Count; i++)
            {
                Destroy(CardList[i].CardProb);
            }
            CardList.Clear();
        }

        if (animObjLeft != null && animObjRught != null)
        {
            animObjLeft.SetActive(false);
            animObjRught.SetActive(false);
        }
        nPos_x = 0;
        count = 0;
        nNeedCountP1 = 17;
        nNowIndexP1 = 0;

        nNeedCountP2 = 17;
        nNowIndexP2 = 0;

        nNeedCountDipai = 3;
        nNowIndexDipai = 0;
        Show_Dipai(false);
    }
    /// <summary>
    /// Lowers every hand card and clears its selected state; pressBg uses this to cancel a
    /// selection.
    /// </summary>
    public void ResetCardPosition()
    {
        //所有手牌降下来
        for (int i = 0; i < CardList.Count; i++)
        {
            CardList[i].updateCardPos(false);
            CardList[i].updateState(false);
        }
    }

    /// <summary>
    /// Showing marks a single seat, while hiding always clears all seats regardless of pos.
    /// </summary>
    public void showOrHideFirstText(int pos, bool show)
    {
        if (show)
        {
            firstPlayer[pos].SetActive(true);
        }
        else
        {
            for (int i = 0; i < firstPlayer.Length; i++)
            {
                firstPlayer[i].SetActive(false);
            }
        }
    }

    public void showPingJuOrHide(int pos, bool show)
    {
        pingjuText[pos].SetActive(show);
    }
    //开始发牌动画
    void startSendPoker()
    {
      
        ReSetAllData();
        if (isSend[0])
        {
            InvokeRepeating("PokerAnmiForPlayer", 0.01f, 0.05f);
        }
        if (isSend[1])
        {
            InvokeRepeating("PokerAnmiForPlayer1", 0.1f, 0.05f);
        }
        if (isSend[2])
        {
            InvokeRepeating("PokerAnmiForPlayer2", 0.1f, 0.05f);
        }
        if (isSend[3])
        {
            PokerAnmiForDiPai();
        }
    }

    //自己的牌
    void PokerAnmiForPlayer()
    {
        finshSendPoker();
    }
    //倒序排列
    public static string[] arrSort(string[] arr)
    {
        int n = arr.Length;
        string[] tmpArr=new string[n];
        int j = 0;

        for (int i = n - 1; i >= 0; i--)
        {
            tmpArr[j] = arr[i];
            j++;
        }
        return tmpArr;
    }

    /// <summary>
    /// Picks card spacing by device type, with tighter spacing for 18 to 20 cards than for up to
    /// 17; a count above 20 or an unmatched type leaves offsetOfPoker as it was.
    /// </summary>
    private void updateCellwidthByPokercount(int nCount)
    {
        float aspect = (float)Screen.width / (float)Screen.height;
        GameSdkConfig.MobileType type = GameSdkConfig.GetMobileType();
        if (type == GameSdkConfig.MobileType.iPad)
        {
            if (nCount <= 17)
            {
                offsetOfPoker = 56;
            }
            else if (nCount > 17 && nCount <= 20)
            {
                offsetOfPoker = 48;
            }
        }
        else if (type == GameSdkConfig.MobileType.iPhone5_android)
        {
            if (nCount <= 17)
            {
                offsetOfPoker = 61;
            }
            else if (nCount > 17 && nCount <= 20)
            {
                offsetOfPoker = 51;
            }
        }
        else if (type == GameSdkConfig.MobileType.iPhone4)
        {
            if (nCount <= 17)
            {
                offsetOfPoker = 59;
            }
            else if (nCount > 17 && nCount <= 20)
            {
                offsetOfPoker = 50;
            }
        }
    }

    /// <summary>
    /// Called every 0.05s while dealing: each call adds the card at index count to CardList and
    /// places it so the row is centred on zero. With offset 61 and 17 cards, card 0 sits at x = 0 -
    /// 518.5 + 30.5 = -488 and card 16 at 488.
    /// </summary>
    public void finshSendPoker()
    {
        updateCellwidthByPokercount(id.Length);
        if (count < id.Length)                 //牌不全时，发牌
        {
            CardList.Add(createpoker(Convert.ToInt32(id[count]), false, 0, false));
            GameObject p = CardList[count].CardProb;
            p.SetActive(true);
            p.transform.localScale = new Vector3(1f, 1f, 1f);
            p.transform.parent = GameObject.Find("GamePokers").transform;
            p.transform.localPosition = new Vector3(offsetOfPoker * count - offsetOfPoker * id.Length / 2 + offsetOfPoker / 2, 0f, 0f);
            // Depth rises by 2 per card so each later card draws over the one before it.
            p.GetComponent<UISprite>().depth = count * 2 + 1;
        }
        count++;
        // After the last card, the repeating invoke is cancelled, seat 0's NPC animation starts
        // and the whole hand is re-faced from IdSort.
        if (count > id.Length - 1)               //牌发完，取消动画
        {
            nPos_x = 0;
            CancelInvoke("PokerAnmiForPlayer");
            count = 0;
            GameNpc.getIntance().playAnmi(0, 1);
            UpdateCardForPzero(IdSort);
        }

    }
    //玩家1的牌数
    void PokerAnmiForPlayer1()
    {
        GameText.getIntance().updatePlayerCardCount(1, nNowIndexP1 + string.Empty);
        nNowIndexP1++;
        if (nNowIndexP1 > nNeedCountP1)
        {
            nNowIndexP1 = 0;
            CancelInvoke("PokerAnmiForPlayer1");
            GameNpc.getIntance().playAnmi(1, 1);
        }
    }
    //玩家2的牌数
    void PokerAnmiForPlayer2()
    {
        GameText.getIntance().updatePlayerCardCount(2, nNowIndexP2 + string.Empty);
        nNowIndexP2++;
        if (nNowIndexP2 > nNeedCountP2)
        {
            nNowIndexP2 = 0;
            CancelInvoke("PokerAnmiForPlayer2");
            GameNpc.getIntance().playAnmi(2, 1);
        }
	}
	#region btn
    /// <summary>
    /// Background tap: lowers selected cards, closes the top menu if one is assigned and hides the
    /// chat buttons; any exception is swallowed.
    /// </summary>
    public void pressBg()
	{
        try
        {
            ResetCardPosition();
            if (btnmenu != null)
            {
                GameManage.getInstance().pressTopMenuCallback(btnmenu);
            }
            UIManage.getInstance().SetFunnyTalkBtnsVisible(false);
        }
        catch (System.Exception) 
        {
        }
	}
	#endregion
    /// <summary>
    /// Requests to show are overridden to hide until canshow_dipai has been set for the round.
    /// </summary>
    internal void Show_Dipai(bool isshow)
    {
        if (!canshow_dipai)
        {
            isshow = false;
        }
        for (int i = 0; i < 3; i++)
        {
            gPokerDipai[i].SetActive(isshow);
        }
    }
    //底牌动画
    void PokerAnmiForDiPai()
    {
        canshow_dipai = true;
        upDateDipai(null);
    }


    //创建一张牌
    private static CardButton createpoker(int nId, bool isBack, int sizeType,bool showIcon)
    {
        GameObject cardObj = (GameObject)Instantiate(Resources.Load("mYProbs/CardBtn"));
        cardObj.transform.parent = GameObject.Find("GamePokers").transform;
        cardObj.transform.localPosition = new Vector3(0f, 0f, 0f);
        cardObj.transform.localScale = new Vector3(1f, 1f, 1f);
        cardObj.GetComponent<UISprite>().depth = 10;
        CardButton card = cardObj.GetComponent<CardButton>();
        card.CardProb = cardObj;
        card.SizeType = sizeType;
        if (isBack)
        {
            card.NId = 55;
            card.IsClick = false;
            card.IsShowICons = false;
        }
        else
        {
            card.NId = nId;
            card.IsClick = true;
            card.IsUp = false;
        }
        return card;
    }
    /// <summary>
    /// 发牌
    /// </summary>
    /// <param name="id">牌的ID</param>
    /// <param name="target">目标物体</param>
    /// <param name="vFrom">开始位置</param>
    /// <param name="vTo">结束位置</param>
    public static void SendPokeToBody(int id, GameObject target, Vector3 vFrom, Vector3 vTo, float dut, bool isNeedCallBack, MonoBehaviour targets, string callBackmethodName)
    {
        CardButton btn= createpoker(id, false, 0, false);
        GameObject cardObj = btn.CardProb;
        cardObj.transform.localScale = new Vector3(0.75f, 0.7f, 1f);
        TweenPosition tween = cardObj.AddComponent<TweenPosition>();
        tween.from = vFrom;
        tween.to = vTo;
        tween.duration = dut;
        TweenRotation tr = cardObj.AddComponent<TweenRotation>();
        tr.from = new Vector3(0f, 0f, 0f);
        tr.to = new Vector3(target.transform.rotation.eulerAngles.x, target.transform.rotation.eulerAngles.y, target.transform.rotation.eulerAngles.z);
        tr.duration = 0.1f;


        if (isNeedCallBack)
        {
            EventDelegate e = new EventDelegate();
            e.methodName = callBackmethodName;
            e.target = targets;
            tween.onFinished.Add(e);
        }
    }
    /// <summary>
    /// Rebuilds the local player's played cards under "p0Send": previous ones are destroyed first,
    /// each new card is unclickable with depth 80 plus its index, and the last card shows its icon
    /// when seat 0 is landlord. Needs pManage to be set because it is static.
    /// </summary>
    public static void showPokerForSend(string[] id, Vector3 vFrom, Vector3 vTo, float dut, bool isBackToGame)
    {
        int count = 0;
        for (int i = 0; i < nowSendCard.Count; i++)
        {
            Destroy(nowSendCard[i]);
        }
        nowSendCard.Clear();
        GameObject p0Send = GameObject.Find("p0Send");
        for (int i = 0; i < id.Length; i++)
        {
            CardButton cardBtn=createpoker(Convert.ToInt32(id[i]), false, 0, false);
            cardBtn.IsClick = false;
            GameObject p = cardBtn.CardProb;
            p.transform.parent = p0Send.transform;
            p.GetComponent<UISprite>().depth = 80 + i;
            cardBtn.IsClick = false;
            if (i == id.Length - 1 && pManage.dizhuPosition == 0)
            {
                cardBtn.IsShowICons=true;
            }
            else
            {
                cardBtn.IsShowICons = false;
            }
            nowSendCard.Add(p);
        }
        p0Send.GetComponent<UIGrid>().repositionNow = true;
        // Returning to a game snaps the row to vTo at scale 0.67; otherwise it grows from zero to
        // 0.67 while moving from vFrom to vTo.
        if (isBackToGame)
        {
            p0Send.transform.localScale = new Vector3(0.67f, 0.67f, 0.67f);
            p0Send.transform.localPosition = vTo;
        }
        else
        {
            // Old tweens are removed before new ones are added so only one tween of each kind
            // drives the container.
            if (p0Send.GetComponent<TweenPosition>() != null)
            {
                Destroy(p0Send.GetComponent<TweenPosition>());
            }
            if (p0Send.GetComponent<TweenScale>() != null)
            {
                Destroy(p0Send.GetComponent<TweenScale>());
            }
            TweenPosition tween = p0Send.AddComponent<TweenPosition>();
            tween.from = vFrom;
            tween.to = vTo;
            tween.duration = dut;
            TweenScale ts = p0Send.AddComponent<TweenScale>();
            ts.from = new Vector3(0f, 0f, 0f);
            ts.to = new Vector3(0.67f, 0.67f, 0.67f);
            ts.duration = dut;
        }
        count++;
    }
    /// <summary>
    /// Scales a card container by device type: 0.47 on iPad, 0.67 on iPhone5_android and 0.57 on
    /// iPhone4; other types leave the scale unchanged.
    /// </summary>
    private void setScaleForPokerParentWithScreenAscept(GameObject par)
    {
        GameSdkConfig.MobileType type = GameSdkConfig.GetMobileType();
        if (type == GameSdkConfig.MobileType.iPad)
        {
            par.transform.localScale = new Vector3(0.47f, 0.47f, 0.47f);
        }
        else if (type == GameSdkConfig.MobileType.iPhone5_android)
        {
            par.transform.localScale = new Vector3(0.67f, 0.67f, 0.67f);
        }
        else if (type == GameSdkConfig.MobileType.iPhone4)
        {
            par.transform.localScale = new Vector3(0.57f, 0.57f, 0.57f);
        }

    }
    /// <summary>
    /// Builds an opponent's played cards under par and flies the row in. Seat 1 starts at
    /// (-114,-121) and moves by (-250,-50) to (-364,-171); seat 2 starts at (125,-121) and moves by
    /// (250,-50) to (375,-171). Both grow from zero to 0.67 over dut.
    /// </summary>
    public void sendPokerForPlayer(string[] id, int player, GameObject par, float dut)
    {
        Vector2 pos1 = new Vector2(-364f, -171f);
        Vector2 pos2 = new Vector2(375f, -171f);
        float aspect = (float)Screen.width / (float)Screen.height;
        if(aspect>1.7f && aspect<1.8f)
        { 
            pos1.x = -364;
            pos1.y = -171;
            pos2.x = 375;
            pos2.y = -171;
        }
        else if (aspect > 1.5f && aspect < 1.67f)
        {
            pos1.x = -364f;
            pos1.y = -171f;
            pos2.x = 375f;
            pos2.y = -171f;
        }
        Vector2 offset = new Vector2(250, 50);
        Transform pokerContainer = par.transform;          //解决连续牌的问题
        // Destroy is deferred to the end of the frame, so childCount stays fixed while the old
        // cards are looped over by index.
        if (pokerContainer.childCount > 0)
        {
            for (int i = 0; i < pokerContainer.childCount; i++)
            {
                Destroy(pokerContainer.GetChild(i).gameObject);
            }
        }
        float newCurX = offset.x;
        float newCurY = offset.y;
        if (player == 1)
        {
            par.transform.localPosition = new Vector3(pos1.x + offset.x, pos1.y + offset.y, 0f);
            p1Cards.Clear();
            newCurX = -offset.x;
            newCurY = -offset.y;
        }
        else if (player == 2)
        {
            par.transform.localPosition = new Vector3(pos2.x - offset.x, pos2.y + offset.y, 0f);
            p2Cards.Clear();
            newCurX = offset.x;
            newCurY = -offset.y;
        }

        for (int i = 0; i < id.Length; i++)
        {
            CardButton cardBtn=createpoker(Convert.ToInt32(id[i]), false, 0, false);
            GameObject p = cardBtn.CardProb;
            p.SetActive(true);
            p.transform.localPosition = new Vector3(0f, 0f, 0f);
            cardBtn.IsClick = false;
            if (i == id.Length - 1 && pManage.dizhuPosition == player)
            {
                cardBtn.IsShowICons=true;
            }
            else
            {
                cardBtn.IsShowICons = false;
            }
            p.GetComponent<UISprite>().depth = 50 + i;
            p.transform.parent = par.transform;
            // Any seat other than 1 is recorded in p2Cards.
            if (player == 1)
            {
                p1Cards.Add(p);
            }
            else
            {
                p2Cards.Add(p);
            }
        }
        if (par.GetComponent<TweenPosition>() != null)
        {
            Destroy(par.GetComponent<TweenPosition>());
        }
        if (par.GetComponent<TweenScale>() != null)
        {
            Destroy(par.GetComponent<TweenScale>());
        }
        TweenPosition tw = par.AddComponent<TweenPosition>();
        tw.from = par.transform.localPosition;
        tw.to.x = par.transform.localPosition.x + newCurX;
        tw.to.y = par.transform.localPosition.y + newCurY;
        tw.duration = dut;
        TweenScale ts = par.AddComponent<TweenScale>();
        ts.from = new Vector3(0f, 0f, 0f);
        ts.to = new Vector3(0.67f, 0.67f, 0.67f);
        ts.duration = dut;
        par.GetComponent<UIGrid>().repositionNow = true;
    }
    //构造最后一手牌的 0号玩家是自己的手牌
    public void showLastCards(string[] id, int player, GameObject par)
    {
        GameManage.getInstance().deleteCardForDesk(player, false);
        if (player == 0)
        {
            if (CardList.Count > 0)
            {
                for (int i = 0; i < CardList.Count; i++)
                {
                    Destroy(CardList[i].CardProb.transform.gameObject);
                }
                CardList.Clear();
            }
        }
        else if (player == 1)
        {
            par.transform.localPosition = new Vector3(-380f, -165, 0f);
        }
        else if (player == 2)
        {
            par.transform.localPosition = new Vector3(380f, -165f, 0f);
        }
        createlastCardByPlayerAndId(id, player, par);
    }

    /// <summary>
    /// Ids outside 1 to 54 are skipped, so the back id 55 and zero never produce a card. Kept cards
    /// are scaled to 0.6 under par and recorded in the list of their seat, seat 0 using
    /// nowSendCard.
    /// </summary>
    private void createlastCardByPlayerAndId(string[] id, int player, GameObject par)
    {
        if (id.Length > 0)
        {
            for (int i = 0; i < id.Length; i++)
            {
                int id_ = Convert.ToInt32(id[i]);
                if (id_ > 0 && id_ < 55)
                {
                    CardButton cardBtn=createpoker(id_, false, 0, false);
                    GameObject p = cardBtn.CardProb;
                    p.SetActive(true);
                    cardBtn.IsClick = false;
                    if (i == id.Length - 1 && pManage.dizhuPosition == player)
                    {
                        cardBtn.IsShowICons=true;
                    }
                    else
                    {
                        cardBtn.IsShowICons = false;
                    }
                    p.GetComponent<UISprite>().depth = 20 + i;
                    par.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
                    p.transform.parent = par.transform;
                    if (player == 0)
                    {
                        nowSendCard.Add(p);
                    }
                    else if (player == 1)
                    {
                        p1Cards.Add(p);
                    }
                    else
                    {
                        p2Cards.Add(p);
                    }
                }
            }
            par.GetComponent<UIGrid>().repositionNow = true;
        }
    }


    /// <summary>
    /// Coroutine: shrinks the bomb cards of bombPosi, waits 0.5s, then moves them toward hong4posi.
    /// </summary>
    public IEnumerator playGetBombCardFromDesk(int hong4posi, int bombPosi)
    {
        TweenScaleForBombCard(bombPosi);
        yield return new WaitForSeconds(0.5f);
        TweenPositionForHong4(hong4posi, bombPosi);

    }
    /// <summary>
    /// Adds a tween shrinking the bomb cards to 0.9 over 0.2s; TweenPositionForHong4 removes it
    /// before moving them.
    /// </summary>
    public void TweenScaleForBombCard(int bombPosi)//缩小
    {
        TweenScale tw = bombCardtran[bombPosi].AddComponent<TweenScale>();
        tw.from = bombCardtran[bombPosi].transform.localScale;
        tw.to = new Vector3(0.9f, 0.9f, 1f);
        tw.duration = 0.2f;
    }
    /// <summary>
    /// Fades every child of the bomb cards from 1 to 0 over 0.3s while moving the group to the
    /// seat-pair target over 0.2s. The showcard_index of the bomb seat is recorded first so
    /// OverPlayGetBombCard can compare it when the move ends.
    /// </summary>
    public void TweenPositionForHong4(int hong4posi, int bombPosi)//移动
    {
        if (bombCardtran[bombPosi].GetComponent<TweenScale>() != null)
        {
            Destroy(bombCardtran[bombPosi].GetComponent<TweenScale>());
        }
        for (int j = 0; j < bombCardtran[bombPosi].transform.childCount; j++)
        {
            TweenAlpha t = bombCardtran[bombPosi].transform.GetChild(j).gameObject.AddComponent<TweenAlpha>();
            t.from = 1f;
            t.to = 0f;
            t.duration = 0.3f;
        }
        pre_showcard_index = GameManage.showcard_index[bombPosi];
        TweenPosition tp = bombCardtran[bombPosi].AddComponent<TweenPosition>();
        tp.from = bombCardtran[bombPosi].transform.localPosition;
        tp.to = bombCardTargetPosition(hong4posi, bombPosi);
        tp.duration = 0.2f;
        EventDelegate ed = new EventDelegate();
        ed.target = this;
        ed.methodName = "OverPlayGetBombCard";
        tp.onFinished.Add(ed);
    }
    /// <summary>
    /// Deletes the desk cards of dui4getbomp_site only when that site is set and its showcard_index
    /// still equals the value recorded at the start of the move; the site is then reset to -1
    /// either way.
    /// </summary>
    void OverPlayGetBombCard()
    {
        int site = GameManage.dui4getbomp_site;
        if (site >= 0 && GameManage.showcard_index[site] == pre_showcard_index)
        {
            GameManage.getInstance().deleteCardForDesk(site, false);
        }
        GameManage.dui4getbomp_site = -1;
        site = -1;
    }
    /// <summary>
    /// Fixed target for each ordered seat pair, e.g. hong4posi 0 with bombPosi 1 gives (-610,-510);
    /// equal seats or unknown pairs give the zero vector.
    /// </summary>
    Vector3 bombCardTargetPosition(int hong4posi, int bombPosi)
    {
        Vector3 v = new Vector3(0f, 0f, 0f);
        if (hong4posi == 0 && bombPosi == 1)
        {
            v = new Vector3(-610f, -510f, 0f);
        }
        else if (hong4posi == 0 && bombPosi == 2)
        {
            v = new Vector3(570f, -510f, 0f);
        }
        else if (hong4posi == 1 && bombPosi == 0)
        {
            v = new Vector3(360f, 470f, 0f);
        }
        else if (hong4posi == 1 && bombPosi == 2)
        {
            v = new Vector3(975f, -170f, 0f);
        }
        else if (hong4posi == 2 && bombPosi == 0)
        {
            v = new Vector3(-367f, 480f, 0f);
        }
        else if (hong4posi == 2 && bombPosi == 1)
        {
            v = new Vector3(-950f, -140f, 0f);
        }
        return v;
    }
    public void ResetTran()
    {
    }
    /// <summary>
    /// Destroys every object in the given list and empties it; an empty list is simply cleared.
    /// </summary>
    public static void DeleteNowCardFromDesk(List<GameObject> now)
    {
        if (now.Count > 0)
        {
            for (int i = 0; i < now.Count; i++)
            {
                Destroy(now[i].transform.gameObject);
            }
        }
        now.Clear();
    }

    /// <summary>
    /// Clearing isShowPhoneInfo before pressPhoneInfo makes that call hide the phone-info objects
    /// and show the bottom cards. A null id then shows three backs using id 55, the same id
    /// createpoker gives back cards; otherwise each non-null id is parsed and drawn face up in its
    /// slot.
    /// </summary>
    public void upDateDipai(string[] id)
    {

        canshow_dipai = true;
        isShowPhoneInfo = false;
        pressPhoneInfo();
        if (id == null)
        {
            for (int i = 0; i < 3; i++)
            {
                UISprite sprite = gPokerDipai[i].GetComponent<UISprite>();
                CardButton.createPokerByIdAndSizeType(sprite, 55, 1,false);
                gPokerDipai[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < id.Length; i++)
            {
                if (id[i] != null)
                {
                    int nid = int.Parse(id[i]);
                    UISprite sprite = gPokerDipai[i].GetComponent<UISprite>();
                    CardButton.createPokerByIdAndSizeType(sprite, nid, 1,false);
                    gPokerDipai[i].SetActive(true);
                }
            }


        }
    }

    /// <summary>
    /// Wipes the table for a new round: played cards for all seats, hero state, landlord seat,
    /// hand, hosting button, bottom cards, counters, UI objects, each seat's clock and text
    /// banners. An exception at any step silently skips the rest.
    /// </summary>
    public static void ClearAllCardUI()
    {
        try
        {
            //清除出牌界面的牌
            DeleteNowCardFromDesk(PokerManager.nowSendCard);
            DeleteNowCardFromDesk(PokerManager.p1Cards);
            DeleteNowCardFromDesk(PokerManager.p2Cards);
            PokerManager.nowSendCard.Clear();
            PokerManager.p1Cards.Clear();
            PokerManager.p2Cards.Clear();
            GameNpc.getIntance().reSetHero();

            pManage.DizhuPosition = -1;
            pManage.clearHandCards();
            pManage.updateCancerTuoguanBtn(false);
			PokerManager pm=PokerManager.getIntence();
			pm.Show_Dipai(false);
            GameText.getIntance().updatePlayerCardCount(1, string.Empty);
            GameText.getIntance().updatePlayerCardCount(2, string.Empty);
            for (int j = 0; j < pManage.Ui.Length; j++)
            {
                pManage.Ui[j].SetActive(false);
            }
            for (int j = 0; j < 3; j++)
            {
                GameClock.getIntence().startDaojishi(-1, j, null);
            }

            // Setting the flag before pressPhoneInfo makes it show the phone-info objects and hide
            // the bottom cards, leaving the flag false.
            isShowPhoneInfo = true;
            pm.pressPhoneInfo();
            pm.CancerShowText();
            pm.CancerShowJiaofen();
		}
		catch(System.Exception)
		{
		}
    }

    /// <summary>
    /// Hides every assigned button that is active; unassigned entries test false and are passed
    /// over.
    /// </summary>
    public void clearButtons()
    {
        for (int j = 0; j < pManage.mypanelButtons.Length; j++)
        {
            if (pManage.mypanelButtons[j] && pManage.mypanelButtons[j].activeSelf)
            {
                pManage.mypanelButtons[j].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Finds the index of a card id in a string array by text comparison, or -1; "05" would not
    /// match 5.
    /// </summary>
    private int getCardPosi(string[] id, int cardid)
    {
        string idText = cardid.ToString();
        for (int i = 0; i < id.Length; ++i)
        {
            if (id[i].Equals(idText))
            {
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// Destroy is deferred to the end of the frame, so looping by index over childCount removes
    /// every child of "GamePokers".
    /// </summary>
    private void clearHandCards()
    {
        Transform container = GameObject.Find("GamePokers").transform;//清除手牌
        for (int i = 0; i < container.childCount; i++)
        {
            Destroy(container.GetChild(i).gameObject);
        }
        CardList.Clear();
    }
    //整理开始时的牌
    public void UpdateHandCardsNoRemove(string[] id)
    {
        if (id.Length == 1 && id[0].Equals("0"))
        {
            clearHandCards();
            return;
        }
        for (int i = 0; i < CardList.Count; ++i)
        {
            int card_id = CardList[i].NId;
            if (getCardPosi(id, card_id) < 0)
            {
                Destroy(CardList[i].CardProb);
                // Stepping i back after RemoveAt keeps the next card from being skipped when the
                // list shifts left.
                CardList.RemoveAt(i);
                --i;
            }
        }
        // nPosi counts the positive ids seen so far, so a missing card is inserted at its index
        // among them. For hand [3,7] and ids "3","5","7": 3 is kept, 5 goes in at index 1, 7 is
        // kept, giving [3,5,7].
        int nPosi = 0;// 已排好的牌数，新牌插在这里
        for (int i = 0; i < id.Length; ++i)
        {
            int id_ = int.Parse(id[i]);
            if (id_ < 1) continue;//id为0时不发牌
            nPosi++;
            int alreadyInHand = 0;
            for (int j = 0; j < CardList.Count; j++)
            {
                if (CardList[j].NId == id_)
                {
                    alreadyInHand = 1;
                    break;
                }
            }
            if (alreadyInHand == 0)
            {
                CardList.Insert(nPosi - 1, createpoker(id_, false, 0, false));
            }
        }
        updateCellwidthByPokercount(CardList.Count);
        for (int i = 0; i < CardList.Count; ++i)
        {
            GameObject p = CardList[i].CardProb;
            if (i == CardList.Count - 1 && dizhuPosition == 0)
            {
                CardList[i].IsShowICons = true;
            }
            else
            {
                CardList[i].IsShowICons = false;
            }
            p.transform.parent = GameObject.Find("GamePokers").transform;
            p.transform.localScale = new Vector3(1f, 1f, 1f);
            p.GetComponent<UISprite>().depth = i + 1;
            TweenPosition to = p.AddComponent<TweenPosition>();
            // Count/2 is integer division; cards up to the middle slide in from 10 units left of
            // their slot and later cards from 10 units right. With offset 48 and 20 cards, card 0
            // tweens from -466 to -456.
            if (i <= CardList.Count / 2)//取存储牌列表的中间位置为基准
            {
                to.from = new Vector3(offsetOfPoker * i - offsetOfPoker * CardList.Count / 2 + offsetOfPoker / 2 - 10, 0, 0);
            }
            else if (i > CardList.Count / 2)
            {
                to.from = new Vector3(offsetOfPoker * i - offsetOfPoker * CardList.Count / 2 + offsetOfPoker / 2 + 10, 0, 0);
            }
            to.to = new Vector3(offsetOfPoker * i - offsetOfPoker * CardList.Count/2 + offsetOfPoker / 2, 0, 0);
            to.duration = 0.3f;
            to.delay = 0.001f;
        }


    }
    /// <summary>
    /// True when the arrays have equal length and every id of tar occurs somewhere in souce, e.g.
    /// {"3","5"} against {"5","3"}. Two empty arrays return false because rt is never set, and any
    /// non-numeric entry makes int.Parse throw.
    /// </summary>
    public bool getIsArrayDataSame(string[] tar, string[] souce)
    {
        bool rt = false;
        if (tar.Length != souce.Length)
        {
            rt = false;
            return false;
        }
        List<int> tarIds = new List<int>();
        List<int> souceIds = new List<int>();
        int count = tar.Length;
        int souceLength = souce.Length;
        for (int i = 0; i < tar.Length; i++)
        {
            tarIds.Add(int.Parse(tar[i]));
        }
        for (int i = 0; i < souce.Length; i++)
        {
            souceIds.Add(int.Parse(souce[i]));
        }
        // Same when every id of tar is found in souce (the lengths are equal).
        for (int i = 0; i < tarIds.Count; i++)
        {
            rt = false;
            for (int j = 0; j < souceIds.Count; j++)
            {
                if (tarIds[i] == souceIds[j])
                {
                    rt = true;
                }
            }
            if (!rt)
            {
                return false;
            }
        }
        return rt;
    }

    /// <summary>
    /// Deal-order ids read by finshSendPoker; must be set before the deal starts.
    /// </summary>
    public string[] Id
    {
        get { return this.id; }
        set { this.id = value; }
    }

    /// <summary>
    /// Ids that replace the dealt faces in UpdateCardForPzero when dealing finishes.
    /// </summary>
    public string[] IdSort
    {
        get { return this.idSort; }
        set { this.idSort = value; }
    }

    /// <summary>
    /// Re-faces the first id.Length hand cards in the given order, flipping each from -180 degrees
    /// over 0.3s, drawing it at the large size and placing it with the same centring formula as the
    /// deal.
    /// </summary>
    private void UpdateCardForPzero(string[] id)
    {
        updateCellwidthByPokercount(id.Length);
        for (int i = 0; i < id.Length; ++i)
        {
            GameObject p = CardList[i].CardProb;
            p.transform.localScale = new Vector3(1f, 1f, 1f);
            TweenRotation tr = p.AddComponent<TweenRotation>();
            tr.from = new Vector3(0f, -180f, 0f);
            tr.to = new Vector3(0f, 0f, 0f);
            tr.duration = 0.3f;
            CardList[i].NId = Convert.ToInt32(id[i]);
            CardList[i].SizeType = 0;//大图
            CardList[i].createPokerByIdAndSizeType(Convert.ToInt32(id[i]), 0,false);
            p.transform.localPosition = new Vector3(offsetOfPoker * i - offsetOfPoker * id.Length / 2 + offsetOfPoker / 2, 0);
        }
        SoundHelper.PlaySound(SoundHelper.E_Zhunbei, SoundType.effectSound, false);
    }

    /// <summary>
    /// 根据逻辑牌显示手牌
    /// </summary>
    /// <param name="now"></param>
    public void showNowhandsCard(List<int> now)
    {
        for (int i = 0; i < now.Count; i++)
        {
            for (int j = 0; j < CardList.Count; j++)
            {
                if (CardList[j].NId == now[i])
                {
                    Destroy(CardList[j].CardProb);
                    CardList.RemoveAt(j);
                    break;
                }
            }
        }
        updateCellwidthByPokercount(CardList.Count);
        for (int i = 0; i < CardList.Count; i++)
        {
            if (CardList.Count > 1)
            {
                CardList[i].CardProb.transform.localPosition = new Vector3(offsetOfPoker * i - offsetOfPoker * CardList.Count / 2 + offsetOfPoker / 2 - 3.5f, 0, 0);
            }
            else
            {
                CardList[i].CardProb.transform.localPosition = new Vector3(0, 0, 0);
            }
        }
    }

    /// <summary>
    /// Records the hosting state and sets the top toggle. The panel slides from -250 up to 120 only
    /// when it sits exactly at -250, and back down only when it sits exactly at 120, so a slide
    /// already under way is not restarted.
    /// </summary>
    public void updateCancerTuoguanBtn(bool show)
    {
        toguanState = show;
        if (show)
        {
            topTuoGuan.GetComponent<UIToggle>().value = true;
            gModleDia[0].SetActive(true);
            if (gModleDia[0].transform.localPosition.y == -250)
            {
                TweenPosition tp = gModleDia[0].AddComponent<TweenPosition>();
                tp.style = UITweener.Style.Once;
                tp.from = new Vector3(0f, -250, 0f);
                tp.to = new Vector3(0f, 120f, 0f);
                tp.duration = 0.2f;
                gModleDia[1].SetActive(true);
            }
        }
        else
        {
            topTuoGuan.GetComponent<UIToggle>().value = false;
            gModleDia[0].SetActive(true);
            if (gModleDia[0].transform.localPosition.y == 120)
            {
                TweenPosition tp = gModleDia[0].AddComponent<TweenPosition>();
                tp.style = UITweener.Style.Once;
                tp.from = new Vector3(0f, 120f, 0f);
                tp.to = new Vector3(0f, -250f, 0f);
                tp.duration = 0.2f;
            }
        }
    }

    void IsMoveOver()
    {
    }

    void PlayeTest()
    {
    }

    /// <summary>
    /// Read when building card rows to decide which row's last card shows the landlord icon; -1
    /// marks no landlord.
    /// </summary>
    public int DizhuPosition
    {
        get { return this.dizhuPosition; }
        set { this.dizhuPosition = value; }
    }

    public int NWhoChuaiPosition
    {
        get { return this.nWhoChuaiPosition; }
        set { this.nWhoChuaiPosition = value; }
    }

    /// <summary>
    /// Flies the foot sprite between the seat pair over 0.2s after a 0.25s delay, growing from 0.5
    /// to 1 and fading in; start, end and rotation are fixed per ordered pair. The end point is
    /// kept in vDistance and overChuai runs when the move finishes.
    /// </summary>
    public void ChuaiDizhuAnmition(int nSouse, int target)
    {
        footSprite.SetActive(true);
        footSprite.transform.Rotate(0f, 0f, 0f);
        TweenPosition to = footSprite.AddComponent<TweenPosition>();
        to.duration = 0.2f;
        to.delay = 0.25f;
        TweenScale ts = footSprite.AddComponent<TweenScale>();
        ts.from = new Vector3(0.5f, 0.5f, 0.5f);
        ts.to = new Vector3(1f, 1f, 1f);
        ts.duration = 0.2f;
        TweenAlpha ta = footSprite.AddComponent<TweenAlpha>();
        ta.from = 0f;
        ta.to = 1f;
        ta.duration = 0.05f;
        TweenRotation tr = footSprite.AddComponent<TweenRotation>();
        tr.from = new Vector3(0f, 0f, 0f);
        tr.duration = 0.05f;

        // An unmatched pair leaves the tween's positions unset, so the foot moves between default
        // values.
        if (nSouse == 0 && target == 1)
        {
            footSprite.transform.localPosition = new Vector3(-318f, 42f, 0f);
            to.from = footSprite.transform.localPosition;
            to.to = new Vector3(350f, 160f, 0f);
            tr.to = new Vector3(0f, -180f, -80f);

        }
        else if (nSouse == 0 && target == 2)
        {
            footSprite.transform.localPosition = new Vector3(0f, -3f, 0f);
            to.from = footSprite.transform.localPosition;
            to.to = new Vector3(-345f, 152f, 0f);
            tr.to = new Vector3(0f, 0f, -80f);
        }
        else if (nSouse == 1 && target == 0)
        {
            footSprite.transform.localPosition = new Vector3(322f, 165f, 0f);
            to.from = footSprite.transform.localPosition;
            to.to = new Vector3(0f, -19f, 0f);
            tr.to = new Vector3(0f, 0f, 0f);
        }
        else if (nSouse == 1 && target == 2)
        {
            footSprite.transform.localPosition = new Vector3(297f, 197f, 0f);
            to.from = footSprite.transform.localPosition;
            to.to = new Vector3(-320, 207f, 0f);
            tr.to = new Vector3(0f, 0f, -38f);
        }
        else if (nSouse == 2 && target == 0)
        {
            footSprite.transform.localPosition = new Vector3(-315f, 160f, 0f);
            to.from = footSprite.transform.localPosition;
            to.to = new Vector3(0f, -19f, 0);
            tr.to = new Vector3(0f, -180f, 0f);
        }
        else if (nSouse == 2 && target == 1)
        {
            footSprite.transform.localPosition = new Vector3(-309f, 197f, 0f);
            to.from = footSprite.transform.localPosition;
            to.to = new Vector3(300, 190f, 0f);
            tr.to = new Vector3(0f, -180f, -50f);
        }
        vDistance = to.to;
        EventDelegate ed = new EventDelegate();
        ed.methodName = "overChuai";
        ed.target = this;
        to.onFinished.Add(ed);
    }

    /// <summary>
    /// Plays the kick sound, bursts the particle system at the foot's end point, hides the foot and
    /// stops the particles 0.9s later.
    /// </summary>
    void overChuai()
    {
        SoundHelper.PlaySound(SoundHelper.E_chuaiDizhu, SoundType.uiSound, false);
        gPar.transform.localPosition = new Vector3(vDistance.x, vDistance.y, 0f);
        gPar.SetActive(true);
        gPar.GetComponent<ParticleSystem>().Play();
        if (gPar.GetComponent<ParticleSystem>().IsAlive() == false)
        {
            gPar.GetComponent<ParticleSystem>().Stop();
        }
        footSprite.SetActive(false);
        Invoke("HideFootAndParticle", 0.9f);
    }

    void HideFootAndParticle()
    {
        gPar.GetComponent<ParticleSystem>().Stop();
        gPar.SetActive(false);
    }

    /// <summary>
    /// Adds a fresh non-looping sprite animation at 30 frames per second to the "bomb" object and
    /// polls BombOver every 0.1s until it finishes; false just hides the bomb.
    /// </summary>
    public void playBombAnmition(bool play)
    {
        if (play)
        {
            mBomb.SetActive(true);
            GameObject bomb = GameObject.Find("bomb");
            bomb.AddComponent<UISpriteAnimation>();
            UISpriteAnimation ua = bomb.GetComponent<UISpriteAnimation>();
            ua.loop = false;
            ua.namePrefix = "ddz-";
            ua.framesPerSecond = 30;
            InvokeRepeating("BombOver", 0f, 0.1f);
        }
        else
        {
            mBomb.SetActive(false);
        }

    }

    /// <summary>
    /// Once playback stops, the animation component is removed so the next playBombAnmition can add
    /// a new one, the sprite is reset to the atlas's first entry and polling ends.
    /// </summary>
    void BombOver()
    {
        if (!mBomb.GetComponent<UISpriteAnimation>().isPlaying)
        {
            GameObject bomb=GameObject.Find("bomb");
            Destroy(bomb.GetComponent<UISpriteAnimation>());
            UISprite us = bomb.GetComponent<UISprite>();
            us.spriteName = us.atlas.spriteList[0].name;
            mBomb.SetActive(false);
            CancelInvoke("BombOver");
        }
    }
    public void ShowHeiTao4Anmi(int Posi, bool show, bool isPlayanmi)
    {
        if (isPlayanmi)
        {

            if (show)
            {
                hei4Posi = Posi;
                hei4[Posi].SetActive(true);
                string tishi = "我先出";
                xianchuTxtPosi = Posi;
                UIManage.getInstance().ShowFunnyTalkTxt(Posi, tishi, 0);
                Invoke("HideTishiXianchu", 3f);
                switch (Posi)
                {
                    case 0: hei4ForPosi(Posi, new Vector3(164f, 375f, 0f));
                        break;
                    case 1: hei4ForPosi(Posi, new Vector3(-214f, -58f, 0f));
                        break;
                    case 2: hei4ForPosi(Posi, new Vector3(201f, -58f, 0f));
                        break;
                }
            }
            else
            {
                for (int i = 0; i < hei4.Length; i++)
                {
                    hei4[i].SetActive(false);
                }
            }
        }
        else
        {
            if (show)
            {
                hei4Posi = Posi;
                xianchuTxtPosi = Posi;
                HideTishiXianchu();
                hei4[Posi].SetActive(true);
                switch (Posi)
                {
                    case 0: hei4[Posi].transform.localPosition = new Vector3(164f, 375f, 0f); break;
                    case 1: hei4[Posi].transform.localPosition = new Vector3(-214f, -58f, 0f); break;
                    case 2: hei4[Posi].transform.localPosition = new Vector3(201f, -58f, 0f); break;
                }
            }
            else
            {
                for (int i = 0; i < hei4.Length; i++)
                {
                    hei4[i].SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Closes the bubble of the recorded seat; any exception from the chat manager is swallowed.
    /// </summary>
    private void HideTishiXianchu()
    {
        if (xianchuTxtPosi != -1)
        {
            try
            {
                UIManage.getInstance().HideFunnyTalkTxt(xianchuTxtPosi);
            }
            catch
            { 
            }
        }
    }

    /// <summary>
    /// Starts the icon animation for a seat; step 1 sets its own start position, so tarposion does
    /// not affect the result.
    /// </summary>
    void hei4ForPosi(int posi, Vector3 tarposion)
    {
        hei4[posi].SetActive(true);
        hei4ScaleStep1(posi);
    }

    /// <summary>
    /// Step 1: places the icon near the seat at z -1600 and grows it from 0.8 to 1.5 over 0.2s,
    /// calling step 2 when done.
    /// </summary>
    void hei4ScaleStep1(int posi)
    {

        hei4[posi].SetActive(true);
        TweenScale ts = hei4[posi].AddComponent<TweenScale>();
        switch (posi)
        {
            case 0:
                hei4[posi].transform.localPosition = new Vector3(78f, 305f, -1600f);
                ts.from = new Vector3(0.8f, 0.8f, 0f);
                ts.to = new Vector3(1.5f, 1.5f, 1f);
                break;
            case 1:
                hei4[posi].transform.localPosition = new Vector3(-86f, -70f, -1600f);
                ts.from = new Vector3(0.8f, 0.8f, 0f);
                ts.to = new Vector3(1.5f, 1.5f, 1f);
                break;
            case 2:
                hei4[posi].transform.localPosition = new Vector3(78f, -70f, -1600f);
                ts.from = new Vector3(0.8f, 0.8f, 0f);
                ts.to = new Vector3(1.5f, 1.5f, 1f);
                break;
        }
        ts.duration = 0.2f;

        EventDelegate ed = new EventDelegate();
        ed.target = this;
        ed.methodName = "hei4ScaleStep2";
        ts.onFinished.Add(ed);
    }
    /// <summary>
    /// Step 2: after a 0.2s delay, moves the icon of hei4Posi to its rest position and shrinks it
    /// back to 0.8 over 0.15s, calling step 3 when the move ends. Calling ShowHeiTao4Anmi again
    /// mid-chain changes hei4Posi and so redirects these steps.
    /// </summary>
    void hei4ScaleStep2()
    {
        if (hei4[hei4Posi].GetComponent<TweenScale>() != null)
        {
            Destroy(hei4[hei4Posi].GetComponent<TweenScale>());
        }
        TweenPosition tp = hei4[hei4Posi].AddComponent<TweenPosition>();
        tp.from = hei4[hei4Posi].transform.localPosition;
        switch (hei4Posi)
        {
            case 0:
                tp.to = new Vector3(164f, 375f, 0f);
                break;
            case 1:
                tp.to = new Vector3(-214f, -58f, 0f);
                break;
            case 2:
                tp.to = new Vector3(201f, -58f, 0f);
                break;
        }
        tp.duration = 0.15f;
        tp.delay = 0.2f;


        TweenScale tw = hei4[hei4Posi].AddComponent<TweenScale>();
        tw.from = hei4[hei4Posi].transform.localScale;
        tw.to = new Vector3(0.8f, 0.8f, 0f);
        tw.duration = 0.15f;


        tw.delay = 0.2f;
        EventDelegate ed = new EventDelegate();
        ed.target = this;
        ed.methodName = "hei4ScaleStep3";
        tp.onFinished.Add(ed);
    }
    /// <summary>
    /// Step 3: removes the tweens so they cannot replay, snaps the icon to its exact rest position
    /// and scale, and clears hei4Posi.
    /// </summary>
    void hei4ScaleStep3()
    {
        if (hei4[hei4Posi].GetComponent<TweenScale>() != null)
        {
            Destroy(hei4[hei4Posi].GetComponent<TweenScale>());
        }
        if (hei4[hei4Posi].GetComponent<TweenPosition>() != null)
        {
            Destroy(hei4[hei4Posi].GetComponent<TweenPosition>());
        }
        switch (hei4Posi)
        {
            case 0:
                hei4[hei4Posi].transform.localPosition = new Vector3(164f, 375f, 0f);
                break;
            case 1:
                hei4[hei4Posi].transform.localPosition = new Vector3(-214f, -58f, 0f);
                break;
            case 2:
                hei4[hei4Posi].transform.localPosition = new Vector3(201f, -58f, 0f);
                break;
        }
        hei4[hei4Posi].transform.localScale = new Vector3(0.8f, 0.8f, 0f);
        hei4Posi = -1;
    }
    /// <summary>
    /// Parses "text,reward[,alt]": a zero reward switches to type 1 and takes the third field, so
    /// "abc,0,3" gives type 1 and reward 3 while "abc,20" gives type 0 and reward 20. Fewer than
    /// two fields makes the parse throw.
    /// </summary>
    public void showZhuaPaiRenWu(string msg)
    {

        string[] parts = msg.Split(',');
        ZhuaPaiRenwu = parts[0];

        int reward = int.Parse(parts[1]);
        if (reward == 0)
        {
            renwuJianliType = 1;
            reward=int.Parse(parts[2]);
        }
        else
        {
            renwuJianliType = 0;
        }
        zhuapaiJIangli = reward;
        // Before the game starts, the large panel shows for 2.2s, then flies to (730,-294) while
        // shrinking to zero over 0.3s, and RenWuTweenOver swaps in the small panel; otherwise the
        // small panel appears directly.
        if (GameManage.gamestart_state == 0)
        {
            mRenwuObj[0].SetActive(true);
            mRenwuObj[0].transform.localPosition = new Vector3(8f, -50f, 0f);
            Transform trans = mRenwuObj[0].transform;

            trans.FindChild("renwuBg").gameObject.SetActive(true);
            UILabel label = trans.FindChild("renwuText").gameObject.GetComponent<UILabel>();
            label.text = ZhuaPaiRenwu;
            if (renwuJianliType == 0)
            {
                trans.FindChild("rewujianglipangxie").gameObject.SetActive(true);
                trans.FindChild("rewujianglibisaijuan").gameObject.SetActive(false);
            }
            else
            {
                trans.FindChild("rewujianglipangxie").gameObject.SetActive(false);
                trans.FindChild("rewujianglibisaijuan").gameObject.SetActive(true);
            }

            trans.FindChild("num").gameObject.SetActive(true);
            trans.FindChild("num").gameObject.GetComponent<UILabel>().text = zhuapaiJIangli.ToString();

            TweenPosition tp = mRenwuObj[0].AddComponent<TweenPosition>();
            tp.from = mRenwuObj[0].transform.localPosition;
            tp.to = new Vector3(730, -294, 0f);
            tp.delay = 2.2f;
            tp.duration = 0.3f;
            TweenScale ts = mRenwuObj[0].AddComponent<TweenScale>();
            ts.from = new Vector3(1f, 1f, 1f);
            ts.to = new Vector3(0f, 0f, 0f);
            ts.delay = 2.2f;
            ts.duration = 0.3f;
            EventDelegate ed = new EventDelegate();
            ed.target = this;
            ed.methodName = "RenWuTweenOver";
            tp.onFinished.Add(ed);
        }
        else
        {
            ZhuaPaiRenWu(false);
        }
        
    }
    /// <summary>
    /// Same exit as the delayed one in showZhuaPaiRenWu, but immediate and over 0.2s, also ending
    /// in RenWuTweenOver.
    /// </summary>
    void HideRenwuObgject()
    {
        TweenPosition tp = mRenwuObj[0].AddComponent<TweenPosition>();
        tp.from = mRenwuObj[0].transform.localPosition;
        tp.to = new Vector3(730, -294, 0f);
        tp.duration = 0.2f;
        TweenScale ts = mRenwuObj[0].AddComponent<TweenScale>();
        ts.from = new Vector3(1f, 1f, 1f);
        ts.to = new Vector3(0f, 0f, 0f);
        ts.duration = 0.2f;
        EventDelegate ed = new EventDelegate();
        ed.target = this;
        ed.methodName = "RenWuTweenOver";
        tp.onFinished.Add(ed);
    }
    /// <summary>
    /// Restores the large panel's position and scale so it can animate again next time, then shows
    /// the small task panel.
    /// </summary>
    void RenWuTweenOver()
    {
        mRenwuObj[0].SetActive(false);
        mRenwuObj[0].transform.localPosition = new Vector3(8f, -50f, 0f);
        mRenwuObj[0].transform.localScale = new Vector3(1f, 1f, 1f);
        ZhuaPaiRenWu(false);
    }


    /// <summary>
    /// Flips between two views: one call shows the phone-info objects and hides the bottom cards,
    /// the next, allowed only once canshow_dipai is set, does the reverse; each switch flips
    /// isShowPhoneInfo.
    /// </summary>
    public void pressPhoneInfo()
    {
        if (isShowPhoneInfo)
        {
            for (int i = 0; i < Phoneinfos.Length; i++)
            {
                Phoneinfos[i].SetActive(true);
            }
            Show_Dipai(false);
            isShowPhoneInfo = false;
        }
        else if (canshow_dipai)
        {
            for (int i = 0; i < Phoneinfos.Length; i++)
            {
                Phoneinfos[i].SetActive(false);
            }
            Show_Dipai(true);
            isShowPhoneInfo = true;
        }
    }
    /// <summary>
    /// Fills the small task panel with the task text, or the completed text when isComplete, plus
    /// the reward count and the icon for renwuJianliType; the panel hides after 20s.
    /// </summary>
    public void ZhuaPaiRenWu(bool isComplete)
    {
        if (!isComplete)
        {
            mRenwuObj[1].SetActive(true);
            Transform trans = mRenwuObj[1].transform;
            UISprite bg = trans.FindChild("Bg_renwu").gameObject.GetComponent<UISprite>();
            bg.gameObject.SetActive(true);

            UILabel label = trans.FindChild("renwu").gameObject.GetComponent<UILabel>();
            label.gameObject.SetActive(true);
            label.text = ZhuaPaiRenwu;

            UILabel nums = trans.FindChild("num").gameObject.GetComponent<UILabel>();
            nums.gameObject.SetActive(true);
            nums.text = "X " + zhuapaiJIangli;

            UISprite pangxie = trans.FindChild("pangxie").gameObject.GetComponent<UISprite>();
            pangxie.gameObject.SetActive(true);
            if (renwuJianliType == 0)
            {
                pangxie.spriteName = "ddz-518";
            }
            else
            {
                pangxie.spriteName = "ddz-523";
            }
        }
        else
        {
            mRenwuObj[1].SetActive(true);
            Transform trans = mRenwuObj[1].transform;
            UISprite bg = trans.FindChild("Bg_renwu").gameObject.GetComponent<UISprite>();
            bg.gameObject.SetActive(true);

            UILabel label = trans.FindChild("renwu").gameObject.GetComponent<UILabel>();
            label.gameObject.SetActive(true);
            label.text = "任务完成";

            UILabel nums = trans.FindChild("num").gameObject.GetComponent<UILabel>();
            nums.gameObject.SetActive(true);
            nums.text = "X " + zhuapaiJIangli;

            UISprite pangxie = trans.FindChild("pangxie").gameObject.GetComponent<UISprite>();
            pangxie.gameObject.SetActive(true);
            if (renwuJianliType == 0)
            {
                pangxie.spriteName = "ddz-518";
            }
            else
            {
                pangxie.spriteName = "ddz-523";
            }
        }
        Invoke("HideZhuaPairenwu", 20f);
    }
    internal void HideZhuaPairenwu()
    {
        if (mRenwuObj[1])
        {
            mRenwuObj[1].SetActive(false);
        }
    }
    /// <summary>
    /// Labels are found by object name, "renwu" for the text and "num" for the count; a completed
    /// task replaces the text with the completed message.
    /// </summary>
    public void showCaiChiRenWu(string caichi, string c_count, bool show, bool isCompLte)
    {
        if (show)
        {
            mRenwuObj[2].SetActive(true);
            UILabel[] labels = mRenwuObj[2].GetComponentsInChildren<UILabel>();
            if (!isCompLte)
            {
                mRenwuObj[2].SetActive(true);
                for (int i = 0; i < labels.Length; i++)
                {
                    if (labels[i].name.Equals("renwu"))
                    {
                        labels[i].text = caichi;
                    }
                    if (labels[i].name.Equals("num"))
                    {
                        labels[i].text = "X  " + c_count;
                    }
                }
            }
            else
            {
                mRenwuObj[2].SetActive(true);
                for (int i = 0; i < labels.Length; i++)
                {
                    if (labels[i].name.Equals("renwu"))
                    {
                        labels[i].text = "任务完成";
                    }
                    if (labels[i].name.Equals("num"))
                    {
                        labels[i].text = "X  " + c_count;
                    }
                }
            }

        }
        else
        {
            mRenwuObj[2].SetActive(false);
        }
    }

    /// <summary>
    /// Shows one banner for a seat; all three seat cases behave the same, and seats other than 0 to
    /// 2 are ignored.
    /// </summary>
    public void ShowTextByType(int nPos, TextType tType)
    {
        switch (nPos)
        {
            case 0:
                {
                    switch (tType)
                    {
                        case TextType.BUJIAO:
                            mTextBujiao[nPos].SetActive(true);
                            break;
                        case TextType.CHUAI:
                            mTextChuai[nPos].SetActive(true);
                            break;
                        case TextType.MEISHI:
                            mTextMeishi[nPos].SetActive(true);
                            break;
                        default:
                            break;
                    }
                }
                break;
            case 1:
                {
                    switch (tType)
                    {
                        case TextType.BUJIAO:
                            mTextBujiao[nPos].SetActive(true);
                            break;
                        case TextType.CHUAI:
                            mTextChuai[nPos].SetActive(true);
                            break;
                        case TextType.MEISHI:
                            mTextMeishi[nPos].SetActive(true);
                            break;
                        default:
                            break;
                    }
                }
                break;
            case 2:
                {
                    switch (tType)
                    {
                        case TextType.BUJIAO:
                            mTextBujiao[nPos].SetActive(true);
                            break;
                        case TextType.CHUAI:
                            mTextChuai[nPos].SetActive(true);
                            break;
                        case TextType.MEISHI:
                            mTextMeishi[nPos].SetActive(true);
                            break;
                        default:
                            break;
                    }
                }
                break;
            default:
                break;
        }


    }

    public enum TextType
    {
        BUJIAO,
        CHUAI,
        MEISHI,
    }

    /// <summary>
    /// Seats 3 and above are ignored; scores other than "1" and "2" show the banner with whatever
    /// sprite it already had.
    /// </summary>
    public void showJiaofenText(int pos, string score)
    {
        if (pos < 3)
        {
            mTextJiaofen[pos].SetActive(true);
            if (score.Equals("1"))
            {
                mTextJiaofen[pos].GetComponent<UISprite>().spriteName = "ddz-627";

            }
            else if (score.Equals("2"))
            {
                mTextJiaofen[pos].GetComponent<UISprite>().spriteName = "ddz-626";
            }
        }
    }

    public void CancerShowJiaofen()
    {
        for (int i = 0; i < mTextJiaofen.Length; i++)
        {
            mTextJiaofen[i].SetActive(false);
        }
    }

    /// <summary>
    /// Hides all three banner kinds for seats 0 to 2, matching what ShowTextByType can show.
    /// </summary>
    public void CancerShowText()
    {
        for (int i = 0; i < 3; i++)
        {
            mTextBujiao[i].SetActive(false);
            mTextMeishi[i].SetActive(false);
            mTextChuai[i].SetActive(false);
        }
    }


    public Vector3 VDeauftPos
    {
        get { return vDeauftPos; }
        set { vDeauftPos = value; }
    }

    public bool[] IsSend
    {
        get { return isSend; }
        set { isSend = value; }
    }

    public Vector3 VPosOne
    {
        get { return vPosOne; }
        set { vPosOne = value; }
    }

    public Vector3 VPosTwo
    {
        get { return vPosTwo; }
        set { vPosTwo = value; }
    }

    public Vector3 VPosThird
    {
        get { return vPosThird; }
        set { vPosThird = value; }
    }

    public Vector3 VPosFour
    {
        get { return vPosFour; }
        set { vPosFour = value; }
    }

    public Vector3 VPosFive
    {
        get { return vPosFive; }
        set { vPosFive = value; }
    }

    /// <summary>
    /// Shows both labels and writes the base score into the first and the multiplier into the
    /// second.
    /// </summary>
    public void showAndUpdateDifen(string difen,string beishu)
    {
        for (int i = 0; i < 2; i++)
        {
            mTextDifenAndBeishu[i].SetActive(true);
        }
        mTextDifenAndBeishu[0].GetComponent<UILabel>().text = difen;
        mTextDifenAndBeishu[1].GetComponent<UILabel>().text = beishu;
    }
    /// <summary>
    /// Type "0" shows the win-progress panel as current/target wins with the reward, then after
    /// 1.5s flies it to (205,-690) while shrinking over 0.3s; type "1" only updates the text and
    /// finishes at once; type "2" hides the panel and reports completion through UIManage.
    /// </summary>
    public void playPhoneRenwuAnmi(string type)
    {
        _type=type;
        if (type.Equals("0"))
        {
            phoneRenwuAnmis.SetActive(true);
            phoneRenwuAnmis.transform.localPosition = new Vector3(8f, -50f, 0f);

            string str = "赢【" + _cur_wincount_phone + "/" + _renwu_wincount_phone + "】局";
            
            UILabel  label= phoneRenwuAnmis.transform.FindChild("renwuText").gameObject.GetComponent<UILabel>();
            label.text = str;

            Transform numTrans = phoneRenwuAnmis.transform.FindChild("num");
            Transform iconTrans = phoneRenwuAnmis.transform.FindChild("pangxieIcon");
            iconTrans.gameObject.GetComponent<UISprite>().spriteName = "pangxie_icon";
            numTrans.gameObject.GetComponent<UILabel>().text = _renwu_jiangli_phone.ToString();
            TweenPosition tp = phoneRenwuAnmis.AddComponent<TweenPosition>();
            tp.from = phoneRenwuAnmis.transform.localPosition;
            tp.to = new Vector3(205f, -690f, 0f);
            tp.delay = 1.5f;
            tp.duration = 0.3f;
            TweenScale ts = phoneRenwuAnmis.AddComponent<TweenScale>();
            ts.from = new Vector3(1f, 1f, 1f);
            ts.to = new Vector3(0f, 0f, 0f);
            ts.delay = 1.5f;
            ts.duration = 0.3f;
            EventDelegate ed = new EventDelegate();
            ed.methodName = "OverTpPhoneRenwuAnmi";
            ed.target = this;
            tp.onFinished.Add(ed);
        }
        else if (type.Equals("1"))
        {
            phoneRenwuAnmis.SetActive(false);
            string str = "赢【" + _cur_wincount_phone + "/" + _renwu_wincount_phone + "】局";

            UILabel label = phoneRenwuAnmis.transform.FindChild("renwuText").gameObject.GetComponent<UILabel>();
            label.text = str;
            OverTpPhoneRenwuAnmi();

        }
        else if (type.Equals("2"))
        {
            phoneRenwuAnmis.SetActive(false);
            phoneRenwuAnmis.transform.localPosition = new Vector3(8f, -50f, 0f);
            string str = "恭喜你获得" + _renwu_jiangli_phone + " 个螃蟹";
            UIManage.getInstance().showCompleteGreenHandRenwu(str, 0);
        }
    }
    /// <summary>
    /// Resets the panel's position and scale for its next run and shows the bottom line for the
    /// stored type.
    /// </summary>
    public void OverTpPhoneRenwuAnmi()
    {
        phoneRenwuAnmis.SetActive(false);
        phoneRenwuAnmis.transform.localPosition = new Vector3(8f, -50f, 0f);
        phoneRenwuAnmis.transform.localScale = new Vector3(1f, 1f, 1f);
        phoneRenwu(_type, true);
    }

    /// <summary>
    /// Types "0" and "1" show the wins still needed, target minus current, e.g. target 5 and
    /// current 3 show 2; type "2" shows completion, clears after 3s and raises the "+count" badge.
    /// </summary>
    public void phoneRenwu(string type,bool isShow)
    {
        if (isShow)
        {
            phonerRenwu.SetActive(true);
            if (type.Equals("0"))
            {
                int cha = _renwu_wincount_phone - _cur_wincount_phone;
                string str = "再赢【" + cha + "】局,得到奖励" + _renwu_jiangli_phone + "只螃蟹";
                phonerRenwu.GetComponent<UILabel>().text = str;
            }
            else if (type.Equals("1"))
            {
                int cha = _renwu_wincount_phone - _cur_wincount_phone;
                string str = "再赢【" + cha + "】局,得到奖励" + _renwu_jiangli_phone + "只螃蟹";
                phonerRenwu.GetComponent<UILabel>().text = str;
            }
            else if (type.Equals("2"))
            {
                string str = "完成了任务,获得：" + _renwu_jiangli_phone + " 只螃蟹";
                phonerRenwu.GetComponent<UILabel>().text = str;
                Invoke("clearPhoneRenwuBottom", 3f);
                tishiGetPangXie(_renwu_jiangli_phone);
            }
        }
        else
        {
            phonerRenwu.SetActive(false);
            phonerRenwu.GetComponent<UILabel>().text = string.Empty;
        }
    }
    private void clearPhoneRenwuBottom()
    {
        phonerRenwu.GetComponent<UILabel>().text = string.Empty;
        phonerRenwu.SetActive(false);
    }
    /// <summary>
    /// Resets the score labels to 0 and 1 and clears the table; setting the flag and calling
    /// pressPhoneInfo again leaves the phone-info objects shown, the bottom cards hidden and the
    /// flag false.
    /// </summary>
    public void initDeskData()
    {
        mTextDifenAndBeishu[0].GetComponent<UILabel>().text = "0";
        mTextDifenAndBeishu[1].GetComponent<UILabel>().text = "1";
        ClearAllCardUI();
        isShowPhoneInfo = true;
        PokerManager.getIntence().pressPhoneInfo();
    }

    /// <summary>
    /// Type 0 controls the icons at even indexes 0, 2 and 4 and type 1 those at odd indexes 1, 3
    /// and 5, one per seat; other types do nothing, and hiding clears all six.
    /// </summary>
    public void showOrHideChuaiAndFanchuaiIcon(bool isShow, int posi, int type)
    {
        if (isShow)
        {
            switch (type)
            {
                case 0: setChuai_Iconshow(posi); break;
                case 1: setfanChuai_Iconshow(posi); break;
            }
        }
        else
        {
            for (int i = 0; i < chuai_fanchuai_icon.Length; i++)
            {
                chuai_fanchuai_icon[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Shows the type 0 icon for one seat and hides it for the other two; an unknown seat hides all
    /// three.
    /// </summary>
    void setChuai_Iconshow(int posi)
    {
        switch (posi)
        {
            case 0: chuai_fanchuai_icon[0].SetActive(true);
                chuai_fanchuai_icon[2].SetActive(false);
                chuai_fanchuai_icon[4].SetActive(false); break;
            case 1: chuai_fanchuai_icon[0].SetActive(false);
                chuai_fanchuai_icon[2].SetActive(true);
                chuai_fanchuai_icon[4].SetActive(false); break;
            case 2: chuai_fanchuai_icon[0].SetActive(false);
                chuai_fanchuai_icon[2].SetActive(false);
                chuai_fanchuai_icon[4].SetActive(true); break;
            default: chuai_fanchuai_icon[0].SetActive(false);
                chuai_fanchuai_icon[2].SetActive(false);
                chuai_fanchuai_icon[4].SetActive(false); break;
        }
        
    }
    /// <summary>
    /// Same as setChuai_Iconshow for the type 1 icons at indexes 1, 3 and 5.
    /// </summary>
    void setfanChuai_Iconshow(int posi)
    {
        switch (posi)
        {
            case 0: chuai_fanchuai_icon[1].SetActive(true);
                chuai_fanchuai_icon[3].SetActive(false);
                chuai_fanchuai_icon[5].SetActive(false); break;
            case 1: chuai_fanchuai_icon[1].SetActive(false);
                chuai_fanchuai_icon[3].SetActive(true);
                chuai_fanchuai_icon[5].SetActive(false); break;
            case 2: chuai_fanchuai_icon[1].SetActive(false);
                chuai_fanchuai_icon[3].SetActive(false);
                chuai_fanchuai_icon[5].SetActive(true); break;
            default: chuai_fanchuai_icon[1].SetActive(false);
                chuai_fanchuai_icon[3].SetActive(false);
                chuai_fanchuai_icon[5].SetActive(false); break;
        }

    }
}
