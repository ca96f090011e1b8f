/*
 * Counts balls that enter a cup's trigger and, after one second of counting, decides the stage's
 * outcome. Reaching the needed count (half the max) rotates the bridge, which then advances the
 * stage and grows the player or, on the last stage, marks the level won. Falling short sets
 * scr_Game's wait-end flag instead. A bonus-line cup always rotates and pays one gem for each ball
 * inside. Each ball that enters also raises the score, updates the count label and starts a short
 * scale bounce of the bridge's parent, which runs in LateUpdate.
 */
using MoreMountains.NiceVibrations;
using UnityEngine;
using UnityEngine.UI;

public class scr_Cup : MonoBehaviour {

    public Transform tr_bridge;
    public Text txt_ballCount;

    private bool bl_play;
    private float fl_time;

    public ParticleSystem[] ps;

    /// <summary>
    /// Init sets i_ballNeed to half of i_ballMax, rounded down, so a max of 7 needs 3.
    /// </summary>
    public int i_ballMax;
    public int i_ballNeed;
    public int i_ballCount;

    /// <summary>
    /// Counting window flag, set from outside this class: balls count only while it is true, and
    /// one second of it triggers the single CheckBridge call.
    /// </summary>
    public bool bl_check;
    private float fl_delta;

    public bool bl_rotate;
    public ParticleSystem psHell;

    /// <summary>
    /// Bonus-line cups pay a gem per ball, show a fixed label instead of a count, and always pass.
    /// </summary>
    public bool bl_bonusLine;

    Text txt_gemsOut, txt_gems;
    [Space(16)]
    public Transform tr_L, tr_R, tr_parRays;
    /// <summary>
    /// These are only placeholders; Init replaces both bounce targets with values taken from the
    /// bridge parent's real scale.
    /// </summary>
    private Vector3 v3_up = new Vector3(1, 1.1f, 1.1f), v3_down = new Vector3(1, 1, 1);
    /// <summary>
    /// bl_up picks the bounce phase: first growing toward v3_up, then shrinking back to v3_down.
    /// </summary>
    private bool bl_bridgeBounceAnim = false, bl_up = true;
    public Transform stop;

    /// <summary>
    /// Set once the needed count is reached, so that a later drop below it switches the label to
    /// the hue-0 colours.
    /// </summary>
    public bool red;
    /// <summary>
    /// Must run before counting starts, because it sets the needed count and the bounce targets;
    /// for example, a parent scale of (2,1,1) gives v3_up (2.2,1.1,1) and v3_down (2,1,1).
    /// </summary>
    public void Init(int max)
    {
        i_ballMax = max;
        i_ballNeed = i_ballMax / 2;
        txt_ballCount.text = i_ballCount.ToString() + "/" + i_ballNeed.ToString();
        if (bl_bonusLine)
        {
            var main = psHell.main;
            var color = Color.HSVToRGB(150 / 180f, 1, 1);
            main.startColor = new ParticleSystem.MinMaxGradient(color);
            txt_ballCount.text = "完成";
        }
        v3_up.z = tr_bridge.parent.localScale.z;
        v3_up.y = tr_bridge.parent.localScale.y * 1.1f;
        v3_up.x = tr_bridge.parent.localScale.x * 1.1f;
        v3_down = tr_bridge.parent.localScale;
    }
    void Start()
    {
        // Spread for stage 0 is 30·1.125^0/2 − 2·scale.x, so a scale of 1 gives 13; BridgeRotate
        // recomputes it for each new stage.
        scr_Player.rand = (30 * Mathf.Pow(1.125f, 0) / 2) - (scr_Player.tr.localScale.x * 2);

        // Both texts show the same gem count, and a bonus ball that enters or leaves refreshes
        // them together.
        txt_gemsOut = scr_Game.obj_gemsS.transform.GetChild(1).GetChild(0).GetComponent<Text>();
        txt_gems = scr_Game.obj_gemsS.transform.GetChild(1).GetComponent<Text>();
    }
    void Update()
    {
        if(bl_check)
        {
            fl_delta += Time.deltaTime;
            // fl_delta grows only while bl_check is on, so the decision comes after one second of
            // counting time.
            if(fl_delta >= 1)
            {
                CheckBridge();
                bl_check = false;
            }
        }
        if(bl_rotate)
        {
            BridgeRotate();
        }

    }
    void CheckBridge()
    {
        // Bonus branch: there is no need to reach, and the perfect text depends only on filling
        // the cup to max; the next-stage sound plays once for each particle system in ps.
        if (bl_bonusLine)
        {
            bl_bonusLine = false;
            foreach (ParticleSystem p in ps)
            {
                p.Play();
                scr_Sounds.aud.PlayOneShot(scr_Sounds.ac_nextStage);
            }
            if (i_ballCount >= i_ballMax)
            {
                scr_Sounds.aud.PlayOneShot(scr_Sounds.ac_perfect);
                scr_Game.ChangePerfectText(true);
            }
            else
            {
                scr_Game.ChangePerfectText(false);
            }
            // A bonus cup always clears the player's perfect flag, whatever the count.
            scr_Player.perfect = false;
            bl_rotate = true;
            psHell.Play();
        }
        else if (i_ballCount >= i_ballNeed)
        {
            scr_Sounds.aud.PlayOneShot(scr_Sounds.ac_nextStage);
            // Shows the bonus text on the second-to-last stage of every fifth level, such as
            // i_level 4, 9 or 14.
            if((scr_Perm.i_level+1) % 5 == 0 && scr_Game.stageNow == scr_Perm.i_stages - 2 && scr_Perm.i_level != 0)
            {
                scr_Game.obj_bonusTextS.SetActive(true);
            }
            // A full cup gives the player the star material and starts its animation; otherwise
            // the normal material is restored.
            if (i_ballCount >= i_ballMax)
            {
                foreach (ParticleSystem p in ps)
                {
                    p.Play();
                }
                scr_Sounds.aud.PlayOneShot(scr_Sounds.ac_perfect);
                scr_Player.perfect = true;
                scr_Game.ChangePerfectText(true);
                scr_Player.mr.material = scr_Material.mat_starplayer;
                scr_Material.bl_staranim = true;
            }
            else
            {
                scr_Player.perfect = false;
                scr_Game.ChangePerfectText(false);
                scr_Player.mr.material = scr_Player.mat_normal;
                scr_Material.bl_staranim = false;
            }
            bl_rotate = true;
            psHell.Play();
        }
        else
        {
            // Too few balls: the bridge does not rotate, and the stage ends through scr_Game's
            // wait-end flag.
            scr_Game.bl_waitEnd = true;
        }
    }
    void OnTriggerEnter(Collider other)
    {
        // Counts only during the check window; a counted ball moves to layer 9, and it moves to
        // layer 11 when it leaves.
        if (other.tag == "Ball" && bl_check)
        {
            i_ballCount++;
            if (bl_bonusLine)
            {
                scr_Perm.i_gems += 1;
                txt_gemsOut.text = scr_Perm.i_gems.ToString();
                txt_gems.text = scr_Perm.i_gems.ToString();
            }
            scr_Game.i_score++;
            // Vibrates only for the first ball in, and only when both vibrate settings are on.
            if (scr_Perm.bl_vibrate && i_ballCount == 1 && scr_Perm.bl_setVibrate)
            {
                MMVibrationManager.Haptic(HapticTypes.MediumImpact);
            }
            other.gameObject.layer = 9;
            scr_Game.scoreBounceAnim = true;
            txt_ballCount.text = i_ballCount.ToString() + "/" + i_ballNeed.ToString();
            // Reaching the need exactly changes the label colours and sets red; a count that keeps
            // rising past the need leaves the colours as they are.
            if (i_ballCount == i_ballNeed)
            {
                txt_ballCount.color = Color.HSVToRGB(55 / 180f, 0.75f, 1f);
                txt_ballCount.GetComponent<Outline>().effectColor = Color.HSVToRGB(80 / 180f, 1f, 0.5f);

                red = true;

            }
            else if(i_ballCount < i_ballNeed && red)
            {
                txt_ballCount.color = Color.HSVToRGB(0, 0.75f, 1f);
                txt_ballCount.GetComponent<Outline>().effectColor = Color.HSVToRGB(0, 1f, 0.5f);
            }
            if (bl_bonusLine)
            {
                txt_ballCount.text = "完成";
            }
            // Each entry restarts the bounce from its growing phase.
            bl_bridgeBounceAnim = true;
            bl_up = true;
        }
    }
    void OnTriggerExit(Collider other)
    {
        // Undoes an entry's count and score while the check window is open.
        if(other.tag == "Ball" && bl_check)
        {
            other.gameObject.layer = 11;
            i_ballCount--;
            scr_Game.i_score--;
            txt_ballCount.text = i_ballCount.ToString() + "/" + i_ballNeed.ToString();
            if (i_ballCount < i_ballNeed && red)
            {
                txt_ballCount.color = Color.HSVToRGB(0, 0.75f, 1f);
                txt_ballCount.GetComponent<Outline>().effectColor = Color.HSVToRGB(0, 1f, 0.5f);
            }
            if (bl_bonusLine)
            {
                // A ball that leaves takes its gem back, as it does its count and score.
                scr_Perm.i_gems -= 1;
                txt_gemsOut.text = scr_Perm.i_gems.ToString();
                txt_gems.text = scr_Perm.i_gems.ToString();
                txt_ballCount.text = "完成";
            }
        }
    }

    void LateUpdate()
    {
        if (!bl_bridgeBounceAnim) return;

        if (bl_up)
        {
            // MoveTowards returns the target exactly once it is within one step, so the equality
            // test on x ends each phase; the scale moves 2 units per second going up and 3 units
            // per second going down.
            tr_bridge.parent.localScale = Vector3.MoveTowards(tr_bridge.parent.localScale, v3_up, Time.deltaTime * 2);

            if(tr_bridge.parent.localScale.x == v3_up.x)
            {
                bl_up = false;
            }
        }
        else
        {
            tr_bridge.parent.localScale = Vector3.MoveTowards(tr_bridge.parent.localScale, v3_down, Time.deltaTime * 3);

            if (tr_bridge.parent.localScale.x == v3_down.x)
            {
                bl_up = true;
                bl_bridgeBounceAnim = false;
            }
        }
    }
    void BridgeRotate()
    {
        // Turns at 180 degrees per second; RotateTowards lands exactly on the target, so the
        // equality check passes once the target is reached.
        tr_bridge.localRotation = Quaternion.RotateTowards(tr_bridge.localRotation, Quaternion.Euler(0, -90f, 90f), 90f * 2 * Time.deltaTime);
        if (tr_bridge.localRotation == Quaternion.Euler(0, -90f, 90f))
        {
            // stageNow must rise before ChangeStageColor runs, because that method marks marker
            // stageNow-1, the stage just cleared.
            scr_Game.stageNow++;
            scr_LevelBar.ChangeStageColor();
            bl_rotate = false;
            scr_Player.box.enabled = true;
            if (scr_Game.stageNow < scr_Perm.i_stages)
            {
                // Growth for each stage: rand uses 1.125^stageNow, so stage 2 gives 30·1.265625/2
                // ≈ 18.98 minus twice the player's x scale.
                scr_Player.fl_scale += 0.25f;
                scr_Player.fl_camScale += 0.1f;
                scr_Player.playerSpeed += 5;
                scr_Player.rand = (30 * Mathf.Pow(1.125f, scr_Game.stageNow) / 2) - (scr_Player.tr.localScale.x * 2);
                scr_Player.bl_sizeUp = true;
                scr_Sounds.aud.PlayOneShot(scr_Sounds.ac_sizeUp);
                scr_Game.obj_sizeTextS.SetActive(true);
            }
            else
            {
                // Last stage done: sets the win flags, sends the player forward at speed 140 and
                // advances the level counter.
                scr_Game.won = true;
                scr_Player.done = true;
                scr_Player.bl_move = true;
                scr_Player.trailS.emitting = true;
                scr_Player.playerSpeed = 140;
                scr_Game.bl_waitEnd = true;
                scr_Perm.i_level++;
            }
        }

    }
}
