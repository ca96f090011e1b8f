using UnityEngine;

public class scr_Player : MonoBehaviour {

    public static Transform tr;
    public static float rand;
    public static bool perfect;
    public static MeshRenderer mr;
    public static Material mat_normal;
    public static BoxCollider box;
    public static TrailRenderer trailS;

    public static float fl_scale, fl_camScale;
    public static float playerSpeed;

    public static bool bl_sizeUp, done, bl_move;

    public float fl_speed = 30;
    public Transform tr_camera;
    Vector3 v3_camOffset;

    /// <summary>
    /// Statics outlive a scene load, so each new player sets them afresh.
    /// </summary>
    void Awake()
    {
        tr = transform;
        mr = GetComponent<MeshRenderer>();
        mat_normal = mr.material;
        box = GetComponent<BoxCollider>();
        trailS = GetComponent<TrailRenderer>();
        trailS.emitting = false;
        fl_scale = tr.localScale.x;
        fl_camScale = 1;
        playerSpeed = fl_speed;
        perfect = false;
        bl_sizeUp = false;
        done = false;
        bl_move = false;
        v3_camOffset = tr_camera.position - tr.position;
        scr_Perm.GetDifficulty();
    }

    void Update()
    {
        if (bl_move)
        {
            tr.position += Vector3.forward * playerSpeed * Time.deltaTime;
        }
        // The screen's left edge steers to -rand, the right edge to +rand.
        if (Input.GetMouseButton(0) && !done)
        {
            float x = (Input.mousePosition.x / Screen.width * 2f - 1f) * rand;
            tr.position = new Vector3(Mathf.Clamp(x, -rand, rand), tr.position.y, tr.position.z);
        }
        if (bl_sizeUp)
        {
            tr.localScale = Vector3.MoveTowards(tr.localScale, Vector3.one * fl_scale, Time.deltaTime);
            if (tr.localScale == Vector3.one * fl_scale)
            {
                bl_sizeUp = false;
                bl_move = true;
            }
        }
        tr_camera.position = tr.position + v3_camOffset * fl_camScale;
    }

    /// <summary>
    /// The stage's stop zone halts the player and starts the cup's check.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (scr_Game.stageNow < scr_Game.scr_cup.Length && other.transform == scr_Game.scr_cup[scr_Game.stageNow].stop)
        {
            bl_move = false;
            box.enabled = false;
            scr_Game.scr_cup[scr_Game.stageNow].bl_check = true;
        }
    }
}
