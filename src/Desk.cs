/*
 * Holds the seats of one table: up to five Player slots, with screen rectangles for seat heads and
 * countdown positions worked out from the screen size when the desk is built. Lookups match a
 * server site id against enabled players only. A miss gives null, or DeskPlayerNum as the index.
 * The card-helper index is the slot index passed through unchanged.
 */
using UnityEngine;

public class Desk {
    public ushort Deskid;
    public int BaseRate;
    public int CoinRate;
    public byte DiZhuSiteID;
   
    public const int DeskPlayerNum = 5;
    public const int DeskMinPlayerNum = 3;

    /// <summary>
    /// The constructor fills entries 0 to 3 of HeadPos and CountdownPos; entry 4 keeps its default
    /// zero value.
    /// </summary>
    public Rect[] HeadPos = new Rect[DeskPlayerNum];
    public Vector2[] CountdownPos = new Vector2[DeskPlayerNum];
    public static bool IsAutoReady = true;

	public Player[] Players = new Player[DeskPlayerNum];

    /// <summary>
    /// Positions come from Screen.width and Screen.height at construction, so a later resolution
    /// change does not move them. Integer halves round down: a width of 801 gives x = 400.
    /// </summary>
    public Desk() {
        // Only slot 0 is created here, and GetMySiteID reads it as the local player; the other
        // slots stay null until filled elsewhere.
        Players[0] = new Player();

        for (int i = 0; i < DeskPlayerNum; i++) {
            HeadPos[i] = new Rect();
        }

        HeadPos[0].x = Screen.width / 2;
        HeadPos[0].y = Screen.height - 50;
        HeadPos[0].height = 50;
        HeadPos[0].width = 100;

        HeadPos[1].x = Screen.width - 100;
        HeadPos[1].y = Screen.height / 2;
        HeadPos[1].height = 50;
        HeadPos[1].width = 100;

        HeadPos[2].x = Screen.width / 2;
        HeadPos[2].y = 50;
        HeadPos[2].height = 50;
        HeadPos[2].width = 100;

        HeadPos[3].x = 50;
        HeadPos[3].y = Screen.height / 2;
        HeadPos[3].height = 50;
        HeadPos[3].width = 100;

        CountdownPos[0].x = Screen.width * 0.8f;
        CountdownPos[0].y = Screen.height * 0.7f;

        CountdownPos[1].x = Screen.width * 0.7f;
        CountdownPos[1].y = Screen.height * 0.3f;

        CountdownPos[2].x = Screen.width * 0.8f;
        CountdownPos[2].y = Screen.height * 0.3f;

        CountdownPos[3].x = Screen.width * 0.3f;
        CountdownPos[3].y = Screen.height * 0.3f;

    }

	/// <summary>
	/// Null slots and slots whose Enable is false are skipped, so a stale Siteid on a disabled
	/// player never matches.
	/// </summary>
	public Player GetPlayerBySiteId (byte siteid) {
        for (int i = 0; i < DeskPlayerNum; i++) {
            if (Players[i] != null && Players[i].Enable && Players[i].Siteid == siteid) {
                return Players[i];
            }
        }
        return null;
    }
	public int GetPlayerIndexBySiteId(int siteid) {
        if (Players != null) {
            for (int i = 0; i < DeskPlayerNum; i++) {
                if (Players[i] != null && Players[i].Enable && Players[i].Siteid == siteid) {
                    return i;
                }
            }
        }
        // DeskPlayerNum (5) is one past the last slot and means not found, so check the result
        // before indexing Players with it.
        return DeskPlayerNum;
    }
	public int GetMySiteID() {
		return Players[0].Siteid;
	}
    
	/// <summary>
	/// An unknown site gives 5 here too, because the index passes through DeskIndex2PukeHelperIndex
	/// unchanged.
	/// </summary>
	public int GetPukeHelperIndexBySite(int siteid) {
		int deskidx = GetPlayerIndexBySiteId(siteid);
        return DeskIndex2PukeHelperIndex(deskidx);
    }



    /// <summary>
    /// Counts enabled, non-null slots, so the result is between 0 and 5.
    /// </summary>
    public byte currDeskPlayerNum {
        get {
            byte cnt = 0;
            if (Players != null) {
                for (int i = 0; i < DeskPlayerNum; i++) {
                    if (Players[i] != null && Players[i].Enable) {
                        cnt++;
                    }
                }
            }
            return cnt;
        }
    }
    
    public static int DeskIndex2PukeHelperIndex(int index) {
        return index;
    }
}
