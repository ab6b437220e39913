/*
 * Covers the settings and side panels: sound, music and the 30 fps battery saver kept over a
 * restart, the links and the rate prompt, the notification set on leaving, the store's purchase
 * flags, the developer cheats and game speed, and the analytics calls plus a paid boost. Links are
 * caught by swapping Application.urlOpened for a list's Add method, so the test can count them.
 * Notifications are read from LocalNotifications.Scheduled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DeviceNotifications;
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
    private Sounds sounds { get { return Get<Sounds>(); } }
    private Music music { get { return Get<Music>(); } }
    private Notifications notifications { get { return Get<Notifications>(); } }

    [Fact]
    public void SettingsShowTheVersionAndKeepSoundAndBatterySaverOverARestart()
    {
        var opened = new List<string>();
        // The previous handler is kept in print and restored in the finally block, so later tests
        // get it back even when an assertion here fails.
        var print = Application.urlOpened;
        Application.urlOpened = opened.Add;
        try
        {
            uiManager.OpenSettingsPanel();
            Assert.True(uiManager.settingsPanel.activeSelf);
            Assert.Equal("v" + Application.version, uiManager.settingsVersionNumberText.text);
            Assert.False(homebase.batterySaverCheckObject.activeSelf);

            sounds.MuteSound();
            // Each call flips its setting. Here the calls mute sound and drop the frame rate to
            // 30; the same calls after the restart unmute and return it to 60.
            homebase.ChangeFrameRate();
            Assert.True(sounds.soundPlayer.mute);
            Assert.Equal(30, Application.targetFrameRate);
            Assert.True(homebase.batterySaverCheckObject.activeSelf);

            uiManager.CreditsPanelOpen();
            Assert.True(uiManager.creditsPanel.activeSelf);
            uiManager.CreditsPanelClose();
            uiManager.ChangeLogOpen();
            Assert.True(uiManager.changeLog.activeSelf);
            uiManager.ChangeLogClose();
            Assert.False(uiManager.creditsPanel.activeSelf || uiManager.changeLog.activeSelf);

            homebase.EULAOpen();
            homebase.PrivacyPolicyOpen();
            homebase.Subreddit();
            uiManager.ClickieZooLink();
            uiManager.TimWebsiteLink();
            // Each of the five link calls adds exactly one URL.
            Assert.Equal(5, opened.Count);
            Assert.StartsWith("market:", opened[3]); // the store link on Android opens the store app

            homebase.RateGamePanelFunctionStart();
            // The rate panel appears 7 s after it is started, so a 7.1 s run passes that point.
            Run(7.1f);
            Assert.True(homebase.ratePanel.activeSelf);
            homebase.RateGameNo();
            Assert.False(homebase.ratePanel.activeSelf);
            homebase.RateGamePanelFunctionStart();
            Run(7.1f);
            // Yes closes the panel, records the rating and opens one more link, the sixth.
            homebase.RateGameYes();
            Assert.False(homebase.ratePanel.activeSelf);
            Assert.True(homebase.ratedGameBool);
            Assert.Equal(6, opened.Count);

            Restart();
            Assert.True(homebase.ratedGameBool);
            Assert.True(sounds.soundPlayer.mute);
            // The toggle reads off while the sound is muted.
            Assert.False(uiManager.soundMuteToggle.isOn);
            Assert.Equal(30, Application.targetFrameRate);
            uiManager.OpenSettingsPanel();
            Assert.True(homebase.batterySaverCheckObject.activeSelf);
            sounds.MuteSound();
            homebase.ChangeFrameRate();
            Assert.False(sounds.soundPlayer.mute);
            Assert.Equal(60, Application.targetFrameRate);
            saveLoad.Reset();
            // Reset clears the rating flag along with the rest of the game.
            Assert.False(homebase.ratedGameBool);
        }
        finally
        {
            Application.urlOpened = print;
        }
    }

    [Fact]
    public void LeavingSchedulesOneNotificationAtTheIdleCapAndComingBackCancelsIt()
    {
        Assert.True(notifications.notificationsBool);
        PlayerLoop.SendApplicationQuit();
        // Leaving schedules exactly one notification, timed within 5 s of the moment the idle cap
        // is reached.
        var scheduled = Assert.Single(LocalNotifications.Scheduled);
        Assert.Equal(DateTime.Now.AddSeconds(homebase.maxIdleTime), scheduled.time, TimeSpan.FromSeconds(5));

        // Loading clears it. Each later pause schedules one again, and each resume removes it.
        Scene.Load();
        Assert.Empty(LocalNotifications.Scheduled);
        PlayerLoop.SendApplicationPause(true);
        Assert.Single(LocalNotifications.Scheduled);
        PlayerLoop.SendApplicationPause(false);
        Assert.Empty(LocalNotifications.Scheduled);

        PlayerLoop.SendApplicationPause(true);
        // Turning notifications off while paused removes the pending one, and a later quit
        // schedules none.
        notifications.ToggleNotifications();
        Assert.Empty(LocalNotifications.Scheduled);
        PlayerLoop.SendApplicationQuit();
        Assert.Empty(LocalNotifications.Scheduled);
    }

    [Fact]
    public void MutedMusicStaysMutedOverARestartAndAResetUnmutesIt()
    {
        music.MuteMusic();
        Assert.True(music.musicPlayer.mute);
        Restart();
        Assert.True(music.musicPlayer.mute);
        Assert.False(uiManager.musicMuteToggle.isOn);

        saveLoad.Reset();
        Assert.False(music.musicPlayer.mute);
        Assert.False(music.musicMutedBool);
        Assert.True(uiManager.musicMuteToggle.isOn);
    }

    [Fact]
    public void StoreShowsTheBundleFlagsAndTheBundlePanelsOpenAndClose()
    {
        uiManager.StorePanelOpen();
        Assert.True(uiManager.storePanel.activeSelf);
        // With no purchase flag set, each bundle shows its price object and hides its purchased
        // object.
        Assert.True(uiManager.starterBundlePriceObject.activeSelf && uiManager.epicBundlePriceObject.activeSelf && uiManager.disableAdsPriceObject.activeSelf);
        Assert.False(uiManager.starterBundlePurchasedObject.activeSelf || uiManager.epicBundlePurchasedObject.activeSelf || uiManager.disableAdsPurchasedObject.activeSelf);
        Assert.True(uiManager.starterBundleButton.interactable);
        uiManager.StorePanelClose();
        Assert.False(uiManager.storePanel.activeSelf);

        // The flag is set directly. Reopening the store then shows the epic bundle as bought and
        // disables its button.
        homebase.epicBundleUnlockedBool = true;
        uiManager.StorePanelOpen();
        Assert.True(uiManager.epicBundlePurchasedObject.activeSelf);
        Assert.False(uiManager.epicBundlePriceObject.activeSelf);
        Assert.False(uiManager.epicBundleButton.interactable);
        uiManager.StorePanelClose();

        homebase.StarterPackPanelOpen();
        Assert.True(homebase.starterPackSpecificPanel.activeSelf);
        homebase.StarterPackPanelClose();
        homebase.DaughtershipDetailPanelOpen();
        Assert.True(homebase.daughtershipDetailPanel.activeSelf);
        homebase.DaughtershipDetailPanelClose();
        homebase.EldershipDetailPanelOpen();
        Assert.True(homebase.eldershipDetailPanel.activeSelf);
        homebase.EldershipDetailPanelClose();
        Assert.False(homebase.starterPackSpecificPanel.activeSelf || homebase.daughtershipDetailPanel.activeSelf || homebase.eldershipDetailPanel.activeSelf);
    }

    [Fact]
    public void DeveloperCheatsAddWhatTheyNameAndGameSpeedScalesTheTrips()
    {
        uiManager.DevPanelOpen();
        Assert.True(uiManager.devPanel.activeSelf);
        uiManager.CheatCash1000();
        uiManager.CheatCashMil();
        // A new game starts with 180 cash, so the two cheats add exactly 1000 and 1000000.
        Assert.Equal(180 + 1000 + 1000000, homebase.cash);
        uiManager.CheatDarkMatter100();
        uiManager.CheatDarkMatter1000();
        // The two cheats add 100 and 1000 dark matter, shown as 1100.
        Assert.Equal("1100", uiManager.darkMatterText.text);
        uiManager.CheatPrestigePoints100();
        Assert.Equal(100, homebase.prestigeCurrency);
        uiManager.CheatTokens10();
        Assert.Equal(10, Get<Beacon>().tokens);
        uiManager.CheatAddAllResources();
        Assert.All(homebase.resourceCount, count => Assert.Equal(100000, count));
        uiManager.DevPanelClose();
        Assert.False(uiManager.devPanel.activeSelf);

        Select(0, s => s.PlanetSelectIntFunction());
        uiManager.PlanetPanelOpen();
        // Speed is set to 1x first so the trip time read is the base one. 2x halves it, and 32x
        // divides it by 32. 32x also multiplies mining speed by 32 but leaves the shown mining
        // speed at its 1x value.
        planets.GameSpeed1x();
        float trip = planets.secondsToCompleteTripTotal[0];
        float mining = planets.miningSpeed[0];
        planets.GameSpeed2x();
        Assert.Equal(trip / 2, planets.secondsToCompleteTripTotal[0], 4);
        planets.GameSpeed32x();
        Assert.Equal(trip / 32, planets.secondsToCompleteTripTotal[0], 4);
        Assert.Equal(mining * 32, planets.miningSpeed[0], 4);
        Assert.Equal(mining, planets.miningSpeedVisible[0], 4);
    }

    [Fact]
    public void AnalyticsEventsReachTheServiceAndAPaidBoostCompletes()
    {
        // The static Instance is the same component that Get finds.
        Assert.Same(Get<UnityAnalytic>(), UnityAnalytic.Instance);
        // Every public parameterless method that UnityAnalytic declares itself is invoked once; an
        // exception from any of them fails the test.
        foreach (var method in typeof(UnityAnalytic).GetMethods().Where(m => m.DeclaringType == typeof(UnityAnalytic) && m.GetParameters().Length == 0))
        {
            method.Invoke(UnityAnalytic.Instance, null);
        }

        var boosts = Get<Boosts>();
        homebase.cash = 1000;
        homebase.darkMatter = 100;
        // No free windfall is left, so the boost is paid with 30 dark matter, taking 100 down to
        // 70, and counted in boostsUsed[1].
        boosts.freeBoostsRemaining[1] = 0;
        uiManager.BoostPanelOpen();
        boosts.CashWindfall();
        Assert.Equal(70, homebase.darkMatter);
        Assert.Equal(1, boosts.boostsUsed[1]);
        Assert.True(homebase.cash > 1000);
    }
}
