/*
 * Checks the end screen's rules in table-driven cases: rating, per-mode packing, rate prompt,
 * interstitials and logged level numbers. Each case sets statics or PlayerPrefs, loads Win or Lose
 * through Play and reads back prefs, stars or log lines.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules that the end screen's jobs rest on.</summary>
public class RuleTests : Play
{
    /// <summary>
    /// The rating is 1, plus one for at least 42 of 60 HP and one for at least 27 of 30 kills; 0 of
    /// 0 enemies fails the kill check. Only a 3 earns the bonus of 60.
    /// </summary>
    [Theory]
    [InlineData(27, 30, 42, 3)]
    [InlineData(27, 30, 41, 2)]
    [InlineData(26, 30, 42, 2)]
    [InlineData(26, 30, 41, 1)]
    [InlineData(0, 0, 42, 2)]
    public void StarRatingNeedsBothRatiosAndZeroEnemiesFailTheKillTest(int killed, int spawned, int hp, int rating)
    {
        EndGameUI.playerHp = hp;
        Win(killed, spawned);
        Run("wait 5");
        Assert.Equal(rating * 100, PlayerPrefs.GetInt("Level1"));
        Assert.Equal(rating == 3 ? 60 : 0, Stars);
        Assert.Equal(hp >= 42, Named("allStars1").GetComponent<Image>().enabled);
        Assert.Equal(spawned > 0 && killed >= 27, Named("allStars2").GetComponent<Image>().enabled);
    }

    /// <summary>
    /// One digit per mode: hundreds for 0, tens for 1, units for 2. With 0 kills and 10 HP the
    /// rating is 1, below the stored 2, so 222 stays.
    /// </summary>
    [Theory]
    [InlineData(0, 31, 27, 331, 60)]
    [InlineData(1, 213, 27, 233, 150)]
    [InlineData(1, 222, 0, 222, 0)]
    [InlineData(2, 100, 27, 103, 300)]
    public void PackedRatingRisesOnlyInTheModesDigitAndTheBonusFollowsTheMode(int mode, int packed, int killed, int saved, int bonus)
    {
        PlayerPrefs.SetInt(DataPlayerPrefs.KEY_TOP, 3);
        EventNoel.modePlay = mode;
        Upgrade.totalStars = packed;
        EndGameUI.playerHp = killed > 0 ? 100 : 10;
        Win(killed, 30);
        Assert.Equal(saved, PlayerPrefs.GetInt("Level1"));
        Assert.Equal(bonus, Stars);
        Assert.Equal(mode == 0 ? 1 : 0, PlayerPrefs.GetInt("Key_PassLv1"));
        Assert.Equal(3, PlayerPrefs.GetInt(DataPlayerPrefs.KEY_TOP));
    }

    [Theory]
    [InlineData(0, 5, 0, 0, true)]
    [InlineData(0, 0, 0, 0, false)]
    [InlineData(2, 0, 1, 0, false)]
    [InlineData(2, 0, 0, 1, false)]
    public void RatePromptNeedsAThirdWinOrASixthScreenNoRatingAndNoDay(int wins, int screens, int rated, int day, bool prompted)
    {
        // Boot runs again so these prefs are read when it starts.
        PlayerPrefs.SetInt("Key_RateStore", rated);
        PlayerPrefs.SetInt("KEY_DAY", day);
        Host.Boot();
        EndGameUI.acount1 = wins;
        EndGameUI.acount2 = screens;
        Win(0, 0);
        Run("wait 1.3");
        Assert.Equal(prompted, Log.Contains("Rate us"));
    }

    [Fact]
    public void InterstitialNeedsMoreThanThreeSessionsSkipsEveryThirdExitAndStopsWhenAdsAreRemoved()
    {
        // Each Win load adds a session, so the four exits come at sessions 3 to 6.
        PlayerPrefs.SetInt(DataPlayerPrefs.KEY_SESSIONPLAY, 2);
        List<int> shown = new List<int>();
        for (int exit = 0; exit < 4; exit++)
        {
            Run("load Win", "call EndGameUI.NextLevelOrGoToMenu");
            shown.Add(Regex.Matches(Log, "interstitial shown").Count);
        }
        Assert.Equal(new[] { 0, 1, 2, 2 }, shown);
        Shop.instance.checkAds = 1;
        Run("load Lose", "call EndGameUI.Replay");
        Assert.Equal(2, Regex.Matches(Log, "interstitial shown").Count);
    }

    [Theory]
    [InlineData("Win", 0, "level_complete level=5 mode=1")]
    [InlineData("Win", 2, "level_complete level=2005 mode=3")]
    [InlineData("Lose", 1, "level_fail level=1005 mode=2")]
    [InlineData("Lose", 2, "level_fail level=2005 mode=3")]
    public void LevelsAreLoggedWithTheModesOffset(string scene, int mode, string logged)
    {
        // The logged level is openLevel plus 1000 per mode, and the logged mode is modePlay plus
        // 1.
        EventNoel.modePlay = mode;
        Upgrade.openLevel = 5;
        Run("load " + scene);
        Assert.Contains(logged, Log);
    }
}
