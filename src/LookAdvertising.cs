/*
 * A button that shows or hides itself from the SDK's big-native flag; when pressed, it runs the
 * SDK check and hides itself. Awake publishes the most recently awakened instance as Instance,
 * which MoreGame and anim_winPanel reach through. OpenButton rechecks the flag and, when it is
 * set, also shows the native ad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

public class LookAdvertising : MonoBehaviour {
    private static LookAdvertising instance;

    public static LookAdvertising Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Button btn = gameObject.GetComponent<Button>();
        btn.onClick.AddListener(() =>
        {
            SdkSystem.Instance.CheckBigNative();
            gameObject.SetActive(false);
            
        });
        if(SdkSystem.Instance.GetBigNativeFlag())
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void OpenButton()
    {
        Debug.Log("SdkSystem OpenButton");
        if (SdkSystem.Instance.GetBigNativeFlag())
        {
            gameObject.SetActive(true);
            SdkSystem.Instance.ShowBigNative();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
