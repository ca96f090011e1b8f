/*
 * Keeps the game's shared progress and settings in static fields and loads them from a save file
 * on Awake. From the loaded level it picks the stage count, the color palette, the house and Baum
 * textures, and the vibration flags. Other classes call the static Save to write this state
 * together with fields of scr_Game, scr_Map and scr_Shop, and they use the static helpers for mesh
 * index, difficulty and enemy types. The Info methods build one-entry dictionaries keyed by an
 * event name, using the current level as the value for start, win and fail.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine.SceneManagement;

public class scr_Perm : MonoBehaviour
{
    /// <summary>
    /// Static, so every scene and script sees one value; i_levelabstand is the level offset that
    /// CalculateEnemies measures its enemy windows from.
    /// </summary>
    public static int i_level, i_levelabstand = 0; //gespielt
    public static bool bl_vibrate = true, bl_setVibrate = true, bl_iphone;
    public static int i_stages, i_gems, i_enemies = 0;
    /// <summary>
    /// Enemy type names chosen by CalculateEnemies, which clears and refills the list on each call.
    /// </summary>
    public static List<string> type = new List<string>();

    public static bool pushnotstart = false;
    public static bool accept;

    public bool revive = false;

    public static Color c_water, c_ground, c_bridge, c_markierung;
    public Material mat_objects;
    public Texture t_normal, t_dark, t_orange, t_pink, t_ice, t_blue;
    /// <summary>
    /// Palette index from 0 to 5, derived from i_level in SetEnvironment.
    /// </summary>
    public static int environment;

    [Space(32)]
    public Material mat_haus1, mat_haus2, mat_haus3;
    /// <summary>
    /// Each house array needs at least three textures, because SetHouseMaterial reads indices 0, 1
    /// and 2.
    /// </summary>
    public Texture[] txt_red, txt_orange, txt_yellow, txt_lila;

    [Space(32)]
    [Header("0 grün, 1 orange, 2 blau, 3 rot, 4 lila")]
    public Material mat_baum1, mat_baum2, mat_baum3;
    [Space(16)]
    public Texture[] txt_baum1, txt_baum2, txt_baum3;

    private void Awake()
    {
        // vSync is switched off so that targetFrameRate takes effect; with vSync on, the display's
        // refresh rate governs instead.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;

        // Load must run first, because SetLevel and SetEnvironment read the loaded i_level;
        // otherwise they would use the default value.
        Load();

        SetLevel();
        SetEnvironment();
        SetVibration();
    }


    private void OnApplicationPause(bool pauseStatus)
    {
    }

    private void Start()
    {

    }

    public void BannerShow()
    {
        InfoBanner();
    }

    public bool ShowReward()
    {
        return false;
    }

    public void ShownInterstitial()
    {
        if (revive == true)
        {

        }

        else
        {
			
        }

        
    }

    public void InfoInterstitial()
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>
        {
            { "showInterstitial", "1" },
        };
		
    }

    public void InfoNoNetworkInterstitial()
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>
        {
            { "no_network_interstitial", "1" },
        };
		
    }

    public void InfoBanner()
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>
        {
            { "showBanner", "1" },
        };
        
    }

    public void InfoRewardRevive()
    {

        Dictionary<string, string> parameters = new Dictionary<string, string>
        {
            { "showReward(Revive)", "1" },
        };
       
    }

    public void InfoRewardGems()
    {

        Dictionary<string, string> parameters = new Dictionary<string, string>
        {
            { "showReward(Gems)", "1" },
        };
       
    }

    public void InfoStart()
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>
        {
            { "gameStart", i_level.ToString()},
        };

    }

    public void InfoWin()
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>
        {
            { "gameWin", i_level.ToString() },
        };
      
    }

    public void InfoFail()
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>
        {
            { "gameFail", i_level.ToString() },
        };
        
    }

    /// <summary>
    /// Maps the level to a stage count: 1 or below gives 2, 2–3 gives 3, 4–6 gives 4, and 7 or
    /// above gives 5. For example, level 5 yields 4 stages.
    /// </summary>
    void SetLevel()
    {
        if (i_level <= 1)
        {
            i_stages = 2;
        }

        else if (i_level <= 3)
        {
            i_stages = 3;
        }

        else if (i_level <= 6)
        {
            i_stages = 4;
        }

        else
        {
            i_stages = 5;
        }

    }

    void SetEnvironment()
    {
        int amount = 6;
        // Each palette lasts five levels, and the six palettes repeat every 30 levels. For
        // example, level 37 gives 37 % 30 = 7, and integer division 7 / 5 = 1 selects palette 1. A
        // negative level gives a negative remainder and lands in the final else branch.
        environment = (i_level % (amount * 5)) / 5;
        if (environment == 0) //White Yellow Purple
        {
            c_water = Color.HSVToRGB((float)150 / 240, 1, 1);
            c_ground = Color.HSVToRGB((float)25 / 360, 1, 1);
            c_markierung = Color.HSVToRGB((float)25 / 360, 1, (float)3 / 8);
            c_bridge = Color.HSVToRGB((float)25 / 360, 1, (float)5 / 8);
            RenderSettings.fogColor = Color.HSVToRGB((float)60 / 120, .175f, 1);
            // The shared material is retextured in place, so every object that uses mat_objects
            // changes with it.
            mat_objects.SetTexture("_MainTex", t_normal);


            SetHouseMaterial(0);
            SetBaumMaterial(3);
        }
        else if (environment == 1) //White Orange Purple
        {
            c_water = Color.HSVToRGB((float)230 / 360, 1, 1);
            c_ground = Color.HSVToRGB((float)20 / 360, 1, 1);
            c_markierung = Color.HSVToRGB((float)20 / 360, 1, (float)3 / 8);
            c_bridge = Color.HSVToRGB((float)20 / 360, 1, (float)5 / 8);
            RenderSettings.fogColor = Color.HSVToRGB((float)25 / 360, .175f, 1);
            mat_objects.SetTexture("_MainTex", t_orange);


            SetHouseMaterial(3);
            SetBaumMaterial(0);
        }
        else if (environment == 2) //dark_white_orange
        {
            c_water = Color.HSVToRGB((float)160 / 360, 1, (float)1 / 4);
            c_ground = Color.HSVToRGB((float)120 / 360, (float)5 / 8, 1);
            c_markierung = Color.HSVToRGB((float)160 / 360, 1, (float)3 / 8);
            c_bridge = Color.HSVToRGB((float)120 / 360, (float)5 / 8, (float)5 / 8);
            RenderSettings.fogColor = Color.HSVToRGB((float)60 / 360, .175f, 1);
            mat_objects.SetTexture("_MainTex", t_dark);


            SetHouseMaterial(2);
            SetBaumMaterial(1);
        }
        else if (environment == 3) //White Light_Pink Purple
        {
            c_water = Color.HSVToRGB((float)350 / 360, .88f, 1);
            c_ground = Color.HSVToRGB((float)350 / 360, .75f, 1);
            c_markierung = Color.HSVToRGB((float)350 / 360, 1, (float)3 / 8);
            c_bridge = Color.HSVToRGB((float)350 / 360, .75f, (float)5 / 8);
            RenderSettings.fogColor = Color.HSVToRGB((float)25 / 360, .175f, 1);
            mat_objects.SetTexture("_MainTex", t_pink);


            SetHouseMaterial(3);
            SetBaumMaterial(2);
        }
        else if (environment == 4) //Ice dunkel_weiß_lila
        {
            c_water = Color.HSVToRGB((float)200 / 360, (float)1 / 4, (float)3 / 8);
            c_ground = Color.HSVToRGB((float)25 / 360, 0, (float)1 / 2);
            c_markierung = Color.HSVToRGB((float)205 / 360, 0, (float)1 / 4);
            c_bridge = Color.HSVToRGB((float)25 / 360, 0, (float)3 / 8);
            RenderSettings.fogColor = Color.HSVToRGB((float)160 / 360, .25f, 1);
            mat_objects.SetTexture("_MainTex", t_ice);


            SetHouseMaterial(1);
            SetBaumMaterial(4);
        }
        else //dunkel_hellblau_weiß
        {
            c_water = Color.HSVToRGB((float)205 / 360, 1, (float)3 / 8);
            c_ground = Color.HSVToRGB((float)205 / 360, .75f, 1);
            c_markierung = Color.HSVToRGB((float)205 / 360, 1, (float)3 / 8);
            c_bridge = Color.HSVToRGB((float)205 / 360, .75f, (float)5 / 8);
            RenderSettings.fogColor = Color.HSVToRGB((float)280 / 360, .175f, 1);
            mat_objects.SetTexture("_MainTex", t_blue);


            SetHouseMaterial(0);
            SetBaumMaterial(3);
        }
    }

    /// <summary>
    /// Expects i from 0 to 3; any other value leaves the empty array, and reading textures[0] then
    /// throws IndexOutOfRangeException.
    /// </summary>
    public void SetHouseMaterial(int i)
    {
        Texture[] textures = new Texture[0];

        switch (i)
        {
            case 0:
                textures = txt_red;
                break;
            case 1:
                textures = txt_orange;
                break;
            case 2:
                textures = txt_yellow;
                break;
            case 3:
                textures = txt_lila;
                break;
        }

        mat_haus1.SetTexture("_MainTex", textures[0]);
        mat_haus2.SetTexture("_MainTex", textures[1]);
        mat_haus3.SetTexture("_MainTex", textures[2]);
    }

    /// <summary>
    /// Uses i as one index into all three Baum arrays, so a single call sets a matching trio.
    /// </summary>
    public void SetBaumMaterial(int i)
    {
        mat_baum1.SetTexture("_MainTex", txt_baum1[i]);
        mat_baum2.SetTexture("_MainTex", txt_baum2[i]);
        mat_baum3.SetTexture("_MainTex", txt_baum3[i]);
    }

    /// <summary>
    /// On iPhone only bl_iphone is set; on Android vibration is enabled and bl_iphone is cleared;
    /// on any other platform both flags keep their current values.
    /// </summary>
    void SetVibration()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            bl_iphone = true;
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            bl_vibrate = true;
            bl_iphone = false;
        }
    }

    /// <summary>
    /// Speicher funktion
    /// </summary>
    public static void Save()
    {
        // File.Create replaces any earlier save, so each call writes the full state, gathered from
        // the static fields listed below.
        BinaryFormatter binFor = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/data2.dat");

        Data dat = new Data();

        dat.i_level = i_level;
        dat.i_best = scr_Game.i_best;
        dat.i_money = i_gems;
        dat.index = scr_Map.index;
        dat.max = scr_Map.max;
        dat.i_selectedSkin = scr_Shop.i_selectedSkin;
        dat.bl_setVibrate = bl_setVibrate;
        dat.skins = scr_Shop.skins;
        dat.pushnotstart = pushnotstart;
        dat.accept = accept;

        binFor.Serialize(file, dat);
        file.Close();
    }

    /// <summary>
    /// Lade Funktion
    /// </summary>
    public void Load()
    {
        // With no save file nothing changes, so on a first start every static field keeps its
        // initial value.
        if (File.Exists(Application.persistentDataPath + "/data2.dat"))
        {
            BinaryFormatter binFor = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + "/data2.dat", FileMode.Open);
            var dat = (Data)binFor.Deserialize(file);

            i_level = dat.i_level;
            scr_Game.i_best = dat.i_best;
            i_gems = dat.i_money;
            scr_Map.index = dat.index;
            scr_Map.max = dat.max;
            scr_Shop.i_selectedSkin = dat.i_selectedSkin;
            bl_setVibrate = dat.bl_setVibrate;

            // A null skin list is ignored, so scr_Shop.skins keeps its current list;
            // scr_Shop.Start then makes sure that list holds skin 0.
            if(dat.skins != null)
            scr_Shop.skins = dat.skins;

            pushnotstart = dat.pushnotstart;
            accept = dat.accept;
            file.Close();
        }
    }

    /// <summary>
    /// Returns the position within the current five-level block: 0–4 for non-negative levels, so
    /// level 12 gives 2.
    /// </summary>
    public static int CheckMesh()
    {
        return i_level % 5;
    }

    /// <summary>
    /// Counts wins minus losses with no bound of its own; GetDifficulty applies the clamp.
    /// </summary>
    public static int difficulty = 0;
    public static void SetDifficulty(bool win)
    {
        if (win == true)
        {
            difficulty++;
        }

        else
        {
            difficulty--;
        }
    }

    /// <summary>
    /// Clamps difficulty to 0–10 and stores it back, so 13 becomes 10 and -2 becomes 0. It then
    /// adds the value to the player speed; each call adds it again.
    /// </summary>
    public static void GetDifficulty()
    {
        difficulty = difficulty > 10 ? 10 : difficulty >= 0 ? difficulty : 0;
        scr_Player.playerSpeed += difficulty;
    }

    /// <summary>
    /// The enemy count grows by one per five levels of i_level itself. The types depend on how far
    /// i_level is past i_levelabstand, in windows of five: one type in each of the first three
    /// windows, pairs in the next three, and all three types after that. With i_levelabstand 0 and
    /// i_level 12, i_enemies is 2 and 12 falls in the third window, so the list holds only Enemy3.
    /// At or below the offset, the count is 0 and the list stays empty.
    /// </summary>
    public static void CalculateEnemies()
    {
        type.Clear();
        if(i_level > i_levelabstand)
        {
            i_enemies = i_level / 5;

            if (i_level < i_levelabstand + 5)
            {
                type.Add("Enemy1");
            }
            else if (i_level < i_levelabstand + 10)
            {
                type.Add("Enemy2");
            }
            else if (i_level < i_levelabstand + 15)
            {
                type.Add("Enemy3");
            }
            else if (i_level < i_levelabstand + 20)
            {
                type.Add("Enemy1");
                type.Add("Enemy2");
            }
            else if (i_level < i_levelabstand + 25)
            {
                type.Add("Enemy1");
                type.Add("Enemy3");
            }
            else if (i_level < i_levelabstand + 30)
            {
                type.Add("Enemy2");
                type.Add("Enemy3");
            }
            else
            {
                type.Add("Enemy1");
                type.Add("Enemy2");
                type.Add("Enemy3");
            }

        }

        else
        {
            i_enemies = 0;
        }
    }
}
