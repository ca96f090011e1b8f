// The rules, branches and error paths that the jobs rest on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class RuleTests
{
    [Fact]
    public void SaveThenLoadBringsBackEverySavedValue()
    {
        // Every saved field gets a distinct value, is saved, overwritten with defaults and loaded
        // through a new scr_Perm, so each asserted value can only come from the file.
        Launch();
        (scr_Perm.i_level, scr_Game.i_best, scr_Perm.i_gems, scr_Map.index, scr_Map.max) = (7, 12, 321, 3, true);
        (scr_Shop.i_selectedSkin, scr_Perm.bl_setVibrate, scr_Shop.skins) = (1, false, new List<int> { 0, 1 });
        (scr_Perm.pushnotstart, scr_Perm.accept) = (true, true);
        scr_Perm.Save();
        (scr_Perm.i_level, scr_Game.i_best, scr_Perm.i_gems, scr_Map.index, scr_Map.max) = (0, 0, 0, 0, false);
        (scr_Shop.i_selectedSkin, scr_Perm.bl_setVibrate, scr_Shop.skins) = (0, true, new List<int>());
        (scr_Perm.pushnotstart, scr_Perm.accept) = (false, false);
        new scr_Perm().Load();
        Assert.Equal((7, 12, 321, 3, true), (scr_Perm.i_level, scr_Game.i_best, scr_Perm.i_gems, scr_Map.index, scr_Map.max));
        Assert.Equal((1, false, true, true), (scr_Shop.i_selectedSkin, scr_Perm.bl_setVibrate, scr_Perm.pushnotstart, scr_Perm.accept));
        Assert.Equal(new[] { 0, 1 }, scr_Shop.skins);
    }

    [Fact]
    public void EachLevelBandHasItsOwnEnemies()
    {
        // Each band gives a level, its enemy count and its types in order. From level 3 a type is
        // set though the count is still 0; level 0's types are not checked.
        var bands = new (int level, int count, string types)[]
        {
            (0, 0, ""), (3, 0, "Enemy1"), (7, 1, "Enemy2"), (12, 2, "Enemy3"), (17, 3, "Enemy1 Enemy2"),
            (22, 4, "Enemy1 Enemy3"), (27, 5, "Enemy2 Enemy3"), (32, 6, "Enemy1 Enemy2 Enemy3"),
        };
        foreach (var (level, count, types) in bands)
        {
            scr_Perm.i_level = level;
            scr_Perm.CalculateEnemies();
            Assert.Equal(count, scr_Perm.i_enemies);
            if (level > 0) Assert.Equal(types, string.Join(" ", scr_Perm.type));
        }
    }

    [Fact]
    public void TheDifficultyIsClampedAndSetsThePlayersSpeed()
    {
        Launch();
        float speed = Get<scr_Player>("Player").fl_speed;
        Assert.Equal(speed, scr_Player.playerSpeed);
        // A difficulty of 15 adds only 10 to the base speed, applied on the return from the map; a
        // negative one leaves a zeroed speed at 0.
        scr_Perm.difficulty = 15;
        Run("frames 15", "tap Map", "frames 30", "tap Back", "frames 15");
        Assert.Equal(speed + 10, scr_Player.playerSpeed);
        scr_Perm.difficulty = -3;
        scr_Player.playerSpeed = 0;
        scr_Perm.GetDifficulty();
        Assert.Equal(0, scr_Player.playerSpeed);
    }

    [Fact]
    public void AllBallsArePerfectAndEnoughIsNot()
    {
        Launch();
        // Filling every ball of a stage makes the run perfect, with the star material and perfect
        // text. Five of 8, though enough, clears the flag, restores the normal material and picks
        // a text from the other set.
        Stage(0, 6);
        Assert.True(scr_Player.perfect);
        Assert.Same(scr_Material.mat_starplayer, scr_Player.mr.material);
        Assert.Equal(scr_Game.s_perfect, Text("PerfectText"));
        Stage(1, 5);
        Assert.False(scr_Player.perfect);
        Assert.Same(scr_Player.mat_normal, scr_Player.mr.material);
        Assert.Contains(Text("PerfectText"), scr_Game.s_textother);
    }

    [Fact]
    public void TheCountTurnsColourAtTheNeed()
    {
        Launch();
        // The count stays white below the need. Once the third ball meets it, the count turns to
        // hue 55/180 at 0.75 saturation and red is set; only the green channel is compared.
        Run("enter Player Stop#0", "enter Cup#0 Ball#0", "enter Cup#0 Ball#1");
        scr_Cup cup = scr_Game.scr_cup[0];
        Assert.Equal(Color.white.g, cup.txt_ballCount.color.g);
        Run("enter Cup#0 Ball#2");
        Assert.Equal(Color.HSVToRGB(55 / 180f, 0.75f, 1f).g, cup.txt_ballCount.color.g);
        Assert.True(cup.red);
    }

    [Fact]
    public void TheLevelBarCentresOneMarkerAStage()
    {
        // Markers are 40 apart and centred on zero, so 2 stages sit at -20 and 20 and 3 at -40, 0
        // and 40. The last label sits 50 right of the last marker.
        foreach (var (level, xs) in new[] { (0, new float[] { -20, 20 }), (2, new float[] { -40, 0, 40 }) })
        {
            Launch(level);
            Assert.Equal(xs, scr_LevelBar.img_levelS.Select(i => i.transform.localPosition.x));
            Assert.Equal(xs.Last() + 20 + 30, Find("LevelLast").transform.localPosition.x);
        }
    }

    [Fact]
    public void SceneryAndTheEndPieceFollowTheLevelBand()
    {
        // Each band shows its own scenery and exactly one end piece: level 0 has two Deko, level
        // 30 five Deko and five Haus, level 60 ten Haus, and level 90 ten Forest.
        foreach (var (level, deko, haus, forest, end) in new[] { (0, 2, 0, 0, "End"), (30, 5, 5, 0, "EndHouse"), (60, 0, 10, 0, "EndHouse"), (90, 0, 0, 10, "EndForest") })
        {
            Launch(level);
            Assert.Equal((deko, haus, forest, 1), (Count("Deko"), Count("Haus"), Count("Forest"), Count(end)));
        }
    }

    [Fact]
    public void TheMapMarkNeedsThePriceOfTheNextArea()
    {
        // The mark shows exactly when the gems reach the next area's price of 25, 100, then 300;
        // at max it stays hidden even with 500. The values are set in Launch's callback, before
        // the game starts.
        foreach (var (index, gems, max, mark) in new[] { (0, 24, false, false), (0, 25, false, true), (1, 99, false, false), (1, 100, false, true), (2, 299, false, false), (2, 300, false, true), (3, 500, true, false) })
        {
            Launch(0, () => (scr_Map.index, scr_Perm.i_gems, scr_Map.max) = (index, gems, max));
            Assert.Equal(mark, Shown("MapMark"));
        }
    }
}
