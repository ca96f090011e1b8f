/*
 * Moves the object back and forth along x between two points moveDist apart, centred on its start,
 * easing toward each with Lerp. Any non-Player object that enters its trigger is deactivated, and
 * a particle burst plays where it was.
 */
using UnityEngine;

public class scr_wall : MonoBehaviour
{
    Transform tr;
    Vector3 v3_1, v3_2;

    bool bl_hin;

    public ParticleSystem ps;

    public float radius = 30, speed = 2.5f, moveDist = 5, stärke = 1;

    void Start()
    {
        tr = transform;
        v3_1 = tr.position;
        v3_2 = v3_1;

        v3_2.x -= moveDist / 2;
        v3_1.x += moveDist / 2;
    }

    void Update()
    {
        if(bl_hin)
        {
            tr.position = Vector3.Lerp(tr.position, v3_1, speed * Time.deltaTime);

            // Lerp only approaches its target, so the 0.25 margin is needed for the direction ever
            // to flip.
            if (tr.position.x >= v3_1.x - .25f)
            {
                bl_hin = false;
            }
        }

        else
        {
            tr.position = Vector3.Lerp(tr.position, v3_2, speed * Time.deltaTime);

            if (tr.position.x <= v3_2.x + .25f)
            {
                bl_hin = true;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag != "Player")
        { 
        other.gameObject.SetActive(false);
        ps.transform.position = other.transform.position;
        ps.Play();
        }
    }
}
