/*
 * Drives the example's Game, Tutorial, Win and Lose scenes through Play's text commands, then
 * checks objects by name, Text contents and the console log. Each test starts from the fresh state
 * the Play constructor sets, loads a scene, advances time with wait steps and asserts on what is
 * active, shown or written. Waits are placed on either side of a change, so one lands before it
 * and the next after it.
 */
using System.Collections.Generic;
using SkyGameKit;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job, run through the example's scenes.</summary>
public class JobTests : Play
{
    /// <summary>
    /// Seven color samples 0.1 s apart; the second hit lands at the second sample, yet the
    /// alternation keeps its rhythm, so that hit neither restarts nor adds a flash.
    /// </summary>
    [Fact]
    public void HullHitFlashesWhiteAndRedAndASecondHitStartsNone()
    {
        Run("load Game", "hit Alien", "wait 0.05");
        Renderer renderer = Named("Alien").GetComponent<Renderer>();
        List<Color> seen = new List<Color>();
        for (int i = 0; i < 7; i++)
        {
            seen.Add(renderer.material.color);
            if (i == 1) Run("hit Alien");
            Run("wait 0.1");
        }
        Color white = Color.white, red = Color.red;
        Assert.Equal(new[] { white, red, white, red, white, red, white }, seen);
    }

    [Fact]
    public void SkillEffectShowsAndAUseWhileShownDoesNotRestartIt()
    {
        // If the second use, 0.6 s in, had restarted the effect, it would still show at 1.2 s, so
        // the hidden result shows it was ignored.
        Run("load Game", "call GameplayUI.UseSkill", "wait 0.6", "call GameplayUI.UseSkill", "wait 0.6");
        Assert.False(Shown("giatSet"));
        Run("call GameplayUI.UseSkill", "wait 0.5");
        Assert.True(Shown("giatSet"));
    }

    [Fact]
    public void DamageFlashOnlyOnALossOfMoreThanOne()
    {
        // Going 100 to 99 and back is a loss of exactly one, which must not flash; 100 to 98 loses
        // two and does.
        Run("load Game", "set QuickAccess.Player.Health.CurrentHP 99", "set QuickAccess.Player.Health.CurrentHP 100");
        Assert.False(Shown("nhay"));
        Run("set QuickAccess.Player.Health.CurrentHP 98");
        Assert.True(Shown("nhay"));
        // The flash is gone again within 1.2 s.
        Run("wait 1.2");
        Assert.False(Shown("nhay"));
    }

    [Fact]
    public void HudHeaderShowsLevelModeAndStarsAndHidesTheBanner()
    {
        // Set after the constructor's DeleteAll, so the HUD reads 42 when the scene loads.
        PlayerPrefs.SetInt(DataPlayerPrefs.KEY_STAR, 42);
        Run("set EventNoel.modePlay 2", "set Upgrade.openLevel 7", "load Game");
        Assert.Equal("LEVEL 7 - CRAZY", TextOf("textLevel"));
        Assert.Equal("42", TextOf("starText"));
        Assert.True(Shown("StartLevel"));
        // The start banner is hidden by 2.5 s.
        Run("wait 2.5");
        Assert.False(Shown("StartLevel"));
    }

    [Fact]
    public void HpBarFollowsHp()
    {
        // 40 HP gives a fill of 0.4 and the color asserted below.
        Run("load Game", "set QuickAccess.Player.Health.CurrentHP 40");
        Image bar = Named("BarHp").GetComponent<Image>();
        Assert.Equal(0.4f, bar.fillAmount);
        Assert.Equal(new Color(1, 0.4f, 0.016f), bar.color);
    }

    [Fact]
    public void PowerUpCountsDownPausesWhileLockedAndEnds()
    {
        // A one-second power-up at bullet level 2 shows the icon2 sprite and 0.5 left after half a
        // second.
        Run("load Game", "set QuickAccess.Player.State.itemActiveTime 1", "set QuickAccess.Player.Attack.BulletLevel 2", "wait 0.5");
        Assert.Equal("icon2", Named("itemIcon").GetComponent<Image>().sprite.name);
        Assert.Equal("0.5", TextOf("itemTime"));
        // While movement is locked, the countdown holds at 0.5 for a full second.
        Run("set QuickAccess.Player.Move.LockMove true", "wait 1");
        Assert.Equal("0.5", TextOf("itemTime"));
        // Once unlocked, 0.6 s outlasts the remaining 0.5, so the level drops to 0 and both icon
        // and time hide.
        Run("set QuickAccess.Player.Move.LockMove false", "wait 0.6");
        Assert.Equal(0, QuickAccess.Player.Attack.BulletLevel);
        Assert.False(Shown("itemIcon") || Shown("itemTime"));
    }

    [Fact]
    public void SkillButtonWorksOnlyUnlockedAboveTwentyHpAndHidesAfterAUse()
    {
        // 20 HP is not above twenty, so the button stays disabled and the call does nothing.
        Run("load Game", "set QuickAccess.Player.Health.CurrentHP 20", "wait 0.1", "call GameplayUI.UseSkill");
        Button button = Named("skillButton").GetComponent<Button>();
        Assert.False(button.interactable);
        // 21 HP passes, but a movement lock still disables it and no Use_Skill click is logged.
        Run("set QuickAccess.Player.Health.CurrentHP 21", "set QuickAccess.Player.Move.LockMove true", "wait 0.1", "call GameplayUI.UseSkill");
        Assert.False(button.interactable);
        Assert.DoesNotContain("Use_Skill", Log);
        Run("set QuickAccess.Player.Move.LockMove false", "wait 0.1");
        Assert.True(button.interactable);
        // A use logs the click, shows the effect and hides the button, which is back within 1.2 s.
        Run("call GameplayUI.UseSkill");
        Assert.Contains("button_click screen=In Game button=Use_Skill", Log);
        Assert.True(Shown("giatSet"));
        Assert.False(Shown("skillButton"));
        Run("wait 1.2");
        Assert.True(Shown("skillButton"));
    }

    [Fact]
    public void TransitionWaveStopsCloudsThenLocksAndOpensTheTransition()
    {
        // The clouds have stopped by 2.9 s, but the locks come only between 2.9 and 3.1 s.
        Run("load Game", "call WaveChuyenCanh.StartWave");
        float cloud = Named("cloud1").transform.position.y;
        Run("wait 2.9");
        Assert.Equal(cloud, Named("cloud1").transform.position.y);
        Assert.False(QuickAccess.Player.Move.LockMove);
        Run("wait 0.2");
        Assert.True(QuickAccess.Player.Move.LockMove && QuickAccess.Player.Attack.LockShot && Wingman.Instance.lockShot);
        Assert.False(Shown("skillButton"));
        Assert.True(Shown("ChuyenCanh"));
    }

    [Fact]
    public void TutorialTapsShowTheStepsAndLeaveForTheMenu()
    {
        // Each tap skips one step and gives the scene 0.05 s to update.
        void Tap() => Run("call Tutorio.Skip", "wait 0.05");
        Run("load Tutorial");
        Tap();
        Assert.False(Shown("hand"));
        Tap();
        Assert.True(Shown("hand"));
        Tap();
        // From the third tap on, each tap shows the next panel with its arrow and hides the one
        // before; the eighth leaves for Menu.
        Assert.True(Shown("hp") && Shown("muiten1") && !Shown("hand"));
        Tap();
        Assert.True(Shown("Enemy1") && Shown("Enemy2") && Shown("muiten2") && !Shown("muiten1"));
        Tap();
        Assert.True(Shown("Item") && Shown("muiten3") && !Shown("Enemy1") && !Shown("Enemy2"));
        Tap();
        Assert.True(Shown("Skill") && !Shown("Item"));
        Tap();
        Assert.True(Named("textAnimate7").GetComponent<Text>().enabled && !Shown("Skill"));
        Tap();
        Assert.Equal("Menu", Scene);
        // SkipAll leaves for Menu straight from the start.
        Run("load Tutorial", "call Tutorio.SkipAll", "wait 0.05");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void TypewriterTypesOneCharacterPerDelay()
    {
        // Two letters are typed by 0.35 s and the whole word by 1.35 s.
        Run("load Tutorial", "wait 0.35");
        Assert.Equal("Mo", TextOf("textAnimate1"));
        Run("wait 1");
        Assert.Equal("Move", TextOf("textAnimate1"));
    }

    [Fact]
    public void ItemCarouselCyclesDriftsAndGoesWithADestroyedItem()
    {
        // By 2.1 s the carousel is on its second item and has drifted below -0.5.
        Run("load Tutorial", "wait 2.1");
        Assert.True(Shown("item2") && !Shown("item1") && !Shown("item3"));
        Assert.True(Named("ItemTutorio").transform.position.y < -0.5f);
        // Destroying the third item hides the whole carousel within 2 s.
        Object.Destroy(Named("item3"));
        Run("wait 2");
        Assert.False(Shown("ItemTutorio"));
    }

    [Fact]
    public void WinScreenRatesSavesLogsAndCounts()
    {
        // Mode 1 at level 5; 27 of 30 kills with Play's default 100 HP against a maximum of 60
        // rate three stars.
        PlayerPrefs.SetInt(DataPlayerPrefs.KEY_STAR, 10);
        Run("set EventNoel.modePlay 1", "set Upgrade.openLevel 5", "set LevelManagerCore.Score 500");
        Win(27, 30);
        Assert.Equal("NEXT", TextOf("nextOrMenu"));
        // 160 is the 10 stored plus the mode-1 bonus of 150.
        Assert.Equal(160, Stars);
        Assert.Equal(5, PlayerPrefs.GetInt(DataPlayerPrefs.KEY_TOP));
        Assert.Equal(5, PlayerPrefs.GetInt(DataPlayerPrefs.KEY_LEVELCUR));
        // Level5 holds 30 because mode 1 keeps its rating in the tens digit.
        Assert.Equal(30, PlayerPrefs.GetInt("Level5"));
        Assert.Equal(1, PlayerPrefs.GetInt(DataPlayerPrefs.KEY_SESSIONPLAY));
        // Level 5 in mode 1 is logged as level 1005, mode 2.
        Assert.Contains("level_complete level=1005 mode=2", Log);
        Assert.True(Shown("x2Star"));
        // After 5 s the counting has ended and the second star image stands at full scale.
        Run("wait 5");
        Assert.Equal(new[] { "300", "150", "8500" }, new[] { TextOf("star"), TextOf("bonous"), TextOf("total") });
        Image star = Named("allStars2").GetComponent<Image>();
        Assert.True(star.enabled && star.transform.localScale.x == 1);
    }

    [Fact]
    public void LoseScreenPlaysTheLoseSoundWithNoStars()
    {
        Run("load Lose");
        Assert.Equal("MENU", TextOf("nextOrMenu"));
        Assert.Contains("SoundBase plays Lose", Log);
        Assert.False(Shown("starsGameObject") || Shown("x2Star"));
        Assert.Contains("level_fail level=1 mode=1", Log);
    }

    [Fact]
    public void RatePromptOpensOnTheThirdWin()
    {
        // Two earlier wins make this the third; the prompt opens between 1.1 and 1.3 s and stores
        // 1 under KEY_DAY.
        EndGameUI.acount1 = 2;
        Win(0, 0);
        Run("wait 1.1");
        Assert.DoesNotContain("Rate us", Log);
        Run("wait 0.2");
        Assert.Contains("Rate us: window opened", Log);
        Assert.Equal(1, PlayerPrefs.GetInt("KEY_DAY"));
    }

    [Fact]
    public void LeavingTheEndScreenLoadsTheMenu()
    {
        Run("load Win", "call EndGameUI.NextLevelOrGoToMenu", "wait 0.05");
        Assert.Equal("Menu", Scene);
        Assert.Contains("SoundBase plays Click", Log);
        Assert.Contains("button_click screen=Endgame button=Menu", Log);
        // Replay from Lose also loads Menu and sets checkShowPopUpUpgrade.
        Run("load Lose", "call EndGameUI.Replay", "wait 0.05");
        Assert.Equal("Menu", Scene);
        Assert.True(Upgrade.checkShowPopUpUpgrade);
        Assert.Contains("button_click screen=Thua button=RePlay", Log);
        Run("load Win", "key Escape");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void X2StarsEndTheCountingThenDoubleTheStars()
    {
        Win(27, 30);
        // The ad first jumps the counting to its end, with the mode-0 bonus of 60 and a total of
        // 8000.
        Run("call EndGameUI.WatchAds 1");
        Assert.Equal(new[] { "300", "60", "8000" }, new[] { TextOf("star"), TextOf("bonous"), TextOf("total") });
        Assert.Contains("Ads: rewarded video shown", Log);
        // Within 1.2 s the star shown doubles to 600, the total reaches 11000, the saved stars
        // reach 360, 300 above the bonus of 60, and the x2 button hides.
        Run("wait 1.2");
        Assert.Equal(new[] { "600", "11000" }, new[] { TextOf("star"), TextOf("total") });
        Assert.Equal(360, Stars);
        Assert.False(Shown("x2Star"));
    }
}
