// Plain stand-in for the channel's ad and sign-in SDK bridge: no ad is shown and no one signs in.
// It logs what is asked, answers the login with success and, while a video is ready, reports a
// rewarded video watched to the end. The host may turn the flags off.
using UnityEngine;

public class MarReceive
{
    private static MarReceive instance;

    public static MarReceive Instance
    {
        get
        {
            if (instance == null)
                instance = new MarReceive();
            return instance;
        }
    }

    public bool isLogin;
    public bool videoFlag = true;
    public bool bigNativeFlag = true;
    public string channelName = "1007";

    private LoginListener loginListener;
    private ADListener adListener;

    public void initLoginListener(LoginListener listener) { loginListener = listener; }
    public void initADListener(ADListener listener) { adListener = listener; }

    public void Login() { loginListener.LoginSuccess(); }

    public void ShowBanner(string msg) { Debug.Log("MarReceive ShowBanner " + msg); }
    public void HideBanner() { Debug.Log("MarReceive HideBanner"); }
    public void ShowSplash() { Debug.Log("MarReceive ShowSplash"); }
    public void ShowInters() { Debug.Log("MarReceive ShowInters"); }
    public void OpenMoreGame() { Debug.Log("MarReceive OpenMoreGame"); }
    public void showBigNative() { Debug.Log("MarReceive showBigNative"); }
    public void hideBigNative() { Debug.Log("MarReceive hideBigNative"); }
    public void checkBigNative() { Debug.Log("MarReceive checkBigNative"); }

    public bool getIntersFlag() { return true; }
    public bool getVideoFlag() { return videoFlag; }
    public bool getBigNativeFlag() { return bigNativeFlag; }
    public string getChannelName() { return channelName; }
    public bool isSupportExit() { return false; }

    /// <summary>
    /// While a video is ready it is watched to the end.
    /// </summary>
    public void ShowReward()
    {
        if (videoFlag)
            adListener.RewardVideo("1");
    }

    public void Exit() { Application.Quit(); }
}
