/*
 * Shows an exclamation image once, the first time a Player-tagged collider touches the trigger.
 * The image grows from zero to its original scale at 2 per second, holds 0.75 s, then shrinks at 6
 * per second and hides. The three stage flags hand off in order, like a small state machine.
 */
using UnityEngine;

public class scr_ExclamationMark : MonoBehaviour {
    public Transform tr_image;
    Vector3 v3_image;

    float delta;
    bool bl_stay;
    bool bl_down;
    bool bl_up;

    bool first;

	public void Start () {
        // The authored scale is captured before hiding so the grow stage has a target.
        v3_image = tr_image.localScale;
        tr_image.gameObject.SetActive(false);
    }

    void Update()
    {
        if(bl_up)
        {
            tr_image.localScale = Vector3.MoveTowards(tr_image.localScale, v3_image, Time.deltaTime * 2f);
            if(tr_image.localScale == v3_image)
            {
                bl_stay = true;
                bl_up = false;
            }
        }
        if(bl_stay)
        {
            delta += Time.deltaTime;
            float f = 0.75f;
            if (delta >= f)
            {
                bl_down = true;
                bl_stay = false;
                delta = 0;
            }
        }
        if(bl_down)
        {
            tr_image.localScale = Vector3.MoveTowards(tr_image.localScale, Vector3.zero, Time.deltaTime * 6f);
            if(tr_image.localScale == Vector3.zero)
            {
                bl_down = false;
                tr_image.gameObject.SetActive(false);
            }
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player" && !first)
        {
            tr_image.localScale = Vector3.zero;
            tr_image.gameObject.SetActive(true);
            bl_up = true;
            first = true;
        }
    }

    /// <summary>
    /// This also catches a player that is already inside when the check runs; first limits the
    /// whole effect to a single showing.
    /// </summary>
    public void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player" && !first)
        {
            tr_image.localScale = Vector3.zero;
            tr_image.gameObject.SetActive(true);
            bl_up = true;
            first = true;
        }
    }
}
