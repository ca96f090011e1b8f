// One test a job (../shared/GUIDE.md), played through the example's scenes and commands.
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Play;

public class JobTests
{
    /// <summary>
    /// Launches four levels and checks what each builds before any input: stage and cup counts,
    /// water colour, level-bar labels and markers, the title screen and the enemy count.
    /// </summary>
    [Fact]
    public void LaunchBuildsTheLevel()
    {
        // Each tuple is a level, the stages it should have and the hue of its water. Level 5 is
        // the first here with hue 230/360 instead of 150/240. The water is compared only on its
        // blue channel, to four decimals, at full saturation and value.
        foreach (var (level, stages, water) in new[] { (0, 2, 150f / 240), (4, 4, 150f / 240), (5, 4, 230f / 360), (30, 5, 150f / 240) })
        {
            Launch(level);
            Assert.Equal(stages, scr_Perm.i_stages);
            Assert.Equal(Color.HSVToRGB(water, 1, 1).b, Get<scr_Game>("GameManager").mat_water.color.b, 4);
            Assert.Equal(stages, scr_Game.scr_cup.Length);
            // Every cup needs half its ball maximum, so a cup of 6 needs 3.
            Assert.All(scr_Game.scr_cup, c => Assert.Equal(c.i_ballMax / 2, c.i_ballNeed));
            Assert.Equal((level + 1).ToString(), Text("LevelFirstText"));
            // The labels are one-based: level 0 shows 1 and 2. Level 4 shows a fixed text in place
            // of the next number.
            Assert.Equal(level == 4 ? "新沙滩" : (level + 2).ToString(), Text("LevelLastText"));
            // The bar holds one marker per stage plus two further children.
            Assert.Equal(stages, Get<RectTransform>("LevelBar").childCount - 2);
            Assert.True(Shown("Title") && Shown("Gems") && Shown("Sound") == false);
            // There are no enemies below level 5, one per stage from level 5 and three per stage
            // from level 30. For example, level 30 with 5 stages counts 15 across the three enemy
            // kinds.
            Assert.Equal(level >= 30 ? 3 * stages : level >= 5 ? stages : 0, Count("Enemy1") + Count("Enemy2") + Count("Enemy3"));
        }
    }

    [Fact]
    public void TapStartsAndAFingerSteersWithinTheStage()
    {
        Launch();
        // Start is tapped and the finger held at 1.5 for 30 frames, which carries the player past
        // z = 10 and sets x to scr_Player.rand.
        Run("tap Start", "touch 1.5", "frames 30");
        Assert.False(Shown("Title"));
        Transform player = Find("Player").transform;
        Assert.True(player.position.z > 10);
        Assert.Equal(scr_Player.rand, player.position.x, 3);
        // The screen line formats x with up to two decimals in the invariant culture, so a rand of
        // 1.5 reads "Player at (1.5, 1, ".
        Assert.StartsWith($"Player at ({scr_Player.rand.ToString("0.##", CultureInfo.InvariantCulture)}, 1, ", Commands.Screen());
        // Moving the finger to 0.25 sets x to minus half of rand within a single frame, so with a
        // rand of 2 the player goes to -1.
        Run("touch 0.25", "frames 1");
        Assert.Equal(-scr_Player.rand / 2, player.position.x, 3);
    }

    [Fact]
    public void AStageCountsTheBallsAndOpensTheBridge()
    {
        Launch();
        // Ball#5 enters cup 0 before the player reaches Stop#0, and Start is tapped again while
        // stopped; the check below shows neither touches the count.
        Run("tap Start", "frames 10", "enter Cup#0 Ball#5", "enter Player Stop#0", "tap Start");
        scr_Cup cup = scr_Game.scr_cup[0];
        // Reaching the stop turns on the cup's check, halts the player and disables its box
        // collider.
        Assert.True(cup.bl_check && !scr_Player.bl_move && !scr_Player.box.enabled && cup.i_ballCount == 0);
        Assert.Contains("Haptic MediumImpact", Log("enter Cup#0 Ball#0"));
        // A ball that leaves the cup is subtracted: three enter and one exits, giving 2 of the 3
        // needed, and the score follows the count.
        Run("enter Cup#0 Ball#1", "enter Cup#0 Ball#2", "exit Cup#0 Ball#2");
        Assert.Contains("BallCount: 2/3", Commands.Screen());
        Assert.Equal(2, scr_Game.i_score);
        // The returning ball meets the need. After 70 frames, a second entry at the stop finds the
        // cup no longer checking.
        Run("enter Cup#0 Ball#2", "frames 70", "enter Player Stop#0");
        Assert.False(cup.bl_check);
        Run("frames 30");
        // Thirty frames later stage 1 is current, the first bar marker shows its child, and the
        // size text appears with the collider back on.
        Assert.Equal(1, scr_Game.stageNow);
        Assert.True(scr_LevelBar.img_levelS[0].transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Shown("SizeText") && scr_Player.box.enabled);
        Run("frames 30");
        // Another 30 frames grow the player to a scale of 1.25 and set it moving again.
        Assert.Equal(1.25f, Find("Player").transform.localScale.x, 3);
        Assert.True(scr_Player.bl_move);
        // Three of cup 1's 8 balls miss the need of 4, so the revive panel opens.
        Stage(1, 3);
        Assert.True(Shown("RevivePanel"));
    }

    [Fact]
    public void TheBonusLineGivesAGemABallAndAlwaysOpens()
    {
        // Level 4 has four stages. The first three are filled completely with 6, 8 and 10 balls,
        // which makes cup 3 the bonus line.
        Launch(4);
        for (int s = 0; s < 3; s++) Stage(s, 6 + 2 * s);
        Assert.True(Shown("BonusText"));
        scr_Cup cup = scr_Game.scr_cup[3];
        var game = Get<scr_Game>("GameManager");
        // The bonus cup marks its left edge with the bonus-line material. The first ball of its
        // group, ball 24 (6 + 8 + 10), wears the crystal mesh.
        Assert.Same(game.mat_bonusLineMarkierung, cup.tr_L.GetChild(0).GetComponent<MeshRenderer>().material);
        Assert.Same(game.ms_crystal, Get<MeshFilter>("Ball#" + FirstBall(3)).mesh);
        Assert.True(cup.bl_bonusLine);
        // Its count text shows a fixed word instead of a ratio, both before and after balls drop
        // in.
        Assert.Equal("完成", cup.txt_ballCount.text);
        int gems = scr_Perm.i_gems;
        // Two balls add two gems. Although 2 of 12 falls short of half, the stage still passes and
        // the level is won.
        Stage(3, 2);
        Assert.Equal(gems + 2, scr_Perm.i_gems);
        Assert.Equal("完成", cup.txt_ballCount.text);
        Assert.Equal(4, scr_Game.stageNow);
        Assert.True(scr_Game.won);
    }

    [Fact]
    public void ObstaclesActOnBallsAndThePlayer()
    {
        // Level 35 places three enemies per stage. The player is moved one unit in front of the
        // first bomb before touching it.
        Launch(35);
        Transform bomb = Find("BOOM#0").transform, player = Find("Player").transform;
        player.position = bomb.position + Vector3.forward;
        Rigidbody ball = Get<Rigidbody>("Ball#5");
        // The bomb disables its collider and renderer and sets Ball#5 moving, while the player's
        // velocity stays zero.
        Run("enter BOOM#0 Player");
        Assert.False(bomb.GetComponent<BoxCollider>().enabled || bomb.GetComponent<MeshRenderer>().enabled);
        Assert.NotEqual(Vector3.zero, ball.velocity);
        Assert.Equal(Vector3.zero, player.GetComponent<Rigidbody>().velocity);

        GameObject eaten = Find("Ball#0");
        // Enemy1 destroys a ball, which shows after a frame, while Enemy2 only deactivates one.
        // Ball#0 is looked up again before each step because the previous one is gone or hidden.
        Run("enter Enemy1#0 Ball#0", "frames 1");
        Assert.True(eaten == null);
        GameObject hidden = Find("Ball#0");
        Run("enter Enemy2#0 Ball#0");
        Assert.False(hidden.activeSelf);
        Transform vacuum = Find("Enemy3#0").transform;
        Rigidbody pulled = Get<Rigidbody>("Ball#0");
        Run("enter Enemy3#0 Ball#0");
        Vector3 dir = vacuum.position - pulled.transform.position;
        dir.y = 0;
        // Enemy3 sets the ball's velocity to 15 units toward itself on the ground plane, with the
        // height difference dropped.
        Assert.Equal(Vector3.Normalize(dir) * 15, pulled.velocity);

        // An Enemy1 touching the player raises the warning; a second touch 120 frames later leaves
        // it hidden.
        Run("enter Enemy1#0 Player", "frames 1");
        Assert.True(Shown("Warning"));
        Run("frames 120", "enter Enemy1#0 Player", "frames 1");
        Assert.False(Shown("Warning"));
    }

    [Fact]
    public void WinningAddsGemsSavesAndStartsTheNextLevel()
    {
        Launch();
        // Level 0 has two stages. Filling cup 0 with all 6 balls and cup 1 with all 8, then
        // waiting 220 frames, ends on the win panel.
        Stage(0, 6);
        Stage(1, 8, 220);
        Assert.True(Shown("WinPanel") && Shown("Next"));
        int won = scr_Perm.i_gems;
        Assert.InRange(won, 25, 50);
        // The wait scales with the reward, for example 130 frames for 40 gems, before the counter
        // shows the full sum.
        Run("frames " + (won * 3 + 10));
        Assert.Equal(won.ToString(), Text("GemCount"));
        // The best score is 14, the 6 and 8 balls counted, shown after a fixed prefix; the level
        // is already saved as 1.
        Assert.Equal("最高 14", Text("EndBest"));
        Assert.Equal(1, scr_Perm.i_level);
        // Next loads level 2 with the score and gems carried over.
        Run("tap Next", "frames 30");
        Assert.Equal("2", Text("LevelFirstText"));
        Assert.Equal(14, scr_Game.i_score);
        Assert.Equal(won, scr_Perm.i_gems);
    }

    [Fact]
    public void LosingOffersAReviveWhileAVideoIsReady()
    {
        Launch();
        // Two of six balls miss the need of 3; with a video ready, the revive panel comes first.
        Stage(0, 2);
        Assert.True(Shown("RevivePanel") && !Shown("FailPanel"));
        // Revive still works 180 frames after the panel opens.
        Run("frames 180", "tap Revive", "frames 60");
        // A second failure keeps the revive panel through 240 frames; within 70 more it gives way
        // to the fail panel, with the score back at 0.
        Stage(1, 3);
        Run("frames 240");
        Assert.True(Shown("RevivePanel"));
        Run("frames 70");
        Assert.True(Shown("FailPanel") && !Shown("RevivePanel"));
        Assert.Equal(0, scr_Game.i_score);

        Launch();
        // With ads off the fail panel opens at once, and the retry button appears within 60
        // frames.
        Run("ads off");
        Stage(0, 2);
        Assert.True(Shown("FailPanel") && !Shown("RevivePanel"));
        Run("frames 60");
        Assert.True(Shown("Retry"));
    }

    [Fact]
    public void VideosReviveAndMultiplyTheGems()
    {
        Launch();
        Stage(0, 2);
        // Reviving after a failed first stage goes on to stage 1 instead of repeating stage 0.
        Run("tap Revive", "frames 60");
        Assert.Equal(1, scr_Game.stageNow);
        Assert.False(Shown("RevivePanel"));

        Launch();
        Stage(0, 6);
        Stage(1, 8, 220);
        int won = scr_Perm.i_gems;
        // With ads off the gem button leaves the reward as it is; with ads on it triples it and
        // hides itself.
        Run("ads off", "tap GetGems");
        Assert.Equal(won, scr_Perm.i_gems);
        Run("ads on", "tap GetGems");
        Assert.Equal(won * 3, scr_Perm.i_gems);
        Assert.False(Shown("GetGems"));
    }

    [Fact]
    public void TheShopSellsAndSelectsSkins()
    {
        Launch();
        Run("tap Shop");
        Assert.True(Shown("ShopPanel") && !Shown("Game"));
        // Left of the start shows Fire, and two steps right of Fire shows Star, priced 750.
        Run("tap ShopLeft");
        Assert.Equal("Fire", Text("SkinName"));
        Run("tap ShopRight", "tap ShopRight");
        Assert.Equal("Star", Text("SkinName"));
        Assert.Equal("750", Find("ShopBuy").transform.GetChild(0).GetComponent<Text>().text);
        // Buying without enough gems opens the no-gems panel. With 800 gems the purchase leaves
        // 50, selects Star as skin 1 and shows it.
        Run("tap ShopBuy");
        Assert.True(Shown("NoGemsPanel"));
        scr_Perm.i_gems = 800;
        Run("tap NoGemsClose", "tap ShopBuy");
        Assert.Equal(50, scr_Perm.i_gems);
        Assert.Equal(1, scr_Shop.i_selectedSkin);
        Assert.True(Shown("SkinStar"));
        // Buying the skin left of Star selects skin 0 and closes the shop back to the game.
        Run("tap ShopLeft", "tap ShopBuy");
        Assert.Equal(0, scr_Shop.i_selectedSkin);
        Assert.True(!Shown("ShopPanel") && Shown("Game") && Shown("SkinClassic"));

        // A watched ad adds 200 gems and bursts 10 coins that are gone after 70 frames. With ads
        // off, a notice shows for about 30 frames instead.
        Run("tap Shop", "tap WatchAd");
        Assert.Equal(250, scr_Perm.i_gems);
        Assert.Equal(10, Find("CoinBurst").transform.childCount);
        Run("frames 70");
        Assert.Equal(0, Find("CoinBurst").transform.childCount);
        Run("ads off", "tap WatchAd");
        Assert.True(Shown("NoAdText"));
        Run("frames 31");
        Assert.False(Shown("NoAdText"));
    }

    [Fact]
    public void TheMapSellsAreasAndLeadsBack()
    {
        Launch();
        // Thirty gems afford the first area at 25. The 15-frame waits around each tap let scene
        // changes go through.
        scr_Perm.i_gems = 30;
        Run("frames 15", "tap Map", "frames 15");
        Assert.Equal("Map", SceneManager.GetActiveScene().name);
        // Buying leaves 5 gems against a next price of 100, so the button is disabled and, back in
        // the game, the map mark stays hidden.
        Run("tap Buy");
        Assert.Equal(5, scr_Perm.i_gems);
        Assert.Equal("100", Text("Cost"));
        Assert.False(Get<Button>("Buy").interactable);
        Run("frames 15", "tap Back", "frames 15");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.False(Shown("MapMark"));
        // Four hundred gems buy the 100 and 300 areas exactly, after which the cost reads max and
        // the third area shows.
        scr_Perm.i_gems = 400;
        Run("frames 15", "tap Map", "frames 15", "tap Buy", "tap Buy");
        Assert.Equal(0, scr_Perm.i_gems);
        Assert.Equal("max", Text("Cost"));
        Assert.True(scr_Map.max && Shown("Area3"));
    }

    [Fact]
    public void SettingsToggleAndSurviveARestart()
    {
        Launch();
        Run("tap Settings");
        Assert.True(Shown("SettingsPanel"));
        // Switching vibration and sound off changes their sprites and disables the music. Both
        // persist through a restart, and no haptic is logged afterwards.
        Run("tap Vibration", "tap Sound", "frames 1");
        Assert.False(scr_Perm.bl_setVibrate);
        Assert.Equal("VibOff", Get<Image>("Vibration").sprite.name);
        Assert.False(Get<AudioSource>("Music").enabled);
        Run("tap Settings");
        Assert.False(Shown("SettingsPanel"));
        Restart();
        Assert.False(scr_Perm.bl_setVibrate);
        Assert.False(Get<AudioSource>("Music").enabled);
        Assert.Equal("VoiceOff", Get<scr_Game>("GameManager").img_voice.sprite.name);
        Assert.DoesNotContain("Haptic", Log("tap Start", "enter Player Stop#0", "enter Cup#0 Ball#0"));
    }

    [Fact]
    public void ConsentIsAskedOnce()
    {
        Launch();
        // The privacy link opens a URL. Once accepted, the consent view stays hidden, also after a
        // restart.
        Assert.Contains("OpenURL", Log("tap Privacy"));
        Run("tap Accept");
        Assert.False(Shown("Consent"));
        Restart();
        Assert.False(Shown("Consent"));
    }

    [Fact]
    public void AdsShowAndTheBackKeyQuits()
    {
        Launch();
        Assert.Same(SdkLogin.Instance, SdkLogin.Instance);
        Assert.True(Shown("MoreGame"));
        Assert.Contains("MarReceive OpenMoreGame", Log("tap MoreGame"));
        Stage(0, 6);
        // Passing stage 1 with 4 of 8 balls shows a native ad, an interstitial and the look-ad
        // button within 220 frames.
        string log = Log("enter Player Stop#1", "enter Cup#1 Ball#6", "enter Cup#1 Ball#7", "enter Cup#1 Ball#8", "enter Cup#1 Ball#9", "frames 220");
        Assert.Contains("MarReceive showBigNative", log);
        Assert.Contains("MarReceive ShowInters", log);
        Assert.True(Shown("LookAd"));
        Assert.Contains("MarReceive ShowBanner", Log("tap Next", "frames 30"));
        Run("key Escape", "frames 1");
        Assert.True(Engine.quit);

        Launch();
        // With channel 1008, the more-games button is hidden after returning from the map.
        MarReceive.Instance.channelName = "1008";
        Run("frames 15", "tap Map", "frames 30", "tap Back", "frames 15");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.False(Shown("MoreGame"));
    }

    [Fact]
    public void ProgressSurvivesARestartAndScenesWaitForTheFade()
    {
        Launch();
        scr_Perm.i_level = 6;
        scr_Perm.i_gems = 900;
        scr_Game.i_best = 17;
        scr_Map.index = 2;
        scr_Shop.skins.Add(2);
        scr_Shop.i_selectedSkin = 2;
        // Values set directly and saved come back after a restart. Level 6 then derives 4 stages,
        // and skin 2 shows as Fire.
        scr_Perm.Save();
        Restart();
        Assert.Equal(6, scr_Perm.i_level);
        Assert.Equal(4, scr_Perm.i_stages);
        Assert.Equal("900", Text("GemCount"));
        Assert.Equal(17, scr_Game.i_best);
        Assert.Equal(2, scr_Map.index);
        Assert.True(Shown("SkinFire"));

        // A tap on Map right after the restart leaves the scene unchanged for 15 frames. A tap 15
        // frames later switches the scene somewhere between 5 and 15 frames after it.
        Run("tap Map", "frames 15");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Run("frames 15", "tap Map", "frames 5");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Run("frames 10");
        Assert.Equal("Map", SceneManager.GetActiveScene().name);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "data2.dat")));
    }
}
