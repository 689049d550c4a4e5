/*
 * Test-bench behaviour wired to buttons. btnStart plays an NPC animation and steps two counters.
 * startp0 starts a 15-second clock with TimeOver as its callback. callNothing hides one object and
 * shows another.
 */
using UnityEngine;

public class TempStartCri : MonoBehaviour {
	
	public GameObject[] gObj;
	int inde = 0;
	
	
	private int[] tId = new int[]{19,20,21};
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	int cardis = 21;
	int aniIndex = 0;
	int idx = 0;
	bool isUpo = true;
	
	/**删除牌数据**/
	public void deletecard(){
		
	}
	
	public void btnStart(GameObject go){
		// aniIndex starts at 0 and wraps from 7 back to 1, so the played indexes run 0, 1, …, 6,
		// 1, 2, …, 6.
		GameNpc.getIntance().playAnmi(0,aniIndex);
		aniIndex++;
		if(aniIndex>6){
			aniIndex=1;
		}
		inde++;
		// inde steps through 1 to 4 and then back to 1.
		if(inde>4){inde=1;}
		
		string[] strs = new string[]{"1","2","3","4","7","8","10","2","3","4","7","3","4","4","7","3","4"};
		string[] strs1 = new string[]{"1","2","3","4","7","8","10","2","3","4","7","3","4","4","7","3","4"};
		string[] strs2 = new string[]{"1","2","3","4","7","8","10","2","3","4","7","3","4","4","7","3","4"};
		
	}
	//关闭背景音乐
	private void stopmusic(){		
		 SoundHelper.StopSound(SoundType.backSound);
	}
	//显示倒计时

	private void startp0(){
		// TimeOver is wrapped in a DaojishiOver delegate and passed to the clock.
		GameClock.getIntence().startDaojishi(15,0,new DaojishiOver(TimeOver));
	}
	public void TimeOver(){
		
	}
	public void callOne(){
		
	}
	public void callTwo(){
	}
	
	
	public void callOneThree(){
	
	}
	public void callNothing(){
		// gObj must have at least three entries, or this throws IndexOutOfRangeException.
		gObj[1].SetActive(false);
		gObj[2].SetActive(true);
	}
	
}
