/*
 * Bobs the object between the world position and scale captured in Start and an offset copy: 0.25
 * higher, shifted 0.1 on x and z, and with scale widened by 0.05 on x and z.
 */
using UnityEngine;

public class anim_water : MonoBehaviour {
    Transform tr;

    Vector3 v3_posDef;
    Vector3 v3_pos;

    Vector3 v3_scaleDef;
    Vector3 v3_scale;

    Vector3 v3_eu = new Vector3(0f,0f,-0.5f);

    bool up = true;

	void Start () {
        tr = transform;

        v3_posDef = tr.position;
        v3_scaleDef = tr.localScale;

        v3_pos = v3_posDef + new Vector3(0.1f,0.25f,0.1f);
        v3_scale = v3_scaleDef + new Vector3(0.05f,0f,0.05f);
	}

    void Update()
    {
        if (up)
        {
            tr.position = Vector3.MoveTowards(tr.position,v3_pos, Time.deltaTime*0.5f);
            tr.localScale = Vector3.MoveTowards(tr.localScale, v3_scale, Time.deltaTime * 0.025f);
            // The direction flips only once both values arrive, so the scale leg of about 2.8 s
            // sets the pace rather than the position leg of about 0.57 s.
            if (tr.position == v3_pos && tr.localScale == v3_scale)
                up = false;
        }
        else
        {
            tr.position = Vector3.MoveTowards(tr.position, v3_posDef, Time.deltaTime * 0.5f);
            tr.localScale = Vector3.MoveTowards(tr.localScale, v3_scaleDef, Time.deltaTime * 0.025f);
            if ( tr.position == v3_posDef && tr.localScale == v3_scaleDef)
                up = true;
        }
    }
}
