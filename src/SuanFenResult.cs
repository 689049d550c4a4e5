/*
 * Data record of one round's settlement: room base score, desk multiplier, total fan, per-player
 * scores, and a display order sized to Desk.DeskPlayerNum.
 */
using UnityEngine;

public class SuanFenResult {
    public int FangJianDiFen;
    public int CaiFu;
    public int DeskBeiLv;
    public int ZongFanShu;
    public PlayerScore[] playerScore;
    public int[] ShowOrderIndex = new int[Desk.DeskPlayerNum];
    public short JuNum;

    public int HuPaiType1;
    public int HuPaiother;
}
