/*
 * Shows the phone's Wi-Fi strength on a sprite. Each frame it reads a level from a Java method on
 * the Android activity and maps that level to a sprite name. The editor gets a fixed sprite, and
 * other platforms leave the sprite unchanged.
 */
using UnityEngine;

public class PhoneWifi : MonoBehaviour {

    private UISprite wifiSp;
	// Use this for initialization
	void Start () 
    {
        wifiSp = gameObject.GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        setWifiState();
	}

    public void setWifiState()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Parsed only on Android, where a non-numeric Java result throws here. Levels 2 and 3
            // both map to "3", and unknown levels fall back to "1".
            int state = int.Parse(getWifistate());//0-较弱  1-一般  2-较好  3和4-最好
            switch(state)
            {
                case 0:
                    wifiSp.spriteName = "1";
                    break;
                case 1:
                    wifiSp.spriteName = "2";
                    break;
                case 2:
                    wifiSp.spriteName = "3";
                    break;
                case 3:
                    wifiSp.spriteName = "3";
                    break;
                case 4:
                    wifiSp.spriteName = "4";
                    break;

                default:
                    wifiSp.spriteName = "1";
                    break;
            }
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor)
        {
             wifiSp.spriteName = "2";
        }
    }

    public string getWifistate()
    {
        string wifistate = string.Empty;
        if (Application.platform == RuntimePlatform.Android)
        {
            // Gets the current Activity through UnityPlayer.currentActivity and calls its
            // "obtainWifiInfo" method; the using blocks dispose the JNI references on every call.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                //指定返回 current 为 Android 中的上下文环境
                using (var current = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    //执行 Java中方法
                    wifistate = current.Call<string>("obtainWifiInfo");//返回WiFi信号强度
                }
            }
        }
        else if(Application.platform == RuntimePlatform.WindowsEditor)
        {
            // On platforms other than Android and the editor, the result stays empty.
            wifistate = "4";
        }
        return wifistate;
    }
}
