/*
 * Popup text cycle that restarts on each enable. The scale grows from zero to 1 at 2 per second
 * (0.5 s), holds, then shrinks to zero at 8 per second (0.125 s) and deactivates the object. The
 * stage flags hand off in order, and one frame can advance more than one stage.
 */
using UnityEngine;

public class anim_PopupText : MonoBehaviour {

    float delta;
    bool bl_stay;
    bool bl_down;
    bool bl_up;
    public bool bl_bonus;

	void Update () {
	    if(bl_up)
        {
            transform.localScale = Vector3.MoveTowards(transform.localScale, Vector3.one, Time.deltaTime*2);
            if(transform.localScale == Vector3.one)
            {
                bl_stay = true;
                bl_up = false;
            }
        }
        if(bl_stay)
        {
            delta += Time.deltaTime;
            // The hold lasts 1.25 s for bonus text and 0.75 s otherwise.
            float f = bl_bonus ? 1.25f : 0.75f;
            if (delta >= f)
            {
                bl_down = true;
                bl_stay = false;
                delta = 0;
            }
        }
        if(bl_down)
        {
            transform.localScale = Vector3.MoveTowards(transform.localScale, Vector3.zero, Time.deltaTime * 8);
            if(transform.localScale == Vector3.zero)
            {
                bl_down = false;
                gameObject.SetActive(false);
            }
        }
	}

    void OnEnable()
    {
        bl_up = true;
        transform.localScale = Vector3.zero;
    }
}
