/*
 * Cycles the hue of a shared material while the static bl_staranim flag is on. Start publishes the
 * inspector material through a static field and clears the flag.
 */
using UnityEngine;

public class scr_Material : MonoBehaviour
{
    public static bool bl_staranim = false;
    public Material mat_starPlayer;
    public static Material mat_starplayer;

    float f;
    Color c;
    int i;

    void Start ()
    {
        mat_starplayer = mat_starPlayer;
        bl_staranim = false;
    }
	
	void LateUpdate ()
    {
        // i counts 1, 2, 3, so the work runs only on every third frame; f then grows by 500 × that
        // frame's delta time, and the hue wraps to 0 at 360.
        if(i == 3)
        { 
            f += Time.deltaTime * 500;

            if (bl_staranim == true)
            {
                if (f >= 360)
                {
                    f = 0;
                }

                c = Color.HSVToRGB(f / 360, .75f, 1);
                mat_starplayer.color = c;
            }
            i = 0;
        }
        i++;
    }
}
