/*
 * Pulls Ball-tagged rigidbodies toward this object by overwriting their velocity with a flat
 * vector of 15 units per second, on entry and on every stay step.
 */
using UnityEngine;

public class scr_Staubsauger : MonoBehaviour {
    private Transform tr;
	// Use this for initialization
	void Start () {
        tr = transform;
	}

    Vector3 v3_dir;

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Ball")
        {
            v3_dir = tr.position - other.transform.position;
            v3_dir.y = 0;
            v3_dir = Vector3.Normalize(v3_dir);
            // Vertical speed is zeroed too; a ball directly over the centre gets a zero direction
            // and stops.
            other.GetComponent<Rigidbody>().velocity = v3_dir*15;
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Ball")
        {
            v3_dir = tr.position - other.transform.position;
            v3_dir.y = 0;
            v3_dir = Vector3.Normalize(v3_dir);
            other.GetComponent<Rigidbody>().velocity = v3_dir * 15;
        }
    }
}
