/*
 * Shop screen that unlocks objects in order: the static index counts the unlocked ones, and only
 * the first index entries of allobjects are shown. The price depends on index: 25 first, then 100,
 * then 300 for each later one.
 */
using UnityEngine;
using UnityEngine.UI;

public class scr_Map : MonoBehaviour {

    public GameObject[] allobjects;

    public static bool max;
    public static int index;
    int i_cost;
    public Text txt_cost, txt_gemsOut, txt_gems;
    public Button but_Buy;
    void Start () {
        Check();
        SdkSystem.Instance.ShowBigNative();
    }
    void Check()
    {
        if (index == 0) { i_cost = 25; }
        else if (index == 1) { i_cost = 100; }
        else{ i_cost = 300; }
        for (int i = 0; i < allobjects.Length; i++)
        {
            if(i < index) { allobjects[i].SetActive(true); }
            else { allobjects[i].SetActive(false); }
        }
        txt_gemsOut.text = scr_Perm.i_gems.ToString();
        txt_gems.text = scr_Perm.i_gems.ToString();
        if (scr_Perm.i_gems >= i_cost) { but_Buy.interactable = true; txt_cost.color = Color.white; }
        else { but_Buy.interactable = false; txt_cost.color = Color.gray; }
        // Once every object is unlocked, max is set and buying is disabled no matter how many gems
        // the player has.
        if (index != allobjects.Length)
        {
            txt_cost.text = i_cost.ToString();
        }
        else { max = true; txt_cost.text = "max"; txt_cost.color = Color.white; but_Buy.interactable = false; }
    }
    public void Buy()
    {
        if(allobjects.Length != index)
        {
            if (scr_Perm.i_gems >= i_cost)
            {
                // Gems are spent first, then Check refreshes the display and the next price before
                // Save runs.
                scr_Perm.i_gems -= i_cost;
                index++;
                Check();
                scr_Perm.Save();
            }
        }
    }
    public void Back()
    {
        Scr_Fade.SetScene(0);
    }
}
