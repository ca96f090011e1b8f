/*
 * A mine that drifts back and forth along local x and explodes when a Player-tagged collider
 * enters its trigger. Explode plays the particles, pushes rigidbodies within the radius, then
 * stops moving, disables its box collider and hides its mesh renderers so it cannot be set off
 * again.
 */
using UnityEngine;

public class scr_BOOM : MonoBehaviour {
    public float radius = 30f, speed = 2.5f, moveDist = 5f, stärke = 1f;
    Transform tr;
    Vector3 v30, v31;

    bool bl_hin,move = true;

    public ParticleSystem ps;

    public GameObject obj_fire;
    void Start () {
        tr = transform;
        v30 = tr.localPosition;
        v31 = v30;
        v31.x -= moveDist / 2f;
        v30.x += moveDist / 2f;
        // The integer Random.Range excludes its maximum, so the starting direction is a coin flip.
        bl_hin = Random.Range(0, 2) == 1;
        // This overrides any speed set in the inspector.
        speed = Random.Range(2f, 3f);
	}
	
	void Update () {
        if (!move)
            return;
        if (bl_hin)
        {
            tr.localPosition = Vector3.Lerp(tr.localPosition, v30, speed * Time.deltaTime);
            // Lerp only eases toward the target, so the turn happens within 0.25 of it: with
            // moveDist 5 and a start x of 0, the bounds are ±2.5 and the turn comes at 2.25.
            if(tr.localPosition.x >= (v30.x - 0.25f))
                bl_hin = false;
        }
        else
        {
            tr.localPosition = Vector3.Lerp(tr.localPosition, v31, speed * Time.deltaTime);
            if (tr.localPosition.x <= (v31.x + 0.25f))
                bl_hin = true;
        }
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Explode();
            scr_Sounds.aud.PlayOneShot(scr_Sounds.boom_);
        }
    }

    void Explode()
    {
        ps.Play();
        Collider[] coll = Physics.OverlapSphere(tr.position, radius);
        obj_fire.SetActive(false);
        foreach(Collider hit in coll)
        {
            // Objects on layer 0 are left unpushed.
            if (hit.gameObject.layer == 0)
                continue;
            Rigidbody rig = hit.GetComponent<Rigidbody>();
            if (rig != null)
                rig.AddExplosionForce(stärke / 1000, tr.position, radius);
        }
        move = false;
        GetComponent<BoxCollider>().enabled = false;
        MeshRenderer[] render = GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < render.Length; i++)
            render[i].enabled = false;
        GetComponent<MeshRenderer>().enabled = false;
    }
}
