/*
 * Exercises scene 0: first-run defaults, the menu fade and panel switches, settings, the horse
 * shop and mission select. Results are read from PlayerPrefs, active flags, shown text and log
 * lines. OpenShop seeds 3000 coins and marks horse 3 as owned, then moves from the main menu to
 * the shop and waits out the switch. The shop tests therefore start at BusNumber 0 with those
 * coins. Shop, like the other lookups, is resolved afresh on each use.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    VehicalSelection Shop => Get<VehicalSelection>("HorseShop");

    void OpenShop()
    {
        // V3L of 1 makes horse 3 already owned, which is why the lock is gone at index 3 while
        // browsing.
        Load(0, ("PlayerCoins", 3000), ("V3L", 1));
        Get<PanalController>("MainMenu").OnClickNext();
        Engine.Run(0.3f);
    }

    [Fact]
    public void FirstStartWritesOnlyMissingDefaultsAndTheyOutliveARestart()
    {
        Load(0, ("PlayerCoins", 700), ("Mission", 3), ("V1L", 0));
        // Every listed key exists after startup, and V1L reads 1 afterwards even though it was
        // seeded as 0.
        Assert.All(new[] { "Control", "Sound", "VS", "MS", "ML", "V2L", "V3L", "V4L", "V5L", "V6L" }, key => Assert.True(PlayerPrefs.HasKey(key)));
        Assert.Equal(1, PlayerPrefs.GetInt("V1L"));
        PlayerPrefs.SetInt("Sound", 1);

        // Reassigning path stands for a restart of the prefs before the second load. The hand-set
        // Sound of 1 and the seeded coins and mission remain, so startup writes no defaults over
        // existing keys.
        PlayerPrefs.path = PlayerPrefs.path;
        Load(0);
        Assert.Equal((700, 3, 1), (PlayerPrefs.GetInt("PlayerCoins"), PlayerPrefs.GetInt("Mission"), PlayerPrefs.GetInt("Sound")));
    }

    [Fact]
    public void MenuPanelFadesTheCoverAndNextMovesToTheShop()
    {
        Load(0);
        Assert.Contains("ads: initialised (stand-in, no ads are shown)", Printed);
        // BlackScreen is still shown at 0.2 s and is gone, with alpha 0, by 0.3 s.
        Engine.Run(0.2f);
        Assert.True(Active("BlackScreen"));
        Engine.Run(0.1f);
        Assert.False(Active("BlackScreen"));
        Assert.Equal(0, Get<Image>("BlackScreen").alpha);

        // Next logs interstitial 0 and shows the shop at once. MainMenu stays up for at most 0.12
        // s, and the camera reaches HorseSpot0 within the next second.
        Get<PanalController>("MainMenu").OnClickNext();
        Assert.Contains("ads: interstitial 0 would show", Printed);
        Assert.True(Active("HorseShop") && Active("MainMenu"));
        Engine.Run(0.12f);
        Assert.False(Active("MainMenu"));
        Engine.Run(1);
        Near(Find("HorseSpot0").transform.position, Find("MainCamera").transform.position);
    }

    [Fact]
    public void MainMenuButtons()
    {
        Load(0);
        var utill = Get<MainUtill>("Utill");
        utill.OnClickSetting();
        Assert.True(Active("Settings"));
        utill.OnBtnClickSound();
        Assert.Contains("sound: click", Printed);
        // Setting PlayBuySound plays the purchase sound once across the frames of a tenth of a
        // second; SceneTest clears the flag before each test.
        MainUtill.PlayBuySound = true;
        Engine.Run(0.1f);
        Assert.Equal(1, Count("sound: purchase"));
        utill.DisableGameObject(Find("Settings"));
        utill.EnableGameObject(Find("Loading"));
        Assert.True(!Active("Settings") && Active("Loading"));
        utill.OnClickExit();
        Assert.True(Active("ExitDialog"));
        utill.OnClickYes();
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void SettingsReplayAndSaveTheChoices()
    {
        // Control 2 shows the tilt tick, and Sound 1 shows SoundOn and sets the volume to 0.
        Load(0, ("Control", 2), ("Sound", 1));
        Get<MainUtill>("Utill").OnClickSetting();
        Engine.Frame();
        Assert.True(Active("TiltTick") && !Active("UITick") && Active("SoundOn") && !Active("SoundOf"));
        Assert.Equal(0, AudioListener.volume);

        var settings = Get<setting>("Settings");
        // Steering stores Control 1, and SoundOn stores Sound 0 with full volume, swapping which
        // sound button shows.
        settings.OnClickSteeringButton();
        settings.OnClickSoundon();
        Assert.True(Active("SteeringTick") && !Active("TiltTick") && Active("SoundOf") && !Active("SoundOn"));
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("Control"), PlayerPrefs.GetInt("Sound")));
    }

    [Fact]
    public void MissionSelectLocksPagesAndStartsAMission()
    {
        OpenShop();
        // Mission is changed after the shop opens and before mission select opens, which then
        // reads it: missions 0 to 3 are enabled and unlocked, and 4 to 19 are locked.
        PlayerPrefs.SetInt("Mission", 3);
        Shop.OnClickNext();
        Engine.Run(0.3f);
        Assert.Equal("3000", Shown("MissionCoins"));
        for (int i = 0; i < 20; i++)
        {
            Assert.Equal(i <= 3, Get<Button>("Mission" + i).enabled);
            Assert.Equal(i > 3, Active("Lock" + i));
        }

        var levels = Get<LevelSelection>("MissionSelect");
        levels.OnClickRight();
        Assert.True(Active("Panel2") && !Active("Panel1"));
        levels.OnClickLeft();
        Assert.True(Active("Panel1") && !Active("Panel2"));
        // Mission 7 is accepted here although its page shows it locked: MS is stored, Loading
        // shows, and gameplay loads on the next frame.
        levels.OnClickPlayMission("7");
        Assert.True(Active("Loading"));
        Assert.Equal(7, PlayerPrefs.GetInt("MS"));
        Engine.Frame();
        Assert.NotNull(Find("Gameplay"));
    }

    [Fact]
    public void MissionSelectIgnoresUnknownMissionsAndSwitchesPanels()
    {
        OpenShop();
        Shop.OnClickNext();
        Engine.Run(0.2f);
        var levels = Get<LevelSelection>("MissionSelect");
        // 20 lies past the last mission and x is not a number; neither stores MS, shows Loading or
        // loads gameplay.
        levels.OnClickPlayMission("20");
        levels.OnClickPlayMission("x");
        Engine.Frame();
        Assert.Equal(0, PlayerPrefs.GetInt("MS"));
        Assert.False(Active("Loading"));
        Assert.Null(Find("Gameplay"));

        // Next from mission select goes to the main menu, and Back returns to the shop.
        levels.OnClickNext();
        Assert.True(Active("MainMenu") && !Active("MissionSelect"));
        levels.OnClickBack();
        Assert.True(Active("HorseShop") && !Active("MissionSelect"));
    }

    [Fact]
    public void ShopBrowsingShowsEachHorse()
    {
        OpenShop();
        // After one move and the one-second pan, horse 1 shows at 1000 and unlocked. Horse 2 costs
        // 2000 and is locked, horse 3 is owned through V3L, and index 4 hides the right arrow.
        Shop.OnClickRight();
        Engine.Run(1.05f);
        Near(Find("HorseSpot1").transform.position, Find("MainCamera").transform.position);
        Assert.True(Active("LeftBtn") && !Active("Lock"));
        Assert.Equal("1000", Shown("Price"));
        Shop.OnClickRight();
        Assert.True(Active("Lock") && Active("UnlockBtn"));
        Assert.Equal("2000", Shown("Price"));
        Shop.OnClickRight();
        Assert.False(Active("Lock") || Active("UnlockBtn"));
        Shop.OnClickRight();
        Assert.False(Active("RightBtn"));
        Shop.OnClickLeft();
        Assert.True(Active("RightBtn"));
        // Three moves left return to index 0, where the left arrow hides.
        Shop.OnClickLeft();
        Shop.OnClickLeft();
        Shop.OnClickLeft();
        Assert.False(Active("LeftBtn"));
        Assert.Equal(0, Shop.BusNumber);
    }

    [Fact]
    public void ShopArrowsStopAtEitherEnd()
    {
        OpenShop();
        // The arrows clamp: left at 0 and right at 4 both leave BusNumber unchanged.
        Shop.OnClickLeft();
        Assert.Equal(0, Shop.BusNumber);
        Assert.False(Active("Lock"));
        Shop.BusNumber = 4;
        Shop.OnClickRight();
        Assert.Equal(4, Shop.BusNumber);
    }

    [Fact]
    public void BuyingAHorseSpendsTheCoinsAndUnlocksIt()
    {
        OpenShop();
        Shop.OnClickRight();
        Shop.OnClickRight();
        Shop.OnClickRight();
        Shop.OnClickRight();
        // With exactly 5000 coins, buying horse 4 leaves 0, sets V4L and updates ShopCoins at
        // once; the purchase sound plays on the next frame.
        PlayerPrefs.SetInt("PlayerCoins", 5000);
        Shop.OnclickBuy();
        Assert.Equal((0, 1), (PlayerPrefs.GetInt("PlayerCoins"), PlayerPrefs.GetInt("V4L")));
        Assert.Equal("0", Shown("ShopCoins"));
        Assert.False(Active("Lock") || Active("UnlockBtn"));
        Engine.Frame();
        Assert.Equal(1, Count("sound: purchase"));
    }

    [Fact]
    public void TooFewCoinsOpenTheInsufficientPanel()
    {
        OpenShop();
        Shop.OnClickRight();
        Shop.OnClickRight();
        // One coin short of horse 2's price of 2000: nothing is spent or unlocked, and
        // Insufficient opens over the still-locked horse.
        PlayerPrefs.SetInt("PlayerCoins", 1999);
        Shop.OnclickBuy();
        Assert.True(Active("Insufficient") && Active("Lock"));
        Assert.Equal((1999, 0), (PlayerPrefs.GetInt("PlayerCoins"), PlayerPrefs.GetInt("V2L")));
    }

    [Fact]
    public void ChoosingAHorseSavesItAndBackReturnsToTheMenu()
    {
        OpenShop();
        Shop.OnClickRight();
        Shop.OnClickRight();
        // Next on horse 2 stores VS as 2 and opens mission select. Back then returns to the menu,
        // with the camera at MenuSpot after the pan.
        Shop.OnClickNext();
        Assert.Equal(2, PlayerPrefs.GetInt("VS"));
        Assert.True(Active("MissionSelect") && !Active("HorseShop"));

        Shop.OnClickBack();
        Engine.Run(1.05f);
        Assert.True(Active("MainMenu"));
        Near(Find("MenuSpot").transform.position, Find("MainCamera").transform.position);
    }

    [Fact]
    public void HorseActionsTriggerTheHorseOnView()
    {
        OpenShop();
        Shop.OnClickRight();
        // Each action drives Horse1, the horse on view at index 1. Eat clears ExitEating before
        // StartEating, stand fires ExitEating then ExitSleep, and sleep clears ExitSleep before
        // StartSleep.
        Shop.OnclickLove();
        Shop.OnClickEat();
        Shop.OnclickStand();
        Shop.Onclicksleep();
        var expected = new[] { "love", "ExitEating cleared", "StartEating", "ExitEating", "ExitSleep", "ExitSleep cleared", "StartSleep" }.Select(t => "Horse1 animator: " + t);
        Assert.Equal(expected, Printed.Where(p => p.Contains("animator")));
    }

    [Fact]
    public void HeartTapShowsAHeartAndWaitsASecond()
    {
        OpenShop();
        Shop.OnClickRight();
        var spawner = Get<HeartSpawner>("HorseShop");
        // A tap spawns a heart at one of HeartPoint4 to HeartPoint7 and plays love. Taps within
        // the next second spawn nothing, a tap at 1.1 s adds a second heart, and three more
        // seconds remove both.
        spawner.OnMouseDownHeart();
        var heart = Find("Heart(Clone)").transform.position;
        Assert.Contains(Enumerable.Range(4, 4), i => Vector3.Distance(Find("HeartPoint" + i).transform.position, heart) < 0.01f);
        Assert.Contains("Horse1 animator: love", Printed);
        spawner.OnMouseDownHeart();
        Engine.Run(0.9f);
        spawner.OnMouseDownHeart();
        Assert.Single(Engine.Objects, o => o.name == "Heart(Clone)");

        Engine.Run(0.2f);
        spawner.OnMouseDownHeart();
        Assert.Equal(2, Engine.Objects.Count(o => o.name == "Heart(Clone)"));
        Engine.Run(3);
        Assert.Null(Find("Heart(Clone)"));
    }
}
