/*
 * Runs the galaxy-sale (prestige) loop and the shop of thirteen permanent room rewards bought with
 * the prestige currency. PrestigeInitialization fills the per-reward tables, tier bounds and tier
 * point bases, then derives benefits, upgrade costs and counts from the stored unlock flags and
 * levels. CalculateGalaxyValue turns the home base's galaxy value into a point payout. The sell
 * methods credit that payout, record the sale, save and replay the ship arrival. NewReward and
 * RewardUpgrade spend currency, recompute benefits and costs, and tell the dependent systems to
 * recalculate. Several methods share the index in tempInt and the selection in
 * IntSelect.prestigeRewardSelectInt, so the order of calls matters.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Prestige : MonoBehaviour {
    /// <summary>
    /// Other game systems this class reads from or tells to recalculate after purchases and sales.
    /// </summary>
    public Homebase homebase;
    public Planets planets;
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
    public Dialogue dialogue;
    

	/// <summary>
	/// Points the current galaxy would yield if sold now. CalculateGalaxyValue sets it, SellGalaxy
	/// credits it, and the confirm panels show it, doubled for the double sale.
	/// </summary>
	public int prestigePointsGalaxyCurrent;
    
    
    /// <summary>
    /// Count of unlocked rewards. CalculateNewRewardCost prices the next room from it. NewReward
    /// increments it directly and RewardsUnlockedCalc recounts it from the flags.
    /// </summary>
    public int prestigeRewardsUnlocked;
    public int prestigeNewRewardCost;
    /// <summary>
    /// Per-reward parallel arrays indexed by reward number 0 to 12, in the order named in
    /// PrestigeInitialization. The unlocked flag and the level together decide the active benefit.
    /// </summary>
    public bool[] prestigeRewardUnlockedBool;
    public int[] prestigeRewardUpgradeCost;
    public int[] prestigeRewardLevel;
    /// <summary>
    /// Active benefit per reward, rebuilt by CalculateRewardBenefits. A locked reward holds 1 (0
    /// for reward 9), so any multiplier read from here has no effect until the reward is unlocked.
    /// </summary>
    public float[] prestigeRewardBenefit;
    public float[] prestigeRewardBenefitBase;
    public string[] prestigeRewardBenefitString;
    public string[] prestigeRewardName;
    public int[] prestigeRewardMaxLevel;

    public float[] prestigeRewardBaseUpgradeCost;
    public float[] prestigeRewardCostIncreaseFactor;

    public int prestigePointsEarned; 
    public int galaxiesSold;
    /// <summary>
    /// Value of each sold galaxy, indexed by sale order, so the first sale is at 0.
    /// </summary>
    public float[] previousGalaxyValue;
    /// <summary>
    /// Time of each sale, indexed the same way as previousGalaxyValue; it has room for 200 sales.
    /// </summary>
    public DateTime[] previousGalaxySoldDate = new DateTime[200];
    public int prestigeRewardUpgradesPurchased;

    public double allGalaxiesValue;

    //Construct Room Panel Stuff
    public int roomsBuilt;
    public float mostValuableGalaxySold;
    public float roomHighestLevel;

    //Prestige Tier Calculations
    public float valueDifference;
    public float prestigePointsDifference;
    public float partialRatio;
    /// <summary>
    /// Tier bounds indexed by tier 1 to 28. Index 0 is never set because tier 0 pays nothing.
    /// </summary>
    public float[] valueMax;
    public float[] valueMin;
    /// <summary>
    /// Points paid at the start of each tier, filled by the loop in PrestigeInitialization.
    /// </summary>
    public float[] prestigeTierValueBase;


    

	public GameObject prestigePanelNormal;
	public GameObject prestigePanelConfirm;
	public GameObject prestigePanelConfirmDblList;
	public GameObject prestigePanelConfirmNormalList;
	public GameObject prestigePanelConfirmDblTextObject;
	

	public bool prestigeConfirmPanelOpenBool;
	/// <summary>
	/// Set only by PrestigePanelConfirmDblOpen and read by SellGalaxyButtonFunction. Both that
	/// function and PrestigePanelConfirmClose clear it, so a later normal sale is not doubled.
	/// </summary>
	public bool prestigeConfirmDblBool;
    
    public Text prestigePanelConfirmCreditsText;
    

    

	//Construct Panel Stuff
	public GameObject prestigeConstructRoomPanel;
	public bool prestigeConstructRoomPanelOpenBool;
	public GameObject[] prestigeConstructRoomTile;
	public Image[] prestigeConstructRoomImage;
	public GameObject[] prestigeConstructRoomOutline;
	public Text[] prestigeConstructRoomNameText;
	public Text[] prestigeConstructRoomBenefitText;
	public Button prestigeConstructRoomButton;
	public Text prestigeConstructRoomCostText;
	/// <summary>
	/// Reward numbers shown on construct tiles 0 and 1. NewReward maps the selected tile through
	/// this array to the reward it unlocks.
	/// </summary>
	public int[] prestigeConstructRoomInt;
    /// <summary>
    /// Rank of each reward in the construction sequence, indexed by reward number.
    /// </summary>
    public int[] roomConstructionOrderInt;
    public Sprite[] roomSprites;
	public GameObject notEnoughCreditsTextObject;
	public GameObject allRoomsUnlockedTextObject;
	public bool roomSelectedBool;
    public int totalPrestigeRewards;

    public int prestigeTier;
    /// <summary>
    /// Shared reward index. RewardUpgradeCostCalc reads this field instead of taking a parameter,
    /// so RewardUpgrade, NewReward and RewardUpgradeCostCalcAll each set it before calling.
    /// </summary>
    public int tempInt;
	
	


    

    /// <summary>
    /// Fills the fixed per-reward and per-tier tables. It then derives benefits, costs and counts
    /// from whatever unlock flags and levels are already held. The other methods read these tables,
    /// so this runs before them.
    /// </summary>
    public void PrestigeInitialization () {
        // Thirteen rewards. The construct panel loops use this count as their bound and as a value
        // above every rank.
        totalPrestigeRewards = 13;

		//Name
		prestigeRewardName[0] = "工程"; //Production
        prestigeRewardName[1] = "航空"; //Hull
        prestigeRewardName[2] = "包装"; //Hold 
        prestigeRewardName[3] = "锻造"; //Smelter
        prestigeRewardName[4] = "车间"; //Workshop
        prestigeRewardName[5] = "行星研究"; //Astronomer
        prestigeRewardName[6] = "实验室"; //Lab
        prestigeRewardName[7] = "休息室"; //Lounge
        prestigeRewardName[8] = "机器人技术"; //Robotics
        prestigeRewardName[9] = "备用发电机"; //Generator 
        prestigeRewardName[10] = "生物育养箱"; //Incubator
        prestigeRewardName[11] = "锻造"; //Forge
        prestigeRewardName[12] = "宿舍"; //Accommodations



        //Construction order is 0, 2, 4, 1, 5, 3, 6, 8, 7, then everything after is same as their index
        roomConstructionOrderInt[0] = 0; 
        roomConstructionOrderInt[1] = 2;
        roomConstructionOrderInt[2] = 4;
        roomConstructionOrderInt[3] = 1;
        roomConstructionOrderInt[4] = 5;
        roomConstructionOrderInt[5] = 3;
        roomConstructionOrderInt[6] = 6;
        roomConstructionOrderInt[7] = 8;
        roomConstructionOrderInt[8] = 7;
        roomConstructionOrderInt[9] = 9;
        roomConstructionOrderInt[10] = 10;
        roomConstructionOrderInt[11] = 11;
        roomConstructionOrderInt[12] = 12;



		// Base upgrade costs
        prestigeRewardBaseUpgradeCost[0] = 2f;
        prestigeRewardBaseUpgradeCost[1] = 2f;
        prestigeRewardBaseUpgradeCost[2] = 2f;
        prestigeRewardBaseUpgradeCost[3] = 2f; //smelting speed
        prestigeRewardBaseUpgradeCost[4] = 2f; //crafting speed
        prestigeRewardBaseUpgradeCost[5] = 1f; //reduced planet upgrade cost
        prestigeRewardBaseUpgradeCost[6] = 1f; //reduced project cost
        prestigeRewardBaseUpgradeCost[7] = 2f; //astrocoin gain
        prestigeRewardBaseUpgradeCost[8] = 4.5f; //rovers
        prestigeRewardBaseUpgradeCost[9] = 6f; //offline time
        prestigeRewardBaseUpgradeCost[10] = 5f; //reduce colonization upgrade cost
        prestigeRewardBaseUpgradeCost[11] = 5f;  //smelting recipe costs
        prestigeRewardBaseUpgradeCost[12] = 5f; //crafting recipe costs
        
        
        
        
        //Each Reward Upgrade Level Cost Increase Factor
        prestigeRewardCostIncreaseFactor[0] = 2f; //Production
        prestigeRewardCostIncreaseFactor[1] = 2f; //Hull
        prestigeRewardCostIncreaseFactor[2] = 2f; //Hold       
        prestigeRewardCostIncreaseFactor[3] = 2f;
        prestigeRewardCostIncreaseFactor[4] = 2f;
        prestigeRewardCostIncreaseFactor[5] = 13f; //Reduced Planet Upgrade Costs
        prestigeRewardCostIncreaseFactor[6] = 13f; //Reduced Project Cost
        prestigeRewardCostIncreaseFactor[7] = 2f;  //Astrocoin Gain
        prestigeRewardCostIncreaseFactor[8] = 10f; //Rovers
        prestigeRewardCostIncreaseFactor[9] = 5f; 
        prestigeRewardCostIncreaseFactor[10] = 5f; 
        prestigeRewardCostIncreaseFactor[11] = 5f;  
        prestigeRewardCostIncreaseFactor[12] = 5f; 

		//Prestige Upgrade Benefits
		prestigeRewardBenefitBase[0] = 1.25f; //production
		prestigeRewardBenefitBase[1] = 1.5f; // hull speed
        prestigeRewardBenefitBase[2] = 1.5f; //hold storage
        prestigeRewardBenefitBase[3] = 1.2f; //smelting speed
        prestigeRewardBenefitBase[4] = 1.2f; //crafting speed
        prestigeRewardBenefitBase[5] = 1.1f; //reduced planet upgrade cost
        prestigeRewardBenefitBase[6] = 1.1f; //reduced project cost
        prestigeRewardBenefitBase[7] = 1.15f; //prestigeRewardGain used, +.05 increments
        prestigeRewardBenefitBase[8] = 1.1f; //rovers
        prestigeRewardBenefitBase[9] = 1800; //Offline gain maxIdleTime 
        prestigeRewardBenefitBase[10] = 1.1f; //colonization upgrade speed
        prestigeRewardBenefitBase[11] = 1.1f;  //smelting recipe costs
        prestigeRewardBenefitBase[12] = 1.1f; //crafting recipe costs
        



        // Max levels
        prestigeRewardMaxLevel[0] = 40;
        prestigeRewardMaxLevel[1] = 40;
        prestigeRewardMaxLevel[2] = 40;
        prestigeRewardMaxLevel[3] = 40;
        prestigeRewardMaxLevel[4] = 40;
        prestigeRewardMaxLevel[5] = 10;
        prestigeRewardMaxLevel[6] = 10;
        prestigeRewardMaxLevel[7] = 37;
        prestigeRewardMaxLevel[8] = 10;
        prestigeRewardMaxLevel[9] = 44;
        prestigeRewardMaxLevel[10] = 10;
        prestigeRewardMaxLevel[11] = 10;
        prestigeRewardMaxLevel[12] = 10;





        // Lower bound of each tier, each one power of ten above the last. In CalculateGalaxyValue
        // only the difference max minus min is used.
        valueMin[1] = 10000000; //T1
        valueMin[2] = 100000000; //T2
        valueMin[3] = 1000000000; //T3
        valueMin[4] = 10000000000; //T4
        valueMin[5] = 100000000000; //T5
        valueMin[6] = 1000000000000; //T6
        valueMin[7] = 10000000000000; //T7
        valueMin[8] = 100000000000000; //T8
        valueMin[9] = 1000000000000000; //T9
        valueMin[10] = 10000000000000000; //T10
        valueMin[11] = 100000000000000000; //T11
        valueMin[12] = 1000000000000000000; //T12
        valueMin[13] = 10000000000000000000; //T13
        valueMin[14] = 100000000000000000000f; //T14
        valueMin[15] = 1000000000000000000000f; //T15
        valueMin[16] = 10000000000000000000000f; //T16
        valueMin[17] = 100000000000000000000000f; //T17
        valueMin[18] = 1000000000000000000000000f; //T18
        valueMin[19] = 10000000000000000000000000f; //T19
        valueMin[20] = 100000000000000000000000000f; //T20
        valueMin[21] = 1000000000000000000000000000f; //T21
        valueMin[22] = 10000000000000000000000000000f; //T22
        valueMin[23] = 100000000000000000000000000000f; //T23
        valueMin[24] = 1000000000000000000000000000000f; //T24
        valueMin[25] = 10000000000000000000000000000000f; //T25
        valueMin[26] = 100000000000000000000000000000000f; //T26
        valueMin[27] = 1000000000000000000000000000000000f; //T27
        valueMin[28] = 10000000000000000000000000000000000f; //T28

        valueMax[1] = 100000000; //T1
        valueMax[2] = 1000000000; //T2
        valueMax[3] = 10000000000; //T3
        valueMax[4] = 100000000000; //T4
        valueMax[5] = 1000000000000; //T5
        valueMax[6] = 10000000000000; //T6
        valueMax[7] = 100000000000000; //T7
        valueMax[8] = 1000000000000000; //T8
        valueMax[9] = 10000000000000000; //T9
        valueMax[10] = 100000000000000000; //T10
        valueMax[11] = 1000000000000000000; //T11
        valueMax[12] = 10000000000000000000; //T12
        valueMax[13] = 100000000000000000000f; //T13
        valueMax[14] = 1000000000000000000000f; //T14
        valueMax[15] = 10000000000000000000000f; //T15
        valueMax[16] = 100000000000000000000000f; //T16
        valueMax[17] = 1000000000000000000000000f; //T17
        valueMax[18] = 10000000000000000000000000f; //T18
        valueMax[19] = 100000000000000000000000000f; //T19
        valueMax[20] = 1000000000000000000000000000f; //T20
        valueMax[21] =  10000000000000000000000000000f; //T21
        valueMax[22] = 100000000000000000000000000000f; //T22
        valueMax[23] = 1000000000000000000000000000000f; //T23
        valueMax[24] = 10000000000000000000000000000000f; //T24
        valueMax[25] = 100000000000000000000000000000000f; //T25
        valueMax[26] = 1000000000000000000000000000000000f; //T26
        valueMax[27] = 10000000000000000000000000000000000f; //T27
        valueMax[28] = 100000000000000000000000000000000000f; //T28



        
        // Tier 1 starts at 10 points. Each later tier adds floor(tier * 6.8).
        prestigeTierValueBase[1] = 10f;

        for (int tier = 2; tier < prestigeTierValueBase.Length; tier++)
        {
            prestigeTierValueBase[tier] = Mathf.FloorToInt(prestigeTierValueBase[tier - 1] + (tier * 6.8f));
        }

        




		// These need the tables above to be filled. CalculateRewardBenefits also triggers the
		// smelting, crafting and max idle time recalculations for rewards that are unlocked.
		CalculateRewardBenefits();
		RewardUpgradeCostCalcAll();
        PrestigeRewardUpgradesPurchasedCalc();

        RoomsBuiltCalc();
        
	}

	/// <summary>
	/// Recounts the unlocked flags from scratch, so it stays correct after loading, unlike the
	/// plain increment in NewReward.
	/// </summary>
	public void RewardsUnlockedCalc() {
        prestigeRewardsUnlocked = 0;
        for (int i = 0; i < prestigeRewardUnlockedBool.Length; i++) {
            if (prestigeRewardUnlockedBool[i]) {
                prestigeRewardsUnlocked += 1;
            }
        }
    }

    /// <summary>
    /// Unlocking sets level 1 for free, so each unlocked reward adds level minus 1. A reward at
    /// level 4 counts as 3 purchased upgrades.
    /// </summary>
    public void PrestigeRewardUpgradesPurchasedCalc() {
        prestigeRewardUpgradesPurchased = 0;
        for (int i = 0; i < prestigeRewardUnlockedBool.Length; i++) {
            if (prestigeRewardUnlockedBool[i]) {
                prestigeRewardUpgradesPurchased += (prestigeRewardLevel[i] - 1);
            }
        }
    }
    

    /// <summary>
    /// Refreshes the home base galaxy value, buckets it into a tier, then interpolates within the
    /// tier to get the current sale payout in prestigePointsGalaxyCurrent.
    /// </summary>
    public void CalculateGalaxyValue () {
		homebase.CalculateGalaxyTotalValue();

        // Below 9,999,000 the tier is 0. Tier 1 runs up to 10^8, and each later tier covers one
        // power of ten.
        if (homebase.galaxyTotalValue < 9999000f) {
            prestigeTier = 0;
        } 
        else if (homebase.galaxyTotalValue >= 9999000f && homebase.galaxyTotalValue < 100000000d) {
            prestigeTier = 1;
        }
        else if (homebase.galaxyTotalValue >= 100000000d && homebase.galaxyTotalValue < 1000000000d) {
            prestigeTier = 2;
        }
        else if (homebase.galaxyTotalValue >= 1000000000d && homebase.galaxyTotalValue < 10000000000d) {
            prestigeTier = 3;
        }
        else if (homebase.galaxyTotalValue >= 10000000000d && homebase.galaxyTotalValue < 100000000000d) {
            prestigeTier = 4;
        }
        else if (homebase.galaxyTotalValue >= 100000000000d && homebase.galaxyTotalValue < 1000000000000d) {
            prestigeTier = 5;
        }
        else if (homebase.galaxyTotalValue >= 1000000000000d && homebase.galaxyTotalValue < 10000000000000d) {
            prestigeTier = 6;
        }
        else if (homebase.galaxyTotalValue >= 10000000000000d && homebase.galaxyTotalValue < 100000000000000d) {
            prestigeTier = 7;
        }
        else if (homebase.galaxyTotalValue >= 100000000000000d && homebase.galaxyTotalValue < 1000000000000000d) {
            prestigeTier = 8;
        }
        else if (homebase.galaxyTotalValue >= 1000000000000000d && homebase.galaxyTotalValue < 10000000000000000d) {
            prestigeTier = 9;
        }
        else if (homebase.galaxyTotalValue >= 10000000000000000d && homebase.galaxyTotalValue < 100000000000000000d) {
            prestigeTier = 10;
        }
        else if (homebase.galaxyTotalValue >= 100000000000000000d && homebase.galaxyTotalValue < 1000000000000000000d) {
            prestigeTier = 11;
        }
        else if (homebase.galaxyTotalValue >= 1000000000000000000d && homebase.galaxyTotalValue < 10000000000000000000d) {
            prestigeTier = 12;
        }
        else if (homebase.galaxyTotalValue >= 10000000000000000000d && homebase.galaxyTotalValue < 100000000000000000000d) {
            prestigeTier = 13;
        }
        else if (homebase.galaxyTotalValue >= 100000000000000000000d && homebase.galaxyTotalValue < 1000000000000000000000d) {
            prestigeTier = 14;
        }
        else if (homebase.galaxyTotalValue >= 1000000000000000000000d && homebase.galaxyTotalValue < 10000000000000000000000d) {
            prestigeTier = 15;
        }
        else if (homebase.galaxyTotalValue >= 10000000000000000000000d && homebase.galaxyTotalValue < 100000000000000000000000d) {
            prestigeTier = 16;
        }
        else if (homebase.galaxyTotalValue >= 100000000000000000000000d && homebase.galaxyTotalValue < 1000000000000000000000000d) {
            prestigeTier = 17;
        }
        else if (homebase.galaxyTotalValue >= 1000000000000000000000000d && homebase.galaxyTotalValue < 10000000000000000000000000d) {
            prestigeTier = 18;
        }
        else if (homebase.galaxyTotalValue >= 10000000000000000000000000d && homebase.galaxyTotalValue < 100000000000000000000000000d) {
            prestigeTier = 19;
        }
        else if (homebase.galaxyTotalValue >= 100000000000000000000000000d && homebase.galaxyTotalValue < 1000000000000000000000000000d) {
            prestigeTier = 20;
        }
        else if (homebase.galaxyTotalValue >= 1000000000000000000000000000d && homebase.galaxyTotalValue < 10000000000000000000000000000d) {
            prestigeTier = 21;
        }
        else if (homebase.galaxyTotalValue >= 10000000000000000000000000000d && homebase.galaxyTotalValue < 100000000000000000000000000000d) {
            prestigeTier = 22;
        }
        else if (homebase.galaxyTotalValue >= 100000000000000000000000000000d && homebase.galaxyTotalValue < 1000000000000000000000000000000d) {
            prestigeTier = 23;
        }
        else if (homebase.galaxyTotalValue >= 1000000000000000000000000000000d && homebase.galaxyTotalValue < 10000000000000000000000000000000d) {
            prestigeTier = 24;
        }
        else if (homebase.galaxyTotalValue >= 10000000000000000000000000000000d && homebase.galaxyTotalValue <  100000000000000000000000000000000d) {
            prestigeTier = 25;
        }
        else if (homebase.galaxyTotalValue >= 100000000000000000000000000000000d && homebase.galaxyTotalValue < 1000000000000000000000000000000000d) {
            prestigeTier = 26;
        }
        else if (homebase.galaxyTotalValue >= 1000000000000000000000000000000000d && homebase.galaxyTotalValue < 10000000000000000000000000000000000d) {
            prestigeTier = 27;
        }
        else if (homebase.galaxyTotalValue >= 10000000000000000000000000000000000d && homebase.galaxyTotalValue < 100000000000000000000000000000000000d) {
            prestigeTier = 28;
        }
        else {
            prestigeTier = 29;
        }





        // Tier 0 pays nothing, and the tier tables are not read.
        if (prestigeTier == 0) {
            prestigePointsGalaxyCurrent = 0;
        }
        else {
            // For tier 1, the width is 10^8 - 10^7 = 90,000,000 and the point span is base[2] -
            // base[1] = 23 - 10 = 13.
            valueDifference = valueMax[prestigeTier] - valueMin[prestigeTier];
            prestigePointsDifference = prestigeTierValueBase[prestigeTier + 1] - prestigeTierValueBase[prestigeTier];

            // The whole galaxy value is divided by the tier width, not the value minus the tier's
            // lower bound. A value of 45,000,000 gives a ratio of 0.5.
            partialRatio = (homebase.galaxyTotalValue) / valueDifference;

            // Continuing the example with reward 7 locked (benefit 1): floor((0.5 * 13 + 10) * 1)
            // = 16 points. Unlocking reward 7 scales the result by its multiplier before flooring.
            prestigePointsGalaxyCurrent = Mathf.FloorToInt(((partialRatio * prestigePointsDifference) + prestigeTierValueBase[prestigeTier]) * prestigeRewardBenefit[7]);
        }
    }

	/// <summary>
	/// Rebuilds the active benefit and the display text for all thirteen rewards. An unlocked
	/// reward gets base plus step times (level - 1). A locked reward gets a neutral value, and its
	/// text previews the base, which the construct panel shows.
	/// </summary>
	public void CalculateRewardBenefits () {

		//PRODUCTION
		if (prestigeRewardUnlockedBool[0]) { 
			// Level 3 gives 1.25 + 0.15 * 2 = 1.55, shown as "x1.55".
			prestigeRewardBenefit[0] = prestigeRewardBenefitBase[0] + (0.15f * (prestigeRewardLevel[0] -1));
			prestigeRewardBenefitString[0] = "开采率 x" +  prestigeRewardBenefit[0].ToString("f2");
		}
		else { 
			prestigeRewardBenefit[0] = 1f;
			prestigeRewardBenefitString[0] = "开采率 x" +  prestigeRewardBenefitBase[0].ToString("f2");
		}

        //SPEED
        if (prestigeRewardUnlockedBool[1])
        {
            prestigeRewardBenefit[1] = prestigeRewardBenefitBase[1] + (0.25f * (prestigeRewardLevel[1] - 1));
            prestigeRewardBenefitString[1] = "运输速度 x" + prestigeRewardBenefit[1].ToString("f2");
        }
        else
        {
            prestigeRewardBenefit[1] = 1f;
            prestigeRewardBenefitString[1] = "运输速度 x" + prestigeRewardBenefitBase[1].ToString("f2");
        }

        //STORAGE
        if (prestigeRewardUnlockedBool[2])
        {
            prestigeRewardBenefit[2] = prestigeRewardBenefitBase[2] + (0.25f * (prestigeRewardLevel[2] - 1));
            prestigeRewardBenefitString[2] = "运货量 x" + prestigeRewardBenefit[2].ToString("f2");
        }
        else
        {
            prestigeRewardBenefit[2] = 1f;
            prestigeRewardBenefitString[2] = "运货量 x" + prestigeRewardBenefitBase[2].ToString("f2");
        }

        //Smelter
        if (prestigeRewardUnlockedBool[3])
        {
            prestigeRewardBenefit[3] = prestigeRewardBenefitBase[3] + (0.1f * (prestigeRewardLevel[3] - 1));
            prestigeRewardBenefitString[3] = "熔炼速度 x" + prestigeRewardBenefit[3].ToString("f2");

            // Recipe times are recomputed only while smelting speed is unlocked. The locked branch
            // sets the benefit but does not call this.
            smelting.CalculateAllRecipeTimes();
        }
        else
        {
            prestigeRewardBenefit[3] = 1f;
            prestigeRewardBenefitString[3] = "熔炼速度 x" + prestigeRewardBenefitBase[3].ToString("f2");
        }

        //Crafting
        if (prestigeRewardUnlockedBool[4])
        {
            prestigeRewardBenefit[4] = prestigeRewardBenefitBase[4] + (0.10f * (prestigeRewardLevel[4] - 1));
            prestigeRewardBenefitString[4] = "制造速度 x" + prestigeRewardBenefit[4].ToString("f2");

            crafting.CalculateAllRecipeTimes();
        }
        else
        {
            prestigeRewardBenefit[4] = 1f;
            prestigeRewardBenefitString[4] = "制造速度 x" + prestigeRewardBenefitBase[4].ToString("f2");
        }

        // Astronomer
        if (prestigeRewardUnlockedBool[5])
        {
            prestigeRewardBenefit[5] = prestigeRewardBenefitBase[5] + (0.04f * (prestigeRewardLevel[5] - 1));
            // Reduction rewards show (benefit - 1) as a percentage. Level 3 gives 1.1 + 0.04 * 2 =
            // 1.18, shown as "-18%".
            prestigeRewardBenefitString[5] = "行星升级消耗 -" + ((prestigeRewardBenefit[5] - 1) * 100).ToString("f0") + "%";
        }
        else
        {
            prestigeRewardBenefit[5] = 1f;
            prestigeRewardBenefitString[5] = "行星升级消耗 -" + ((prestigeRewardBenefitBase[5] - 1) * 100).ToString("f0") + "%";
        }

        //Starchart
        if (prestigeRewardUnlockedBool[6])
        {
            prestigeRewardBenefit[6] = prestigeRewardBenefitBase[6] + (0.04f * (prestigeRewardLevel[6] - 1));
            prestigeRewardBenefitString[6] = "项目研究消耗 -" + ((prestigeRewardBenefit[6] - 1) * 100).ToString("f0") + "%";
        }
        else
        {
            prestigeRewardBenefit[6] = 1f;
            prestigeRewardBenefitString[6] = "项目研究消耗 -" + ((prestigeRewardBenefitBase[6] - 1) * 100).ToString("f0") + "%";
        }

        // Astrocoins
        if (prestigeRewardUnlockedBool[7])
        {
            // This multiplier scales the galaxy sale payout in CalculateGalaxyValue.
            prestigeRewardBenefit[7] = prestigeRewardBenefitBase[7] + (0.05f * (prestigeRewardLevel[7] - 1));
            prestigeRewardBenefitString[7] = "星系积分奖励 x" + prestigeRewardBenefit[7].ToString("f2");
        }
        else
        {
            prestigeRewardBenefit[7] = 1f;
            prestigeRewardBenefitString[7] = "星系积分奖励 x" + prestigeRewardBenefitBase[7].ToString("f2");
        }

        //Robotics
        if (prestigeRewardUnlockedBool[8])
        {
            prestigeRewardBenefit[8] = prestigeRewardBenefitBase[8] + (0.04f * (prestigeRewardLevel[8] - 1));
            prestigeRewardBenefitString[8] = "探测车扫描时间 -" + ((prestigeRewardBenefit[8] - 1) * 100).ToString("f0") + "%";
        }
        else
        {
            prestigeRewardBenefit[8] = 1f;
            prestigeRewardBenefitString[8] = "探测车扫描时间 -" + ((prestigeRewardBenefitBase[8] - 1) * 100).ToString("f0") + "%";
        }

        //Gimmick: Generator
        if (prestigeRewardUnlockedBool[9])
        {
            // The generator grows by its whole base each level. Level 3 gives 1800 + 1800 * 2 =
            // 5400 seconds, shown as "+90" minutes.
            prestigeRewardBenefit[9] = prestigeRewardBenefitBase[9] + ((prestigeRewardBenefitBase[9]) * (prestigeRewardLevel[9] - 1));
            prestigeRewardBenefitString[9] = "最大离线时间 +" + (Mathf.RoundToInt(prestigeRewardBenefit[9] / 60)).ToString("f0") + " 分钟";

            // The home base recalculates max idle time after this benefit is set, so the new value
            // is in place first.
            homebase.CalculateMaxIdleTime();
        }
        else
        {
            prestigeRewardBenefit[9] = 0;
            prestigeRewardBenefitString[9] = "最大离线时间 +" + (Mathf.RoundToInt(prestigeRewardBenefitBase[9] / 60)).ToString("f0") + " 分钟";
            // While the reward is locked, its benefit is 0 and the home base idle limit is set
            // directly to 7200.
            homebase.maxIdleTime = 7200;
        }


        //Incubator
        if (prestigeRewardUnlockedBool[10])
        {
            prestigeRewardBenefit[10] = prestigeRewardBenefitBase[10] + (0.04f * (prestigeRewardLevel[10] - 1));
            prestigeRewardBenefitString[10] = "殖民消耗 -" + ((prestigeRewardBenefit[10] - 1) * 100).ToString("f0") + "%";
        }
        else
        {
            prestigeRewardBenefit[10] = 1f;
            prestigeRewardBenefitString[10] = "殖民消耗 -" + ((prestigeRewardBenefitBase[10] - 1) * 100).ToString("f0") + "%";
        }

        //Smelter Recipe Costs
        if (prestigeRewardUnlockedBool[11])
        {
            prestigeRewardBenefit[11] = prestigeRewardBenefitBase[11] + (0.04f * (prestigeRewardLevel[11] - 1));
            prestigeRewardBenefitString[11] = "熔炼消耗 -" + ((prestigeRewardBenefit[11] - 1) * 100).ToString("f0") + "%";


        }
        else
        {
            prestigeRewardBenefit[11] = 1f;
            prestigeRewardBenefitString[11] = "熔炼消耗 -" + ((prestigeRewardBenefitBase[11] - 1) * 100).ToString("f0") + "%";
        }

        //Workshop Recipe Costs
        if (prestigeRewardUnlockedBool[12])
        {
            prestigeRewardBenefit[12] = prestigeRewardBenefitBase[12] + (0.04f * (prestigeRewardLevel[12] - 1));
            prestigeRewardBenefitString[12] = "制造消耗 -" + ((prestigeRewardBenefit[12] - 1) * 100).ToString("f0") + "%";


        }
        else
        {
            prestigeRewardBenefit[12] = 1f;
            prestigeRewardBenefitString[12] = "制造消耗 -" + ((prestigeRewardBenefitBase[12] - 1) * 100).ToString("f0") + "%";
        }

    }

    /// <summary>
    /// Buys one level of the reward selected in IntSelect.prestigeRewardSelectInt. It pays the cost
    /// computed earlier for that reward, raises the level, then recomputes the benefits and the
    /// next cost at the new level.
    /// </summary>
    public void RewardUpgrade()
    {
        sounds.Sound0();
        // Must be set before RewardUpgradeCostCalc runs below, because that method reads tempInt.
        tempInt = IntSelect.prestigeRewardSelectInt;
        homebase.prestigeCurrency = homebase.prestigeCurrency - prestigeRewardUpgradeCost[tempInt];
        uiManager.PrestigeCurrencyUpdate();

        prestigeRewardLevel[tempInt] = prestigeRewardLevel[tempInt] + 1;
        CalculateRewardBenefits();
        RewardUpgradeCostCalc();
        PrestigeRewardUpgradesPurchasedCalc();
        uiManager.PrestigeRewardPanelUpdate();

        //planets
        planets.AllPlanetCalcs();


        // Rewards 8, 10, 11 and 12 affect systems that AllPlanetCalcs does not cover, so each gets
        // its own recalculation call.
        if (tempInt == 8) {
            rovers.RoverMissionTimesRecalculateOnPrestigeUpgrade();
        }
        else if (tempInt == 10) {
            colonize.PrestigePriceDecreaseUpgradedCalc();
        }
        else if (tempInt == 11) {
            smelting.CalculateAllIngredientCountRequired();
        }
        else if (tempInt == 12) {
            crafting.CalculateAllIngredientCountRequired();
        }


    }

    /// <summary>
    /// Cost is round((level + base) * 1.2^(level + factor)). Reward 0 at level 1 gives 3 * 1.2^3 =
    /// 5.18, which rounds to 5. Reward 5 at level 1 gives 2 * 1.2^14 = 25.7, which rounds to 26.
    /// </summary>
    public void RewardUpgradeCostCalc() {
        prestigeRewardUpgradeCost[tempInt] = Mathf.RoundToInt(((prestigeRewardLevel[tempInt] + prestigeRewardBaseUpgradeCost[tempInt])  * Mathf.Pow(1.2f, (prestigeRewardLevel[tempInt] + prestigeRewardCostIncreaseFactor[tempInt]))));
    }

    /// <summary>
    /// Sets tempInt to each unlocked reward in turn, so afterwards tempInt holds the last unlocked
    /// index.
    /// </summary>
    public void RewardUpgradeCostCalcAll() {
        for (int i = 0; i < prestigeRewardUnlockedBool.Length; i++) {
            if (prestigeRewardUnlockedBool[i]) {
                tempInt = i;
                RewardUpgradeCostCalc();
            }
        }
    }

    /// <summary>
    /// Unlocks the reward shown on the selected construct tile. It spends prestigeNewRewardCost,
    /// sets level 1, computes the new reward's benefit and first upgrade cost, and closes the
    /// panel.
    /// </summary>
    public void NewReward() {

        homebase.prestigeCurrency = homebase.prestigeCurrency - prestigeNewRewardCost;  
        uiManager.PrestigeCurrencyUpdate();
        // The selection is a tile slot (0 or 1), which prestigeConstructRoomInt maps to a reward
        // number.
        tempInt = prestigeConstructRoomInt[IntSelect.prestigeRewardSelectInt];
        prestigeRewardUnlockedBool[tempInt] = true;
        prestigeRewardLevel[tempInt] = 1;
		prestigeRewardsUnlocked = prestigeRewardsUnlocked + 1;
        CalculateRewardBenefits();
        RewardUpgradeCostCalc();
		// Closing the panel also reopens the reward panel through uiManager.
		PrestigeConstructRoomPanelClose();

        RoomsBuiltCalc();

        //planets
        planets.AllPlanetCalcs();


        if (tempInt == 8) {
            rovers.RoverMissionTimesRecalculateOnPrestigeUnlock();
        }
        else if (tempInt == 10) {
            colonize.PrestigePriceDecreaseUnlockedCalc();
        }
        else if (tempInt == 11) {
            smelting.CalculateAllIngredientCountRequired();
        }
        else if (tempInt == 12) {
            crafting.CalculateAllIngredientCountRequired();
        }
        

        //Analytics
        UnityAnalytic.Instance.PrestigeRewardUnlocked();

    }

    /// <summary>
    /// Price of the next room from n = prestigeRewardsUnlocked: round((n + 2) * 1.35^(n + 2) - 1).
    /// For n = 0 this is round(2.645) = 3, and for n = 1 it is round(6.38) = 6.
    /// </summary>
    public void CalculateNewRewardCost() {
        prestigeNewRewardCost = Mathf.RoundToInt(((prestigeRewardsUnlocked + 2) * (Mathf.Pow(1.35f, (prestigeRewardsUnlocked+2)))) - 1);
    }

	/// <summary>
	/// Credits the payout here and again in SellGalaxy, so the player receives it twice, matching
	/// the doubled figure on the confirm panel. It also takes 100 dark matter.
	/// </summary>
	public void SellGalaxyDouble () {
    homebase.prestigeCurrency = homebase.prestigeCurrency + prestigePointsGalaxyCurrent;
    prestigePointsEarned = prestigePointsEarned + prestigePointsGalaxyCurrent;
    homebase.darkMatter = homebase.darkMatter - 100;
    SellGalaxy();
  }

  /// <summary>
  /// Credits the payout, records the sale, updates the UI, saves and starts the ship arrival. It
  /// then plays the tutorial dialogue on the first sale and sends analytics events for the first
  /// five sales.
  /// </summary>
  public void SellGalaxy () {
    sounds.Sound0();
    homebase.prestigeCurrency = homebase.prestigeCurrency + prestigePointsGalaxyCurrent;
    prestigePointsEarned = prestigePointsEarned + prestigePointsGalaxyCurrent;
    // The counter is raised before the arrays are indexed. The sale record goes to galaxiesSold -
    // 1, and the founding date of the next galaxy goes to galaxiesSold.
    galaxiesSold = galaxiesSold + 1;
    homebase.galaxyFoundedDate[galaxiesSold] = DateTime.Now;
    
    previousGalaxySoldDate[galaxiesSold - 1] = DateTime.Now;  
    // The value is recomputed just before it is stored, so the record reflects the galaxy at the
    // moment of sale.
    homebase.CalculateGalaxyTotalValue();
    previousGalaxyValue[galaxiesSold - 1] = homebase.galaxyTotalValue;
    AllGalaxiesValueCalc();
    uiManager.PrestigeCurrencyUpdate();
    uiManager.PrestigePanelClose();
    uiManager.PrestigeRewardPanelUpdate();
    
    // Runs after the in-memory records are updated.
    saveLoad.SellGalaxy();
    SellGalaxyFunctionStart();


    // galaxiesSold - 1 is 0 on the first sale. That sale also points the player to the new room
    // arrow.
    if (galaxiesSold - 1 == 0) {
      dialogue.currentTextInt = 17;
      dialogue.AnimateTextStart();
      uiManager.prestigeRewardNewRoomArrow.SetActive(true);

      //Analytics
      UnityAnalytic.Instance.GalaxySold1();
    }
    else if (galaxiesSold - 1 == 1) {
      //Analytics
      UnityAnalytic.Instance.GalaxySold2();
    }
    else if (galaxiesSold - 1 == 2) {
      //Analytics
      UnityAnalytic.Instance.GalaxySold3();
    }
    else if (galaxiesSold - 1 == 3) {
      //Analytics
      UnityAnalytic.Instance.GalaxySold4();
    }
    else if (galaxiesSold - 1 == 4) {
      //Analytics
      UnityAnalytic.Instance.GalaxySold5();
    }
  }

  /// <summary>
  /// The handler for the confirm button. It takes the double path only when the double-sale panel
  /// armed the flag, and clears the flag once that path has been used.
  /// </summary>
  public void SellGalaxyButtonFunction () {
    if (prestigeConfirmDblBool) {
      SellGalaxyDouble();
      prestigeConfirmDblBool = false;
    }
    else {
      SellGalaxy();
    }
  }

  /// <summary>
  /// Sums the recorded values of every sold galaxy. Before any sale, the total is the current
  /// galaxy's value instead.
  /// </summary>
  public void AllGalaxiesValueCalc () {
		allGalaxiesValue = 0;
    if (galaxiesSold > 0) {
      for (int i = 0; i < galaxiesSold; i++) {
        allGalaxiesValue = allGalaxiesValue + previousGalaxyValue[i];
      }
    }
    else {
      allGalaxiesValue = homebase.galaxyTotalValue;
    }
  }

	/// <summary>
	/// Counts the same flags as RewardsUnlockedCalc, but into roomsBuilt, which the construct panel
	/// reads.
	/// </summary>
	public void RoomsBuiltCalc()  {
    roomsBuilt = 0;
    for (int i = 0; i < prestigeRewardUnlockedBool.Length; i++) {
      if (prestigeRewardUnlockedBool[i]) {
        roomsBuilt = roomsBuilt + 1;
      }
    }
  }

  /// <summary>
  /// Uses LINQ Max over the whole array, including slots for sales that have not happened yet.
  /// </summary>
  public void MostValuableGalaxySoldCalc () {
    mostValuableGalaxySold = (previousGalaxyValue).Max();
  }

  public void RoomHighestLevelCalc () {
    roomHighestLevel = (prestigeRewardLevel).Max();
  }

  /// <summary>
  /// Swaps the normal panel for the confirm panel with the single-sale list, and shows the plain
  /// payout.
  /// </summary>
  public void PrestigePanelConfirmOpen () {
    sounds.Sound0();
    prestigeConfirmPanelOpenBool = true;
    prestigePanelNormal.SetActive(false);
    prestigePanelConfirm.SetActive(true);
    prestigePanelConfirmNormalList.SetActive(true);
    prestigePanelConfirmDblList.SetActive(false);
    prestigePanelConfirmCreditsText.text = prestigePointsGalaxyCurrent.ToString("f0");
  }

  /// <summary>
  /// Same as the normal confirm, but shows the double list and twice the payout, and arms
  /// prestigeConfirmDblBool.
  /// </summary>
  public void PrestigePanelConfirmDblOpen () {
    sounds.Sound0();
    prestigeConfirmPanelOpenBool = true;
    prestigePanelNormal.SetActive(false);
    prestigePanelConfirm.SetActive(true);
    prestigePanelConfirmNormalList.SetActive(false);
    prestigePanelConfirmDblList.SetActive(true);
    prestigeConfirmDblBool = true;
    prestigePanelConfirmCreditsText.text = (prestigePointsGalaxyCurrent*2).ToString("f0");
  }


  /// <summary>
  /// Closing cancels any armed double sale.
  /// </summary>
  public void PrestigePanelConfirmClose () {
    sounds.Sound1();
    prestigePanelConfirm.SetActive(false);
    prestigePanelNormal.SetActive(true);
    prestigeConfirmPanelOpenBool = false;
    prestigeConfirmDblBool = false;
  }

  /// <summary>
  /// Highlights the clicked tile; slot 0 versus any other value picks the outline. The build button
  /// is enabled only when the currency covers prestigeNewRewardCost.
  /// </summary>
  public void PrestigeConstructRoomPanelSelectRoom() {
    sounds.Sound0();
    roomSelectedBool = true;

    if (IntSelect.prestigeRewardSelectInt == 0) {
      prestigeConstructRoomOutline[0].SetActive(true);
      prestigeConstructRoomOutline[1].SetActive(false);
    }
    else {
      prestigeConstructRoomOutline[0].SetActive(false);
      prestigeConstructRoomOutline[1].SetActive(true);
    }

    if (roomSelectedBool && homebase.prestigeCurrency >= prestigeNewRewardCost) {
      prestigeConstructRoomButton.interactable = true;
    }
    else {
      prestigeConstructRoomButton.interactable = false;
    }
  }

  /// <summary>
  /// Chooses up to two unbuilt rewards by lowest rank and fills the tiles. The build button stays
  /// disabled until a tile is selected.
  /// </summary>
  public void PrestigeConstructRoomPanelOpen () {
    sounds.Sound0();
    uiManager.PrestigeRewardPanelClose();
    prestigeConstructRoomPanel.SetActive(true);
    prestigeConstructRoomPanelOpenBool = true;
    prestigeConstructRoomButton.interactable = false;

    uiManager.prestigeRewardNewRoomArrow.SetActive(false);

    prestigeConstructRoomOutline[0].SetActive(false);
    prestigeConstructRoomOutline[1].SetActive(false);

    // Both start at 13, above every rank, so the first unbuilt reward found replaces them.
    int lowestNum = totalPrestigeRewards; //13
    int secondLowestNum = totalPrestigeRewards; //13

    if (roomsBuilt < totalPrestigeRewards) { //checks if at least 1 room is available to construct
      allRoomsUnlockedTextObject.SetActive(false);
      for (int i = 0; i < totalPrestigeRewards; i++) {
        if (roomConstructionOrderInt[i] < lowestNum) {
          if (prestigeRewardUnlockedBool[i] == false) {
            lowestNum = roomConstructionOrderInt[i];
            prestigeConstructRoomInt[0] = i;
          }
        }
      }

      // The second pass skips the first pick, so the two tiles never offer the same reward.
      if (roomsBuilt < totalPrestigeRewards - 1) { //2 rooms available to construct
        prestigeConstructRoomTile[0].SetActive(true);
        prestigeConstructRoomTile[1].SetActive(true);
        for (int i = 0; i < totalPrestigeRewards; i++) {
          if (roomConstructionOrderInt[i] < secondLowestNum) {
            if (prestigeRewardUnlockedBool[i] == false && i != prestigeConstructRoomInt[0]) {
              secondLowestNum = roomConstructionOrderInt[i];
              prestigeConstructRoomInt[1] = i;
            }
          }
        }
      }
      else { //1 room available to construct
        prestigeConstructRoomTile[0].SetActive(true);
        prestigeConstructRoomTile[1].SetActive(false);
      }
    }
    else { //0 rooms available to construct
      prestigeConstructRoomTile[0].SetActive(false);
      prestigeConstructRoomTile[1].SetActive(false);
      allRoomsUnlockedTextObject.SetActive(true);
    }

    // Refreshes the preview texts. The cost call uses whatever index tempInt last held.
    CalculateRewardBenefits();
    RewardUpgradeCostCalc();

    // Both tile slots are written from prestigeConstructRoomInt, even when tile 1 is hidden.
    for (int i = 0; i < 2; i++) {
      prestigeConstructRoomImage[i].sprite = roomSprites[prestigeConstructRoomInt[i]];
      prestigeConstructRoomBenefitText[i].text = prestigeRewardBenefitString[prestigeConstructRoomInt[i]];
      prestigeConstructRoomNameText[i].text = prestigeRewardName[prestigeConstructRoomInt[i]];
    }

    prestigeConstructRoomCostText.text = prestigeNewRewardCost.ToString("f0");
    if (homebase.prestigeCurrency < prestigeNewRewardCost) {
      notEnoughCreditsTextObject.SetActive(true);
    }
    else {
      notEnoughCreditsTextObject.SetActive(false);
    }
  }

  public void PrestigeConstructRoomPanelClose () {
    sounds.Sound1();
    prestigeConstructRoomPanel.SetActive(false);
    prestigeConstructRoomPanelOpenBool = false;
    uiManager.PrestigeRewardPanelOpen();
  }

  /// <summary>
  /// Starts the coroutine by its name as a string, so renaming SellGalaxyFunction without updating
  /// this string stops it from starting.
  /// </summary>
  public void SellGalaxyFunctionStart() {
    StartCoroutine("SellGalaxyFunction");
  }

	/// <summary>
	/// Hides all ships, waits 2 seconds and brings in the mothership. The daughtership and
	/// eldership each follow after another second when their bundles are unlocked.
	/// </summary>
	public IEnumerator SellGalaxyFunction () {
    homebase.mothershipGlowObject.SetActive(false);
    homebase.motherShipObject.SetActive(false);
    homebase.daughtershipObject.SetActive(false);
    homebase.eldershipObject.SetActive(false);
    yield return new WaitForSeconds(2f);
    homebase.MothershipTeleportIn();

    if (homebase.starterBundleUnlockedBool) {
      yield return new WaitForSeconds(1f);
      homebase.DaughtershipTeleportIn(); 
    }

    if (homebase.epicBundleUnlockedBool) {
      yield return new WaitForSeconds(1f);
      homebase.EldershipTeleportIn(); 
    }
  }
}
