/*
 * These tests cover selling a galaxy for credits, building and upgrading prestige rooms, beacon
 * upgrades and the statistics screens. The private helpers replay the button order a player would
 * follow. For example, `BuildRoomInTile` opens the construct panel, picks a tile, selects the
 * room, and only then calls `NewReward`. Several helpers assert that a button is interactable
 * before pressing it, so a test fails at the first step the game would not allow. Most tests first
 * call `NewGameWithPlanet` so that planet 0 is owned.
 */
using System;
using Xunit;

public class PrestigeTests : GameTest
{
    private Prestige prestige { get { return Get<Prestige>(); } }
    private Beacon beacon { get { return Get<Beacon>(); } }

    /// <summary>
    /// Planet 0 is bought through the panel's own unlock button, so the purchase goes through the
    /// same UI path a player uses.
    /// </summary>
    private void NewGameWithPlanet()
    {
        AcceptConsent();
        Select(0, s => s.PlanetSelectIntFunction());
        uiManager.PlanetUnlock();
        uiManager.PlanetPanelClose();
    }

    private void BuildRoomInTile(int tile)
    {
        prestige.PrestigeConstructRoomPanelOpen();
        Select(tile, s => s.PrestigeRewardSelectFunction());
        prestige.PrestigeConstructRoomPanelSelectRoom();
        // The test fails here if the room is not affordable or the chosen tile offers no room.
        Assert.True(prestige.prestigeConstructRoomButton.interactable);
        prestige.NewReward();
    }

    private void UpgradeRoom(int room)
    {
        Assert.True(uiManager.prestigeRewardUpgradeButton[room].interactable);
        Select(room, s => s.PrestigeRewardSelectFunction());
        prestige.RewardUpgrade();
    }

    private void ResearchBeacon()
    {
        // 100 of resource 31 must be in stock before project 49 can be unlocked.
        homebase.resourceCount[31] = 100;
        Select(49, s => s.ProjectSelectIntFunction());
        Get<Projects>().ProjectUnlock();
    }

    private void BeaconUpgrade(int cluster, int bonus)
    {
        // The beacon cluster is chosen before its upgrade screen opens, and the bonus is chosen on
        // that screen before `Upgrade` spends tokens.
        Select(cluster, s => s.BeaconSelectFunction());
        Assert.True(beacon.upgradeButton[cluster].interactable);
        beacon.UpgradeButtonTap();
        Select(bonus, s => s.BeaconUpgradeSelectFunction());
        beacon.Upgrade();
    }

    [Fact]
    public void SellGalaxyPaysCreditsAndStartsANewGalaxyKeepingRoomsAndBeacon()
    {
        NewGameWithPlanet();
        // Room 0 at level 1, beacon bonus level 2, and a loaded ship with its pickup flag set are
        // all here so the test can check what the sale keeps and what it clears.
        prestige.prestigeRewardUnlockedBool[0] = true;
        prestige.prestigeRewardLevel[0] = 1;
        beacon.mineBonusLevel[0] = 2;
        homebase.cash = 50000000;
        planets.resourceCountOnShip[0, 0] = 4;
        planets.resourcesPickedUpBool[0] = true;

        uiManager.PrestigePanelOpen();
        // The prestige panel shows its values only after a short run.
        Run(0.1f);
        Assert.Equal("$50.00M", uiManager.prestigePanelGalaxyValueText.text);
        Assert.Equal("17", uiManager.prestigePanelRewardAmountText.text);
        Assert.True(uiManager.prestigePanelSellGalaxyButton.interactable);
        // The double sale stays disabled in this test, which gives the player no dark matter.
        Assert.False(uiManager.prestigePanelDoubleSellGalaxyButton.interactable);
        prestige.PrestigePanelConfirmOpen();
        Assert.Equal("17", prestige.prestigePanelConfirmCreditsText.text);
        prestige.SellGalaxyButtonFunction();
        Run(3);

        Assert.Equal("17", uiManager.prestigeCurrencyText.text);
        Assert.False(uiManager.prestigePanel.activeSelf);
        // The new galaxy starts with 180 in cash.
        Assert.Equal(180f, homebase.cash);
        Assert.False(planets.planetUnlocked[0]);
        Assert.Equal(0, planets.resourceCountOnShip[0, 0]);
        Assert.False(planets.resourcesPickedUpBool[0]);
        Assert.Equal(1, prestige.galaxiesSold);
        // The stored value is 50,000,100, which is 100 above the cash. The panel still shows this
        // as $50.00M.
        Assert.Equal(50000100f, prestige.previousGalaxyValue[0]);
        Assert.True(prestige.prestigeRewardUnlockedBool[0]);
        Assert.Equal(2, beacon.mineBonusLevel[0]);

        // The new galaxy mines at its normal rate: one mining loop, not one more per sale.
        Buy(0);
        Run(1);
        // The existing comment's check: one second of play yields about one second's output, not a
        // multiple of it.
        Assert.Equal(planets.planetResourcePerSec[0, 0], planets.planetResourceCount[0, 0], planets.planetResourcePerSec[0, 0] * 0.15);
    }

    [Fact]
    public void CreditsFollowTheGalaxyValueTierTheLoungeAndTheDoubleSale()
    {
        AcceptConsent();
        int[] credits = new int[3];
        // These three values sit in different tiers, and the expected credits are 0, 16 and 34. A
        // 9 M galaxy earns nothing.
        float[] values = { 9000000, 45000000, 500000000 };
        for (int i = 0; i < 3; i++)
        {
            homebase.cash = values[i];
            prestige.CalculateGalaxyValue();
            credits[i] = prestige.prestigePointsGalaxyCurrent;
        }
        Assert.Equal(new[] { 0, 16, 34 }, credits);

        // At level 1, room 7 raises the 45 M galaxy's 16 base credits to 18 shown.
        prestige.prestigeRewardUnlockedBool[7] = true;
        prestige.prestigeRewardLevel[7] = 1;
        prestige.CalculateRewardBenefits();
        homebase.cash = 45000000;
        // With 99 dark matter the double sale stays disabled. After raising it to 150 the button
        // turns on, but only after the 2.1 s run lets the panel refresh.
        homebase.darkMatter = 99;
        uiManager.PrestigePanelOpen();
        Run(0.1f);
        Assert.Equal("18", uiManager.prestigePanelRewardAmountText.text);
        Assert.Equal("16", uiManager.prestigePanelBaseRewardText.text);
        Assert.False(uiManager.prestigePanelDoubleSellGalaxyButton.interactable);

        homebase.darkMatter = 150;
        Run(2.1f);
        Assert.True(uiManager.prestigePanelDoubleSellGalaxyButton.interactable);
        prestige.PrestigePanelConfirmDblOpen();
        // The double sale shows twice the 18 credits, and selling pays the 36 and takes 100 dark
        // matter (150 → 50).
        Assert.Equal("36", prestige.prestigePanelConfirmCreditsText.text);
        prestige.SellGalaxyButtonFunction();
        Assert.Equal(36, homebase.prestigeCurrency);
        Assert.Equal(50, homebase.darkMatter);
    }

    [Fact]
    public void BuildingAndUpgradingARoomSpendsCreditsAndRaisesItsBenefit()
    {
        NewGameWithPlanet();
        float speed = planets.miningSpeed[0];
        // The cheat gives 100 credits, and the first room costs 3, leaving the 97 asserted below.
        uiManager.CheatPrestigePoints100();
        uiManager.PrestigeRewardPanelOpen();
        Assert.Equal("3", uiManager.prestigeRewardNewRewardButtonText.text);

        prestige.PrestigeConstructRoomPanelOpen();
        Assert.True(prestige.prestigeConstructRoomTile[0].activeSelf);
        Assert.True(prestige.prestigeConstructRoomTile[1].activeSelf);
        Assert.Equal("工程", prestige.prestigeConstructRoomNameText[0].text);
        Assert.Equal("开采率 x1.25", prestige.prestigeConstructRoomBenefitText[0].text);
        BuildRoomInTile(0);
        Assert.Equal("97", uiManager.prestigeCurrencyText.text);
        Assert.True(uiManager.prestigeRewardTile[0].activeSelf);
        Assert.Equal("等级 1", uiManager.prestigeRewardLevelText[0].text);
        Assert.Equal("5", uiManager.prestigeRewardUpgradeCostText[0].text);
        // The engineering room's ×1.25 mining factor applies to planet 0's speed as soon as it is
        // built.
        Assert.Equal(speed * 1.25f, planets.miningSpeed[0], 4);

        // The level 2 upgrade costs the 5 shown, so credits go from 97 to 92. It raises the factor
        // to ×1.40, and the next level shows a cost of 8.
        UpgradeRoom(0);
        Assert.Equal("92", uiManager.prestigeCurrencyText.text);
        Assert.Equal("等级 2", uiManager.prestigeRewardLevelText[0].text);
        Assert.Equal("开采率 x1.40", uiManager.prestigeRewardBenefitText[0].text);
        Assert.Equal("8", uiManager.prestigeRewardUpgradeCostText[0].text);
        Assert.Equal(speed * 1.4f, planets.miningSpeed[0], 4);
    }

    [Fact]
    public void RoomCostsGrowWithRoomsBuiltAndLevelUpToTheMaxLevel()
    {
        NewGameWithPlanet();
        uiManager.CheatPrestigePoints10k();
        uiManager.PrestigeRewardPanelOpen();
        string[] newRoomCosts = new string[4];
        // Each build reads the cost before building, so the four readings show that the new-room
        // price rises with the number of rooms built: 3, 6, 12, 21.
        for (int i = 0; i < 4; i++)
        {
            prestige.PrestigeConstructRoomPanelOpen();
            newRoomCosts[i] = prestige.prestigeConstructRoomCostText.text;
            BuildRoomInTile(0);
        }
        Assert.Equal(new[] { "3", "6", "12", "21" }, newRoomCosts);
        // After four builds from tile 0, room 5 is among the unlocked rooms.
        Assert.True(prestige.prestigeRewardUnlockedBool[5]);

        Assert.Equal("26", uiManager.prestigeRewardUpgradeCostText[5].text);
        // Nine upgrades take room 5 from level 1 to level 10. At that level the cost label shows
        // the max text, the button is disabled, and the benefit reads −46%.
        for (int level = 1; level < 10; level++)
        {
            UpgradeRoom(5);
        }
        Assert.Equal("最高", uiManager.prestigeRewardUpgradeCostText[5].text);
        Assert.False(uiManager.prestigeRewardUpgradeButton[5].interactable);
        Assert.Equal("行星升级消耗 -46%", uiManager.prestigeRewardBenefitText[5].text);
    }

    [Fact]
    public void SmeltingAndCraftingCostRoomsEachCutOnlyTheirOwnRecipes()
    {
        NewGameWithPlanet();
        uiManager.CheatPrestigePoints10k();
        uiManager.PrestigeRewardPanelOpen();
        // Twelve builds unlock rooms up to 11, but room 12 stays locked until the build that
        // follows.
        for (int i = 0; i < 12; i++)
        {
            BuildRoomInTile(0);
        }
        Assert.True(prestige.prestigeRewardUnlockedBool[11]);
        Assert.False(prestige.prestigeRewardUnlockedBool[12]);

        // Once the game restarts, the smelting recipe needs 1000/1.1 of its first ingredient,
        // while the crafting recipe stays at 5.
        Restart();
        Assert.Equal(1000f / 1.1f, Get<Smelting>().ingredientCountRequired[0, 0], 2);
        Assert.Equal(5f, Get<Crafting>().ingredientCountRequired[0, 0]);

        uiManager.PrestigeRewardPanelOpen();
        BuildRoomInTile(0);
        Assert.True(prestige.prestigeRewardUnlockedBool[12]);
        // At level 2, room 12 divides the crafting requirement by 1.14 (5 → about 4.386) and
        // leaves smelting at 1000/1.1.
        UpgradeRoom(12);
        Assert.Equal(5f / 1.14f, Get<Crafting>().ingredientCountRequired[0, 0], 3);
        Assert.Equal(1000f / 1.1f, Get<Smelting>().ingredientCountRequired[0, 0], 2);
    }

    [Fact]
    public void BeaconUpgradeSpendsTokensAndRaisesTheClusterBonus()
    {
        NewGameWithPlanet();
        float speed = planets.miningSpeed[0];
        ResearchBeacon();
        // The beacon appears once project 49 is researched.
        Assert.True(beacon.beaconObject.activeSelf);

        beacon.BeaconPanelOpen();
        Assert.Equal("0", beacon.tokensText.text);
        // With 0 tokens the first upgrade shows "x 4" and its button is disabled.
        Assert.Equal("x 4", beacon.upgradeButtonCostText[0].text);
        Assert.False(beacon.upgradeButton[0].interactable);

        // With 10 tokens, the upgrade spends 4 and leaves 6. The next cost of 8 is then out of
        // reach, so the button turns off again.
        beacon.tokens = 10;
        beacon.BeaconPanelOpen();
        BeaconUpgrade(0, 0);
        Assert.True(beacon.beaconSpecificPanel.activeSelf);
        Assert.Equal("6", beacon.tokensText.text);
        Assert.Equal("x1.02", beacon.mineBonusText[0].text);
        Assert.Equal("x 8", beacon.upgradeButtonCostText[0].text);
        Assert.False(beacon.upgradeButton[0].interactable);
        // The cluster's ×1.02 mine bonus multiplies planet 0's mining speed.
        Assert.Equal(speed * 1.02f, planets.miningSpeed[0], 4);
    }

    [Fact]
    public void BeaconCostsRiseByLevelAndBonusesReachOnlyTheClusterPlanets()
    {
        NewGameWithPlanet();
        ResearchBeacon();
        beacon.tokens = 1000;
        beacon.BeaconPanelOpen();
        int[] costs = new int[7];
        // The bonus picked for each purchase: mine four times, speed once and cargo twice.
        int[] bonus = { 0, 0, 0, 1, 2, 2, 0 };
        for (int i = 0; i < 7; i++)
        {
            int before = beacon.tokens;
            BeaconUpgrade(0, bonus[i]);
            // Each cost is the drop in tokens. The cost follows the beacon's level, whichever
            // bonus is bought, and the steps run 4, 8, 12, 16, 20, 25, 30.
            costs[i] = before - beacon.tokens;
        }
        Assert.Equal(new[] { 4, 8, 12, 16, 20, 25, 30 }, costs);
        Assert.Equal("x1.08", beacon.mineBonusText[0].text);
        Assert.Equal("x1.02", beacon.speedBonusText[0].text);
        Assert.Equal("x1.04", beacon.cargoBonusText[0].text);
        // Each purchase adds 0.02, so four mine purchases give ×1.08 and two cargo purchases
        // ×1.04. Planet 3 gets these, while planet 4 keeps ×1, so planet 4 is outside cluster 0.
        Assert.Equal(1.08f, beacon.planetMineBonus[3], 4);
        Assert.Equal(1.04f, beacon.planetCargoBonus[3], 4);
        Assert.Equal(1f, beacon.planetMineBonus[4]);
    }

    [Fact]
    public void StatisticsShowTheCurrentGalaxyTheLegacyAndPastGalaxies()
    {
        NewGameWithPlanet();
        // The player already holds 5 credits before the sale. The legacy page still shows 17
        // credits earned, the amount earned by the sale and not the total held.
        homebase.prestigeCurrency = 5;
        homebase.cash = 50000000;
        prestige.CalculateGalaxyValue();
        prestige.SellGalaxyButtonFunction();
        // The date labels are compared against today's date in the format "MMMMM dd yyyy".
        string today = DateTime.Now.ToString("MMMMM dd yyyy");

        uiManager.StatsSwitchToCurrentGalaxy();
        Assert.True(uiManager.statsCurrentGalaxyPanel.activeSelf);
        Assert.Equal(today, uiManager.galaxyFoundedDateText.text);
        // The current galaxy is the new one, worth its starting $180.
        Assert.Equal("$180", uiManager.galaxyTotalValueText.text);
        Assert.True(uiManager.statsPastGalaxiesButton.interactable);

        uiManager.StatsSwitchToLegacy();
        Assert.True(uiManager.statsLegacyPanel.activeSelf);
        Assert.False(uiManager.statsCurrentGalaxyPanel.activeSelf);
        Assert.Equal(today, uiManager.statsGameStartedText.text);
        Assert.Equal("1", uiManager.statsGalaxiesSold.text);
        Assert.Equal("17", uiManager.statsCreditsEarned.text);
        Assert.Equal("$50.00M", uiManager.statsAllGalaxiesValue.text);

        uiManager.StatsSwitchToPastGalaxies();
        Assert.True(uiManager.statsPastGalaxiesPanel.activeSelf);
        // The sold galaxy fills past-galaxy tile 0, and tile 1 stays hidden because there is only
        // one sale.
        Assert.True(uiManager.statsPastGalaxyTile[0].activeSelf);
        Assert.Equal(today, uiManager.statsPastGalaxyDateText[0].text);
        Assert.Equal("$50.00M", uiManager.statsPastGalaxyValueText[0].text);
        Assert.False(uiManager.statsPastGalaxyTile[1].activeSelf);
    }
}
