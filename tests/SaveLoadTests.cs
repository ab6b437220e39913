/*
 * Checks what survives quitting and pausing: the main save file and its backup in saveFolder, the
 * fallbacks when either cannot be read, the credit for time away, each planet's trip, revealed
 * planets after a load, and the reset that deletes both files. Time away is produced without
 * waiting. Away shifts the in-memory dates back between a pause and a resume. EditSave changes the
 * written file before the next Scene.Load.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SaveLoadTests : GameTest
{
    private string MainFile { get { return saveFolder + "/playerInfo.dat"; } }
    private string BackupFile { get { return saveFolder + "/playerInfoBackup.dat"; } }

    /// <summary>Time away as the clock sees it: the last save and every trip date move back.</summary>
    private void Away(double seconds)
    {
        // Moving the dates between the pause and the resume lets the resume count the gap as time
        // away. The loop skips planets that are not unlocked, such as a gap left in the bought
        // sequence.
        PlayerLoop.SendApplicationPause(true);
        saveLoad.oldDate = saveLoad.oldDate.AddSeconds(-seconds);
        for (int p = 0; p <= planets.bestPlanetUnlocked; p++)
        {
            if (!planets.planetUnlocked[p]) continue;
            planets.tripStartDate[p] = planets.tripStartDate[p].AddSeconds(-seconds);
            planets.tripEndDate[p] = planets.tripEndDate[p].AddSeconds(-seconds);
        }
        PlayerLoop.SendApplicationPause(false);
    }

    [Fact]
    public void QuitSavesEveryPartAndTheNextStartLoadsIt()
    {
        AcceptConsent();
        homebase.cash = 1000;
        Buy(0);
        Buy(1);
        planets.MiningSpeedUpgrade();
        uiManager.PlanetResourcePriorityChange1();
        Research(19);
        Get<Music>().MuteMusic();
        // After this run the backup file exists, so a save has already happened before the values
        // below change.
        Run(31, 1f);
        Assert.True(File.Exists(BackupFile));
        // These changes come after that save, so finding them after Restart shows that the save
        // made on quitting holds the latest state.
        planets.planetResourceCount[1, 1] = 42;
        Get<Projects>().Shipments2Unlock();
        Get<Shipments>().shipmentsCompleted = 3;

        Restart();
        Assert.Equal("$ 690", uiManager.cashText.text);
        Assert.True(planets.planetUnlocked[1]);
        Assert.True(Get<Spaceships>().shipSliderObject[1].activeSelf);
        Assert.Equal(2, planets.miningSpeedLevel[1]);
        Assert.Equal(1, planets.planetResourcePriority1[1]);
        Assert.Equal(42, planets.planetResourceCount[1, 1], 0.5);
        Assert.True(Get<Projects>().projectUnlockedBool[19]);
        Assert.True(Get<Shipments>().shipmentUnlocked[1]);
        Assert.Equal(3, Get<Shipments>().shipmentsCompleted);
        Assert.True(Get<Music>().musicMutedBool);
        // The toggle reads off while the music is muted.
        Assert.False(uiManager.musicMuteToggle.isOn);
        // Consent was saved, so the consent panel stays closed after the load.
        Assert.False(homebase.gdprPanel.activeSelf);
    }

    [Fact]
    public void AnUnreadableMainFileFallsBackToTheBackupAndTheNextSaveMendsIt()
    {
        homebase.cash = 1000;
        Buy(0);
        Buy(1);
        Run(31, 1f);
        PlayerLoop.SendApplicationQuit();
        // Only the main file is spoiled. The load takes the backup, which holds the $700 left
        // after buying planets 0 and 1, and shows no error panel.
        File.WriteAllText(MainFile, "broken");

        Scene.Load();
        Assert.Equal("$ 700", uiManager.cashText.text);
        Assert.True(planets.planetUnlocked[1]);
        Assert.False(saveLoad.loadErrorPanel.activeSelf);
        // A pause writes a save, which replaces the broken main file.
        PlayerLoop.SendApplicationPause(true);
        Assert.NotEqual("broken", File.ReadAllText(MainFile));

        PlayerLoop.SendApplicationQuit();
        File.WriteAllText(MainFile, "broken");
        // With both files unreadable, the load shows the error panel instead of starting over.
        File.WriteAllText(BackupFile, "broken");
        Scene.Load();
        Assert.True(saveLoad.loadErrorPanel.activeSelf);

        // With no backup, an unreadable main file starts a new game.
        PlayerLoop.SendApplicationQuit();
        File.WriteAllText(MainFile, "broken");
        File.Delete(BackupFile);
        Scene.Load();
        // A new game begins with $180 and shows the consent panel again.
        Assert.Equal("$ 180", uiManager.cashText.text);
        Assert.True(homebase.gdprPanel.activeSelf);
    }

    [Fact]
    public void TimeAwayIsCreditedAtTheNextStartAndTheWelcomeBackPanelShowsIt()
    {
        homebase.cash = 1e30f;
        // Cash is ample, so planets 0 to 30 are all bought and planet 30 takes part in the
        // time-away credit.
        for (int planet = 0; planet <= 30; planet++)
        {
            Buy(planet);
        }
        PlayerLoop.SendApplicationQuit();
        EditSave(data =>
        {
            // The saved dates move back one hour, so the next load counts 60 minutes away against
            // a 120-minute cap.
            data.oldDate = data.oldDate.AddHours(-1);
            for (int p = 0; p <= 30; p++)
            {
                data.tripStartDate[p] = data.tripStartDate[p].AddHours(-1);
                data.tripEndDate[p] = data.tripEndDate[p].AddHours(-1);
            }
        });

        Scene.Load();
        Assert.True(uiManager.welcomeBackPanel.activeSelf);
        Assert.Equal("60 分钟", uiManager.welcomeBackTimeAwayText.text);
        Assert.Equal("120 分钟", uiManager.welcomeBackMaxIdleTimeText.text);
        // Planet 30 ships its first ore; the second one piles up at the reduced rate.
        int second = planets.planetResourcePriority2[30];
        // Over one hour at the 0.2 rate, the second ore gains its per-second yield times 3600
        // times 0.2, rounded, within 1.5. A yield of 0.5 per second gives 360.
        Assert.Equal(Mathf.Round(planets.planetResourcePerSec[30, second] * 3600 * 0.2f), planets.planetResourceCount[30, second], 1.5);
        Assert.True(homebase.resourceCount[planets.planetResource[30, planets.planetResourcePriority1[30]]] > 0);
        // The trip is restarted after the load instead of being left ended in the past.
        Assert.True(planets.tripEndDate[30] > DateTime.Now);
    }

    [Fact]
    public void TimeAwayEarnsByRateTiersUpToTheCap()
    {
        Buy(0);
        float perSec = planets.planetResourcePerSec[0, 0];
        // Each pair is the time away and its expected credit rate: 10 s at full rate, 100 s at a
        // quarter, and an hour or more at a fifth. Time beyond maxIdleTime is not counted.
        var expected = new[] { (10.0, 1f), (100.0, 0.25f), (3600.0, 0.2f), (36000.0, 0.2f) };
        foreach (var (seconds, rate) in expected)
        {
            // The total spans the homebase stock, the planet's store and the ship's cargo, so ore
            // moved between them during the credit does not change it.
            float before = homebase.resourceCount[0] + planets.planetResourceCount[0, 0] + planets.resourceCountOnShip[0, 0];
            Away(seconds);
            Assert.Equal(rate, saveLoad.idleReducerFraction);
            Assert.Equal((float)Math.Min(seconds, homebase.maxIdleTime), saveLoad.secondsSinceClose, 1f);
            if (seconds >= 3600)
            {
                float after = homebase.resourceCount[0] + planets.planetResourceCount[0, 0] + planets.resourceCountOnShip[0, 0];
                // Example: at 1 per second, an hour at 0.2 adds 720, which must match within 3.
                Assert.Equal(perSec * Math.Min(seconds, homebase.maxIdleTime) * rate, after - before, 3.0);
            }
        }
        // The last absence, 36000 s, went past the cap, so the text shows the capped time with a
        // leading >.
        Assert.Equal(">120 分钟", uiManager.welcomeBackTimeAwayText.text);
    }

    [Fact]
    public void EachPlanetRestartsItsOwnTripAfterTimeAway()
    {
        homebase.cash = 1000;
        Buy(0);
        Buy(2); // planet 1 is skipped: the planet past the gap is credited too
        // Planet 0's trip ends 5 s from now and planet 2's ends 0.5 s from now.
        planets.tripEndDate[0] = DateTime.Now.AddSeconds(5);
        planets.tripEndDate[2] = DateTime.Now.AddSeconds(0.5);
        PlayerLoop.Frame(0.01f);
        // After 2 s away, planet 0's trip still has 3 s left, so it is not restarted and keeps the
        // end that Away moved back by 2 s.
        DateTime planet0End = planets.tripEndDate[0].AddSeconds(-2);

        Away(2);
        Assert.True(planets.tripEndDate[2] > DateTime.Now.AddSeconds(-0.5));
        // Planet 2's trip ended 0.5 s into the 2 s away: the next one has run 1.5 s.
        Assert.Equal(planets.secondsToCompleteTripTotal[2] - 1.5, (planets.tripEndDate[2] - DateTime.Now).TotalSeconds, 0.1);
        Assert.Equal(planet0End, planets.tripEndDate[0]);
        Assert.True(homebase.resourceCount[1] > 0); // of the planets bought, only planet 2 mines it
    }

    [Fact]
    public void LoadShowsThePlanetsResearchRevealed()
    {
        // These projects reveal planets. After Restart, the checks read visibility rebuilt by the
        // load, not the screen from before it.
        Research(1, 4, 9, 10, 11, 26, 27, 28, 29, 37, 47, 44, 46);
        Assert.True(uiManager.planetObject[31].activeSelf);

        Restart();
        Assert.True(uiManager.planetObject[31].activeSelf);
        Assert.True(uiManager.planetObject[33].activeSelf);
        Assert.Equal("$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[31], false, false), uiManager.planetPriceText[31].text);
        Assert.False(uiManager.planetObject[34].activeSelf);
        Assert.False(uiManager.planetObject[44].activeSelf);
        Assert.True(uiManager.planetObject[54].activeSelf && uiManager.planetObject[59].activeSelf);
        Assert.False(uiManager.planetObject[55].activeSelf);
    }

    [Fact]
    public void ResetBringsAFreshGame()
    {
        homebase.cash = 1000;
        Buy(0);
        Buy(1);
        Research(1, 19);
        Run(31, 1f);
        Assert.True(File.Exists(BackupFile));
        // Cargo and the picked-up flag are set by hand so the checks below show that reset clears
        // ship state as well as the files.
        planets.resourceCountOnShip[0, 0] = 4;
        planets.resourcesPickedUpBool[0] = true;

        uiManager.ResetPanelOpen();
        Assert.True(uiManager.resetPanel.activeSelf);
        // Reset closes its panel, deletes both save files and returns the start state: $180, only
        // the first planets shown, and speed levels back to 1.
        saveLoad.Reset();
        Assert.False(uiManager.resetPanel.activeSelf);
        Assert.Equal("$ 180", uiManager.cashText.text);
        Assert.False(File.Exists(MainFile));
        Assert.False(File.Exists(BackupFile));
        Assert.False(planets.planetUnlocked[1]);
        Assert.False(Get<Spaceships>().shipSliderObject[1].activeSelf);
        Assert.False(Get<Projects>().projectUnlockedBool[19]);
        Assert.Equal(1, planets.speedLevel[1]);
        Assert.True(uiManager.planetObject[0].activeSelf);
        Assert.False(uiManager.planetObject[4].activeSelf);
        Assert.Equal(0, planets.resourceCountOnShip[0, 0]);
        Assert.False(planets.resourcesPickedUpBool[0]);

        // One mining loop, not one more per reset.
        Buy(0);
        Run(1);
        // A second mining loop would put about twice the per-second yield in the store, well
        // outside the 15% tolerance.
        Assert.Equal(planets.planetResourcePerSec[0, 0], planets.planetResourceCount[0, 0], planets.planetResourcePerSec[0, 0] * 0.15);
    }
}
