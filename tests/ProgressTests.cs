/*
 * These tests cover tasks, achievements, the 24-hour challenge and the tutorial dialogue. They
 * read mostly from the panels' text and button state after calling the panels' update methods or
 * running frames. `ClaimTask` selects a reward slot and then claims it, and the task test shows
 * that the claimed task's chain moves that slot on to its next task. Some tests set `taskReady`
 * entries and counters directly instead of playing up to them, and then call `TaskPanelUpdate` so
 * that the completion checks run again.
 */
using System;
using System.Linq;
using Xunit;

public class ProgressTests : GameTest
{
    private Tasks tasks { get { return Get<Tasks>(); } }
    private Achievements achievements { get { return Get<Achievements>(); } }
    private Challenge challenge { get { return Get<Challenge>(); } }
    private Dialogue dialogue { get { return Get<Dialogue>(); } }

    /// <summary>
    /// Selects planets 0 to count−1 in turn and opens each one's panel, then closes the panel once
    /// at the end.
    /// </summary>
    private void BuyPlanets(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Select(i, s => s.PlanetSelectIntFunction());
            uiManager.PlanetPanelOpen();
        }
        uiManager.PlanetPanelClose();
    }

    private void ClaimTask(int slot)
    {
        Select(slot, s => s.TaskRewardSelectFunction());
        tasks.ClaimReward();
    }

    [Fact]
    public void TasksShowTheirProgressAndAClaimPaysAndBringsTheNextTask()
    {
        AcceptConsent();
        homebase.cash = 1000;
        BuyPlanets(2);
        // The task panel is read after 3.5 s of play. At that point only one task tile is shown,
        // at 0 / 50, with its claim button disabled.
        Run(3.5f);
        tasks.TaskPanelOpen();
        Assert.True(tasks.taskTileObject[0].activeSelf);
        Assert.False(tasks.taskTileObject[1].activeSelf);
        Assert.Equal("收集50块铁矿石", tasks.taskDescriptionText[0].text);
        Assert.Equal("0 / 50", tasks.taskSliderText[0].text);
        Assert.Equal("奖励: $ 100", tasks.taskRewardText[0].text);
        Assert.False(tasks.taskButton[0].interactable);

        // Raising `resourceGatheredTotal[1]` to 50 completes the task. Within 3.1 s the progress
        // reads 50 / 50, the claim button turns on, and the top-right dot counts one claimable
        // task.
        homebase.resourceGatheredTotal[1] = 50;
        Run(3.1f);
        Assert.Equal("50 / 50", tasks.taskSliderText[0].text);
        Assert.True(tasks.taskButton[0].interactable);
        Assert.Equal("1", tasks.topRightTaskIconDotText.text);

        float cash = homebase.cash;
        // Claiming pays the $100 reward, and slot 0 moves to the next task in its chain at 0 / 1.
        // Nothing is left to claim, so the dot hides.
        ClaimTask(0);
        Assert.Equal(cash + 100, homebase.cash);
        Assert.Equal("解锁行星3", tasks.taskDescriptionText[0].text);
        Assert.Equal("0 / 1", tasks.taskSliderText[0].text);
        Assert.False(tasks.taskButton[0].interactable);
        Assert.False(tasks.topRightTaskIconDotObject.activeSelf);
    }

    [Fact]
    public void ClaimsPayCashOrDarkMatterByTheirSlotAndFollowTheChains()
    {
        tasks.taskReady[3] = true;
        // Task 3 completes once a manager is assigned to planet 0. Its reward is 20 dark matter,
        // and claiming it readies task 4 and enables bottom bar button 3.
        planets.managerAssignedBool[0] = true;
        tasks.TaskPanelUpdate();
        ClaimTask(0);
        Assert.Equal(20, homebase.darkMatter);
        Assert.True(tasks.taskReady[4]);
        Assert.True(uiManager.bottomBarButton[3].interactable);

        // Task 4 opens two chains: 5 (slot 0) and 30 (slot 1).
        Get<Projects>().projectUnlockedBool[0] = true;
        // Task 4 is met by the research and resource flags set here. After it, slot 0 holds task
        // 5, which is not yet met, while slot 1 holds task 30, which is already met.
        homebase.resourceGatheredTotal[30] = 1;
        tasks.TaskPanelUpdate();
        ClaimTask(0);
        Assert.True(tasks.taskReady[5] && tasks.taskReady[30]);
        tasks.TaskPanelUpdate();
        Assert.Equal("收集100个铅矿石", tasks.taskDescriptionText[0].text);
        Assert.False(tasks.taskButton[0].interactable);
        Assert.True(tasks.taskButton[1].interactable);
        float cash = homebase.cash;
        ClaimTask(1);
        // Task 30 pays 400 in cash and passes its slot on to task 31.
        Assert.Equal(cash + 400, homebase.cash);
        Assert.True(tasks.taskReady[5] && tasks.taskReady[31]);

        // The last task of a chain brings no next task.
        tasks.taskReady[45] = true;
        homebase.resourceGatheredTotal[75] = 3;
        tasks.TaskPanelUpdate();
        // Claiming slot 2 takes task 45, and neither task 45 nor task 46 is ready afterward, so
        // only two task slots remain in use.
        ClaimTask(2);
        Assert.False(tasks.taskReady[45] || tasks.taskReady[46]);
        tasks.TaskPanelUpdate();
        Assert.Equal(2, tasks.tasksAvailable);

        // Task 84 leads on to the manager tasks from 85, and 16 to 17.
        tasks.taskReady[84] = true;
        Get<Managers>().managersHiredTotal = 10;
        tasks.TaskPanelUpdate();
        // Slot 2 now holds task 84, which needs 10 managers hired. Task 5 is cleared so that slot
        // 0 holds task 16, which needs a mine rate of 25.
        ClaimTask(2);
        tasks.taskReady[5] = false;
        tasks.taskReady[16] = true;
        planets.highestCurrentMineRate = 25;
        tasks.TaskPanelUpdate();
        ClaimTask(0);
        Assert.True(tasks.taskReady[85] && tasks.taskReady[17]);

        // Task 36 asks for a second smelter: the one from research is not enough.
        tasks.taskReady[36] = true;
        // One smelter leaves task 36 incomplete; the check passes only at two.
        Get<Smelting>().smeltersUnlocked = 1;
        tasks.TaskPanelUpdate();
        Assert.False(tasks.taskComplete[36]);
        Get<Smelting>().smeltersUnlocked = 2;
        tasks.TaskPanelUpdate();
        Assert.True(tasks.taskComplete[36]);
    }

    [Fact]
    public void AchievementProgressShowsAndAClaimPaysAndRaisesTheTier()
    {
        AcceptConsent();
        homebase.cash = 10000;
        BuyPlanets(5);
        uiManager.AchievementsPanelOpen();
        // After five planet purchases the first achievement shows "4 / 4", with a reward of 5 dark
        // matter that can be claimed.
        Assert.Equal("4 / 4", achievements.achievementProgressText[0].text);
        Assert.Equal("x 5", achievements.achievementRewardText[0].text);
        Assert.True(achievements.achievementRewardClaimButton[0].interactable);
        Assert.True(achievements.achievementRewardAvailableDot.activeSelf);

        Select(0, s => s.AchievementSelectIntFunction());
        achievements.ClaimAchievementReward();
        Assert.Equal(5, homebase.darkMatter);
        // Claiming pays the 5 and moves the achievement to tier 1. The target rises to 10, the
        // reward to 6, and the button disables until the target is met.
        Assert.Equal(1, achievements.achievementTier[0]);
        Assert.Equal("4 / 10", achievements.achievementProgressText[0].text);
        Assert.Equal("x 6", achievements.achievementRewardText[0].text);
        Assert.False(achievements.achievementRewardClaimButton[0].interactable);

        achievements.GooglePlayPanelOpen();
        // Sign-in does not succeed here, so after a second the panel still shows the signed-out
        // text and the achievements button stays disabled. Calling `ShowGoogleAchievements` while
        // signed out must not stop the panel from closing.
        achievements.SignInManual();
        Run(1.1f);
        Assert.True(achievements.googlePlayPanel.activeSelf);
        Assert.Equal("Not signed in", achievements.googlePlaySignInText.text);
        Assert.Equal("Sign In", achievements.googleSignInButtonText.text);
        Assert.False(achievements.googleAchievementButton.interactable);
        achievements.ShowGoogleAchievements();
        achievements.GooglePlayPanelClose();
        Assert.False(achievements.googlePlayPanel.activeSelf);
    }

    [Fact]
    public void AchievementTiersPayRisingRewardsUpToTheLastAndAreKept()
    {
        // Fifty galaxies sold meets every tier of achievement 7, so the claim button must stay
        // enabled for seven claims in a row.
        Get<Prestige>().galaxiesSold = 50;
        uiManager.AchievementsPanelOpen();
        Select(7, s => s.AchievementSelectIntFunction());
        for (int tier = 0; tier < 7; tier++)
        {
            Assert.True(achievements.achievementRewardClaimButton[7].interactable);
            achievements.ClaimAchievementReward();
        }
        // The seven tiers pay 5 through 11, for 56 dark matter in total.
        Assert.Equal(5 + 6 + 7 + 8 + 9 + 10 + 11, homebase.darkMatter);
        Assert.Equal("完成", achievements.achievementProgressText[7].text);
        Assert.False(achievements.achievementRewardClaimButton[7].interactable);
        Assert.True(achievements.achievementCompleteCoverObject[7].activeSelf);

        // The completed tier, 7, survives a restart.
        Restart();
        Assert.Equal(7, achievements.achievementTier[7]);
    }

    [Fact]
    public void ChallengeSellsTheGalaxyShowsProgressAndPaysByTierWithBadges()
    {
        AcceptConsent();
        homebase.cash = 1000;
        BuyPlanets(1);
        challenge.ChallengeButtonTap();
        Assert.True(challenge.challengeStartPanel.activeSelf);
        challenge.ChallengeStartAreYouSureOpen();
        Assert.True(challenge.challengeStartAreYouSurePanel.activeSelf);
        challenge.StartChallenge();
        // Starting a challenge sells the current galaxy and sets its end 24 hours ahead.
        Assert.Equal(1, Get<Prestige>().galaxiesSold);
        Assert.Equal(24, (challenge.challengeEndTime - DateTime.Now).TotalHours, 1);
        Assert.True(challenge.challengeProgressPanel.activeSelf);

        // With $2 M the challenge is in the $1 M tier, worth 5 dark matter and 1 badge, and the
        // next tier shows 10.
        homebase.cash = 2000000;
        Run(1.1f);
        Assert.StartsWith("23:59:", challenge.progressTimeRemainingText.text);
        Assert.Equal("$ 1 Mil", challenge.currentTierGalaxyValueText.text);
        Assert.Equal("5", challenge.currentTierDarkMatter.text);
        Assert.Equal("1", challenge.currentTierBadges.text);
        Assert.Equal("10", challenge.nextTierDarkMatter.text);

        challenge.ChallengeEndEarlyAreYouSurePanelOpen();
        Assert.True(challenge.challengeEndEarlyAreYouSurePanel.activeSelf);
        // Ending early swaps the end-early button for the reward claim button.
        challenge.ChallengeEnd();
        Assert.False(challenge.challengeEndEarlyAreYouSurePanel.activeSelf);
        Assert.True(challenge.challengeRewardClaimButtonObject.activeSelf);
        Assert.False(challenge.endChallengeEarlyButtonObject.activeSelf);

        challenge.RewardCollect();
        Run(1);
        Assert.Equal(5, homebase.darkMatter);
        Assert.True(challenge.starPanel.activeSelf);
        Assert.True(challenge.starPanelTile[0].activeSelf);
        Assert.Equal("x1", challenge.starPanelStarCountText[0].text);
        Assert.Equal(1, challenge.resourceBadges[0]);
        // One badge on resource 0 raises its actual value to 1.2 times its base value.
        Assert.Equal(homebase.resourceBaseValue[0] * 1.2f, homebase.resourceActualValue[0], 4);
    }

    [Fact]
    public void ChallengeTierFollowsTheValueAtTheEndAndTheCooldownHolds()
    {
        // An end at tier 0 earns no badges and says so.
        challenge.CalculateChallengeReward();
        // With no cash the tier is 0, and collecting shows the star panel's no-badges message.
        Assert.Equal(0, challenge.currentChallengeTier);
        challenge.RewardCollect();
        Run(0.5f);
        Assert.True(challenge.starPanel.activeSelf);
        Assert.True(challenge.starPanelNoResourceStarsTextObject.activeSelf);

        homebase.cash = 3.5e9f;
        challenge.CalculateChallengeReward();
        // At $3.5 B the challenge reaches tier 4, which pays 20 dark matter and 4 badges.
        Assert.Equal(4, challenge.currentChallengeTier);
        Assert.Equal(20, challenge.darkMatterRewardCount);
        Assert.Equal(4, challenge.badgeRewardCount);

        // A challenge whose 24 h have passed ends on its own; the tier stays at the end value.
        challenge.challengeActiveBool = true;
        challenge.challengeEndTime = DateTime.Now.AddSeconds(-1);
        challenge.ChallengeFunctionStart();
        Run(1.1f);
        Assert.True(challenge.challengeRewardReady);
        // The reward is already ready before cash jumps to 1e24, and the tier stays at 4, so the
        // value is fixed when the challenge ends.
        homebase.cash = 1e24f;
        challenge.CalculateChallengeReward();
        Assert.Equal(4, challenge.currentChallengeTier);
        challenge.RewardCollect();
        Assert.Equal(4, challenge.resourceBadges.Sum());
        // After this collect all 4 badges are counted. Resource 0's factor becomes 1.8, against
        // 1.2 for the single badge in the test above.
        Assert.Equal(homebase.resourceBaseValue[0] * 1.8f, homebase.resourceActualValue[0], 4);

        Get<Prestige>().galaxiesSold = 2;
        // The challenge button is still hidden 71 hours after the last finish and shown again at
        // 73, so the cooldown falls between those two.
        challenge.lastChallengeFinishedTime = DateTime.Now.AddHours(-71);
        Run(5.1f);
        Assert.False(challenge.challengeUpperButtonObject.activeSelf);
        challenge.lastChallengeFinishedTime = DateTime.Now.AddHours(-73);
        Run(5.1f);
        Assert.True(challenge.challengeUpperButtonObject.activeSelf);
    }

    [Fact]
    public void TutorialLinesFollowTheFirstStepsWithoutStalling()
    {
        AcceptConsent();
        Run(5);
        // Each tutorial line is compared with the matching `textString` entry, so the test follows
        // the order in which lines appear, not their wording.
        Assert.Equal(dialogue.textString[0], dialogue.dialogueText.text);
        dialogue.TextSkip();
        Run(5);
        Assert.Equal(dialogue.textString[1], dialogue.dialogueText.text);

        // The home planet button unlocks with the first planet purchase, along with bottom bar
        // button 0.
        Assert.False(uiManager.homePlanetButton.interactable);
        Buy(0);
        Assert.True(uiManager.homePlanetButton.interactable);
        Assert.True(uiManager.bottomBarButton[0].interactable);
        Run(5);
        Assert.Equal(dialogue.textString[2], dialogue.dialogueText.text);
        Run(14);
        Assert.Equal(dialogue.textString[3], dialogue.dialogueText.text);
        planets.MiningSpeedUpgrade();
        homebase.resourceCount[0] = 10; // the ships' first loads (trips run on the clock)
        Run(4);
        Assert.Equal(dialogue.textString[4], dialogue.dialogueText.text);

        uiManager.PlanetPanelClose();
        uiManager.ResourcePanelOpen();
        Run(8);
        Assert.Equal(dialogue.textString[5], dialogue.dialogueText.text);
        Select(0, s => s.ResourceSelectIntFunction());
        uiManager.ResourcePanelColorSelect();
        uiManager.resourceSlider.value = 1;
        uiManager.SellResources();
        Run(3);
        Assert.Equal(dialogue.textString[6], dialogue.dialogueText.text);
        Run(6);
        Assert.False(dialogue.dialogueBox.activeSelf);

        // A line queued later plays once the box is free.
        homebase.cash = 1000;
        uiManager.ResourcePanelClose();
        Select(1, s => s.PlanetSelectIntFunction());
        uiManager.PlanetPanelOpen();
        Run(10);
        Assert.True(dialogue.dialogueBox.activeSelf);
        Assert.Equal(dialogue.textString[19], dialogue.dialogueText.text);
    }
}
