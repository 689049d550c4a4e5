/*
 * Plain data holder for the local user's login and profile fields, with no behavior.
 */
using UnityEngine;

public class MyInifo {

	public string userid;
	public string pwd;
	public string nick;
	public int token;
	public int uid;
	public int sp;
    public  int ChatLevel;//聊天赠送道具的等级
}
