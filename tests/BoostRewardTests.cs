/*
 * Drives the boost, ad, asteroid, daily gift, redeem code and offer-wall rewards through the
 * game's public methods and checks the dark matter, cash and timers that result. Each test builds
 * on GameTest: a fresh scene over its own save folder, then frames of game time through Run. Boost
 * and ad end times are tested by moving the stored start dates into the past rather than waiting.
 * Because GameTest.Dispose asserts that PlayerLoop.Errors is empty, any exception a script throws
 * during these frames also fails the test.
 */
using System;
using Xunit;

public class BoostRewardTests : GameTest
{
    private Boosts boosts { get { return Get<Boosts>(); } }
    private Ads ads { get { return Get<Ads>(); } }
    private DailyGift dailyGift { get { return Get<DailyGift>(); } }

    /// <summary>
    /// Unlocks planets 0 to count-1 in order after consent. It adds 100000 cash first so that every
    /// unlock in the loop can be paid.
    /// </summary>
    private void NewGameWithPlanets(int count)
    {
        AcceptConsent();
        homebase.cash += 100000;
        for (int i = 0; i < count; i++)
        {
            Select(i, s => s.PlanetSelectIntFunction());
            uiManager.PlanetUnlock();
        }
        uiManager.PlanetPanelClose();
    }

    /// <summary>
    /// BoostPanelOpen is treated as a toggle here: an open panel is closed first, so the final call
    /// always opens it afresh and its buttons are refreshed from the current dark matter.
    /// </summary>
    private void ReopenBoostPanel()
    {
        if (uiManager.boostPanelOpenBool)
        {
            uiManager.BoostPanelOpen();
        }
        uiManager.BoostPanelOpen();
    }

    [Fact]
    public void BoostsCostDarkMatterActAndShowTheirCountdown()
    {
        // With no dark matter, none of the first four boost buttons may be usable. After 1000 are
        // added, the test's figures give Time Warp a cost of 40 (1000 to 960) and the planet boost
        // a cost of 20 (960 to 940).
        NewGameWithPlanets(1);
        uiManager.BoostPanelOpen();
        for (int x = 0; x < 4; x++)
        {
            Assert.False(uiManager.boostButton[x].interactable);
        }

        uiManager.CheatDarkMatter1000();
        ReopenBoostPanel();
        Assert.True(uiManager.boostButton[0].interactable);
        boosts.TimeWarp();
        Run(2.5f);
        Assert.InRange(homebase.resourceCount[0], 2016f, 2030f);
        Assert.Equal("960", uiManager.darkMatterText.text);

        Assert.True(uiManager.boostButton[2].interactable);
        boosts.PlanetsBoost();
        Assert.True(boosts.selectPlanetToBoostTextObject.activeSelf);
        // Cancelling the planet choice must hide the prompt and leave dark matter at 960, so
        // nothing is charged until a planet is picked.
        boosts.PlanetBoostCancel();
        Assert.False(boosts.selectPlanetToBoostTextObject.activeSelf);
        Assert.Equal(960, homebase.darkMatter);

        boosts.PlanetsBoost();
        Select(0, s => s.PlanetSelectIntFunction());
        // Opening the planet panel right after picking the boosted planet must not show it. The
        // pick itself is what spends the 20 dark matter.
        uiManager.PlanetPanelOpen();
        Assert.False(uiManager.planetPanel.activeSelf);
        Assert.Equal("940", uiManager.darkMatterText.text);
        Assert.Equal(8f, planets.miningSpeed[0], 4);

        ReopenBoostPanel();
        Run(1.1f);
        Assert.True(uiManager.planetBoostTimeTextObject.activeSelf);
        // After about a second of frames the countdown reads four minutes and some seconds, which
        // agrees with the five-minute length tested through the start dates in the next test.
        Assert.StartsWith("4m ", uiManager.planetBoostTimerText.text);
        Assert.False(uiManager.boostButton[2].interactable);

        // A boost still running at the next start is back on its planet.
        Restart();
        // The boosted rate of 8 must survive a quit and reload from the same save folder.
        Assert.Equal(8f, planets.miningSpeed[0], 4);
    }

    [Fact]
    public void BoostsUseFreeChargesFirstAndEndAfterTheirTime()
    {
        // Project 0 is unlocked with 1000 of resource 0, and dark matter is set to exactly 100 so
        // each boost's cost shows in the balance. Cash windfall takes 30, production 40 and planet
        // boost 20, which leaves 10.
        NewGameWithPlanets(1);
        homebase.resourceCount[0] = 1000;
        Select(0, s => s.ProjectSelectIntFunction());
        Get<Projects>().ProjectUnlock();
        homebase.darkMatter = 100;
        ReopenBoostPanel();

        float cash = homebase.cash;
        float windfall = boosts.cashWindfallAmount;
        // The windfall must be 16% of the galaxy value. The int precision 0 compares the floats
        // after rounding to whole numbers.
        Assert.Equal(homebase.galaxyTotalValue * 0.16f, windfall, 0);
        boosts.CashWindfall();
        Assert.Equal(cash + windfall, homebase.cash, 0);
        Assert.Equal(70, homebase.darkMatter);
        // With one free charge for boost 1, the windfall must use the charge and leave dark matter
        // at 70.
        boosts.freeBoostsRemaining[1] = 1;
        boosts.CashWindfall();
        Assert.Equal(70, homebase.darkMatter);
        Assert.Equal(0, boosts.freeBoostsRemaining[1]);

        boosts.ProductionBoostStart();
        Assert.Equal(30, homebase.darkMatter);
        Assert.Equal(10f, Get<Smelting>().smeltProductionBoostBonus);
        boosts.PlanetsBoost();
        Select(0, s => s.PlanetSelectIntFunction());
        uiManager.PlanetPanelOpen();
        Assert.Equal(10, homebase.darkMatter);
        boosts.AdBoostStart();
        Assert.True(boosts.adBoostActive);
        // Starting the ad boost must also give one beacon token.
        Assert.Equal(1, Get<Beacon>().tokens);

        // Start dates 298 s ago keep the planet and production boosts running, and 301 s ago ends
        // them, so their length lies between these, about five minutes. For the ad boost, 3598 s
        // and 3601 s bracket an hour the same way.
        boosts.planetBoostStartDate = DateTime.Now.AddSeconds(-298);
        boosts.productionBoostStartDate = DateTime.Now.AddSeconds(-298);
        boosts.adBoostStartDate = DateTime.Now.AddSeconds(-3598);
        Run(1.1f);
        Assert.True(boosts.planetBoostActive);
        Assert.True(boosts.productionBoostActive);
        Assert.True(boosts.adBoostActive);

        boosts.planetBoostStartDate = DateTime.Now.AddSeconds(-301);
        boosts.productionBoostStartDate = DateTime.Now.AddSeconds(-301);
        Run(1.1f);
        Assert.False(boosts.planetBoostActive);
        // While only the ad boost is left, the mining rate is 0.8 × 1.2. Once the ad boost ends it
        // falls back to 0.8 and its top-right button is hidden.
        Assert.Equal(0.8f * 1.2f, planets.miningSpeed[0], 4);
        Assert.False(boosts.productionBoostActive);
        Assert.Equal(1f, Get<Smelting>().smeltProductionBoostBonus);
        Assert.True(boosts.adBoostActive);

        boosts.adBoostStartDate = DateTime.Now.AddSeconds(-3601);
        Run(1.1f);
        Assert.False(boosts.adBoostActive);
        Assert.False(boosts.adBoostTopRightButtonObject.activeSelf);
        Assert.Equal(0.8f, planets.miningSpeed[0], 4);
    }

    [Fact]
    public void AdOfferComesAfterTheCoolDownAndClaimPaysCashAndAToken()
    {
        NewGameWithPlanets(3);
        // Waits for the ad offer in steps of 20 s, for at most 40 steps (800 s of game time). The
        // loop stops as soon as the button shows.
        for (int i = 0; i < 40 && !ads.adOpenButton.activeSelf; i++)
        {
            Run(20);
        }
        Assert.True(ads.adOpenButton.activeSelf);

        ads.rewardIsDarkMatterBool = false;
        ads.AdPanelOpen();
        Assert.True(ads.adPanel.activeSelf);
        Assert.False(ads.adOpenButton.activeSelf);
        Assert.True(ads.cashRewardObject.activeSelf);
        // The cash reward text is "$" followed by the amount formatted by Converter.
        Assert.Equal("$" + Converter.Instance.GetNumberIntoString(ads.rewardAmount), ads.rewardText.text);
        Assert.True(ads.yesObject.activeSelf);

        // No new offer is rolled while the panel stays open.
        Run(300);
        Assert.False(ads.adOpenButton.activeSelf);

        // Showing the ad swaps the yes button for the claim button. Claiming then pays
        // rewardAmount in cash, gives one token, closes the panel and counts one watched ad.
        ads.ShowRewardedAd();
        Assert.False(ads.yesObject.activeSelf);
        Assert.True(ads.claimObject.activeSelf);
        float cash = homebase.cash;
        ads.ClaimReward();
        Assert.Equal(cash + ads.rewardAmount, homebase.cash, 0);
        Assert.Equal(1, Get<Beacon>().tokens);
        Assert.False(ads.adPanel.activeSelf);
        Assert.Equal(1, ads.adsWatched);
    }

    [Fact]
    public void AdRewardScalesWithGalaxyValueAndDecliningRestartsTheCoolDown()
    {
        NewGameWithPlanets(3);
        homebase.CalculateGalaxyTotalValue();
        // Cash is shifted by the gap to one million. The assert below shows that this brings
        // galaxyTotalValue to exactly 1000000.
        homebase.cash += 1000000 - homebase.galaxyTotalValue;
        ads.rewardIsDarkMatterBool = false;
        float[] rewards = new float[3];
        int[] best = { 2, 3, 5 };
        // Opening the panel with bestPlanetUnlocked set to 2, 3 and 5 must offer 40800, 33600 and
        // 24000 on a value of one million. A higher best planet therefore gets a smaller reward.
        for (int i = 0; i < 3; i++)
        {
            planets.bestPlanetUnlocked = best[i];
            ads.AdPanelOpen();
            rewards[i] = ads.rewardAmount;
        }
        Assert.Equal(1000000f, homebase.galaxyTotalValue, 0);
        Assert.Equal(new[] { 40800f, 33600f, 24000f }, rewards);
        planets.bestPlanetUnlocked = 2;

        ads.rewardIsDarkMatterBool = true;
        ads.AdPanelOpen();
        Assert.True(ads.darkMatterRewardObject.activeSelf);
        ads.ShowRewardedAd();
        ads.ClaimReward();
        // With best planet 2, the dark matter reward is 4, and claiming it also gives one token.
        Assert.Equal(4, homebase.darkMatter);
        Assert.Equal(1, Get<Beacon>().tokens);

        // With the last ad 3000 s ago, opening and closing the panel without watching must restart
        // the cool-down, so no offer shows 120 s later.
        ads.lastAdWatchedDate = DateTime.Now.AddSeconds(-3000);
        ads.AdPanelOpen();
        ads.AdPanelClose();
        Run(120);
        Assert.False(ads.adOpenButton.activeSelf);
    }

    [Fact]
    public void AsteroidAppearsAndMiningItAfterItsProjectAddsOre()
    {
        NewGameWithPlanets(2);
        var asteroid = Get<Asteroid>();
        Run(10);
        Assert.True(asteroid.asteroidObject[asteroid.asteroidPicked].activeSelf);
        // Before project 3 is unlocked, mining the shown asteroid must yield nothing and the mined
        // count stays 0.
        asteroid.AsteroidMine();
        Assert.Equal(0, asteroid.asteroidsMined);

        // Project 3 is paid from resources 0 and 1, so 500 and 200 are set first.
        homebase.resourceCount[0] = 500;
        homebase.resourceCount[1] = 200;
        Select(3, s => s.ProjectSelectIntFunction());
        Get<Projects>().ProjectUnlock();
        float[] before = (float[])homebase.resourceCount.Clone();
        asteroid.AsteroidMine();
        Assert.Equal(1, asteroid.asteroidsMined);
        Assert.True(asteroid.resourceCount > 0);
        Assert.Equal(before[asteroid.resource] + asteroid.resourceCount, homebase.resourceCount[asteroid.resource]);
        Assert.True(asteroid.asteroidResourceBoxObject.activeSelf);
        Assert.Equal(Converter.Instance.GetNumberIntoString(asteroid.resourceCount), asteroid.asteroidResourceCountText.text);
        // The next asteroid is due about ten minutes later. The 5 s of slack allows for time
        // passed since the date was set.
        Assert.InRange((asteroid.nextAsteroidSpawnDate - DateTime.Now).TotalSeconds, 595, 600);

        // Twelve seconds later, every asteroid object must be hidden.
        Run(12);
        Assert.DoesNotContain(asteroid.asteroidObject, o => o.activeSelf);
    }

    [Fact]
    public void DailyGiftAfterTaskFivePaysTheDayAndRefusesAnEarlyClaim()
    {
        AcceptConsent();
        // Without task 5 the gift button stays hidden even after frames run. Marking task 5
        // complete and running 5.1 s more must show it.
        Run(5.1f);
        Assert.False(uiManager.dailyGiftButtonObject.activeSelf);

        Get<Tasks>().taskComplete[5] = true;
        Run(5.1f);
        Assert.True(uiManager.dailyGiftButtonObject.activeSelf);
        uiManager.DailyGiftPanelOpen();
        Assert.True(uiManager.dailyGiftPanel.activeSelf);
        Assert.False(uiManager.dailyGiftCover[0].activeSelf);
        Assert.True(uiManager.dailyGiftClaimButton.interactable);
        dailyGift.DailyGiftClaim();
        Assert.Equal("10", uiManager.darkMatterText.text);
        Assert.True(uiManager.dailyGiftCover[0].activeSelf);
        Assert.False(uiManager.dailyGiftButtonObject.activeSelf);

        uiManager.DailyGiftPanelClose();
        Run(5.1f);
        uiManager.DailyGiftPanelOpen();
        // A second claim on the same day is blocked by disabling the claim button. The button on
        // the main screen also stays hidden.
        Assert.False(uiManager.dailyGiftClaimButton.interactable);
        Assert.False(uiManager.dailyGiftButtonObject.activeSelf);
    }

    [Fact]
    public void DailyGiftsRunASevenDayCycleThenStartAgain()
    {
        AcceptConsent();
        Get<Tasks>().taskComplete[5] = true;
        int[] darkMatter = new int[8];
        // For each of eight days, the next-gift time is put one second in the past and the gift is
        // claimed. Only the change in dark matter is recorded for each day.
        for (int day = 1; day <= 8; day++)
        {
            dailyGift.dailyGiftNextGiftAvailableTime = DateTime.Now.AddSeconds(-1);
            Run(5.1f);
            uiManager.DailyGiftPanelOpen();
            Assert.True(uiManager.dailyGiftClaimButton.interactable);
            int before = homebase.darkMatter;
            dailyGift.DailyGiftClaim();
            darkMatter[day - 1] = homebase.darkMatter - before;
            uiManager.DailyGiftPanelClose();
        }
        // Days 2, 4 and 6 pay no dark matter. The asserts after this show them as a free boost 2,
        // a free manager and a free boost 0. Day 8 pays day 1's 10 again, and the day counter
        // stands at 2 with only the first cover shown.
        Assert.Equal(new[] { 10, 0, 20, 0, 30, 0, 50, 10 }, darkMatter);
        Assert.Equal(1, boosts.freeBoostsRemaining[2]);
        Assert.Equal(1, Get<Managers>().freeManagers[0]);
        Assert.Equal(1, boosts.freeBoostsRemaining[0]);
        Assert.Equal(2, dailyGift.dailyGiftDay);
        Assert.True(uiManager.dailyGiftCover[0].activeSelf);
        Assert.False(uiManager.dailyGiftCover[6].activeSelf);
    }

    [Fact]
    public void RedeemCodePaysOnceAndUnknownCodesPayNothing()
    {
        AcceptConsent();
        var codes = Get<Codes>();
        // Code 3300 must bring cash to 1180, shown as "$ 1.18K" after a frame. Entering it again,
        // or entering 9999, must leave that total unchanged.
        codes.codeText.text = "3300";
        codes.CodeEnter();
        Run(1);
        Assert.Equal("$ 1.18K", uiManager.cashText.text);
        codes.CodeEnter();
        codes.codeText.text = "9999";
        codes.CodeEnter();
        Assert.Equal(1180f, homebase.cash);

        // After a reload from the same save, the code must still be spent.
        Restart();
        Get<Codes>().codeText.text = "3300";
        Get<Codes>().CodeEnter();
        Assert.Equal(1180f, homebase.cash);
    }

    [Fact]
    public void TapjoyPollCreditsTheOfferWallBalanceOnce()
    {
        AcceptConsent();
        // With a zero offer-wall balance, polling credits nothing. Once the balance is 25, the
        // next polls must credit exactly 25 dark matter and reset the balance to 0.
        boosts.TapjoyReadyCheck();
        Run(3.5f);
        Assert.Equal(0, homebase.darkMatter);

        TapjoyUnity.Tapjoy.balance = 25;
        Run(7);
        Assert.Equal(25, homebase.darkMatter);
        Assert.Equal("25", uiManager.darkMatterText.text);
        Assert.Equal(0, TapjoyUnity.Tapjoy.balance);
    }
}
