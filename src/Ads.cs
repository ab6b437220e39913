/*
 * Offers the player a timed reward, paid in cash or dark matter, that is unlocked by an optional
 * rewarded video. A coroutine started in Start checks every 20 seconds, and when the conditions
 * hold, TriggerAd picks the reward type and shows the open button. AdPanelOpen fixes the reward
 * and shows either the watch and decline buttons or, when ads are disabled, a claim button. A
 * finished video swaps in the claim button through HandleShowResult, and ClaimReward pays,
 * restarts the cooldown and grants one beacon token. The same video call also serves boosts, which
 * are told apart by adStartedFromBoost.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System;

public class Ads : MonoBehaviour {

    public Homebase homebase;
    public Planets planets;
    public UIManager uiManager;
    public Sounds sounds;
    public Boosts boosts;
    public Beacon beacon;
    public GameObject adPanel; //see "uimanager.ad panel open"
    public bool adPanelOpenBool;
    public bool storeOpenedFromAdPanel;
    public Text rewardText;
    public GameObject adOpenButton; //see "uimanager.closeui"
    public GameObject yesObject;
    public GameObject noObject;
    public GameObject claimObject;
    /// <summary>
    /// Computed once in AdPanelOpen and paid unchanged by ClaimReward when the reward is cash.
    /// </summary>
    public float rewardAmount;
    public GameObject disableAdsButtonObject;
    /// <summary>
    /// Start of the 2400-second cooldown checked in AdCheckerFunction, set on both claim and
    /// decline. If never assigned it holds DateTime.MinValue, so the first check passes the time
    /// test at once.
    /// </summary>
    public DateTime lastAdWatchedDate;
    public int adsWatched;
    public GameObject cashRewardObject;
    public GameObject darkMatterRewardObject;
    public bool rewardIsDarkMatterBool;
    public GameObject normalAdTextObject;
    public GameObject disableAdsTextObject;
    public Text disableAdsText;
    public GameObject adErrorPanel;
    /// <summary>
    /// When true, a finished video is handed to boosts.AdBoostContinue instead of unlocking the
    /// claim button; each outcome of a show attempt leaves it false.
    /// </summary>
    public bool adStartedFromBoost;
    /// <summary>
    /// One wait object, created once and reused on every pass of the AdCheckerFunction loop.
    /// </summary>
    public WaitForSeconds AdCheckTimer = new WaitForSeconds(20f);

    void Start() {
        // Started by name, so renaming AdCheckerFunction breaks this call without any compile
        // error.
        StartCoroutine("AdCheckerFunction");
    }

    public void AdPanelOpen() {

        sounds.Sound0();
        
        adPanel.SetActive(true);
        adPanelOpenBool = true;

        if (!rewardIsDarkMatterBool) {

            cashRewardObject.SetActive(true);
            darkMatterRewardObject.SetActive(false);

            // Refreshes galaxyTotalValue first so the reward tracks the current galaxy rather than
            // an older total.
            homebase.CalculateGalaxyTotalValue();
            // The reward is 2.4% of galaxy value, raised 1.7x while bestPlanetUnlocked is below 3
            // and 1.4x when it is exactly 3. For example, a value of 10,000 with best planet 2
            // gives 240 x 1.7 = 408.
            rewardAmount = homebase.galaxyTotalValue * 0.024f;
            if (planets.bestPlanetUnlocked < 3) {
                rewardAmount *= 1.7f;
            }
            else if (planets.bestPlanetUnlocked < 4) {
                rewardAmount *= 1.4f;
            }
            rewardText.text = "$" + Converter.Instance.GetNumberIntoString(rewardAmount, false, false);

        }
        else {

            cashRewardObject.SetActive(false);
            darkMatterRewardObject.SetActive(true);

        }

        // With ads disabled the video step is skipped and the claim button shows straight away.
        if (!homebase.disableAdsUnlockedBool) {

            yesObject.SetActive(true);
            noObject.SetActive(true);
            normalAdTextObject.SetActive(true);
            claimObject.SetActive(false);
            disableAdsTextObject.SetActive(false);
            disableAdsButtonObject.SetActive(true);
        }
        else {

            yesObject.SetActive(false);
            noObject.SetActive(false);
            normalAdTextObject.SetActive(false);
            claimObject.SetActive(true);
            disableAdsTextObject.SetActive(true);
            disableAdsButtonObject.SetActive(false);

        }

        adOpenButton.SetActive(false);

    }

    public void AdPanelClose() {

        sounds.Sound1();

        adPanel.SetActive(false);
        adPanelOpenBool = false;

        if (!rewardIsDarkMatterBool) {
            //analytics ad cash reward no
            UnityAnalytic.Instance.VideoAdCashRewardNo();
        }
        else {
            //analytics ad dm reward no
            UnityAnalytic.Instance.VideoAdDMRewardNo();
        }

        // Declining also restarts the 40-minute cooldown, so the offer does not come straight
        // back.
        lastAdWatchedDate = System.DateTime.Now;

    }

    public void TriggerAd() {

        // Range on ints excludes the top, giving 0 to 99, so 0 to 69 pick cash (70%) and 70 to 99
        // pick dark matter (30%).
        int adDarkMatterInt = UnityEngine.Random.Range(0, 100);
        if(adDarkMatterInt < 70) {
            rewardIsDarkMatterBool = false;
        }
        else {
            rewardIsDarkMatterBool = true;
        }
        // Only the button appears here; the panel and its reward are set up when the player taps
        // it and AdPanelOpen runs.
        adOpenButton.SetActive(true); //see "UIManager. Close UI"
    }

    public IEnumerator AdCheckerFunction() {

        // A 4-second delay before the first check after start.
        yield return new WaitForSeconds(4);

        for (;;) {
            // An offer needs 2400 s (40 min) since the last claim or decline, a ready video or ads
            // disabled, and more than two planets. It then has a 34% chance (66 to 99) on each 20
            // s check. None is made while the panel is open, so the reward shown is the one paid.
            if (System.DateTime.Now > lastAdWatchedDate.AddSeconds(2400) && !adPanel.activeSelf) {
                // With ads disabled no video is needed, so readiness is not required.
                if (Advertisement.IsReady("rewardedVideo") || homebase.disableAdsUnlockedBool) {
                    if (homebase.planetsUnlocked > 2) {
                        int adChanceInt = UnityEngine.Random.Range(0, 100);
                        if (adChanceInt > 65) {
                            TriggerAd();
                        }
                    }
                }
            }
           
            yield return AdCheckTimer;
        }
        
    }

    public void ShowRewardedAd() {

        // If no video is ready, the error panel shows and the boost flag is cleared, so a later
        // panel video is not taken for a boost.
        if (Advertisement.IsReady("rewardedVideo")) {
            var options = new ShowOptions
            {
                resultCallback = HandleShowResult
            };
            Advertisement.Show("rewardedVideo", options);
        }
        else {
             adErrorPanel.SetActive(true);
            adStartedFromBoost = false;
         }

    }

    void HandleShowResult(ShowResult result) {
        switch (result) {
            // For a panel video this only swaps the buttons; nothing is paid until the player taps
            // claim.
            case ShowResult.Finished:
                if (adStartedFromBoost) {
                    adStartedFromBoost = false;
                    boosts.AdBoostContinue();
                }
                else {
                    yesObject.SetActive(false);
                    noObject.SetActive(false);
                    claimObject.SetActive(true);
                    disableAdsButtonObject.SetActive(false);
                }
               
                break;
            // A skipped video pays nothing and leaves the panel's yes and no buttons in place.
            case ShowResult.Skipped:
                adStartedFromBoost = false;
                break;
            case ShowResult.Failed:
                adErrorPanel.SetActive(true);
                adStartedFromBoost = false;
                break;
        }
    }

    public void ClaimReward() {

        sounds.Sound2();

        // Cash pays the amount fixed when the panel opened; dark matter pays a flat 4 whatever the
        // galaxy value.
        if (!rewardIsDarkMatterBool) {
            homebase.cash += rewardAmount;
            uiManager.CashUpdate();
            //analytics ad reward claimed
            UnityAnalytic.Instance.VideoAdCashRewardYes();
        }
        else {
            homebase.darkMatter += 4;
            uiManager.DarkMatterUpdate();
            //analytics ad reward claimed
            UnityAnalytic.Instance.VideoAdDMRewardYes();
        }
        
        lastAdWatchedDate = DateTime.Now;
        adPanel.SetActive(false);
        if (!homebase.disableAdsUnlockedBool) {
            // Counted only when a video was actually required.
            adsWatched++;
        }
       
        // Each claim grants a beacon token, with or without ads disabled; the animation itself
        // runs only when the beacon project is unlocked.
        beacon.tokens++;
        beacon.TokenEarnedAnimationStart();

    }

    public void StoreOpenFromAdPanelChange() {

        storeOpenedFromAdPanel = true;

    }

}
