/*
 * Runs one countdown at a time for one of three seat positions. startDaojishi shows the clock
 * object for a seat, writes the starting seconds into its num label and sets the static timer
 * fields. Update then advances passTime, refreshes the label through updateTime and, once time is
 * up, calls the stored DaojishiOver callback. The timer state and callback are static, so every
 * GameClock shares them, and getIntence returns the instance registered in Awake.
 */
using UnityEngine;

public class GameClock : MonoBehaviour {
	
	[HideInInspector]
	private GameObject tLable;//显示时间的label
	private int nPos;//哪个位置有计时器
	public GameObject[] clockBody;//计时器动画父对象
	private GameObject clockBg;
	private int currsecond;
	#region 倒计时定时器
	private static bool bStart = false;
	private static float passTime = 0;
	private static float expTime = 0;
	#endregion
	public GameObject[] gObj;
	#region 定义类型变量
	private static GameClock gClock;	// 给内部使用
    private static DaojishiOver Ofunc = null;
	#endregion
	#region 变量属性
	public int NPos
	{
		get{ return nPos; }
		set{ nPos = value; }
	}
	
	public int NTime
	{
		get
		{
			if(bStart)
				return currsecond;
			return 0;
		}
		set
		{
			// Restarts timing from zero with the new total but neither shows a clock nor sets a
			// label, so updateTime relies on the tLable from an earlier startDaojishi.
			expTime = value;
			passTime = 0;
			if( value > 0 )
			{
				bStart = true;
			}
			else
			{
				bStart = false;
			}
		}
	}
	#endregion
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (bStart && expTime > 0)
		{
			updateTime();
			passTime += Time.deltaTime;
			// The extra second lets the label sit at 0 before the callback: with expTime 10, the
			// callback fires once passTime passes 11.
			if( passTime > expTime + 1 )
			{
				bStart = false;
				DaojishiOver();
			}
		}
	}

	public static GameClock getIntence()
	{
		if( gClock == null )
			gClock = (GameClock)FindObjectOfType( typeof(GameClock) );
		return gClock;
	}
	
	void Awake()
	{
		gClock = this;
	}
//===============计时器的方法
	//计时器帧动画
	public void showClockShake(int pos, bool show)
    {
        // Whatever show is, ClockShake runs one second later and stops all three rotations, so a
        // shake lasts about a second.
        if (show)//一直计时
        {
            if (clockBody[pos] != null && clockBody[pos].activeSelf)//计时器不为空，且为true
            {
                clockBody[pos].GetComponent<TweenRotation>().enabled = true; 
            }
        }
        else
        {
			if( clockBody[pos] != null && clockBody[pos].activeSelf)
			{
				clockBody[pos].GetComponent<TweenRotation>().enabled = false;
				if (pos == 0 )
				{
					clockBody[pos].transform.localEulerAngles = new Vector3(0, 0, 0);
				}
				else if (pos == 1) 
				{
					clockBody[pos].transform.localEulerAngles = new Vector3(0, 0, 0);
				}
				else if (pos == 2)
				{
					clockBody[pos].transform.localEulerAngles = new Vector3(0, 0, 0);
				}
			}
        }
        Invoke("ClockShake", 1f);
    }

    /// <summary>
    /// Assumes clockBody holds at least three objects, each with a TweenRotation.
    /// </summary>
    private void ClockShake()
    {
        for (int i = 0; i < 3; i++)
        {
            clockBody[i].GetComponent<TweenRotation>().enabled = false;
            clockBody[i].transform.localEulerAngles = new Vector3(0, 0, 0);
        }
    }
	/// <summary>
	/// 启动计时器
	/// </summary>
	/// <param name="nTimeTotal">倒计时的时间</param>
	/// <param name="pos">时间要在哪个方向上显示</param>
	/// <param name="overFun">倒计时结束后的回调函数</param>
	public void startDaojishi( int nTimeTotal, int pos, DaojishiOver overFun)
    {
        startDaojishi(nTimeTotal, pos, overFun, false);
    }
    public void startDaojishiForJiesuan(int nTimeTotal, int pos, DaojishiOver overFun)
    {
        startDaojishi(nTimeTotal, pos, overFun, true);
    }
    public void startDaojishi(int nTimeTotal, int pos, DaojishiOver overFun, bool isjiesuan)
    {
        CancerTime();
        Ofunc = overFun;
        nPos = pos;
        passTime = 0;
        expTime = nTimeTotal;
        for (int i = 0; i < 3; i++)
        {
            gObj[i].SetActive(false);
        }
        // A total of zero or less leaves every clock hidden and the timer stopped, yet the new
        // callback has already been stored.
        if (expTime > 0)
        {
            gObj[nPos].SetActive(true);
            // Only seat 0 is repositioned, to a different spot for the settlement variant.
            if (nPos == 0)
            {
                if (isjiesuan)
                {
                    gObj[nPos].transform.localPosition = new Vector3(226, -94, 0);
                }
                else
                {
                    gObj[nPos].transform.localPosition = new Vector3(0, 75, 0);
                }
            }
            showClockShake(nPos, true);
            tLable = gObj[nPos].transform.FindChild("num").gameObject;
            //取得lable;
            tLable.GetComponent<UILabel>().text = nTimeTotal.ToString();
            bStart = true;
        }
        else
        {
            bStart = false;
        }
    }

	//倒计时结束，在update中调用
	private void DaojishiOver()
	{
		bStart = false;
		if (Ofunc != null)
		{
			Ofunc();
		}
	}
	
	//更新计时器上显示时间
	private void updateTime()
	{
		// Rounds the remaining time up: with expTime 10, passTime 0.5 gives 10.49 and shows 10,
		// and passTime 1.0 gives 9.99 and shows 9. The cast truncates toward zero, so small
		// negative values near the end still show 0.
		int secondsLeft = ( int )( expTime - passTime + 0.99f);
		if (secondsLeft != currsecond)
		{
			currsecond = secondsLeft;
			tLable.GetComponent<UILabel>().text = secondsLeft.ToString();
			//5秒内计时音
			if(currsecond < 5 && currsecond >= 0)
			{
				SoundHelper.PlaySound(SoundHelper.E_AlertDaojishi, SoundType.uiSound, false);
			}
		}
	}

    //取消计时器
    public void CancerTime()
    {
		passTime = 0;
		bStart = false;
		for (int i = 0; i < 3; i++)
		{
			gObj[i].SetActive(false);
		}
    }
}
