/*
 * Runs one countdown progress bar. Its state is kept in statics, so static methods can start or
 * stop it while the instance's Update moves time on. Start stores the bar transform in
 * prograssbar; a SetDaojishi call before Start passes a null bar to setVisible. When a countdown
 * runs out, DaojishiOver counts the expiry, and on the second one it turns on auto play and calls
 * TuoGuan. In auto mode, countdowns started by SetDaojishi last 2 seconds.
 */
using UnityEngine;
using PeldaVio.Comm;

/// <summary>
/// 提示进度条
/// </summary>
public class ShowDaojishi : uiControl
{

    /// <summary>
    /// Static, so only one bar is supported; the instance whose Start ran last owns it.
    /// </summary>
    private static Transform prograssbar = null;
    Transform tiao;
    Vector3 tiaoScale;
    Vector3 tiaoPos;
    UILabel text, textying;
    int currsecond = 0;
    private static bool bStart;
    private static float passTime;
    private static float expTime;

	public static bool isAutoControl = false;
	private static int AutoCount;

    void Start()
    {
        prograssbar = transform;
        tiao = prograssbar.FindChild("tiao");
        tiaoScale = tiao.localScale;
        tiaoPos = tiao.localPosition;
        text = prograssbar.FindChild("Label").GetComponent<UILabel>();
        textying = prograssbar.FindChild("ziying").GetComponent<UILabel>();
        uiControl.setVisible(prograssbar, false);

    }

    void Update()
    {
        // The expTime > 0 check also keeps updatetiao from dividing by zero.
        if (bStart && expTime > 0)
        {
            updatetiao();

            passTime += Time.deltaTime;
            if (passTime > expTime)
            {
                DaojishiOver();
                bStart = false;
            }

        }
    }
    private void DaojishiOver()
    {
		if(!isAutoControl)
		{
			// AutoCount is reset only by SetAutoControl, so any two expiries without such a call
			// in between switch on auto play: the first makes it 1 and the second 2.
			AutoCount++;
			if (AutoCount > 1)
			{
				UIManage.instance.SetAutoControl();
				isAutoControl = true;
				ClientAction.TuoGuan();
			}
        }
        ClearDaojishi();
    }
    /// <summary>
    /// 设置倒计时操作，自动(true)
    /// </summary>
    /// <param name="val"></param>
	public static void SetAutoControl(bool val)
	{
		isAutoControl = val;
		AutoCount = 0;
	}
    /// <summary>
    /// 设置进度条显示
    /// </summary>
    /// <param name="oper"></param>
	public static void SetDaojishi(int oper)
	{
        // Codes 1 and 2 run 15 seconds, codes 3 and 4 run 10, and code 10 runs 8. Code 5 adds 5
        // seconds to the running timer without resetting passTime. Codes 11 to 13, -1 and any
        // other code stop the timer and leave the bar's visibility as it is.
        switch (oper)
        {
            case 1: // in PUKe
                passTime = 0;
                expTime = 15;
                break;
            case 2: // mo
                passTime = 0;
                expTime = 15;

                break;

            case 3: // out Card
                passTime = 0;
                expTime = 10;
                break;
            case 4: // XiajiaFeiji
                passTime = 0;
                expTime = 10;
                break;

            case 5://进入了下家飞机状态
                expTime += 5;
                break;
            case 10://发牌
                passTime = 0;
                expTime = 8;
                break;

            case 11: // Gang
            case 12: // Peng
            case 13: // Chi
            case -1:
            default:
                bStart = false;
                return;
        }

		//使用自动控制的剩余考虑
		if (isAutoControl)
		{
			expTime = 2;
		}
        uiControl.setVisible(prograssbar, true);
        bStart = true;
        UISysTime.ShowTime(false);
    }
    /// <summary>
    /// 设置定时器的时间
    /// </summary>
    /// <param name="val"></param>
    public static void SetDaojishiVal(int val)
    {
        // Unlike SetDaojishi, this takes the given length as it is, even in auto mode.
        UISysTime.ShowTime(false);
        passTime = 0;
        expTime = val;
        uiControl.setVisible(prograssbar, true);
        bStart = true;
    }
    /// <summary>
    /// 清除倒计时
    /// </summary>
    public static void ClearDaojishi()
    {
        passTime = 0;
        bStart = false;
        uiControl.setVisible(prograssbar, false);
        UISysTime.ShowTime(true);
    }

    void updatetiao()
    {
        if (prograssbar != null)
        {
            // per goes from 0 to 1 over the countdown, and the bar's x scale grows from 0 to full.
            // The position moves by half the missing width to keep one end anchored. With a full
            // width of 200 and per at 0.25, the width is 50 and the x offset is 75.
            float per = passTime / expTime;
            float nx = Mathf.Lerp(0, tiaoScale.x, per);

            tiao.localScale = new Vector3(nx, tiaoScale.y, tiaoScale.z);
            tiao.localPosition = tiaoPos + (tiaoScale - tiao.localScale) / 2;

            // Adding 0.99 before truncating rounds up: with expTime 10 and passTime 9.3, this
            // gives (int)1.69 = 1. With passTime 0.2 it gives 10.
            int secondsLeft = (int)(expTime - passTime + 0.99f);

            if (secondsLeft != currsecond)
            {
                currsecond = secondsLeft;
                text.text = secondsLeft.ToString();
                // The number labels show only below 6 seconds, and the animation plays again each
                // time the shown second changes.
                if (currsecond < 6)
                {
                    textying.enabled = true;
                    text.enabled = true;
                    textying.text = secondsLeft.ToString();
                    animation.Play();
                }
                else
                {
                    textying.enabled = false;
                    text.enabled = false;
                }
            }
        };

    }
}
