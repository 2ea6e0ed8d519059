/*
 * Provides a lazily created singleton MonoBehaviour that forwards ad, customer-service,
 * more-games, privacy and version requests to the current Android activity by Java method name,
 * and routes Java callbacks back to C# delegates. Awake fills a table with one empty slot per
 * AndroidToolEnum value and fetches the activity from UnityPlayer, so every call method depends on
 * jo being set there. CallAdEvent stores a callback before requesting a video ad, and
 * AdSuccessCallBack later parses the echoed number and invokes it. A channel name kept in
 * PlayerPrefs decides which buttons UpdateVersion shows.
 */
using System.Collections.Generic;
using UnityEngine;
public enum AndroidToolEnum
{
    None = 0,
    VideoClick,
    Qudao,
}

//安卓调用C#的工具包
public class AndroidTool : MonoBehaviour
{
    /// <summary>
    /// Name given to the GameObject that single creates.
    /// </summary>
    private static string objName = "AndroidObj";
    private string evaluating = "EVALUATING";
    /// <summary>
    /// Each of these strings is the name of a Java method called on the current activity, so a
    /// rename here only works if the Java side matches.
    /// </summary>
    private static string gameVideo1 = "GameVideo1";
    private static string chaPing = "ChaPing";
    private static string btnChaPing = "BtnChaPing";
    private static string keFu = "KeFu";
    private static string moreGame = "MoreGame";
    private static string u3DToAndroidExit = "U3DToAndroidExit";
    private static string timerAD = "TimerAD";
    private static string deleteAllAD = "DeleteAllAD";
    private static string yinSi = "YinSi";
    private static string Version = "Version";

    private static AndroidTool _single;
    public static AndroidTool single
    {
        get
        {
            // AddComponent runs Awake at once, so the callback table and Java handles exist before
            // single returns; DontDestroyOnLoad keeps them across scene loads such as SetPixel's
            // LoadScene(1).
            if (_single == null)
            {
                GameObject go = new GameObject(objName);
                _single = go.AddComponent<AndroidTool>();
                DontDestroyOnLoad(go);
            }
            return _single;
        }
    } 

    private AndroidJavaClass jc;

    private AndroidJavaObject jo;

    //安卓调用Unity的委托
    public delegate void AdCallBack();
    /// <summary>
    /// Keyed by the integer value of AndroidToolEnum and typed as System.Delegate so
    /// Delegate.Remove can work on the stored value.
    /// </summary>
    private Dictionary<int, System.Delegate> actions;
    private void Awake()
    {
        actions = new Dictionary<int, System.Delegate>();
        // Every enum value gets a key up front so indexer reads succeed; a number with no enum
        // member still throws KeyNotFoundException in AdSuccessCallBack.
        foreach (var enumValue in System.Enum.GetValues(typeof(AndroidToolEnum)))
        {
            actions.Add((int)enumValue, null);
        }
        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");// 获取类
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");// 操作Java对象
    }
   
    //选择版本
    public void IniVersion()
    {
        Debug.Log($"选择版本");

        jo.Call(Version);
    }
    //调用游戏视频广告
    public void CallAdEvent(AndroidToolEnum type, AdCallBack callBack)
    {
        // Assignment replaces any earlier callback of the same type instead of combining, so only
        // the latest requester is notified.
        actions[(int)type] = callBack;
        Ad1Func(type);

    }
    //调用游戏视频广告
    void Ad1Func(AndroidToolEnum i = 0)
    {
        int type = (int)i;
        
        Debug.Log($"视频广告{i}");
        // The enum goes out as its integer text, e.g. VideoClick becomes "1", the same form
        // AdSuccessCallBack parses.
        jo.Call(gameVideo1, new object[] { type.ToString() });
        
    }

    //调用游戏插屏广告
    public void Ad2Func()
    {

        Debug.Log($"插屏广告");
        jo.Call(chaPing);
    }

    //调用按钮插屏广告
    public void Ad3Func()
    {

        Debug.Log($"按钮插屏广告");
        jo.Call(btnChaPing);
    }
    //联系客服
    public void KeFu()
    {
        Debug.Log($"联系客服");
        jo.Call(keFu);
    }
    //更多精彩
    public void MoreGame()
    {
        Debug.Log($"更多精彩");
        jo.Call(moreGame);
    }
    //隐私协议
    public void YinSi()
    {
        Debug.Log($"隐私协议");
        jo.Call(yinSi);
    }
    //调用退出广告
    public void ExitCallBack()
    {
        Debug.Log($"退出广告");
        jo.Call(u3DToAndroidExit);
    }
    //调用计时广告
    public void TimerAD()
    {
        Debug.Log($"计时广告");
        jo.Call(timerAD);
    }
    //删除全部小广告
    public void DeleteAllAD()
    {
        Debug.Log($"删除广告");
        jo.Call(deleteAllAD);
    }
    //安卓调用时 广告的回调
    void AdSuccessCallBack(string iStr = "0")
    {
        // int.Parse throws FormatException on non-numeric text; "2", for example, selects the
        // Qudao slot.
        int i = int.Parse(iStr);
        if(actions[i] == null)
        {
            throw new System.Exception($"此委托没有数据{(AndroidToolEnum)i}");
        }
        ((AdCallBack)actions[i])();
    }

    public void RemoveEvent(AndroidToolEnum type, AdCallBack callBack)
    {
        // Delegate.Remove yields null when callBack was the only entry, so a later callback for
        // that type reaches the throw above.
        actions[(int)type] = System.Delegate.Remove(actions[(int)type], callBack);
    }
    //设置版本
    public void SetVersion(string version)
    {
        // Stored under "VersionNum", the key GetVersion reads with "" as the default.
        PlayerPrefs.SetString("VersionNum", version);
    }
    //读取版本
    public string GetVersion()
    {
        return PlayerPrefs.GetString("VersionNum", "");
    }
    //更新版本
    public void UpdateVersion(GameObject kefu, GameObject moregame)
    {
        Debug.Log("zzz更新版本配置");
        string current = GetVersion();

        // Only "Vivo" and "Oppo" turn buttons on; "Other", an empty string or any other value
        // leaves both as they are, and nothing is ever turned off here.
        switch (current)
        {
            case "Vivo":
                kefu.SetActive(true);
                break;

            case "Oppo":
                moregame.SetActive(true);
                kefu.SetActive(true);
                break;

            case "Other":
                break;
        }
    }
}
