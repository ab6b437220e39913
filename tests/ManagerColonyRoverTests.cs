/*
 * Covers managers, colonies and rovers: hiring, assigning, discarding and promoting managers;
 * colony requests and their rewards; rover scans and their rolled rewards. Tests reach game state
 * through GameTest's Get and Select helpers. They either act as a player would through panel
 * methods, or set the components' arrays directly and call the stat or reward calculation.
 * Research here fills the resources before unlocking projects and empties them afterwards, so
 * later asserts see only the amounts a test sets. Several tests rely on static IntSelect fields,
 * such as the selected manager or planet, carried from one call to the next.
 */
using System.Threading.Tasks;
using Xunit;

public class ManagerColonyRoverTests : GameTest
{
    Projects projects { get { return Get<Projects>(); } }
    Managers managers { get { return Get<Managers>(); } }
    Colonize colonize { get { return Get<Colonize>(); } }
    Rovers rovers { get { return Get<Rovers>(); } }

    /// <summary>
    /// Cash is set, not added, to 1e9, so every unlock in the loop is covered whatever the starting
    /// cash.
    /// </summary>
    void NewGameWithPlanets(int count)
    {
        AcceptConsent();
        homebase.cash = 1e9f;
        for (int p = 0; p < count; p++)
        {
            Select(p, s => s.PlanetSelectIntFunction());
            uiManager.PlanetUnlock();
        }
        uiManager.PlanetPanelClose();
    }

    /// <summary>
    /// Puts 1e6 in each of the first 120 resource counts so any listed project can be paid, then
    /// sets all 120 back to 0. Callers' checks such as "0 / " depend on that reset.
    /// </summary>
    void Research(params int[] ids)
    {
        for (int i = 0; i < 120; i++) homebase.resourceCount[i] = 1e6f;
        foreach (int id in ids)
        {
            Select(id, s => s.ProjectSelectIntFunction());
            projects.ProjectUnlock();
        }
        for (int i = 0; i < 120; i++) homebase.resourceCount[i] = 0;
    }

    /// <summary>
    /// Opens the planet, manager and recruit panels in that order and hires through PublicSchool,
    /// which must show the new manager's details. ManagerAssign then puts the hire on the selected
    /// planet, so the planet picked last is the one that gets the manager.
    /// </summary>
    void HireAndAssign(int planet)
    {
        Select(planet, s => s.PlanetSelectIntFunction());
        uiManager.PlanetPanelOpen();
        uiManager.ManagerPanelOpen();
        uiManager.ManagerRecruitPanelOpen();
        Assert.True(uiManager.managerRecruitHireButton[0].interactable);
        managers.PublicSchool();
        Assert.True(uiManager.managerDetailPanel.activeSelf);
        Assert.Equal(managers.managerName[IntSelect.managerSelectInt], uiManager.managerDetailNameText.text);
        managers.ManagerAssign();
    }

    [Fact]
    public void ManagersAreHiredAssignedDiscardedAndGetMoreSlots()
    {
        // A fixed seed makes the hired managers, and so their stats, repeatable.
        UnityEngine.Random.InitState(1);
        NewGameWithPlanets(2);
        // Project 15 gives the one free manager that the first hire uses.
        Research(15);
        Assert.Equal(1, managers.freeManagers[0]);

        float rate = planets.miningSpeedVisible[0];
        HireAndAssign(0);
        Assert.Equal(0, managers.freeManagers[0]);
        // A fresh hire here gives ×1.25 to the planet's mining rate, checked both in the text and
        // in the visible rate.
        Assert.Equal("矿山速率 x1.25", uiManager.managerAssignedStat0.text);
        Assert.Equal(rate * 1.25, planets.miningSpeedVisible[0], 0.001);

        uiManager.ManagerRecruitPanelOpen();
        Assert.False(uiManager.managerRecruitHireButton[0].interactable);
        Assert.False(uiManager.managerRecruitHireButton[2].interactable);
        // With no free manager left, the second hire costs the 50 dark matter, and both slots are
        // now taken.
        homebase.darkMatter = 50;
        HireAndAssign(1);
        Assert.Equal(0, homebase.darkMatter);
        Assert.Equal("空位: 2 / 2", uiManager.managerSlotsText.text);

        // Promote from the planet's manager strip picks that planet's manager, not the last one viewed.
        Select(0, s => s.ManagerSelectIntFunction());
        uiManager.AssignedManagerPromotePanelOpen();
        Assert.Equal(managers.managerName[planets.managerAssignedInt[1]], uiManager.managerAssignedNameText.text);
        Assert.Equal(planets.managerAssignedInt[1], IntSelect.managerPromoteSelectInt);
        uiManager.ManagerPromotePanelClose();

        // Discarding planet 0's manager from the list (planet 1 still picked) frees planet 0.
        Select(0, s => s.ManagerSelectIntFunction());
        uiManager.ManagerDetailPanelOpen();
        uiManager.ManagerDiscardOpen();
        managers.DiscardManager();
        Assert.False(planets.managerAssignedBool[0]);
        Assert.True(planets.managerAssignedBool[1]);
        Assert.False(uiManager.managerAssignedSpaceIconObject[0].activeSelf);
        Assert.Equal(rate, planets.miningSpeedVisible[0], 0.001);

        // A third slot costs 100 dark matter and leaves one of the three slots open.
        homebase.darkMatter = 100;
        uiManager.ManagerSlotPanelOpen();
        Assert.Equal("x 100", uiManager.managerSlotsPrice.text);
        managers.SlotsIncrease();
        Assert.Equal(0, homebase.darkMatter);
        Assert.Equal("空位: 1 / 3", uiManager.managerSlotsText.text);
    }

    [Fact]
    public void ManagerStatsFollowClassAndLevel()
    {
        // At level 2, classes 0 to 3 must give these first stat lines. For class 3, the second
        // stat is ×1.4 and the cargo value is 0.4.
        string[] expected = { "矿山速率 x1.5", "运输速度 x2", "运货量 x2", "矿山速率 x1.2" };
        for (int c = 0; c < 4; c++)
        {
            managers.managerClass[c] = c;
            managers.managerLevel[c] = 2;
            IntSelect.managerSelectInt = c;
            managers.CalculateManagerStats();
            Assert.Equal(expected[c], managers.managerStatString0[c]);
        }
        Assert.Equal("运输速度 x1.4", managers.managerStatString1[3]);
        Assert.Equal(0.4f, managers.cargo[3], 3);

        // At level 4, second buff 1 gives an all-planet ship speed of ×1.2, which adds 0.2 to the
        // global ship speed total.
        managers.managerOwnedBool[4] = true;
        managers.managerActiveBool[4] = true;
        managers.managerLevel[4] = 4;
        managers.manager2ndBuffInt[4] = 1;
        IntSelect.managerSelectInt = 4;
        managers.CalculateManagerStats();
        Assert.Equal("全部运输速度 x1.2", managers.managerStatString1[4]);
        Assert.Equal(0.2f, managers.managerGlobalShipSpeedTotal, 3);
    }

    [Fact]
    public void PromotionTakesThreeManagersOfTheSameLevel()
    {
        // Managers 0 to 3 are level 2 and manager 4 is level 1. The promote panel for manager 0
        // must show only same-level peers, so tile 3 shows while tile 0 (itself) and tile 4
        // (another level) stay hidden.
        for (int i = 0; i < 5; i++)
        {
            managers.managerOwnedBool[i] = true;
            managers.managerLevel[i] = i == 4 ? 1 : 2;
        }
        managers.CalculateManagerStatsAll();
        Select(0, s => s.ManagerSelectIntFunction());
        uiManager.ManagerPromotePanelOpen();
        Assert.True(uiManager.managerTile[3].activeSelf);
        Assert.False(uiManager.managerTile[0].activeSelf);
        Assert.False(uiManager.managerTile[4].activeSelf);

        // Each peer chosen in the detail panel adds to the count. The promote button stays
        // disabled until 3 / 3 are chosen.
        for (int i = 1; i <= 3; i++)
        {
            Assert.False(uiManager.managerPromotePanelPromoteButton.interactable);
            Select(i, s => s.ManagerSelectIntFunction());
            uiManager.ManagerDetailPanelOpen();
        }
        Assert.Equal("3 / 3", uiManager.managerPromoteDiscardCountText.text);
        Assert.True(uiManager.managerPromotePanelPromoteButton.interactable);

        // Promotion uses up managers 1 to 3, leaving 2 owned, and raises manager 0 to level 3.
        // After a second of frames, the second base stat reads as an all-planet bonus.
        managers.PromoteManager();
        Run(1.2f);
        Assert.Equal(3, managers.managerLevel[0]);
        Assert.Equal(2, managers.managersOwned);
        Assert.False(managers.managerOwnedBool[1] || managers.managerOwnedBool[2] || managers.managerOwnedBool[3]);
        Assert.True(uiManager.managerPromotedTextObject.activeSelf);
        Assert.StartsWith("全部", uiManager.managerDetailBaseStatText[1].text);
    }

    [Fact]
    public void PromotingAPlanetsManagerRaisesThePlanetAtOnce()
    {
        NewGameWithPlanets(1);
        for (int i = 0; i < 4; i++)
        {
            managers.managerOwnedBool[i] = true;
            managers.managerLevel[i] = 1;
        }
        managers.CalculateManagerStatsAll();
        float rate = planets.miningSpeedVisible[0];
        Select(0, s => s.PlanetSelectIntFunction());
        Select(0, s => s.ManagerSelectIntFunction());
        managers.ManagerAssign();

        // Four level-1 managers, one of them on planet 0; promoting that one to level 2 must raise
        // the planet's visible rate ×1.5 straight away, without a frame in between.
        uiManager.AssignedManagerPromotePanelOpen();
        for (int i = 1; i <= 3; i++)
        {
            Select(i, s => s.ManagerSelectIntFunction());
            uiManager.ManagerDetailPanelOpen();
        }
        managers.PromoteManager();
        Assert.Equal(rate * 1.5, planets.miningSpeedVisible[0], 0.001);
    }

    [Fact]
    public void ColonyRequestIsPaidAndItsRewardRaisesThePlanet()
    {
        // Projects 15 and 21 are researched, and two mining upgrades on each of the three planets
        // must make its colony request ready.
        NewGameWithPlanets(3);
        Research(15, 21);
        for (int p = 0; p < 3; p++)
        {
            Select(p, s => s.PlanetSelectIntFunction());
            planets.MiningSpeedUpgrade();
            planets.MiningSpeedUpgrade();
            Assert.True(colonize.requestReady[p]);
        }

        Select(0, s => s.PlanetSelectIntFunction());
        uiManager.PlanetPanelOpen();
        Assert.True(colonize.planetPanelColonizeButtonObject.activeSelf);
        colonize.ColonizePanelOpenFromPlanetPanel();
        Assert.True(colonize.colonizeResourcePanel.activeSelf);
        // The resources are zero after Research, so the first requirement reads "0 / " and the
        // colonize button is disabled.
        Assert.StartsWith("0 / ", colonize.colonizeResourceText[0].text);
        Assert.False(colonize.colonizeButton.interactable);

        // The request's two ingredients are resource indices. After they are filled, 2.1 s of
        // frames must enable the button, and paying takes exactly the first required count.
        int ore = colonize.ingredient[0, 0], alloy = colonize.ingredient[0, 1];
        homebase.resourceCount[ore] = 1e6f;
        homebase.resourceCount[alloy] = 1e6f;
        Run(2.1f);
        Assert.True(colonize.colonizeButton.interactable);
        colonize.ColonyUpgradeButtonFunction();
        Assert.Equal(1e6f - colonize.ingredientCountRequired[0, 0], homebase.resourceCount[ore]);
        Assert.True(colonize.colonizeRewardPanel.activeSelf);

        float rate = planets.miningSpeed[0];
        // The mine reward raises the colony to level 1 and multiplies the planet's mining rate by
        // 1.25.
        colonize.ColonyMineUpgrade();
        Assert.Equal("x 1.25", colonize.colonizePanelMineSpeedBonusText.text);
        Assert.Equal("殖民地等级 1", colonize.colonizePlanetLevel.text);
        Assert.Equal(rate * 1.25, planets.miningSpeed[0], 0.001);

        // Requests for planets 2 and then 1 are paid, so planet 1 is selected last. Each Task
        // waits at most 2 s, so the test fails if a button's call does not return in time. Moving
        // right from planet 1 gives 2, and left returns to 1 with the reward panel shown.
        for (int p = 2; p >= 1; p--)
        {
            for (int j = 0; j < colonize.ingredientsRequired[p]; j++) homebase.resourceCount[colonize.ingredient[p, j]] = 1e6f;
            Select(p, s => s.PlanetSelectIntFunction());
            colonize.ColonyUpgradeButtonFunction();
        }
        Assert.True(Task.Run(() => colonize.ColonizeRightButton()).Wait(2000));
        Assert.Equal(2, IntSelect.planetSelectInt);
        Assert.True(Task.Run(() => colonize.ColonizeLeftButton()).Wait(2000));
        Assert.Equal(1, IntSelect.planetSelectInt);
        Assert.True(colonize.colonizeRewardPanel.activeSelf);
    }

    [Fact]
    public void ColonyOfTheBestPlanetKeepsItsLevelOverARestartWithThreeRequestsOpen()
    {
        // Planet 3, the best unlocked, is colonised before the others are upgraded. That leaves
        // three requests open when the game restarts, and its colony level 1 must survive the
        // restart.
        NewGameWithPlanets(4);
        Research(15, 21);
        foreach (int p in new[] { 3, 0, 1, 2 })
        {
            Select(p, s => s.PlanetSelectIntFunction());
            planets.MiningSpeedUpgrade();
            planets.MiningSpeedUpgrade();
            if (p == 3)
            {
                colonize.ColonyUpgradeButtonFunction();
                colonize.ColonyMineUpgrade();
            }
        }
        Assert.Equal(3, colonize.colonizeAvailableRequests);

        Restart();
        Assert.Equal(1, colonize.planetColonyLevel[3]);
    }

    [Fact]
    public void ColonyRequestSizeFollowsThePlanetUpgradeCost()
    {
        // With ore unlocked only up to index 0 and alloy up to 30, a new request for planet 0 must
        // ask 6300 of resource 0 and 18 of its second ingredient.
        NewGameWithPlanets(1);
        Research(21);
        homebase.maxOreUnlocked = 0;
        homebase.maxAlloyUnlocked = 30;
        colonize.p = 0;
        colonize.NewRequest();
        Assert.Equal(0, colonize.ingredient[0, 0]);
        Assert.Equal(6300, colonize.ingredientCountRequired[0, 0]);
        Assert.Equal(18, colonize.ingredientCountRequired[0, 1]);
    }

    [Fact]
    public void SecondRoverScansAndPaysItsReward()
    {
        // Projects 3, 12 and 13 give two rovers: the second tile is unlocked, the third stays
        // locked and both rovers are free ("2/2").
        NewGameWithPlanets(1);
        Research(3, 12, 13);
        Assert.Equal("2/2", rovers.roverTopRightText.text);
        uiManager.RoverPanelOpen();
        Assert.False(rovers.roverTileLock1.activeSelf);
        Assert.True(rovers.roverTileLock2.activeSelf);

        // Pressing the button of an idle rover opens mission selection. The first mission's reward
        // chance shows as 100%, and its base dark matter is the least the claim may pay.
        Select(1, s => s.RoverSelectIntFunction());
        rovers.ScanCompleteButton();
        Assert.True(rovers.roverMissionSelectPanel.activeSelf);
        Assert.Equal("100%", rovers.roverRewardChanceText0[0].text);
        int darkMatter = rovers.roverMissionDarkMatterBase[0];
        Select(0, s => s.RoverMissionSelectIntFunction());
        rovers.ScanStart();
        Assert.True(rovers.roverScanningBool[1]);
        Assert.Equal("1/2", rovers.roverTopRightText.text);

        // The scan start is moved back one second past the time required, so the next frames mark
        // the reward ready, show the red dot and show the done text.
        rovers.roverScanStartTime[1] = rovers.roverScanStartTime[1].AddSeconds(-rovers.roverTimeRequired[1] - 1);
        Run(1.1f);
        Assert.True(rovers.roverRewardReady[1]);
        Assert.True(rovers.roverTopRightRedDotObject.activeSelf);
        Assert.Equal("扫描完成", rovers.roverTimeRemainingText[1].text);

        rovers.ScanCompleteButton();
        Assert.True(rovers.roverRewardPanel.activeSelf);
        // The reward panel's animation is run in 0.01 s frames for 5 s before the claim button
        // must be usable.
        Run(5, 0.01f);
        Assert.True(rovers.roverRewardClaimButton.interactable);
        rovers.RewardClaim();
        Assert.True(homebase.darkMatter >= darkMatter);
        Assert.False(rovers.roverRewardReady[1]);

        Select(0, s => s.RoverSelectIntFunction());
        rovers.ScanCompleteButton();
        // Pressing the button again while rover 0 scans opens the cancel panel. After cancelling
        // and a frame, the rover is idle and shows as ready.
        rovers.ScanStart();
        rovers.ScanCompleteButton();
        Assert.True(rovers.roverCancelPanel.activeSelf);
        rovers.RoverCancel();
        Run(1.1f);
        Assert.False(rovers.roverScanningBool[0]);
        Assert.Equal("准备完毕", rovers.roverTimeRemainingText[0].text);
    }

    [Fact]
    public void RewardPanelShowsEachChanceAndClaimPaysOnlyWonRewards()
    {
        // No planets or consent are needed: one rover is given three fixed rewards. A reward is
        // won when its roll is at most its chance, so 0 ≤ 100 and 30 ≤ 55 win while 80 > 40 loses.
        Research(12);
        IntSelect.roverSelectInt = 0;
        rovers.roverDifficulty[0] = 2;
        int[] bonus = { 0, 3, 12 }, amount = { 7, 1, 1 }, chance = { 100, 55, 40 }, roll = { 0, 30, 80 };
        for (int j = 0; j < 3; j++)
        {
            rovers.roverBonusInt[0, j] = bonus[j];
            rovers.roverRewardAmount[0, j] = amount[j];
            rovers.roverRewardChance[0, j] = chance[j];
            rovers.roverRewardWinPercent[0, j] = roll[j];
            rovers.roverRewardWinBool[0, j] = roll[j] <= chance[j];
        }
        rovers.roverRewardReady[0] = true;

        rovers.ScanCompleteButton();
        // The chance sliders stand at 1 − chance/100, so 55% gives 0.45 and 40% gives 0.6. After
        // the animation, the roll sliders near 1 − roll/100: 0.70 for roll 30 and 0.20 for roll
        // 80.
        Assert.Equal("55%", rovers.roverRewardPanelRewardChanceText[1].text);
        Assert.Equal(0.45f, rovers.roverRewardPanelChanceSlider[1].value, 3);
        Assert.Equal(0.6f, rovers.roverRewardPanelChanceSlider[2].value, 3);
        Run(5, 0.01f);
        Assert.InRange(rovers.roverRewardPanelSlider[1].value, 0.69f, 0.73f);
        Assert.InRange(rovers.roverRewardPanelSlider[2].value, 0.19f, 0.23f);

        // Claiming pays only the two won rewards: 7 dark matter and one free boost 2. The lost
        // third leaves freeManagers[0] at 0.
        rovers.RewardClaim();
        Assert.Equal(7, homebase.darkMatter);
        Assert.Equal(1, Get<Boosts>().freeBoostsRemaining[2]);
        Assert.Equal(0, managers.freeManagers[0]);
    }
}
