/*
 * These xUnit tests drive the planet side of the game through the GameTest helpers, calling the
 * same methods the UI calls and then reading fields and UI text. They cover buying a planet,
 * mining and ship trips, trip times, idle boosts, upgrades and their costs, the planet panel, and
 * cargo priority. Ship trips run on the system clock, so the trip tests move `tripEndDate` and
 * then advance one frame instead of waiting. Most tests start from `Buy(0)`, and several later
 * asserts assume its price: 150 in cash minus planet 0's price leaves $50, so planet 0 costs 100.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PlanetTests : GameTest
{
    [Fact]
    public void BuyingAPlanetTakesItsPriceShowsItsLaneAndOpensItsPanel()
    {
        // 150 is enough for planet 0 but not for planet 1, so the first purchase must fail and
        // leave planet 1 locked with its ship slider hidden.
        homebase.cash = 150;
        Buy(1);
        Assert.False(planets.planetUnlocked[1]);
        Assert.False(Get<Spaceships>().shipSliderObject[1].activeSelf);

        Buy(0);
        // The cash label is checked only after a second of play, so the asserts below read it
        // after that second has passed.
        Run(1);
        // 150 − 100 = 50, the planet 0 price that other tests also depend on.
        Assert.Equal("$ 50", uiManager.cashText.text);
        Assert.True(planets.planetUnlocked[0]);
        Assert.True(Get<Spaceships>().shipSliderObject[0].activeSelf);
        Assert.True(uiManager.planetPanel.activeSelf);
        Assert.Equal("1. 巴罗尔", uiManager.planetNameText.text);

        // Selling the galaxy must lock the planet and hide its slider again, and a fresh `Buy(0)`
        // must bring the slider back; `saveLoad.Reset` must hide it as well.
        Get<Prestige>().SellGalaxy();
        Assert.False(planets.planetUnlocked[0]);
        Assert.False(Get<Spaceships>().shipSliderObject[0].activeSelf);
        Buy(0);
        Assert.True(Get<Spaceships>().shipSliderObject[0].activeSelf);
        saveLoad.Reset();
        Assert.False(Get<Spaceships>().shipSliderObject[0].activeSelf);
    }

    [Fact]
    public void APlanetMinesIntoItsStockpileAndItsShipDropsTheCargoHome()
    {
        Buy(0);
        Run(1);
        // After one second the stockpile should hold about one second's output, within 15% of
        // `planetResourcePerSec`.
        float stock = planets.planetResourceCount[0, 0];
        Assert.Equal(planets.planetResourcePerSec[0, 0], stock, planets.planetResourcePerSec[0, 0] * 0.15);

        // The ship's trip runs on the clock: move it to the turnaround, then to its end.
        planets.tripEndDate[0] = DateTime.Now.AddSeconds(planets.secondsToCompleteTripTotal[0] / 2 - 0.1);
        // The end date is set to just under half the total trip from now, so this frame sees the
        // ship past its turnaround and it loads the stockpile.
        PlayerLoop.Frame(0.01f);
        Assert.Equal(0, planets.planetResourceCount[0, 0], 1);
        float cargo = planets.resourceCountOnShip[0, 0];
        // The ship carries the rounded stockpile, so for example 1.4 units mined becomes a load of
        // 1.
        Assert.Equal(Mathf.Round(stock), cargo);
        planets.tripEndDate[0] = DateTime.Now;
        // With the end date set to now, this frame finishes the trip and adds the load to the home
        // base's count of resource 0.
        PlayerLoop.Frame(0.01f);
        Assert.Equal(cargo, homebase.resourceCount[0]);
        // Delivery starts a new trip, and its end minus its start must again equal the full trip
        // time.
        Assert.Equal((planets.tripEndDate[0] - planets.tripStartDate[0]).TotalSeconds, planets.secondsToCompleteTripTotal[0], 2);
    }

    [Fact]
    public void EachPlanetKeepsItsOwnTripTimeFromDistanceAndSpeed()
    {
        homebase.cash = 1e6f;
        Buy(0);
        // Mining speed divided by game speed is captured here so the test can show that later
        // purchases rescale planet 0 by the same ratio.
        float ratePerGameSpeed = planets.miningSpeed[0] / planets.gameSpeed;
        Buy(4);
        // Each purchase lowers the game speed, for the planets already bought too.
        Assert.Equal(2.8f, planets.gameSpeed);
        Assert.Equal(ratePerGameSpeed, planets.miningSpeed[0] / planets.gameSpeed, 4);
        Select(19, s => s.ProjectSelectIntFunction());
        Get<Projects>().ProjectUnlock(); // ship speed research recalculates every planet

        foreach (int planet in new[] { 0, 4 })
        {
            // A trip is distance over speed, doubled for the way out and back, so a planet at 10
            // units moving 2 units/s takes 10 s.
            Assert.Equal(planets.planetDistance[planet] / planets.speed[planet] * 2, planets.secondsToCompleteTripTotal[planet], 3);
        }
        // The two planets lie at different distances, so their trip times must differ after the
        // research recalculates them.
        Assert.NotEqual(planets.secondsToCompleteTripTotal[0], planets.secondsToCompleteTripTotal[4]);
    }

    [Fact]
    public void ABoostThatEndedWhileClosedCountsItsTripsAtTheBoostedSpeed()
    {
        Buy(0);
        // `trip` is the unboosted trip time, kept for the expected shipment count below.
        float trip = planets.secondsToCompleteTripTotal[0];
        uiManager.CheatDarkMatter1000();
        Get<Boosts>().PlanetsBoost();
        Buy(0);
        // The boost is marked as started 240 s ago, and the next asserts expect 60 s left at
        // close, so the test assumes a 300 s boost.
        Get<Boosts>().planetBoostStartDate = DateTime.Now.AddSeconds(-240);
        PlayerLoop.SendApplicationQuit();
        // 100 s more away: the boost had 60 s left at close and ended while closed.
        EditSave(data =>
        {
            data.oldDate = data.oldDate.AddSeconds(-100);
            data.planetBoostStartDate = data.planetBoostStartDate.AddSeconds(-100);
        });

        Scene.Load();
        float left = Get<Boosts>().planetBoostSecRemainingBeforeClosed;
        Assert.Equal(60, left, 1);
        // While boosted a trip takes a quarter of `trip`, so the idle shipments are the 60 s left
        // divided by `trip`/4, rounded. With a 20 s trip that is round(60/5) = 12.
        Assert.Equal(Mathf.Round(left / (trip / 4)), saveLoad.idleNumberOfPlanetShipments[0]);
    }

    [Fact]
    public void ABoostThatEndedWhilePausedLeavesTheOpenPlanetSelected()
    {
        homebase.cash = 1000;
        Buy(0);
        Buy(1);
        uiManager.CheatDarkMatter1000();
        Get<Boosts>().PlanetsBoost();
        Buy(1);
        Buy(0);
        PlayerLoop.SendApplicationPause(true);
        // The clock and the boost start both move back 301 s, so the boost has ended during the
        // pause.
        saveLoad.oldDate = saveLoad.oldDate.AddSeconds(-301);
        Get<Boosts>().planetBoostStartDate = Get<Boosts>().planetBoostStartDate.AddSeconds(-301);
        // The total gathered before resuming is kept so the asserts below measure only what the
        // pause adds.
        float gathered = homebase.resourceGatheredThisGalaxy[1];
        PlayerLoop.SendApplicationPause(false);
        // The time away gathers at about the normal rate (0.2 of it past 300 s), not the boost's
        // tenfold one; the boost's own share is credited apart, uncounted here.
        Assert.InRange(homebase.resourceGatheredThisGalaxy[1] - gathered, 1, planets.planetResourcePerSec[1, 1] * 301 * 0.2f * 2);

        // Planet 0 was bought last and its panel is still open, so the upgrade must go to planet 0
        // and leave planet 1 at level 1.
        planets.MiningSpeedUpgrade();
        Assert.Equal(2, planets.miningSpeedLevel[0]);
        Assert.Equal(1, planets.miningSpeedLevel[1]);
    }

    [Fact]
    public void UpgradesRaiseTheLevelTakeTheCostAndChangeThePlanet()
    {
        Buy(0);
        // With 10 in cash the test can afford exactly the mining and travel upgrades. Planet 0's
        // base upgrade cost is 100 × 0.05 = 5, and 5 + 5 = 10, which leaves 0.
        homebase.cash = 10;
        float rate = planets.miningSpeed[0];
        float trip = planets.secondsToCompleteTripTotal[0];
        float cargo = planets.cargo[0];

        planets.MiningSpeedUpgrade();
        planets.TravelSpeedUpgrade();
        Assert.Equal(2, planets.miningSpeedLevel[0]);
        Assert.Equal(2, planets.speedLevel[0]);
        Assert.Equal(0, homebase.cash);
        Assert.True(planets.miningSpeed[0] > rate);
        Assert.True(planets.secondsToCompleteTripTotal[0] < trip);
        // The level 2 cost is Mathf.Round(5 × 1.3) = Mathf.Round(6.5), which Unity rounds to the
        // even 6.
        Assert.Equal("$ 6", uiManager.miningSpeedUpgradeCostText.text);
        Assert.Equal("等级. 2", uiManager.miningSpeedLevelText.text);

        // Cash is now 0, so this upgrade must fail, leaving `cargoLevel` at 1 and `cargo`
        // unchanged.
        planets.CargoUpgrade();
        Assert.Equal(1, planets.cargoLevel[0]);
        Assert.Equal(cargo, planets.cargo[0]);

        // Cargo's level 1 cost is also 5, so this time the upgrade succeeds and its next cost
        // shows $6 like mining's.
        homebase.cash = 5;
        planets.CargoUpgrade();
        Assert.Equal(2, planets.cargoLevel[0]);
        Assert.True(planets.cargo[0] > cargo);
        Assert.Equal("$ 6", uiManager.cargoUpgradeCostText.text);
    }

    [Fact]
    public void UpgradeCostsGrowByAThirdEachLevel()
    {
        homebase.cash = 1e9f;
        Buy(4);
        // The base upgrade cost is 5% of the planet's unlock price.
        float base4 = planets.planetUnlockPrice[4] * 0.05f;
        for (int level = 1; level <= 5; level++)
        {
            // Level n costs round(base × 1.3^(n−1)), so level 3 costs round(1.69 × base). The
            // mining and cargo costs must grow the same way.
            Assert.Equal(Mathf.Round(base4 * Mathf.Pow(1.3f, level - 1)), planets.miningSpeedUpgradeCost[4]);
            Assert.Equal(Mathf.Round(base4 * Mathf.Pow(1.3f, level - 1)), planets.cargoUpgradeCost[4]);
            planets.MiningSpeedUpgrade();
            planets.CargoUpgrade();
        }
    }

    [Fact]
    public void PlanetPanelArrowsPrioritiesAndSummary()
    {
        homebase.cash = 1e6f;
        Buy(0);
        Buy(1);
        Buy(4);
        // Planets 2 and 3 are still locked, so going right from planet 1 must skip to planet 4
        // (shown as "5."). Going right again wraps to planet 0, and going left wraps back to
        // planet 4.
        Select(1, s => s.PlanetSelectIntFunction());
        uiManager.PlanetPanelOpen();
        uiManager.PlanetRightArrow();
        Assert.Equal("5. " + planets.planetName[4], uiManager.planetNameText.text);
        uiManager.PlanetRightArrow();
        Assert.Equal("1. 巴罗尔", uiManager.planetNameText.text);
        uiManager.PlanetLeftArrow();
        Assert.Equal("5. " + planets.planetName[4], uiManager.planetNameText.text);

        uiManager.PlanetResourcePriorityChange2();
        // Giving resource 2 top priority shifts the others down, so the order becomes 2, 0, 1, and
        // the checkbox star moves from slot 0 to slot 2.
        Assert.Equal(new[] { 2, 0, 1 }, new[] { planets.planetResourcePriority1[4], planets.planetResourcePriority2[4], planets.planetResourcePriority3[4] });
        Assert.True(uiManager.priorityCheckboxStar[2].activeSelf);
        Assert.False(uiManager.priorityCheckboxStar[0].activeSelf);

        // The summary panel must open over the planet panel, which stays active, and the missions
        // panel must be hidden.
        uiManager.PlanetSummaryPanelOpen();
        Assert.True(Get<Rovers>().planetSummaryPanel.activeSelf);
        Assert.False(Get<Rovers>().missionsPanel.activeSelf);
        Assert.True(uiManager.planetPanel.activeSelf);
    }

    [Fact]
    public void TheFirstPriorityFillsTheCargoFirst()
    {
        homebase.cash = 1000;
        Buy(0);
        Buy(1);
        // Planet 1 holds 3.4 of resource 0 and 20 of resource 1. The test expects 20 to be more
        // than one cargo load, since the first pickup fills the whole cargo from resource 1.
        planets.planetResourceCount[1, 0] = 3.4f;
        planets.planetResourceCount[1, 1] = 20;
        uiManager.PlanetResourcePriorityChange1();
        planets.l = 1;
        planets.ResourcePickUp();
        Assert.Equal(planets.cargo[1], planets.resourceCountOnShip[1, 1]);
        Assert.Equal(0, planets.resourceCountOnShip[1, 0]);

        planets.resourceCountOnShip[1, 1] = 0;
        planets.planetResourceCount[1, 1] = 20;
        // With resource 0 first, only whole units are taken (3 of the 3.4), and resource 1 fills
        // the rest of the load.
        uiManager.PlanetResourcePriorityChange0();
        planets.ResourcePickUp();
        Assert.Equal(3, planets.resourceCountOnShip[1, 0]);
        Assert.Equal(planets.cargo[1] - 3, planets.resourceCountOnShip[1, 1], 3);
        // The stockpile of resource 1 drops by exactly what the ship took, that is 20 − (cargo −
        // 3).
        Assert.Equal(20 - (planets.cargo[1] - 3), planets.planetResourceCount[1, 1], 3);
    }
}
