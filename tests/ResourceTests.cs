/*
 * Covers selling and pricing resources: the resource panel's slider sale, a value made of base
 * price, badges, market demand and project bonus, a slider amount that follows the live stock, the
 * detail panel gated by project 47, and the market with its eight-hour event blocks. Each test
 * starts from NewGameWithPlanets, which accepts consent and buys the first planets in index order
 * with ample cash. The market tests write the event tables directly through SetEvent, so prices
 * follow known demands.
 */
using System;
using UnityEngine;
using Xunit;

public class ResourceTests : GameTest
{
    private Market market { get { return Get<Market>(); } }

    private void NewGameWithPlanets(int count)
    {
        AcceptConsent();
        // Cash is set high so that every PlanetUnlock below can be paid; a test that needs an
        // exact balance sets cash again afterwards.
        homebase.cash = 1e9f;
        for (int p = 0; p < count; p++)
        {
            Select(p, s => s.PlanetSelectIntFunction());
            uiManager.PlanetUnlock();
        }
    }

    [Fact]
    public void ResourcePanelSellsTheSliderAmountOfThePickedOreAtItsPrice()
    {
        NewGameWithPlanets(1);
        // Cash starts at zero so the sale's proceeds can be read straight off the balance.
        homebase.cash = 0;
        homebase.resourceCount[0] = 100;

        uiManager.ResourcePanelOpen();
        Assert.True(uiManager.resourceTile[0].activeSelf);
        Assert.Equal("$1", uiManager.resourceValueText[0].text);
        Assert.False(uiManager.resourcePanelAlloyButton.interactable);
        Assert.False(uiManager.resourcePanelItemButton.interactable);

        Select(0, s => s.ResourceSelectIntFunction());
        uiManager.ResourcePanelColorSelect();
        // Half of a stock of 100 is 50 units, which at $1 each gives $50 in the value text.
        uiManager.resourceSlider.value = 0.5f;
        Assert.Equal("50", uiManager.resourceSliderAmountText.text);
        Assert.Equal("$ 50", uiManager.resourceSliderAmountValueText.text);

        uiManager.SellResources();
        Run(1);
        Assert.Equal(50, homebase.cash);
        Assert.Equal(50, homebase.resourceCount[0]);
        Assert.Equal(50, homebase.resourceSoldThisGalaxy[0]);
        Assert.Equal(50, homebase.resourceSoldValueTotal[0]);
        Assert.Equal("$ 50", uiManager.cashText.text);

        // With the stock emptied, a second sale leaves both cash and the sold tally at 50, so
        // selling from an empty stock adds nothing.
        homebase.resourceCount[0] = 0;
        Run(0.2f);
        uiManager.SellResources();
        Assert.Equal(50, homebase.cash);
        Assert.Equal(50, homebase.resourceSoldThisGalaxy[0]);

        // Research here is the base class helper. Projects 0 and 2 open the alloy and item tabs,
        // whose first tiles are 30 and 70.
        Research(0);
        Research(2);
        uiManager.ResourcePanelSwitchToAlloy();
        Assert.True(uiManager.resourcePanelAlloyButton.interactable);
        Assert.True(uiManager.resourceTile[30].activeSelf);
        Assert.Equal("$1.45K", uiManager.resourceValueText[30].text);
        uiManager.ResourcePanelSwitchToItem();
        Assert.True(uiManager.resourcePanelItemButton.interactable);
        Assert.True(uiManager.resourceTile[70].activeSelf);
    }

    [Fact]
    public void SalePriceIsBaseTimesBadgesMarketAndProjectBonusAndOresGetNoProjectBonus()
    {
        NewGameWithPlanets(1);
        // The value is read after a reload; unmodified ore 0 is worth exactly 1.
        Restart();
        Assert.Equal(1f, homebase.resourceActualValue[0]);

        Research(51);
        Research(52);
        // Two badges raise ore 0 to 1.4 times its base of 1. Projects 51 and 52 together add 10%
        // to alloy 30 and item 70 but nothing to the ore. The badge count is written directly, so
        // every value is recomputed before it is read.
        Get<Challenge>().resourceBadges[0] = 2;
        homebase.CalculateResourceActualValueAllActive();
        Assert.Equal(1.4f, homebase.resourceActualValue[0], 4);
        Assert.Equal(1450f * 1.1f, homebase.resourceActualValue[30], 2);
        Assert.Equal(10000f * 1.1f, homebase.resourceActualValue[70], 2);
    }

    [Fact]
    public void SliderAmountIsTheRoundedShareOfTheLiveStock()
    {
        NewGameWithPlanets(1);
        homebase.resourceCount[0] = 7;
        uiManager.ResourcePanelOpen();
        Select(0, s => s.ResourceSelectIntFunction());
        uiManager.ResourcePanelColorSelect();
        // Half of a stock of 7 is 3.5, which the slider amount rounds to 4.
        uiManager.resourceSlider.value = 0.5f;
        Assert.Equal(4, uiManager.resourceSliderAmount);

        // The amount is not fixed when the slider moves: after the stock rises to 40 and a
        // half-second run, the same half share becomes 20.
        homebase.resourceCount[0] = 40;
        Run(0.5f);
        Assert.Equal(20, uiManager.resourceSliderAmount);
        Assert.Equal("$ 20", uiManager.resourceSliderAmountValueText.text);
    }

    [Fact]
    public void ResourceDetailButtonNeedsProject47AndShowsThePickedResource()
    {
        NewGameWithPlanets(2);
        uiManager.ResourcePanelOpen();
        Assert.False(Get<ResourceDetail>().resourceDetailOpenButtonObject.activeSelf);
        uiManager.ResourcePanelClose();

        // The detail panel reads per-resource counters, so values set before it opens appear for
        // whichever resource is picked.
        Research(47);
        homebase.resourceGatheredThisGalaxy[0] = 12;
        homebase.resourceSoldTotal[0] = 5;
        homebase.resourceGatheredThisGalaxy[1] = 3;
        uiManager.ResourcePanelOpen();
        var detail = Get<ResourceDetail>();
        Assert.True(detail.resourceDetailOpenButtonObject.activeSelf);

        Select(0, s => s.ResourceSelectIntFunction());
        uiManager.ResourcePanelColorSelect();
        detail.ResourceDetailPanelOpen();
        Assert.True(detail.resourceDetailPanel.activeSelf);
        Assert.Equal("本星系收集: 12", detail.resourceGatheredThisGalaxyText.text);
        Assert.Equal("总计出售: 5", detail.resourceSoldTotalText.text);

        // Picking another resource while the panel is open refreshes it. Resource 1 has no sold
        // total set, so it shows 0.
        Select(1, s => s.ResourceSelectIntFunction());
        uiManager.ResourcePanelColorSelect();
        Assert.Equal("本星系收集: 3", detail.resourceGatheredThisGalaxyText.text);
        Assert.Equal("总计出售: 0", detail.resourceSoldTotalText.text);
    }

    [Fact]
    public void SixthPlanetOpensTheMarketAndItsPanelShowsTheCurrentChanges()
    {
        // Five planets are not enough for the market; buying planet 5, the sixth, shows its
        // button.
        NewGameWithPlanets(5);
        Assert.False(uiManager.upperMarketButtonObject.activeSelf);
        Select(5, s => s.PlanetSelectIntFunction());
        uiManager.PlanetUnlock();
        Assert.True(uiManager.upperMarketButtonObject.activeSelf);

        uiManager.MarketPanelOpen();
        Assert.True(uiManager.marketPanel.activeSelf);
        // The count of current changes is read rather than fixed. The no-changes text shows only
        // when it is 0, and the first four tiles show one per change.
        int changes = market.marketChangesInt[0];
        Assert.Equal(changes == 0, uiManager.marketNoChangesTextObject.activeSelf);
        for (int x = 0; x < 4; x++)
        {
            Assert.Equal(x < changes, uiManager.marketCurrentResourceTile[x].activeSelf);
        }
        Assert.True(uiManager.marketNextChangeUnknownTextObject.activeSelf);
        Run(1.1f);
        // After a second, the text names the next block start, which is one of 8 AM, 4 PM or 12
        // AM, above an hh:mm:ss countdown.
        Assert.Matches(@"^(8:00 AM|4:00 PM|12:00 AM)\n\d\d:\d\d:\d\d$", uiManager.marketNextChangeTimeText.text);
    }

    /// <summary>
    /// Column 0 holds the current event and column 1 the next, as the test below shows when column
    /// 1 moves into column 0. Each row pairs a resource with a demand level.
    /// </summary>
    private void SetEvent(int column, int[] resources, int[] demands)
    {
        market.marketChangesInt[column] = resources.Length;
        for (int e = 0; e < resources.Length; e++)
        {
            market.marketResourceInt[e, column] = resources[e];
            market.marketResourceDemandInt[e, column] = demands[e];
        }
    }

    [Fact]
    public void NextBlockEventTakesOverAndPricesFollowItsFactors()
    {
        NewGameWithPlanets(6);
        Research(24);
        SetEvent(0, new[] { 0 }, new[] { 1 });
        SetEvent(1, new[] { 0, 1, 2, 30 }, new[] { -2, -1, 1, 2 });
        // This is the start of today's current eight-hour block: at 13:40, 13 / 8 is 1 in integer
        // division, so the block starts at 8:00.
        DateTime blockStart = DateTime.Today.AddHours(8 * (DateTime.Now.Hour / 8));
        // Dating the current event an hour before the block start makes it stale, so the next run
        // must replace it with column 1's event and stamp it with the block start.
        market.marketCurrentEventStartTime = blockStart.AddHours(-1);
        uiManager.MarketPanelOpen();
        // The upcoming text writes the factor for demand -2 as 1/3.
        Assert.Equal("价格 x 1/3", uiManager.marketUpcomingResourceBenefitText[0].text);

        Run(1.5f);
        Assert.Equal(blockStart, market.marketCurrentEventStartTime);
        Assert.Equal(4, market.marketChangesInt[0]);
        // Demands -2, -1, 1 and 2 give factors of 1/3, 1/2, 2 and 3. Resource 0 at base 1 falls to
        // 1/3, resource 1 at base 2 falls to 1, resource 2 at base 4 rises to 8, and alloy 30 at
        // 1450 rises to 4350.
        Assert.Equal(1f / 3, homebase.resourceActualValue[0], 4);
        Assert.Equal(2f / 2, homebase.resourceActualValue[1], 4);
        Assert.Equal(4f * 2, homebase.resourceActualValue[2], 4);
        Assert.Equal(1450f * 3, homebase.resourceActualValue[30], 2);
        // The current text writes the same 1/3 factor as .33.
        Assert.Equal("价格 x .33", uiManager.marketCurrentResourceBenefitText[0].text);
        Assert.Equal("价格 x 3", uiManager.marketCurrentResourceBenefitText[3].text);

        // The clones are compared after Restart, so both event tables and the price they produce
        // must be saved and reloaded.
        int[,] events = (int[,])market.marketResourceInt.Clone();
        int[,] demands = (int[,])market.marketResourceDemandInt.Clone();
        Restart();
        Assert.Equal(events, Get<Market>().marketResourceInt);
        Assert.Equal(demands, Get<Market>().marketResourceDemandInt);
        Assert.Equal(1450f * 3, homebase.resourceActualValue[30], 2);
    }
}
