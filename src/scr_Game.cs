/*
 * Builds one level's stages and runs its round flow and user interface. Start copies inspector
 * references into static fields, clears round flags with Restart, and calls Build to lay out
 * scr_Perm.i_stages stages one after another along z, each with a cup, scenery and a random
 * collectable set. It then restores the sound and vibration settings. Static state such as
 * i_score, bl_waitEnd, won and scr_cup is shared with other scripts: when bl_waitEnd is set,
 * Update calls End one second later on a win, or on a loss opens the revive offer. End shows the
 * result panel and updates score and gems, and Update then steps the gem count and the panel
 * animations frame by frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.NiceVibrations;

public class scr_Game : MonoBehaviour {

	/// <summary>
	/// Index of the current stage. Restart sets it to 0, and Weiter uses it to pick the cup in
	/// scr_cup that rotates again after a revive.
	/// </summary>
	public static int stageNow;

	public GameObject pref_stage;
	public GameObject[] pref_end;
	public GameObject[] pref_endHouse;
	public GameObject[] pref_endForest;
	/// <summary>
	/// Ground (child 0) of the last stage spawned. Its z scale sets the gap before the next stage
	/// or the end piece.
	/// </summary>
	private Transform tr_preStage;

	/// <summary>
	/// Collectable-set prefabs, one array for each stage index 0 to 4. SpawnCollectables picks one
	/// random entry from the array that matches its stage.
	/// </summary>
	public GameObject[] obj_balls1;
	public GameObject[] obj_balls2;
	public GameObject[] obj_balls3;
	public GameObject[] obj_balls4;
	public GameObject[] obj_balls5;

	/// <summary>
	/// Placement cursor shared by SpawnStage and SpawnCollectables. SpawnStage advances z and sets
	/// y to -25.5 for the ground, then SpawnCollectables sets y to 1 at the same z, so the order of
	/// calls in Build matters.
	/// </summary>
	private Vector3 v3_spawnPos = new Vector3(0, 25.5f, 0);
	private float fl_ballSize = 1.25f;

	/// <summary>
	/// Set true elsewhere when a round finishes. Update acts on it once, according to won, and then
	/// clears it.
	/// </summary>
	public static bool bl_waitEnd = false;
	/// <summary>
	/// One cup per stage, filled by SpawnStage in stage order and initialised in Build with that
	/// stage's ball count.
	/// </summary>
	public static scr_Cup[] scr_cup;

	[Space(16)]
	public static int i_score;
	public static int i_best;

	public Text txt_scoreOut;
	public Text txt_score;

	public Text txt_endScoreOut;
	public Text txt_endScore;
	/// <summary>
	/// Static mirrors of the end-panel texts, assigned in Start, so that the static End can write
	/// to them.
	/// </summary>
	public static Text txt_endScoreOutS;
	public static Text txt_endScoreS;
	public Text txt_endBestOut;
	public Text txt_endBest;
	public static Text txt_endBestOutS;
	public static Text txt_endBestS;
	public Text txt_FendScoreOut;
	public Text txt_FendScore;
	public static Text txt_FendScoreOutS;
	public static Text txt_FendScoreS;
	public Text txt_FendBestOut;
	public Text txt_FendBest;
	public static Text txt_FendBestOutS;
	public static Text txt_FendBestS;

	[Space(16)]
	public Material mat_water;
	public Material mat_ground;
	public Material mat_bridge;
	public Material mat_markierung;

	public static bool bl_start;

	public Text txt_myCrystal;
	public Text txt_myCrystalOut;
	public Text txt_endCrystal;
	public Text txt_endCrystalOut;
	/// <summary>
	/// Gem total shown while the reward counts up. End and GetGems seed it with the total before
	/// the reward is added, and Crystal adds one per tick.
	/// </summary>
	private static int i_animCrystal;
	/// <summary>
	/// Gems still to be counted in the animation. Crystal counts it down to zero.
	/// </summary>
	private static int i_getCrystal;

	public Text EndLevelOut;
	public Text EndLevel;
	public Text FEndLevelOut;
	public Text FEndLevel;

	public static bool won;

	[Space(16)]
	public GameObject obj_titel;
	public GameObject obj_tts;
	public GameObject obj_gems;
	public static GameObject obj_gemsS;
	public GameObject obj_shop;
	public GameObject obj_setting;
	public GameObject obj_option;
	public GameObject obj_gridLevel;
	public GameObject obj_map;
	public GameObject obj_NoAD;
	public GameObject obj_win;
	public GameObject obj_fail;
	public GameObject settingBu_;
	public static GameObject obj_gridLevelS;
	public static GameObject obj_scoreS;
	public static GameObject obj_winS;

	public static GameObject obj_failS;

	public static Text txt_coin;
	public Text _txt_coin;

	public Image img_start;
	public Image img_voice;
	public Image img_Vib;

	public Sprite spr_VibOn;
	public Sprite spr_VibOff;
	public Sprite voiceOn;
	public Sprite voiceOff;

	/// <summary>
	/// Set by other scripts to start the score pulse. TextBounce clears it once the scale is back
	/// to one; scoreBounceTo is false while the score grows and true while it shrinks.
	/// </summary>
	public static bool scoreBounceAnim = false;
	bool scoreBounceTo = false;
	/// <summary>
	/// Seconds since a won round set bl_waitEnd.
	/// </summary>
	float fl_waitEndTime = 0;

	public scr_Perm perm_;
	/// <summary>
	/// Static copy of perm_, set in Start, so the static End can reach it.
	/// </summary>
	public static scr_Perm perm;

	[Space(16)]
	public GameObject[] pref_deko;
	public GameObject[] pref_haus;
	public GameObject[] pref_forest;

	[Space(16)]
	public Material mat_bonusLineGround;
 	public Material mat_bonusLineMarkierung;

	public  Mesh[] mesh;
	public  Mesh ms_crystal;
	public  Material mat_crystal;

	Transform tr_temp;
	Transform tr;
	static int s;

	public GameObject can,can2;



	public static Text txt_myCrystalS;
	public static Text txt_myCrystalOutS;
	void Start () {

		// Setting vSyncCount to 0 turns off vertical sync, which lets targetFrameRate take effect.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;

		txt_endScoreOutS = txt_endScoreOut;
		txt_endScoreS = txt_endScore;
		txt_endBestOutS = txt_endBestOut;
		txt_endBestS = txt_endBest;
		txt_FendScoreOutS = txt_FendScoreOut;
		txt_FendScoreS = txt_FendScore;
		txt_FendBestOutS = txt_FendBestOut;
		txt_FendBestS = txt_FendBest;
		// The int overload of Random.Range excludes its upper bound, so the gem reward is 25 to 50
		// inclusive.
		i_getCrystal = Random.Range(25,51);

		// scr_Perm.i_level is zero-based, so level 0 is labelled 1.
		EndLevelOut.text = "关卡 " + (scr_Perm.i_level + 1);
		EndLevel.text = "关卡 " + (scr_Perm.i_level + 1);
		FEndLevelOut.text = "关卡 " + (scr_Perm.i_level + 1);
		FEndLevel.text = "关卡 " + (scr_Perm.i_level + 1);
		txt_myCrystalS = txt_myCrystal;
		txt_myCrystalOutS = txt_myCrystalOut;
		txt_coin = _txt_coin;
		// Static fields keep their values across scene reloads, so Restart clears the round flags
		// each time this component starts.
		Restart();
		Build();
		ChangeCoins();

		txt_endCrystal.text = "+" + i_getCrystal.ToString();
		txt_endCrystalOut.text = "+" + i_getCrystal.ToString();
		// The video reward is Num times the level reward. With Num 2 and i_getCrystal 30, both
		// labels read 60 and coinsAdd becomes 60.
		showRewoard.text = (Num * i_getCrystal).ToString();
		showRewoard2.text = (Num * i_getCrystal).ToString();
		coinsAdd = Num * i_getCrystal;

		obj_gridLevelS = obj_gridLevel;
		obj_scoreS = txt_scoreOut.gameObject;

		obj_winS = obj_win;
		obj_failS = obj_fail;

		obj_gemsS = obj_gems;

		SetText();
		ClickVib(true);

		perm = perm_;
		MapMark();
		fristGame = true;

		// The free-gems button appears only when the SDK reports that a rewarded video is
		// available.
		if (SdkSystem.Instance.GetVideoFlag())
			obj_getGems.SetActive(true);
		else
			obj_getGems.SetActive(false);
        // LateUpdate writes the "frist" key, so its presence means an earlier session has run, and
        // the first-launch state ends.
        if (PlayerPrefs.HasKey("frist"))
        {
			fristGame = false;

		}
        // Sound starts enabled on first launch or when the stored "voice" value equals i_voiceOn,
        // which is 1. The stored values are 1 for on and 0 for off, so any other stored value
        // starts muted. enableVoice is true when sound is off.
        if (i_voiceOn == PlayerPrefs.GetInt("voice")||fristGame)
        {
			enableVoice = false;
			enabelsound();
		}
        else
        {
			enableVoice = true;
			disenablesound();
		}
	}

	/// <summary>
	/// Resets the round flags held in static fields. stageNow, i_animCrystal and the animation
	/// flags start from zero for a fresh round.
	/// </summary>
	void Restart()
	{
		bl_crystalAnim = false;
		stageNow = 0;
		i_animCrystal = 0;
		bl_start = false;
		bl_waitEnd = false;
		won = false;
		bl_animPanelPopup = false;
	}

	/// <summary>
	/// Hides the menus, lets the player move, and shows the score and the level grid. Turning off
	/// raycastTarget stops img_start from catching further taps.
	/// </summary>
	public void GameStart()
	{
		perm.InfoStart();
		obj_titel.SetActive(false);
		obj_tts.SetActive(false);
		obj_shop.SetActive(false);
		obj_setting.SetActive(false);
		obj_option.SetActive(false);
		obj_map.SetActive(false);
		MoreGame.Instance.gameObject.SetActive(false);
		// Runs only when obj_NoAD is assigned in the inspector.
		if(obj_NoAD)
        {
			obj_NoAD.SetActive(false);
		}
		scr_Player.bl_move = true;
		bl_start = true;
		txt_scoreOut.gameObject.SetActive(true);
		obj_gridLevel.SetActive(true);
		img_start.raycastTarget = false;
	}

	void LateUpdate () {
		PlayerPrefs.SetInt("frist", 10);
		// Unity also reports the Android back button as Escape. Releasing it calls the SDK exit.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
            if (SdkSystem.Instance.IsSupportExit())
            {
				SdkSystem.Instance.Exit();
            }
            else
            {
				SdkSystem.Instance.Exit();

			}

		}

	}

	/// <summary>
	/// Saves scr_Perm and reloads scene 0 through the fade, which rebuilds the level from Start.
	/// </summary>
	public void GameRestart () {
		Scr_Fade.SetScene(0);
		scr_Perm.Save();
	}

	/// <summary>
	/// Static so other scripts can end a round without a reference. It reaches the scene only
	/// through the static copies made in Start, so it must not run before Start.
	/// </summary>
	public static void End (bool win) {

		if (win)
		{
			// An interstitial is shown only when the SDK flag allows one.
			if(SdkSystem.Instance.GetIntersFlag())
				SdkSystem.Instance.Inter();
			perm.InfoWin();
				scr_Sounds.aud.PlayOneShot(scr_Sounds.ac_win);
				obj_gridLevelS.SetActive(false);
				obj_scoreS.SetActive(false);
				obj_winS.SetActive(true);
				obj_gemsS.SetActive(true);

				// The label counts up from the old total, while the stored total already includes
				// the reward. With 100 gems and a reward of 30, i_gems becomes 130 at once, and
				// Crystal shows 101 up to 130.
				i_animCrystal = scr_Perm.i_gems;
				bl_crystalAnim = true;
				scr_Perm.i_gems += i_getCrystal;

				txt_endScoreOutS.text = "分数 " + i_score.ToString();
				txt_endScoreS.text = "分数 " + i_score.ToString();

				if (i_score > i_best)
					i_best = i_score;

				// Save runs after i_gems is raised, so the reward is stored.
				scr_Perm.Save();

				txt_endBestOutS.text = "最高 " + i_best.ToString();
				txt_endBestS.text = "最高 " + i_best.ToString();

				scr_Perm.SetDifficulty(true);

				// Haptics fire only when both scr_Perm flags are on.
				if (scr_Perm.bl_vibrate && scr_Perm.bl_setVibrate)
					MMVibrationManager.Haptic(HapticTypes.Success);

				// AnimActivateEnd then reveals the obj_winPanel entries one at a time.
				bl_animPanelPopup = true;
				bl_animWin = win;
		}
		else if (!win)
		{
			if (SdkSystem.Instance.GetIntersFlag())
				SdkSystem.Instance.Inter();

			perm.InfoFail();

				txt_FendScoreOutS.text = "分数 " + i_score.ToString();
				txt_FendScoreS.text = "分数 " + i_score.ToString();

				if (i_score > i_best)
					i_best = i_score;

				txt_FendBestOutS.text = "最高 " + i_best.ToString();
				txt_FendBestS.text = "最高 " + i_best.ToString();

				// The score is cleared only on a loss. After a win, i_score keeps its value.
				i_score = 0;
				obj_gridLevelS.SetActive(false);
				obj_scoreS.SetActive(false);
				obj_failS.SetActive(true);

				if (scr_Perm.bl_vibrate && scr_Perm.bl_setVibrate)
					MMVibrationManager.Haptic(HapticTypes.Failure);

				scr_Perm.SetDifficulty(false);
				bl_animPanelPopup = true;
				bl_animWin = win;
			}
	}

	/// <summary>
	/// Stages must be built in index order. Each SpawnStage reads tr_preStage and v3_spawnPos left
	/// by the previous one, and the last SpawnCollectables places the end piece after the last
	/// stage.
	/// </summary>
	void Build () {
		scr_cup = new scr_Cup[scr_Perm.i_stages];
		for (int i = 0; i < scr_Perm.i_stages; i++)
		{
			SpawnStage(i);
			scr_cup[i].Init( SpawnCollectables(i) );
		}
		
		SetEnvironment();
	}

	/// <summary>
	/// Instantiates the stage prefab and fits it to index i. The width grows by a factor of 1.125
	/// per stage: stage 0 is 30 wide, stage 1 is 33.75 and stage 2 is about 37.97. It relies on the
	/// prefab's child order: child 0 is the ground whose scale drives the layout, and child 1 holds
	/// the scr_Cup.
	/// </summary>
	void SpawnStage (int i) {
		Transform tr = Instantiate(pref_stage).transform;

		// SpawnHouse returns 2 for levels 60–89 and SpawnForest returns 2 from level 90 on, so
		// decoration appears only on levels 0–59.
		if (SpawnHouse() != 2 && SpawnForest() != 2)
		{
			Transform tr_temp = Instantiate(pref_deko[Random.Range(0, pref_deko.Length)]).transform;
			tr_temp.SetParent(tr, false);
			tr_temp.localPosition = new Vector3(0f, 25, 0);
		}

		// k flips sign after each piece, so pieces alternate left and right, and it carries on
		// from the houses into the forest loop. With two houses of x scale 10 on stage 0, they sit
		// at x -30 and +30, and the second is turned to face the other way.
		int k = 1;
		for (int j = 0; j < SpawnHouse(); j++)
		{
			Transform tr_house = Instantiate(pref_haus[Random.Range(0, pref_haus.Length)]).transform;
			tr_house.SetParent(tr, false);
			tr_house.localPosition = new Vector3(((20f + 30f * Mathf.Pow(1.125f, i)) + tr_house.localScale.x) * -1 / 2f * k, 0, 0);

			if (j == 1)
				tr_house.localEulerAngles = Vector3.up * 180f;
			k *= -1;
		}
		for (int j = 0; j < SpawnForest(); j++)
		{
			Transform tr_forest = Instantiate(pref_forest[Random.Range(0, pref_forest.Length)]).transform;
			tr_forest.SetParent(tr, false);
			// Forest pieces use the stage width without the extra 20, so they sit closer in than
			// houses.
			tr_forest.localPosition = new Vector3(((30f * Mathf.Pow(1.125f, i)) + tr_forest.localScale.x) * -1 / 2f * k, 0, 0);

			if (j == 1)
				tr_forest.localEulerAngles = Vector3.up * 180f;
			k *= -1;
		}

		scr_cup[i] = tr.GetChild(1).GetComponent<scr_Cup>();

		// Keeps the prefab's original ground scale, so the side pieces can later be stretched in
		// proportion.
		Vector3 v3 = tr.GetChild(0).localScale;
		tr.GetChild(0).localScale += Vector3.forward * 180;

		// Stage 0's centre sits half its length plus 15 ahead. Later stages advance by half of
		// each ground plus 10, leaving a 10-unit gap. Two grounds 200 long give z 115 and then
		// 325.
		if (i == 0)
			v3_spawnPos.z = tr.GetChild(0).localScale.z / 2f + 15f;
		else
			v3_spawnPos.z += tr.GetChild(0).localScale.z / 2f + tr_preStage.localScale.z / 2f + 10f;

		v3_spawnPos.y = -25.5f;
		tr.position = v3_spawnPos;

		tr.GetChild(0).localScale = new Vector3(30f * Mathf.Pow(1.125f, i), tr.GetChild(0).localScale.y, tr.GetChild(0).localScale.z);

		// Puts the cup just past the far end of the ground, at half its length plus 6.
		scr_cup[i].transform.localPosition = new Vector3(scr_cup[i].transform.localPosition.x, scr_cup[i].transform.localPosition.y, tr.GetChild(0).localScale.z / 2f + 5f + 1f);
		tr.GetChild(3).GetChild(0).localPosition = new Vector3(tr.GetChild(3).GetChild(0).localPosition.x, tr.GetChild(3).GetChild(0).localPosition.y, tr.GetChild(0).localScale.z / 2f + 10f + 0.5f);
		tr.GetChild(2).localPosition = new Vector3(tr.GetChild(2).localPosition.x, tr.GetChild(2).localPosition.y, tr.GetChild(0).localScale.z / 2f - 5 + 0.5f);

		// Moves tr_L left and tr_R right by half the ground width, 15 on stage 0.
		Vector3 v3_wave = tr.GetChild(0).localScale.x / 2f * Vector3.left;
		scr_cup[i].tr_L.localPosition += v3_wave;
		scr_cup[i].tr_R.localPosition += v3_wave * -1;

		// Stretches the side pieces by the ratio of the new ground length to the original, e.g. ×2
		// if 180 was added to a length of 180.
		scr_cup[i].tr_L.localScale = new Vector3(scr_cup[i].tr_L.localScale.x, scr_cup[i].tr_L.localScale.y, scr_cup[i].tr_L.localScale.z * tr.GetChild(0).localScale.z / v3.z);
		scr_cup[i].tr_R.localScale = new Vector3(scr_cup[i].tr_R.localScale.x, scr_cup[i].tr_R.localScale.y, scr_cup[i].tr_R.localScale.z * tr.GetChild(0).localScale.z / v3.z);

		scr_cup[i].stop.localScale = new Vector3(30f * Mathf.Pow(1.125f, i), 50, 150);

		// SetParent keeps world transforms and appends this grandchild as the last child. The
		// reattach below picks it up again, so it keeps its world size while child 3 is widened.
		tr.GetChild(3).GetChild(0).GetChild(0).SetParent(tr);

		tr.GetChild(1).localScale = new Vector3(tr.GetChild(1).localScale.x * Mathf.Pow(1.125f, i), tr.GetChild(1).localScale.y, tr.GetChild(1).localScale.z);
		tr.GetChild(3).localScale = new Vector3(tr.GetChild(3).localScale.x * Mathf.Pow(1.125f, i), tr.GetChild(3).localScale.y, tr.GetChild(3).localScale.z);

		tr.GetChild(tr.childCount - 1).SetParent(tr.GetChild(3).GetChild(0));

		tr_preStage = tr.GetChild(0);

		// On the bonus stage, the ground and side renderers get the bonus material, and renderers
		// tagged "bonuslinerand" get the bonus marking material.
		if (CheckLastStage(i))
		{
			scr_cup[i].bl_bonusLine = true;

			MeshRenderer[] mr = tr.GetChild(0).GetComponentsInChildren<MeshRenderer>();
			foreach (MeshRenderer m in mr)
			{
				m.material = mat_bonusLineGround;
				if (m.tag == "bonuslinerand")
				{
					m.material = mat_bonusLineMarkierung;
				}
			}
			mr = scr_cup[i].tr_L.GetComponentsInChildren<MeshRenderer>();
			foreach (MeshRenderer m in mr)
			{
				m.material = mat_bonusLineGround;
				if (m.tag == "bonuslinerand")
				{
					m.material = mat_bonusLineMarkierung;
				}
			}
			mr = scr_cup[i].tr_R.GetComponentsInChildren<MeshRenderer>();
			foreach (MeshRenderer m in mr)
			{
				m.material = mat_bonusLineGround;
				if (m.tag == "bonuslinerand")
				{
					m.material = mat_bonusLineMarkierung;
				}
			}
		}
	}

	/// <summary>
	/// Spawns this stage's collectable set at the cursor, sets up its enemies and balls, and
	/// returns the number of balls, which Build passes to the cup's Init.
	/// </summary>
	int SpawnCollectables (int i) {
		// Only stage indices 0 to 4 have a prefab array.
		switch (i)
		{
			case 0:
				tr = Instantiate(obj_balls1[Random.Range(0, obj_balls1.Length)]).transform;
				break;
			case 1:
				tr = Instantiate(obj_balls2[Random.Range(0, obj_balls2.Length)]).transform;
				break;
			case 2:
				tr = Instantiate(obj_balls3[Random.Range(0, obj_balls3.Length)]).transform;
				break;
			case 3:
				tr = Instantiate(obj_balls4[Random.Range(0, obj_balls4.Length)]).transform;
				break;
			case 4:
				tr = Instantiate(obj_balls5[Random.Range(0, obj_balls5.Length)]).transform;
				break;
			default:
				break;
		}

		v3_spawnPos.y = 1;

		// On the bonus stage, every mesh not tagged Enemy, BOOM or Deko becomes a crystal with the
		// crystal material. On other stages those meshes take the mesh chosen by
		// scr_Perm.CheckMesh.
		MeshFilter[] mf = tr.GetComponentsInChildren<MeshFilter>();
		foreach (MeshFilter m in mf)
		{
			if (CheckLastStage(i))
			{
				if (m.tag != "Enemy" && m.tag != "BOOM" && m.tag != "Deko")
				{
					m.mesh = ms_crystal;
					m.GetComponent<MeshRenderer>().material = mat_crystal;
				}
			}
			else 
			{
				if (m.tag != "Enemy" && m.tag != "BOOM" && m.tag != "Deko")
				{
					m.mesh = mesh[scr_Perm.CheckMesh()];

				}
			}
		}

		// Runs before scr_Perm.i_enemies and scr_Perm.type are read below.
		scr_Perm.CalculateEnemies();

		int countEnemy = 0;
		List<Transform> temp = new List<Transform>();

		// Every Enemy child starts hidden. Those whose name contains one of the scr_Perm.type
		// strings become candidates, and the break keeps each from being counted twice.
		foreach (Transform t in tr)
		{
			if (t.tag == "Enemy")
			{
				t.gameObject.SetActive(false);

				foreach (string str in scr_Perm.type)
				{
					if (t.name.Contains(str))
					{
						countEnemy++;
						temp.Add(t);
						break;
					}
				}
			}
		}

		// Caps the wanted count at the number of candidates and writes it back. For example, 5
		// wanted with 3 candidates gives 3.
		scr_Perm.i_enemies = ((scr_Perm.i_enemies > countEnemy) ? countEnemy : scr_Perm.i_enemies );

		// Removing each pick from temp draws the enemies without repeats.
		for (int j = 0; j < scr_Perm.i_enemies; j++)
		{
			int i_rnd = Random.Range(0, temp.Count);
			temp[i_rnd].gameObject.SetActive(true);
			temp.RemoveAt(i_rnd);
		}

		// Enemies stay hidden on the bonus stage whatever was chosen above.
		if (CheckLastStage(i))
		{
			foreach (Transform t in tr)
			{
				if (t.tag == "Enemy")
				{
					t.gameObject.SetActive(false);
				}
			}
		}

		tr.position = v3_spawnPos;

		int i_count = 0;
		Transform tr_target = new GameObject().transform;

		// Random mirror sign, applied to every child's local x below.
		int s = (Random.Range(0, 2) == 1 ? 1 : -1);

		// Half the time the set is turned 180 degrees about y, and every child whose name lacks
		// "Enemy2" is turned to look 4 units toward world -z.
		if (Random.Range(0, 2) == 0)
		{
			tr.localEulerAngles = new Vector3(0, -180f, 0);
			foreach (Transform t in tr)
			{
				if (!t.name.Contains("Enemy2"))
				{
					tr_target.position = t.position - Vector3.forward * 4;
					t.LookAt(tr_target);
				}
			}
		}

		Destroy(tr_target.gameObject);

		foreach (Transform t in tr)
		{
			if (!t.name.Contains("Enemy2"))
			{
				if (t.tag == "Enemy")
				{
					tr_target.position = t.position - Vector3.forward;
					t.LookAt(tr_target);
				}
			}
		}

		// Every child not tagged Enemy or BOOM becomes a ball: tag "Ball", layer 11, uniform scale
		// 1.25 and plain gravity physics. Each one adds to the returned count.
		foreach (Transform t in tr)
		{
			if (t.tag != "Enemy" && t.tag != "BOOM")
			{
				t.tag = "Ball";
				t.gameObject.layer = 11;
				t.localScale = new Vector3(fl_ballSize, fl_ballSize, fl_ballSize);
				Rigidbody rb = t.GetComponent<Rigidbody>();
				rb.collisionDetectionMode = CollisionDetectionMode.Discrete;
				rb.mass = 0;
				rb.drag = 0;
				rb.angularDrag = 0;
				rb.useGravity = true;
				rb.interpolation = RigidbodyInterpolation.None;
				i_count++;

			}
			t.localPosition = new Vector3(t.localPosition.x * s, t.localPosition.y, t.localPosition.z);
		}

		foreach (Transform t in tr)
		{
			// Children named with "Enemy3" are set to local height 0.5.
			if (t.name.Contains("Enemy3"))
				t.localPosition = new Vector3(t.localPosition.x, 0.5f, t.localPosition.z);
		}

		// After the last stage comes the end piece: the plain version for levels 0–29, the house
		// version for 30–89 and the forest version from 90 on. It is placed with the same 10-unit
		// gap after the last ground.
		if (i == scr_Perm.i_stages - 1)
		{
			if (SpawnHouse() == 0 && SpawnForest() == 0)
			{
				tr_temp = Instantiate(pref_end[Random.Range(0,pref_end.Length)].transform);
			}
            else if (SpawnHouse() == 1|| SpawnHouse() == 2)
            {
				tr_temp = Instantiate(pref_endHouse[Random.Range(0, pref_endHouse.Length)].transform);
			}
            else if (SpawnForest() != 0)
			{
				tr_temp = Instantiate(pref_endForest[Random.Range(0, pref_endForest.Length)].transform);
			}

			if (i == 0)
				v3_spawnPos.z += tr_temp.localScale.z / 2f + tr_preStage.localScale.z / 2f + 10f;
			else
				v3_spawnPos.z += tr_temp.localScale.z / 2f + tr_preStage.localScale.z / 2f + 10f;

			v3_spawnPos.y = -25.5f;
			tr_temp.position = v3_spawnPos;
		}

		return i_count;
	}

	/// <summary>
	/// True only for the last stage of every fifth level. With i_level 4, shown as level 5, and 3
	/// stages, stage 2 is the bonus stage.
	/// </summary>
	bool CheckLastStage (int i) {

		if ((scr_Perm.i_level + 1) % 5 == 0 && i == scr_Perm.i_stages - 1)
		{
			return scr_Perm.i_level != 0;
		}
		return false;
	}
	public int Num = 2;
	private int i_voiceOn = 1;
	/// <summary>
	/// Number of houses per stage by level: 0 for 0–29, 1 for 30–59, 2 for 60–89 and 0 from 90 on.
	/// </summary>
	public int SpawnHouse () {

        if (scr_Perm.i_level > 89)
        {
			return 0;
		}
        else if (scr_Perm.i_level > 59)
        {
			return 2;
		}
        else if (scr_Perm.i_level > 29)
        {
			return 1;
		}
		return 0;
	}
	public int SpawnForest () {
        if (scr_Perm.i_level > 89)
        {
			return 2;
		}
		else return 0;
	}

	/// <summary>
	/// These are shared materials, so the colours apply to every renderer that uses them.
	/// </summary>
	void SetEnvironment () {
		mat_water.color = scr_Perm.c_water;
		mat_ground.color = scr_Perm.c_ground;
		mat_bridge.color = scr_Perm.c_bridge;
		mat_markierung.color = scr_Perm.c_markierung;
	}

	void Update () {
		fillTime();
		txt_scoreOut.text = i_score.ToString();
		txt_score.text = i_score.ToString();
		// A win ends the round after one second. A loss opens the revive prompt, with a reset
		// timer, when a video is available, and otherwise ends at once. Either way bl_waitEnd is
		// cleared after it is handled.
		if (bl_waitEnd)
		{
			if (won)
			{
				fl_waitEndTime += Time.deltaTime;
				if (fl_waitEndTime >= 1f)
				{
					End(won);
					bl_waitEnd = false;
				}
			}
			else
			{
                if (SdkSystem.Instance.GetVideoFlag())
                {
					t = 0;
					obj_Revive.SetActive(true);
				}
                else
                {
					End(won);
				}
					
				
				bl_waitEnd = false;
			}
		}

		// Adds one gem every 0.05 seconds, so a reward of 30 takes about 1.5 seconds.
		if (bl_crystalAnim)
		{
			fl_crystalSpeed += Time.deltaTime;

			if (fl_crystalSpeed >= 0.05f)
			{
				Crystal();
				fl_crystalSpeed = 0;
			}
		}
		
		if (scoreBounceAnim)
			TextBounce();

		AnimActivateEnd();
	}

	public static void ChangeCoins () {
		txt_myCrystalS.text = scr_Perm.i_gems.ToString();
		txt_myCrystalOutS.text = scr_Perm.i_gems.ToString();
	}

	/// <summary>
	/// With start true, this only syncs the icon to the stored setting. With start false, it
	/// toggles the setting. It saves in both cases.
	/// </summary>
	public void ClickVib (bool start) {
		if (!start)
		{
			scr_Perm.bl_setVibrate = !scr_Perm.bl_setVibrate;

			if (scr_Perm.bl_setVibrate)
				img_Vib.sprite = spr_VibOn;
			else
				img_Vib.sprite = spr_VibOff;
		}
		else if (start)
		{
			if (scr_Perm.bl_setVibrate)
				img_Vib.sprite = spr_VibOn;
			else
				img_Vib.sprite = spr_VibOff;
		}

		scr_Perm.Save();
	}
	/// <summary>
	/// enableVoice true means muted. The stored "voice" value, 0 or 1, is read back in Start. A
	/// call with start true changes nothing.
	/// </summary>
	public void  clickVoice(bool start) {
		if(!start)
        {
			enableVoice = !enableVoice;

			if (enableVoice==true)
			{
				Sound_enabnle.GetComponent<AudioSource>().enabled = false;

				img_voice.sprite = voiceOff;
				PlayerPrefs.SetInt("voice", 0);

			}
			else
			{
				Sound_enabnle.GetComponent<AudioSource>().enabled = true;

				img_voice.sprite = voiceOn;
				PlayerPrefs.SetInt("voice", 1);
			}

		}
	}
	private void enabelsound()
	{
		Sound_enabnle.GetComponent<AudioSource>().enabled = true;

		img_voice.sprite = voiceOn;
	}
	private void disenablesound()
	{
		Sound_enabnle.GetComponent<AudioSource>().enabled = false;

		img_voice.sprite = voiceOff;
	}

	/// <summary>
	/// Counts the remaining reward down, one gem per call, and stops the animation once it reaches
	/// zero.
	/// </summary>
	public void Crystal () {
		if (i_getCrystal != 0)
		{
			scr_Sounds.aud.PlayOneShot(scr_Sounds.ac_coin);
			i_getCrystal--;
			i_animCrystal++;
			txt_myCrystal.text = i_animCrystal.ToString();
			txt_myCrystalOut.text = i_animCrystal.ToString();
		}
		else
			bl_crystalAnim = false;
	}

	/// <summary>
	/// Grows the score to 1.5 at 6 units per second, then shrinks it to 1 at 2 units per second,
	/// about 0.08 and 0.25 seconds. MoveTowards lands exactly on its target, so the equality checks
	/// end each phase.
	/// </summary>
	public void TextBounce () {
		if (!scoreBounceTo)
		{
			obj_scoreS.transform.localScale = Vector3.MoveTowards(obj_scoreS.transform.localScale, Vector3.one * 1.5f, 6f * Time.deltaTime);

			if (obj_scoreS.transform.localScale == Vector3.one * 1.5f)
				scoreBounceTo = true;
		}
		else
		{
			obj_scoreS.transform.localScale = Vector3.MoveTowards(obj_scoreS.transform.localScale, Vector3.one, 2f * Time.deltaTime);

			if (obj_scoreS.transform.localScale == Vector3.one)
			{
				scoreBounceTo = false;
				scoreBounceAnim = false;
			}
		}
	}

	/// <summary>
	/// Reveals the next win or lose panel every 0.125 seconds. With four panels, the last appears
	/// after 0.5 seconds, and the next call ends the popup.
	/// </summary>
	void AnimActivateEnd () {

		if (!bl_animPanelPopup)
			return;

		delta += Time.deltaTime;
		if (delta < 0.125f)
			return;

		if (bl_animWin)
		{
			if (index < obj_winPanel.Length)
			{
				obj_winPanel[index++].SetActive(true);
				delta = 0;
			}
			else
				bl_animPanelPopup = false;
		}
		else
		{
			if (index < obj_losePanel.Length)
			{
				obj_losePanel[index++].SetActive(true);
				delta = 0;
			}
			else
				bl_animPanelPopup = false;
		}
	}

	void SetText () {

		obj_perfectTextS = obj_perfectText;
		obj_bonusTextS = obj_bonusText;
		obj_sizeTextS = obj_sizeText;

	}

	/// <summary>
	/// Writes the same string to the object's Text and to its first child's Text, using either the
	/// fixed text or a random pick from s_textother.
	/// </summary>
	public static void ChangePerfectText (bool perfect) {
		if (perfect)
		{
			obj_perfectTextS.GetComponent<Text>().text = s_perfect;
			obj_perfectTextS.transform.GetChild(0).GetComponent<Text>().text = s_perfect;
		}
		else
		{
			string str = s_textother[Random.Range(0, s_textother.Length)];
			obj_perfectTextS.GetComponent<Text>().text = str;
			obj_perfectTextS.transform.GetChild(0).GetComponent<Text>().text = str;
		}

		obj_perfectTextS.SetActive(true);
	}

	public void ClickMap () {

		Scr_Fade.SetScene(1); //GoToMap
	}

	/// <summary>
	/// Shows obj_mark when the gems reach the threshold for the map index: 25 for index 0, 100 for
	/// index 1, otherwise 300 while scr_Map.max is false. It only turns the mark on.
	/// </summary>
	public void MapMark () {
		if(scr_Map.index==0&&!(scr_Perm.i_gems<25))
        {
			obj_mark.SetActive(true);
			return;
		}		
		if(scr_Map.index==1&&!(scr_Perm.i_gems<100))
        {
			obj_mark.SetActive(true);
			return;
		}if(!scr_Map.max&&!(scr_Perm.i_gems<300))
        {
			obj_mark.SetActive(true);
			return;
		}
	}

	/// <summary>
	/// Revive countdown of 6 seconds. After 3 seconds the fill is 0.5; at 6 the prompt closes and
	/// the round ends.
	/// </summary>
	void fillTime()
    {
		if(obj_Revive.activeInHierarchy)
        {
			t += Time.deltaTime;
			img_fillRevive.fillAmount = t / 6;
			if( t>=6)
            {
				obj_Revive.SetActive(false);
				End(won);
			}
		}
    }
	/// <summary>
	/// A fully watched video sets perm.revive, makes the current cup rotate, and closes the prompt,
	/// which also stops the fillTime countdown.
	/// </summary>
	public void Weiter () {
        if (SdkSystem.Instance.GetVideoFlag())
        {
			SdkSystem.Instance.ShowVideo(isComplete =>
			{
				if (isComplete)
				{
					perm.revive = true;
					scr_cup[stageNow].bl_rotate = true;
					obj_Revive.SetActive(false);
				}
			});

		}

	}
	/// <summary>
	/// A fully watched video grants coinsAdd gems and counts them up from the old total, as End
	/// does.
	/// </summary>
	public void GetGems()
    {
        if (SdkSystem.Instance.GetVideoFlag())
        {
			SdkSystem.Instance.ShowVideo(isComplete =>
			{
				if (isComplete)
				{
					bl_gems = true;
					perm.InfoRewardGems();
					obj_getGems.SetActive(false);
					
					i_animCrystal = scr_Perm.i_gems;
					i_getCrystal = coinsAdd;
					bl_crystalAnim = true;

					scr_Perm.i_gems += coinsAdd;

				}
			});
		}
    }
    public void setingButtonPrass()
    {
        if (settingBu_.activeSelf)
        {
			settingBu_.SetActive(false);
        }
        else
        {
			settingBu_.SetActive(true);
		}
    }
	public Image img_fillRevive;
	/// <summary>
	/// Seconds elapsed in the revive countdown.
	/// </summary>
	private float t;
	public GameObject obj_mark;
	public GameObject obj_Revive;
	public GameObject but_revive;
	public GameObject but_ok;
	public GameObject obj_getGems;
	private bool bl_gems;
	private int coinsAdd;
	/// <summary>
	/// True means sound is off.
	/// </summary>
	private bool enableVoice;
	bool fristGame;

	[Space(32)]
	public GameObject[] obj_winPanel;
	public GameObject[] obj_losePanel;
	/// <summary>
	/// Panel reveal position and timer, shared by the win and lose sequences.
	/// </summary>
	int index = 0;
	float delta = 0;
	static bool bl_animPanelPopup = false;
	static bool bl_animWin = false;

	[Space(32)]
	public GameObject obj_perfectText;
	public static GameObject obj_perfectTextS;
	public GameObject obj_bonusText;
	public static GameObject obj_bonusTextS;
	public GameObject obj_sizeText;
	public static GameObject obj_sizeTextS;
	public Text showRewoard;
	public Text showRewoard2;
	public static string s_perfect = "完美极了";
	public static string[] s_textother = new string[] { "老弟厉害啊" ,"干的漂亮","在完美点","非常好","棒极了"};
	private static bool bl_crystalAnim = false;
	private float fl_crystalSpeed;
	public GameObject Sound_enabnle;
}
