/*
 * Drives the per-seat character display of a three-seat card table: seat animations, visible
 * hand-card objects, head sprites and their head-shake, the landlord icons and glow, and name and
 * money labels. Other code reaches the instance through getIntance and calls playAnmi,
 * setHeroHead, setdizhuShine and showName by seat index 0 to 2. Update polls PokerManager each
 * frame to switch the landlord icons. setHeroHead with true starts a coroutine chain (SetScaleBig,
 * change, setScaleSmall, setheadForLast) that grows the head, swaps its sprites and shrinks it
 * back over about half a second. The arrays are indexed by seat, so each needs an entry for every
 * seat used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameNpc: MonoBehaviour 
{
    /// <summary>
    /// Legacy Animation per seat; playAnmi and stopAllAnmi look up clips on it by the names in
    /// sAnmi.
    /// </summary>
    public Animation[] anmis;
    public GameObject[] head;
    public GameObject[] hero;
    public GameObject[] leftcard;

    public GameObject[] dizhuIcon;
    public float chupai;

    //农名头像闪烁
    public GameObject[] headFarmerShine;

    public GameObject[] dizhuShine;

    //姓名
    public GameObject[] pName;

    public Transform p0Info;

    /// <summary>
    /// Clip names indexed by the nType values of playAnmi, from 0 for idle through 6 for bianshen.
    /// stopAllAnmi stops only clips listed here.
    /// </summary>
    string[] sAnmi = { "idle", "chipai", "chupai", "daiji", "shengli", "shibai", "bianshen" };

    /// <summary>
    /// Set in Awake; getIntance falls back to a scene search only while this is still unset, for
    /// example when it is called before Awake has run.
    /// </summary>
    private static GameNpc gNpc = null; 

    public static GameNpc getIntance()
    {
        if (!gNpc)
        {
            gNpc = (GameNpc)GameObject.FindObjectOfType(typeof(GameNpc));
        }

        return gNpc;
    }

	private void Awake() 
	{
		gNpc = this;
	}

	void Start () 
    {
        // Puts all three heads on the non-landlord sprite; with false, no scaling coroutine
        // starts.
        setHeroHead(0,false);
        setHeroHead(1, false);
        setHeroHead(2, false);
         for (int j = 0; j < leftcard.Length; j++)
         {
             leftcard[j].SetActive(false);
         }

         setDizhuShineAllHide();
         setHeadFarmerShineHide();
	}

    /// <summary>
    /// 显示待机的UI
    /// </summary>
    /// <param name="nPlayer">玩家1，2，3号位置</param>
    /// <param name="show">true-显示 false-隐藏</param>
    public void showHero(int nPlayer, bool show)
    {

        // Seats outside 0 to 2 are ignored rather than indexing past the array.
        if (nPlayer >= 0 && nPlayer <= 2)
        {
            hero[nPlayer].SetActive(show);
        }
    }

    /// <summary>
    /// The head shake only runs for a seat whose hero object is active; stopping it snaps the head
    /// back to that seat's rest angle.
    /// </summary>
    public void ShowYaotou(int pos,bool show)
    {
        if (show)
        {
            if (hero[pos] != null && hero[pos].activeSelf == true)
            {
                head[pos].GetComponent<TweenRotation>().enabled = true;
            }
        }
        else
        {
            if (hero[pos] != null && hero[pos].activeSelf == true)
            {
                head[pos].GetComponent<TweenRotation>().enabled = false;
                if (pos == 0)
                {
                    head[pos].transform.localEulerAngles = new Vector3(0, 0, -168);
                }
                else if (pos == 1)
                {
                    head[pos].transform.localEulerAngles = new Vector3(0, 0, 180);
                }
                else if (pos == 2)
                {
                    head[pos].transform.localEulerAngles = new Vector3(0, 0, 177);
                }
            }
        }
        // Scheduled on both show and hide, so any shake lasts at most 0.4 s before StopYaoTou
        // halts all three heads.
        Invoke("StopYaoTou",0.4f);
    }

    /// <summary>
    /// Disables every seat's TweenRotation and restores the rest angles -168, 180 and 177 degrees
    /// for seats 0, 1 and 2, the same values ShowYaotou uses.
    /// </summary>
    private void StopYaoTou()
    {
        for (int i = 0; i < 3;i++ )
        {
            head[i].GetComponent<TweenRotation>().enabled = false;
            if (i == 0)
            {
                head[i].transform.localEulerAngles = new Vector3(0, 0, -168);
            }
            else if (i == 1)
            {
                head[i].transform.localEulerAngles = new Vector3(0, 0, 180);
            }
            else if (i == 2)
            {
                head[i].transform.localEulerAngles = new Vector3(0, 0, 177);
            }
        }
    }

    /// <summary>
    /// 播放某个玩家的动画
    /// </summary>
    /// <param name="nPlayer">第几号玩家 0 1 2</param>
    /// <param name="nType">玩家动画类型</param>
    public void playAnmi(int nPlayer,int nType)
    {
        // Values above 6 fall back to idle; for example, nType 9 plays "idle" with the hand cards
        // hidden.
        if (nType > 6)
        {
            nType = 0;
        }
        //播放动画之前，先停止其他所有的动画
        stopAllAnmi(nPlayer);

        switch (nType)
        {
            //待机
            case 0:
                anmis[nPlayer].Play(sAnmi[0]);
                leftcard[nPlayer].SetActive(false);
                anmis[nPlayer].wrapMode = WrapMode.Once;
                break;

            //吃牌
            case 1:
                anmis[nPlayer].Play(sAnmi[1]);
                leftcard[nPlayer].SetActive(true);
                anmis[nPlayer].wrapMode = WrapMode.Once;
                break;

            //出牌
            case 2:
                leftcard[nPlayer].SetActive(true);
                anmis[nPlayer].Play(sAnmi[2]);
                // Only the play-card clip takes its speed from the inspector field chupai; with
                // chupai at 2 the clip runs at double speed.
                anmis[nPlayer]["chupai"].speed = chupai;
                anmis[nPlayer].wrapMode = WrapMode.Once;
                break;

            //待机循环
            case 3:
                leftcard[nPlayer].SetActive(true);
                anmis[nPlayer].Play(sAnmi[3]);
                // Waiting is the only looping state; every other case plays once.
                anmis[nPlayer].wrapMode = WrapMode.Loop;
                GameManage.DebugMsg("//待机");
                break;

            //胜利
            case 4:
                leftcard[nPlayer].SetActive(false);
                anmis[nPlayer].Play(sAnmi[4]);
                anmis[nPlayer].wrapMode = WrapMode.Once;
                GameManage.DebugMsg("//胜利");
                break;

            //失败
            case 5:
                leftcard[nPlayer].SetActive(false);
                anmis[nPlayer].Play(sAnmi[5]);
                anmis[nPlayer].wrapMode = WrapMode.Once;
                break;

            //变身
            case 6:
                leftcard[nPlayer].SetActive(true);
                anmis[nPlayer].Play(sAnmi[6]);
                anmis[nPlayer].wrapMode = WrapMode.Once;
                break;
            default:
                leftcard[nPlayer].SetActive(false);
                anmis[nPlayer].Play(sAnmi[0]);
                GameManage.DebugMsg("//default idle");
                anmis[nPlayer].wrapMode = WrapMode.Once;
                break;
        }

        //防止动画播放不持续，强制待机动画播放
        if (!anmis[nPlayer].IsPlaying(sAnmi[nType]))
        {
            // Reached when the selected clip did not start, for example because the Animation has
            // no clip of that name, so idle plays instead.
            anmis[nPlayer].Play(sAnmi[0]);
        }
    }

    /// <summary>
    /// Cast to int for playAnmi; only Idle (0) and bianshen (6) are used here, and both match their
    /// indices in sAnmi.
    /// </summary>
    private enum AnmiName
    {
        Idle,
        chipai,
        daiji,
        chupai,
        shengli,
        shibai,
        bianshen,
    }

    /// <summary>
    /// Starts at -2, which differs from -1 and from every seat index, so the first Update applies
    /// the current state.
    /// </summary>
    private int pre_dzpos = -2;
    private void Update()
    {
        // Polled every frame; the icons change only when the landlord seat differs from the last
        // value seen. A value of -1 hides all icons, while a seat number shows that seat's icon
        // without hiding the others.
        int curpos = PokerManager.getIntence().DizhuPosition;
        if (curpos != pre_dzpos) {
            pre_dzpos = curpos;
            if (curpos == -1) {
                for (int i = 0; i < dizhuIcon.Length; i++) {
                    dizhuIcon[i].SetActive(false);
                }
            }
            else {
                dizhuIcon[curpos].SetActive(true);
            }
        }
    }

    /// <summary>
    /// 停止某个动画
    /// </summary>
    /// <param name="nPlayer">玩家第几号位</param>
    public void stopAllAnmi(int nPlayer)
    {
        for (int i = 0; i < sAnmi.Length; i++)
        {
            if (anmis[nPlayer].IsPlaying(sAnmi[i]))
            {
                anmis[nPlayer].Stop(sAnmi[i]);
            }
        }        
    }

    /// <summary>
    /// 农民动画闪烁隐藏
    /// </summary>
    public void setHeadFarmerShineHide()
    {
        for (int i = 0; i < headFarmerShine.Length; i++)
        {
            headFarmerShine[i].SetActive(false);
        }
    }

    /// <summary>
    /// Both branches set the farmer sprite "ddz-512"; only a landlord seat with a head object also
    /// runs the grow-and-swap animation that ends on "ddz-513".
    /// </summary>
    public void setHeroHead(int nPlayer, bool isDizhu)// 参数棚位，是否是地主
    {

        if (isDizhu && head[nPlayer])
        {
            head[nPlayer].GetComponent<UISprite>().spriteName = "ddz-512";
            StartCoroutine(SetScaleBig(nPlayer));
        }
        else
        {
            head[nPlayer].GetComponent<UISprite>().spriteName = "ddz-512";
        }
    }

    IEnumerator SetScaleBig(int nPos)
    {
        // Grows the head from 1x to 1.5x over 0.2 s while the shine fades in from alpha 0, so the
        // sprite swap in change happens at full size.
        TweenScale scaleTween = head[nPos].AddComponent<TweenScale>();
        scaleTween.from = new Vector3(1, 1, 1);
        scaleTween.to = new Vector3(1.5f, 1.5f, 1.5f);
        scaleTween.duration = 0.2f;
        headFarmerShine[nPos].SetActive(true);
        headFarmerShine[nPos].GetComponent<UISprite>().spriteName = "nomin_shine";
        headFarmerShine[nPos].GetComponent<UISprite>().alpha = 0;
        if (headFarmerShine[nPos].GetComponent<TweenAlpha>() != null)
            Destroy(headFarmerShine[nPos].GetComponent<TweenAlpha>());
        TweenAlpha alphaTween = headFarmerShine[nPos].AddComponent<TweenAlpha>();
        alphaTween.from = 0;
        alphaTween.to = 1;
        alphaTween.duration = 0.2f;

        // Plays the transform clip at the same moment the head starts to grow.
        playAnmi(nPos, (int)AnmiName.bianshen);
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(change(nPos));
    }

    IEnumerator change(int npos)
    {

        headFarmerShine[npos].GetComponent<UISprite>().spriteName = "dizhu_shiine";
        head[npos].GetComponent<UISprite>().spriteName = "ddz-513";
        // A zero-second wait resumes on a later frame, so the swapped sprites show at full size
        // before the shrink starts.
        yield return new WaitForSeconds(0f);
        StartCoroutine(setScaleSmall(npos));
    }

    IEnumerator setScaleSmall(int npos)
    {
        head[npos].GetComponent<UISprite>().spriteName = "ddz-513";
        if (headFarmerShine[npos].GetComponent<TweenAlpha>() != null)
            Destroy(headFarmerShine[npos].GetComponent<TweenAlpha>());
        TweenAlpha alphaTween = headFarmerShine[npos].AddComponent<TweenAlpha>();
        alphaTween.from = 1;
        alphaTween.to = 0;
        alphaTween.duration = 0.2f;
        if (head[npos].GetComponent<TweenScale>() != null)
            Destroy(head[npos].GetComponent<TweenScale>());
        TweenScale scaleTween = head[npos].AddComponent<TweenScale>();
        scaleTween.from = new Vector3(1.5f, 1.5f, 1.5f);
        scaleTween.to = new Vector3(1f, 1f, 1f);
        // The shrink from 1.5x to 1x takes 0.25 s, slightly longer than the 0.2 s fade-out of the
        // shine.
        scaleTween.duration = 0.25f;
        // Waits out the 0.25 s shrink before the tweens are destroyed.
        yield return new WaitForSeconds(0.25f);
        setheadForLast(npos);
    }

    /// <summary>
    /// Final step of the chain: removes both tweens so a later call starts without them, and sets
    /// the landlord sprite again.
    /// </summary>
    void setheadForLast(int npos)
    {
        if (headFarmerShine[npos].GetComponent<TweenAlpha>() != null)
            Destroy(headFarmerShine[npos].GetComponent<TweenAlpha>());
  
        if (head[npos].GetComponent<TweenScale>() != null)
            Destroy(head[npos].GetComponent<TweenScale>());
        head[npos].GetComponent<UISprite>().spriteName = "ddz-513";
    }

    /// <summary>
    /// 地主亮光
    /// </summary>
    public void setdizhuShine(int pos)
    {
        // Exceptions, such as a missing entry in dizhuShine, are logged instead of propagating.
        try
        {
            // Seat 0 never shows its glow here; choosing it only fades out seats 1 and 2.
            if (pos == 0)
            {
                setdizhuShineActiveFalse(2);
                setdizhuShineActiveFalse(1);
                return;
            }
            if (pos == 1)
            {
                dizhuShine[1].SetActive(true);
                setdizhuShineActiveFalse(2);
            }
            else if (pos == 2)
            {
                setdizhuShineActiveFalse(1);
                dizhuShine[2].SetActive(true);
            }
        }
        catch(Exception ex)
        {
            Debug.Log(ex.Message);
        }
    }

    /// <summary>
    /// Only an active glow is hidden. The position is stored in needSetFalsepos, and the check
    /// starts at once with a 0.02 s repeat.
    /// </summary>
    private void setdizhuShineActiveFalse(int pos)
    {
        if (dizhuShine[pos] != null && dizhuShine[pos].activeSelf==true)
        {
            needSetFalsepos = pos;
            InvokeRepeating("checkdizhuShineCurAlpha", 0, 0.02f);
        }
    }

    /// <summary>
    /// Shared by checkdizhuShineCurAlpha and delaySetFalse. It holds one position at a time, the
    /// latest one passed to setdizhuShineActiveFalse, and -1 means none has been set yet.
    /// </summary>
    int needSetFalsepos = -1;
    /// <summary>
    /// Both branches cancel the repeat, so the check runs only once. A glow already below alpha 0.1
    /// is hidden now; otherwise it is hidden 0.6 s later. The glow must carry a TweenAlpha.
    /// </summary>
    private void checkdizhuShineCurAlpha()
    {
        if (dizhuShine[needSetFalsepos].GetComponent<TweenAlpha>().value < 0.1f)
        {
            dizhuShine[needSetFalsepos].SetActive(false);
            CancelInvoke("checkdizhuShineCurAlpha");
        }
        else
        {
            CancelInvoke("checkdizhuShineCurAlpha");
            Invoke("delaySetFalse", 0.6f);
        }
    }
    private void delaySetFalse()
    {
        dizhuShine[needSetFalsepos].SetActive(false);
    }



    /// <summary>
    /// 所有小地主亮光隐藏
    /// </summary>
    public void setDizhuShineAllHide()
    {
        for (int i = 0; i < dizhuShine.Length; i++)
        {
            dizhuShine[i].SetActive(false);
        }
    }


    /// <summary>
    /// 重置游戏每次开始之前的英雄图片，播放农民动画
    /// </summary>
    public void reSetHero()
    {
        // Any exception, such as a missing component, is swallowed, which leaves the later seats
        // unreset.
        try
        {
            for (int i = 0; i < 3; i++)
            {
                // Seats whose head is inactive keep their current sprite and animation.
                if (hero[i] != null && head[i] != null && head[i].activeSelf == true)
                {
                    head[i].GetComponent<UISprite>().spriteName = "ddz-512";
                    // Resizes the sprite to its native size after the swap.
                    head[i].GetComponent<UISprite>().MakePixelPerfect();
                    playAnmi(i, (int)AnmiName.Idle);
                }
            }
        }
        catch
        {
        }
    }

    public void flushMyMoney()
    {
        // Reads the money value from index 6 of GameManage.hall_userinfo; p0Info needs a child
        // named "p0money" with a UILabel.
        var moneyChild = p0Info.FindChild("p0money");
        var moneyLabel = moneyChild.gameObject.GetComponent<UILabel>();
        moneyLabel.text = GameManage.hall_userinfo[6].ToString();
    }

    //玩家昵称显示
    public void showName(int nPlayer,string name)
    {
        var nameTransform = pName[nPlayer].transform;
        pName[nPlayer].GetComponent<UILabel>().text = name;
        // Seat 0 also refreshes its money label (hall_userinfo[6]) and the p0Pangxie label
        // (hall_userinfo[0]), then skips the child loop.
        if (nPlayer == 0)
        {
            var moneyChild = p0Info.FindChild("p0money");
            var moneyLabel = moneyChild.gameObject.GetComponent<UILabel>();
            moneyLabel.text = GameManage.hall_userinfo[6].ToString();

            var pangxieChild = p0Info.FindChild("p0Pangxie");
            var pangxieLabel = pangxieChild.gameObject.GetComponent<UILabel>();
            pangxieLabel.text = GameManage.hall_userinfo[0].ToString();

            pName[nPlayer].GetComponent<UILabel>().text = name;
            return;
        }
        // Other seats also copy the name into every child label, so each child needs a UILabel.
        for (int i = 0; i < nameTransform.childCount; i++)
        {
           var child= nameTransform.GetChild(i);
           child.gameObject.GetComponent<UILabel>().text = name;
        }


      
    }
}
