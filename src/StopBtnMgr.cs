/*
 * Opening shows the big native ad only if SdkSystem reports it ready; closing hides it and shows
 * the banner.
 */
using UnityEngine;

public class StopBtnMgr : MonoBehaviour {

    public void onOpenClick()
    {
        
        if (SdkSystem.Instance.GetBigNativeFlag()) {
            SdkSystem.Instance.ShowBigNative ();
        }

    }

    public void onCloseClick()
    {
        SdkSystem.Instance.HideBigNative ();
        SdkSystem.Instance.ShowBanner ("1");
    }
}
