/*
 * A privacy consent panel that hides itself at start when scr_Perm already records acceptance.
 * Accept stores and saves acceptance, and PrivacyPolicy opens a web page.
 */
using UnityEngine;

public class Scr_PP : MonoBehaviour {
    void Start () {
        if (scr_Perm.accept)
            Accept();
    }

    public void Accept()
    {
        gameObject.SetActive(false);
        scr_Perm.accept = true;
        scr_Perm.Save();
    }

    public void PrivacyPolicy()
    {
        Application.OpenURL("https://policies.example/privacy-policy");
    }
}
