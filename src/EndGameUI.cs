/*
 * Builds the end-of-level screen for both outcomes and tells a win from a loss by the active scene
 * name. Start scores the run and, on a win, grades stars from the kill ratio and remaining HP. It
 * then saves progress and star records, logs analytics, may queue a rating prompt, and starts
 * AnimationUI. AnimationUI chains DOTween steps that reveal the stars and count up the star, bonus
 * and total texts. The buttons go back to the Menu scene and may show an interstitial ad.
 * ExtraStar doubles the star reward after a rewarded ad. Static counters keep their values across
 * scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DOTweenExtension;
using EasyMobile;
using Firebase.Analytics;
using SkyGameKit;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndGameUI : SgkSingleton<EndGameUI>
{
        public GameObject starsGameObject;

        public GameObject particleStarVictory;

        public Image[] allStars;

        public float duration = 1f;

        //diem game play
        public static int playerHp = 100;
        public static int playerMaxHp = 60;
        public static int playerStar = 300;


        public Text nextOrMenu;
        public Text star;
        public Text total;
        public Text bonous;
        public Text level;
        public Button x2Star;

        public Text scorex2Star;

        /// <summary>
        /// Summed from LevelManagerCore's per-key kill and spawn dictionaries, and only on a win.
        /// </summary>
        int totalEnemyKill = 0;
        int totalEnemy = 0;
        //so luong sao
        int sosao = 0;
        bool isWin;

        /// <summary>
        /// Packed star record written by CountTotalStar; the initial 100 is replaced before use.
        /// </summary>
        private int curStars = 100;

        private DG.Tweening.Sequence mySequence;

        int totalScore = 0;

        /// <summary>
        /// Stays 0 unless the run earns three stars.
        /// </summary>
        int totalbonous = 0;
        int checkLevel;
        public static bool checkWin;
        /// <summary>
        /// acount1 counts wins, acount2 counts end screens shown and acountlose counts losses.
        /// Because they are static, they accumulate over the session.
        /// </summary>
        public static int acount1;
        public static int acount2;
        public static int acountlose;

        int checkRateStore;


        // Start is called before the first frame update
        void Start()
        {
                acount2++;

                // Highest level reached, as stored; it is raised below only when this win goes
                // further.
                checkLevel = PlayerPrefs.GetInt(DataPlayerPrefs.KEY_TOP);
                MusicBase.Instance.GetComponent<AudioSource>().Stop();

                if (SceneManager.GetActiveScene().name == "Lose")
                {
                        SoundBase._instance.PlayOne(SoundBase._instance.Lose);
                }
                ShowLevel();
                // Any scene other than "Win" is treated as a loss.
                isWin = SceneManager.GetActiveScene().name == "Win";


                // Set screen
                nextOrMenu.text = isWin ? "NEXT" : "MENU";
                starsGameObject.SetActive(isWin);

                // For example, playerHp 100, Score 2000 and playerStar 300 give 5000 + 2000 + 3000
                // = 10000.
                totalScore = playerHp * 50 + LevelManagerCore.Score + playerStar * 10;

                // The session counter is persisted on every end screen. The ad logic in the
                // buttons does nothing until it passes 3.
                PersistentSingleton<GameData>.Instance.checkSessionPlay++;
                PlayerPrefs.SetInt(DataPlayerPrefs.KEY_SESSIONPLAY, PersistentSingleton<GameData>.Instance.checkSessionPlay);

                checkRateStore = PlayerPrefs.GetInt("Key_RateStore");
                if (isWin)
                {
                        //tinh phan tram dieu kien de co sao
                        foreach (KeyValuePair<string, int> kv in LevelManagerCore.enemyKilled)
                        {
                                totalEnemyKill += kv.Value;
                        }
                        foreach (KeyValuePair<string, int> kv in LevelManagerCore.enemySpawned)
                        {
                                totalEnemy += kv.Value;
                        }

                        // Three stars need at least 90% of spawned enemies killed and HP at 70% or
                        // more of playerMaxHp, for example 27 of 30 kills and 42 of 60 HP. Meeting
                        // one condition gives two stars, and neither gives one. Only three stars
                        // pay a bonus.
                        if (((float)totalEnemyKill / totalEnemy >= 0.9f) && ((float)playerHp / playerMaxHp >= 0.7f))
                        {
                                sosao = 3;
                                TotalStarBonus();
                                // The bonus goes into the saved star balance right away.
                                PersistentSingleton<GameData>.Instance.AddStar(totalbonous);
                        }
                        else if (((float)totalEnemyKill / totalEnemy >= 0.9f) || ((float)playerHp / playerMaxHp >= 0.7f))
                        {
                                sosao = 2;
                        }
                        else
                        {
                                sosao = 1;
                        }

                        CountTotalStar();
                        // Only raises the stored top level; it never lowers it.
                        if (checkLevel < Upgrade.openLevel)
                        {
                                checkLevel = Upgrade.openLevel;
                                PlayerPrefs.SetInt(DataPlayerPrefs.KEY_TOP, checkLevel);
                                PlayerPrefs.Save();
                        }
                        checkWin = true;
                        PlayerPrefs.SetInt(DataPlayerPrefs.KEY_LEVELCUR, Upgrade.openLevel);

                        x2Star.gameObject.SetActive(true);
                        acount1++;

                        // The rate prompt needs Key_RateStore still 0, then either a third win (3,
                        // 6, 9...) or more than five end screens this session, and Shop's
                        // acountDay still 0.
                        if (checkRateStore == 0)
                        {
                                if (((acount1 != 0) && (acount1 % 3 == 0)) || acount2 > 5)
                                {
                                        if (Shop.instance.acountDay == 0)
                                        {


                                                StartCoroutine(WaitShowRate());
                                        }


                                }
                        }
                        if (Upgrade.openLevel == 1 && EventNoel.modePlay == 0)
                        {
                                PlayerPrefs.SetInt("Key_PassLv1", 1);
                        }

                        // Analytics level ids are offset by mode: normal uses the level, mode 1
                        // adds 1000 and any other mode adds 2000, so level 7 in hard mode logs
                        // 1007. The mode itself is sent 1-based.
                        if (EventNoel.modePlay == 0)
                        {
                                FirebaseLogger.LogLevelComplete(Upgrade.openLevel, EventNoel.modePlay + 1);
                        }
                        else if (EventNoel.modePlay == 1)
                        {
                                FirebaseLogger.LogLevelComplete(Upgrade.openLevel + 1000, EventNoel.modePlay + 1);
                        }
                        else
                        {
                                FirebaseLogger.LogLevelComplete(Upgrade.openLevel + 2000, EventNoel.modePlay + 1);
                        }




                }
                else
                {
                        if (EventNoel.modePlay == 0)
                        {
                                FirebaseLogger.LogLevelFail(Upgrade.openLevel, FirebaseLogger.EVENT_LEVEL_FAIL, EventNoel.modePlay + 1);
                        }
                        else if (EventNoel.modePlay == 1)
                        {
                                FirebaseLogger.LogLevelFail(Upgrade.openLevel + 1000, FirebaseLogger.EVENT_LEVEL_FAIL, EventNoel.modePlay + 1);
                        }
                        else
                        {
                                FirebaseLogger.LogLevelFail(Upgrade.openLevel + 2000, FirebaseLogger.EVENT_LEVEL_FAIL, EventNoel.modePlay + 1);
                        }

                        acountlose++;
                }



                // Starts the tween sequence one frame later.
                StartCoroutine(AnimationUI(1));

                FirebaseLogger.LogCoinChange("Sao", playerStar, PersistentSingleton<GameData>.Instance.star, FirebaseLogger.EVENT_LEVEL_COMPLETE);
        }

        void CountTotalStar()
        {
                // Upgrade.totalStars packs three decimal digits: hundreds for normal, tens for
                // hard, units for crazy. For example, 213 gives normal 2, hard 1 and crazy 3.
                int normalStars = Upgrade.totalStars / 100;
                int hardStars = (Upgrade.totalStars - normalStars * 100) / 10;
                int crazyStars = Upgrade.totalStars - normalStars * 100 - hardStars * 10;

                // Only the current mode's digit changes, and only upward. In hard mode with sosao
                // 3, 213 becomes 233, while a lower grade keeps the old record.
                if (EventNoel.modePlay == 0)
                {
                        if (normalStars <= sosao)
                        {
                                normalStars = sosao;
                        }
                }
                else if (EventNoel.modePlay == 1)
                {
                        if (hardStars <= sosao)
                        {
                                hardStars = sosao;
                        }
                }
                else if (EventNoel.modePlay == 2)
                {
                        if (crazyStars <= sosao)
                        {
                                crazyStars = sosao;
                        }
                }


                curStars = normalStars * 100 + hardStars * 10 + crazyStars;
                LevelsMap.CompleteLevel(Upgrade.openLevel, curStars);
        }

        /// <summary>
        /// The bonus is 20%, 50% or 100% of playerStar for modes 0, 1 and 2, truncated to an int:
        /// 300 stars give 60, 150 or 300. Any other mode leaves totalbonous unchanged.
        /// </summary>
        void TotalStarBonus()
        {
                if (EventNoel.modePlay == 0)
                {
                        totalbonous = (int)(playerStar * 0.2f);
                }
                else if (EventNoel.modePlay == 1)
                {
                        totalbonous = (int)(playerStar * 0.5f);
                }
                else if (EventNoel.modePlay == 2)
                {
                        totalbonous = playerStar;
                }
        }


        /// <summary>
        /// An unknown mode leaves the level text as it was authored.
        /// </summary>
        void ShowLevel()
        {
                if (EventNoel.modePlay == 0)
                {
                        level.text = "LEVEL " + Upgrade.openLevel.ToString() + " - NORMAL";
                }
                else if (EventNoel.modePlay == 1)
                {
                        level.text = "LEVEL " + Upgrade.openLevel.ToString() + " - HARD";
                }
                else if (EventNoel.modePlay == 2)
                {
                        level.text = "LEVEL " + Upgrade.openLevel.ToString() + " - CRAZY";
                }
        }

        /// <summary>
        /// Waits the given number of frames, then builds mySequence. Its steps play one after
        /// another, so the star reveals finish before the counters start.
        /// </summary>
        IEnumerator AnimationUI(int frame)
        {
                while (frame-- > 0) yield return null;

                mySequence = DOTween.Sequence();

                if (isWin)
                {
                        ShowStarVictory(0);

                        // Stars are revealed by condition, not by sosao: star 1 for HP and star 2
                        // for kills. A two-star win therefore shows star 0 plus whichever
                        // condition held.
                        if ((float)playerHp / playerMaxHp >= 0.7f)
                        {
                                ShowStarVictory(1);
                        }

                        if (((float)totalEnemyKill / totalEnemy >= 0.9f))
                        {
                                ShowStarVictory(2);
                        }

                }

                // Counts star and scorex2Star from 0 to playerStar; this step is skipped when
                // playerStar is 0.
                if (playerStar > 0)
                {

                        mySequence.Append(DOTween.To(() => { return 0; }, it =>
                                 {
                                         star.text = it.ToString();
                                         scorex2Star.text = it.ToString();

                                 }, playerStar, duration));
                }


                // Bonus, then total, count up for duration seconds each. With fewer than three
                // stars the bonus runs from 0 to 0.
                mySequence.Append(bonous.DOTextInt(0, totalbonous, duration));
                mySequence.Append(total.DOTextInt(0, totalScore, duration));

        }

        /// <summary>
        /// Each reveal enables star i and shrinks it from scale 4 to its set scale over a fifth of
        /// duration. It then spawns the particle at the star's position and shakes the main camera
        /// for another fifth.
        /// </summary>
        void ShowStarVictory(int i)
        {
                mySequence.AppendCallback(() => { allStars[i].enabled = true; });
                mySequence.Append(allStars[i].rectTransform.DOScale(4, duration / 5).From());

                mySequence.AppendCallback(() =>
                {
                        Instantiate(particleStarVictory, allStars[i].transform.position, Quaternion.identity);
                });
                mySequence.Append(Camera.main.DOShakeRotation(duration / 5, 2f));
        }


        private IEnumerator WaitShowRate()
        {
                yield return new WaitForSeconds(1.2f);

                AppAdvisory.VSRATE.RateUsManager.ShowRateUsWindows();
                // Setting and saving acountDay to 1 stops the prompt from repeating while it stays
                // 1.
                Shop.instance.acountDay = 1;
                PlayerPrefs.SetInt("KEY_DAY", Shop.instance.acountDay);


        }


        public void NextLevelOrGoToMenu()
        {

                SoundBase._instance.PlayOne(SoundBase._instance.Click);
                // Loads Menu whatever the button label says. The load takes effect after this
                // frame, so the ad and logging below still run.
                SceneManager.LoadScene("Menu");
                // After more than three sessions, and with checkAds at 0, each press bumps coutAds
                // and shows an interstitial unless the count is a multiple of 3. So presses 1 and
                // 2 show an ad, 3 skips, and 4 and 5 show.
                if (PersistentSingleton<GameData>.Instance.checkSessionPlay > 3 && Shop.instance.checkAds == 0)
                {
                        UIManager.coutAds++;
                        if (UIManager.coutAds % 3 != 0)
                        {

                                if (AdManager.IsInterstitialAdReady())
                                {
                                        AdManager.ShowInterstitialAd();
                                        FirebaseLogger.LogShowFullScreenAds("admdo", "ingame");

                                }
                        }
                }
                FirebaseLogger.LogButtonClick("Endgame", "Menu");

        }

        public void Replay()
        {
                SceneManager.LoadScene("Menu");
                if ((PersistentSingleton<GameData>.Instance.checkSessionPlay > 3) && Shop.instance.checkAds == 0)
                {
                        UIManager.coutAds++;
                        if (UIManager.coutAds % 3 != 0)
                        {
                                if (AdManager.IsInterstitialAdReady())
                                {
                                        AdManager.ShowInterstitialAd();
                                        FirebaseLogger.LogShowFullScreenAds("admdod", "ingame");
                                }
                        }

                }
                // Sets the upgrade-popup flag before the menu loads.
                Upgrade.checkShowPopUpUpgrade = true;

                SoundBase._instance.PlayOne(SoundBase._instance.Click);
                FirebaseLogger.LogButtonClick("Thua", "RePlay");
        }

        private void Update()
        {
                // The back key exits to Menu without the ad or logging paths.
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                        SceneManager.LoadScene("Menu");
                }
        }

        public void WatchAds(int check)
        {

                if (AdManager.IsRewardedAdReady())
                {
                        AdManager.ShowRewardedAd();
                        // The check value is stored on Shop only when an ad is actually shown.
                        Shop.instance.check = check;
                        FirebaseLogger.LogVideoShowStart(Upgrade.openLevel, "Admod", "Victory", "x2_Star");
                }

                SoundBase._instance.PlayOne(SoundBase._instance.Click);
                FirebaseLogger.LogButtonClick("Victory", "x2_Star");
                // Kill(true) completes the sequence, so the star, bonus and total texts jump to
                // their final values.
                mySequence.Kill(true);
        }

        public void ExtraStar()
        {
                if (playerStar > 0)
                {
                        // Completes any tween with id "x2Star", then shrinks the button to 0.2
                        // over duration and hides it.
                        DOTween.Kill("x2Star", true);
                        x2Star.interactable = true;
                        x2Star.transform.DOScale(0.2f, duration).OnComplete(() =>
                                {
                                        x2Star.gameObject.SetActive(false);
                                });


                        // With playerStar 300, the star texts count from 300 to 600 and the total
                        // from totalScore to totalScore + 3000, which is 10 points per star. The
                        // extra playerStar is also saved to GameData.
                        DOTween.To(() => { return playerStar; }, it =>
                                 {
                                         star.text = it.ToString();
                                         scorex2Star.text = it.ToString();

                                 }, 2 * playerStar, duration);

                        total.DOTextInt(totalScore, totalScore + playerStar * 10, duration);

                        PersistentSingleton<GameData>.Instance.AddStar(playerStar);

                        FirebaseLogger.LogCoinChange("Sao", playerStar, PersistentSingleton<GameData>.Instance.star, "x2_Star");
                }



        }
}
