/*
 * Drives project research through the same UI steps a player uses: select a project, open its
 * detail panel, let it refresh, then unlock it. The first test follows the cost paid, the projects
 * that open next, what survives a restart and the bonuses granted. The second test writes unlock
 * flags directly and checks which projects become available. The last two check the prestige cost
 * cut and the planets that telescope projects reveal.
 */
using Xunit;

public class ProjectTests : GameTest
{
    /// <summary>
    /// Looked up through Get on every access rather than kept in a field.
    /// </summary>
    Projects projects { get { return Get<Projects>(); } }

    /// <summary>
    /// The helper fails at its assertion if the project's unlock button is not interactable, as it
    /// is not at zero stock, so callers must stock resources first.
    /// </summary>
    void Research(int project)
    {
        Select(project, s => s.ProjectSelectIntFunction());
        uiManager.ProjectDetailPanelOpen();
        // The detail text and button state are read only after this short run, as the test below
        // also does.
        Run(0.2f);
        Assert.True(uiManager.projectDetailUnlockButton.interactable);
        projects.ProjectUnlock();
    }

    [Fact]
    public void ResearchTakesTheCostAndOpensWhatDependsOnIt()
    {
        AcceptConsent();
        Select(0, s => s.PlanetSelectIntFunction());
        uiManager.PlanetUnlock();
        uiManager.ProjectPanelOpen();
        Assert.False(uiManager.projectButtonCover[3].activeSelf);
        Assert.True(uiManager.projectButtonCover[0].activeSelf);

        Select(3, s => s.ProjectSelectIntFunction());
        uiManager.ProjectDetailPanelOpen();
        Run(0.2f);
        Assert.Equal("小行星矿工", uiManager.projectDetailName.text);
        Assert.Equal("0 / 400", uiManager.projectDetailResourceAmountText[0].text);
        Assert.False(uiManager.projectDetailUnlockButton.interactable);

        // Project 3 costs 400 of resource 0 and 100 of resource 1, as the drop from 100000 to
        // 99600 and 99900 shows. The other stocks are set so that the later Research calls, which
        // assert the button is interactable, can pass.
        homebase.resourceCount[0] = 100000;
        homebase.resourceCount[1] = 100000;
        homebase.resourceCount[30] = 5;
        homebase.resourceCount[72] = 5;
        homebase.resourceCount[34] = 20;
        homebase.resourceCount[70] = 10;
        Research(3);
        Assert.Equal(99600, homebase.resourceCount[0]);
        Assert.Equal(99900, homebase.resourceCount[1]);
        Assert.True(projects.projectUnlockedBool[3]);
        Assert.False(uiManager.projectDetailPanel.activeSelf);
        // Researching 3 also opens project 0, whose cover hid its button before.
        Assert.False(uiManager.projectButtonCover[0].activeSelf);
        Restart(); // project 3 alone keeps the alloy tab open
        Assert.True(uiManager.resourcePanelAlloyButton.interactable);

        // Project 0 is researched after the reload, so its button must still be interactable
        // there.
        Research(0);
        Assert.Equal(1, Get<Smelting>().smeltersUnlocked);
        Assert.True(uiManager.resourcePanelAlloyButton.interactable);
        Assert.False(uiManager.projectButtonCover[2].activeSelf);

        // Project 15 comes before 1, as in the second test, where 1 becomes available once 15 is
        // researched.
        Research(15);
        Research(1);
        Assert.True(uiManager.planetObject[6].activeSelf);
        Assert.Equal("$ 15.00K", uiManager.planetPriceText[6].text);

        Research(12);
        float rate = planets.miningSpeed[0];
        Research(18);
        // Project 18 raises planet 0's mining speed by 25%: a rate of 4 would become 5. The
        // comparison uses three decimal places.
        Assert.Equal(rate * 1.25f, planets.miningSpeed[0], 3);
    }

    [Fact]
    public void AProjectOpensWhenAnyOfItsPrerequisitesIsResearched()
    {
        // The flags are written directly, so nothing is paid and only the availability rule is
        // exercised.
        projects.DetermineAvailableProjects();
        Assert.True(projects.projectAvailableBool[3]);
        Assert.True(projects.projectAvailableBool[15]);
        Assert.False(projects.projectAvailableBool[0]);
        Assert.False(projects.projectAvailableBool[1]);
        Assert.False(projects.projectAvailableBool[2]);

        projects.projectUnlockedBool[15] = true;
        projects.projectUnlockedBool[20] = true;
        projects.DetermineAvailableProjects();
        Assert.True(projects.projectAvailableBool[1]);
        Assert.True(projects.projectAvailableBool[34]);
        Assert.False(projects.projectAvailableBool[4]);
        Assert.False(projects.projectAvailableBool[2]);

        projects.projectUnlockedBool[1] = true;
        projects.DetermineAvailableProjects();
        // Project 0 opens here through 1 alone, while the first test opens it through 3 alone;
        // either prerequisite is enough. Project 2 stays closed at all three steps.
        Assert.True(projects.projectAvailableBool[0]);
        Assert.True(projects.projectAvailableBool[4]);
        Assert.False(projects.projectAvailableBool[2]);
    }

    [Fact]
    public void TheStarchartRoomLowersEveryCost()
    {
        var prestige = Get<Prestige>();
        // Reward 6 at level 3 turns project 3's costs of 400 and 100 into 339 and 85. The detail
        // text shows stock over cost, with a stock of 1000 shown as 1.00K.
        prestige.prestigeRewardUnlockedBool[6] = true;
        prestige.prestigeRewardLevel[6] = 3;
        prestige.CalculateRewardBenefits();
        homebase.resourceCount[0] = 1000;
        homebase.resourceCount[1] = 1000;
        uiManager.ProjectPanelOpen();

        Select(3, s => s.ProjectSelectIntFunction());
        uiManager.ProjectDetailPanelOpen();
        Run(0.2f);
        Assert.Equal("1.00K / 339", uiManager.projectDetailResourceAmountText[0].text);
        projects.ProjectUnlock();
        Assert.Equal(1000 - 339, homebase.resourceCount[0]);
        Assert.Equal(1000 - 85, homebase.resourceCount[1]);
    }

    [Fact]
    public void TelescopesSeventeenToNineteenShowThePlanetsAfterSixteens()
    {
        // Qualified with GameTest so the base helper taking several projects is called, not the
        // single-project Research above.
        GameTest.Research(43, 44);
        Assert.True(uiManager.planetObject[52].activeSelf);
        // The expected text is built from the same converter and price table, so this checks only
        // that the planet is shown and that its price uses that format.
        Assert.Equal("$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[52], false, false), uiManager.planetPriceText[52].text);
        GameTest.Research(45, 46);
        Assert.True(uiManager.planetObject[59].activeSelf);
    }
}
