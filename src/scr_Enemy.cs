/*
 * A hazard that destroys every collider entering its trigger except one tagged Player, playing a
 * sound and moving its particle effect to that spot.
 */
using UnityEngine;

public class scr_Enemy : MonoBehaviour {
    public ParticleSystem ps;
    public Transform tr_can;

	void Start () {
        tr_can.SetParent(null);
        // The scale is set while unparented, so the child's world scale becomes 1, and reparenting
        // keeps that.
        tr_can.localScale = Vector3.one;
        tr_can.SetParent(transform);
        tr_can.localPosition = Vector3.zero;
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag != "Player")
        {
            scr_Sounds.aud.PlayOneShot(scr_Sounds.shoke_);
            ps.Play();
            ps.transform.position = other.transform.position;
            other.transform.position = Vector3.zero;
            Destroy(other.gameObject);
        }
    }
}
