/*
 * Data record for one player's result in a round's score: seat, nick, base score, fan totals, and
 * result fields.
 */
using UnityEngine;

public class PlayerScore {
    public byte Site;
    public string Nick;
    public byte PlayerType;
    public Scorelable[] strFans; //番名表 及多样
    public long BaseFen;//底分
    public int ZongFan;//总番

    public int EndFan;
    public byte JieGuo;
    public int DianPao;

    public int Fen1;
    public int Fen3;

    public string  paofanStr;//报番的文本
}
