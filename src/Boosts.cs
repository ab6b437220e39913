/*
 * Runs five boosts: time warp, cash windfall, planet boost, production boost and ad boost. It also
 * polls Tapjoy for currency and credits it as dark matter. Each paid boost uses up a free use from
 * freeBoostsRemaining if one is left; otherwise it subtracts that boost's boostCost from
 * homebase.darkMatter, then raises boostsUsed and the totals. Timed boosts store a start date and
 * run a coroutine that checks it once per second until 300 or 3600 seconds have passed, then undo
 * their effect and restore the boost panel. Planet recalculations point the shared
 * IntSelect.planetSelectInt at the boosted planet and restore it afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.Advertisements;
using TapjoyUnity;

public class Boosts : MonoBehaviour
{
    public Homebase homebase;
    public UIManager uiManager;
    public Planets planets;
    public SaveLoad saveLoad;
    public Shipments shipments;
    public Sounds sounds;
    public Smelting smelting;
    public Crafting crafting;
    public Dialogue dialogue;
    public Ads ads;
    public Beacon beacon;

    public int[] boostCost;
    /// <summary>
    /// Per-boost use counters indexed like the section comments below; BoostsUsedTotalCalc sums
    /// only indices 0 to 3, so ad boost uses raise boostsUsed[4] but not boostsUsedTotal.
    /// </summary>
    public int[] boostsUsed;
    public float darkMatterSpentOnBoosts;
    public int boostsUsedTotal;

    //0 Time Warp
    public GameObject timeWarpPanelObject;
    public Image timeWarpImage;
    public Text timeWarpText;
    /// <summary>
    /// True only while TimeWarpCalcs runs saveLoad.IdleCalcs and moves the timers forward; it is
    /// reset at the end of that method.
    /// </summary>
    public bool timeWarpActiveBool;

    //1 Cash Windfall
    public float cashWindfallAmount;


    //2 Planets Boost
    public int[] boostMiningSpeedBonus;
    public int[] boostShipSpeedBonus;
    public int[] boostCargoBonus;
    public bool planetBoostSelectActive;
    public bool planetBoostActive;
    public DateTime planetBoostStartDate;
    /// <summary>
    /// Index of the boosted planet, kept so the timer coroutine resets the right planet even after
    /// the player selects another one.
    /// </summary>
    public int planetBoostedInt;
    public GameObject selectPlanetToBoostTextObject;
    /// <summary>
    /// Holds the player's current planet selection while IntSelect.planetSelectInt is pointed at
    /// the boosted planet for a recalculation.
    /// </summary>
    public int planetBoostTempInt;

    public TimeSpan planetBoostTimeLeft;
    /// <summary>
    /// Set when a saved planet boost had already expired on load; cleared in this class only when
    /// PlanetBoostFunction finishes.
    /// </summary>
    public bool planetBoostPartialCalcRequired;
    public TimeSpan planetBoostSecUsed;
    public float planetBoostSecRemainingBeforeClosed;

    //3 Production Boost
    public bool productionBoostActive;
    public DateTime productionBoostStartDate;

    public TimeSpan productionBoostTimeLeft;
    public bool productionBoostPartialCalcRequired;
    public TimeSpan productionBoostSecUsed;
    public float productionBoostSecRemainingBeforeClosed;

    //4 Ad Boost
    public bool adBoostActive;
    public DateTime adBoostStartDate;
    public TimeSpan adBoostTimeLeft;
    public float adBoostSecRemainingBeforeClosed;
    public GameObject adBoostTopRightButtonObject;
    public GameObject adBoostAlwaysActiveTextObject;

    /// <summary>
    /// Free uses per boost index; while an entry is above zero, a use decrements it instead of
    /// charging dark matter.
    /// </summary>
    public int[] freeBoostsRemaining;

    // TapJoy Fields
    public GameObject tapjoyNoInternetPanel;
    public int i;
    /// <summary>
    /// One shared one-second wait reused on every tick by all three timer coroutines, so no new
    /// wait object is made per tick.
    /// </summary>
    public WaitForSeconds timer0 = new WaitForSeconds(1f);


    void Start()
    {
        // Balance polling starts once and keeps running for as long as this component runs
        // coroutines.
        StartCoroutine("TapjoyBalanceCheckFunction");
    }

    /// <summary>
    /// Content for the placement named Offer Wall is requested only if it is not already loaded.
    /// </summary>
    public void TapjoyReadyCheck()
    {
        TJPlacement offerWallPlacement = TJPlacement.CreatePlacement("Offer Wall");
        if (!offerWallPlacement.IsContentReady())
        {
            // Request the offer wall content.
            offerWallPlacement.RequestContent();
        }
    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable means balance responses are handled only
        // while this component is enabled, and the handler does not stay attached to the static
        // event after it is disabled.
        Tapjoy.OnGetCurrencyBalanceResponse += HandleGetCurrencyBalanceResponse;
    }

    void OnDisable()
    {
        Tapjoy.OnGetCurrencyBalanceResponse -= HandleGetCurrencyBalanceResponse;
    }

    /// <summary>
    /// Credits the whole Tapjoy balance as dark matter, then spends the same amount on Tapjoy so
    /// the next poll does not credit it again. For example, a balance of 25 adds 25 dark matter and
    /// calls SpendCurrency(25). A balance of zero or less does nothing, and currencyName is
    /// ignored.
    /// </summary>
    public void HandleGetCurrencyBalanceResponse(string currencyName, int balance)
    {
        if (balance > 0)
        {
            homebase.darkMatter += balance;
            uiManager.DarkMatterUpdate();

            SpendBalance(balance);
        }
    }

    public void SpendBalance(int balance)
    {
        Tapjoy.SpendCurrency(balance);
    }

    /// <summary>
    /// Every 3 seconds, and only while Tapjoy reports a connection, a balance request is sent; the
    /// answer arrives later through HandleGetCurrencyBalanceResponse.
    /// </summary>
    public IEnumerator TapjoyBalanceCheckFunction()
    {
        while (true)
        {
            if (Tapjoy.IsConnected == true)
            {
                Tapjoy.GetCurrencyBalance();
            }

            yield return new WaitForSeconds(3f);
        }
    }







    /// <summary>
    /// Sets the prices, resets every planet multiplier to 1 and resumes saved boosts. The ad boost
    /// costs 0 because it is obtained by watching an ad. When ads are disabled, the ad boost is
    /// forced active and its timer coroutine is not started, so it never expires.
    /// </summary>
    public void BoostInitialization()
    {
        boostCost[0] = 40;
        boostCost[1] = 30;
        boostCost[2] = 20;
        boostCost[3] = 40;
        boostCost[4] = 0;

        boostMiningSpeedBonus = new int[60];
        boostShipSpeedBonus = new int[60];
        boostCargoBonus = new int[60];

        for (int i = 0; i < 60; i++)
        {
            boostMiningSpeedBonus[i] = 1;
            boostShipSpeedBonus[i] = 1;
            boostCargoBonus[i] = 1;
        }

        // Resumes the production timer from its saved start date.
        if (productionBoostActive == true)
        {
            ProductionBoostFunctionStart();
        }

        if (homebase.disableAdsUnlockedBool == true)
        {
            adBoostActive = true;
        }

        if (adBoostActive == true)
        {
            adBoostTopRightButtonObject.SetActive(true);
            if (homebase.disableAdsUnlockedBool == false)
            {
                AdBoostFunctionStart();
            }
        }

        BoostsUsedTotalCalc();
    }

    public void TimeWarp()
    {
        sounds.Sound0();
        StartCoroutine("TimeWarpImageFade");
    }

    /// <summary>
    /// Shows the panel and fades it in over 0.5 s. The time skip is applied at full opacity, the
    /// panel holds for 1 s, then fades out over 0.5 s and is hidden, about 2 s in all.
    /// </summary>
    public IEnumerator TimeWarpImageFade()
    {
        timeWarpPanelObject.SetActive(true);
        timeWarpImage.CrossFadeAlpha(255f, .5f, false);
        timeWarpText.CrossFadeAlpha(255f, .5f, false);
        yield return new WaitForSeconds(.5f);
        TimeWarpCalcs();
        yield return new WaitForSeconds(1f);
        timeWarpImage.CrossFadeAlpha(0f, .5f, false);
        timeWarpText.CrossFadeAlpha(0f, .5f, false);
        yield return new WaitForSeconds(.5f);
        timeWarpPanelObject.SetActive(false);
    }

    /// <summary>
    /// Pays for the boost, then simulates one idle hour and pulls the shipment, smelter and crafter
    /// timers one hour earlier.
    /// </summary>
    public void TimeWarpCalcs()
    {
        if (freeBoostsRemaining[0] > 0)
        {
            freeBoostsRemaining[0]--;
        }
        else
        {
            homebase.darkMatter -= boostCost[0];
            UnityAnalytic.Instance.BoostBought0();
        }
        uiManager.DarkMatterUpdate();

        // Dating the last save an hour back makes IdleCalcs compute 3600 seconds of offline
        // progress.
        saveLoad.oldDate = DateTime.Now.AddSeconds(-3600);
        timeWarpActiveBool = true;
        saveLoad.IdleCalcs();

        boostsUsed[0]++;
        BoostsUsedTotalCalc();
        darkMatterSpentOnBoosts += boostCost[0];
        // Only the three shipment slots that are unlocked and still waiting have their next date
        // moved an hour earlier.
        for (int i = 0; i < 3; i++)
        {
            if (shipments.shipmentUnlocked[i] == true && shipments.shipmentAvailable[i] == false)
            {
                shipments.nextShipmentAvailableDate[i] = shipments.nextShipmentAvailableDate[i].AddSeconds(-3600);
            }
        }
        uiManager.BoostPanelUpdate();
        for (int i = 0; i < smelting.smeltersUnlocked; i++)
        {
            // A smelter is shortened only if at least an hour remains, going by the timespanLeft
            // it last computed: 4000 s left becomes 400 s, while 1800 s left stays unchanged.
            if (smelting.timespanLeft[i].TotalSeconds >= 3600)
            {
                smelting.smelterEndDate[i] = smelting.smelterEndDate[i].AddSeconds(-3600);
            }
        }
        // Crafting uses the same one-hour rule, bounded by its own smeltersUnlocked count.
        for (int i = 0; i < crafting.smeltersUnlocked; i++)
        {
            Debug.Log("time left = " + crafting.timespanLeft[i].TotalSeconds);
            if (crafting.timespanLeft[i].TotalSeconds >= 3600)

            {
                Debug.Log("old end date = " + crafting.smelterEndDate[i]);

                crafting.smelterEndDate[i] = crafting.smelterEndDate[i].AddSeconds(-3600);

                Debug.Log("new end date = " + crafting.smelterEndDate[i]);

            }
        }

        timeWarpActiveBool = false;
    }

    /// <summary>
    /// Adds the fixed cashWindfallAmount after paying, then refreshes the cash and boost panels.
    /// </summary>
    public void CashWindfall()
    {
        sounds.Sound0();

        if (freeBoostsRemaining[1] > 0)
        {
            freeBoostsRemaining[1]--;
        }
        else
        {
            homebase.darkMatter -= boostCost[1];
            UnityAnalytic.Instance.BoostBought1();
        }
        uiManager.DarkMatterUpdate();

        homebase.cash += cashWindfallAmount;
        uiManager.CashUpdate();
        uiManager.BoostPanelUpdate();

        boostsUsed[1]++;
        BoostsUsedTotalCalc();
        darkMatterSpentOnBoosts += boostCost[1];
    }

    /// <summary>
    /// Enters planet selection mode: panels close, the prompt appears and locked planets' buttons
    /// are disabled. PlanetsBoostStart or PlanetBoostCancel ends the mode and re-enables all planet
    /// buttons.
    /// </summary>
    public void PlanetsBoost()
    {

        uiManager.CloseAll();
        selectPlanetToBoostTextObject.SetActive(true);
        planetBoostSelectActive = true;
        for (int j = 0; j < planets.planetButton.Length; j++)
        {
            if (!planets.planetUnlocked[j])
            {
                planets.planetButton[j].interactable = false;
            }
        }
    }

    /// <summary>
    /// Pays, takes the currently selected planet as the boosted one, applies the 10/5/5
    /// multipliers, recalculates that planet and starts the 5-minute timer from now.
    /// </summary>
    public void PlanetsBoostStart()
    {

        sounds.Sound0();
        if (freeBoostsRemaining[2] > 0)
        {
            freeBoostsRemaining[2]--;
        }
        else
        {
            homebase.darkMatter -= boostCost[2];
            UnityAnalytic.Instance.BoostBought2();
        }
        uiManager.DarkMatterUpdate();
        boostsUsed[2]++;
        BoostsUsedTotalCalc();
        darkMatterSpentOnBoosts += boostCost[2];
        planetBoostSelectActive = false;
        planetBoostActive = true;
        planetBoostedInt = IntSelect.planetSelectInt;
        selectPlanetToBoostTextObject.SetActive(false);
        boostMiningSpeedBonus[planetBoostedInt] = 10;
        boostShipSpeedBonus[planetBoostedInt] = 5;
        boostCargoBonus[planetBoostedInt] = 5;

        planetBoostTempInt = IntSelect.planetSelectInt;
        // The planet calculations read the shared selection, so it is pointed at the boosted
        // planet and restored once they are done.
        IntSelect.planetSelectInt = planetBoostedInt;

        planets.SinglePlanetCalc();
        planets.RecalculateSpecificRouteTimer();
        planets.SinglePlanetValuePerSec();
        planets.RecalculateSpecificRouteTimer();

        IntSelect.planetSelectInt = planetBoostTempInt;
        planetBoostStartDate = DateTime.Now;
        StartCoroutine("PlanetBoostFunction");

        for (int j = 0; j < planets.planetButton.Length; j++)
        {
            planets.planetButton[j].interactable = true;
        }
        planets.c = planetBoostedInt;
        planets.PlanetMaxSpeedCheck();
    }

    /// <summary>
    /// Hides the boost's cost and shows its timer text, then checks once per second. On the first
    /// tick more than 300 s after planetBoostStartDate, it resets the multipliers to 1, restores
    /// the button, recalculates the planet and stops. Because it measures from the stored date, a
    /// restart after loading only runs out the remaining time: a boost started at 12:00:00 ends on
    /// the first tick after 12:05:00.
    /// </summary>
    public IEnumerator PlanetBoostFunction()
    {
        uiManager.boostCostObject[2].SetActive(false);
        uiManager.planetBoostTimeTextObject.SetActive(true);
        while (true)
        {

            if (DateTime.Now > planetBoostStartDate.AddSeconds(300)) // 300 is 5 minutes
            {
                planetBoostActive = false;
                boostMiningSpeedBonus[planetBoostedInt] = 1;
                boostShipSpeedBonus[planetBoostedInt] = 1;
                boostCargoBonus[planetBoostedInt] = 1;
                uiManager.boostCostObject[2].SetActive(true);
                uiManager.planetBoostTimeTextObject.SetActive(false);
                uiManager.boostButton[2].interactable = true;

                planetBoostTempInt = IntSelect.planetSelectInt;
                IntSelect.planetSelectInt = planetBoostedInt;
                planets.SinglePlanetCalc();
                planets.RecalculateSpecificRouteTimer();
                planets.SinglePlanetValuePerSec();
                IntSelect.planetSelectInt = planetBoostTempInt;

                planetBoostPartialCalcRequired = false;
                yield break;
            }
            yield return timer0;
        }
    }

    public void StartPlanetBoostFunction()
    {
        StartCoroutine("PlanetBoostFunction");
    }

    /// <summary>
    /// Leaves selection mode without charging anything and re-enables all planet buttons.
    /// </summary>
    public void PlanetBoostCancel()
    {
        sounds.Sound1();
        selectPlanetToBoostTextObject.SetActive(false);
        planetBoostSelectActive = false;

        for (int j = 0; j < planets.planetButton.Length; j++)
        {
            planets.planetButton[j].interactable = true;
        }
    }

    public void BoostsUsedTotalCalc()
    {

        boostsUsedTotal = boostsUsed[0] + boostsUsed[1] + boostsUsed[2] + boostsUsed[3];
    }

    public void PlanetBoostPartialCalcCheck()
    {
        if (planetBoostActive)
        {
            // On load, a boost still inside its 5 minutes gets its multipliers back, its planet
            // recalculated and its timer restarted; one that ran out while closed is flagged for
            // a partial calculation instead.
            if (DateTime.Now < planetBoostStartDate.AddSeconds(300))
            {
                boostMiningSpeedBonus[planetBoostedInt] = 10;
                boostShipSpeedBonus[planetBoostedInt] = 5;
                boostCargoBonus[planetBoostedInt] = 5;
                planetBoostTempInt = IntSelect.planetSelectInt;
                IntSelect.planetSelectInt = planetBoostedInt;
                planets.SinglePlanetCalc();
                IntSelect.planetSelectInt = planetBoostTempInt;
                StartCoroutine("PlanetBoostFunction");
            }
            else
            {
                // planetBoostActive stays true and the multipliers stay at 1 here; only the flag
                // marks the expired boost.
                planetBoostPartialCalcRequired = true;
            }
        }
    }

    /// <summary>
    /// The active flag and start date are set before SmeltersChangeSpeed is called on smelting and
    /// crafting, and the 5-minute timer is started after that.
    /// </summary>
    public void ProductionBoostStart()
    {
        sounds.Sound0();

        if (freeBoostsRemaining[3] > 0)
        {
            freeBoostsRemaining[3]--;
        }
        else
        {
            homebase.darkMatter -= boostCost[3];
            UnityAnalytic.Instance.BoostBought3();
        }
        uiManager.DarkMatterUpdate();

        boostsUsed[3]++;
        BoostsUsedTotalCalc();
        darkMatterSpentOnBoosts += boostCost[3];
        productionBoostActive = true;
        productionBoostStartDate = DateTime.Now;

        smelting.SmeltersChangeSpeed();
        crafting.SmeltersChangeSpeed();
        StartCoroutine("ProductionBoostFunction");

        uiManager.BoostPanelOpen();
    }

    public void ProductionBoostFunctionStart()
    {
        StartCoroutine("ProductionBoostFunction");
    }

    /// <summary>
    /// StopCoroutine with a name only stops coroutines started by that same name, which is how this
    /// one is always started here.
    /// </summary>
    public void ProductionBoostFunctionStop()
    {
        StopCoroutine("ProductionBoostFunction");
    }

    /// <summary>
    /// On expiry the flag is cleared first, then both smelting and crafting recompute their speed
    /// bonus totals and apply their speeds again.
    /// </summary>
    public IEnumerator ProductionBoostFunction()
    {
        uiManager.boostCostObject[3].SetActive(false);
        uiManager.productionBoostTimeTextObject.SetActive(true);
        while (true)
        {
            if (DateTime.Now > productionBoostStartDate.AddSeconds(300))
            {
                productionBoostActive = false;

                uiManager.boostCostObject[3].SetActive(true);

                uiManager.boostButton[3].interactable = true;

                productionBoostPartialCalcRequired = false;

                uiManager.productionBoostTimeTextObject.SetActive(false);
                smelting.SmelterSpeedBonusTotalCalc();
                smelting.SmeltersChangeSpeed();
                crafting.SmelterSpeedBonusTotalCalc();
                crafting.SmeltersChangeSpeed();
                yield break;
            }
            yield return timer0;
        }
    }

    /// <summary>
    /// A free use applies the boost at once. Otherwise it marks the ad as started from a boost and
    /// shows a rewarded ad; nothing is granted here, since the boost itself is applied by
    /// AdBoostContinue.
    /// </summary>
    public void AdBoostStart()
    {
        sounds.Sound0();

        if (freeBoostsRemaining[4] > 0)
        {
            freeBoostsRemaining[4]--;
            AdBoostContinue();
        }
        else
        {
            Debug.Log("Check1");
            ads.adStartedFromBoost = true;

            ads.ShowRewardedAd();

        }
    }


    /// <summary>
    /// Counts the use and starts a one-hour timer from now, then recalculates all planets and
    /// awards one beacon token. No dark matter is charged or added to darkMatterSpentOnBoosts.
    /// </summary>
    public void AdBoostContinue()
    {
        Debug.Log("Check5");
        boostsUsed[4]++;
        BoostsUsedTotalCalc();
        adBoostActive = true;
        adBoostStartDate = DateTime.Now;
        StartCoroutine("AdBoostFunction");

        uiManager.BoostPanelOpen();
        adBoostTopRightButtonObject.SetActive(true);

        planets.AllPlanetCalcs();

        beacon.tokens++;
        beacon.TokenEarnedAnimationStart();
    }

    public void AdBoostFunctionStart()
    {
        StartCoroutine("AdBoostFunction");
    }

    public void AdBoostFunctionStop()
    {
        StopCoroutine("AdBoostFunction");
    }

    /// <summary>
    /// Ends on the first tick more than 3600 s after adBoostStartDate. The flag is cleared before
    /// AllPlanetCalcs, so the planets are recalculated without the boost, and the top-right button
    /// is then hidden.
    /// </summary>
    public IEnumerator AdBoostFunction()
    {
        uiManager.boostCostObject[4].SetActive(false);
        uiManager.adBoostTimeTextObject.SetActive(true);
        while (true)
        {
            if (DateTime.Now > adBoostStartDate.AddSeconds(3600))
            {
                adBoostActive = false;
                planets.AllPlanetCalcs();

                uiManager.boostCostObject[4].SetActive(true);

                uiManager.boostButton[4].interactable = true;


                uiManager.adBoostTimeTextObject.SetActive(false);
                adBoostTopRightButtonObject.SetActive(false);
                yield break;
            }
            yield return timer0;
        }
    }
}
