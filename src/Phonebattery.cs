/*
 * Mirrors the phone's battery level on a UISlider each frame, reading a percentage string from the
 * Android activity's "Getbattery" method, or using "100" in the editor.
 */
using UnityEngine;

public class Phonebattery : MonoBehaviour {

    private UISlider silder;
	// Use this for initialization
	void Start () 
    {
        silder = gameObject.GetComponent<UISlider>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        setPhonebattery();
	}

    public void setPhonebattery()
    {
        int battery;
        // TryParse leaves the slider unchanged when the string is empty, as it is on platforms
        // other than Android and the editor.
        if (!int.TryParse(getbattery(), out battery))
        {
            return;
        }
        // Converts a 0 to 100 percentage to the slider's 0 to 1 range, so "73" becomes 0.73.
        silder.value = battery / 100.0f;
    }

    public string getbattery()
    {
        string battery = string.Empty;
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                //指定返回 current 为 Android 中的上下文环境
                using (var current = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    //执行 Java中方法
                    battery = current.Call<string>("Getbattery");
                }
            }
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            battery = "100";
        }
        return battery;
    }
}
