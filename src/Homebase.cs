/*
 * Holds the shared resource economy and applies offline progress when play resumes. Resource
 * counts, values and statistics are parallel float arrays indexed by resource id, with ores from
 * 0, alloys from 30 and items from 70, next to cash and dark matter; Planets, Smelting, Crafting,
 * Boosts and UIManager read and write these arrays directly. Start clears NaN values from loaded
 * data, HomebaseInitialization sets discovery limits, names and base values, and
 * ResourceBalanceCalc credits shipments, planet stockpiles, smelter and crafter cycles and a
 * part-used boost for the time the game was closed. Several methods take their input from shared
 * fields rather than parameters, such as tempInt for CalculateResourceActualValue. The rest grants
 * purchase rewards, runs the consent and rating panels, and animates ship teleports with
 * coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System;

public class Homebase : MonoBehaviour
{
    /// <summary>
    /// References to the other game systems. Nothing in this class assigns them, so each must be
    /// set before any method that uses it runs.
    /// </summary>
    public Planets planets;
    public UIManager uimanager;
    public SaveLoad saveLoad;
    public Smelting smelting;
    public Crafting crafting;
    public Projects projects;
    public Boosts boosts;
    public Market market;
    public Prestige prestige;
    public Dialogue dialogue;
    public Managers managers;
    public Tasks tasks;
    public Sounds sounds;
    public Challenge challenge;
    public Beacon beacon;

    /// <summary>
    /// Spendable cash. Start resets it to 199 if loaded data left it as NaN.
    /// </summary>
    public float cash;

    public int darkMatter;

    public int prestigeCurrency;

    //Resource Index
    //0-19 Ore
    //30-50 Alloys
    //70-92 Items

    public string[] resourceName;
    /// <summary>
    /// Count held at home for each resource id. Start scans the first 120 entries, so this array
    /// and the statistics arrays it checks need at least 120 elements.
    /// </summary>
    public float[] resourceCount;
    /// <summary>
    /// Sell value per unit after badge, market and project multipliers, filled by
    /// CalculateResourceActualValue from resourceBaseValue.
    /// </summary>
    public float[] resourceActualValue;
    /// <summary>
    /// Unmodified unit value, filled in HomebaseInitialization and also used directly by
    /// CalculateGalaxyTotalValue.
    /// </summary>
    public float[] resourceBaseValue;
    /// <summary>
    /// Discovery flags that CalculateMaxOre, CalculateMaxAlloy and CalculateMaxItem scan to find
    /// the highest discovered id in each band.
    /// </summary>
    public bool[] resourceDiscovered;
    public float[] resourcePerSecUp;
    public float[] resourcePerSecDown;
    public float[] resourcePerSecTotal;

    public float tempAmount;

    /// <summary>
    /// Indexed by smelter or crafter slot, not by resource. Smelting and crafting reuse the same
    /// arrays in ResourceBalanceCalc, one after the other.
    /// </summary>
    public float[] idleSmeltsCompletedMax;
    /// <summary>
    /// Running count of completed offline cycles for one slot. It is set back to 0 after each slot
    /// is credited, so the next slot and the crafting pass start clean.
    /// </summary>
    public float[] idleSmeltsCompletedActual;
    public float[] idleCraftsCompletedMax;
    /// <summary>
    /// Seconds left in the cycle restarted after offline progress, used to date the restarted
    /// cycle's start and end.
    /// </summary>
    public float[] idleSmeltSecondsRemainder;


    /// <summary>
    /// Set by CalculateMaxIdleTime to a base of 7200 seconds plus a prestige bonus.
    /// </summary>
    public float maxIdleTime;

    /// <summary>
    /// Ingredient resource ids of the recipe being processed. ResourceBalanceCalc writes slots 0 to
    /// 2, so it needs at least three entries.
    /// </summary>
    public int[] tempResourceInt;

    /// <summary>
    /// Amount shipped home during the absence, by planet (up to 60) and resource slot (3).
    /// ResourceBalanceCalc subtracts it from the planet's mined total when it updates the
    /// stockpile.
    /// </summary>
    public float[,] resourceRemovedFromPlanet = new float[60,3];
    /// <summary>
    /// Amount one trip carries, by planet and resource slot; either the full mined amount or the
    /// part that fits the shipping capacity.
    /// </summary>
    public float[,] resourceCountPerShipment = new float[60, 3];

    public int planetsUnlocked;

    /// <summary>
    /// Loops in this class declare their own local i and j, which hide these fields. Only the boost
    /// branch of ResourceBalanceCalc writes field i.
    /// </summary>
    public int i;
    public int j;

    /// <summary>
    /// Implicit argument to CalculateResourceActualValue: set it to a resource id before each call.
    /// </summary>
    public int tempInt;
    public int tempInt2;

    /// <summary>
    /// Highest discovered id in each band. With nothing discovered they fall back to the band's
    /// first id: 0, 30 and 70.
    /// </summary>
    public int maxOreUnlocked;
    public int maxAlloyUnlocked;
    public int maxItemUnlocked;

    /// <summary>
    /// High-water marks of the values above. The Calculate methods only ever raise them, so they
    /// keep the furthest reach even after the current maxima drop.
    /// </summary>
    public int maxOreUnlockedOnce;
    public int maxAlloyUnlockedOnce;
    public int maxItemUnlockedOnce;

    /// <summary>
    /// Count of discovered resources over all bands. Only CalculateMaxOre resets it, so the three
    /// Calculate methods must run in the order CalculateMaxResources uses.
    /// </summary>
    public int totalResourcesUnlocked;

    /// <summary>
    /// Sum computed by CalculateGalaxyTotalValue from resource stock, cash and cash spent; it gates
    /// a task and two dialogues.
    /// </summary>
    public float galaxyTotalValue;
    public float allOresValue;
    public float allAlloysValue;
    public float allItemsValue;
    public float allResourcesValue;
    public float cashSpentOnPlanetUpgradesTotal;
    public float cashSpentUnlockingPlanets;
    public float cashSpentUnlockingSmelters;
    public float cashSpentUnlockingCrafters;
    /// <summary>
    /// Added into galaxyTotalValue but not written by this class.
    /// </summary>
    public float projectsUnlockedValueTotalThisGalaxy;
    public float colonizationValueTotalThisGalaxy;

    //Stats
    public float[] resourceGatheredTotal;
    /// <summary>
    /// Lifetime and current-galaxy statistics by resource id. ResourceBalanceCalc adds offline
    /// planet shipments and smelter and crafter output to the gathered totals.
    /// </summary>
    public float[] resourceGatheredThisGalaxy;
    public float[] resourceSoldTotal;
    public float[] resourceSoldThisGalaxy;
    public float[] resourceSoldValueTotal;
    public float[] resourceSoldValueThisGalaxy;
    public float oresSoldValueTotal;
    public float alloysSoldValueTotal;
    public float itemsSoldValueTotal;
    public float oresSoldValueTotalThisGalaxy;
    public float alloysSoldValueTotalThisGalaxy;
    public float itemsSoldValueTotalThisGalaxy;

    /// <summary>
    /// One founding date for each of up to 200 galaxies.
    /// </summary>
    public System.DateTime[] galaxyFoundedDate = new DateTime[200];

    //Resource Per Sec Calcs
    public float[] resourceInPerSec;
    /// <summary>
    /// Flow rates by resource id, written by ResourceInOutCalc. The Temp arrays collect the new
    /// sums and are copied over at the end, so these public arrays never hold a half-built total.
    /// </summary>
    public float[] resourceOutPerSec;
    public float[] resourceInMinusOutPerSec;
    public float[] resourceInPerSecTemp;
    public float[] resourceOutPerSecTemp;

    //Idle Resource Per Sec Calcs
    public float[] idleResourceToHome;
    /// <summary>
    /// Offline bookkeeping arrays. Of these, idlePlanetResourceDelta holds the rounded stockpile
    /// change each planet slot received in ResourceBalanceCalc.
    /// </summary>
    public float[] idleResourceSpentForCrafting;
    public float[] idleResourceCrafted;
    public float[] idleResourceDelta;
    public bool[] idlePlanetMineLimitedBool;
    public float[,] idlePlanetResourceDelta = new float[60,3];

    /// <summary>
    /// Project multiplier for the resource being valued: 1.1 when the matching project is unlocked,
    /// otherwise 1.0.
    /// </summary>
    private float resourceBonusFromProjects;

    //Custom Events
    public GameObject ratePanel;
    /// <summary>
    /// Set once the player accepts the rating prompt; RateGamePanelFunction stops showing the panel
    /// after that.
    /// </summary>
    public bool ratedGameBool;

    public GameObject gdprPanel;
    /// <summary>
    /// The checkbox state gates the accept button. The accepted flag is set by GDPRAccept and not
    /// read here.
    /// </summary>
    public bool gdprCheckboxBool;
    public bool gdprAcceptedBool;
    public GameObject gdprCheckObject;
    public Button gdprAcceptButton;
    public GameObject greyBGPanel;

    /// <summary>
    /// Purchase counters for four gem packs; none of them is changed here.
    /// </summary>
    public int gemPurchaseCount1;
    public int gemPurchaseCount2;
    public int gemPurchaseCount3;
    public int gemPurchaseCount4;

    /// <summary>
    /// Purchase flags. PurchasesInitialization uses the first two to show or hide the daughtership
    /// and eldership.
    /// </summary>
    public bool starterBundleUnlockedBool;
    public bool epicBundleUnlockedBool;
    public bool disableAdsUnlockedBool;

    /// <summary>
    /// Set by StarterPackUnlock and EpicBundleUnlock after the ship is shown; nothing here reads
    /// them.
    /// </summary>
    public bool daughtershipTeleportInReadyBool;
    public bool eldershipTeleportInReadyBool;

    public GameObject disableAdsBoughtPanel;
    public GameObject starterPackSpecificPanel;
    /// <summary>
    /// True while the starter pack panel is shown, so that StarterPackUnlock can close it after a
    /// purchase.
    /// </summary>
    public bool starterPackSpecificPanelOpenBool;
    public GameObject startPackAdvertisementObject;
    public bool starterPackFromAdBool;

    /// <summary>
    /// Ship objects and their start and end points. The teleport coroutines place each ship at its
    /// start transform and move it to the end transform in local space.
    /// </summary>
    public GameObject daughtershipObject;
    public GameObject eldershipObject;
    public GameObject motherShipObject;

    public GameObject daughtershipLineObject;
    public GameObject eldershipLineObject;
    public GameObject mothershipLineObject;

    public Transform eldershipEndLocation;
    public Transform daughtershipEndLocation;
    public Transform mothershipEndLocation;

    public Transform eldershipStartLocation;
    public Transform daughtershipStartLocation;
    public Transform mothershipStartLocation;

    public GameObject mothershipGlowObject;

    public GameObject daughtershipDetailPanel;
    public GameObject eldershipDetailPanel;

    /// <summary>
    /// Track whether the detail panels are open; set by the matching Open and Close methods.
    /// </summary>
    public bool daughtershipDetailPanelOpenBool;
    public bool eldershipDetailPanelOpenBool;

    /// <summary>
    /// True when the frame rate is capped at 30 by ChangeFrameRate.
    /// </summary>
    public bool batterySaverBool;
    public GameObject batterySaverCheckObject;

    public GameObject topCenterTextObject;
    public Text topCenterText;
    public Image topCenterTextImage;
    public Image topCenterTextImageObject;



    /// <summary>
    /// Unity calls this once before the first frame. A NaN in any of these values would spread
    /// through every sum and comparison it enters, so each one is zeroed here, with cash reset to
    /// 199 instead.
    /// </summary>
    void Start( ) {
        if (float.IsNaN(cash))
        {
            cash = 199;
            Debug.Log("Cash detected NaN, reset");
        }

        for (int i = 0; i < 120; i++)
        {
            if (float.IsNaN(resourceCount[i]))
            {
                resourceCount[i] = 0;
                Debug.Log("Resource detected NaN, reset");
            }
            if (float.IsNaN(resourceGatheredThisGalaxy[i]))
            {
                resourceGatheredThisGalaxy[i] = 0;
            }
            if (float.IsNaN(resourceGatheredTotal[i]))
            {
                resourceGatheredTotal[i] = 0;
            }
            if (float.IsNaN(resourceSoldValueThisGalaxy[i]))
            {
                resourceSoldValueThisGalaxy[i] = 0;
            }
            if (float.IsNaN(resourceSoldValueTotal[i]))
            {
                resourceSoldValueTotal[i] = 0;
            }
        }

        // Only planets up to bestPlanetUnlocked are checked, and only the resource slots each
        // planet has, as planetResourcesAvailable gives.
        for (int i = 0; i <= planets.bestPlanetUnlocked; i++)
        {
            for (int j = 0; j < planets.planetResourcesAvailable[i]; j++)
            {
                if (float.IsNaN(planets.planetResourceCount[i, j]))
                {
                    planets.planetResourceCount[i, j] = 0;
                    Debug.Log("Planet resource detected NaN, reset");
                }
            }
        }
    }

    /// <summary>
    /// Refreshes the discovery maxima, then fills the display name and base value of each resource
    /// id. Ids 20-29 and 51-69 are not assigned here and keep whatever the arrays already held.
    /// </summary>
    public void HomebaseInitialization( ) {
        CalculateMaxResources( );

        //Name Resources
        resourceName[0] = "铜";
        resourceName[1] = "铁";
        resourceName[2] = "铅";
        resourceName[3] = "硅";
        resourceName[4] = "铝";
        resourceName[5] = "银";
        resourceName[6] = "金";
        resourceName[7] = "钻石";
        resourceName[8] = "铂";
        resourceName[9] = "钛";
        resourceName[10] = "铱";
        resourceName[11] = "钯";
        resourceName[12] = "锇";
        resourceName[13] = "铑";
        resourceName[14] = "英顿合金";
        resourceName[15] = "奎尔";
        resourceName[16] = "克瑞";
        resourceName[17] = "乌路";
        resourceName[18] = "泛合金";
        resourceName[19] = "醚";

        resourceName[30] = "铜锭";
        resourceName[31] = "铁锭";
        resourceName[32] = "铅锭";
        resourceName[33] = "硅锭";
        resourceName[34] = "铝锭";
        resourceName[35] = "银锭";
        resourceName[36] = "金锭";
        resourceName[37] = "青铜锭";
        resourceName[38] = "钢锭";
        resourceName[39] = "铂锭";
        resourceName[40] = "钛合金";
        resourceName[41] = "铱锭";
        resourceName[42] = "钯锭";
        resourceName[43] = "锇合金";
        resourceName[44] = "铑合金";
        resourceName[45] = "英顿合金";
        resourceName[46] = "钒合金";
        resourceName[47] = "斯克里斯合金";
        resourceName[48] = "乌路合金";
        resourceName[49] = "振金合金";
        resourceName[50] = "以太合金";

        resourceName[70] = "铜丝";
        resourceName[71] = "铁钉";
        resourceName[72] = "电池";
        resourceName[73] = "锤子";
        resourceName[74] = "玻璃";
        resourceName[75] = "电路";
        resourceName[76] = "透镜";
        resourceName[77] = "激光";
        resourceName[78] = "基础计算机";
        resourceName[79] = "太阳电池板";
        resourceName[80] = "镭射电筒";
        resourceName[81] = "高级电池";
        resourceName[82] = "热扫描仪";
        resourceName[83] = "高级计算机";
        resourceName[84] = "导航模块";
        resourceName[85] = "等离子炬";
        resourceName[86] = "无线电塔";
        resourceName[87] = "电报";
        resourceName[88] = "卫星天线";
        resourceName[89] = "发动机";
        resourceName[90] = "加速器";
        resourceName[91] = "核胶囊";
        resourceName[92] = "风力涡轮机";

        //Default Base Values
        resourceBaseValue[0] = 1.0f;
        // Ore values roughly double per step: id 0 is worth 1, id 4 is 15, id 10 is 1000 and id 19
        // is 500000. Alloy values start at 1450 and item values at 10000.
        resourceBaseValue[1] = 2.0f;
        resourceBaseValue[2] = 4.0f;
        resourceBaseValue[3] = 8.0f;
        resourceBaseValue[4] = 15.0f;
        resourceBaseValue[5] = 30.0f;
        resourceBaseValue[6] = 60.0f;
        resourceBaseValue[7] = 120.0f;
        resourceBaseValue[8] = 250.0f;
        resourceBaseValue[9] = 500.0f;
        resourceBaseValue[10] = 1000.0f;
        resourceBaseValue[11] = 2000.0f;
        resourceBaseValue[12] = 4000.0f;
        resourceBaseValue[13] = 8000.0f;
        resourceBaseValue[14] = 15000.0f;
        resourceBaseValue[15] = 30000.0f;
        resourceBaseValue[16] = 60000.0f;
        resourceBaseValue[17] = 120000.0f;
        resourceBaseValue[18] = 250000.0f;
        resourceBaseValue[19] = 500000.0f;

        resourceBaseValue[30] = 1.45e3f;
        resourceBaseValue[31] = 3.0e3f;
        resourceBaseValue[32] = 6.1e3f;
        resourceBaseValue[33] = 1.25e4f;
        resourceBaseValue[34] = 24000f;
        resourceBaseValue[35] = 5.0e4f;
        resourceBaseValue[36] = 1.0e5f;
        resourceBaseValue[37] = 195000f;
        resourceBaseValue[38] = 300000f;
        resourceBaseValue[39] = 650000f;
        resourceBaseValue[40] = 1.3e6f;
        resourceBaseValue[41] = 2.3e6f;
        resourceBaseValue[42] = 5.0e6f;
        resourceBaseValue[43] = 1.0e7f;
        resourceBaseValue[44] = 2.0e7f;
        resourceBaseValue[45] = 4.0e7f;
        resourceBaseValue[46] = 8.0e7f;
        resourceBaseValue[47] = 1.6e8f;
        resourceBaseValue[48] = 3.2e8f;
        resourceBaseValue[49] = 6.5e8f;
        resourceBaseValue[50] = 1.25e9f;

        resourceBaseValue[70] = 1.0e4f;
        resourceBaseValue[71] = 2.0e4f;
        resourceBaseValue[72] = 7.0e4f;
        resourceBaseValue[73] = 1.35e5f;
        resourceBaseValue[74] = 215000f;
        resourceBaseValue[75] = 540000f;
        resourceBaseValue[76] = 910000f;
        resourceBaseValue[77] = 2.5e6f;
        resourceBaseValue[78] = 6.2e6f;
        resourceBaseValue[79] = 1e7f;
        resourceBaseValue[80] = 2.3e7f;
        resourceBaseValue[81] = 2.6e7f;
        resourceBaseValue[82] = 5.1e7f;
        resourceBaseValue[83] = 1.25e8f;
        resourceBaseValue[84] = 5.2e8f;
        resourceBaseValue[85] = 7e8f;
        resourceBaseValue[86] = 9e8f;
        resourceBaseValue[87] = 1.5e9f;
        resourceBaseValue[88] = 2e9f;
        resourceBaseValue[89] = 4e9f;
        resourceBaseValue[90] = 5.5e9f;
        resourceBaseValue[91] = 1.25e10f;
        resourceBaseValue[92] = 3.5e10f;
    }



    /// <summary>
    /// Sells the amount picked on the resource slider. UIManager works out both the cash value and
    /// the count beforehand; cash is added first, then the count is removed from the selected
    /// resource.
    /// </summary>
    public void SellResources( ) {
        cash += uimanager.resourceSliderAmountValue;
        uimanager.CashUpdate( );

        resourceCount[IntSelect.resourceSelectInt] -= uimanager.resourceSliderAmount;

        // If the slider asked for more than is held, the count is clamped to 0 while the full cash
        // value stays credited.
        if (resourceCount[IntSelect.resourceSelectInt] < 0)
        {
            resourceCount[IntSelect.resourceSelectInt] = 0;
            Debug.Log("Resource Count tried going below 0");
        }

        // Refreshes the slider so it reflects the new count.
        uimanager.ResourceSliderValueChange( );
    }

    /// <summary>
    /// Credits offline progress. It reads saveLoad.secondsSinceClose, idleNumberOfPlanetShipments
    /// and idleReducerFraction, which must be set before the call. The stages run in order:
    /// shipments to home, planet stockpiles, smelters, crafters, then the unfinished planet boost.
    /// Because smelting follows the shipment credit, ingredients delivered while away can be used,
    /// and crafting can use alloys smelted in the same pass.
    /// </summary>
    public void ResourceBalanceCalc( ) {

        // For each unlocked planet whose current trip would have ended while away, resources ship
        // in the planet's priority order. Each one takes its full mining rate while the running
        // sum of rates fits planetShippingValuePerSec. The first one that overflows gets only the
        // capacity left over, and lower priorities then ship nothing.
        for (int i = 0; i <= planets.bestPlanetUnlocked; i++)
        {
            if (planets.planetUnlocked[i] && saveLoad.secondsSinceClose >= (float)planets.timespanToCompleteTripCurrent[i].TotalSeconds)
            {
                // Zeroed first so that slots the priority chain never reaches add nothing in the
                // credit step below.
                resourceRemovedFromPlanet[i, 0] = 0;
                resourceRemovedFromPlanet[i, 1] = 0;
                resourceRemovedFromPlanet[i, 2] = 0;

                if (planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]] <= planets.planetShippingValuePerSec[i])
                {
                    // One trip's cargo is trip seconds times mining rate. Example: a 40 s trip at
                    // 2 per second carries 80, and 5 shipments remove 400 from the planet.
                    resourceCountPerShipment[i, planets.planetResourcePriority1[i]] = (planets.secondsToCompleteTripTotal[i]) * (planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]]);

                    resourceRemovedFromPlanet[i, planets.planetResourcePriority1[i]] = resourceCountPerShipment[i, planets.planetResourcePriority1[i]] * saveLoad.idleNumberOfPlanetShipments[i];

                    if (planets.planetResourcesAvailable[i] > 1)
                    {
                        if (planets.planetResourcePerSec[i, planets.planetResourcePriority2[i]] + planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]] <= planets.planetShippingValuePerSec[i])
                        {
                            resourceCountPerShipment[i, planets.planetResourcePriority2[i]] = (planets.secondsToCompleteTripTotal[i]) * (planets.planetResourcePerSec[i, planets.planetResourcePriority2[i]]);

                            resourceRemovedFromPlanet[i, planets.planetResourcePriority2[i]] = resourceCountPerShipment[i, planets.planetResourcePriority2[i]] * saveLoad.idleNumberOfPlanetShipments[i];

                            if (planets.planetResourcesAvailable[i] > 2)
                            {
                                if (planets.planetResourcePerSec[i, planets.planetResourcePriority3[i]] + planets.planetResourcePerSec[i, planets.planetResourcePriority2[i]] + planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]] <= planets.planetShippingValuePerSec[i])
                                {
                                    resourceCountPerShipment[i, planets.planetResourcePriority3[i]] = (planets.secondsToCompleteTripTotal[i]) * (planets.planetResourcePerSec[i, planets.planetResourcePriority3[i]]);

                                    resourceRemovedFromPlanet[i, planets.planetResourcePriority3[i]] = resourceCountPerShipment[i, planets.planetResourcePriority3[i]] * saveLoad.idleNumberOfPlanetShipments[i];
                                }

                                else
                                {
                                    // rate × (1 − (sum − capacity) / rate) works out to capacity
                                    // minus the higher priorities' rates. Example: rates 2, 1 and
                                    // 3 against capacity 4 give the third resource 3 × (1 − (6 −
                                    // 4) / 3) = 1 per second, times the trip length.
                                    resourceCountPerShipment[i, planets.planetResourcePriority3[i]] = (planets.secondsToCompleteTripTotal[i]) * (planets.planetResourcePerSec[i, planets.planetResourcePriority3[i]]) * (1 - ((planets.planetResourcePerSec[i, planets.planetResourcePriority3[i]] + planets.planetResourcePerSec[i, planets.planetResourcePriority2[i]] + planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]] - planets.planetShippingValuePerSec[i]) / planets.planetResourcePerSec[i, planets.planetResourcePriority3[i]]));

                                    resourceRemovedFromPlanet[i, planets.planetResourcePriority3[i]] = resourceCountPerShipment[i, planets.planetResourcePriority3[i]] * saveLoad.idleNumberOfPlanetShipments[i];
                                }
                            }
                        }
                        else
                        {
                            // Same leftover rule for the second priority. Example: rates 3 and 2
                            // against capacity 4 give it 2 × (1 − 1/2) = 1 per second. The third
                            // priority then stays at 0.
                            resourceCountPerShipment[i, planets.planetResourcePriority2[i]] = (planets.secondsToCompleteTripTotal[i]) * (planets.planetResourcePerSec[i, planets.planetResourcePriority2[i]]) * (1 - ((planets.planetResourcePerSec[i, planets.planetResourcePriority2[i]] + planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]] - planets.planetShippingValuePerSec[i]) / planets.planetResourcePerSec[i, planets.planetResourcePriority2[i]]));

                            resourceRemovedFromPlanet[i, planets.planetResourcePriority2[i]] = resourceCountPerShipment[i, planets.planetResourcePriority2[i]] * saveLoad.idleNumberOfPlanetShipments[i];
                        }
                    }
                }

                else
                {
                    // The top priority alone exceeds capacity, so it ships exactly the capacity.
                    // Example: rate 5 and capacity 3 give 5 × (1 − 2/5) = 3 per second, and the
                    // other slots stay at 0.
                    resourceCountPerShipment[i, planets.planetResourcePriority1[i]] = (planets.secondsToCompleteTripTotal[i]) * (planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]]) * (1 - ((planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]] - planets.planetShippingValuePerSec[i]) / planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]]));

                    resourceRemovedFromPlanet[i, planets.planetResourcePriority1[i]] = resourceCountPerShipment[i, planets.planetResourcePriority1[i]] * saveLoad.idleNumberOfPlanetShipments[i];
                }

                // Home stock and both gathered statistics grow by the shipped amount scaled by
                // idleReducerFraction and rounded to a whole number.
                resourceCount[planets.planetResource[i, planets.planetResourcePriority1[i]]] += Mathf.Round(resourceRemovedFromPlanet[i, planets.planetResourcePriority1[i]] * saveLoad.idleReducerFraction);
                resourceGatheredThisGalaxy[planets.planetResource[i, planets.planetResourcePriority1[i]]] += Mathf.Round(resourceRemovedFromPlanet[i, planets.planetResourcePriority1[i]] * saveLoad.idleReducerFraction);
                resourceGatheredTotal[planets.planetResource[i, planets.planetResourcePriority1[i]]] += Mathf.Round(resourceRemovedFromPlanet[i, planets.planetResourcePriority1[i]] * saveLoad.idleReducerFraction);

                if (planets.planetResourcesAvailable[i] > 1)
                {
                    resourceCount[planets.planetResource[i, planets.planetResourcePriority2[i]]] += Mathf.Round(resourceRemovedFromPlanet[i, planets.planetResourcePriority2[i]] * saveLoad.idleReducerFraction);
                    resourceGatheredThisGalaxy[planets.planetResource[i, planets.planetResourcePriority2[i]]] += Mathf.Round(resourceRemovedFromPlanet[i, planets.planetResourcePriority2[i]] * saveLoad.idleReducerFraction);
                    resourceGatheredTotal[planets.planetResource[i, planets.planetResourcePriority2[i]]] += Mathf.Round(resourceRemovedFromPlanet[i, planets.planetResourcePriority2[i]] * saveLoad.idleReducerFraction);

                    if (planets.planetResourcesAvailable[i] > 2)
                    {
                        resourceCount[planets.planetResource[i, planets.planetResourcePriority3[i]]] += Mathf.Round(resourceRemovedFromPlanet[i, planets.planetResourcePriority3[i]] * saveLoad.idleReducerFraction);
                        resourceGatheredThisGalaxy[planets.planetResource[i, planets.planetResourcePriority3[i]]] += Mathf.Round(resourceRemovedFromPlanet[i, planets.planetResourcePriority3[i]] * saveLoad.idleReducerFraction);
                        resourceGatheredTotal[planets.planetResource[i, planets.planetResourcePriority3[i]]] += Mathf.Round(resourceRemovedFromPlanet[i, planets.planetResourcePriority3[i]] * saveLoad.idleReducerFraction);
                    }
                }
            }
        }

        // Second pass: each planet keeps what was mined but not shipped. Example: 2 per second
        // over 1000 s mines 2000; with 400 shipped and a reducer of 0.5 the stockpile grows by
        // round(1600 × 0.5) = 800. A negative delta that would drop the stockpile below 0 is
        // clamped to 0.
        for (int i = 0; i <= planets.bestPlanetUnlocked; i++)
        {
            if (planets.planetUnlocked[i])
            {
                if (saveLoad.secondsSinceClose >= (float)planets.timespanToCompleteTripCurrent[i].TotalSeconds)
                {
                    idlePlanetResourceDelta[i, planets.planetResourcePriority1[i]] = Mathf.Round(((planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]] * saveLoad.secondsSinceClose) - resourceRemovedFromPlanet[i, planets.planetResourcePriority1[i]]) * saveLoad.idleReducerFraction);

                    planets.planetResourceCount[i, planets.planetResourcePriority1[i]] += idlePlanetResourceDelta[i, planets.planetResourcePriority1[i]];

                    if (planets.planetResourceCount[i, planets.planetResourcePriority1[i]] <= 0)
                    {
                        planets.planetResourceCount[i, planets.planetResourcePriority1[i]] = 0;
                    }

                    if (planets.planetResourcesAvailable[i] > 1)
                    {
                        idlePlanetResourceDelta[i, planets.planetResourcePriority2[i]] = Mathf.Round(((planets.planetResourcePerSec[i, planets.planetResourcePriority2[i]] * saveLoad.secondsSinceClose) - resourceRemovedFromPlanet[i, planets.planetResourcePriority2[i]]) * saveLoad.idleReducerFraction);

                        planets.planetResourceCount[i, planets.planetResourcePriority2[i]] += idlePlanetResourceDelta[i, planets.planetResourcePriority2[i]];

                        if (planets.planetResourceCount[i, planets.planetResourcePriority2[i]] <= 0)
                        {
                            planets.planetResourceCount[i, planets.planetResourcePriority2[i]] = 0;
                        }

                        if (planets.planetResourcesAvailable[i] > 2)
                        {
                            idlePlanetResourceDelta[i, planets.planetResourcePriority3[i]] = Mathf.Round(((planets.planetResourcePerSec[i, planets.planetResourcePriority3[i]] * saveLoad.secondsSinceClose) - resourceRemovedFromPlanet[i, planets.planetResourcePriority3[i]]) * saveLoad.idleReducerFraction);

                            planets.planetResourceCount[i, planets.planetResourcePriority3[i]] += idlePlanetResourceDelta[i, planets.planetResourcePriority3[i]];

                            if (planets.planetResourceCount[i, planets.planetResourcePriority3[i]] <= 0)
                            {
                                planets.planetResourceCount[i, planets.planetResourcePriority3[i]] = 0;
                            }
                        }
                    }
                }
                else
                {
                    // No trip finished, so every unit mined while away stays on the planet at full
                    // rate without idleReducerFraction. Slots are indexed directly because all of
                    // them are treated the same here.
                    planets.planetResourceCount[i, 0] += Mathf.Round(planets.planetResourcePerSec[i, 0] * saveLoad.secondsSinceClose);

                    if (planets.planetResourcesAvailable[i] > 1)
                    {
                        planets.planetResourceCount[i, 1] += Mathf.Round(planets.planetResourcePerSec[i, 1] * saveLoad.secondsSinceClose);

                        if (planets.planetResourcesAvailable[i] > 2)
                        {
                            planets.planetResourceCount[i, 2] += Mathf.Round(planets.planetResourcePerSec[i, 2] * saveLoad.secondsSinceClose);
                        }
                    }
                }
            }
        }

        // Smelting is processed only once project 0 is unlocked. Only smelters with a recipe whose
        // running cycle ended during the absence are advanced.
        if (projects.projectUnlockedBool[0])
        {
            smelting.SmelterSpeedBonusTotalCalc( );

            for (int i = 0; i < smelting.smeltersUnlocked; i++)
            {
                if (smelting.recipeSelectedBool[i] && saveLoad.secondsSinceClose >= (float)smelting.timespanLeft[i].TotalSeconds)
                {
                    tempResourceInt[0] = smelting.ingredient[smelting.recipeNumber[i], 0];
                    tempResourceInt[1] = smelting.ingredient[smelting.recipeNumber[i], 1];
                    tempResourceInt[2] = smelting.ingredient[smelting.recipeNumber[i], 2];

                    // Upper bound on cycles that fit the time away; the speed bonus divides the
                    // cycle length. Example: 600 s away, a 30 s recipe and a bonus of 2 give
                    // floor(600 / 30 / 2) = 10.
                    idleSmeltsCompletedMax[i] = Mathf.Floor(saveLoad.secondsSinceClose / smelting.secondsRequired[smelting.recipeNumber[i]] / smelting.smeltSpeedBonusTotal);

                    // Each pass uses one cycle's ingredients if all are present and records the
                    // pass number. Stock only falls inside this loop, so once a pass fails the
                    // later ones fail too, and the recorded number equals the count of cycles paid
                    // for.
                    for (int j = 1; j <= idleSmeltsCompletedMax[i]; j++)
                    {
                        if (smelting.ingredientsRequired[smelting.recipeNumber[i]] == 1)
                        {
                            if (resourceCount[tempResourceInt[0]] >= smelting.ingredientCountRequired[smelting.recipeNumber[i], 0])
                            {
                                resourceCount[tempResourceInt[0]] -= smelting.ingredientCountRequired[smelting.recipeNumber[i], 0];

                                idleSmeltsCompletedActual[i] = j;
                            }
                        }

                        else if (smelting.ingredientsRequired[smelting.recipeNumber[i]] == 2)
                        {
                            if (resourceCount[tempResourceInt[0]] >= smelting.ingredientCountRequired[smelting.recipeNumber[i], 0] && resourceCount[tempResourceInt[1]] >= smelting.ingredientCountRequired[smelting.recipeNumber[i], 1])
                            {
                                resourceCount[tempResourceInt[0]] -= smelting.ingredientCountRequired[smelting.recipeNumber[i], 0];
                                resourceCount[tempResourceInt[1]] -= smelting.ingredientCountRequired[smelting.recipeNumber[i], 1];

                                idleSmeltsCompletedActual[i] = j;
                            }
                        }

                        else if (smelting.ingredientsRequired[smelting.recipeNumber[i]] == 3)
                        {
                            if (resourceCount[tempResourceInt[0]] >= smelting.ingredientCountRequired[smelting.recipeNumber[i], 0] && resourceCount[tempResourceInt[1]] >= smelting.ingredientCountRequired[smelting.recipeNumber[i], 1] && resourceCount[tempResourceInt[2]] >= smelting.ingredientCountRequired[smelting.recipeNumber[i], 2])
                            {
                                resourceCount[tempResourceInt[0]] -= smelting.ingredientCountRequired[smelting.recipeNumber[i], 0];
                                resourceCount[tempResourceInt[1]] -= smelting.ingredientCountRequired[smelting.recipeNumber[i], 1];
                                resourceCount[tempResourceInt[2]] -= smelting.ingredientCountRequired[smelting.recipeNumber[i], 2];

                                idleSmeltsCompletedActual[i] = j;
                            }
                        }
                    }

                    // A smelter that was running when the game closed already had its ingredients
                    // taken when that cycle started, so its finished output adds one more unit.
                    if (smelting.smelterOn[i])
                    {
                        idleSmeltsCompletedActual[i] += 1;
                    }

                    resourceCount[smelting.product[smelting.recipeNumber[i]]] += idleSmeltsCompletedActual[i];
                    resourceGatheredTotal[smelting.product[smelting.recipeNumber[i]]] += idleSmeltsCompletedActual[i];
                    resourceGatheredThisGalaxy[smelting.product[smelting.recipeNumber[i]]] += idleSmeltsCompletedActual[i];

                    // The array is shared with the next slot and with the crafting pass, so it is
                    // cleared after crediting.
                    idleSmeltsCompletedActual[i] = 0;

                    // If one more cycle is affordable, it is started and paid for now, and its
                    // timer is aligned to the elapsed time. Otherwise the smelter is switched off.
                    if (resourceCount[tempResourceInt[0]] >= smelting.ingredientCountRequired[smelting.recipeNumber[i], 0] && resourceCount[tempResourceInt[1]] >= smelting.ingredientCountRequired[smelting.recipeNumber[i], 1] && resourceCount[tempResourceInt[2]] >= smelting.ingredientCountRequired[smelting.recipeNumber[i], 2])
                    {
                        // Time into the new cycle, taken modulo the cycle length. Example: a 15 s
                        // cycle with 100 s away and a timespanLeft of 10 s gives 110 % 15 = 5.
                        idleSmeltSecondsRemainder[i] = (saveLoad.secondsSinceClose + (float)smelting.timespanLeft[i].TotalSeconds) % (smelting.secondsRequired[smelting.recipeNumber[i]] / smelting.smeltSpeedBonusTotal);

                        // With the numbers above, the end is set 5 s from now and the start 10 s
                        // ago, so the cycle reads as 10 of 15 seconds done.
                        smelting.smelterStartDate[i] = System.DateTime.Now.AddSeconds((smelting.secondsRequired[smelting.recipeNumber[i]] / smelting.smeltSpeedBonusTotal - idleSmeltSecondsRemainder[i]) * -1);
                        smelting.smelterEndDate[i] = System.DateTime.Now.AddSeconds(idleSmeltSecondsRemainder[i]);

                        smelting.timespanLeft[i] = smelting.smelterEndDate[i] - System.DateTime.Now;

                        resourceCount[tempResourceInt[0]] -= smelting.ingredientCountRequired[smelting.recipeNumber[i], 0];
                        resourceCount[tempResourceInt[1]] -= smelting.ingredientCountRequired[smelting.recipeNumber[i], 1];
                        resourceCount[tempResourceInt[2]] -= smelting.ingredientCountRequired[smelting.recipeNumber[i], 2];

                        smelting.smelterOn[i] = true;
                    }
                    else
                    {
                        smelting.smelterOn[i] = false;
                    }
                }
            }

            // The smelting timer restarts once, after all slots are updated.
            smelting.StartSmeltFunctionTimer( );
        }

        // Same cycle logic for crafters, gated by project 2 and using the Crafting component's
        // arrays and timers.
        if (projects.projectUnlockedBool[2])
        {
            crafting.SmelterSpeedBonusTotalCalc( );

            for (int i = 0; i < crafting.smeltersUnlocked; i++)
            {
                if (crafting.recipeSelectedBool[i] && saveLoad.secondsSinceClose >= (float)crafting.timespanLeft[i].TotalSeconds)
                {
                    tempResourceInt[0] = crafting.ingredient[crafting.recipeNumber[i], 0];
                    tempResourceInt[1] = crafting.ingredient[crafting.recipeNumber[i], 1];
                    tempResourceInt[2] = crafting.ingredient[crafting.recipeNumber[i], 2];

                    idleSmeltsCompletedMax[i] = Mathf.Floor(saveLoad.secondsSinceClose / crafting.secondsRequired[crafting.recipeNumber[i]] / crafting.smeltSpeedBonusTotal);

                    for (int j = 1; j <= idleSmeltsCompletedMax[i]; j++)
                    {
                        if (crafting.ingredientsRequired[crafting.recipeNumber[i]] == 1)
                        {
                            if (resourceCount[tempResourceInt[0]] >= crafting.ingredientCountRequired[crafting.recipeNumber[i], 0])
                            {
                                resourceCount[tempResourceInt[0]] -= crafting.ingredientCountRequired[crafting.recipeNumber[i], 0];

                                idleSmeltsCompletedActual[i] = j;
                            }
                        }

                        else if (crafting.ingredientsRequired[crafting.recipeNumber[i]] == 2)
                        {
                            if (resourceCount[tempResourceInt[0]] >= crafting.ingredientCountRequired[crafting.recipeNumber[i], 0] && resourceCount[tempResourceInt[1]] >= crafting.ingredientCountRequired[crafting.recipeNumber[i], 1])
                            {
                                resourceCount[tempResourceInt[0]] -= crafting.ingredientCountRequired[crafting.recipeNumber[i], 0];
                                resourceCount[tempResourceInt[1]] -= crafting.ingredientCountRequired[crafting.recipeNumber[i], 1];

                                idleSmeltsCompletedActual[i] = j;
                            }
                        }

                        else if (crafting.ingredientsRequired[crafting.recipeNumber[i]] == 3)
                        {
                            if (resourceCount[tempResourceInt[0]] >= crafting.ingredientCountRequired[crafting.recipeNumber[i], 0] && resourceCount[tempResourceInt[1]] >= crafting.ingredientCountRequired[crafting.recipeNumber[i], 1] && resourceCount[tempResourceInt[2]] >= crafting.ingredientCountRequired[crafting.recipeNumber[i], 2])
                            {
                                resourceCount[tempResourceInt[0]] -= crafting.ingredientCountRequired[crafting.recipeNumber[i], 0];
                                resourceCount[tempResourceInt[1]] -= crafting.ingredientCountRequired[crafting.recipeNumber[i], 1];
                                resourceCount[tempResourceInt[2]] -= crafting.ingredientCountRequired[crafting.recipeNumber[i], 2];

                                idleSmeltsCompletedActual[i] = j;
                            }
                        }
                    }

                    if (crafting.smelterOn[i])
                    {
                        idleSmeltsCompletedActual[i] += 1;
                    }

                    resourceCount[crafting.product[crafting.recipeNumber[i]]] += idleSmeltsCompletedActual[i];
                    resourceGatheredTotal[crafting.product[crafting.recipeNumber[i]]] += idleSmeltsCompletedActual[i];
                    resourceGatheredThisGalaxy[crafting.product[crafting.recipeNumber[i]]] += idleSmeltsCompletedActual[i];

                    idleSmeltsCompletedActual[i] = 0;

                    if (resourceCount[tempResourceInt[0]] >= crafting.ingredientCountRequired[crafting.recipeNumber[i], 0] && resourceCount[tempResourceInt[1]] >= crafting.ingredientCountRequired[crafting.recipeNumber[i], 1] && resourceCount[tempResourceInt[2]] >= crafting.ingredientCountRequired[crafting.recipeNumber[i], 2])
                    {
                        idleSmeltSecondsRemainder[i] = (saveLoad.secondsSinceClose + (float)crafting.timespanLeft[i].TotalSeconds) % (crafting.secondsRequired[crafting.recipeNumber[i]] / crafting.smeltSpeedBonusTotal);

                        crafting.smelterStartDate[i] = System.DateTime.Now.AddSeconds((crafting.secondsRequired[crafting.recipeNumber[i]] / crafting.smeltSpeedBonusTotal - idleSmeltSecondsRemainder[i]) * -1);
                        crafting.smelterEndDate[i] = System.DateTime.Now.AddSeconds(idleSmeltSecondsRemainder[i]);

                        crafting.timespanLeft[i] = crafting.smelterEndDate[i] - System.DateTime.Now;

                        resourceCount[tempResourceInt[0]] -= crafting.ingredientCountRequired[crafting.recipeNumber[i], 0];
                        resourceCount[tempResourceInt[1]] -= crafting.ingredientCountRequired[crafting.recipeNumber[i], 1];
                        resourceCount[tempResourceInt[2]] -= crafting.ingredientCountRequired[crafting.recipeNumber[i], 2];

                        crafting.smelterOn[i] = true;
                    }
                    else
                    {
                        crafting.smelterOn[i] = false;
                    }
                }
            }

            crafting.StartSmeltFunctionTimer( );
        }

        // PlanetBoostPartialCalcCheck decides whether a planet boost was still running when the
        // game closed.
        boosts.PlanetBoostPartialCalcCheck( );

        if (boosts.planetBoostPartialCalcRequired)
        {
            boosts.planetBoostSecUsed = saveLoad.oldDate - boosts.planetBoostStartDate;

            // The boost lasts 300 seconds. Example: a boost started 120 s before closing leaves
            // 180 s.
            boosts.planetBoostSecRemainingBeforeClosed = 300 - (float)boosts.planetBoostSecUsed.TotalSeconds;

            // Boosted multipliers are applied temporarily so that trip time and rates are
            // recalculated as boosted. They are set back to 1 after the credit below.
            boosts.boostMiningSpeedBonus[boosts.planetBoostedInt] = 8;
            boosts.boostShipSpeedBonus[boosts.planetBoostedInt] = 4;
            boosts.boostCargoBonus[boosts.planetBoostedInt] = 4;

            // SinglePlanetCalc and SinglePlanetValuePerSec act on the planet selected through
            // IntSelect, so the selection is switched to the boosted planet first and set back
            // after.
            int selectedPlanet = IntSelect.planetSelectInt;
            IntSelect.planetSelectInt = boosts.planetBoostedInt;

            planets.SinglePlanetCalc( );

            // Number of boosted trips that fit in the remaining boost time. Example: 180 s left
            // and a 40 s trip gives round(4.5) = 4 shipments, as Mathf.Round rounds halves to even.
            saveLoad.idleNumberOfPlanetShipments[boosts.planetBoostedInt] = Mathf.Round(boosts.planetBoostSecRemainingBeforeClosed / planets.secondsToCompleteTripTotal[boosts.planetBoostedInt]);

            planets.SinglePlanetValuePerSec( );
            IntSelect.planetSelectInt = selectedPlanet;

            // The boost credit repeats the shipment logic above for just this planet and uses
            // field i as its index.
            i = boosts.planetBoostedInt;

            // The boosted shipments are credited in full. saveLoad.idleReducerFraction is left at
            // 1 after this.
            saveLoad.idleReducerFraction = 1.0f;

            resourceRemovedFromPlanet[i, 0] = 0;
            resourceRemovedFromPlanet[i, 1] = 0;
            resourceRemovedFromPlanet[i, 2] = 0;

            if (planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]] <= planets.planetShippingValuePerSec[i])
            {
                resourceCountPerShipment[i, planets.planetResourcePriority1[i]] = (planets.secondsToCompleteTripTotal[i]) * (planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]]);

                resourceRemovedFromPlanet[i, planets.planetResourcePriority1[i]] = resourceCountPerShipment[i, planets.planetResourcePriority1[i]] * saveLoad.idleNumberOfPlanetShipments[i];

                if (planets.planetResourcesAvailable[i] > 1)
                {
                    if (planets.planetResourcePerSec[i, planets.planetResourcePriority2[i]] + planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]] <= planets.planetShippingValuePerSec[i])
                    {
                        resourceCountPerShipment[i, planets.planetResourcePriority2[i]] = (planets.secondsToCompleteTripTotal[i]) * (planets.planetResourcePerSec[i, planets.planetResourcePriority2[i]]);

                        resourceRemovedFromPlanet[i, planets.planetResourcePriority2[i]] = resourceCountPerShipment[i, planets.planetResourcePriority2[i]] * saveLoad.idleNumberOfPlanetShipments[i];

                        if (planets.planetResourcesAvailable[i] > 2)
                        {
                            if (planets.planetResourcePerSec[i, planets.planetResourcePriority3[i]] + planets.planetResourcePerSec[i, planets.planetResourcePriority2[i]] + planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]] <= planets.planetShippingValuePerSec[i])
                            {
                                resourceCountPerShipment[i, planets.planetResourcePriority3[i]] = (planets.secondsToCompleteTripTotal[i]) * (planets.planetResourcePerSec[i, planets.planetResourcePriority3[i]]);

                                resourceRemovedFromPlanet[i, planets.planetResourcePriority3[i]] = resourceCountPerShipment[i, planets.planetResourcePriority3[i]] * saveLoad.idleNumberOfPlanetShipments[i];
                            }
                            else
                            {
                                resourceCountPerShipment[i, planets.planetResourcePriority3[i]] = (planets.secondsToCompleteTripTotal[i]) * (planets.planetResourcePerSec[i, planets.planetResourcePriority3[i]]) * (1 - ((planets.planetResourcePerSec[i, planets.planetResourcePriority3[i]] + planets.planetResourcePerSec[i, planets.planetResourcePriority2[i]] + planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]] - planets.planetShippingValuePerSec[i]) / planets.planetResourcePerSec[i, planets.planetResourcePriority3[i]]));

                                resourceRemovedFromPlanet[i, planets.planetResourcePriority3[i]] = resourceCountPerShipment[i, planets.planetResourcePriority3[i]] * saveLoad.idleNumberOfPlanetShipments[i];
                            }
                        }
                    }
                    else
                    {
                        resourceCountPerShipment[i, planets.planetResourcePriority2[i]] = (planets.secondsToCompleteTripTotal[i]) * (planets.planetResourcePerSec[i, planets.planetResourcePriority2[i]]) * (1 - ((planets.planetResourcePerSec[i, planets.planetResourcePriority2[i]] + planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]] - planets.planetShippingValuePerSec[i]) / planets.planetResourcePerSec[i, planets.planetResourcePriority2[i]]));

                        resourceRemovedFromPlanet[i, planets.planetResourcePriority2[i]] = resourceCountPerShipment[i, planets.planetResourcePriority2[i]] * saveLoad.idleNumberOfPlanetShipments[i];
                    }
                }
            }
            else
            {
                resourceCountPerShipment[i, planets.planetResourcePriority1[i]] = (planets.secondsToCompleteTripTotal[i]) * (planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]]) * (1 - ((planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]] - planets.planetShippingValuePerSec[i]) / planets.planetResourcePerSec[i, planets.planetResourcePriority1[i]]));

                resourceRemovedFromPlanet[i, planets.planetResourcePriority1[i]] = resourceCountPerShipment[i, planets.planetResourcePriority1[i]] * saveLoad.idleNumberOfPlanetShipments[i];
            }

            // Here only home stock is increased; the gathered statistics are not updated for
            // boosted shipments.
            resourceCount[planets.planetResource[i, planets.planetResourcePriority1[i]]] += Mathf.Round(resourceRemovedFromPlanet[i, planets.planetResourcePriority1[i]] * saveLoad.idleReducerFraction);

            if (planets.planetResourcesAvailable[i] > 1)
            {
                resourceCount[planets.planetResource[i, planets.planetResourcePriority2[i]]] += Mathf.Round(resourceRemovedFromPlanet[i, planets.planetResourcePriority2[i]] * saveLoad.idleReducerFraction);

                if (planets.planetResourcesAvailable[i] > 2)
                {
                    resourceCount[planets.planetResource[i, planets.planetResourcePriority3[i]]] += Mathf.Round(resourceRemovedFromPlanet[i, planets.planetResourcePriority3[i]] * saveLoad.idleReducerFraction);
                }
            }

            boosts.boostMiningSpeedBonus[boosts.planetBoostedInt] = 1;
            boosts.boostShipSpeedBonus[boosts.planetBoostedInt] = 1;
            boosts.boostCargoBonus[boosts.planetBoostedInt] = 1;

            // Multipliers are normal again; the boost function is started to carry on the boost
            // from its saved state.
            boosts.StartPlanetBoostFunction( );
        }

        // Clamps any negative home count left by the steps above, for ids below maxItemUnlocked.
        for (int i = 0; i < maxItemUnlocked; i++)
        {
            if (resourceCount[i] < 0)
            {
                resourceCount[i] = 0;
            }
        }
    }

    /// <summary>
    /// Recomputes galaxyTotalValue as resource stock at base value plus cash and cash spent on
    /// upgrades, unlocks, projects and colonization, then uses it to unlock a task and trigger two
    /// dialogues. All accumulators are zeroed first because they are only added to.
    /// </summary>
    public void CalculateGalaxyTotalValue( ) {

        allResourcesValue = 0;
        allOresValue = 0;
        allAlloysValue = 0;
        allItemsValue = 0;

        cashSpentOnPlanetUpgradesTotal = 0;
        cashSpentUnlockingPlanets = 0;
        cashSpentUnlockingSmelters = 0;
        cashSpentUnlockingCrafters = 0;

        // Ore ids 0-29 are all counted, discovered or not. Alloy and item loops stop at the
        // current maxima and include them.
        for (int i = 0; i < 30; i++)
        {
            allOresValue += resourceBaseValue[i] * resourceCount[i];
        }

        for (int i = 30; i <= maxAlloyUnlocked; i++)
        {
            allAlloysValue += resourceBaseValue[i] * resourceCount[i];
        }

        for (int i = 70; i <= maxItemUnlocked; i++)
        {
            allItemsValue += resourceBaseValue[i] * resourceCount[i];
        }

        allResourcesValue = allOresValue + allAlloysValue + allItemsValue;

        // Upgrade spending counts for every planet; unlock prices only for unlocked planets.
        for (int i = 0; i < planets.planetUnlocked.Length; i++)
        {
            cashSpentOnPlanetUpgradesTotal += planets.cashSpentOnPlanetUpgrades[i];

            if (planets.planetUnlocked[i])
            {
                cashSpentUnlockingPlanets += planets.planetUnlockPrice[i];
            }
        }

        // Smelter and crafter unlock prices count only once their projects are unlocked, summing
        // the price of each unlocked slot.
        if (projects.projectUnlockedBool[0])
        {
            for (int i = 0; i < smelting.smeltersUnlocked; i++)
            {
                cashSpentUnlockingSmelters += smelting.smelterUnlockPrice[i];
            }
        }

        if (projects.projectUnlockedBool[2])
        {
            for (int i = 0; i < crafting.smeltersUnlocked; i++)
            {
                cashSpentUnlockingCrafters += crafting.smelterUnlockPrice[i];
            }
        }

        galaxyTotalValue = allResourcesValue + cashSpentOnPlanetUpgradesTotal + cashSpentUnlockingPlanets + cash + cashSpentUnlockingSmelters + cashSpentUnlockingCrafters + projectsUnlockedValueTotalThisGalaxy + colonizationValueTotalThisGalaxy;

        // Above 2.5 million, task 60 becomes ready, but only if it is neither ready nor complete
        // and the previous new-task notice was acknowledged. It then clears that acknowledgement
        // and enables the bottom-bar button with its arrow.
        if (galaxyTotalValue > 2500000 && !tasks.taskReady[60] && !tasks.taskComplete[60] && tasks.newTaskAcknowledgedBool)
        {
            tasks.taskReady[60] = true;
            tasks.newTaskAcknowledgedBool = false;
            tasks.newTaskTextObject.SetActive(true);

            uimanager.bottomBarButton[4].interactable = true;
            uimanager.bottomBarButtonArrowObject[4].SetActive(true);

        }

        // Dialogues 14 and 15 appear only before any galaxy is sold: 14 past 10 million, and 15
        // past one billion once 14 has been shown.
        if (galaxyTotalValue > 10000000 && prestige.galaxiesSold == 0 && !dialogue.dialogueShownSaveBool[14])
        {
            dialogue.currentTextInt = 14;

            dialogue.AnimateTextStart( );
        }

        if (galaxyTotalValue > 1000000000 && prestige.galaxiesSold == 0 && !dialogue.dialogueShownSaveBool[15] && dialogue.dialogueShownSaveBool[14])
        {
            dialogue.currentTextInt = 15;

            dialogue.AnimateTextStart( );
        }

    }

    /// <summary>
    /// Finds the highest discovered ore id in 0-29 and starts the discovered count. Example: ores
    /// 0, 1, 2 and 5 discovered give maxOreUnlocked 5 and a count of 4.
    /// </summary>
    public void CalculateMaxOre( )
    {
        totalResourcesUnlocked = 0;
        maxOreUnlocked = 0;

        for (int i = 0; i < 30; i++)
        {
            if (resourceDiscovered[i])
            {
                maxOreUnlocked = i;
                totalResourcesUnlocked++;
            }
        }

        if (maxOreUnlockedOnce < maxOreUnlocked)
        {
            maxOreUnlockedOnce = maxOreUnlocked;
        }
    }

    /// <summary>
    /// Alloy band 30-69. Starts at 30, so with nothing discovered the maximum is still 30, not 0.
    /// The count is added to, not reset.
    /// </summary>
    public void CalculateMaxAlloy( )
    {
        maxAlloyUnlocked = 30;

        for (int i = 30; i < 70; i++)
        {
            if (resourceDiscovered[i])
            {
                maxAlloyUnlocked = i;
                totalResourcesUnlocked++;
            }
        }

        if (maxAlloyUnlockedOnce < maxAlloyUnlocked)
        {
            maxAlloyUnlockedOnce = maxAlloyUnlocked;
        }
    }

    /// <summary>
    /// Item band from 70 to the end of resourceDiscovered, with 70 as the floor when nothing is
    /// discovered.
    /// </summary>
    public void CalculateMaxItem( )
    {
        maxItemUnlocked = 70;

        for (int i = 70; i < resourceDiscovered.Length; i++)
        {
            if (resourceDiscovered[i])
            {
                maxItemUnlocked = i;
                totalResourcesUnlocked++;
            }
        }

        if (maxItemUnlockedOnce < maxItemUnlocked)
        {
            maxItemUnlockedOnce = maxItemUnlocked;
        }
    }

    /// <summary>
    /// Ore must run first because it is the only one that resets totalResourcesUnlocked.
    /// </summary>
    public void CalculateMaxResources( )
    {
        CalculateMaxOre( );
        CalculateMaxAlloy( );
        CalculateMaxItem( );
    }

    /// <summary>
    /// Revalues every id from each band's start up to its current maximum by setting tempInt before
    /// each call. Because the alloy and item maxima floor at 30 and 70, those ids are always
    /// revalued.
    /// </summary>
    public void CalculateResourceActualValueAllActive( )
    {
        for (int i = 0; i <= maxOreUnlocked; i++)
        {
            tempInt = i;
            CalculateResourceActualValue( );
        }

        for (int i = 30; i <= maxAlloyUnlocked; i++)
        {
            tempInt = i;
            CalculateResourceActualValue( );
        }

        for (int i = 70; i <= maxItemUnlocked; i++)
        {
            tempInt = i;
            CalculateResourceActualValue( );
        }
    }
    /// <summary>
    /// Same as above but bounded by the high-water marks, so resources reached before and no longer
    /// discovered still get a current value.
    /// </summary>
    public void CalculateResourceActualValueAllActiveEver( )
    {
        for (int i = 0; i <= maxOreUnlockedOnce; i++)
        {
            tempInt = i;
            CalculateResourceActualValue( );
        }

        for (int i = 30; i <= maxAlloyUnlockedOnce; i++)
        {
            tempInt = i;
            CalculateResourceActualValue( );
        }

        for (int i = 70; i <= maxItemUnlockedOnce; i++)
        {
            tempInt = i;
            CalculateResourceActualValue( );
        }
    }

    /// <summary>
    /// Computes the unit value of the resource in tempInt as base × (1 + 0.2 × badges) × market
    /// multiplier × project bonus. Example: base 1000, 2 badges, project unlocked and no market
    /// change gives 1000 × 1.4 × 1.1 = 1540.
    /// </summary>
    public void CalculateResourceActualValue( ) {
        // Project 51 boosts alloys and project 52 boosts items; ores get no project bonus.
        resourceBonusFromProjects = 1.0f;
        if (tempInt >= 30 && tempInt < 70)
        {
            if (projects.projectUnlockedBool[51])
            {
                resourceBonusFromProjects = 1.1f;
            }
            else
            {
                resourceBonusFromProjects = 1.0f;
            }
        }
        else if (tempInt >= 70)
        {
            if (projects.projectUnlockedBool[52])
            {
                resourceBonusFromProjects = 1.1f;
            }
            else
            {
                resourceBonusFromProjects = 1.0f;
            }
        }

        // With a market change active for this resource, the multiplier comes from the first of up
        // to four market slots whose resource id matches and whose index is below
        // marketChangesInt[0]. When none matches, slot 0 is used.
        if (market.marketResourceChangeBool[tempInt])
        {
            int marketEntry = 0;

            if (tempInt == market.marketResourceInt[0, 0] && market.marketChangesInt[0] > 0)
            {
                marketEntry = 0;
            }
            else if (tempInt == market.marketResourceInt[1, 0] && market.marketChangesInt[0] > 1)
            {
                marketEntry = 1;
            }
            else if (tempInt == market.marketResourceInt[2, 0] && market.marketChangesInt[0] > 2)
            {
                marketEntry = 2;
            }
            else if (tempInt == market.marketResourceInt[3, 0] && market.marketChangesInt[0] > 3)
            {
                marketEntry = 3;
            }

            resourceActualValue[tempInt] = (resourceBaseValue[tempInt]) * (1 + (0.20f * (challenge.resourceBadges[tempInt]))) * (market.marketResourceBonusAmount[marketEntry, 0]) * resourceBonusFromProjects;

            // A product of 0, such as from a zero market multiplier, falls back to the plain base
            // value.
            if (resourceActualValue[tempInt] == 0)
            {
                resourceActualValue[tempInt] = resourceBaseValue[tempInt];
            }
        }
        else
        {
            // Without a market change only badges and the project bonus apply.
            resourceActualValue[tempInt] = (resourceBaseValue[tempInt]) * (1 + (0.20f * (challenge.resourceBadges[tempInt]))) * (resourceBonusFromProjects);
        }
    }

    //Custom Events
    public void RateGameYes( )
    {
        // Marks the game as rated so the prompt does not return. The store page opens only on
        // Android, and the panel closes on every platform.
        ratedGameBool = true;

        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("market://details?id=com.ElderenTech.IdlePlanetMiner");
        }

        ratePanel.SetActive(false);
    }

    public void RateGameNo( )
    {
        // The coroutine was started by its string name, which is what lets StopCoroutine with the
        // same name cancel a pending prompt.
        StopCoroutine("RateGamePanelFunction");
        ratePanel.SetActive(false);
    }

    public void RateGamePanelFunctionStart( )
    {
        // Clears the UIManager flag that requested this prompt, then starts the delayed prompt.
        uimanager.rateGameOnNextCloseBool = false;
        StartCoroutine("RateGamePanelFunction");
    }

    public IEnumerator RateGamePanelFunction( )
    {
        // The panel appears after 7 seconds, and only while fewer than 6 galaxies have been sold
        // and the game is unrated.
        if (prestige.galaxiesSold < 6 && ratedGameBool == false)
        {
            yield return new WaitForSeconds(7.0f);

            ratePanel.SetActive(true);
        }
    }

    public void GDPRPanelOpen( )
    {
        // Shows the consent panel over a grey backdrop; GDPRAccept hides both.
        gdprPanel.SetActive(true);
        greyBGPanel.SetActive(true);
    }

    public void GDPRCheckBoxClick( )
    {
        // Toggles the checkbox. The accept button is interactable only while the box is ticked.
        if (!gdprCheckboxBool)
        {
            gdprCheckboxBool = true;
            gdprCheckObject.SetActive(true);
            gdprAcceptButton.interactable = true;
        }
        else
        {
            gdprCheckboxBool = false;
            gdprCheckObject.SetActive(false);
            gdprAcceptButton.interactable = false;
        }
    }

    public void GDPRAccept( )
    {
        // Dialogue is initialized before the mothership teleport and the first tutorial step,
        // which follow acceptance.
        gdprPanel.SetActive(false);
        gdprAcceptedBool = true;
        dialogue.DialogueInitialization( );
        greyBGPanel.SetActive(false);

        MothershipTeleportIn( );

        dialogue.Tutorial1( );
    }

    /// <summary>
    /// Opens an external web page in the device browser.
    /// </summary>
    public void EULAOpen( )
    {
        Application.OpenURL("http://www.gamesite.example/archives/3863?a=");
    }

    public void PrivacyPolicyOpen( )
    {
        Application.OpenURL("http://www.gamesite.example/archives/3863?a=");
    }

    /// <summary>
    /// Grants 150 dark matter and shows the daughtership, then saves right away so the purchase
    /// persists before further work. Planet calculations are rerun, the store panel is refreshed if
    /// open, the starter pack ad is hidden and the starter pack panel is closed if it was open.
    /// </summary>
    public void StarterPackUnlock( )
    {
        darkMatter += 150;
        uimanager.DarkMatterUpdate( );
        daughtershipObject.SetActive(true);

        starterBundleUnlockedBool = true;

        saveLoad.Save( );

        planets.AllPlanetCalcs( );

        if (uimanager.storePanelOpenBool)
        {
            uimanager.StorePanelUpdate( );
        }

        daughtershipTeleportInReadyBool = true;
        startPackAdvertisementObject.SetActive(false);

        if (starterPackSpecificPanelOpenBool)
        {
            StarterPackPanelClose( );
        }
    }

    /// <summary>
    /// Grants 750 dark matter and shows the eldership, then saves and refreshes in the same order
    /// as StarterPackUnlock.
    /// </summary>
    public void EpicBundleUnlock( )
    {
        darkMatter += 750;
        uimanager.DarkMatterUpdate( );

        eldershipObject.SetActive(true);

        epicBundleUnlockedBool = true;

        saveLoad.Save( );

        planets.AllPlanetCalcs( );

        if (uimanager.storePanelOpenBool)
        {
            uimanager.StorePanelUpdate( );
        }

        eldershipTeleportInReadyBool = true;
    }

    /// <summary>
    /// Sets the flag, adds 25 beacon tokens with their animation and saves. If the ad boost is
    /// running it is stopped through AdBoostFunctionStop; otherwise the ad boost is marked active,
    /// planet rates are recalculated and its top-right button is shown. The purchased panel is then
    /// displayed.
    /// </summary>
    public void DisableAds( )
    {
        disableAdsUnlockedBool = true;
        beacon.tokens += 25;
        beacon.TokenEarnedAnimationStart( );

        saveLoad.Save( );

        if (uimanager.storePanelOpenBool)
        {
            uimanager.StorePanelUpdate( );
        }

        if (boosts.adBoostActive)
        {
            boosts.AdBoostFunctionStop( );
        }
        else
        {
            boosts.adBoostActive = true;

            planets.AllPlanetCalcs( );

            boosts.adBoostTopRightButtonObject.SetActive(true);
        }

        disableAdsBoughtPanel.SetActive(true);
    }

    /// <summary>
    /// Syncs ship visibility with the saved purchase flags, showing or hiding each ship explicitly.
    /// </summary>
    public void PurchasesInitialization( )
    {
        if (starterBundleUnlockedBool)
        {
            daughtershipObject.SetActive(true);
        }
        else
        {
            daughtershipObject.SetActive(false);
        }

        if (epicBundleUnlockedBool)
        {
            eldershipObject.SetActive(true);
        }
        else
        {
            eldershipObject.SetActive(false);
        }
    }

    /// <summary>
    /// Closes other panels before showing the starter pack panel. starterPackFromAdBool is set here
    /// and cleared on close.
    /// </summary>
    public void StarterPackPanelOpen( )
    {
        uimanager.CloseAll( );
        starterPackSpecificPanel.SetActive(true);
        starterPackSpecificPanelOpenBool = true;
        starterPackFromAdBool = true;
        sounds.Sound0( );
    }

    public void StarterPackPanelClose( )
    {
        starterPackSpecificPanel.SetActive(false);
        starterPackSpecificPanelOpenBool = false;
        starterPackFromAdBool = false;
    }

    public void StarterPackAdActivate( )
    {
        // Started by name; StarterPackAdActivateDelay shows the starter pack advertisement object
        // after 2 seconds.
        StartCoroutine("StarterPackAdActivateDelay");
    }

    public IEnumerator StarterPackAdActivateDelay( )
    {
        yield return new WaitForSeconds(2.0f);

        startPackAdvertisementObject.SetActive(true);
    }

    /// <summary>
    /// Runs the move and the line flash in parallel: the ship starts moving 0.3 s in, and the line
    /// shows from 0.5 s to 1.4 s.
    /// </summary>
    public void MothershipTeleportIn( )
    {
        StartCoroutine("MothershipTeleportInFunction");
        StartCoroutine("MothershipLineFunction");
    }

    /// <summary>
    /// Hides the glow, places the ship at its start point, plays a sound after 0.3 s and then moves
    /// the ship until it reaches the end point, where the glow is turned back on.
    /// </summary>
    public IEnumerator MothershipTeleportInFunction( )
    {
        mothershipGlowObject.SetActive(false);
        motherShipObject.SetActive(true);
        motherShipObject.transform.localPosition = new Vector2(mothershipStartLocation.localPosition.x, mothershipStartLocation.localPosition.y);

        yield return new WaitForSeconds(0.3f);

        sounds.Sound3( );

        while (true)
        {
            // MoveTowards moves at most 150 local units per step and returns the exact target once
            // within range, so the equality check below ends the loop. Example: a start 600 units
            // away arrives in 4 steps.
            motherShipObject.transform.localPosition = Vector2.MoveTowards(motherShipObject.transform.localPosition, mothershipEndLocation.localPosition, 150f);

            if (motherShipObject.transform.localPosition == mothershipEndLocation.localPosition)
            {
                mothershipGlowObject.SetActive(true);
                yield break;
            }

            // WaitForSeconds resumes no sooner than the next frame, so in practice this steps
            // about once per frame.
            yield return new WaitForSeconds(0.002f);
        }
    }

    /// <summary>
    /// Flashes the mothership line: it turns on after 0.5 s and off 0.9 s later.
    /// </summary>
    public IEnumerator MothershipLineFunction( )
    {
        yield return new WaitForSeconds(0.5f);

        mothershipLineObject.SetActive(true);

        yield return new WaitForSeconds(0.9f);

        mothershipLineObject.SetActive(false);
    }

    public void DaughtershipTeleportIn( )
    {
        StartCoroutine("DaughtershipTeleportInFunction");
        StartCoroutine("DaughtershipLineFunction");
    }

    /// <summary>
    /// Same movement as the mothership, without the glow object.
    /// </summary>
    public IEnumerator DaughtershipTeleportInFunction( )
    {
        daughtershipObject.SetActive(true);
        daughtershipObject.transform.localPosition = new Vector2(daughtershipStartLocation.localPosition.x, daughtershipStartLocation.localPosition.y);

        yield return new WaitForSeconds(0.3f);

        sounds.Sound3( );

        while (true)
        {
            daughtershipObject.transform.localPosition = Vector2.MoveTowards(daughtershipObject.transform.localPosition, daughtershipEndLocation.localPosition, 150f);

            if (daughtershipObject.transform.localPosition == daughtershipEndLocation.localPosition)
            {
                yield break;
            }

            yield return new WaitForSeconds(0.002f);
        }
    }

    public IEnumerator DaughtershipLineFunction( )
    {
        yield return new WaitForSeconds(0.5f);

        daughtershipLineObject.SetActive(true);

        yield return new WaitForSeconds(0.9f);

        daughtershipLineObject.SetActive(false);
    }

    public void EldershipTeleportIn( )
    {
        StartCoroutine("EldershipTeleportInFunction");
        StartCoroutine("EldershipLineFunction");
    }

    /// <summary>
    /// Same movement as the mothership, for the eldership, without the glow object.
    /// </summary>
    public IEnumerator EldershipTeleportInFunction( )
    {
        eldershipObject.SetActive(true);
        eldershipObject.transform.localPosition = new Vector2(eldershipStartLocation.localPosition.x, eldershipStartLocation.localPosition.y);

        yield return new WaitForSeconds(0.3f);

        sounds.Sound3( );

        while (true)
        {
            eldershipObject.transform.localPosition = Vector2.MoveTowards(eldershipObject.transform.localPosition, eldershipEndLocation.localPosition, 150f);

            if (eldershipObject.transform.localPosition == eldershipEndLocation.localPosition)
            {
                yield break;
            }

            yield return new WaitForSeconds(0.002f);
        }
    }

    public IEnumerator EldershipLineFunction( )
    {
        yield return new WaitForSeconds(0.5f);

        eldershipLineObject.SetActive(true);

        yield return new WaitForSeconds(0.9f);

        eldershipLineObject.SetActive(false);
    }

    /// <summary>
    /// Rebuilds per-second flow for every resource id: inflow from each planet's resource slots and
    /// outflow from ingredients used by smelters with a selected recipe.
    /// </summary>
    public void ResourceInOutCalc( )
    {

        for (int i = 0; i < resourceInPerSec.Length; i++)
        {
            resourceInPerSecTemp[i] = 0;
            resourceOutPerSecTemp[i] = 0;
        }

        for (int i = 0; i < planets.bestPlanetUnlocked + 1; i++)
        {
            for (int j = 0; j < planets.planetResourcesAvailable[i]; j++)
            {
                resourceInPerSecTemp[planets.planetResource[i, j]] += planets.resourceInPerSecPlanet[i, j];
            }
        }

        for (int i = 0; i < smelting.smeltersUnlocked; i++)
        {
            if (smelting.recipeSelectedBool[i])
            {
                for (int j = 0; j < smelting.ingredientsRequired[smelting.recipeNumber[i]]; j++)
                {
                    // Outflow per ingredient is count per cycle divided by the bonus-adjusted
                    // cycle time. Example: 10 ore every 5 s adds 2 per second.
                    resourceOutPerSecTemp[smelting.ingredient[smelting.recipeNumber[i], j]] += smelting.ingredientCountRequired[smelting.recipeNumber[i], j] / smelting.secondsRequiredAfterBonus[smelting.recipeNumber[i]];
                }
            }
        }

        // Copies the finished sums and computes net flow. Example: in 3 and out 2 gives 1.
        for (int i = 0; i < resourceInPerSec.Length; i++)
        {
            resourceInPerSec[i] = resourceInPerSecTemp[i];
            resourceOutPerSec[i] = resourceOutPerSecTemp[i];

            resourceInMinusOutPerSec[i] = resourceInPerSec[i] - resourceOutPerSec[i];
        }
    }

    public void TopCenterTextEvent( )
    {
        StartCoroutine("TopCenterTextEventFunction");
    }

    public IEnumerator TopCenterTextEventFunction( )
    {
        yield return new WaitForSeconds(1.0f);
    }

    /// <summary>
    /// Example: a prestige benefit of 3600 raises the cap from 7200 to 10800 seconds.
    /// </summary>
    public void CalculateMaxIdleTime( )
    {
        maxIdleTime = 7200 + prestige.prestigeRewardBenefit[9];
    }

    public void Subreddit( )
    {
        Application.OpenURL("http://www.gamesite.example/archives/3863?a=");
    }

    /// <summary>
    /// Toggles between a 30 and a 60 frames-per-second target and shows the checkmark while the
    /// lower cap is active.
    /// </summary>
    public void ChangeFrameRate( )
    {
        if (!batterySaverBool)
        {
            Application.targetFrameRate = 30;
            batterySaverBool = true;
            batterySaverCheckObject.SetActive(true);
        }
        else
        {
            Application.targetFrameRate = 60;
            batterySaverBool = false;
            batterySaverCheckObject.SetActive(false);
        }
    }

    /// <summary>
    /// Closes other panels first, plays a sound and shows the daughtership detail panel.
    /// </summary>
    public void DaughtershipDetailPanelOpen( )
    {
        uimanager.CloseAll( );
        sounds.Sound0( );
        daughtershipDetailPanel.SetActive(true);
        daughtershipDetailPanelOpenBool = true;
    }

    public void DaughtershipDetailPanelClose( )
    {
        sounds.Sound1( );
        daughtershipDetailPanel.SetActive(false);
        daughtershipDetailPanelOpenBool = false;
    }

    /// <summary>
    /// Unlike the daughtership version, this leaves other panels open.
    /// </summary>
    public void EldershipDetailPanelOpen( )
    {
        sounds.Sound0( );
        eldershipDetailPanel.SetActive(true);
        eldershipDetailPanelOpenBool = true;
    }

    public void EldershipDetailPanelClose( )
    {
        sounds.Sound1( );
        eldershipDetailPanel.SetActive(false);
        eldershipDetailPanelOpenBool = false;
    }
}
