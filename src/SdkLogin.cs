/*
 * A lazily created singleton that registers itself as MarReceive's login listener and starts an
 * SDK login. The callbacks log each outcome. On success it sets MarReceive.Instance.isLogin and
 * schedules a method named StartGame one second later by name; on failure it clears that flag.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class SdkLogin : LoginListener
{
    /// <summary>
    /// This flag is static, so a recreated instance does not start a second login in the same run.
    /// </summary>
    private static bool isLogin = false;

    private static SdkLogin instance;

    public static SdkLogin Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("SdkLogin").AddComponent<SdkLogin>();
                instance.Init();
                return instance;
            }
            return instance;
        }
    }

    private void Init()
    {
        MarReceive.Instance.initLoginListener(this);
        if (!isLogin)
        {
            isLogin = true;
            login();
        }
    }

    public void login()
    {
        Debug.Log("SdkSystem Login");
        MarReceive.Instance.Login();
    }

    public override void InitSDKFail()
    {
        Debug.Log("初始化失败");
    }

    public override void InitSDKSuccessful()
    {
        Debug.Log("初始化成功");
    }

    public override void LoginFail()
    {
        Debug.Log("登录失败");
        MarReceive.Instance.isLogin = false;
    }

    public override void LoginSuccess()
    {
        Debug.Log("登录成功");
        Invoke("StartGame", 1f);
        MarReceive.Instance.isLogin = true;
    }

}
