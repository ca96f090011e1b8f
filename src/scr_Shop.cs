/*
 * Builds a skin shop from the prefab list. For each skin it creates a display model, a
 * buy-or-select button and a copy attached to the player, keeping only the viewed page's model and
 * button and the equipped skin's copy active. i_selectedPage is the skin being viewed, while the
 * static i_selectedSkin is the equipped one and the static skins list holds the owned indices;
 * both statics are saved through scr_Perm. ChangeValues restyles the visible button after paging,
 * buying or reopening. A rewarded video can add gems.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class scr_Shop : MonoBehaviour
{
    public GameObject[] pref_skins;
    public GameObject pref_shopButton;
    public Transform tr_parent;
    public GameObject obj_shopCam;
    public GameObject obj_otherCanvas;

    private GameObject[] shopSkins, shopButton, skinsImPlayer;
    [Space(16)]
    public Transform tr_player;

    //Welcher Ball wird gerade gezeigt?
    private int i_selectedPage;
    //Wie viel kostet der Skin?
    private int cost = 750;

    /// <summary>
    /// Owned skin indices; Bought searches this list linearly, so a duplicate entry changes
    /// nothing.
    /// </summary>
    public static List<int> skins = new List<int>();
    /// <summary>
    /// Must be below pref_skins.Length, because BuildShop and BuyOrSelect index the arrays with it.
    /// </summary>
    public static int i_selectedSkin = 0;

    public Text txt_name;

    public Sprite spr_select, spr_buy;

    public GameObject shopPanel;
    public GameObject noadText;

    void Start()
    {
        // Skin 0 is free, so it is added whenever the loaded list lacks it.
        bool hasDefaultSkin = false;

        foreach (int i in skins)
        {
            if (i == 0)
            {
                hasDefaultSkin = true;
                break;
            }
        }

        if (hasDefaultSkin == false)
            skins.Add(0);

        // The shop is built before its parent is hidden, so the objects already exist when
        // OnEnable runs on a later opening.
        BuildShop();
        //Behalten - muss beim Testen ausgestellt werden.
        transform.parent.gameObject.SetActive(false);
    }

    private void BuildShop()
    {
        shopSkins = new GameObject[pref_skins.Length];
        skinsImPlayer = new GameObject[pref_skins.Length];
        shopButton = new GameObject[pref_skins.Length];

        for (int i = 0; i < pref_skins.Length; i++)
        {
            shopSkins[i] = Instantiate(pref_skins[i]);
            shopSkins[i].transform.localEulerAngles = new Vector3(45, 180, 0);
            shopSkins[i].transform.localScale = new Vector3(40, 40 / 1.5f, 40);
            shopSkins[i].transform.localPosition = new Vector3(0, 0, -40);
            // Passing false to SetParent keeps the rotation, scale and position set above as local
            // values under tr_parent.
            shopSkins[i].transform.SetParent(tr_parent, false);
            shopSkins[i].SetActive(false);

            shopButton[i] = Instantiate(pref_shopButton);
            shopButton[i].transform.SetParent(tr_parent, false);
            shopButton[i].transform.localPosition = new Vector3(0, -240, 0);
            shopButton[i].SetActive(false);
            Button temp = shopButton[i].GetComponent<Button>();

            // j copies i for this iteration; otherwise the lambda would capture the shared loop
            // variable, and every button would pass pref_skins.Length.
            int j = i;
            //Temp(Referenz) Button, übergibt dem Kaufbutton den ausgewählten Skin
            temp.onClick.AddListener(() => { BuyOrSelect(j, temp.gameObject); });

            skinsImPlayer[i] = Instantiate(pref_skins[i]);
            skinsImPlayer[i].transform.SetParent(tr_player, false);
            skinsImPlayer[i].transform.localPosition = new Vector3(0, 0, 0);
            skinsImPlayer[i].transform.localEulerAngles = new Vector3(0, -180, 0);
            skinsImPlayer[i].transform.localScale = new Vector3(1, 1, 1);
            skinsImPlayer[i].SetActive(false);
        }

        // Only the equipped skin's model, button and player copy start visible; with no prefabs,
        // nothing is shown.
        if (shopSkins.Length != 0)
        {
            shopSkins[i_selectedSkin].SetActive(true);
            shopButton[i_selectedSkin].SetActive(true);
            skinsImPlayer[i_selectedSkin].SetActive(true);
        }

        i_selectedPage = i_selectedSkin;

        ChangeValues();
    }

    bool Bought(int i)
    {
        foreach (int j in skins)
        {
            if (j == i)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// An owned skin is equipped, and the shop closes by hiding tr_parent's parent and the shop
    /// camera and showing the other canvas. An unowned skin is bought if gems reach cost (750);
    /// otherwise the shortage panel shows, and the button is restyled. In every case the state is
    /// saved.
    /// </summary>
    public void BuyOrSelect(int i, GameObject button)
    {
        if (Bought(i) == true)
        {
            skinsImPlayer[i_selectedSkin].SetActive(false);
            i_selectedSkin = i;
            skinsImPlayer[i_selectedSkin].SetActive(true);
            tr_parent.parent.gameObject.SetActive(false);
            obj_otherCanvas.SetActive(true);
            obj_shopCam.SetActive(false);
        }
        else
        {
            if (scr_Perm.i_gems >= cost)
            {
                scr_Sounds.aud.PlayOneShot(scr_Sounds.ac_unlock);
                skins.Add(i);
                scr_Perm.i_gems -= cost;
                // The old copy is hidden before the index changes, so it does not stay visible
                // next to the new one.
                skinsImPlayer[i_selectedSkin].SetActive(false);
                i_selectedSkin = i;
                skinsImPlayer[i_selectedSkin].SetActive(true);
                scr_Game.ChangeCoins();
                // Buy
            }

            else
            {
                shopPanel.SetActive(true);
                // Show window for insufficient gems
            }

            // Restyles the viewed page's button, which is the clicked one, because only that
            // button is active.
            ChangeValues();
        }

        scr_Perm.Save();
    }

    public void ChangeSkinSelection(bool right)
    {
        scr_Sounds.aud.PlayOneShot(scr_Sounds.ac_but);

        if (right == true)
        {
            shopButton[i_selectedPage].SetActive(false);
            shopSkins[i_selectedPage].SetActive(false);

            // Wraps around: with four skins, page 3 moving right goes to 0, and page 0 moving left
            // goes to 3.
            i_selectedPage = i_selectedPage < shopSkins.Length - 1 ? i_selectedPage + 1 : 0;

            // Runs before the new button is activated, so the button already has its style when it
            // appears.
            ChangeValues();

            shopButton[i_selectedPage].SetActive(true);
            shopSkins[i_selectedPage].SetActive(true);

        }

        else
        {
            shopButton[i_selectedPage].SetActive(false);
            shopSkins[i_selectedPage].SetActive(false);

            i_selectedPage = i_selectedPage > 0 ? i_selectedPage - 1 : shopSkins.Length - 1;
            ChangeValues();

            shopButton[i_selectedPage].SetActive(true);
            shopSkins[i_selectedPage].SetActive(true);
        }
    }

    /// <summary>
    /// Treats child 0 of the button as the Text label and child 1 as an element shown only for
    /// unowned skins; the label sits at x 0 when that element is hidden and at x 16 when it shows.
    /// An unaffordable skin gets a gray label (value 0.5), but its button stays clickable, and
    /// BuyOrSelect then opens the shortage panel.
    /// </summary>
    void ChangeValues()
    {
        //Preise anpassen
        if (Bought(i_selectedPage) == true)
        {
            shopButton[i_selectedPage].transform.GetChild(0).GetComponent<Text>().text = "选择";
            shopButton[i_selectedPage].transform.GetChild(1).gameObject.SetActive(false);
            shopButton[i_selectedPage].transform.GetChild(0).localPosition = new Vector3(0, shopButton[i_selectedPage].transform.GetChild(0).localPosition.y, 0);
            shopButton[i_selectedPage].transform.GetChild(0).GetComponent<Text>().color = Color.white;
            shopButton[i_selectedPage].GetComponent<Image>().sprite = spr_select;
        }

        else
        {
            shopButton[i_selectedPage].transform.GetChild(0).GetComponent<Text>().text = cost.ToString();
            shopButton[i_selectedPage].GetComponent<Image>().sprite = spr_buy;
            if (scr_Perm.i_gems >= cost)
            {
                shopButton[i_selectedPage].transform.GetChild(0).GetComponent<Text>().color = Color.white;
                shopButton[i_selectedPage].transform.GetChild(0).localPosition = new Vector3(16, shopButton[i_selectedPage].transform.GetChild(0).localPosition.y, 0);
                shopButton[i_selectedPage].transform.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                // --> Inaktiv
                shopButton[i_selectedPage].transform.GetChild(0).GetComponent<Text>().color = Color.HSVToRGB(0,0,0.5f);
                shopButton[i_selectedPage].transform.GetChild(0).localPosition = new Vector3(16, shopButton[i_selectedPage].transform.GetChild(0).localPosition.y, 0);
                shopButton[i_selectedPage].transform.GetChild(1).gameObject.SetActive(true);
            }

        }

        // The name comes from the str_name component on the display model and goes to txt_name and
        // to the Text on its first child.
        txt_name.text = shopSkins[i_selectedPage].GetComponent<str_name>().skinName;

        txt_name.transform.GetChild(0).GetComponent<Text>().text = shopSkins[i_selectedPage].GetComponent<str_name>().skinName;
    }

    /// <summary>
    /// Grants 200 gems only when the callback reports completion, then refreshes the coins, saves
    /// and plays the coin animation; without a video, noadText shows for half a second.
    /// </summary>
    public void watchAdaddCoins()
    {
        if (SdkSystem.Instance.GetVideoFlag() == true)
        {
            SdkSystem.Instance.ShowVideo((isComplete) =>
            {
                if (isComplete)
                {
                    scr_Perm.i_gems += 200;
                    scr_Game.ChangeCoins();
                    scr_Perm.Save();
                    CoinsAnima.LaunchCoinAnimation();
                }
            });
        }
        else
        {
            this.noadText.SetActive(true);
            // Invoke finds enableAdText by its name string, so renaming that method stops the text
            // from hiding.
            this.Invoke("enableAdText", 0.5f);
        }
    }

    void updateCoinstext()
    {
    }

    void enableAdText()
    {
        noadText.SetActive(false);
    }

    bool first = false;

    /// <summary>
    /// Unity runs OnEnable before Start on the first activation, while the arrays are still null,
    /// so that call only sets first. Later activations show only the equipped skin's model and
    /// button and move the page back to it.
    /// </summary>
    public void OnEnable()
    {
        if (first == false)
        {
            first = true;
        }

        else
        {
            //End Level, wenn man im Shop war
            for (int i = 0; i < shopSkins.Length; i++)
            {
                if (i_selectedSkin == i)
                {
                    shopSkins[i].SetActive(true);
                    shopButton[i].SetActive(true);
                }
                else
                {
                    shopSkins[i].SetActive(false);
                    shopButton[i].SetActive(false);
                }
            }
            
            i_selectedPage = i_selectedSkin;
            ChangeValues();
        }

    }
}
