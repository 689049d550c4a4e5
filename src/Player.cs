/*
 * Models one seated player and pushes changes to the seat UI through UIManage, keyed by m_Siteid.
 * The Nick, HailFrom and Level setters, and SetPlayerInfo, send an update only when a value
 * actually changes. Siteid must therefore be set before these calls, or the update goes to the
 * wrong seat. Setting Siteid or State updates no UI.
 */
using UnityEngine;

public class Player {

	private int m_Coin1;
	/// <summary>
	/// Fields that start at -1 hold no value yet, so the first real value given counts as a change
	/// and is shown.
	/// </summary>
	public int m_TouX = -1;
	private int pangXie =-1;
	private int biSaiQuan=-1;
	private int level = -1;
    public  string Uname;
	private string hailFrom;
    public int LoginState;

    private byte m_sex;
	public byte Usex
	{
		get { return m_sex; }
		set { m_sex = value; }
	}
		
    /// <summary>
    /// Desk lookups and seat counts only see players whose Enable is true.
    /// </summary>
    public bool Enable; 

   
	/// <summary>
	/// The nick and origin are emptied through their properties so the seat labels are refreshed,
	/// and the level is forgotten so the next player's is shown. State 10 is the
	/// cleared-seat value, and SetPlayerInfo(0,0,0) resets the values shown.
	/// </summary>
	public void ClearPleyerInfo() {
		Nick = string.Empty;
		HailFrom = null;
		level = -1;
		State = 10;
		UIManage.HideLevel(m_Siteid);
		SetPlayerInfo(0, 0, 0);
	}

	/// <summary>
	/// Each argument that equals the stored value is replaced by -1, so UIManage gets only changed
	/// values. Negative money is clamped to 0 before the compare. For example, with stored coin
	/// 100, pangXie 2 and biSaiQuan 0, the call (-5, 2, 1) stores coin 0 and ticket 1 and sends (0,
	/// -1, 1).
	/// </summary>
	public void SetPlayerInfo(int amoney, int pxie, int ticket) {
		if (pangXie != pxie)
		{
			pangXie = pxie;
		}
		else
		{
			pxie = -1;
		}
		if (biSaiQuan != ticket)
		{
			biSaiQuan = ticket;
		}
		else 
		{
			ticket = -1;
		}
		if (amoney < 0)
		{
			amoney = 0;
		}
		if (m_Coin1 != amoney)
		{
			m_Coin1 = amoney;
		}
		else
		{
			amoney = -1;
		}
		UIManage.SetPlayerInfo(m_Siteid, amoney, pxie, ticket);
	}
	
	public int Level {
		get { return level;} 
		set { 
			if (level != value){
				level = value;
				UIManage.SetLevel(m_Siteid, level);
			}
		}
	}

	public string HailFrom {
		get { return hailFrom;} 
		set { 

			if (hailFrom != value) {
				hailFrom = value;
				UIManage.SetHailFrom(m_Siteid, hailFrom);
			}
		}


	}

    public void SetHeadImage(int txIdx) {
    }
    /// <summary>
    /// Returns the raw State number, not a yes/no flag.
    /// </summary>
    public int IsReady
    {
        get { return State; }
    }
  
	
	
	public int Siteid {
		get { return m_Siteid;} 
		set { 
						
			// Changing the seat updates no UI, so values already shown stay on the old seat until
			// set again.
			if (m_Siteid != value) {
				m_Siteid = value;
			}
		}
	}

	
	public int State {
		get { return m_State;} 
		set { 
			if (m_State != value) {
						m_State = value;
			}
		}
	}
    public string Nick {
		get { return m_Nick;} 
		set { 
			if (m_Nick != value) {
				m_Nick = value;
                // sortNick is computed again on every nick change, before the UI gets both
                // strings.
                sortNick = GameSdkConfig.GetDispSortNick(m_Nick);
				UIManage.SetSiteUName( m_Siteid, m_Nick, sortNick);
			}
		}
	}
    public  string sortNick;//处理后的昵称


    private string m_Nick;
	private int m_Siteid;
	public int m_State;

}
