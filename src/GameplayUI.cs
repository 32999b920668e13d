/*
 * Drives the in-game HUD: the level label by mode, the star count, the HP bar, the power-up icon
 * and countdown, and the skill button. Start fills the labels and subscribes lambdas to the
 * player's health and attack events. Update runs the item countdown and refreshes the skill
 * button. The button is usable only while movement is unlocked and HP exceeds 20, which is the
 * same rule UseSkill checks before firing.
 */
using SkyGameKit;
using UnityEngine;
using UnityEngine.UI;
using QuickAccess = SkyGameKit.QuickAccess;

public class GameplayUI : SgkSingleton<GameplayUI>
{
    public Text starText;
    public Text textLevel;
    public Button skillButton;

    public Image BarHp;

    public Text itemTime;
    public Image itemIcon;
    public Sprite[] listIcon;
    float itemCountDownTime;

    public static bool checkInGame;

    public GameObject StartLevel;
    void Start()
    {
        if (EventNoel.modePlay == 0)
        {
            textLevel.text = "LEVEL " + Upgrade.openLevel.ToString() + " - NORMAL";
        }
        else if (EventNoel.modePlay == 1)
        {
            textLevel.text = "LEVEL " + Upgrade.openLevel.ToString() + " - HARD";
        }
        else if (EventNoel.modePlay == 2)
        {
            textLevel.text = "LEVEL " + Upgrade.openLevel.ToString() + " - CRAZY";
        }

        checkInGame = true;
        ChangeStarInGame();

        // Hides the StartLevel banner 2.5 s after start; Invoke finds TimeOut by its method name.
        Invoke("TimeOut", 2.5f);
        QuickAccess.Player.Health.onCurrentHPChange += (hpChange) =>
        {
            BarHp.fillAmount = (float)QuickAccess.Player.Health.CurrentHP / QuickAccess.Player.Health.maxHP;
            Color color = Color.yellow;
            // The bar is yellow with its green channel set to the fill. Full HP gives (1,1,0)
            // yellow, half gives (1,0.5,0) orange and zero gives red.
            color.g = BarHp.fillAmount;
            BarHp.color = color;
        };

        QuickAccess.Player.Attack.onBulletLevelChange += (levelChange) =>
        {
            if (QuickAccess.Player.Attack.BulletLevel == 0)
            {
                itemTime.gameObject.SetActive(false);
                itemIcon.gameObject.SetActive(false);
            }
            else
            {
                itemTime.gameObject.SetActive(true);
                itemIcon.gameObject.SetActive(true);
                // listIcon is indexed by bullet level, so it needs at least BulletLevel + 1
                // entries. Entry 0 is never shown because level 0 hides the icon.
                itemIcon.sprite = listIcon[QuickAccess.Player.Attack.BulletLevel];
                itemCountDownTime = QuickAccess.Player.State.itemActiveTime;
            }
        };

        QuickAccess.Player.Attack.onUseSkill += (x) =>
        {
            if (this.skillButton.gameObject.activeInHierarchy)
            {
                skillButton.gameObject.SetActive(false);
                this.Delay(1.1f, () => this.skillButton.gameObject.SetActive(true));
            }
        };
    }


    private void TimeOut()
    {
        StartLevel.SetActive(false);
    }
    void Update()
    {
        if (QuickAccess.Player.Attack.BulletLevel != 0 && itemCountDownTime > 0 && !QuickAccess.Player.Move.LockMove)
        {
            // The countdown pauses while movement is locked. Once it drops below zero, BulletLevel
            // is reset to 0, which also stops this branch.
            itemCountDownTime -= Time.deltaTime;
            itemTime.text = itemCountDownTime.ToString("0.0");
            if (itemCountDownTime < 0)
            {
                QuickAccess.Player.Attack.BulletLevel = 0;
            }
        }
        // The skill button state is refreshed every fifth frame.
        if (Time.frameCount % 5 == 0)
        {
            skillButton.interactable = !QuickAccess.Player.Move.LockMove && QuickAccess.Player.Health.CurrentHP > 20;
        }
    }

    public void ChangeStarInGame()
    {
        starText.text = PersistentSingleton<GameData>.Instance.star.ToString();
    }
    public void UseSkill()
    {
        if (!QuickAccess.Player.Move.LockMove && QuickAccess.Player.Health.CurrentHP > 20)
        {
            QuickAccess.Player.Attack.UseSkill("default");
            FirebaseLogger.LogButtonClick("In Game", "Use_Skill");
        }
    }
}
