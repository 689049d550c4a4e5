/*
 * Drives a score panel that reveals a player's entries one after another, then a count and a
 * total. LableEvent fills up to eleven child entries, each an AniFinish with two labels and an
 * underline, plus nick, count, paofan and total labels on its parent. ShowScoreLable fills them
 * and hides them; ScaleNextLable or MoveNextLable then reveal entries in order. AniOver and
 * AniOver2 send those two methods to the parent, so calling them on an entry continues the chain.
 * When the index passes the last entry, SleepAniOver resets both indices and raises the static
 * AniScoreShowOver event.
 */
using UnityEngine;


public class AniFinish : MonoBehaviour
{
	private UILabel[] lable;
	private UISprite line;
	
	// Use this for initialization
	void Start ()
	{
		// The first UILabel found takes lable1 and the second lable2 in SetLableValue, so the
		// order of the child labels matters.
		lable = GetComponentsInChildren<UILabel>();
		line = GetComponentInChildren<UISprite>();
		line.transform.localScale = new Vector3(line.transform.localScale.x,1,line.transform.localScale.z);
		line.enabled = false;
		for(int i=0;i<lable.Length;i++)
		{
			lable[i].transform.localScale = new Vector3(6,6,1);
			lable[i].text = string.Empty;
		}
	}
	
	private void SetLableValue(Scorelable strLable)
	{
		lable[0].text = strLable.lable1;
		lable[1].text = strLable.lable2;
		
		// The underline follows the first label: empty lable1 text hides it, any other text shows
		// it.
		if(lable[0].text == string.Empty)
		{
			line.enabled = false;
		}
		else
		{
			line.enabled = true;
		}
		
	}
	
	private void SetLableColor(LableColor color)
	{
		
	}
	
	private void SetWidetsVisible(bool boo)
	{
		for(int i=0;i<lable.Length;i++)
		{
			lable[i].enabled = boo;
		}
		
		// Showing an entry shows its underline only when its first label has text, so a blank
		// entry never gets a line.
		if(lable[0].text!=string.Empty)
		{
			line.enabled = boo;
		}
		else
		{
			line.enabled = false;
		}
	}
	
	private void AniOver()
	{
		// The parent must carry LableEvent; SendMessage with no receiver logs an error by default.
		this.transform.parent.gameObject.SendMessage("ScaleNextLable");
	}
	
	private void AniOver2()
	{
		this.transform.parent.gameObject.SendMessage("MoveNextLable");
	}
}

/// <summary>
/// Texts for one entry: lable1 goes to the first label and decides the underline, lable2 to the
/// second.
/// </summary>
public class Scorelable
{
	public string lable1;
	public string lable2;
	public Scorelable()
	{
	}
	public Scorelable(string str1,string str2)
	{
		lable1 = str1;
		lable2 = str2;
	}
}

public class LableColor
{
	public Color color1;
	public Color color2;
	public LableColor(Color c1,Color c2)
	{
		color1 = c1;
		color2 = c2;
	}
}

public class LableEvent : MonoBehaviour
{
	
	//赢
	public static LableColor SuanFenWinXiangxiLableColor = new LableColor(new Color32(217,234,253,255),new Color32(35,156,181,255));
	public static LableColor SuanFenWinHuPaiLableColor = new LableColor(new Color32(209,213,245,255),new Color32(113,179,226,255));
	public static LableColor SuanFenWinZongFenLableColor = new LableColor(new Color32(234,244,255,255),new Color32(247,176,15,255));
	public static LableColor SuanFenWinNickLableColor = new LableColor(new Color32(253,253,251,255),new Color32(75,171,196,255));
	public static LableColor SuanFenWinZongFen2LableColor = new LableColor(new Color32(255,237,126,255),new Color32(255,134,0,255));
	
	
	
	//输
	public static LableColor SuanFenLoseXiangxiLableColor = new LableColor(new Color32(200,242,242,255),new Color32(88,116,133,255));
	public static LableColor SuanFenLoseHuPaiLableColor = new LableColor(new Color32(180,238,255,255),new Color32(30,85,150,255));
	public static LableColor SuanFenLoseZongFenLableColor = new LableColor(new Color32(200,227,255,255),new Color32(0,127,255,255));
	public static LableColor SuanFenLoseNickLableColor = new LableColor(new Color32(253,253,251,255),new Color32(75,171,196,255));
	public static LableColor SuanFenLoseZongFen2LableColor = new LableColor(new Color32(116,249,255,255),new Color32(46,88,15,255));
	
	
	
	/// <summary>
	/// Raised by SleepAniOver with this panel's GameObject when a reveal chain ends; being static,
	/// every panel shares its subscribers.
	/// </summary>
	public static event UIAnimationEvent AniScoreShowOver;
	
	
	
	/// <summary>
	/// Next entry to reveal for the Scale chain, and below for the Move chain; both return to 0
	/// only in SleepAniOver.
	/// </summary>
	private int Ani1NextLableIdex;
	private int Ani2NextLableIdex;
	/// <summary>
	/// Slot i comes from child lableAndLine(i+1), so slot 0 is lableAndLine1; a slot stays null
	/// when that child is missing, and the loops skip null slots.
	/// </summary>
	private AniFinish[] AniGameObject = new AniFinish[11];
	public PlayerScore playerscore;
	
	public static SuanFenResult Result;
	
	
	private UILabel lableNick;
	private UILabel LabelCount;
	private UILabel LabelPaoFan;
	private UILabel LabelZongDian;
	
	private UISprite SpriteFengDing;
	private UISprite Spritewinline;
	/// <summary>
	/// Number of entries in the current score, from strFans.Length.
	/// </summary>
	private int LableCount;
	
	// Use this for initialization
	void Start ()
	{
		for(int i=0;i<AniGameObject.Length;i++)
		{
			Transform t =this.transform.FindChild("lableAndLine" + (i+1));
			if(t!=null)
			{
				AniGameObject[i] = t.GetComponent<AniFinish>();
			}
		}
		
		Transform root;
		
		// These labels and sprites are siblings found under the parent; a missing one throws here.
		root = this.transform.parent;
		lableNick = root.FindChild("LabelNick").GetComponent<UILabel>();
		LabelPaoFan = root.FindChild("LabelPaoFan").GetComponent<UILabel>();
		LabelCount = root.FindChild("LabelCount").GetComponent<UILabel>();
		LabelZongDian = root.FindChild("LabelZongDian").GetComponent<UILabel>();
		
		SpriteFengDing = root.FindChild("SpriteFengDing").GetComponent<UISprite>();
		SpriteFengDing.enabled = false;
		Spritewinline = root.FindChild("Spritewinline").GetComponent<UISprite>();
		Spritewinline.enabled = false;
		
	}
	
	private void Init()
	{
		for(int i=0;i<AniGameObject.Length;i++)
		{
			if(AniGameObject[i]!=null)
			{
				AniGameObject[i].SendMessage("SetWidetsVisible",false);
			}
		}
		
		lableNick.text = string.Empty;
		LabelCount.text = string.Empty;
		LabelZongDian.text = string.Empty;
		
		SpriteFengDing.enabled = false;
		Spritewinline.enabled =  false;
	}
	
	
	public void ShowScoreLable(PlayerScore score)
	{
		// An empty nick clears the panel, but only when the nick label currently shows text.
		if(score.Nick==null || score.Nick == string.Empty)
		{
			if(lableNick.text!=string.Empty)
			{
				Init();
			}
		}
		else
		{
			doShowScoreLable(score);
		}
		
	}
	
	private void doShowScoreLable(PlayerScore score)
	{
		playerscore = score;

		// strFans must hold at most eleven items, the size of AniGameObject.
		LableCount = score.strFans.Length;
		
		for(int i=0;i<LableCount;i++)
		{
			AniFinish ani = AniGameObject[i];
			if(ani!=null)
			{
				ani.SendMessage("SetLableValue",score.strFans[i]);            
				// like 番型名称 and 番数
				if(score.JieGuo == 1)
				{
					ani.SendMessage("SetLableColor",LableEvent.SuanFenLoseXiangxiLableColor);
				}
			    else
				{
					ani.SendMessage("SetLableColor",LableEvent.SuanFenWinZongFenLableColor);
				}
				
			}
		}
		
		if(score.paofanStr == null)
		{
			LabelPaoFan.text = string.Empty;
		}
		else
		{
			LabelPaoFan.text = score.paofanStr;
		}
		
		lableNick.text = score.Nick;
		// For JieGuo 1 the total has no plus sign and the count label is set only when ZongFan is
		// positive, otherwise keeping its old text; other results always set the count, show Fen1
		// 30 as +30 and enable the win line.
		if(score.JieGuo == 1)
		{
			LabelZongDian.text = score.Fen1.ToString();
			if(score.ZongFan>0)
			{
				LabelCount.text = "合计" + score.ZongFan + "番";
			}
			Spritewinline.enabled =  false;
		}
		else
		{
			LabelCount.text = "合计" + score.ZongFan + "番";
			LabelZongDian.text = "+"+score.Fen1.ToString();
			Spritewinline.enabled =  true;
		}
		
		//顺序为(番1 -> 番N -> 合计 -> 总分)
		
		for(int i=0;i<AniGameObject.Length;i++)
		{
			if(AniGameObject[i]!=null)
			{
				AniGameObject[i].SendMessage("SetWidetsVisible",false);
			}
		}
		
		LabelCount.enabled = false;
		LabelZongDian.enabled =false;
		SpriteFengDing.enabled = false;
	}
	
	
	public void ScaleNextLable()
	{
		// Each call starts consecutive entries until it meets one whose animation is still
		// playing, where it stops and waits to be called again; with three idle entries, one call
		// starts all three, the index reaches 3 and the count label scales in.
		if(Ani1NextLableIdex<LableCount)
		{
			AniFinish ani = AniGameObject[Ani1NextLableIdex];
			if(ani==null)
			{
				Ani1NextLableIdex++;
				ScaleNextLable();
				return;
			}
			if(ani.animation.isPlaying)
			{
				return;
			}
			ani.SendMessage("SetWidetsVisible",true);
			ani.animation.Play("MoveAniLable");
			Ani1NextLableIdex ++ ;
			ScaleNextLable();
		}
		else
		{
			LabelCount.enabled = true;
			LabelCount.animation.Play("LableCountAniScale");
			// SleepAniOver runs as soon as the count animation starts, not when it ends.
			SleepAniOver();
		}
	}
	
	public void MoveNextLable()
	{
		// Same walk as ScaleNextLable, but when it ends it plays nothing on the count label and
		// only calls SleepAniOver.
		if(Ani2NextLableIdex<LableCount)
		{
			AniFinish ani = AniGameObject[Ani2NextLableIdex];
			
			if(ani==null)
			{
				Ani2NextLableIdex++;
				MoveNextLable();
				return;
			}
			if(ani.animation.isPlaying)
			{
				return;
			}
			
			ani.SendMessage("SetWidetsVisible",true);
			ani.animation.Play("MoveAniLable");
			Ani2NextLableIdex++;
			MoveNextLable();
		}
		else
		{
			
			SleepAniOver();
		}
	}
	
	
	public void SleepAniOver()
	{
		// Resetting both indices lets the next score run either chain from entry 0.
		Ani1NextLableIdex = 0;
		Ani2NextLableIdex = 0;
		if(AniScoreShowOver != null)
		{
			AniScoreShowOver(this.gameObject);
		}
	}
	
	public void SHowBaseFan()
	{
		LabelCount.enabled = true;
		LabelCount.animation.Play("LableCountAniScale");
	}
	public void SHowFengDing()
	{
	}
	
	public void ShowBaoHu()
	{
	}
	public void SetLableZongDian(long bNum,long eNum,float speed)
	{
		LabelZongDian.enabled  = true;
		// The total label needs a NumberAni component; the count-up takes 0.5 seconds.
		LabelZongDian.GetComponent<NumberAni>().StartNumber(bNum,eNum,0.5f);
	}
	
	public void ShowLableZongDian()
	{
		LabelZongDian.enabled  = true;
		// Only JieGuo 2 animates, counting Fen1 40 from +0 to +40 over half a second; other
		// results just show the text set in doShowScoreLable.
		if(playerscore.JieGuo ==2)
		{
			LabelZongDian.text = "+"+0;
			LabelZongDian.GetComponent<NumberAni>().StartNumber(0,playerscore.Fen1,0.5f,"+");
		}
	}
}
