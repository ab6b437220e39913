/*
 * Runs planet mining and shipping for an idle game built on Unity. It holds the per-planet data,
 * upgrade levels and costs, and mining rates. It times ship round trips against wall-clock dates,
 * moves cargo into the homebase resource counts and shows popups at drop-off.
 * PlanetsInitialization fills the tables and starts a 2-second coroutine that splits each planet's
 * shipping capacity across its resources. PlanetMineFunction adds mined amounts to the planet
 * stockpiles every 0.1 s, and Update calls Timers each frame; Timers calls ResourcePickUp once a
 * trip passes halfway and ResourceDropOff when it ends. Methods pass the planet they work on
 * through shared integer fields (c, d, l, a), so callers set the right one before calling methods
 * such as PlanetMaxSpeedCheck, RestartTrip or ResourcePickUp, and planets whose round trip drops
 * under 0.25 s switch to the per-second flow of PlanetSpeedMaxFunction.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Advertisements;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// As a MonoBehaviour it gets Update every frame, and its coroutines are started by string name,
/// which lets StopCoroutine with the same string end them.
/// </summary>
public class Planets : MonoBehaviour {
	/// <summary>
	/// References to the other game systems. The formulas below index the arrays of boosts,
	/// colonize, prestige, beacon, managers and projects by planet, so each reference must be
	/// assigned before PlanetsInitialization runs.
	/// </summary>
	public Homebase homebase;
	public Spaceships spaceships;
	public UIManager uiManager;
	public SaveLoad saveLoad;
	public Sounds sounds;
	public Boosts boosts;
	public Rovers rovers;
	public Managers managers;
	public Smelting smelting;
	public Crafting crafting;
	public Projects projects;
	public Colonize colonize;
	public Prestige prestige;
	public Tasks tasks;
	public Dialogue dialogue;
	public Beacon beacon;

	//planets
	public string[] planetName;
	/// <summary>
	/// Cash needed to unlock each planet. It is also the source of every upgrade cost base, which
	/// PlanetsInitialization sets to 5% of this price.
	/// </summary>
	public float[] planetUnlockPrice;
	/// <summary>
	/// Unlock flags. BestPlanetUnlockedCalc derives bestPlanetUnlocked and the unlocked count from
	/// them, and most loops skip planets whose flag is false.
	/// </summary>
	public bool[] planetUnlocked;
	/// <summary>
	/// How many of the three resource slots (1 to 3) a planet uses. Slot loops run from 0 to this
	/// count minus one, so mining and pickup never touch the slots above it.
	/// </summary>
	public int[] planetResourcesAvailable;
	/// <summary>
	/// One-way distance. A leg takes planetDistance / speed seconds and a round trip takes twice
	/// that.
	/// </summary>
	public float[] planetDistance;

	//current shipping
	public Text[,] planetResourceText = new Text[60, 3];
	/// <summary>
	/// Grids indexed [planet, slot], with room for 60 planets and 3 slots. PlanetsInitialization
	/// fills data only for planets 0 to 53.
	/// </summary>
	public Text[,] planetResourcePerSecText = new Text[60, 3];
	/// <summary>
	/// Resource id held in each slot. It is the index into homebase.resourceBaseValue,
	/// homebase.resourceCount and uiManager.resourceSpriteArray.
	/// </summary>
	public int[,] planetResource = new int[60, 3];
	/// <summary>
	/// Percent of the planet's mining speed given to each slot. For every planet filled below, the
	/// yields add up to 100.
	/// </summary>
	public int[,] planetResourceYield = new int[60, 3];
	/// <summary>
	/// Stockpile waiting on the planet. PlanetMineFunction raises it, and ResourcePickUp or
	/// PlanetSpeedMaxFunction drain it.
	/// </summary>
	public float[,] planetResourceCount = new float[60, 3];
	/// <summary>
	/// Mined units per second per slot, already scaled by gameSpeed. The Visible twin divides
	/// gameSpeed back out for display.
	/// </summary>
	public float[,] planetResourcePerSec = new float[60, 3];
	public float[,] planetResourcePerSecVisible = new float[60, 3];
	/// <summary>
	/// Per-planet trip timing in seconds: one leg, the full round trip, the time left and the
	/// fraction done. Timers refreshes the last two every frame.
	/// </summary>
	public float[] secondsToPlanet;
	public float[] secondsToCompleteTripTotal;
	public float[] secondsToCompleteTripLeft;
	public float[] tripPercentComplete;
	/// <summary>
	/// Cargo currently aboard each ship, filled at pickup and emptied into homebase at drop-off.
	/// Pickup adds to it with +=, so it relies on drop-off having zeroed it.
	/// </summary>
	public float[,] resourceCountOnShip = new float[60, 3];
	/// <summary>
	/// Scratch value for the new round-trip time in RecalculateSpecificRouteTimer.
	/// </summary>
	public float newSecondsToCompleteTripTotal;
	/// <summary>
	/// Wall-clock start and end of each planet's current trip. Timing uses DateTime.Now rather than
	/// frame time, so trips keep elapsing while the game is closed and StartTrips can resume them.
	/// </summary>
	public DateTime[] tripStartDate = new DateTime[60];
	public DateTime[] tripEndDate = new DateTime[60];
	/// <summary>
	/// End date minus now, recomputed every frame by Timers. StartTrips compares it with the
	/// seconds the game was closed.
	/// </summary>
	public TimeSpan[] timespanToCompleteTripTotal = new TimeSpan[60];
	public TimeSpan[] timespanToCompleteTripCurrent = new TimeSpan[60];
	/// <summary>
	/// Cached yield instructions, so loops do not allocate a new WaitForSeconds on each pass.
	/// timer1 (0.1 s) paces PlanetMineFunction.
	/// </summary>
	public WaitForSeconds timer0 = new WaitForSeconds(0.02f);
	public WaitForSeconds timer1 = new WaitForSeconds(0.1f);
	public WaitForSeconds timer2 = new WaitForSeconds(0.5f);
	public WaitForSeconds timer3 = new WaitForSeconds(1f);
	public WaitForSeconds timer4 = new WaitForSeconds(0.0167f);

	//upgrades
	public float[] miningSpeed;
	public float[] miningSpeedVisible;
	/// <summary>
	/// Upgrade levels start at 1. Every formula uses level - 1, so level 1 gives the base value.
	/// </summary>
	public int[] miningSpeedLevel;
	/// <summary>
	/// The cost base is the level-1 price, and the current cost grows by a factor of 1.3 for each
	/// level above 1.
	/// </summary>
	public float[] miningSpeedUpgradeCostBase;
	public float[] miningSpeedUpgradeCost;
	public float[] speed;
	public float[] speedVisible;
	public int[] speedLevel;
	public float[] speedUpgradeCost;
	public float[] speedUpgradeCostBase;
	public float[] cargo;
	public float[] cargoVisible;
	public int[] cargoLevel;
	public float[] cargoUpgradeCost;
	public float[] cargoUpgradeCostBase;
	/// <summary>
	/// Set once pickup has run for the current trip, so Timers calls ResourcePickUp only once per
	/// trip. ResourceDropOff clears it.
	/// </summary>
	public bool[] resourcesPickedUpBool;
	/// <summary>
	/// Free cargo space left during ResourcePickUp after the higher-priority slots are loaded.
	/// </summary>
	public float cargoTempLeftover;
	/// <summary>
	/// Sum of the three upgrade levels, written by CalculatePlanetLevel.
	/// </summary>
	public int[] planetTotalLevel;

	//planet priorities
	public int[] planetResourcePriority1;
	/// <summary>
	/// Slot indexes (0 to 2) giving the order in which slots are loaded when cargo is short,
	/// priority 1 first. Priority 3 is read only for planets with three slots.
	/// </summary>
	public int[] planetResourcePriority2;
	public int[] planetResourcePriority3;

	//resource value per sec
	public float[,] resourceInPerSecPlanet = new float[60, 3];
	/// <summary>
	/// Per-second inflow of each slot toward homebase. ResourceRealShippingPlanetCalc sets it every
	/// 2 s, and PlanetSpeedMaxFunction adds it each second for past-max planets.
	/// </summary>
	public float[,] resourceOutPerSecPlanet = new float[60, 3];
	public float[,] planetResourceProductionPerSec;
	/// <summary>
	/// Per-planet rates: value mined per second, cargo moved per second by shipping, and the
	/// smaller of the two as the actual rate.
	/// </summary>
	public float[] planetValueProductionPerSec;
	public float[] planetShippingValuePerSec;
	public float[] planetActualValuePerSec;
	/// <summary>
	/// Running total of the cash each planet's upgrades have cost.
	/// </summary>
	public float[] cashSpentOnPlanetUpgrades;
	public float allPlanetActualValuePerSec;
	/// <summary>
	/// After a value calculation exactly one of these is true for a planet: mine-limited when
	/// shipping can carry everything mined, shipping-limited otherwise.
	/// </summary>
	public bool[] planetMineLimited;
	public bool[] planetShippingLimited;

	//resource drop off animation
	//1 resource
	public GameObject resourceDropOffTextObject0;
	/// <summary>
	/// Six identical popup sets, each with a root object, its image and transform, and text, box
	/// and icon arrays indexed by resource slot. ResourceDropOffAnimation cycles through them so up
	/// to six drop-off popups can animate at once.
	/// </summary>
	public Image resourceDropOffTextObjectImage0;
	public Transform resourceDropOffTextObjectTransform0;
	public Text[] resourceDropOffText0;
	public Image[] resourceDropOffImage0;
	public GameObject[] resourceDropOffTextBox0;
	//2 resources
	public GameObject resourceDropOffTextObject1;
	public Image resourceDropOffTextObjectImage1;
	public Transform resourceDropOffTextObjectTransform1;
	public Text[] resourceDropOffText1;
	public GameObject[] resourceDropOffTextBox1;
	public Image[] resourceDropOffImage1;
	//3 resources
	public GameObject resourceDropOffTextObject2;
	public Image resourceDropOffTextObjectImage2;
	public Transform resourceDropOffTextObjectTransform2;
	public Text[] resourceDropOffText2;
	public GameObject[] resourceDropOffTextBox2;
	public Image[] resourceDropOffImage2;
	//4 resources
	public GameObject resourceDropOffTextObject3;
	public Image resourceDropOffTextObjectImage3;
	public Transform resourceDropOffTextObjectTransform3;
	public Text[] resourceDropOffText3;
	public GameObject[] resourceDropOffTextBox3;
	public Image[] resourceDropOffImage3;
	//5 resources
	public GameObject resourceDropOffTextObject4;
	public Image resourceDropOffTextObjectImage4;
	public Transform resourceDropOffTextObjectTransform4;
	public Text[] resourceDropOffText4;
	public GameObject[] resourceDropOffTextBox4;
	public Image[] resourceDropOffImage4;
	//6 resources
	public GameObject resourceDropOffTextObject5;
	public Image resourceDropOffTextObjectImage5;
	public Transform resourceDropOffTextObjectTransform5;
	public Text[] resourceDropOffText5;
	public GameObject[] resourceDropOffTextBox5;
	public Image[] resourceDropOffImage5;
	/// <summary>
	/// Which popup set (0 to 5) the next drop-off uses. Each animation advances it, and set 5 wraps
	/// it back to 0.
	/// </summary>
	public int resourceDropOffAnimationCounter;
	/// <summary>
	/// Per-planet positions where that planet's drop-off popup is placed.
	/// </summary>
	public Transform[] shipHomeTransform;

	//beacon
	public float gameSpeed;

	//managers
	public bool[] managerAssignedBool;
	/// <summary>
	/// Index into the managers arrays for the manager on each planet. It is read only when
	/// managerAssignedBool is true for that planet.
	/// </summary>
	public int[] managerAssignedInt;
	/// <summary>
	/// Scratch value shared by the three speed formulas, each of which sets it fresh before use.
	/// </summary>
	public float managerBonus;

	//totalupgradebonus
	public float mineProjectBonus;
	/// <summary>
	/// Bonus multipliers rebuilt by the three TotalBonusCalc methods. Each one is 1 when its source
	/// is off.
	/// </summary>
	public float speedProjectBonus;
	public float cargoProjectBonus;
	public float mineTotalBonus;
	public float speedTotalBonus;
	public float cargoTotalBonus;
	public float mineStarterBundleBonus;
	public float speedStarterBundleBonus;
	public float cargoStarterBundleBonus;
	public float mineEpicBundleBonus;
	public float speedEpicBundleBonus;
	public float cargoEpicBundleBonus;
	public float mineAdBoostBonus;

	//stronghold
	public int bestPlanetUnlocked;
	public int bestPlanetUnlockedEver;
	/// <summary>
	/// Largest miningSpeed seen by CalculateHighMineRatePlanet. This class only ever raises it.
	/// </summary>
	public float highestCurrentMineRate;

	//past max speed
	public bool[] planetSpeedPastMax;
	public Button[] planetButton;
	public GameObject upgradeDescriptionPanel;

	//counters
	public int a;
	/// <summary>
	/// Shared integer fields that hand a planet index between methods. c is used by the rate and
	/// cost formulas, d by SinglePlanetValuePerSec, l by the trip, pickup and priority methods, and
	/// a by the drop-off animation. Loop variables named a inside methods are locals that hide the
	/// field.
	/// </summary>
	public int b;
	public int c;
	public int d;
	public int i;
	public int l;
	public int m;
	public int n;
	public int u;
	public int y;
	public int z;
	public int ab;

	/// <summary>
	/// Fills the static planet tables, then derives the upgrade cost bases and starts the
	/// shipping-share coroutine. Locked planets first have their three levels reset to 1, so a
	/// planet unlocked later starts at base rates. The trailing calls must stay in order:
	/// BestPlanetUnlockedCalc sets homebase.planetsUnlocked, which ChangeBeginningTimerAdjustment
	/// reads, and bestPlanetUnlocked, which bounds PlanetMaxSpeedCheckAll.
	/// </summary>
	public void PlanetsInitialization() {
		for (int a = 0; a < planetUnlocked.Length; a++) {
			if (!planetUnlocked[a]) {
				miningSpeedLevel[a] = 1;
				speedLevel[a] = 1;
				cargoLevel[a] = 1;
			}
		}

		//planet0
		planetName[0] = "巴罗尔";
		// Each planet block sets a display name, the one-way distance, the slot count, the
		// resource id and yield of each slot, the cost bases and the unlock price. Planet 0 has a
		// single slot that takes all of its mining speed.
		planetDistance[0] = 18f;
		planetResourcesAvailable[0] = 1;
		//planet resource 1
		planetResource[0, 0] = 0;
		planetResourceYield[0, 0] = 100;

		miningSpeedUpgradeCostBase[0] = 2f;
		speedUpgradeCostBase[0] = 2f;
		cargoUpgradeCostBase[0] = 2f;

		planetUnlockPrice[0] = 100f;

		//planet1
		planetName[1] = "德拉斯塔";
		planetDistance[1] = 19f;
		// Two slots: 80% of the mining speed goes to resource 0 and 20% to resource 1.
		planetResourcesAvailable[1] = 2;
		//planet resource 1 and 2
		planetResource[1, 0] = 0;
		planetResource[1, 1] = 1;
		planetResourceYield[1, 0] = 80;
		planetResourceYield[1, 1] = 20;

		miningSpeedUpgradeCostBase[1] = 3f;
		speedUpgradeCostBase[1] = 3f;
		cargoUpgradeCostBase[1] = 3f;

		planetUnlockPrice[1] = 200f;

		//planet2
		planetName[2] = "阿纳迪奥斯";
		planetDistance[2] = 19f;
		planetResourcesAvailable[2] = 2;
		//planet resource 1 and 1
		planetResource[2, 0] = 0;
		planetResource[2, 1] = 1;
		planetResourceYield[2, 0] = 50;
		planetResourceYield[2, 1] = 50;

		miningSpeedUpgradeCostBase[2] = 6f;
		speedUpgradeCostBase[2] = 6f;
		cargoUpgradeCostBase[2] = 6f;

		planetUnlockPrice[2] = 500f;

		//planet3
		planetName[3] = "德霍伦";
		planetDistance[3] = 19f;
		planetResourcesAvailable[3] = 2;
		//planet resource
		planetResource[3, 0] = 1;
		planetResource[3, 1] = 2;
		planetResourceYield[3, 0] = 80;
		planetResourceYield[3, 1] = 20;

		miningSpeedUpgradeCostBase[3] = 10f;
		speedUpgradeCostBase[3] = 10f;
		cargoUpgradeCostBase[3] = 10f;

		planetUnlockPrice[3] = 1250f;

		//planet4
		planetName[4] = "维尔";
		planetDistance[4] = 20f;
		// Three slots, splitting the mining speed 50/30/20.
		planetResourcesAvailable[4] = 3;
		//planet resource
		planetResource[4, 0] = 2;
		planetResource[4, 1] = 1;
		planetResource[4, 2] = 0;
		planetResourceYield[4, 0] = 50;
		planetResourceYield[4, 1] = 30;
		planetResourceYield[4, 2] = 20;

		miningSpeedUpgradeCostBase[4] = 19f;
		speedUpgradeCostBase[4] = 19f;
		cargoUpgradeCostBase[4] = 19f;

		planetUnlockPrice[4] = 5000f;

		//planet5
		planetName[5] = "牛顿";
		planetDistance[5] = 21f;
		planetResourcesAvailable[5] = 1;
		//planet resource
		planetResource[5, 0] = 2;
		planetResourceYield[5, 0] = 100;

		miningSpeedUpgradeCostBase[5] = 32f;
		speedUpgradeCostBase[5] = 32f;
		cargoUpgradeCostBase[5] = 32f;

		planetUnlockPrice[5] = 9000f;

		//planet6
		planetName[6] = "寡妇";
		planetDistance[6] = 22f;
		planetResourcesAvailable[6] = 3;
		//planet resource
		planetResource[6, 0] = 1;
		planetResource[6, 1] = 0;
		planetResource[6, 2] = 3;
		planetResourceYield[6, 0] = 40;
		planetResourceYield[6, 1] = 40;
		planetResourceYield[6, 2] = 20;

		miningSpeedUpgradeCostBase[6] = 57f;
		speedUpgradeCostBase[6] = 57f;
		cargoUpgradeCostBase[6] = 57f;

		planetUnlockPrice[6] = 15000f;

		//planet7
		planetName[7] = "黄泉";
		planetDistance[7] = 23f;
		planetResourcesAvailable[7] = 2;
		//planet resource
		planetResource[7, 0] = 3;
		planetResource[7, 1] = 0;
		planetResourceYield[7, 0] = 60;
		planetResourceYield[7, 1] = 40;

		miningSpeedUpgradeCostBase[7] = 103f;
		speedUpgradeCostBase[7] = 103f;
		cargoUpgradeCostBase[7] = 103f;

		planetUnlockPrice[7] = 25000f;

		//planet8
		planetName[8] = "长江";
		planetDistance[8] = 23f;
		planetResourcesAvailable[8] = 2;
		//planet resource
		planetResource[8, 0] = 3;
		planetResource[8, 1] = 4;
		planetResourceYield[8, 0] = 80;
		planetResourceYield[8, 1] = 20;

		miningSpeedUpgradeCostBase[8] = 186f;
		speedUpgradeCostBase[8] = 186f;
		cargoUpgradeCostBase[8] = 186f;

		planetUnlockPrice[8] = 40000f;

		//planet9
		planetName[9] = "佐尔法伊阁";
		planetDistance[9] = 25f;
		planetResourcesAvailable[9] = 3;
		//planet resource
		planetResource[9, 0] = 4;
		planetResource[9, 1] = 3;
		planetResource[9, 2] = 2;
		planetResourceYield[9, 0] = 50;
		planetResourceYield[9, 1] = 30;
		planetResourceYield[9, 2] = 20;

		miningSpeedUpgradeCostBase[9] = 334f;
		speedUpgradeCostBase[9] = 334f;
		cargoUpgradeCostBase[9] = 334f;

		planetUnlockPrice[9] = 75000f;

		//planet10
		planetName[10] = "埃米尔";
		planetDistance[10] = 26f;
		planetResourcesAvailable[10] = 1;
		//planet resource
		planetResource[10, 0] = 4;
		planetResourceYield[10, 0] = 100;

		miningSpeedUpgradeCostBase[10] = 602f;
		speedUpgradeCostBase[10] = 602f;
		cargoUpgradeCostBase[10] = 602f;

		planetUnlockPrice[10] = 150000f;

		//planet11
		planetName[11] = "遗迹";
		planetDistance[11] = 28f;
		planetResourcesAvailable[11] = 3;
		//planet resource
		planetResource[11, 0] = 2;
		planetResource[11, 1] = 3;
		planetResource[11, 2] = 5;
		planetResourceYield[11, 0] = 45;
		planetResourceYield[11, 1] = 35;
		planetResourceYield[11, 2] = 20;

		miningSpeedUpgradeCostBase[11] = 1083f;
		speedUpgradeCostBase[11] = 1083f;
		cargoUpgradeCostBase[11] = 1083f;

		planetUnlockPrice[11] = 250000f;

		//planet12
		planetName[12] = "冰魔";
		planetDistance[12] = 30f;
		planetResourcesAvailable[12] = 2;
		//planet resource
		planetResource[12, 0] = 5;
		planetResource[12, 1] = 4;
		planetResourceYield[12, 0] = 80;
		planetResourceYield[12, 1] = 20;

		miningSpeedUpgradeCostBase[12] = 1949f;
		speedUpgradeCostBase[12] = 1949f;
		cargoUpgradeCostBase[12] = 1949f;

		planetUnlockPrice[12] = 400000f;

		//planet13
		planetName[13] = "巴塔拉";
		planetDistance[13] = 33f;
		planetResourcesAvailable[13] = 3;
		//planet resource
		planetResource[13, 0] = 0;
		planetResource[13, 1] = 1;
		planetResource[13, 2] = 6;
		planetResourceYield[13, 0] = 40;
		planetResourceYield[13, 1] = 40;
		planetResourceYield[13, 2] = 20;

		miningSpeedUpgradeCostBase[13] = 3508f;
		speedUpgradeCostBase[13] = 3508f;
		cargoUpgradeCostBase[13] = 3508f;

		planetUnlockPrice[13] = 800000f;

		//planet14
		planetName[14] = "弥卡书";
		planetDistance[14] = 35f;
		planetResourcesAvailable[14] = 2;
		//planet resource
		planetResource[14, 0] = 6;
		planetResource[14, 1] = 5;
		planetResourceYield[14, 0] = 50;
		planetResourceYield[14, 1] = 50;

		miningSpeedUpgradeCostBase[14] = 6398f;
		speedUpgradeCostBase[14] = 6398f;
		cargoUpgradeCostBase[14] = 6398f;

		planetUnlockPrice[14] = 1500000f;

		//planet15
		planetName[15] = "普拉纳斯";
		planetDistance[15] = 37f;
		planetResourcesAvailable[15] = 1;
		//planet resource
		planetResource[15, 0] = 6;
		planetResourceYield[15, 0] = 100;

		miningSpeedUpgradeCostBase[15] = 11367f;
		speedUpgradeCostBase[15] = 11367f;
		cargoUpgradeCostBase[15] = 11367f;

		planetUnlockPrice[15] = 3000000f;

		//planet16
		planetName[16] = "卡斯特勒";
		planetDistance[16] = 40f;
		planetResourcesAvailable[16] = 3;
		//planet resource
		planetResource[16, 0] = 4;
		planetResource[16, 1] = 3;
		planetResource[16, 2] = 7;
		planetResourceYield[16, 0] = 40;
		planetResourceYield[16, 1] = 35;
		planetResourceYield[16, 2] = 25;

		miningSpeedUpgradeCostBase[16] = 20461f;
		speedUpgradeCostBase[16] = 20461f;
		cargoUpgradeCostBase[16] = 20461f;

		planetUnlockPrice[16] = 6000000f;

		//planet17
		planetName[17] = "蛇发女妖";
		planetDistance[17] = 40f;
		planetResourcesAvailable[17] = 2;
		//planet resource
		planetResource[17, 0] = 7;
		planetResource[17, 1] = 2;
		planetResourceYield[17, 0] = 80;
		planetResourceYield[17, 1] = 20;

		miningSpeedUpgradeCostBase[17] = 36829f;
		speedUpgradeCostBase[17] = 36829f;
		cargoUpgradeCostBase[17] = 36829f;

		planetUnlockPrice[17] = 12000000f;

		//planet18
		planetName[18] = "帕尼萨";
		planetDistance[18] = 45f;
		planetResourcesAvailable[18] = 2;
		//planet resource
		planetResource[18, 0] = 6;
		planetResource[18, 1] = 8;
		planetResourceYield[18, 0] = 70;
		planetResourceYield[18, 1] = 30;

		miningSpeedUpgradeCostBase[18] = 68134f;
		speedUpgradeCostBase[18] = 68134f;
		cargoUpgradeCostBase[18] = 68134f;

		planetUnlockPrice[18] = 25000000f;

		//planet19
		planetName[19] = "奥利逊尼";
		planetDistance[19] = 48f;
		planetResourcesAvailable[19] = 2;
		//planet resource
		planetResource[19, 0] = 8;
		planetResource[19, 1] = 7;
		planetResourceYield[19, 0] = 70;
		planetResourceYield[19, 1] = 30;

		miningSpeedUpgradeCostBase[19] = 129454f;
		speedUpgradeCostBase[19] = 129454f;
		cargoUpgradeCostBase[19] = 129454f;

		planetUnlockPrice[19] = 50000000f;

		//planet20
		planetName[20] = "忒修斯";
		planetDistance[20] = 51f;
		planetResourcesAvailable[20] = 1;
		//planet resource
		planetResource[20, 0] = 8;
		planetResourceYield[20, 0] = 100;

		miningSpeedUpgradeCostBase[20] = 252435f;
		speedUpgradeCostBase[20] = 252435f;
		cargoUpgradeCostBase[20] = 252435f;

		planetUnlockPrice[20] = 100000000f;

		//planet21
		planetName[21] = "泽兰尼";
		planetDistance[21] = 54f;
		planetResourcesAvailable[21] = 2;
		//planet resource
		planetResource[21, 0] = 5;
		planetResource[21, 1] = 9;
		planetResourceYield[21, 0] = 70;
		planetResourceYield[21, 1] = 30;

		miningSpeedUpgradeCostBase[21] = 504870;
		speedUpgradeCostBase[21] = 504870f;
		cargoUpgradeCostBase[21] = 504870f;

		planetUnlockPrice[21] = 200000000f;

		//planet22
		planetName[22] = "函";
		planetDistance[22] = 57f;
		planetResourcesAvailable[22] = 3;
		//planet resource
		planetResource[22, 0] = 9;
		planetResource[22, 1] = 7;
		planetResource[22, 2] = 6;
		planetResourceYield[22, 0] = 70;
		planetResourceYield[22, 1] = 20;
		planetResourceYield[22, 2] = 10;

		miningSpeedUpgradeCostBase[22] = 1009741f;
		speedUpgradeCostBase[22] = 1009741f;
		cargoUpgradeCostBase[22] = 1009741f;

		planetUnlockPrice[22] = 400000000f;

		//planet23
		planetName[23] = "斯特纳斯";
		planetDistance[23] = 58f;
		planetResourcesAvailable[23] = 2;
		//planet resource
		planetResource[23, 0] = 9;
		planetResource[23, 1] = 8;
		planetResourceYield[23, 0] = 70;
		planetResourceYield[23, 1] = 30;

		miningSpeedUpgradeCostBase[23] = 2019481f;
		speedUpgradeCostBase[23] = 2019481f;
		cargoUpgradeCostBase[23] = 2019481f;

		planetUnlockPrice[23] = 800000000f;

		//planet24
		planetName[24] = "奥逊";
		planetDistance[24] = 60f;
		planetResourcesAvailable[24] = 2;
		//planet resource
		planetResource[24, 0] = 4;
		planetResource[24, 1] = 10;
		planetResourceYield[24, 0] = 60;
		planetResourceYield[24, 1] = 40;

		miningSpeedUpgradeCostBase[24] = 4038963f;
		speedUpgradeCostBase[24] = 4038963f;
		cargoUpgradeCostBase[24] = 4038963f;

		planetUnlockPrice[24] = 1600000000f;

		//planet25
		planetName[25] = "普罗伊塔里";
		planetDistance[25] = 63f;
		planetResourcesAvailable[25] = 2;
		//planet resource
		planetResource[25, 0] = 10;
		planetResource[25, 1] = 7;
		planetResourceYield[25, 0] = 50;
		planetResourceYield[25, 1] = 50;

		miningSpeedUpgradeCostBase[25] = 8077926f;
		speedUpgradeCostBase[25] = 8077926f;
		cargoUpgradeCostBase[25] = 8077926f;

		planetUnlockPrice[25] = 3200000000f;

		//planet26
		planetName[26] = "伊莉斯塔";
		planetDistance[26] = 67f;
		planetResourcesAvailable[26] = 1;
		//planet resource
		planetResource[26, 0] = 10;
		planetResourceYield[26, 0] = 100;

		miningSpeedUpgradeCostBase[26] = 16000000f;
		speedUpgradeCostBase[26] = 16000000f;
		cargoUpgradeCostBase[26] = 16000000f;

		planetUnlockPrice[26] = 6400000000f;

		//planet27
		planetName[27] = "缇克坤";
		planetDistance[27] = 70f;
		planetResourcesAvailable[27] = 3;
		//planet resource
		planetResource[27, 0] = 10;
		planetResource[27, 1] = 9;
		planetResource[27, 2] = 11;
		planetResourceYield[27, 0] = 40;
		planetResourceYield[27, 1] = 35;
		planetResourceYield[27, 2] = 25;

		miningSpeedUpgradeCostBase[27] = 32000000f;
		speedUpgradeCostBase[27] = 32000000f;
		cargoUpgradeCostBase[27] = 32000000f;

		planetUnlockPrice[27] = 12500000000f;

		//planet28
		planetName[28] = "撒旦";
		planetDistance[28] = 72f;
		planetResourcesAvailable[28] = 2;
		//planet resource
		planetResource[28, 0] = 11;
		planetResource[28, 1] = 9;
		planetResourceYield[28, 0] = 60;
		planetResourceYield[28, 1] = 40;

		miningSpeedUpgradeCostBase[28] = 64000000f;
		speedUpgradeCostBase[28] = 64000000f;
		cargoUpgradeCostBase[28] = 64000000f;

		planetUnlockPrice[28] = 25000000000f;

		//planet29
		planetName[29] = "厄拉拉斯特";
		planetDistance[29] = 73f;
		planetResourcesAvailable[29] = 2;
		//planet resource
		planetResource[29, 0] = 11;
		planetResource[29, 1] = 7;
		planetResourceYield[29, 0] = 90;
		planetResourceYield[29, 1] = 10;

		miningSpeedUpgradeCostBase[29] = 128000000f;
		speedUpgradeCostBase[29] = 128000000f;
		cargoUpgradeCostBase[29] = 128000000f;

		planetUnlockPrice[29] = 50000000000f;

		//planet30
		planetName[30] = "乌勒";
		planetDistance[30] = 75f;
		planetResourcesAvailable[30] = 2;
		//planet resource
		planetResource[30, 0] = 11;
		planetResource[30, 1] = 12;
		planetResourceYield[30, 0] = 70;
		planetResourceYield[30, 1] = 30;

		miningSpeedUpgradeCostBase[30] = 256000000f;
		speedUpgradeCostBase[30] = 256000000f;
		cargoUpgradeCostBase[30] = 256000000f;

		planetUnlockPrice[30] = 100000000000f;

		//planet31
		planetName[31] = "尼比鲁";
		planetDistance[31] = 76f;
		planetResourcesAvailable[31] = 2;
		//planet resource
		planetResource[31, 0] = 12;
		planetResource[31, 1] = 10;
		planetResourceYield[31, 0] = 60;
		planetResourceYield[31, 1] = 40;

		miningSpeedUpgradeCostBase[31] = 600000000f;
		speedUpgradeCostBase[31] = 600000000f;
		cargoUpgradeCostBase[31] = 600000000f;

		planetUnlockPrice[31] = 250000000000f;

		//planet32
		planetName[32] = "希纳";
		planetDistance[32] = 78f;
		planetResourcesAvailable[32] = 1;
		//planet resource
		planetResource[32, 0] = 12;
		planetResourceYield[32, 0] = 100;

		miningSpeedUpgradeCostBase[32] = 1500000000f;
		speedUpgradeCostBase[32] = 1500000000f;
		cargoUpgradeCostBase[32] = 1500000000f;

		planetUnlockPrice[32] = 600000000000f;

		//planet33
		planetName[33] = "鲁伯特";
		planetDistance[33] = 78f;
		planetResourcesAvailable[33] = 3;
		//planet resource
		planetResource[33, 0] = 11;
		planetResource[33, 1] = 12;
		planetResource[33, 2] = 13;
		planetResourceYield[33, 0] = 55;
		planetResourceYield[33, 1] = 30;
		planetResourceYield[33, 2] = 15;

		miningSpeedUpgradeCostBase[33] = 4000000000f;
		speedUpgradeCostBase[33] = 4000000000f;
		cargoUpgradeCostBase[33] = 4000000000f;

		planetUnlockPrice[33] = 1500000000000f;

		//planet34
		planetName[34] = "和平女神";
		planetDistance[34] = 80f;
		planetResourcesAvailable[34] = 2;
		//planet resource
		planetResource[34, 0] = 13;
		planetResource[34, 1] = 8;
		planetResourceYield[34, 0] = 50;
		planetResourceYield[34, 1] = 50;

		miningSpeedUpgradeCostBase[34] = 10000000000f;
		speedUpgradeCostBase[34] = 10000000000f;
		cargoUpgradeCostBase[34] = 10000000000f;

		planetUnlockPrice[34] = 4000000000000f;

		//planet35
		planetName[35] = "伊乌亚";
		planetDistance[35] = 81f;
		planetResourcesAvailable[35] = 1;
		//planet resource
		planetResource[35, 0] = 13;
		planetResourceYield[35, 0] = 100;

		miningSpeedUpgradeCostBase[35] = 250000000000f;
		speedUpgradeCostBase[35] = 25000000000f;
		cargoUpgradeCostBase[35] = 25000000000f;

		planetUnlockPrice[35] = 10000000000000f;

		//planet36
		planetName[36] = "尤特利提斯";
		planetDistance[36] = 82f;
		planetResourcesAvailable[36] = 2;
		//planet resource
		planetResource[36, 0] = 13;
		planetResource[36, 1] = 14;
		planetResourceYield[36, 0] = 80;
		planetResourceYield[36, 1] = 20;

		miningSpeedUpgradeCostBase[36] = 630000000000f;
		speedUpgradeCostBase[36] = 63000000000f;
		cargoUpgradeCostBase[36] = 63000000000f;

		planetUnlockPrice[36] = 25000000000000f;

		//planet37
		planetName[37] = "朵斯伊";
		planetDistance[37] = 84f;
		planetResourcesAvailable[37] = 2;
		//planet resource
		planetResource[37, 0] = 14;
		planetResource[37, 1] = 12;
		planetResourceYield[37, 0] = 50;
		planetResourceYield[37, 1] = 50;

		miningSpeedUpgradeCostBase[37] = 160000000000f;
		speedUpgradeCostBase[37] = 160000000000f;
		cargoUpgradeCostBase[37] = 160000000000f;

		planetUnlockPrice[37] = 62000000000000f;

		planetName[37] = "朵斯伊";
		planetDistance[37] = 84f;
		planetResourcesAvailable[37] = 2;
		//planet resource
		planetResource[37, 0] = 14;
		planetResource[37, 1] = 12;
		planetResourceYield[37, 0] = 50;
		planetResourceYield[37, 1] = 50;

		miningSpeedUpgradeCostBase[37] = 160000000000f;
		speedUpgradeCostBase[37] = 160000000000f;
		cargoUpgradeCostBase[37] = 160000000000f;

		planetUnlockPrice[37] = 62000000000000f;

		//planet38
		planetName[38] = "祖鲁";
		planetDistance[38] = 84f;
		planetResourcesAvailable[38] = 1;
		//planet resource
		planetResource[38, 0] = 14;
		planetResourceYield[38, 0] = 100;

		miningSpeedUpgradeCostBase[38] = 390000000000f;
		speedUpgradeCostBase[38] = 390000000000f;
		cargoUpgradeCostBase[38] = 390000000000f;

		planetUnlockPrice[38] = 160000000000000f;

		//planet39
		planetName[39] = "尤尼卡";
		planetDistance[39] = 85f;
		planetResourcesAvailable[39] = 2;
		//planet resource
		planetResource[39, 0] = 14;
		planetResource[39, 1] = 15;
		planetResourceYield[39, 0] = 80;
		planetResourceYield[39, 1] = 20;

		miningSpeedUpgradeCostBase[39] = 1000000000000f;
		speedUpgradeCostBase[39] = 1000000000000f;
		cargoUpgradeCostBase[39] = 1000000000000f;

		planetUnlockPrice[39] = 400000000000000f;

		//planet40
		planetName[40] = "沙丘";
		planetDistance[40] = 87f;
		planetResourcesAvailable[40] = 2;
		//planet resource
		planetResource[40, 0] = 12;
		planetResource[40, 1] = 15;
		planetResourceYield[40, 0] = 60;
		planetResourceYield[40, 1] = 40;

		miningSpeedUpgradeCostBase[40] = 2500000000000f;
		speedUpgradeCostBase[40] = 2500000000000f;
		cargoUpgradeCostBase[40] = 2500000000000f;

		planetUnlockPrice[40] = 1000000000000000f;

		//planet41
		planetName[41] = "地狱";
		planetDistance[41] = 88f;
		planetResourcesAvailable[41] = 1;
		//planet resource
		planetResource[41, 0] = 15;
		planetResourceYield[41, 0] = 100;

		miningSpeedUpgradeCostBase[41] = 6200000000000f;
		speedUpgradeCostBase[41] = 6200000000000f;
		cargoUpgradeCostBase[41] = 6200000000000f;

		planetUnlockPrice[41] = 2500000000000000f;

		//planet42
		planetName[42] = "代达罗斯";
		planetDistance[42] = 89f;
		planetResourcesAvailable[42] = 3;
		//planet resource
		planetResource[42, 0] = 15;
		planetResource[42, 1] = 14;
		planetResource[42, 2] = 16;
		planetResourceYield[42, 0] = 60;
		planetResourceYield[42, 1] = 25;
		planetResourceYield[42, 2] = 15;

		miningSpeedUpgradeCostBase[42] = 15000000000000f;
		speedUpgradeCostBase[42] = 15000000000000f;
		cargoUpgradeCostBase[42] = 15000000000000f;

		planetUnlockPrice[42] = 6200000000000000f;

		//planet43
		planetName[43] = "克洛维斯";
		planetDistance[43] = 91f;
		planetResourcesAvailable[43] = 2;
		//planet resource
		planetResource[43, 0] = 16;
		planetResource[43, 1] = 15;
		planetResourceYield[43, 0] = 50;
		planetResourceYield[43, 1] = 50;

		miningSpeedUpgradeCostBase[43] = 39000000000000f;
		speedUpgradeCostBase[43] = 39000000000000f;
		cargoUpgradeCostBase[43] = 39000000000000f;

		planetUnlockPrice[43] = 15000000000000000f;

		//planet44
		planetName[44] = "零";
		planetDistance[44] = 92f;
		planetResourcesAvailable[44] = 1;
		//planet resource
		planetResource[44, 0] = 16;
		planetResourceYield[44, 0] = 100;

		miningSpeedUpgradeCostBase[44] = 100000000000000f;
		speedUpgradeCostBase[44] = 100000000000000f;
		cargoUpgradeCostBase[44] = 100000000000000f;

		planetUnlockPrice[44] = 40000000000000000f;

		//planet45
		planetName[45] = "索托米";
		planetDistance[45] = 92f;
		planetResourcesAvailable[45] = 2;
		//planet resource
		planetResource[45, 0] = 16;
		planetResource[45, 1] = 17;
		planetResourceYield[45, 0] = 75;
		planetResourceYield[45, 1] = 25;

		miningSpeedUpgradeCostBase[45] = 240000000000000f;
		speedUpgradeCostBase[45] = 240000000000000f;
		cargoUpgradeCostBase[45] = 240000000000000f;

		planetUnlockPrice[45] = 100000000000000000f;

		//planet46
		planetName[46] = "雷米蒂安";
		planetDistance[46] = 93f;
		planetResourcesAvailable[46] = 2;
		//planet resource
		planetResource[46, 0] = 17;
		planetResource[46, 1] = 15;
		planetResourceYield[46, 0] = 60;
		planetResourceYield[46, 1] = 40;

		miningSpeedUpgradeCostBase[46] = 600000000000000f;
		speedUpgradeCostBase[46] = 600000000000000f;
		cargoUpgradeCostBase[46] = 600000000000000f;

		planetUnlockPrice[46] = 250000000000000000f;

		//planet47
		planetName[47] = "缪斯";
		planetDistance[47] = 95f;
		planetResourcesAvailable[47] = 1;
		//planet resource
		planetResource[47, 0] = 17;
		planetResourceYield[47, 0] = 100;

		miningSpeedUpgradeCostBase[47] = 1500000000000000f;
		speedUpgradeCostBase[47] = 1500000000000000f;
		cargoUpgradeCostBase[47] = 1500000000000000f;

		planetUnlockPrice[47] = 600000000000000000f;

		//planet48
		planetName[48] = "阿拉比斯";
		planetDistance[48] = 97f;
		planetResourcesAvailable[48] = 2;
		//planet resource
		planetResource[48, 0] = 17;
		planetResource[48, 1] = 18;
		planetResourceYield[48, 0] = 80;
		planetResourceYield[48, 1] = 20;

		miningSpeedUpgradeCostBase[48] = 3800000000000000f;
		speedUpgradeCostBase[48] = 3800000000000000f;
		cargoUpgradeCostBase[48] = 3800000000000000f;

		planetUnlockPrice[48] = 1500000000000000000f;

		//planet49
		planetName[49] = "韦斯纳";
		planetDistance[49] = 100f;
		planetResourcesAvailable[49] = 2;
		//planet resource
		planetResource[49, 0] = 18;
		planetResource[49, 1] = 16;
		planetResourceYield[49, 0] = 60;
		planetResourceYield[49, 1] = 40;

		miningSpeedUpgradeCostBase[49] = 9200000000000000f;
		speedUpgradeCostBase[49] = 9200000000000000f;
		cargoUpgradeCostBase[49] = 9200000000000000f;

		planetUnlockPrice[49] = 3800000000000000000f;

		//planet50
		planetName[50] = "钱德拉";
		planetDistance[50] = 102f;
		planetResourcesAvailable[50] = 1;
		//planet resource
		planetResource[50, 0] = 18;
		planetResourceYield[50, 0] = 100;

		miningSpeedUpgradeCostBase[50] = 24000000000000000f;
		speedUpgradeCostBase[50] = 24000000000000000f;
		cargoUpgradeCostBase[50] = 24000000000000000f;

		planetUnlockPrice[50] = 10000000000000000000f;

		//planet51
		planetName[51] = "威卡";
		planetDistance[51] = 103f;
		planetResourcesAvailable[51] = 3;
		//planet resource
		planetResource[51, 0] = 18;
		planetResource[51, 1] = 13;
		planetResource[51, 2] = 19;
		planetResourceYield[51, 0] = 70;
		planetResourceYield[51, 1] = 20;
		planetResourceYield[51, 2] = 10;

		miningSpeedUpgradeCostBase[51] = 59000000000000000f;
		speedUpgradeCostBase[51] = 59000000000000000f;
		cargoUpgradeCostBase[51] = 59000000000000000f;

		planetUnlockPrice[51] = 25000000000000000000f;

		//planet52
		planetName[52] = "克里斯";
		planetDistance[52] = 105f;
		planetResourcesAvailable[52] = 2;
		//planet resource
		planetResource[52, 0] = 19;
		planetResource[52, 1] = 16;
		planetResourceYield[52, 0] = 50;
		planetResourceYield[52, 1] = 50;

		miningSpeedUpgradeCostBase[52] = 150000000000000000f;
		speedUpgradeCostBase[52] = 150000000000000000f;
		cargoUpgradeCostBase[52] = 150000000000000000f;

		planetUnlockPrice[52] = 60000000000000000000f;

		//planet53
		planetName[53] = "辛卡纳";
		planetDistance[53] = 107f;
		planetResourcesAvailable[53] = 1;
		//planet resource
		planetResource[53, 0] = 19;
		planetResourceYield[53, 0] = 100;

		miningSpeedUpgradeCostBase[53] = 370000000000000000f;
		speedUpgradeCostBase[53] = 370000000000000000f;
		cargoUpgradeCostBase[53] = 370000000000000000f;

		planetUnlockPrice[53] = 150000000000000000000f;

		// Replaces the per-planet cost bases written above: each becomes 5% of the unlock price.
		// For example, planet 0 gets 100 * 0.05 = 5 and planet 1 gets 200 * 0.05 = 10. The loop
		// covers the whole cost-base array, so every entry needs a matching unlock price.
		for (int a = 0; a < miningSpeedUpgradeCostBase.Length; a++) {
			miningSpeedUpgradeCostBase[a] = planetUnlockPrice[a] * 0.05f;
			speedUpgradeCostBase[a] = planetUnlockPrice[a] * 0.05f;
			cargoUpgradeCostBase[a] = planetUnlockPrice[a] * 0.05f;
		}

		// Must run first, because the next two calls read the unlock count and bestPlanetUnlocked
		// that it sets.
		BestPlanetUnlockedCalc();
		ChangeBeginningTimerAdjustment();
		PlanetMaxSpeedCheckAll();
		// Started by name. It loops for the life of this component, recomputing the shipping
		// shares every 2 s.
		StartCoroutine("ResourceRealShippingPlanetCalc");
	}

	/// <summary>
	/// Runs the wall-clock trip timers every frame, which is where pickups and drop-offs happen.
	/// </summary>
	void Update() {
		Timers();
	}

	/// <summary>
	/// Stops any running mining loop before starting one, so repeated calls never leave two loops
	/// each adding to the stockpiles.
	/// </summary>
	public void StartPlanetMineFunction() {
		StopCoroutine("PlanetMineFunction");
		StartCoroutine("PlanetMineFunction");
	}

	/// <summary>
	/// Scans every unlock flag. bestPlanetUnlocked ends as the highest unlocked index (0 when none
	/// is unlocked) and homebase.planetsUnlocked as the count. Loops elsewhere run up to
	/// bestPlanetUnlocked inclusive and skip locked planets below it, since unlocks need not be
	/// contiguous.
	/// </summary>
	public void BestPlanetUnlockedCalc() {
		bestPlanetUnlocked = 0;
		// Reset before counting, so repeated calls recount from zero.
		homebase.planetsUnlocked = 0;
		for (int a = 0; a < planetUnlocked.Length; a++) {
			if (planetUnlocked[a]) {
				bestPlanetUnlocked = a;
				homebase.planetsUnlocked += 1;
			}
		}
	}

	//upgrade calcs
	public void AllPlanetCalcs() {
		// Recomputes the rates, level, per-slot output and values of every unlocked planet,
		// setting c before the formula methods that read it.
		for (int a = 0; a < bestPlanetUnlocked + 1; a++) {
			if (planetUnlocked[a]) {
				c = a;
				//get prices
				MiningSpeedCalc();
				ShipSpeedCalc();
				CargoCalc();
				CalculatePlanetLevel();

				//calculate resources per sec per resource per planet unlocked
				for (int a1 = 0; a1 <= planetResourcesAvailable[a] - 1; a1++) {
					// Splits the mining speed by yield percent. For example, a speed of 2 with
					// yields 80/20 gives 1.6 and 0.4 per second.
					planetResourcePerSec[a, a1] = miningSpeed[a] * planetResourceYield[a, a1] / 100f;
					planetResourcePerSecVisible[a, a1] = planetResourcePerSec[a, a1] / gameSpeed;
				}

				//planet values
				AllPlanetsValuePerSec();
			}
		}
	}

	/// <summary>
	/// Works on the shared c, so the caller sets it first. Levels 3, 2 and 5 give 10.
	/// </summary>
	public void CalculatePlanetLevel() {
		planetTotalLevel[c] = miningSpeedLevel[c] + speedLevel[c] + cargoLevel[c];
	}

	/// <summary>
	/// Same steps as one pass of AllPlanetCalcs, but for the planet in IntSelect.planetSelectInt.
	/// That index is copied into c before the formula calls that read c.
	/// </summary>
	public void SinglePlanetCalc() {
		c = IntSelect.planetSelectInt;

		//get prices
		MiningSpeedCalc();
		ShipSpeedCalc();
		CargoCalc();
		CalculatePlanetLevel();

		//calculate resources per sec per resource per planet unlocked
		for (int a = 0; a <= planetResourcesAvailable[c] - 1; a++) {
			planetResourcePerSec[c, a] = miningSpeed[c] * planetResourceYield[c, a] / 100f;
			planetResourcePerSecVisible[c, a] = planetResourcePerSec[c, a] / gameSpeed;
		}

		//single planet value
		SinglePlanetValuePerSec();
	}

	/// <summary>
	/// Computes planet c's mining speed from its level, then multiplies in the boost, manager,
	/// colony, prestige, global bonus, beacon and gameSpeed factors. The level part is 0.25 +
	/// 0.1(L-1)(0.17(L-1) + 1): level 1 gives 0.25 and level 11 gives 0.25 + 1.0 * 2.7 = 2.95
	/// before the multipliers. Any multiplier of 0 makes the speed 0.
	/// </summary>
	public void MiningSpeedCalc() {
		// Refreshes mineTotalBonus first, because the formula below reads it.
		MineTotalBonusCalc();
		// Without a manager, the manager factor is 1 + 0 = 1.
		if (managerAssignedBool[c]) {
			// Manager rates are fractions added to 1, so a rate of 0.5 gives a 1.5x factor.
			managerBonus = managers.mineRate[managerAssignedInt[c]];
		} else {
			managerBonus = 0f;
		}
		// Each colony mine bonus adds 25%, so two of them give 1 + 2 * 0.25 = 1.5.
		miningSpeed[c] = (0.25f + ((miningSpeedLevel[c] - 1) * 0.1f) * ((((miningSpeedLevel[c] - 1) * 1.7f) / 10f) + 1)) * boosts.boostMiningSpeedBonus[c] * (1 + managerBonus) * (1 + colonize.mineBonusCount[c] * 0.25f) * prestige.prestigeRewardBenefit[0] * mineTotalBonus * beacon.planetMineBonus[c] * gameSpeed;
		// Divides gameSpeed back out, so the displayed rate does not depend on the chosen game
		// speed.
		miningSpeedVisible[c] = miningSpeed[c] / gameSpeed;
	}

	/// <summary>
	/// Computes planet c's ship speed and, from it, the one-leg and round-trip times. The level
	/// part is 1 + 0.2(L-1)((L-1)/15 + 1): level 1 gives 1 and level 16 gives 1 + 3 * 2 = 7. The
	/// result is then scaled by 2 * gameSpeed. At level 1, with every other factor 1 and gameSpeed
	/// 1, planet 0 (distance 18) takes 9 s per leg and 18 s per round trip.
	/// </summary>
	public void ShipSpeedCalc() {
		SpeedTotalBonusCalc();
		if (managerAssignedBool[c]) {
			managerBonus = managers.shipSpeed[managerAssignedInt[c]];
		} else {
			managerBonus = 0f;
		}
		// (speedLevel - 1) * 1 is an integer, but dividing by 15f keeps the division in floating
		// point. Each colony speed bonus adds 50%.
		speed[c] = (1 + ((speedLevel[c] - 1) * 0.2f) * ((((speedLevel[c] - 1) * 1) / 15f) + 1)) * boosts.boostShipSpeedBonus[c] * (1 + managerBonus) * (1 + colonize.speedBonusCount[c] * 0.5f) * prestige.prestigeRewardBenefit[1] * speedTotalBonus * beacon.planetSpeedBonus[c] * (gameSpeed * 2);
		speedVisible[c] = speed[c] / (gameSpeed * 2);
		// A speed of 0 makes this infinite, and PlanetMaxSpeedCheck then treats the planet as not
		// past max.
		secondsToPlanet[c] = planetDistance[c] / speed[c];
		secondsToCompleteTripTotal[c] = secondsToPlanet[c] * 2;
	}

	/// <summary>
	/// Switches planet c between animated trips and past-max mode, which applies when the round
	/// trip is under 0.25 s. On entering that mode it hides the ship and shows the slider
	/// background; on leaving, it restores the ship. The flag is written after the check, so the
	/// object swap happens only when the state changes.
	/// </summary>
	public void PlanetMaxSpeedCheck() {
		// The tiny lower bound keeps a zero total out of past-max mode.
		if (secondsToCompleteTripTotal[c] < 0.25f && secondsToCompleteTripTotal[c] > 0.00000000001f) {
			if (!planetSpeedPastMax[c]) {
				spaceships.shipObject[c].SetActive(false);
				spaceships.sliderBackgroundObject[c].SetActive(true);
				// Dialogue text 26 plays only on entering past-max mode, not on every check.
				dialogue.currentTextInt = 26;
				dialogue.AnimateTextStart();
			}
			planetSpeedPastMax[c] = true;
		} else {
			if (planetSpeedPastMax[c]) {
				spaceships.shipObject[c].SetActive(true);
				spaceships.sliderBackgroundObject[c].SetActive(false);
			}
			planetSpeedPastMax[c] = false;
		}
	}

	/// <summary>
	/// Sets c to each index up to bestPlanetUnlocked and runs the check, locked planets in that
	/// range included.
	/// </summary>
	public void PlanetMaxSpeedCheckAll() {
		for (int a = 0; a <= bestPlanetUnlocked; a++) {
			c = a;
			PlanetMaxSpeedCheck();
		}
	}

	/// <summary>
	/// Computes planet c's cargo capacity as 5 + 2(L-1)(1 + (L-1)/20), times the boost, manager,
	/// colony (50% per bonus), prestige, beacon and global cargo factors. Level 1 gives 5 and level
	/// 21 gives 5 + 40 * 2 = 85. Unlike the two speeds it has no gameSpeed factor, so cargoVisible
	/// equals cargo.
	/// </summary>
	public void CargoCalc() {
		CargoTotalBonusCalc();
		if (managerAssignedBool[c]) {
			managerBonus = managers.cargo[managerAssignedInt[c]];
		} else {
			managerBonus = 0f;
		}
		cargo[c] = (5f + ((cargoLevel[c] - 1) * 2f) * (1 + (cargoLevel[c] - 1) / 20f)) * boosts.boostCargoBonus[c] * (1 + managerBonus) * (1 + colonize.cargoBonusCount[c] * 0.5f) * prestige.prestigeRewardBenefit[2] * beacon.planetCargoBonus[c] * cargoTotalBonus;
		cargoVisible[c] = cargo[c];
	}

	/// <summary>
	/// Multiplies the global mining bonuses into mineTotalBonus. Project 34 raises the project
	/// bonus to 1.5 only when project 18 is also unlocked. With projects 18 and 34, both bundles,
	/// an active ad boost and no global manager rate, the total is 1.5 * 1.5 * 2 * 1.2 = 5.4.
	/// </summary>
	public void MineTotalBonusCalc() {
		if (projects.projectUnlockedBool[18]) {
			mineProjectBonus = 1.25f;
			if (projects.projectUnlockedBool[34]) {
				mineProjectBonus = 1.50f;
			}
		} else {
			mineProjectBonus = 1.00f;
		}

		if (homebase.starterBundleUnlockedBool) {
			mineStarterBundleBonus = 1.5f;
		} else {
			mineStarterBundleBonus = 1.00f;
		}

		if (homebase.epicBundleUnlockedBool) {
			mineEpicBundleBonus = 2.00f;
		} else {
			mineEpicBundleBonus = 1.00f;		
		}

		if (boosts.adBoostActive) {
			mineAdBoostBonus = 1.20f;
		} else {
			mineAdBoostBonus = 1.00f;
		}
		// The global manager mine rate enters the same way, as 1 + rate.
		mineTotalBonus = mineProjectBonus * mineStarterBundleBonus * mineEpicBundleBonus * mineAdBoostBonus * (1 + managers.managerGlobalMineRateTotal);
	}

	/// <summary>
	/// Same pattern for ship speed, using projects 19 and 35 and with no ad boost. With every bonus
	/// on and no global manager rate, the total is 1.5 * 1.25 * 1.5 = 2.8125.
	/// </summary>
	public void SpeedTotalBonusCalc() {
		if (projects.projectUnlockedBool[19]) {
			speedProjectBonus = 1.25f;
			if (projects.projectUnlockedBool[35]) {
				speedProjectBonus = 1.50f;
			}
		} else {
			speedProjectBonus = 1.00f;
		}

		if (homebase.starterBundleUnlockedBool) {
			speedStarterBundleBonus = 1.25f;
		} else {
			speedStarterBundleBonus = 1.00f;		
		}

		if (homebase.epicBundleUnlockedBool) {
			speedEpicBundleBonus = 1.50f;
		} else {
			speedEpicBundleBonus = 1.00f;		
		}
		speedTotalBonus = speedProjectBonus * speedStarterBundleBonus * speedEpicBundleBonus * (1 + managers.managerGlobalShipSpeedTotal);
	}

	/// <summary>
	/// Cargo counterpart, using projects 20 and 36. With every bonus on and no managers, it also
	/// reaches 2.8125.
	/// </summary>
	public void CargoTotalBonusCalc() {
		if (projects.projectUnlockedBool[20]) {
			cargoProjectBonus = 1.25f;
			if (projects.projectUnlockedBool[36]) {
				cargoProjectBonus = 1.50f;
			}
		} else {
			cargoProjectBonus = 1.00f;
		}

		if (homebase.starterBundleUnlockedBool) {
			cargoStarterBundleBonus = 1.25f;
		} else {
			cargoStarterBundleBonus = 1.00f;		
		}

		if (homebase.epicBundleUnlockedBool) {
			cargoEpicBundleBonus = 1.50f;
		} else {
			cargoEpicBundleBonus = 1.00f;		
		}
		cargoTotalBonus = cargoProjectBonus * cargoStarterBundleBonus * cargoEpicBundleBonus * (1 + managers.managerGlobalCargoTotal);
	}

	/// <summary>
	/// Endless loop that every 0.1 s adds a tenth of each slot's per-second rate to the planet
	/// stockpile, so 1.6 per second becomes 0.16 per tick. The rates already include gameSpeed.
	/// Nothing here caps the stockpiles.
	/// </summary>
	public IEnumerator PlanetMineFunction() {
		while (true) {
			for (int a = 0; a < bestPlanetUnlocked + 1; a++) {
				if (planetUnlocked[a]) {
					for (int a1 = 0; a1 <= planetResourcesAvailable[a] - 1; a1++) {
						planetResourceCount[a, a1] += planetResourcePerSec[a, a1] * 0.1f;
					}
				}
			}
			// WaitForSeconds counts scaled game time and resumes on the first frame after it
			// elapses.
			yield return timer1;
		}
	}

	/// <summary>
	/// Picks gameSpeed from the number of unlocked planets. The first few planets get a faster pace
	/// that eases off as more unlock, with lower values once at least one galaxy has been sold. For
	/// example, one planet and no galaxies sold gives 3.2, five to eleven planets give 1, and
	/// twenty or more give 0.8. Zero unlocked planets also fall through to 0.8.
	/// </summary>
	public void ChangeBeginningTimerAdjustment() {
		if (homebase.planetsUnlocked == 1) {
			if (prestige.galaxiesSold == 0) {
				gameSpeed = 3.2f;
			} else {
				gameSpeed = 2.2f;
			}

		} else if (homebase.planetsUnlocked == 2) {
			if (prestige.galaxiesSold == 0) {
				gameSpeed = 2.8f;
			} else {
				gameSpeed = 1.6f;
			}

		} else if (homebase.planetsUnlocked == 3) {
			if (prestige.galaxiesSold == 0) {
				gameSpeed = 2.2f;
			} else {
				gameSpeed = 1.4f;
			}

		} else if (homebase.planetsUnlocked == 4) {
			if (prestige.galaxiesSold == 0) {
				gameSpeed = 1.4f;
			} else {
				gameSpeed = 1.1f;
			}

		} else if (homebase.planetsUnlocked >= 5 && homebase.planetsUnlocked < 12) {
			gameSpeed = 1f;

		} else if (homebase.planetsUnlocked >= 12 && homebase.planetsUnlocked < 20) {
			gameSpeed = 0.9f;

		} else {
			gameSpeed = 0.8f;
		}
	}

	/// <summary>
	/// Values the selected planet's output. Production value sums rate times base value over all
	/// three slots, and shipping throughput is cargo per round-trip second. The smaller one becomes
	/// the actual rate and sets the limit flags. Example: cargo 5, distance 18 and speed 2 give 5 /
	/// (18 / 2 * 2) ≈ 0.278 per second.
	/// </summary>
	public void SinglePlanetValuePerSec() {
		d = IntSelect.planetSelectInt;
		//calculate value
		planetValueProductionPerSec[d] = (planetResourcePerSec[d, 0] * homebase.resourceBaseValue[planetResource[d, 0]] + planetResourcePerSec[d, 1] * homebase.resourceBaseValue[planetResource[d, 1]] + planetResourcePerSec[d, 2] * homebase.resourceBaseValue[planetResource[d, 2]]);
		// distance / speed * 2 is the same round-trip time that ShipSpeedCalc stores.
		planetShippingValuePerSec[d] = cargo[d] / (planetDistance[d] / speed[d] * 2);

		// A tie counts as mine-limited.
		if (planetShippingValuePerSec[d] >= planetValueProductionPerSec[d]) {
			planetActualValuePerSec[d] = planetValueProductionPerSec[d];
			planetMineLimited[d] = true;
			planetShippingLimited[d] = false;
		} else {
			planetActualValuePerSec[d] = planetShippingValuePerSec[d];
			planetMineLimited[d] = false;
			planetShippingLimited[d] = true;
		}
	}

	/// <summary>
	/// Same calculation for every unlocked planet, summing the results into
	/// allPlanetActualValuePerSec. The total is reset to 0 first, so repeated calls do not
	/// accumulate.
	/// </summary>
	public void AllPlanetsValuePerSec() {
		allPlanetActualValuePerSec = 0;
		for (int a = 0; a < bestPlanetUnlocked + 1; a++) {
			if (planetUnlocked[a]) {
				//calculate value
				planetValueProductionPerSec[a] = (planetResourcePerSec[a, 0] * homebase.resourceBaseValue[planetResource[a, 0]] + planetResourcePerSec[a, 1] * homebase.resourceBaseValue[planetResource[a, 1]] + planetResourcePerSec[a, 2] * homebase.resourceBaseValue[planetResource[a, 2]]);
				planetShippingValuePerSec[a] = cargo[a] / (planetDistance[a] / speed[a] * 2);

				if (planetShippingValuePerSec[a] >= planetValueProductionPerSec[a]) {
					planetActualValuePerSec[a] = planetValueProductionPerSec[a];
					planetMineLimited[a] = true;
					planetShippingLimited[a] = false;
				} else {
					planetActualValuePerSec[a] = planetShippingValuePerSec[a];
					planetMineLimited[a] = false;
					planetShippingLimited[a] = true;
				}
				allPlanetActualValuePerSec += planetActualValuePerSec[a];
			}
		}
	}

	//mine speed
	public void MiningSpeedUpgrade() {
		// Buys one mining level for the selected planet when cash allows. The click sound plays
		// either way; with too little cash nothing else changes.
		sounds.Sound0();
		c = IntSelect.planetSelectInt;

		// The cost read here must already be current, because it is recalculated only after the
		// level rises below.
		if (homebase.cash >= miningSpeedUpgradeCost[c]) {
			homebase.cash -= miningSpeedUpgradeCost[c];
			uiManager.CashUpdate();
			cashSpentOnPlanetUpgrades[c] += miningSpeedUpgradeCost[c];
			// Raises the level before SinglePlanetCalc, so the new speed and value use it; the
			// cost of the next level is computed afterward.
			miningSpeedLevel[IntSelect.planetSelectInt] += 1;
			SinglePlanetCalc();
			MiningSpeedUpgradeCostCalc();
			for (int a = 0; a <= planetResourcesAvailable[c] - 1; a++) {
				planetResourcePerSec[c, a] = miningSpeed[c] * planetResourceYield[c, a] /100f;
			}
			uiManager.MiningSpeedUpgradeUpdate();
			// Colonize reads its planet from its own p field, so p is set before the availability
			// check.
			colonize.p = IntSelect.planetSelectInt;
			colonize.ColonizeAvailableCheck();
			// Counts the upgrade toward task 7 only while that task is ready.
			if (tasks.taskReady[7]) {
				tasks.taskCurrentProgress2[7] += 1;
			}
		}
	}

	/// <summary>
	/// Prices the next mining level of the selected planet. The formula is base * 1.3^(level-1),
	/// divided by prestige benefit 5, times a colony factor, minus (benefit - 1) / 2, all rounded.
	/// The colony factor applies only once project 50 is unlocked and cuts 5% per colony level.
	/// Example: base 5, level 3, benefit 1 and no project give round(8.45) = 8.
	/// </summary>
	public void MiningSpeedUpgradeCostCalc() {
		float colonyFactor;
		if (projects.projectUnlockedBool[50]) {
			colonyFactor = (1 - colonize.planetColonyLevel[IntSelect.planetSelectInt] * 0.05f);
		} else {
			colonyFactor = 1f;
		}
		miningSpeedUpgradeCost[IntSelect.planetSelectInt] = Mathf.Round(miningSpeedUpgradeCostBase[IntSelect.planetSelectInt] * Mathf.Pow(1.3f, (miningSpeedLevel[IntSelect.planetSelectInt] - 1)) / prestige.prestigeRewardBenefit[5] * colonyFactor - ((prestige.prestigeRewardBenefit[5] - 1) / 2));
	}



	//planet speed
	public void TravelSpeedUpgrade() {
		// Buys a ship speed level for the selected planet. The trip in progress is retimed by
		// RecalculateSpecificRouteTimer rather than restarted.
		sounds.Sound0();
		c = IntSelect.planetSelectInt;
		if (homebase.cash >= speedUpgradeCost[c]) {
			homebase.cash -= speedUpgradeCost[c];
			uiManager.CashUpdate();
			cashSpentOnPlanetUpgrades[c] += speedUpgradeCost[c];
			// Speed changes the trip length, so after SinglePlanetCalc the route timer and the
			// value are recomputed as well.
			speedLevel[c] += 1;
			SinglePlanetCalc();
			TravelSpeedUpgradeCostCalc();
			uiManager.TravelSpeedUpgradeUpdate();
			RecalculateSpecificRouteTimer();
			SinglePlanetValuePerSec();
			colonize.p = IntSelect.planetSelectInt;
			colonize.ColonizeAvailableCheck();
			if (tasks.taskReady[7]) {
				tasks.taskCurrentProgress2[7] += 1;
			}
		}
	}

	/// <summary>
	/// Rounds before dividing by the prestige benefit and applying the colony factor, so unlike the
	/// mining cost this price can be fractional. Example: base 5, level 3, prestige benefit 2 and
	/// no colony factor give round(8.45) / 2 = 4.
	/// </summary>
	public void TravelSpeedUpgradeCostCalc() {
		float colonyFactor;
		if (projects.projectUnlockedBool[50]) {
			colonyFactor = (1 - colonize.planetColonyLevel[IntSelect.planetSelectInt] * 0.05f);
		} else {
			colonyFactor = 1f;
		}
		speedUpgradeCost[IntSelect.planetSelectInt] = Mathf.Round(speedUpgradeCostBase[IntSelect.planetSelectInt] * Mathf.Pow(1.3f, (speedLevel[IntSelect.planetSelectInt] - 1))) / prestige.prestigeRewardBenefit[5] * colonyFactor;
	}

	//cargo speed
	public void CargoUpgrade() {
		// Buys a cargo level. Trip timing is untouched; only capacity and value change.
		sounds.Sound0();
		c = IntSelect.planetSelectInt;
		if (homebase.cash >= cargoUpgradeCost[c]) {
			homebase.cash -= cargoUpgradeCost[c];
			uiManager.CashUpdate();
			cashSpentOnPlanetUpgrades[c] += cargoUpgradeCost[c];
			cargoLevel[c] += 1;
			SinglePlanetCalc();
			CargoUpgradeCostCalc();
			uiManager.CargoUpgradeUpdate();
			SinglePlanetValuePerSec();
			colonize.p = IntSelect.planetSelectInt;
			colonize.ColonizeAvailableCheck();
			if (tasks.taskReady[7]) {
				tasks.taskCurrentProgress2[7] += 1;
			}
		}
	}

	/// <summary>
	/// Same pricing as the speed cost, using cargoUpgradeCostBase and cargoLevel.
	/// </summary>
	public void CargoUpgradeCostCalc() {
		float colonyFactor;
		if (projects.projectUnlockedBool[50]) {
			colonyFactor = (1 - colonize.planetColonyLevel[IntSelect.planetSelectInt] * 0.05f);
		} else {
			colonyFactor = 1f;
		}
		cargoUpgradeCost[IntSelect.planetSelectInt] = Mathf.Round(cargoUpgradeCostBase[IntSelect.planetSelectInt] * Mathf.Pow(1.3f, (cargoLevel[IntSelect.planetSelectInt] - 1))) / prestige.prestigeRewardBenefit[5] * colonyFactor;
	}

	/// <summary>
	/// Resumes trips after a load, for each unlocked planet not in past-max mode. If the closed
	/// time covers the remaining trip, a new trip is placed so that the fraction
	/// saveLoad.idleProgressRemainder of it is still to run. If the saved remaining time is
	/// negative or over 2000 s, or the closed time is negative, the trip restarts from now.
	/// Otherwise the saved dates stay.
	/// </summary>
	public void StartTrips() {
		for (int a = 0; a < bestPlanetUnlocked + 1; a++) {
			if (planetUnlocked[a] && !planetSpeedPastMax[a]) {
				// The offline resume only runs when the game was closed at least as long as this
				// planet's remaining trip time.
				if (saveLoad.secondsSinceClose >= timespanToCompleteTripCurrent[a].TotalSeconds) {
					//calculate time
					secondsToPlanet[a] = planetDistance[a] / speed[a];
					// Timing comes from the current speed, not from the saved totals.
					secondsToCompleteTripTotal[a] = secondsToPlanet[a] * 2;
					secondsToCompleteTripLeft[a] = secondsToCompleteTripTotal[a];

					// Backdates the start by the part of the trip treated as done: a total of 20 s
					// with a remainder of 0.25 puts the start 15 s ago. The end date is then set
					// to now plus total times remainder, 5 s in this example.
					tripStartDate[a] = DateTime.Now.AddSeconds(secondsToCompleteTripTotal[a] * -1f * (1 - saveLoad.idleProgressRemainder[a]));
					tripEndDate[a] = tripStartDate[a].AddSeconds(secondsToCompleteTripTotal[a]);

					//offline ship progress
					tripEndDate[a] = DateTime.Now.AddSeconds(secondsToCompleteTripTotal[a] * saveLoad.idleProgressRemainder[a]);
				} else if (timespanToCompleteTripCurrent[a].TotalSeconds < 0 || timespanToCompleteTripCurrent[a].TotalSeconds > 2000 || saveLoad.secondsSinceClose < 0) {
					// Passes the planet to RestartTrip through l.
					l = a;
					RestartTrip();
				}
			}
		}
	}

	/// <summary>
	/// Starts a fresh round trip for planet l from now, at its current speed. It does nothing while
	/// the planet is past max, because PlanetSpeedMaxFunction keeps those dates itself.
	/// </summary>
	public void RestartTrip() {
		if (!planetSpeedPastMax[l]) {
			//calculate time
			secondsToPlanet[l] = planetDistance[l] / speed[l];
			secondsToCompleteTripTotal[l] = secondsToPlanet[l] * 2;
			tripStartDate[l] = DateTime.Now;
			tripEndDate[l] = tripStartDate[l].AddSeconds(secondsToCompleteTripTotal[l]);
		}
	}

	/// <summary>
	/// Every frame, for each unlocked planet below max speed, measures the time remaining until
	/// tripEndDate. Pickup fires once after the halfway point, and drop-off fires when 0.1 s or
	/// less remains; drop-off restarts the trip, so the next frame sees a fresh end date. A
	/// remaining time of 10 hours or more makes the trip restart instead.
	/// </summary>
	public void Timers() {
		for (int a = 0; a < bestPlanetUnlocked + 1; a++) {
			if (planetUnlocked[a] && !planetSpeedPastMax[a]) {
				// Time from now to the end date, negative once the trip is overdue.
				timespanToCompleteTripCurrent[a] = tripEndDate[a] - DateTime.Now;

				if (timespanToCompleteTripCurrent[a].TotalHours < 10) {
					secondsToCompleteTripLeft[a] = (float)timespanToCompleteTripCurrent[a].TotalSeconds;
					// Fraction done: a total of 18 s with 4.5 s left gives (18 - 4.5) / 18 = 0.75.
					tripPercentComplete[a] = (secondsToCompleteTripTotal[a] - secondsToCompleteTripLeft[a]) / secondsToCompleteTripTotal[a];

					// The ship reaches the planet halfway through the round trip. With a total of
					// 18 s, pickup fires once under 9 s remain.
					if (!resourcesPickedUpBool[a] && secondsToCompleteTripTotal[a] / 2 > timespanToCompleteTripCurrent[a].TotalSeconds) {
						l = a;
						ResourcePickUp();
					}
					// An overdue trip meets both checks in the same frame, so it picks up and then
					// drops off at once.
					if (timespanToCompleteTripCurrent[a].TotalSeconds <= 0.1f) {
						l = a;
						ResourceDropOff();	
					}
				} else {
					// Ten hours or more remaining is treated as out of range, and the trip
					// restarts from now.
					l = a;
					RestartTrip();
				}
			}
		}
	}

	/// <summary>
	/// Orders the selected planet's slots by resource base value, highest first, with ties going to
	/// the lower slot index. For example, base values 3, 9 and 5 in slots 0 to 2 give priorities 1,
	/// 2, 0. The comparisons read the slot resources of planet l, while the counts and results
	/// belong to IntSelect.planetSelectInt, so the ordering fits the selected planet only when l
	/// holds the same index. One-slot planets are left unchanged.
	/// </summary>
	public void SetDefaultPriority() {
		//2 planet priorities
		if (planetResourcesAvailable[IntSelect.planetSelectInt] == 2) {
			// Two slots: the higher base value goes first, and slot 0 wins a tie.
			if (homebase.resourceBaseValue[planetResource[l, 0]] >= homebase.resourceBaseValue[planetResource[l, 1]]) {
				planetResourcePriority1[IntSelect.planetSelectInt] = 0;
				planetResourcePriority2[IntSelect.planetSelectInt] = 1;
			} else {
				planetResourcePriority1[IntSelect.planetSelectInt] = 1;
				planetResourcePriority2[IntSelect.planetSelectInt] = 0;
			}
		}
		//3 planet priorities
		if (planetResourcesAvailable[IntSelect.planetSelectInt] == 3) {
			// Three slots: the slot whose value is at least that of both others becomes priority
			// 1, and the remaining two are ordered between themselves.
			if (homebase.resourceBaseValue[planetResource[l, 0]] >= homebase.resourceBaseValue[planetResource[l, 1]] && homebase.resourceBaseValue[planetResource[l, 0]] >= homebase.resourceBaseValue[planetResource[l, 2]]) {
				planetResourcePriority1[IntSelect.planetSelectInt] = 0;
				if (homebase.resourceBaseValue[planetResource[l, 1]] >= homebase.resourceBaseValue[planetResource[l, 2]]) {
					planetResourcePriority2[IntSelect.planetSelectInt] = 1;
					planetResourcePriority3[IntSelect.planetSelectInt] = 2;
				} else {
					planetResourcePriority2[IntSelect.planetSelectInt] = 2;
					planetResourcePriority3[IntSelect.planetSelectInt] = 1;
				} 
			} else if (homebase.resourceBaseValue[planetResource[l, 1]] >= homebase.resourceBaseValue[planetResource[l, 0]] && homebase.resourceBaseValue[planetResource[l, 1]] >= homebase.resourceBaseValue[planetResource[l, 2]]) {
				planetResourcePriority1[IntSelect.planetSelectInt] = 1;
				if (homebase.resourceBaseValue[planetResource[l, 0]] >= homebase.resourceBaseValue[planetResource[l, 2]]) {
					planetResourcePriority2[IntSelect.planetSelectInt] = 0;
					planetResourcePriority3[IntSelect.planetSelectInt] = 2;
				} else {
					planetResourcePriority2[IntSelect.planetSelectInt] = 2;
					planetResourcePriority3[IntSelect.planetSelectInt] = 0;
				} 
			} else if (homebase.resourceBaseValue[planetResource[l, 2]] >= homebase.resourceBaseValue[planetResource[l, 0]] && homebase.resourceBaseValue[planetResource[l, 2]] >= homebase.resourceBaseValue[planetResource[l, 1]]) {
				planetResourcePriority1[IntSelect.planetSelectInt] = 2;
				if (homebase.resourceBaseValue[planetResource[l, 0]] >= homebase.resourceBaseValue[planetResource[l, 1]]) {
					planetResourcePriority2[IntSelect.planetSelectInt] = 0;
					planetResourcePriority3[IntSelect.planetSelectInt] = 1;
				} else {
					planetResourcePriority2[IntSelect.planetSelectInt] = 1;
					planetResourcePriority3[IntSelect.planetSelectInt] = 0;
				} 
			} 
		}
	}

	/// <summary>
	/// Keeps the priority 1 slot already chosen and orders the remaining slots by base value,
	/// higher first. On a two-slot planet, priority 2 is simply the other slot. Example: priority 1
	/// = 2 with values 4 and 7 in slots 0 and 1 gives priority 2 = 1 and priority 3 = 0.
	/// </summary>
	public void SetNewPriorities() {
		//2 planet priorities
		if (planetResourcesAvailable[IntSelect.planetSelectInt] == 2) {
			if (planetResourcePriority1[IntSelect.planetSelectInt] == 0) {
				planetResourcePriority2[IntSelect.planetSelectInt] = 1;
			} else {
				planetResourcePriority2[IntSelect.planetSelectInt] = 0;
			}
		}
		//3 planet priorities
		if (planetResourcesAvailable[IntSelect.planetSelectInt] == 3) {
			if (planetResourcePriority1[IntSelect.planetSelectInt] == 0) {
				if (homebase.resourceBaseValue[planetResource[IntSelect.planetSelectInt, 1]] >= homebase.resourceBaseValue[planetResource[IntSelect.planetSelectInt, 2]]) {
					planetResourcePriority2[IntSelect.planetSelectInt] = 1;
					planetResourcePriority3[IntSelect.planetSelectInt] = 2;
				} else {
					planetResourcePriority2[IntSelect.planetSelectInt] = 2;
					planetResourcePriority3[IntSelect.planetSelectInt] = 1;
				} 
			} else if (planetResourcePriority1[IntSelect.planetSelectInt] == 1) {
				if (homebase.resourceBaseValue[planetResource[IntSelect.planetSelectInt, 0]] >= homebase.resourceBaseValue[planetResource[IntSelect.planetSelectInt, 2]]) {
					planetResourcePriority2[IntSelect.planetSelectInt] = 0;
					planetResourcePriority3[IntSelect.planetSelectInt] = 2;
				} else {
					planetResourcePriority2[IntSelect.planetSelectInt] = 2;
					planetResourcePriority3[IntSelect.planetSelectInt] = 0;
				} 
			} else {
				if (homebase.resourceBaseValue[planetResource[IntSelect.planetSelectInt, 0]] >= homebase.resourceBaseValue[planetResource[IntSelect.planetSelectInt, 1]]) {
					planetResourcePriority2[IntSelect.planetSelectInt] = 0;
					planetResourcePriority3[IntSelect.planetSelectInt] = 1;
				} else {
					planetResourcePriority2[IntSelect.planetSelectInt] = 1;
					planetResourcePriority3[IntSelect.planetSelectInt] = 0;
				} 
			}
		}
	}

	/// <summary>
	/// Loads planet l's ship at the halfway point. When cargo covers the whole stockpile, every
	/// slot is taken whole and the stockpile cleared; otherwise slots fill in priority order, each
	/// taking what fits and leaving the rest. A slot that is fully emptied is rounded and zeroed,
	/// so its fraction is dropped or rounded up. The capacity check sums all three slot counts, so
	/// unused slots must stay at 0.
	/// </summary>
	public void ResourcePickUp() {
		//if more cargo than resources, pick up full amount
		if (cargo[l] >= planetResourceCount[l, 0] + planetResourceCount[l, 1] + planetResourceCount[l, 2]) {
			// Rounds each slot: counts 2.4 and 3.6 with cargo 10 load 2 and 4 and clear both.
			for (int a = 0; a <= planetResourcesAvailable[l] - 1; a++) {
				resourceCountOnShip[l, a] = Mathf.Round(planetResourceCount[l, a]);
				planetResourceCount[l, a] = 0;
			}
		} else {
		//if less cargo than resources, pick up only available cargo space
		//1 resource
		if (planetResourcesAvailable[l] == 1) {
				// One slot: exactly a full cargo load is taken, unrounded.
				resourceCountOnShip[l, 0] = cargo[l];
				planetResourceCount[l, 0] -= cargo[l];
		//2 resources
		} else if (planetResourcesAvailable[l] == 2) {
				// Two slots. Example: cargo 10, priority 1 = 0 and counts 4.4 and 20. Slot 0 loads
				// round(4.4) = 4 and is cleared, leaving 6 of space, so slot 1 loads 6 and keeps
				// 14.
				if (planetResourcePriority1[l] == 0) {
					if (planetResourceCount[l, 0] >= cargo[l]) {
						resourceCountOnShip[l, 0] = cargo[l];
						planetResourceCount[l, 0] -= resourceCountOnShip[l, 0];
					} else {
						resourceCountOnShip[l, 0] += Mathf.Round(planetResourceCount[l, 0]);
						planetResourceCount[l, 0] = 0;
						cargoTempLeftover = cargo[l] - resourceCountOnShip[l, 0];
						if (planetResourceCount[l, 1] >= cargoTempLeftover) {
							resourceCountOnShip[l, 1] += cargoTempLeftover;
							planetResourceCount[l, 1] -= cargoTempLeftover;
						} else {
							resourceCountOnShip[l, 1] += Mathf.Round(planetResourceCount[l, 1]);
							planetResourceCount[l, 1] = 0;
						}
					}
				} else {
					if (planetResourceCount[l, 1] >= cargo[l]) {
						resourceCountOnShip[l, 1] = cargo[l];
						planetResourceCount[l, 1] -= resourceCountOnShip[l, 1];
					} else {
						resourceCountOnShip[l, 1] += Mathf.Round(planetResourceCount[l, 1]);
						planetResourceCount[l, 1] = 0;
						cargoTempLeftover = cargo[l] - resourceCountOnShip[l, 1];
						if (planetResourceCount[l, 0] >= cargoTempLeftover) {
							resourceCountOnShip[l, 0] += cargoTempLeftover;
							planetResourceCount[l, 0] -= cargoTempLeftover;
						} else {
							resourceCountOnShip[l, 0] += Mathf.Round(planetResourceCount[l, 0]);
							planetResourceCount[l, 0] = 0;
						}
					}
				}
				//3 resources
			} else if (planetResourcesAvailable[l] == 3) {
				// Three slots follow the same cascade with a third level, taking the second slot
				// from planetResourcePriority2. Before the last slot, the remaining space is
				// recomputed from everything already loaded.
				if (planetResourcePriority1[l] == 0) {
					//if resource 1 fills the cargo, take only as much as fits
					if (planetResourceCount[l, 0] >= cargo[l]) {
						resourceCountOnShip[l, 0] = cargo[l];
						planetResourceCount[l, 0] -= resourceCountOnShip[l, 0];
					} else {
						//take all of resource 1, then fill the remaining space by priority
						resourceCountOnShip[l, 0] += Mathf.Round(planetResourceCount[l, 0]);
						planetResourceCount[l, 0] = 0;
						cargoTempLeftover = cargo[l] - resourceCountOnShip[l, 0];
						if (planetResourcePriority2[l] == 1) {
							if (planetResourceCount[l, 1] >= cargoTempLeftover) {
								resourceCountOnShip[l, 1] += cargoTempLeftover;
								planetResourceCount[l, 1] -= cargoTempLeftover;
							} else {
								resourceCountOnShip[l, 1] += Mathf.Round(planetResourceCount[l, 1]);
								planetResourceCount[l, 1] = 0;
								// Leftover is cargo minus both loaded slots, e.g. cargo 10 after
								// loading 3 and 4 leaves 3 for slot 2.
								cargoTempLeftover = cargo[l] - resourceCountOnShip[l, 0] - resourceCountOnShip[l, 1];
								if (planetResourceCount[l, 2] >= cargoTempLeftover) {
									resourceCountOnShip[l, 2] += cargoTempLeftover;
									planetResourceCount[l, 2] -= cargoTempLeftover;
								} else {
									resourceCountOnShip[l, 2] += Mathf.Round(planetResourceCount[l, 2]);	
									planetResourceCount[l, 2] = 0;
								}
							}
						} else {
							if (planetResourceCount[l, 2] >= cargoTempLeftover) {
								resourceCountOnShip[l, 2] += cargoTempLeftover;
								planetResourceCount[l, 2] -= cargoTempLeftover;
							} else {
								resourceCountOnShip[l, 2] += Mathf.Round(planetResourceCount[l, 2]);
								planetResourceCount[l, 2] = 0;
								cargoTempLeftover = cargo[l] - resourceCountOnShip[l, 0] - resourceCountOnShip[l, 2];
								if (planetResourceCount[l, 1] >= cargoTempLeftover) {
									resourceCountOnShip[l, 1] += cargoTempLeftover;
									planetResourceCount[l, 1] -= cargoTempLeftover;
								} else {
									resourceCountOnShip[l, 1] += Mathf.Round(planetResourceCount[l, 1]);
									planetResourceCount[l, 1] = 0;
								}
							}
						}
					}

				} else if (planetResourcePriority1[l] == 1) {
					// Priority 1 is slot 1: the same cascade, with slots 0 and 2 behind it.
					if (planetResourceCount[l, 1] >= cargo[l]) {
						resourceCountOnShip[l, 1] = cargo[l];
						planetResourceCount[l, 1] -= resourceCountOnShip[l, 1];
					} else {
						resourceCountOnShip[l, 1] += Mathf.Round(planetResourceCount[l, 1]);
						planetResourceCount[l, 1] = 0;
						cargoTempLeftover = cargo[l] - resourceCountOnShip[l, 1];
						if (planetResourcePriority2[l] == 0) {
							if (planetResourceCount[l, 0] >= cargoTempLeftover) {
								resourceCountOnShip[l, 0] += cargoTempLeftover;
								planetResourceCount[l, 0] -= cargoTempLeftover;
							} else {
								resourceCountOnShip[l, 0] += Mathf.Round(planetResourceCount[l, 0]);
								planetResourceCount[l, 0] = 0;
								cargoTempLeftover = cargo[l] - resourceCountOnShip[l, 0] - resourceCountOnShip[l, 1];
								if (planetResourceCount[l, 2] >= cargoTempLeftover) {
									resourceCountOnShip[l, 2] += cargoTempLeftover;
									planetResourceCount[l, 2] -= cargoTempLeftover;
								} else {
									resourceCountOnShip[l, 2] += Mathf.Round(planetResourceCount[l, 2]);
									planetResourceCount[l, 2] = 0;
								}
							}
						} else {
							if (planetResourceCount[l, 2] >= cargoTempLeftover) {
								resourceCountOnShip[l, 2] += cargoTempLeftover;
								planetResourceCount[l, 2] -= cargoTempLeftover;
							} else {
								resourceCountOnShip[l, 2] += Mathf.Round(planetResourceCount[l, 2]);
								planetResourceCount[l, 2] = 0;
								cargoTempLeftover = cargo[l] - resourceCountOnShip[l, 1] - resourceCountOnShip[l, 2];
								if (planetResourceCount[l, 0] >= cargoTempLeftover) {
									resourceCountOnShip[l, 0] += cargoTempLeftover;
									planetResourceCount[l, 0] -= cargoTempLeftover;
								} else {
									resourceCountOnShip[l, 0] += Mathf.Round(planetResourceCount[l, 0]);
									planetResourceCount[l, 0] = 0;
								}
							}
						}
					}
				} else if (planetResourcePriority1[l] == 2) {
					// Priority 1 is slot 2, followed by slots 0 and 1 in the order given by
					// priority 2.
					if (planetResourceCount[l, 2] >= cargo[l]) {
						resourceCountOnShip[l, 2] = cargo[l];
						planetResourceCount[l, 2] -= resourceCountOnShip[l, 2];
					} else {
						resourceCountOnShip[l, 2] += Mathf.Round(planetResourceCount[l, 2]);
						planetResourceCount[l, 2] = 0;
						cargoTempLeftover = cargo[l] - resourceCountOnShip[l, 2];
						if (planetResourcePriority2[l] == 0) {
							if (planetResourceCount[l, 0] >= cargoTempLeftover) {
								resourceCountOnShip[l, 0] += cargoTempLeftover;
								planetResourceCount[l, 0] -= cargoTempLeftover;
							} else {
								resourceCountOnShip[l, 0] += Mathf.Round(planetResourceCount[l, 0]);
								planetResourceCount[l, 0] = 0;
								cargoTempLeftover = cargo[l] - resourceCountOnShip[l, 0] - resourceCountOnShip[l, 2];
								if (planetResourceCount[l, 1] >= cargoTempLeftover) {
									resourceCountOnShip[l, 1] += cargoTempLeftover;
									planetResourceCount[l, 1] -= cargoTempLeftover;
								} else {
									resourceCountOnShip[l, 1] += Mathf.Round(planetResourceCount[l, 1]);
									planetResourceCount[l, 1] = 0;
								}
							}
						} else {
							if (planetResourceCount[l, 1] >= cargoTempLeftover) {
								resourceCountOnShip[l, 1] += cargoTempLeftover;
								planetResourceCount[l, 1] -= cargoTempLeftover;
							} else {
								resourceCountOnShip[l, 1] += Mathf.Round(planetResourceCount[l, 1]);
								planetResourceCount[l, 1] = 0;
								cargoTempLeftover = cargo[l] - resourceCountOnShip[l, 1] - resourceCountOnShip[l, 2];
								if (planetResourceCount[l, 0] >= cargoTempLeftover) {
									resourceCountOnShip[l, 0] += cargoTempLeftover;
									planetResourceCount[l, 0] -= cargoTempLeftover;
								} else {
									resourceCountOnShip[l, 0] += Mathf.Round(planetResourceCount[l, 0]);
									planetResourceCount[l, 0] = 0;
								}
							}
						}
					}
				}
			}
		}
		// Set on every path, so Timers does not pick up again before the drop-off.
		resourcesPickedUpBool[l] = true;
	}

	/// <summary>
	/// Unloads planet l's ship into homebase and then zeroes it. Each slot's cargo is added to the
	/// current count and to the galaxy and lifetime gathered totals of that slot's resource id. The
	/// popup starts first: StartCoroutine runs it up to its first yield immediately, so its texts
	/// show the cargo before the loop below clears it. Finally the pickup flag is cleared and
	/// RestartTrip, with l still set, begins the next trip.
	/// </summary>
	public void ResourceDropOff() {
		// The animation reads the shared field a, not l.
		a = l;
		StartCoroutine("ResourceDropOffAnimation");

		for (int a1 = 0; a1 <= planetResourcesAvailable[a] - 1; a1++) {
			// Empty slots are skipped. A ship holding 4 and 6 adds 4 to one resource id and 6 to
			// another.
			if (resourceCountOnShip[a, a1] > 0) {
				homebase.resourceCount[planetResource[a, a1]] += resourceCountOnShip[a, a1];
				homebase.resourceGatheredThisGalaxy[planetResource[a, a1]] += resourceCountOnShip[a, a1];
				homebase.resourceGatheredTotal[planetResource[a, a1]] += resourceCountOnShip[a, a1];
				resourceCountOnShip[a, a1] = 0;
			}
		}
		resourcesPickedUpBool[a] = false;
		RestartTrip();
	}

	/// <summary>
	/// Keeps the selected planet's trip going after a speed change instead of restarting it. It
	/// records the fraction done, blends the stored total toward the new round trip by that
	/// fraction, and moves the end date to start plus the result. Called right after ShipSpeedCalc,
	/// as in TravelSpeedUpgrade, the stored total is already the new one, so the blend term is 0
	/// and the end date becomes start plus the new round trip. It ends with PlanetMaxSpeedCheck,
	/// which may switch the planet into past-max mode.
	/// </summary>
	public void RecalculateSpecificRouteTimer() {
		//save progress of current shipping route
		tripPercentComplete[IntSelect.planetSelectInt] = (secondsToCompleteTripTotal[IntSelect.planetSelectInt] - secondsToCompleteTripLeft[IntSelect.planetSelectInt]) / secondsToCompleteTripTotal[IntSelect.planetSelectInt];

		newSecondsToCompleteTripTotal = planetDistance[IntSelect.planetSelectInt] / speed[IntSelect.planetSelectInt] * 2;
		secondsToCompleteTripTotal[IntSelect.planetSelectInt] = newSecondsToCompleteTripTotal + (secondsToCompleteTripTotal[IntSelect.planetSelectInt] - newSecondsToCompleteTripTotal) * tripPercentComplete[IntSelect.planetSelectInt];
		//ensure calculated timer is accurate after timer speed changes
		tripEndDate[IntSelect.planetSelectInt] = tripStartDate[IntSelect.planetSelectInt].AddSeconds(secondsToCompleteTripTotal[IntSelect.planetSelectInt]);

		c = IntSelect.planetSelectInt;
		PlanetMaxSpeedCheck();
	}

	/// <summary>
	/// Shows a popup of the cargo just dropped off by the planet in the shared field a, using the
	/// next of six popup sets so overlapping drop-offs do not share one. The branches differ only
	/// in the set used and the counter step. Each moves its set to the ship's home position, shows
	/// one text and icon per slot, fades them out and then hides boxes 1 and 2 and the root; box 0
	/// stays active inside the hidden root.
	/// </summary>
	public IEnumerator ResourceDropOffAnimation() {
		//animate numbers
		if (resourceDropOffAnimationCounter == 0) {
			// Advances the counter before the first yield, so a drop-off in a later frame picks
			// the next set.
			resourceDropOffAnimationCounter += 1;
			resourceDropOffTextObjectTransform0.transform.localPosition = shipHomeTransform[a].localPosition;
			resourceDropOffTextObject0.SetActive(true);
			for (int b = 0; b <= planetResourcesAvailable[a] - 1; b++) {
				resourceDropOffTextBox0[b].SetActive(true);
				// Reads resourceCountOnShip before ResourceDropOff zeroes it, which holds only
				// because this code runs before the coroutine's first yield.
				resourceDropOffText0[b].text = Converter.Instance.GetNumberIntoString(resourceCountOnShip[a, b], false, false);
				resourceDropOffImage0[b].sprite = uiManager.resourceSpriteArray[planetResource[a, b]];
			}
			// The popup stays at full opacity for 0.3 s before fading.
			yield return new WaitForSeconds(0.3f);
			for (int b = 0; b <= planetResourcesAvailable[a] - 1; b++) {
				resourceDropOffText0[b].CrossFadeAlpha(0f, 0.5f, false);	
				resourceDropOffImage0[b].CrossFadeAlpha(0f, 0.5f, false);	
			}
			// Hides the popup 0.4 s after the fade starts, before the 0.5 s fade has finished.
			yield return new WaitForSeconds(0.4f);
			// Boxes 1 and 2 are hidden, so a later one-slot drop-off using this set shows only box
			// 0.
			resourceDropOffTextBox0[1].SetActive(false);
			resourceDropOffTextBox0[2].SetActive(false);
			resourceDropOffTextObject0.SetActive(false);

		} else if (resourceDropOffAnimationCounter == 1) {
			resourceDropOffAnimationCounter += 1;
			resourceDropOffTextObjectTransform1.transform.localPosition = shipHomeTransform[a].localPosition;
			resourceDropOffTextObject1.SetActive(true);
			for (int b = 0; b <= planetResourcesAvailable[a] - 1; b++) {
				resourceDropOffTextBox1[b].SetActive(true);
				resourceDropOffText1[b].text = Converter.Instance.GetNumberIntoString(resourceCountOnShip[a, b], false, false);
				resourceDropOffImage1[b].sprite = uiManager.resourceSpriteArray[planetResource[a, b]];
			}
			yield return new WaitForSeconds(0.3f);
			for (int b = 0; b <= planetResourcesAvailable[a] - 1; b++) {
				resourceDropOffText1[b].CrossFadeAlpha(0f, 0.5f, false);	
				resourceDropOffImage1[b].CrossFadeAlpha(0f, 0.5f, false);
			}
			yield return new WaitForSeconds(0.4f);
			resourceDropOffTextBox1[1].SetActive(false);
			resourceDropOffTextBox1[2].SetActive(false);
			resourceDropOffTextObject1.SetActive(false);

		} else if (resourceDropOffAnimationCounter == 2) {
			resourceDropOffAnimationCounter += 1;
			resourceDropOffTextObjectTransform2.transform.localPosition = shipHomeTransform[a].localPosition;
			resourceDropOffTextObject2.SetActive(true);
			for (int b = 0; b <= planetResourcesAvailable[a] - 1; b++) {
				resourceDropOffTextBox2[b].SetActive(true);
				resourceDropOffText2[b].text = Converter.Instance.GetNumberIntoString(resourceCountOnShip[a, b], false, false);
				resourceDropOffImage2[b].sprite = uiManager.resourceSpriteArray[planetResource[a, b]];
			}
			yield return new WaitForSeconds(0.3f);
			for (int b = 0; b <= planetResourcesAvailable[a] - 1; b++) {
				resourceDropOffText2[b].CrossFadeAlpha(0f, 0.5f, false);	
				resourceDropOffImage2[b].CrossFadeAlpha(0f, 0.5f, false);	
			}
			yield return new WaitForSeconds(0.4f);
			resourceDropOffTextBox2[1].SetActive(false);
			resourceDropOffTextBox2[2].SetActive(false);
			resourceDropOffTextObject2.SetActive(false);

		} else if (resourceDropOffAnimationCounter == 3) {
			resourceDropOffAnimationCounter += 1;
			resourceDropOffTextObjectTransform3.transform.localPosition = shipHomeTransform[a].localPosition;
			resourceDropOffTextObject3.SetActive(true);
			for (int b = 0; b <= planetResourcesAvailable[a] - 1; b++) {
				resourceDropOffTextBox3[b].SetActive(true);
				resourceDropOffText3[b].text = Converter.Instance.GetNumberIntoString(resourceCountOnShip[a, b], false, false);
				resourceDropOffImage3[b].sprite = uiManager.resourceSpriteArray[planetResource[a, b]];
			}
			yield return new WaitForSeconds(0.3f);
			for (int b = 0; b <= planetResourcesAvailable[a] - 1; b++) {
				resourceDropOffText3[b].CrossFadeAlpha(0f, 0.5f, false);	
				resourceDropOffImage3[b].CrossFadeAlpha(0f, 0.5f, false);	
			}
			yield return new WaitForSeconds(0.4f);
			resourceDropOffTextBox3[1].SetActive(false);
			resourceDropOffTextBox3[2].SetActive(false);
			resourceDropOffTextObject3.SetActive(false);

		} else if (resourceDropOffAnimationCounter == 4) {
			resourceDropOffAnimationCounter += 1;
			resourceDropOffTextObjectTransform4.transform.localPosition = shipHomeTransform[a].localPosition;
			resourceDropOffTextObject4.SetActive(true);
			for (int b = 0; b <= planetResourcesAvailable[a] - 1; b++) {
				resourceDropOffTextBox4[b].SetActive(true);
				resourceDropOffText4[b].text = Converter.Instance.GetNumberIntoString(resourceCountOnShip[a, b], false, false);
				resourceDropOffImage4[b].sprite = uiManager.resourceSpriteArray[planetResource[a, b]];
			}
			yield return new WaitForSeconds(0.3f);
			for (int b = 0; b <= planetResourcesAvailable[a] - 1; b++) {
				resourceDropOffText4[b].CrossFadeAlpha(0f, 0.5f, false);	
				resourceDropOffImage4[b].CrossFadeAlpha(0f, 0.5f, false);	
			}
			yield return new WaitForSeconds(0.4f);
			resourceDropOffTextBox4[1].SetActive(false);
			resourceDropOffTextBox4[2].SetActive(false);
			resourceDropOffTextObject4.SetActive(false);

		} else if (resourceDropOffAnimationCounter == 5) {
			// Set 5 wraps the counter back to 0, so the sets are reused in order 0 to 5.
			resourceDropOffAnimationCounter = 0;
			resourceDropOffTextObjectTransform5.transform.localPosition = shipHomeTransform[a].localPosition;
			resourceDropOffTextObject5.SetActive(true);
			for (int b = 0; b <= planetResourcesAvailable[a] - 1; b++) {
				resourceDropOffTextBox5[b].SetActive(true);
				resourceDropOffText5[b].text = Converter.Instance.GetNumberIntoString(resourceCountOnShip[a, b], false, false);
				resourceDropOffImage5[b].sprite = uiManager.resourceSpriteArray[planetResource[a, b]];
			}
			yield return new WaitForSeconds(0.3f);
			for (int b = 0; b <= planetResourcesAvailable[a] - 1; b++) {
				resourceDropOffText5[b].CrossFadeAlpha(0f, 0.5f, false);	
				resourceDropOffImage5[b].CrossFadeAlpha(0f, 0.5f, false);	
			}
			yield return new WaitForSeconds(0.4f);
			resourceDropOffTextBox5[1].SetActive(false);
			resourceDropOffTextBox5[2].SetActive(false);
			resourceDropOffTextObject5.SetActive(false);
		}
	}

	/// <summary>
	/// Fixed game speed choices. Each sets gameSpeed, recomputes the rates of all unlocked planets
	/// and tells smelting and crafting to adjust. Trips already running keep their end dates until
	/// they restart.
	/// </summary>
	public void GameSpeed1x() {
		gameSpeed = 1f;
		AllPlanetCalcs();
		smelting.SmeltersChangeSpeed();
		crafting.SmeltersChangeSpeed();
	}
	public void GameSpeed2x() {
		gameSpeed = 2f;
		AllPlanetCalcs();
		smelting.SmeltersChangeSpeed();
		crafting.SmeltersChangeSpeed();
	}
	public void GameSpeed4x() {
		gameSpeed = 4f;
		AllPlanetCalcs();
		smelting.SmeltersChangeSpeed();
		crafting.SmeltersChangeSpeed();
	}
	public void GameSpeed8x() {
		gameSpeed = 8f;
		AllPlanetCalcs();
		smelting.SmeltersChangeSpeed();
		crafting.SmeltersChangeSpeed();
	}
	public void GameSpeed16x() {
		gameSpeed = 16f;
		AllPlanetCalcs();
		smelting.SmeltersChangeSpeed();
		crafting.SmeltersChangeSpeed();
	}
	/// <summary>
	/// At 32x, a level-1 planet 0 ship with all other factors at 1 moves at 64, so its round trip
	/// is 36 / 64 ≈ 0.56 s, just above the 0.25 s past-max threshold.
	/// </summary>
	public void GameSpeed32x() {
		gameSpeed = 32f;
		AllPlanetCalcs();
		smelting.SmeltersChangeSpeed();
		crafting.SmeltersChangeSpeed();
	}

	/// <summary>
	/// Raises highestCurrentMineRate to the largest miningSpeed among indexes up to
	/// bestPlanetUnlocked, locked planets included. It never lowers the stored value, so a drop in
	/// rates keeps the old peak.
	/// </summary>
	public void CalculateHighMineRatePlanet() {
		for (int count = 0; count < bestPlanetUnlocked + 1; count++) {
			if (miningSpeed[count] > highestCurrentMineRate) {
				highestCurrentMineRate = miningSpeed[count];
			}
		}
	}

	/// <summary>
	/// Every 2 s, splits each planet's shipping capacity among its slots by priority, then has
	/// homebase recompute resource in and out rates. Priority 1 gets its full rate if capacity
	/// allows, priority 2 gets what remains up to its own rate, and priority 3 takes the rest.
	/// Example: capacity 10 with rates 6 and 7 for priorities 1 and 2 gives 6, then 10 - 6 = 4,
	/// then 0. It uses the flags and rates from the last value calculation, for every index up to
	/// bestPlanetUnlocked.
	/// </summary>
	public IEnumerator ResourceRealShippingPlanetCalc() {
		while (true) {
			for (int a = 0; a < bestPlanetUnlocked + 1; a++) {
				//set shipping based on planet priorities
				//can mine everything
				if (planetMineLimited[a]) {
					// Mine-limited means shipping can carry everything, so inflow equals the
					// mining rate of each slot.
					for (int a1 = 0; a1 < planetResourcesAvailable[a]; a1++) {
						resourceInPerSecPlanet[a, a1] = planetResourcePerSec[a, a1];
					}
				//can't mine everything
				} else {
					//can ship priority 1 resource
					if (planetShippingValuePerSec[a] >= planetResourcePerSec[a, planetResourcePriority1[a]]) {
						// Priority 1 fits, so it ships its full mined rate.
						resourceInPerSecPlanet[a, planetResourcePriority1[a]] = planetResourcePerSec[a, planetResourcePriority1[a]];
						//more than 1 resource on planet
						if (planetResourcesAvailable[a] > 1) {
							//can ship priority 2 resource
							if (planetShippingValuePerSec[a] >= planetResourcePerSec[a, planetResourcePriority1[a]] + planetResourcePerSec[a, planetResourcePriority2[a]]) {
								resourceInPerSecPlanet[a, planetResourcePriority2[a]] = planetResourcePerSec[a, planetResourcePriority2[a]];
								//more than 2 resources on planet
								if (planetResourcesAvailable[a] > 2) {
									// Priority 3 receives whatever capacity priorities 1 and 2
									// leave, e.g. 10 - 3 - 4 = 3, with no cap at its own rate.
									resourceInPerSecPlanet[a, planetResourcePriority3[a]] = planetShippingValuePerSec[a] - planetResourcePerSec[a, planetResourcePriority1[a]] - planetResourcePerSec[a, planetResourcePriority2[a]];
								}
							} else {
								// Priority 2 gets only the remainder: capacity 10 and a priority 1
								// rate of 6 leave 4.
								resourceInPerSecPlanet[a, planetResourcePriority2[a]] = planetShippingValuePerSec[a] - planetResourcePerSec[a, planetResourcePriority1[a]];
								if (planetResourcesAvailable[a] > 2) {
									resourceInPerSecPlanet[a, planetResourcePriority3[a]] = 0;
								}
							}
						}
					//can't ship all of priority 1 resource, whole value is priority 1 resource
					} else {
						// When priority 1 alone is over capacity, all the capacity goes to it and
						// the other slots ship nothing.
						resourceInPerSecPlanet[a, planetResourcePriority1[a]] = planetShippingValuePerSec[a];
						// Slots beyond the planet's count are left as they are.
						if (planetResourcesAvailable[a] > 1) {
							resourceInPerSecPlanet[a, planetResourcePriority2[a]] = 0;
						}
						if (planetResourcesAvailable[a] > 2) {
							resourceInPerSecPlanet[a, planetResourcePriority3[a]] = 0;
						}
					}
				}
			}
			//planet resource in and out per second function start
			homebase.ResourceInOutCalc();
			//resource in and out timer
			yield return new WaitForSeconds(2);
		}
	}

	/// <summary>
	/// Starts, by name, the once-per-second delivery loop for planets in past-max mode;
	/// PlanetSpeedFunctionStop ends it by the same name.
	/// </summary>
	public void PlanetSpeedFunctionStart() {
		StartCoroutine("PlanetSpeedMaxFunction");
	}

	public void PlanetSpeedFunctionStop() {
		StopCoroutine("PlanetSpeedMaxFunction");
	}

	/// <summary>
	/// Each second, for unlocked planets in past-max mode, adds each slot's share from
	/// resourceInPerSecPlanet straight to homebase.resourceCount and takes it from the planet
	/// stockpile, replacing animated trips. It also resets the trip dates to a fresh round trip
	/// starting now, so Timers finds a new trip if the planet drops back below max speed.
	/// </summary>
	public IEnumerator PlanetSpeedMaxFunction() {
		while (true) {
			for (int a = 0; a <= bestPlanetUnlocked; a++) {
				if (planetSpeedPastMax[a] && planetUnlocked[a]) {
					for (int a1 = 0; a1 < planetResourcesAvailable[a]; a1 ++) {
						homebase.resourceCount[planetResource[a,a1]] += resourceInPerSecPlanet[a, a1];
						planetResourceCount[a, a1] -= resourceInPerSecPlanet[a, a1];
						// Clamps at 0 when the share taken exceeds the stockpile.
						if (planetResourceCount[a, a1] < 0) {
							planetResourceCount[a, a1] = 0;
						}
					}

					secondsToPlanet[a] = planetDistance[a] / speed[a];
					secondsToCompleteTripTotal[a] = secondsToPlanet[a] * 2;
					tripStartDate[a] = DateTime.Now;
					tripEndDate[a] = tripStartDate[a].AddSeconds(secondsToCompleteTripTotal[a]);					
					timespanToCompleteTripCurrent[a] = tripEndDate[a] - DateTime.Now;
				}
			}
			yield return new WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// Recomputes the one-leg and round-trip seconds from the current speed for every index up to
	/// bestPlanetUnlocked, locked or not. Trip dates are left untouched.
	/// </summary>
	public void CalculateAllSecondsToCompleteTrips() {
		for (int a = 0; a <= bestPlanetUnlocked; a++) {
			secondsToPlanet[a] = planetDistance[a] / speed[a];
			secondsToCompleteTripTotal[a] = secondsToPlanet[a] * 2;
		}
	}
}
