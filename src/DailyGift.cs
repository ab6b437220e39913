/*
 * Runs a seven-day daily reward cycle. Start sets the day to 1 if unset, schedules the next gift
 * 24 hours after the last collection, and starts a coroutine that polls every five seconds. The
 * poll shows the gift button once that time has passed and task 5 is complete. DailyGiftClaim pays
 * the reward for the current day, advances or wraps the day, and restarts the 24-hour wait from
 * the claim time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DailyGift : MonoBehaviour
{
    public SaveLoad saveLoad;
    public Boosts boosts;
    public Planets planets;
    public Homebase homebase;
    public UIManager uiManager;
    public Sounds sounds;
    public Managers managers;
    public Prestige prestige;
    public Tasks tasks;
    public Beacon beacon;

    public int dailyGiftsCollected;
    public int dailyGiftDay;

    public bool dailyGiftReadyBool;

    public System.DateTime dailyGiftLastCollectedTime;
    public System.TimeSpan dailyGiftNextGiftTimespan;
    public System.DateTime dailyGiftNextGiftAvailableTime;

    public GameObject tokenRewardTextObject;
    /// <summary>
    /// Cached so the polling loop reuses one wait object instead of allocating a new one every five
    /// seconds.
    /// </summary>
    public WaitForSeconds timer = new WaitForSeconds(5f);

    void Start()
    {
        // Day 0 means unset; days run 1 to 7 and index dailyGiftCover as day minus 1.
        if(dailyGiftDay == 0)
        {
            dailyGiftDay = 1;
        }
        dailyGiftNextGiftAvailableTime = dailyGiftLastCollectedTime.AddHours(24);
        StartCoroutine("DailyRewardCheckRoutine");
    }

    public IEnumerator DailyRewardCheckRoutine()
    {
        while (true)
        {
            DailyRewardReadyCheck();
            yield return timer;
        }
    }

    public void DailyRewardReadyCheck()
    {
        // Before the first claim, the next time is forced 3 seconds into the past, so the gift
        // becomes ready as soon as task 5 is complete.
        if(dailyGiftsCollected == 0)
        {
            dailyGiftNextGiftAvailableTime = System.DateTime.Now.AddSeconds(-3.0);
        }
        // dailyGiftReadyBool keeps the button from being re-activated on every poll until the gift
        // is claimed.
        if (System.DateTime.Now > dailyGiftNextGiftAvailableTime && !dailyGiftReadyBool && tasks.taskComplete[5])
        {
            dailyGiftReadyBool = true;
            uiManager.dailyGiftButtonObject.SetActive(true);
        }
    }

    public void DailyGiftClaim()
    {
        // The reward is paid for the current day before the day advances; on day 3, for example,
        // it adds 20 dark matter, shows cover 2, and moves to day 4.
        DailyGiftReward();
        if(dailyGiftDay < 7)
        {
            uiManager.dailyGiftCover[dailyGiftDay-1].SetActive(true);
            dailyGiftDay++;
        }
        else
        {
            // On day 7 the day wraps to 1, and StartNewWeek shows cover 6 and then clears all
            // seven covers one by one.
            dailyGiftDay = 1;
            StartCoroutine("StartNewWeek");
        }
        dailyGiftsCollected++;
        sounds.Sound0();
        dailyGiftLastCollectedTime = System.DateTime.Now;
        dailyGiftNextGiftAvailableTime = dailyGiftLastCollectedTime.AddHours(24);
        uiManager.dailyGiftButtonObject.SetActive(false);
        dailyGiftReadyBool = false;
        uiManager.dailyGiftClaimButton.interactable = false;
    }

    public void DailyGiftReward()
    {
        if (dailyGiftDay == 1)
        {
            homebase.darkMatter += 10;
            uiManager.DarkMatterUpdate();
        }

        else if (dailyGiftDay == 2)
        {
            boosts.freeBoostsRemaining[2]++;
        }

        else if (dailyGiftDay == 3)
        {
            homebase.darkMatter += 20;
            uiManager.DarkMatterUpdate();
        }

        else if (dailyGiftDay == 4)
        {
            managers.freeManagers[0]++;
            managers.managersHiredTotal++;
        }

        else if (dailyGiftDay == 5)
        {
            homebase.darkMatter += 30;
            uiManager.DarkMatterUpdate();
        }

        else if (dailyGiftDay == 6)
        {
            boosts.freeBoostsRemaining[0]++;
        }

        else
        {
            // Reached for day 7 and for any other day value.
            homebase.darkMatter += 50;
            uiManager.DarkMatterUpdate();
        }

        if (homebase.disableAdsUnlockedBool)
        {
            beacon.tokens += 25;
        }
    }

    public void DailyGiftFirstTime()
    {
        dailyGiftNextGiftAvailableTime = System.DateTime.Now;
    }

    public void DailyGiftTimeForward()
    {
        // Moving the last collection back 24 hours makes the next available time equal the old
        // collection time, so a gift due a day from now becomes due at once.
        dailyGiftLastCollectedTime = dailyGiftLastCollectedTime.AddHours(-24);
        dailyGiftNextGiftAvailableTime = dailyGiftLastCollectedTime.AddHours(24);
    }

    public IEnumerator StartNewWeek()
    {
        uiManager.dailyGiftCover[6].SetActive(true);
        yield return new WaitForSeconds(1f);
        // Clears covers from index 6 down to 0, 0.2 seconds apart, playing a sound for each.
        for (int i = 6; i >= 0; i--)
        {
            uiManager.dailyGiftCover[i].SetActive(false);
            sounds.Sound1();
            yield return new WaitForSeconds(0.2f);
        }
    }
}
