/*
 * A full-screen image fade driven by static state. SetScene stores a scene index and reactivates
 * the fade; Update then raises alpha at 5 per second, loads that scene at alpha 1, and in the new
 * scene lowers alpha to 0 and stops, so clicks pass through again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Scr_Fade : MonoBehaviour {
    Image img;
    Color col;

    static bool bl_aktiv = true;
    bool bl_forward;

    static int i_scene;
	// Use this for initialization
	void Start () {
        img = GetComponent<Image>();
        col = img.color;
        // The image starts opaque and a fresh instance fades out, so each loaded scene fades in
        // over 0.2 s while the static flag stays on.
        col.a = 1;
	}

    public static void SetScene(int scene)
    {
        i_scene = scene;
        bl_aktiv = true;
    }
	
	// Update is called once per frame
	void Update () {
        if (!bl_aktiv)
            return;
        if(bl_forward)
        {
            col.a += 5f*Time.deltaTime;
            if(col.a >= 1)
            {
                bl_forward = false;
                SceneManager.LoadScene(i_scene);
            }
        }
        else
        {
            col.a -= 5f*Time.deltaTime;
            if(col.a <= 0)
            {
                bl_aktiv=false;
                bl_forward = true;
                col.a = 0;
                img.raycastTarget = false;
            }
        }
        img.color = col;
	}
}
