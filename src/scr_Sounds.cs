/*
 * Copies the clips assigned in the inspector and this object's AudioSource into static fields in
 * Start, so other scripts can play sounds through scr_Sounds.aud without a reference; these fields
 * stay null until Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class scr_Sounds : MonoBehaviour {

    public static AudioSource aud;

    public AudioClip ac_but_, ac_win_, ac_nextStage_, ac_coin_, ac_unlock_, ac_perfect_, ac_sizeUp_, ac_boom_, ac_shoke_;

    public static AudioClip ac_but, ac_win, ac_nextStage, ac_coin, ac_unlock, ac_perfect, ac_sizeUp, boom_, shoke_;

    void Start()
    {
        aud = GetComponent<AudioSource>();

        ac_but = ac_but_;
        ac_win = ac_win_;
        ac_nextStage = ac_nextStage_;
        ac_coin = ac_coin_;
        ac_unlock = ac_unlock_;
        ac_perfect = ac_perfect_;
        ac_sizeUp = ac_sizeUp_;
        boom_ = ac_boom_;
        shoke_ = ac_shoke_;
    }

    /// <summary>
    /// Handlers for UI events that play the click and unlock sounds.
    /// </summary>
    public void Button()
    {
        
        aud.PlayOneShot(ac_but);
    }
    public void BuyButton()
    {
        aud.PlayOneShot(ac_unlock);
    }
}
