/*
 * Sets the scale and local position of a group of UI objects for the device type reported by
 * GameSdkConfig.GetMobileType, once at Start. The iPad, iPhone5_android and iPhone4 branches each
 * write fixed values into every uiobj entry, the three panels, the first four needSetpos entries
 * and the first seven renwuInfo entries, so those arrays must hold at least that many objects. Any
 * other device type leaves every object as placed in the scene.
 */
using UnityEngine;

public class cameraAni : MonoBehaviour
{
    public	GameObject[] uiobj;
	public GameObject[] needSetpos;
	
	public GameObject RechangePanel;
	public GameObject PanelWindow;
	public GameObject PanelFunction;
	public GameObject[] renwuInfo;
	
	// Use this for initialization
	void Start ()
	{
		SetMainScreen();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

    void Awake()
    {
    }

    public void SetAni2()
    {
    }
	public void SetMainScreen()
	{
		// The type is read on each call, so calling SetMainScreen again reapplies the layout for
		// the current type.
		GameSdkConfig.MobileType MType= GameSdkConfig.GetMobileType();
		
		// iPad scales uiobj and the recharge and function panels to 0.8 and the window panel to
		// 0.6, the smallest of the three layouts.
		if( MType== GameSdkConfig.MobileType.iPad)
		{
			
			for(int i=0;i<uiobj.Length;i++)
			{
				uiobj[i].transform.localScale = new Vector3(0.8f,0.8f,1);
			}
			
			RechangePanel.transform.localScale = new Vector3(0.8f,0.8f,1);
			PanelFunction.transform.localScale = new Vector3(0.8f,0.8f,1);
			
			PanelWindow.transform.localScale = new Vector3(0.6f,0.6f,1);
			
			needSetpos[0].transform.localPosition = new Vector3(0,-60,0);
			needSetpos[1].transform.localPosition = new Vector3(0,45,0);
			needSetpos[2].transform.localPosition = new Vector3(0,-20,0);
			needSetpos[3].transform.localPosition = new Vector3(0,-20,0);
			
			renwuInfo[0].transform.localPosition = new Vector3(214,37,0);
			renwuInfo[1].transform.localPosition = new Vector3(185,-21,0);
			renwuInfo[2].transform.localPosition = new Vector3(124,-150,0);
			renwuInfo[3].transform.localPosition = new Vector3(154,-89,0);
			renwuInfo[4].transform.localPosition = new Vector3(253,122,0);
			renwuInfo[5].transform.localPosition = new Vector3(886,-195,0);
			renwuInfo[6].transform.localPosition = new Vector3(305,75,0);
			
			
		}else if( MType == GameSdkConfig.MobileType.iPhone5_android)
		{
			
			// This branch sets unit scale on every object and uses the highest needSetpos offsets.
			for(int i=0;i<uiobj.Length;i++)
			{
				uiobj[i].transform.localScale = new Vector3(1f,1f,1);
			}
			
			RechangePanel.transform.localScale = new Vector3(1f,1,1);
			PanelFunction.transform.localScale = new Vector3(1,1,1);
			PanelWindow.transform.localScale = new Vector3(1,1,1);
			
			
			
			
			needSetpos[0].transform.localPosition = new Vector3(0,0,0);
			needSetpos[1].transform.localPosition = new Vector3(0,75,0);
			needSetpos[2].transform.localPosition = new Vector3(0,8,0);
			needSetpos[3].transform.localPosition = new Vector3(0,8,0);
			
			renwuInfo[0].transform.localPosition = new Vector3(210,39,0);
			renwuInfo[1].transform.localPosition = new Vector3(182,-19,0);
			renwuInfo[2].transform.localPosition = new Vector3(110,-171,0);
			renwuInfo[3].transform.localPosition = new Vector3(139,-112,0);
			renwuInfo[4].transform.localPosition = new Vector3(249,124,0);
			renwuInfo[5].transform.localPosition = new Vector3(919,-202,0);
			renwuInfo[6].transform.localPosition = new Vector3(350,67,0);
			
		}

		// This is a separate if rather than another else-if, but MType holds one value, so at most
		// one of the three branches runs.
		if(MType== GameSdkConfig.MobileType.iPhone4)
		{
				for(int i=0;i<uiobj.Length;i++)
			{
				uiobj[i].transform.localScale = new Vector3(0.88f,0.88f,1);
			}
			
			RechangePanel.transform.localScale = new Vector3(0.8f,0.8f,1);
			PanelFunction.transform.localScale = new Vector3(0.8f,0.8f,1);
			
			PanelWindow.transform.localScale = new Vector3(0.8f,0.8f,1);
			
			needSetpos[0].transform.localPosition = new Vector3(0,-40,0);
			needSetpos[1].transform.localPosition = new Vector3(0,45,0);
			needSetpos[2].transform.localPosition = new Vector3(0,-20,0);
			needSetpos[3].transform.localPosition = new Vector3(0,-20,0);
			
			renwuInfo[0].transform.localPosition = new Vector3(203,15,0);
			renwuInfo[1].transform.localPosition = new Vector3(174,-43,0);
			renwuInfo[2].transform.localPosition = new Vector3(104,-191,0);
			renwuInfo[3].transform.localPosition = new Vector3(135,-130,0);
			renwuInfo[4].transform.localPosition = new Vector3(253,122,0);
			renwuInfo[5].transform.localPosition = new Vector3(948,-195,0);
			renwuInfo[6].transform.localPosition = new Vector3(350,75,0);
			
		}
	}
}
