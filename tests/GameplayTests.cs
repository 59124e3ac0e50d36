/*
 * Plays whole games through the host phone. Each test builds the scene, either through Start or
 * GameScene.Build, then drives it with Phone.Wait, Tap, Click and Back. It then checks the screen
 * lines that Phone.Show gives, the text the game printed, PlayerPrefs values and object positions.
 * Waits count frames at the host's fixed 60 a second, so 60 frames is one second of game time.
 * Choco and the records are read back from PlayerPrefs, which GameTest clears before each test, so
 * sums such as 720 add up only that test's payouts.
 */
using System.Threading;
using Xunit;
using UnityEngine;

public class GameplayTests : GameTest
{
    [Fact]
    public void StartReadiesTheFirstGameAfterTheIntro()
    {
        GameScene.Build();
        Phone.Wait(45);
        Sees("animation Main Camera: Intro", "animation IntroTree1: Tree_Appear");
        Assert.False(SeesStart("animation IntroTree2") || SeesStart("label LabelScore"));
        // 45 + 65 = 110 frames, past the 91 that Start waits, so the intro has ended and the game
        // is ready.
        Phone.Wait(65);
        Assert.False(SeesStart("animation Main Camera"));
        Sees("animation IntroTree2: Tree_Appear (ended)", "label LabelScore: 10 ft", "label LabelTutorial: Tap to stop the floor!");
        Assert.Contains("BtHeadStart, BtFeverStart", Buttons());
        // 0.02 world units a frame, which Offset would read as 2 px, since it scales units by 100.
        Assert.Equal(0.02f, Slide(), 0.0001f);
        Assert.Contains("Ad: banner 1 created (SMART_BANNER, LowerCenter)", Printed);
        Assert.Contains("Ad: banner 1 shown", Printed);
    }

    [Fact]
    public void StackCutsTheOverhangAndRaisesTheTower()
    {
        Start();
        float speed = Slide();
        // A landing 30 to 60 px off leaves an overhang that is cut; at 45 px the kept floor is 155
        // px wide.
        float offset = Land(30.0f, 60.0f);
        Assert.Equal(200.0f - offset, Floors()[1].GetWidth(), 0.01f);
        Sees("label LabelScore: 11 ft");
        Assert.Equal(20, Choco);
        Phone.Wait(20);
        // 20 frames after the landing the camera has finished its climb to y 0.5.
        Assert.Equal(0.5f, Camera.main.transform.position.y, 0.001f);
        Assert.True(Slide() > speed);
        Assert.False(SeesStart("label LabelTutorial"));
        Assert.Equal("buttons: BtPause, BtResume, BtUndo", Buttons());
    }

    [Fact]
    public void RatingsPaySuperAndAwesomeAndOtherTapsBreakTheStreak()
    {
        Start();
        Land(-4.0f, 4.0f);
        Land(-4.0f, 4.0f);
        Sees("label LabelEffectMessage: SUPER!\\nx2", "image SuperGuage: Guage2");
        Assert.Equal("Super2", GameObject.Find("SuperSound").GetComponent<AudioSource>().clip.name);
        // A SUPER is not cut: the landed floor is lined up with the first floor at x 12.75 and
        // keeps the full 200 px.
        Assert.Equal(12.75f, Floors()[1].transform.position.x, 0.0001f);
        Assert.Equal(200.0f, Floors()[1].GetWidth(), 0.01f);
        // A landing 7 to 11 px off is AWESOME, which still cuts the overhang but keeps the streak
        // going, as the x3 below shows.
        float offset = Land(7.0f, 11.0f);
        Sees("label LabelEffectMessage: AWESOME!");
        Assert.Equal(200.0f - offset, Floors()[1].GetWidth(), 0.01f);
        Land(-4.0f, 4.0f);
        Sees("label LabelEffectMessage: SUPER!\\nx3");
        Land(20.0f, 60.0f);
        Sees("image SuperGuage: Guage0");
        // Each SUPER pays 200 whatever the streak, AWESOME pays 100 and a plain landing 20: 200 +
        // 200 + 100 + 200 + 20 = 720.
        Assert.Equal(720, Choco);
        Land(-4.0f, 4.0f);
        Sees("label LabelEffectMessage: SUPER!");
    }

    [Fact]
    public void FeverDropsABonusFloorForEachSuperPastFour()
    {
        Start();
        for (int i = 0; i < 5; i++)
        {
            Land(-4.0f, 4.0f);
        }
        Assert.True(SeesStart("sprite FeverFrame"));
        Sees("label LabelScore: 15 ft");
        Phone.Wait(30);
        // 30 frames later one bonus floor has dropped for the fifth SUPER, the one past four,
        // raising the tower from 15 to 16 ft.
        Sees("label LabelScore: 16 ft");
        Assert.Equal(5, Phone.Show().FindAll(line => line.StartsWith("sprite FeverParticle(Clone)")).Count);
        Assert.True(GameObject.Find("CoinSound").GetComponent<AudioSource>().isPlaying);
        // 1000 for five SUPERs plus 10 for the bonus floor.
        Assert.Equal(1010, Choco);
        Land(-4.0f, 4.0f);
        Phone.Wait(40);
        // The sixth SUPER is two past four, so it adds its own floor and two bonus floors: 16 + 1
        // + 2 = 19 ft.
        Sees("label LabelScore: 19 ft");
        Assert.Equal(1230, Choco);
        Land(20.0f, 60.0f);
        Sees("animation FeverFrame: Fever_Disappear");
    }

    [Fact]
    public void GameOverShowsTheDinosaurAndSavesTheRecords()
    {
        Start();
        Land(-4.0f, 4.0f);
        Phone.Tap();
        Phone.Tap();
        Sees("animation ScreenManager: WhiteInOut");
        Phone.Wait(20);
        // With no CurrentDino saved, the dinosaur is drawn from dino07 sprites, and no floor
        // sprite is left on screen.
        Assert.True(SeesStart("sprite Neck (dino07_03)") && SeesStart("sprite Head (dino07_01)"));
        Assert.False(SeesStart("sprite FloorObject(Clone)") || SeesStart("sprite FirstFloor"));
        Phone.Wait(20);
        Sees("label LabelScore: Your Dinosaur reaches\\n12 ft in height!", "label LabelBest: New Best!");
        // 12 ft becomes the best score, the single SUPER the longest streak, and this game the
        // first played.
        Assert.Equal(12, PlayerPrefs.GetInt("BestScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("MaxSuper"));
        Assert.Equal(1, PlayerPrefs.GetInt("GamePlayed"));
    }

    [Fact]
    public void ATapOnTheResultRestartsWithTheCurrentDinosaur()
    {
        PlayerPrefs.SetInt("CurrentDino", 4);
        Start();
        Lose();
        Phone.Tap();
        Sees("animation ScreenManager: WhiteInOut");
        Phone.Wait(40);
        // CurrentDino 4 draws the floors from dino02 sprites; the first floor is back at x 12.75,
        // y -2, 2 units (200 px) wide.
        Sees("label LabelScore: 10 ft", "sprite FirstFloor (dino02_02): x 12.75, y -2.00, width 2.00");
        Assert.True(SeesStart("sprite FloorObject(Clone) (dino02_02)"));
        Assert.False(SeesStart("sprite Neck") || SeesStart("sprite Head") || SeesStart("label LabelBest"));
        Assert.Equal("buttons: BtPause, BtResume, BtHeadStart, BtFeverStart", Buttons());
        // The restarted game counts as the second played, although it has not ended.
        Assert.Equal(2, PlayerPrefs.GetInt("GamePlayed"));
        Assert.True(0.0f < Slide());
    }

    [Fact]
    public void BoostersSpendChocoOnFloors()
    {
        PlayerPrefs.SetInt("Choco", 30000);
        Start();
        // Fever start is refused at 9899 Choco in RuleTests; after 90 frames the tower stands at
        // 16 ft in fever.
        Assert.True(Phone.Click("BtFeverStart"));
        Phone.Wait(90);
        Sees("label LabelScore: 16 ft");
        Assert.True(SeesStart("sprite FeverFrame"));
        Assert.Equal(20120, Choco);
        Land(20.0f, 60.0f);
        Phone.Wait(20);
        int choco = Choco;
        Assert.True(Phone.Click("BtUndo"));
        Sees("label LabelScore: 16 ft");
        Assert.Equal(choco - 990, Choco);
        Assert.True(0.0f < Slide());
        Lose();
        Restart();
        choco = Choco;
        Assert.True(Phone.Click("BtHeadStart"));
        Phone.Wait(200);
        Sees("label LabelScore: 20 ft");
        // Head start costs 9900 and stacks the tower to 20 ft within 200 frames.
        Assert.Equal(choco - 9900, Choco);
        Assert.True(0.0f < Slide());
    }

    [Fact]
    public void DinosaurPopupUnlocksAndSelectsDinosaurs()
    {
        PlayerPrefs.SetInt("Choco", 50000);
        PlayerPrefs.SetInt("Dino3", 1);
        Start();
        Lose();
        Phone.Click("BtDinosaur");
        Sees("image Dino: dino07_01");
        Assert.Equal(1.05f, GameObject.Find("DinosaurUI").transform.localScale.x, 0.001f);
        Phone.Click("BtRight");
        Phone.Click("BtRight");
        Sees("image Dino: dino01_01");
        Assert.True(Phone.Click("BtSelect"));
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentDino"));
        Assert.Contains("BtSelect (greyed)", Buttons());
        for (int i = 0; i < 4; i++)
        {
            Phone.Click("BtRight");
        }
        Sees("image Dino: dino05_01");
        Assert.True(Phone.Click("BtUnlock"));
        Assert.Equal(50020 - 49900, Choco);
        Assert.Equal(1, PlayerPrefs.GetInt("Dino7"));
        // Unlocking also selects the new dinosaur, number 7, which uses dino05 sprites.
        Assert.Equal(7, PlayerPrefs.GetInt("CurrentDino"));
        Assert.DoesNotContain("BtUnlock", Buttons());
        Phone.Click("BtClose");
        Restart();
        Sees("sprite FirstFloor (dino05_02): x 12.75, y -2.00, width 2.00");
        Assert.True(SeesStart("sprite FloorObject(Clone) (dino05_02)"));
    }

    [Fact]
    public void SoundButtonMutesAndPauseMutesForAWhile()
    {
        Start();
        Phone.Click("BtPause");
        Assert.Equal(0.0f, AudioListener.volume);
        Phone.Click("BtResume");
        Assert.Equal(1.0f, AudioListener.volume);
        Lose();
        Phone.Click("BtSound");
        Assert.Equal(0.0f, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("SoundEnable"));
        Phone.Click("BtSound");
        Assert.Equal(1.0f, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("SoundEnable"));
    }

    [Fact]
    public void PauseHoldsTheFloorAndTheCamera()
    {
        Start();
        Land(30.0f, 60.0f);
        Phone.Click("BtPause");
        Transform floor = Floors()[0].transform;
        float x = floor.position.x;
        float y = Camera.main.transform.position.y;
        // While paused for 30 frames, neither the floor nor the camera moves; the camera stops
        // partway through its climb to 0.5.
        Phone.Wait(30);
        Assert.Equal(x, floor.position.x);
        Assert.Equal(y, Camera.main.transform.position.y);
        Assert.InRange(y, 0.01f, 0.49f);
        Phone.Click("BtResume");
        Phone.Wait(30);
        Assert.NotEqual(x, floor.position.x);
        Assert.Equal(0.5f, Camera.main.transform.position.y, 0.001f);
    }

    /// <summary>
    /// The back key is read at most once in 0.2 s of real time, hence the sleeps.
    /// </summary>
    [Fact]
    public void BackKeyClosesChartboostFirstThenAsksToExit()
    {
        Start();
        Lose();
        Phone.Click("BtMoreApps");
        // With the Chartboost view open, the first back press only closes it and asks nothing.
        Phone.Back();
        Assert.Contains("Chartboost: view closed", Printed);
        Assert.DoesNotContain("Dialog:", Printed);
        Thread.Sleep(250);
        Phone.Back();
        Assert.Contains("Dialog: EXIT: Do you want to exit? [yes/no]", Printed);
        Phone.Answer(MNDialogResult.NO);
        Assert.False(Application.isQuitRequested);
        Thread.Sleep(250);
        Phone.Back();
        Phone.Answer(MNDialogResult.YES);
        Assert.True(Application.isQuitRequested);
    }

    [Fact]
    public void UnpaidPurchasesGrantNothingAndRestoreRereadsPurchases()
    {
        Start();
        Lose();
        foreach (string button in new[] { "BtNoAds", "BtDonation", "BtInfiniteChoco", "BtRestore" })
        {
            // None of these products is marked paid, so each purchase fails and grants nothing,
            // and restore finds nothing either.
            Phone.Click(button);
        }
        foreach (string product in new[] { "no_ads", "donation", "infinite_choco" })
        {
            Assert.Contains("Store: purchase of " + product + " failed", Printed);
        }
        Assert.DoesNotContain("destroyed", Printed);
        Assert.DoesNotContain("Popup:", Printed);
        UM_InAppPurchaseManager.instance.MarkPaid(GameManager.m_kDonationProductId);
        Phone.Click("BtDonation");
        Assert.Contains("Popup: THANK YOU!", Printed);
        UM_InAppPurchaseManager.instance.MarkPaid(GameManager.m_kNoAdsProductId);
        // Restore now finds the paid no_ads purchase and removes the banner, but grants no Choco,
        // as the head start below shows.
        Phone.Click("BtRestore");
        Assert.Contains("Ad: banner 1 destroyed", Printed);
        Restart();
        Phone.Click("BtHeadStart");
        Sees("label LabelEffectMessage: NOT ENOUGH CHOCO!");
    }

    [Fact]
    public void AdsShowBannersAndAnInterstitialFromTheThirdGameOver()
    {
        // A fixed seed makes the game's random choices the same on every run.
        UnityEngine.Random.InitState(1);
        Start();
        for (int i = 0; i < 2; i++)
        {
            Lose();
            Restart();
        }
        // Two game overs bring no interstitial; the third brings one, together with a centred
        // medium rectangle banner.
        Assert.DoesNotContain("interstitial", Printed);
        Lose();
        Assert.Contains("Ad: interstitial shown", Printed);
        Assert.Contains("Ad: banner 2 created (MEDIUM_RECTANGLE, MiddleCenter)", Printed);
        Assert.Equal(2, Printed.Split("MEDIUM_RECTANGLE").Length);
        Phone.Click("BtRate");
        Assert.Contains("Rate us: Like this game?: Please rate to support future updates! (market://details?id=example.app.id)", Printed);
        Phone.Click("BtMoreApps");
        Assert.Contains("Chartboost: more apps shown", Printed);
    }

    [Fact]
    public void SavedDataSurvivesARestartOfTheProgram()
    {
        PlayerPrefs.SetInt("Choco", 50000);
        Start();
        Land(-4.0f, 4.0f);
        Lose();
        Phone.Click("BtDinosaur");
        Phone.Click("BtRight");
        Phone.Click("BtUnlock");
        Phone.Click("BtClose");
        Phone.Click("BtSound");
        int choco = Choco;
        // Engine.Clear drops the scene while PlayerPrefs.txt stays, as when the program is started
        // anew.
        Engine.Clear();
        Start();
        Assert.Equal(0.0f, AudioListener.volume);
        // The dinosaur unlocked before, dino00, is still in use, since unlocking selects it.
        Sees("sprite FirstFloor (dino00_02): x 12.75, y -2.00, width 2.00");
        Phone.Tap();
        Assert.Equal(choco + 20, Choco);
        Lose();
        Sees("label LabelBest: Best 12 ft");
        Assert.Equal(2, PlayerPrefs.GetInt("GamePlayed"));
        Phone.Click("BtDinosaur");
        Sees("image Dino: dino00_01");
        Assert.DoesNotContain("BtUnlock", Buttons());
    }

    [Fact]
    public void TouchIsOffBeforeTheGameIsReadyAndDuringTheRestartFlash()
    {
        GameScene.Build();
        Phone.Wait(60);
        // A tap before the 91 frames of the intro are over is ignored: no floor is placed and no
        // flash starts.
        Phone.Tap();
        Phone.Wait(40);
        Sees("label LabelScore: 10 ft");
        Assert.False(SeesStart("animation ScreenManager"));
        Lose();
        Phone.Tap();
        Phone.Wait(5);
        // The second tap falls inside the restart flash and is ignored, leaving only the first
        // floor and the sliding one.
        Phone.Tap();
        Phone.Wait(40);
        Sees("label LabelScore: 10 ft");
        Assert.Equal(2, Floors().Count);
        int whiteIns = 0;
        // Splashes are started from within the callbacks of other splashes; 60 frames later the
        // counting callback has run once and a splash is still running.
        ScreenManager.Instance.Splash(() => ScreenManager.Instance.Splash(() => whiteIns++, () => ScreenManager.Instance.Splash(null, null)), null);
        Phone.Wait(60);
        Assert.Equal(1, whiteIns);
        Assert.True(ScreenManager.Instance.IsInSplash);
    }
}
