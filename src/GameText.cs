/*
 * Manages the match HUD text: remaining-card counters for the two other seats, doubling prompts
 * and the end-of-round score panel. One instance is kept across scene loads. setScoreForplayer
 * drives the settlement: it fades the panel in, labels each seat's score, plays win or lose
 * animations through GameNpc, and schedules CancerScore, whose fade-out finishes in JieSuanOver.
 * JieSuanOver can also be called directly to close the panel early.
 */
using System;
using UnityEngine;

public class GameText : MonoBehaviour
{
    public GameObject[] lablePokerCount; //剩余牌数对象
    public GameObject[] waitChuaiOrFanChuai; //等待2倍、4倍按钮

    public GameObject[] playerScore; //文字


    private static GameText gText = null;

	// Use this for initialization
	void Start () 
    {
       
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public static GameText getIntance()
    {
        if (!gText)
        {
            gText = (GameText)GameObject.FindObjectOfType(typeof(GameText));
        }

        return gText;
    }

    /// <summary>
    /// A second instance destroys its own object, so gText keeps pointing at the first one, which
    /// survives scene loads.
    /// </summary>
    private void Awake()
    {
        if (gText != null && gText != this)
        {
            GameObject.Destroy(this.gameObject);
        }
        else
        {
            gText = this;
        }

        GameObject.DontDestroyOnLoad(this.gameObject);
    }
	/// <summary>
    /// 更新玩家剩余卡牌数
    /// </summary>
    /// <param name="pos">玩家位置</param>
    /// <param name="texts">牌的张数</param>
    public void updatePlayerCardCount(int pos,string texts)
    {
        // Seat 1 writes label 0 and seat 2 writes label 1; seat 0 has no counter. The count is
        // also copied into PokerManager.PSiteCardCount.
        if (pos == 1 || pos == 2)
        {
            lablePokerCount[pos - 1].GetComponent<UILabel>().text = texts;

            if (texts != null && !texts.Equals(string.Empty))
            {
                // Non-numeric text throws FormatException here after the label has already been
                // set; empty or null text stores -1.
                PokerManager.getIntence().PSiteCardCount[pos] = int.Parse(texts);
            }
            else
            {
                PokerManager.getIntence().PSiteCardCount[pos] = -1;
            }
        }
    }

    /// <summary>
    /// 更新翻倍、出牌等按钮
    /// </summary>
    /// <param name="nType">类型</param>
    /// <param name="show">true-显示 false-隐藏</param>
    public void upDateChuaiOrFanChuaiText(int nType, bool show)
    {
        //0-2连 1-4连
        if (nType==0)
        {
            // Types other than 0 and 1 are ignored.
            waitChuaiOrFanChuai[0].SetActive(show);
        }
        else if (nType == 1)
        {
            waitChuaiOrFanChuai[1].SetActive(show);
        }
    }

    /// <summary>
    /// msg holds one score string for each of seats 0 to 2. For {"30","-15","-15"}, seat 0 shows
    /// "+30" and plays the win clip (4), while seats 1 and 2 show "-15" and play the lose clip (5);
    /// a "0" shows the draw marker instead.
    /// </summary>
    public void setScoreForplayer(string[] msg)
    {
      
        playerScore[3].SetActive(true);
        TweenAlpha talpha = playerScore[3].AddComponent<TweenAlpha>();
        talpha.from = 0;
        talpha.to = 1;
        talpha.duration = 0.5f;

       // Starts a 20 s settlement countdown; the panel fade-out is scheduled at 19 s, one second
       // short of this count.
       GameClock.getIntence().startDaojishiForJiesuan(20, 0, null);

        try
        {
            for (int i = 0; i < 3; i++)
            {
                if (int.Parse(msg[i])>0)
                {
                 
                    flushScoreByScore(playerScore[i],msg[i]);
                    GameNpc.getIntance().playAnmi(i, 4);
                }
                else if (int.Parse(msg[i]) < 0)
                {
                  
                    flushScoreByScore(playerScore[i], msg[i]);
                    GameNpc.getIntance().playAnmi(i, 5);
                }
                else if(int.Parse(msg[i])==0)
                {
                    flushScoreByScore(playerScore[i], "0");
                    PokerManager.getIntence().showPingJuOrHide(i,true);
                }

            }
        }
        catch(Exception ex)
        {
            // A parse failure is logged and ends the loop, which leaves later seats unlabeled; the
            // fade-out is still scheduled.
            Debug.Log(ex.Message);
        }
        Invoke("CancerScore",19);
       
    }

    void flushScoreByScore(GameObject tar,string score)
    {
        // An empty score leaves the label unchanged. Zero takes the win font with a "+" prefix, so
        // "0" reads "+0"; negative scores keep their own minus sign.
        if (!score.Equals(string.Empty))
        {
            int mscore = int.Parse(score);
            if (mscore > 0)
            {
                UIFont uifont = Resources.Load("Font/winfont/win", typeof(UIFont)) as UIFont;
                tar.GetComponent<UILabel>().bitmapFont = uifont;
                tar.GetComponent<UILabel>().text = "+" + score;
                tar.GetComponent<UILabel>().MakePixelPerfect();
            }
            else if (mscore < 0)
            {
                UIFont uifont = Resources.Load("Font/LoseFont/losefont", typeof(UIFont)) as UIFont;
                tar.GetComponent<UILabel>().bitmapFont = uifont;
                tar.GetComponent<UILabel>().text = score;
                tar.GetComponent<UILabel>().MakePixelPerfect();
            }
            else
            {
                UIFont uifont = Resources.Load("Font/winfont/win", typeof(UIFont)) as UIFont;
                tar.GetComponent<UILabel>().bitmapFont = uifont;
                tar.GetComponent<UILabel>().text = "+" + score;
                tar.GetComponent<UILabel>().MakePixelPerfect();
            }
        }
      
    }

    /// <summary>
    /// Fades the panel out over 0.5 s and calls JieSuanOver when that tween finishes.
    /// </summary>
    public void CancerScore()
    {
        playerScore[3].SetActive(true);
        TweenAlpha talpha = playerScore[3].AddComponent<TweenAlpha>();
        talpha.from = 1;
        talpha.to = 0;
        talpha.duration = 0.5f;
        EventDelegate del = new EventDelegate();
        del.methodName = "JieSuanOver";
        del.target = this;
        talpha.onFinished.Add(del);
    }
    void InitDefenInfo(string ss, GameObject op, bool winer)
    {
    }
    public void JieSuanOver()
    {
        // Acts only while the panel is visible, so a second call after it has closed does nothing.
        if (playerScore[3] && playerScore[3].activeSelf == true)
        {
            playerScore[3].SetActive(false);

            for (int i = 0; i < 3; i++)
            {
                PokerManager.getIntence().showPingJuOrHide(i, false);
            }
            // Cancels a still-pending CancerScore when the panel is closed before the 19 s mark.
            CancelInvoke("CancerScore");
            GameClock.getIntence().startDaojishi(-1, 0, null);
        }
    }
    

}
