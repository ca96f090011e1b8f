/*
 * Builds the stage progress bar with one prefab marker per stage, spaced 40 units apart and
 * centred on x = 0. The current-level and next-level end images are placed just outside the two
 * ends. The markers are stored in a static array so that scr_Cup can mark a cleared stage through
 * the static ChangeStageColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class scr_LevelBar : MonoBehaviour {

    public Image img_first, img_last;
    public GameObject pref_levelImg;
    private Image[] img_level;
    public static Image[] img_levelS;
    void LevelUI()
    {
        img_level = new Image[scr_Perm.i_stages];

        float fl_distance = 40, origin;

        // For an even count n, origin is -40·n/2 + 20, so 4 stages sit at -60, -20, 20 and 60; for
        // an odd count, origin is -40·(n/2), so 3 stages sit at -40, 0 and 40.
        if(scr_Perm.i_stages % 2 == 0)
        {
            var i_even = scr_Perm.i_stages / 2;
            origin = -fl_distance * i_even + fl_distance / 2;
            for (int i_stage = 0; i_stage < scr_Perm.i_stages; i_stage++)
            {
                var levelImg = Instantiate(pref_levelImg).transform;
                img_level[i_stage] = levelImg.GetComponent<Image>();
                levelImg.SetParent(transform, false);
                levelImg.localPosition = new Vector3(origin + fl_distance * i_stage, 0, 0);

            }
        }
        else
        {
            var i_even = scr_Perm.i_stages / 2;
            var origin_ = -fl_distance * i_even;

            for (int i_stage = 0; i_stage < scr_Perm.i_stages; i_stage++)
            {
                var levelImg = Instantiate(pref_levelImg).transform;
                img_level[i_stage] = levelImg.GetComponent<Image>();
                levelImg.SetParent(transform, false);
                levelImg.localPosition = new Vector3(origin_ + fl_distance * i_stage, 0, 0);
            }
        }
        img_last.transform.SetParent(transform, false);
        // Needs at least one stage. Each end image sits half a spacing beyond the outer marker
        // plus half its own width, so its inner edge is 20 units from that marker's centre.
        var fl_lastX = img_level[img_level.Length - 1].transform.localPosition.x + fl_distance/2 + img_last.GetComponent<RectTransform>().sizeDelta.x / 2;
        img_last.transform.localPosition = new Vector3(fl_lastX, 0, 0);


        img_first.transform.SetParent(transform, false);
        var fl_firstX = img_level[0].transform.localPosition.x - fl_distance / 2 - img_first.GetComponent<RectTransform>().sizeDelta.x / 2;
        img_first.transform.localPosition = new Vector3(fl_firstX, 0, 0);


        img_levelS = img_level;

    }
    void Start ()
    {
        LevelUI();
        // On every fifth level the next-level label shows a fixed text instead of a number, such
        // as at i_level 4 and 9.
        if((scr_Perm.i_level+1) % 5 == 0 && scr_Perm.i_level != 0)
        {
            img_last.transform.GetChild(0).GetComponent<Text>().text = "新沙滩";
            img_last.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "新沙滩";
        }
        else
        {
            img_last.transform.GetChild(0).GetComponent<Text>().text = (scr_Perm.i_level + 2).ToString();
            img_last.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = (scr_Perm.i_level + 2).ToString();
        }
        // A text and its child text get the same string; labels count from 1, so i_level 0 shows 1
        // and 2.
        img_first.transform.GetChild(0).GetComponent<Text>().text = (scr_Perm.i_level + 1).ToString();
        img_first.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = (scr_Perm.i_level + 1).ToString();
    }
    public static void ChangeStageColor()
    {
        // Activates the cleared stage's child; stageNow counts the stages done, so a value of 1
        // marks marker 0.
        img_levelS[scr_Game.stageNow - 1].transform.GetChild(0).gameObject.SetActive(true);
    }
}
