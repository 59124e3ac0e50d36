/*
 * Pins the game's rules to exact numbers, mostly with theories that put one input on each side of
 * a threshold. The rules covered are floor speed, cutting, ratings and pay, booster prices, the
 * dinosaur popup's limits, touch order, interstitial timing, purchases and system callbacks. Apart
 * from the speed test, which builds one camera and one floor by hand and runs a single frame, each
 * test plays the full scene through the GameTest helpers.
 */
using System;
using System.Collections.Generic;
using Xunit;
using UnityEngine;
using PelbeLor;

public class RuleTests : GameTest
{
    [Theory]
    [InlineData(99, 100, 0.06302f)]
    [InlineData(100, 100, 0.0614f)]
    [InlineData(250, 200, 0.236f)]
    public void FloorSpeed_GrowsWithHeightAndNarrowingByRange(int floor, int width, float speed)
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0.0f, 0.0f, -7.02f);
        GameObject block = new GameObject("Floor");
        block.AddComponent<SpriteRenderer>().sprite = new Sprite(new Texture2D(200, 50));
        Floor moving = block.AddComponent<Floor>();
        moving.Initialize();
        moving.SetFloor(floor);
        moving.SetWidth(width);
        moving.ChangeState(Floor.State.kMoving);
        Engine.Frame();
        // Floor 99 moves to 0.06302 but floor 100 only to 0.0614, so the speed falls where a new
        // range begins at floor 100 rather than growing steadily; floor 250 at width 200 reaches
        // 0.236.
        Assert.Equal(speed, block.transform.position.x, 0.0001f);
    }

    [Theory]
    [InlineData(30.0f, 60.0f)]
    [InlineData(-60.0f, -30.0f)]
    public void Cut_KeepsTheOverlapAndDropsTheOverhangOnItsSide(float min, float max)
    {
        Start();
        float offset = Land(min, max);
        float side = Math.Sign(offset);
        List<Floor> floors = Floors();
        // The kept floor's centre moves by half the offset, since offset / 100 units is halved: at
        // 40 px it sits at 12.95 and is 160 px wide.
        Assert.Equal(12.75f + offset / 200.0f, floors[1].transform.position.x, 0.001f);
        Assert.Equal(200.0f - Math.Abs(offset), floors[1].GetWidth(), 0.01f);
        Floor cut = floors[2];
        Assert.Equal(Math.Abs(offset), cut.GetWidth(), 0.01f);
        // The cut piece lies beyond the kept edge, 1 unit from 12.75, by half its own width: at 40
        // px it is 40 px wide and centred at 12.75 + 1 + 0.2 = 13.95.
        Assert.Equal(12.75f + side * (1.0f + Math.Abs(offset) / 200.0f), cut.transform.position.x, 0.001f);
        float x = cut.transform.position.x;
        Phone.Wait(1);
        // Over the next frames the piece moves outward on its own side, falls below -1.5, fades,
        // and is gone 26 frames after the landing.
        Assert.True(0.0f < side * (cut.transform.position.x - x));
        Assert.True(cut.transform.position.y < -1.5f);
        Assert.True(cut.GetComponent<SpriteRenderer>().color.a < 1.0f);
        Phone.Wait(25);
        Assert.True(null == cut);
    }

    [Theory]
    [InlineData(0.5f, 4.5f, true)]
    [InlineData(7.0f, 11.0f, false)]
    public void Cut_AnOverlapOfFivePixelsOrLessEndsTheGame(float min, float max, bool isOver)
    {
        Start();
        float width = 200.0f - Land(45.0f, 55.0f);
        // With w the width left by the first landing, an offset in [min - w, max - w] overlaps the
        // floor below by min to max px: w = 150 with 0.5 to 4.5 gives offsets of -149.5 to -145.5.
        Land(min - width, max - width);
        // An overlap of 0.5 to 4.5 px ends the game and removes the in-game UI; an overlap of 7 to
        // 11 px is stacked at that width and scores 12 ft.
        Assert.Equal(isOver, null == GameObject.Find("InGameUI"));
        if (!isOver)
        {
            Sees("label LabelScore: 12 ft");
            Assert.InRange(Floors()[1].GetWidth(), min, max);
        }
    }

    [Theory]
    [InlineData(5.5f, 6.4f, "SUPER!", 200)]
    [InlineData(9.5f, 11.5f, "AWESOME!", 100)]
    [InlineData(13.5f, 14.5f, "", 20)]
    public void Rating_DependsOnTheOverhangBelowSixAndAHalfAndTwelvePixels(float min, float max, string message, int choco)
    {
        Start();
        // Overhangs of 5.5 to 6.4 px rate SUPER and pay 200, 9.5 to 11.5 rate AWESOME for 100, and
        // 13.5 to 14.5 get no message and the plain 20.
        Land(min, max);
        string shown = Phone.Show().Find(line => line.StartsWith("label LabelEffectMessage: "));
        Assert.Equal(message, null == shown ? string.Empty : shown.Substring(26));
        Assert.Equal(choco, Choco);
    }

    /// <summary>
    /// Each amount is one Choco short. The starts need 9900, and head start costs exactly that in
    /// BoostersSpendChocoOnFloors. Undo needs 990 once the landing's 20 is added: 969 + 20 = 989.
    /// </summary>
    [Theory]
    [InlineData("BtHeadStart", 9899)]
    [InlineData("BtFeverStart", 9899)]
    [InlineData("BtUndo", 969)]
    public void Boosters_ShortOfChocoSayNotEnoughAndDoNothingElse(string button, int choco)
    {
        PlayerPrefs.SetInt("Choco", choco);
        Start();
        if ("BtUndo" == button)
        {
            Land(30.0f, 60.0f);
            Phone.Wait(20);
        }
        List<string> before = Phone.Show();
        int floors = Floors().Count;
        Assert.True(Phone.Click(button));
        Sees("label LabelEffectMessage: NOT ENOUGH CHOCO!", before.Find(line => line.StartsWith("label LabelScore")));
        Assert.Equal(Buttons(), before.Find(line => line.StartsWith("buttons: ")));
        Assert.Equal(choco + ("BtUndo" == button ? 20 : 0), Choco);
        Assert.Equal(floors, Floors().Count);
        Assert.True(0.0f < Slide());
    }

    [Fact]
    public void Boosters_AreIgnoredWhileTheCameraMoves()
    {
        PlayerPrefs.SetInt("Choco", 30000);
        Start();
        Land(30.0f, 60.0f);
        // Clicked during the camera's climb after the landing, undo does nothing: the score stays
        // at 11 ft and Choco at 30020.
        Phone.Click("BtUndo");
        Sees("label LabelScore: 11 ft");
        Assert.Equal(30020, Choco);
        Phone.Wait(20);
        Phone.Click("BtUndo");
        Sees("label LabelScore: 10 ft");
        // After 20 frames undo works: 30020 - 990 = 29030. Its own camera move then makes the
        // starts clicked at once be ignored too, until the head start below takes 9900.
        Assert.Equal(29030, Choco);
        Phone.Click("BtFeverStart");
        Phone.Click("BtHeadStart");
        Assert.Equal(29030, Choco);
        Assert.Contains("BtHeadStart, BtFeverStart", Buttons());
        Phone.Wait(20);
        Phone.Click("BtHeadStart");
        Assert.Equal(19130, Choco);
    }

    [Fact]
    public void DinosaurPopup_HidesTheArrowAtEachEndAndRefusesAnUnlockShortOfChoco()
    {
        PlayerPrefs.SetInt("Choco", 49870);
        Start();
        Lose();
        Phone.Click("BtDinosaur");
        Assert.DoesNotContain("BtLeft", Buttons());
        // At the first dinosaur the left arrow is hidden and a click on it fails; six steps right
        // reach the last, dino05, where the right arrow stops.
        Assert.False(Phone.Click("BtLeft"));
        for (int i = 0; i < 6; i++)
        {
            Assert.True(Phone.Click("BtRight"));
        }
        Assert.False(Phone.Click("BtRight"));
        Sees("image Dino: dino05_01");
        Assert.Contains("BtLeft", Buttons());
        Assert.Contains("BtUnlock (greyed)", Buttons());
        Assert.False(Phone.Click("BtUnlock"));
        // Calling the unlock handler directly, past the greyed button, still refuses: 49870 + 20
        // earned = 49890 is short of 49900, and nothing is bought or selected.
        UnityEngine.Object.FindObjectsOfType<DinosaurUI>()[0].OnClickBtUnlcok();
        Assert.Equal(49890, Choco);
        Assert.False(PlayerPrefs.HasKey("Dino7"));
        Assert.False(PlayerPrefs.HasKey("CurrentDino"));
    }

    [Fact]
    public void Touch_GoesFromTheHighestPriorityDownUntilAForcedObjectTakesIt()
    {
        Start();
        GameObject.Find("BtTower").SetActive(false);
        List<string> touched = new List<string>();
        toucher<TouchAllObject>("Lowest", -9, false, touched);
        TouchAllObject forced = toucher<TouchAllObject>("Forced", -5, true, touched);
        toucher<TouchDismissNGUI>("Dismiss", 0, false, touched);
        toucher<TouchAllObject>("High", 5, false, touched);
        Phone.Tap();
        // Dismiss at priority 0 is called before High at 5, then Forced at -5 takes the touch, so
        // Lowest at -9 is never reached; once Forced lets it pass, Lowest is called last.
        Assert.Equal(new[] { "Dismiss", "High", "Forced" }, touched);
        forced.SetForce(false);
        touched.Clear();
        Phone.Tap();
        Assert.Equal(new[] { "Dismiss", "High", "Forced", "Lowest" }, touched);
    }

    private static T toucher<T>(string name, int priority, bool isForce, List<string> touched) where T : TouchObjectBase
    {
        GameObject target = new GameObject(name);
        target.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0.0f);
        target.AddComponent<Collider2D>();
        T touch = target.AddComponent<T>();
        touch.SetPriority(priority);
        touch.SetForce(isForce);
        touch.SetCallbackFunction((phase, position) => touched.Add(name));
        return touch;
    }

    [Theory]
    [InlineData(100, false)]
    [InlineData(130, true)]
    public void Interstitial_WaitsMoreThanTwoMinutesAfterTheLastOne(int secondsAgo, bool isShown)
    {
        UnityEngine.Random.InitState(1);
        int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        // The last interstitial is set 100 or 130 s back; only more than two minutes ago lets the
        // third game over show one, and showing it moves the stored time up to the present.
        PlayerPrefs.SetInt("LastAdmobInterstisialTimeAd", now - secondsAgo);
        Start();
        for (int i = 0; i < 2; i++)
        {
            Lose();
            Restart();
        }
        Lose();
        Assert.Equal(isShown, Printed.Contains("Ad: interstitial shown"));
        Assert.InRange(PlayerPrefs.GetInt("LastAdmobInterstisialTimeAd"), isShown ? now : now - secondsAgo, isShown ? now + 60 : now - secondsAgo);
    }

    [Fact]
    public void Purchase_PaidNoAdsDestroysTheBannerAndStopsInterstitials()
    {
        UnityEngine.Random.InitState(1);
        Start();
        Lose();
        UM_InAppPurchaseManager.instance.MarkPaid(GameManager.m_kNoAdsProductId);
        Phone.Click("BtNoAds");
        Assert.Contains("Store: purchase of no_ads paid", Printed);
        Assert.Contains("Ad: banner 1 destroyed", Printed);
        for (int i = 0; i < 2; i++)
        {
            Restart();
            Lose();
        }
        // After no_ads is paid, two more game overs, three in all, bring no interstitial, while
        // more apps still opens.
        Assert.DoesNotContain("interstitial", Printed);
        Phone.Click("BtMoreApps");
        Assert.Contains("Chartboost: more apps shown", Printed);
    }

    [Fact]
    public void Purchase_PaidInfiniteChocoMakesEveryPriceAffordableAndFree()
    {
        Start();
        Lose();
        UM_InAppPurchaseManager.instance.MarkPaid(GameManager.m_kInfiniteChocoProductId);
        Phone.Click("BtInfiniteChoco");
        Phone.Click("BtDinosaur");
        Phone.Click("BtRight");
        Assert.True(Phone.Click("BtUnlock"));
        Assert.Equal(1, PlayerPrefs.GetInt("Dino2"));
        Phone.Click("BtClose");
        Restart();
        Phone.Click("BtHeadStart");
        Phone.Wait(200);
        Sees("label LabelScore: 20 ft");
        Assert.Equal(20, Choco);
    }

    [Fact]
    public void Purchase_RestoreWithoutAStoreConnectionSaysSo()
    {
        UM_InAppPurchaseManager.instance.isStoreUnreachable = true;
        Start();
        Lose();
        Phone.Click("BtRestore");
        Assert.Contains("Popup: RESTORE PURCHASES: Check network state and please restart this application", Printed);
    }

    [Theory]
    [InlineData(true, 1)]
    [InlineData(false, 2)]
    public void Purchase_OnIPhoneALocalPurchaseIsRestoredSilentlyOnceConnected(bool isBought, int pending)
    {
        if (isBought)
        {
            UM_InAppPurchaseManager.instance.MarkPaid(GameManager.m_kNoAdsProductId);
        }
        UM_InAppPurchaseManager.instance.isStoreUnreachable = true;
        Application.platform = RuntimePlatform.IPhonePlayer;
        GameScene.Build();
        Phone.Wait(5);
        // On iPhone with the store unreachable, the pending value is 1 when a paid purchase is
        // held locally and 2 when none is; once the store answers it becomes 2 within two frames,
        // with no popup.
        Assert.Equal(pending, PlayerPrefs.GetInt("ResetLocalPurchase"));
        UM_InAppPurchaseManager.instance.isStoreUnreachable = false;
        Phone.Wait(2);
        Assert.Equal(2, PlayerPrefs.GetInt("ResetLocalPurchase"));
        Assert.DoesNotContain("Popup:", Printed);
    }

    [Fact]
    public void SystemCallbacks_RegisteredTwiceAreCalledOnce()
    {
        Start();
        int[] calls = new int[3];
        for (int i = 0; i < 2; i++)
        {
            SystemManager.Instance.SetOnUpdatePauseCallback(() => calls[0]++);
            SystemManager.Instance.SetOnUpdateResumeCallback(() => calls[1]++);
            SystemManager.Instance.SetOnBackPressCallback(() => calls[2]++);
        }
        Phone.Click("BtPause");
        Phone.Click("BtResume");
        Phone.Back();
        Assert.Equal(new[] { 1, 1, 1 }, calls);
    }

    [Fact]
    public void Sound_MutedStaysMutedAfterAPause()
    {
        Start();
        Lose();
        Phone.Click("BtSound");
        Restart();
        Phone.Click("BtPause");
        Phone.Click("BtResume");
        Assert.Equal(0.0f, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("SoundEnable"));
    }
}
