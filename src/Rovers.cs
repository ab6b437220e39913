/*
 * Runs the rover expedition feature. MissionsRenew rolls the offered missions, each with a
 * difficulty, a duration and reward columns. ScanStart copies the chosen mission into a rover slot
 * and stamps the wall-clock start time. The once-per-second RoverFunction loop compares that time
 * with the duration until the slot flips from scanning to reward-ready, and RewardClaim then pays
 * each column whose win flag RewardChanceCalc rolled at scan start. State lives in parallel arrays
 * indexed by slot, and the selected rover and mission come from IntSelect's static indices, which
 * must be set before the scan, claim and cancel methods run.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Rovers : MonoBehaviour
{
    /// <summary>
    /// Other game components this class reads or changes; the methods here call into them directly.
    /// </summary>
    public SaveLoad saveLoad;
    public Homebase homebase;
    public Planets planets;
    public UIManager uiManager;
    public Boosts boosts;
    public Managers managers;
    public Projects projects;
    public Sounds sounds;
    public Prestige prestige;

    public int roversUnlocked; //set at game start automatically, unlock 3rd rover with upgrade, check for buttons
    public int roversAvailable; //automatically updates when rovers are sent out or come back

    public bool[] roverScanningBool; //this is for infinite expansion
    /// <summary>
    /// Per-rover-slot copies of the mission chosen in ScanStart, indexed by
    /// IntSelect.roverSelectInt.
    /// </summary>
    public string[] roverName;
    public int[] roverDifficulty; //1-easy,2-normal,3-hard
    public float[] roverTimeRequired; //time in seconds
    public bool[] roverRewardReady;

    /// <summary>
    /// Wall-clock start per rover slot; the fixed size of 3 matches the largest roversUnlocked
    /// value set in RoversInitialization.
    /// </summary>
    public System.DateTime[] roverScanStartTime = new System.DateTime[3];
    public System.TimeSpan[] roverScanTimeLeft = new System.TimeSpan[3];

    /// <summary>
    /// The first index is the rover slot and the second is the reward column. Column 0 is the
    /// guaranteed Dark Matter reward and columns 1 and 2 are optional; roverBonusInt holds the
    /// reward code 0-16 that RewardClaim maps to a resource.
    /// </summary>
    public int[,] roverBonusInt = new int[3, 3];
    public string[,] roverRewardString = new string[3, 3];
    public int[,] roverRewardChance = new int[3, 3];
    public int[,] roverRewardAmount = new int[3, 3];
    public bool[,] roverRewardWinBool = new bool[3, 3]; //sets bool per reward when the scan starts, based on winChance%
    public int[,] roverRewardWinPercent = new int[3, 3]; //generates a number from 0-99 when the scan starts, to set roverRewardWinBool

    public int roverTempInt;

    /// <summary>
    /// Offered missions, first index mission slot 0-2; MissionsRenew fills the first
    /// roverMissionsAvailable slots.
    /// </summary>
    public string[] roverMissionName;
    public int[] roverMissionDifficulty;
    public float[] roverMissionTimeRequiredBase;
    /// <summary>
    /// The base duration divided by the prestige benefit and rounded up; the prestige recalculation
    /// methods shrink it further.
    /// </summary>
    public float[] roverMissionTimeRequired;
    public int[] roverMissionDarkMatterBase;
    public int[,] roverMissionBonusInt = new int[3, 3];
    public string[,] roverMissionRewardString = new string[3, 3];
    public int[,] roverMissionRewardChance = new int[3, 3];
    public int[,] roverMissionRewardAmount = new int[3, 3];
    public Sprite[] roverMissionRewardSpriteArray;
    public int roverMissionsAvailable;
    /// <summary>
    /// Scratch values shared between methods: passedInt hands the mission slot to MissionNamePick,
    /// and randomInt2 holds a planet index there and a reward-column count in RewardClaim.
    /// </summary>
    public int randomInt;
    public int randomInt2;
    public int passedInt;

    public int roverMissionsCompleted;

    public GameObject roverCancelPanel;
    public bool roverCancelPanelOpenBool;

    public GameObject roverPanelRewardButtonObject; //cache when clicked
    public bool roverRewardPanelOpenFromRewardButtonBool;

    public System.TimeSpan tempTimeSpan;

    /// <summary>
    /// Cached so the one-second RoverFunction loop reuses one WaitForSeconds instead of making a
    /// new one each tick.
    /// </summary>
    public WaitForSeconds timer0 = new WaitForSeconds(1f);
    public WaitForSeconds timer1 = new WaitForSeconds(0.03f);

    public GameObject roverNotUnlockedPanel;
    public GameObject planetSummaryPanel;
    public GameObject missionsPanel;

    public GameObject roverTopRightObject;
    public Text roverTopRightText;


    public GameObject roverPanel;
    public bool roverPanelOpenBool;
    public Text[] roverTimeRemainingText;
    public Slider[] roverTimeRemainingSlider;
    public Button[] roverScanStartButton;
    public Text[] startScanButtonText;
    public Text[] roverStatusText;

    public GameObject roverTileLock1;
    public GameObject roverTileLock2;

    public GameObject roverMissionSelectPanel;
    public bool roverMissionSelectPanelOpenBool;
    public Text[] roverMissionTitleText;
    public Text[] roverMissionDifficultyText;
    public Text[] roverMissionTimeText;
    public Text[] roverRewardText0;
    public Text[] roverRewardText1;
    public Text[] roverRewardText2;
    public Text[] roverRewardChanceText0;
    public Text[] roverRewardChanceText1;
    public Text[] roverRewardChanceText2;
    public Image[] roverRewardImage0;
    public Image[] roverRewardImage1;
    public Image[] roverRewardImage2;
    public GameObject[] roverMissionRewardTile0;
    public GameObject[] roverMissionRewardTile1;
    public GameObject[] roverMissionRewardTile2;
    public GameObject roverMissionCoverTile;

    public GameObject roverRewardPanel;
    public bool roverRewardPanelOpenBool;
    public Button roverRewardClaimButton;
    public Slider[] roverRewardPanelSlider;
    public Slider[] roverRewardPanelChanceSlider;
    public Text[] roverRewardPanelRewardChanceText;
    public Text[] roverRewardPanelRewardAmountText;
    public Image[] roverRewardPanelRewardImage;
    public GameObject[] roverRewardPanelTile;
    public Image[] roverRewardPanelFillImage;

    public GameObject roverTopRightRedDotObject;
    public GameObject roverTopRightArrow;

    /// <summary>
    /// Entry point at game start. It sets the unlock count from the rover projects and restarts the
    /// once-per-second timer loop, so any rover left scanning from an earlier session gets its
    /// countdown updated again.
    /// </summary>
    public void RoversInitialization()
    {
        roversUnlocked = 1;
        // Project 14 is checked last, so it wins when both are unlocked; with neither, the count
        // stays 1.
        if (projects.projectUnlockedBool[13]) { roversUnlocked = 2; }
        if (projects.projectUnlockedBool[14]) { roversUnlocked = 3; }
        RoversAvailableCheck();
        //RoverFunction
        StopCoroutine("RoverFunction");
        // Stopping by name first keeps a second loop from running if this is called again; the
        // string form of StopCoroutine only stops coroutines started with the same string.
        StartCoroutine("RoverFunction");

        // This method only shows the object and never hides it.
        if (prestige.galaxiesSold > 0 || projects.projectUnlockedBool[12]) { roverTopRightObject.SetActive(true); }
    }

    /// <summary>
    /// Counts unlocked slots that are not scanning. A slot with a ready but unclaimed reward counts
    /// as available, since completion clears roverScanningBool; slots at or beyond roversUnlocked
    /// are ignored.
    /// </summary>
    public void RoversAvailableCheck() //called when mission starts, completes or is cancelled
    {
        roversAvailable = 0;
        for (int i = 0; i < roversUnlocked; i++)
        {
            if (!roverScanningBool[i]) { roversAvailable += 1; }
        }
        uiManager.RoverTopRightTextUpdate();
    }

    /// <summary>
    /// Rolls a fresh set of offered missions: two, or three once project 22 is unlocked. Per slot
    /// it picks difficulty, name, duration and base Dark Matter, then fills column 0 with
    /// guaranteed Dark Matter and rolls the optional columns from that difficulty's table.
    /// </summary>
    public void MissionsRenew()
    {
        if (projects.projectUnlockedBool[22]) { roverMissionsAvailable = 3; }
        else { roverMissionsAvailable = 2; }

        for (int i = 0; i < roverMissionsAvailable; i++) //3 for potential 3rd rover with infinite expansion. 
        {
            //determine difficulty
            randomInt = Random.Range(0, 100);
            // Random.Range(0, 100) returns 0-99, so 0-49 gives easy (50%), 50-84 normal (35%) and
            // 85-99 hard (15%).
            if (randomInt < 50) { roverMissionDifficulty[i] = 1; }
            else if (randomInt >= 50 && randomInt < 85) { roverMissionDifficulty[i] = 2; }
            else { roverMissionDifficulty[i] = 3; }
            // passedInt must be set before MissionNamePick, which reads it to know which slot to
            // name.
            passedInt = i;
            MissionNamePick();
            if (roverMissionDifficulty[i] == 1)
            {
                // 4, 12 and 24 hours in seconds, before the prestige divisor.
                roverMissionTimeRequiredBase[i] = 4 * 60 * 60;
                roverMissionDarkMatterBase[i] = 2;
            }
            else if(roverMissionDifficulty[i] == 2)
            {
                roverMissionTimeRequiredBase[i] = 12 * 60 * 60;
                roverMissionDarkMatterBase[i] = 7;
            }
            else
            {
                roverMissionTimeRequiredBase[i] = 24 * 60 * 60;
                roverMissionDarkMatterBase[i] = 15;
            }
            // Example: a 4-hour mission is 14400 s; with a divisor of 1.25 that becomes
            // Ceil(11520) = 11520, and a divisor of 1.5 gives 9600. A divisor of 1 leaves the base
            // unchanged.
            roverMissionTimeRequired[i] = Mathf.Ceil(roverMissionTimeRequiredBase[i] / prestige.prestigeRewardBenefit[8]);

            //determine rewards. Chances for DARKMATTER are boosted for easier missions
            for (int j = 0; j < 3; j++)
            {
                // The reset is needed because the rolls below loop while the chance is 0; a
                // nonzero chance left from the previous mission in this slot would skip the roll
                // and keep the old reward.
                roverMissionRewardChance[i, j] = 0;
            }

            roverMissionRewardAmount[i, 0] = roverMissionDarkMatterBase[i]; //reward 0 is always Dark Matter - securer when repeatedly doing missions but getting it obviously wrong
            roverMissionRewardString[i, 0] = "x " + roverMissionDarkMatterBase[i]; //reward 0 is always Dark Matter - securer when repeatedly doing missions but getting it obviously wrong
            roverMissionRewardChance[i, 0] = 100; //reward 0 is always Dark Matter - securer when repeatedly doing missions but getting it obviously wrong
            // In the tables below, a chance of 0 marks a code not offered at that difficulty: the
            // while loop rerolls until it lands on a nonzero entry, so each allowed code is
            // equally likely. No line in this class writes column 0 of roverMissionBonusInt, so
            // from a fresh array it stays 0, which RewardClaim pays as Dark Matter.
            if (roverMissionDifficulty[i] == 1) //only 1 reward for easy missions.
            {
                // Only column 1 is rolled. Column 2 keeps chance 0 from the reset above, and its
                // other values stay from earlier rolls.
                for (int j = 1; j < 2; j++)
                {
                    while (roverMissionRewardChance[i, j] == 0)
                    {
                        roverMissionBonusInt[i, j] = Random.Range(0, 17);
                        // Easy accepts 7 of the 17 codes: 0, 1, 3, 6, 9, 12 and 14. Example: code
                        // 1 gives twice the base Dark Matter, 2 × 2 = 4, at 30%.
                        if (roverMissionBonusInt[i, j] == 0) { roverMissionRewardAmount[i, j] = roverMissionDarkMatterBase[i]; roverMissionRewardChance[i, j] = 70; }
                        else if (roverMissionBonusInt[i, j] == 1) { roverMissionRewardAmount[i, j] = roverMissionDarkMatterBase[i] * 2; roverMissionRewardChance[i, j] = 30; }
                        else if (roverMissionBonusInt[i, j] == 2) { roverMissionRewardAmount[i, j] = roverMissionDarkMatterBase[i] * 3; roverMissionRewardChance[i, j] = 0; }
                        else if (roverMissionBonusInt[i, j] == 3) { roverMissionRewardAmount[i, j] = 1; roverMissionRewardChance[i, j] = 25; }
                        else if (roverMissionBonusInt[i, j] == 4) { roverMissionRewardAmount[i, j] = 2; roverMissionRewardChance[i, j] = 0; }
                        else if (roverMissionBonusInt[i, j] == 5) { roverMissionRewardAmount[i, j] = 3; roverMissionRewardChance[i, j] = 0; }
                        else if (roverMissionBonusInt[i, j] == 6) { roverMissionRewardAmount[i, j] = 1; roverMissionRewardChance[i, j] = 20; }
                        else if (roverMissionBonusInt[i, j] == 7) { roverMissionRewardAmount[i, j] = 2; roverMissionRewardChance[i, j] = 0; }
                        else if (roverMissionBonusInt[i, j] == 8) { roverMissionRewardAmount[i, j] = 3; roverMissionRewardChance[i, j] = 0; }
                        else if (roverMissionBonusInt[i, j] == 9) { roverMissionRewardAmount[i, j] = 1; roverMissionRewardChance[i, j] = 15; }
                        else if (roverMissionBonusInt[i, j] == 10) { roverMissionRewardAmount[i, j] = 2; roverMissionRewardChance[i, j] = 0; }
                        else if (roverMissionBonusInt[i, j] == 11) { roverMissionRewardAmount[i, j] = 3; roverMissionRewardChance[i, j] = 0; }
                        else if (roverMissionBonusInt[i, j] == 12) { roverMissionRewardAmount[i, j] = 1; roverMissionRewardChance[i, j] = 10; }
                        else if (roverMissionBonusInt[i, j] == 13) { roverMissionRewardAmount[i, j] = 2; roverMissionRewardChance[i, j] = 0; }
                        else if (roverMissionBonusInt[i, j] == 14) { roverMissionRewardAmount[i, j] = 1; roverMissionRewardChance[i, j] = 15; }
                        else if (roverMissionBonusInt[i, j] == 15) { roverMissionRewardAmount[i, j] = 2; roverMissionRewardChance[i, j] = 0; }
                        else if (roverMissionBonusInt[i, j] == 16) { roverMissionRewardAmount[i, j] = 3; roverMissionRewardChance[i, j] = 0; }
                    }
                }
            }
            else if (roverMissionDifficulty[i] == 2)
            {
                // Normal and hard roll columns 1 and 2 independently, so both can land on the same
                // code.
                for (int j = 1; j < 3; j++)
                {
                    while (roverMissionRewardChance[i, j] == 0)
                    {
                        roverMissionBonusInt[i, j] = Random.Range(0, 17);
                        // Normal accepts 11 codes: 1, 3, 4, 6, 7, 9, 10, 12, 13, 14 and 15; code
                        // 13 is the rarest at 5%.
                        if (roverMissionBonusInt[i, j] == 0) { roverMissionRewardAmount[i, j] = roverMissionDarkMatterBase[i]; roverMissionRewardChance[i, j] = 0; }
                        else if (roverMissionBonusInt[i, j] == 1) { roverMissionRewardAmount[i, j] = roverMissionDarkMatterBase[i] * 2; roverMissionRewardChance[i, j] = 50; }
                        else if (roverMissionBonusInt[i, j] == 2) { roverMissionRewardAmount[i, j] = roverMissionDarkMatterBase[i] * 3; roverMissionRewardChance[i, j] = 0; }
                        else if (roverMissionBonusInt[i, j] == 3) { roverMissionRewardAmount[i, j] = 1; roverMissionRewardChance[i, j] = 50; }
                        else if (roverMissionBonusInt[i, j] == 4) { roverMissionRewardAmount[i, j] = 2; roverMissionRewardChance[i, j] = 25; }
                        else if (roverMissionBonusInt[i, j] == 5) { roverMissionRewardAmount[i, j] = 3; roverMissionRewardChance[i, j] = 0; }
                        else if (roverMissionBonusInt[i, j] == 6) { roverMissionRewardAmount[i, j] = 1; roverMissionRewardChance[i, j] = 45; }
                        else if (roverMissionBonusInt[i, j] == 7) { roverMissionRewardAmount[i, j] = 2; roverMissionRewardChance[i, j] = 20; }
                        else if (roverMissionBonusInt[i, j] == 8) { roverMissionRewardAmount[i, j] = 3; roverMissionRewardChance[i, j] = 0; }
                        else if (roverMissionBonusInt[i, j] == 9) { roverMissionRewardAmount[i, j] = 1; roverMissionRewardChance[i, j] = 40; }
                        else if (roverMissionBonusInt[i, j] == 10) { roverMissionRewardAmount[i, j] = 2; roverMissionRewardChance[i, j] = 15; }
                        else if (roverMissionBonusInt[i, j] == 11) { roverMissionRewardAmount[i, j] = 3; roverMissionRewardChance[i, j] = 0; }
                        else if (roverMissionBonusInt[i, j] == 12) { roverMissionRewardAmount[i, j] = 1; roverMissionRewardChance[i, j] = 20; }
                        else if (roverMissionBonusInt[i, j] == 13) { roverMissionRewardAmount[i, j] = 1; roverMissionRewardChance[i, j] = 5; }
                        else if (roverMissionBonusInt[i, j] == 14) { roverMissionRewardAmount[i, j] = 1; roverMissionRewardChance[i, j] = 40; }
                        else if (roverMissionBonusInt[i, j] == 15) { roverMissionRewardAmount[i, j] = 2; roverMissionRewardChance[i, j] = 15; }
                        else if (roverMissionBonusInt[i, j] == 16) { roverMissionRewardAmount[i, j] = 3; roverMissionRewardChance[i, j] = 0; }
                    }
                }
            }
            else //hard
            {
                for (int j = 1; j < 3; j++)
                {
                    while (roverMissionRewardChance[i, j] == 0)
                    {
                        roverMissionBonusInt[i, j] = Random.Range(0, 17);
                        // Hard accepts every code except 0, so 16 of 17. Example: code 2 pays 3 ×
                        // 15 = 45 Dark Matter at 40%.
                        if (roverMissionBonusInt[i, j] == 0) { roverMissionRewardAmount[i, j] = roverMissionDarkMatterBase[i]; roverMissionRewardChance[i, j] = 0; }
                        else if (roverMissionBonusInt[i, j] == 1) { roverMissionRewardAmount[i, j] = roverMissionDarkMatterBase[i] * 2; roverMissionRewardChance[i, j] = 70; }
                        else if (roverMissionBonusInt[i, j] == 2) { roverMissionRewardAmount[i, j] = roverMissionDarkMatterBase[i] * 3; roverMissionRewardChance[i, j] = 40; }
                        else if (roverMissionBonusInt[i, j] == 3) { roverMissionRewardAmount[i, j] = 1; roverMissionRewardChance[i, j] = 95; }
                        else if (roverMissionBonusInt[i, j] == 4) { roverMissionRewardAmount[i, j] = 2; roverMissionRewardChance[i, j] = 70; }
                        else if (roverMissionBonusInt[i, j] == 5) { roverMissionRewardAmount[i, j] = 3; roverMissionRewardChance[i, j] = 40; }
                        else if (roverMissionBonusInt[i, j] == 6) { roverMissionRewardAmount[i, j] = 1; roverMissionRewardChance[i, j] = 90; }
                        else if (roverMissionBonusInt[i, j] == 7) { roverMissionRewardAmount[i, j] = 2; roverMissionRewardChance[i, j] = 65; }
                        else if (roverMissionBonusInt[i, j] == 8) { roverMissionRewardAmount[i, j] = 3; roverMissionRewardChance[i, j] = 30; }
                        else if (roverMissionBonusInt[i, j] == 9) { roverMissionRewardAmount[i, j] = 1; roverMissionRewardChance[i, j] = 85; }
                        else if (roverMissionBonusInt[i, j] == 10) { roverMissionRewardAmount[i, j] = 2; roverMissionRewardChance[i, j] = 55; }
                        else if (roverMissionBonusInt[i, j] == 11) { roverMissionRewardAmount[i, j] = 3; roverMissionRewardChance[i, j] = 20; }
                        else if (roverMissionBonusInt[i, j] == 12) { roverMissionRewardAmount[i, j] = 1; roverMissionRewardChance[i, j] = 30; }
                        else if (roverMissionBonusInt[i, j] == 13) { roverMissionRewardAmount[i, j] = 1; roverMissionRewardChance[i, j] = 10; }
                        else if (roverMissionBonusInt[i, j] == 14) { roverMissionRewardAmount[i, j] = 1; roverMissionRewardChance[i, j] = 75; }
                        else if (roverMissionBonusInt[i, j] == 15) { roverMissionRewardAmount[i, j] = 2; roverMissionRewardChance[i, j] = 50; }
                        else if (roverMissionBonusInt[i, j] == 16) { roverMissionRewardAmount[i, j] = 3; roverMissionRewardChance[i, j] = 15; }
                    }
                }
            }

            // Project 23 adds 5 points to each rolled optional column. Example: hard code 3 goes
            // from 95 to 100, which RewardChanceCalc then always wins, since every roll of 0-99 is
            // below 100.
            if (projects.projectUnlockedBool[23])
            {
                roverMissionRewardChance[i, 1] += 5;
                // Easy missions leave column 2 at 0, and RewardClaim never reads column 2 for
                // them.
                if (roverMissionDifficulty[i] > 1) { roverMissionRewardChance[i, 2] += 5; }
            }
        }
    }

    /// <summary>
    /// Writes a name for the mission at passedInt. The prefix index is 0-8, and the planet index
    /// is in [0, planetsUnlocked). planetsUnlocked must be at least 1, since Random.Range(0, 0)
    /// returns 0 and a zero-size planet array would then fail.
    /// </summary>
    public void MissionNamePick()
    {
        // Random.Range(0, 9) returns 0-8, so each of the nine fixed prefixes is equally likely;
        // the planet name is appended after a space.
        randomInt = Random.Range(0, 9);
        randomInt2 = Random.Range(0, homebase.planetsUnlocked);
        // Reads passedInt as the target slot; it must be set before the call.
        if (randomInt == 0) { roverMissionName[passedInt] = "大山 " + planets.planetName[randomInt2]; }
        else if (randomInt == 1) { roverMissionName[passedInt] = "冰冻隧道 " + planets.planetName[randomInt2]; }
        else if (randomInt == 2) { roverMissionName[passedInt] = "黑暗的山洞 " + planets.planetName[randomInt2]; }
        else if (randomInt == 3) { roverMissionName[passedInt] = "火山灰 " + planets.planetName[randomInt2]; }
        else if (randomInt == 4) { roverMissionName[passedInt] = "贫民窟 " + planets.planetName[randomInt2]; }
        else if (randomInt == 5) { roverMissionName[passedInt] = "大瀑布 " + planets.planetName[randomInt2]; }
        else if (randomInt == 6) { roverMissionName[passedInt] = "海底 " + planets.planetName[randomInt2]; }
        else if (randomInt == 7) { roverMissionName[passedInt] = "空虚之地 " + planets.planetName[randomInt2]; }
        else if (randomInt == 8) { roverMissionName[passedInt] = "火山 " + planets.planetName[randomInt2]; }
    }

    public void RewardChanceCalc() //called when scan starts. set rewardWinBool for optional rewards
    {
        for (int i = 1; i < 3; i++) //only for optional rewards
        {
            // Each optional column is won when a 0-99 roll falls below its chance. Example: chance
            // 30 wins on 0-29, which is 30 of 100 values; chance 0 never wins.
            roverRewardWinPercent[IntSelect.roverSelectInt, i] = Random.Range(0, 100);
            if (roverRewardWinPercent[IntSelect.roverSelectInt, i] < roverRewardChance[IntSelect.roverSelectInt, i]) { roverRewardWinBool[IntSelect.roverSelectInt, i] = true; }
            else { roverRewardWinBool[IntSelect.roverSelectInt, i] = false; }
        }
        roverRewardWinBool[IntSelect.roverSelectInt, 0] = true; //make sure basic reward always stays 
        // Column 0 is forced to 100 whatever was copied, matching the guaranteed Dark Matter set
        // in MissionsRenew.
        roverRewardChance[IntSelect.roverSelectInt, 0] = 100;
    }

    /// <summary>
    /// Moves the mission at IntSelect.roverMissionSelectInt into rover slot
    /// IntSelect.roverSelectInt and starts its countdown.
    /// </summary>
    public void ScanStart()
    {
        int i = IntSelect.roverSelectInt;
        uiManager.RoverMissionPanelClose();
        // The copy must come before MissionsRenew below, which rerolls the offered slots,
        // including the one just chosen.
        roverName[IntSelect.roverSelectInt] = roverMissionName[IntSelect.roverMissionSelectInt];
        roverDifficulty[IntSelect.roverSelectInt] = roverMissionDifficulty[IntSelect.roverMissionSelectInt];
        roverTimeRequired[IntSelect.roverSelectInt] = roverMissionTimeRequired[IntSelect.roverMissionSelectInt];
        for (int j = 0; j < 3; j++)
        {
            roverBonusInt[IntSelect.roverSelectInt, j] = roverMissionBonusInt[IntSelect.roverMissionSelectInt, j];
            roverRewardString[IntSelect.roverSelectInt, j] = roverMissionRewardString[IntSelect.roverMissionSelectInt, j];
            roverRewardChance[IntSelect.roverSelectInt, j] = roverMissionRewardChance[IntSelect.roverMissionSelectInt, j];
            roverRewardAmount[IntSelect.roverSelectInt, j] = roverMissionRewardAmount[IntSelect.roverMissionSelectInt, j];
        }
        // DateTime.Now is the local wall clock; RoverFunctionUpdate measures time left against it,
        // so the countdown does not depend on how often the loop ran.
        roverScanStartTime[i] = System.DateTime.Now;
        roverScanningBool[i] = true;
        // Updating once right away refreshes time left and the red dot before the rover panel
        // opens, instead of waiting up to a second for the loop.
        RoverFunctionUpdate();
        uiManager.RoverPanelOpen();

        //RoverFunction
        StopCoroutine("RoverFunction");
        StartCoroutine("RoverFunction");
        MissionsRenew();
        // RewardChanceCalc reads the rover's copied chances, so it must follow the copy loop
        // above; it does not use the freshly renewed missions.
        RewardChanceCalc();
        RoversAvailableCheck();
    }

    public void ScanCompleteButton() //scan completed button
    {
        int i = IntSelect.roverSelectInt;
        // Each slot has three states. Reward ready opens the reward panel, scanning opens the
        // cancel prompt, and idle opens mission selection. Completion clears roverScanningBool
        // when it sets roverRewardReady, so the first two are not both true after
        // RoverFunctionUpdate.
        if (roverRewardReady[i]) //if reward is ready only
        {
            uiManager.RoverRewardPanelOpen();
            uiManager.RoverPanelClose();
        }
        else if (roverScanningBool[i])
        {
            RoverCancelPanelOpen();
        }
        else
        {
            uiManager.RoverMissionPanelOpen();
            uiManager.RoverPanelClose();
        }
    }

    /// <summary>
    /// Pays out the won reward columns of the selected rover slot and returns the slot to idle.
    /// </summary>
    public void RewardClaim()
    {
        sounds.Sound0();
        uiManager.RoverRewardPanelClose();
        uiManager.RoverPanelOpen();
        roverMissionsCompleted += 1; //achievement
        // Clearing this makes the slot idle, so ScanCompleteButton next opens mission selection;
        // the red dot follows on the next RoverFunctionUpdate.
        roverRewardReady[IntSelect.roverSelectInt] = false;
        RoversAvailableCheck();
        // Normal and hard check columns 0-2 and easy checks only 0-1, matching the columns
        // MissionsRenew rolled; randomInt2 is reused here as that count.
        if (roverDifficulty[IntSelect.roverSelectInt] > 1) { randomInt2 = 3; }
        else { randomInt2 = 2; }
        for (int i = 0; i < randomInt2; i++)
        {
            // Win flags were set by RewardChanceCalc at scan start and are not cleared here; the
            // next scan in this slot overwrites them.
            if (roverRewardWinBool[IntSelect.roverSelectInt, i]) //if reward was won for easy mission or optional rewards
            {
                // Codes map in groups: 0-2 Dark Matter, 3-5 boost 2, 6-8 boost 1, 9-11 boost 0, 12
                // and 13 free managers, and 14-16 boost 3. The amount comes from the rolled table;
                // for example, code 4 on a hard mission adds 2.
                if (roverBonusInt[IntSelect.roverSelectInt, i] == 0) //add Dark Matter
                {
                    homebase.darkMatter += roverRewardAmount[IntSelect.roverSelectInt, i];
                    uiManager.DarkMatterUpdate();
                }
                else if (roverBonusInt[IntSelect.roverSelectInt, i] == 1) //add Dark Matter
                {
                    homebase.darkMatter += roverRewardAmount[IntSelect.roverSelectInt, i];
                    uiManager.DarkMatterUpdate();
                }
                else if (roverBonusInt[IntSelect.roverSelectInt, i] == 2) //add Dark Matter
                {
                    homebase.darkMatter += roverRewardAmount[IntSelect.roverSelectInt, i];
                    uiManager.DarkMatterUpdate();
                }
                else if (roverBonusInt[IntSelect.roverSelectInt, i] == 3) //add unused ship throttle
                {
                    boosts.freeBoostsRemaining[2] += roverRewardAmount[IntSelect.roverSelectInt, i];
                }
                else if (roverBonusInt[IntSelect.roverSelectInt, i] == 4) //add unused ship throttle
                {
                    boosts.freeBoostsRemaining[2] += roverRewardAmount[IntSelect.roverSelectInt, i];
                }
                else if (roverBonusInt[IntSelect.roverSelectInt, i] == 5) //add unused ship throttle
                {
                    boosts.freeBoostsRemaining[2] += roverRewardAmount[IntSelect.roverSelectInt, i];
                }
                else if (roverBonusInt[IntSelect.roverSelectInt, i] == 6) //add unused tractor beam
                {
                    boosts.freeBoostsRemaining[1] += roverRewardAmount[IntSelect.roverSelectInt, i];
                }
                else if (roverBonusInt[IntSelect.roverSelectInt, i] == 7) //add unused tractor beam
                {
                    boosts.freeBoostsRemaining[1] += roverRewardAmount[IntSelect.roverSelectInt, i];
                }
                else if (roverBonusInt[IntSelect.roverSelectInt, i] == 8) //add unused tractor beam
                {
                    boosts.freeBoostsRemaining[1] += roverRewardAmount[IntSelect.roverSelectInt, i];
                }
                else if (roverBonusInt[IntSelect.roverSelectInt, i] == 9) //add unused orbital boost
                {
                    boosts.freeBoostsRemaining[0] += roverRewardAmount[IntSelect.roverSelectInt, i];
                }
                else if (roverBonusInt[IntSelect.roverSelectInt, i] == 10) //add unused orbital boost
                {
                    boosts.freeBoostsRemaining[0] += roverRewardAmount[IntSelect.roverSelectInt, i];
                }
                else if (roverBonusInt[IntSelect.roverSelectInt, i] == 11) //add unused orbital boost
                {
                    boosts.freeBoostsRemaining[0] += roverRewardAmount[IntSelect.roverSelectInt, i];
                }
                else if (roverBonusInt[IntSelect.roverSelectInt, i] == 12) //add unasigned worker 1
                {
                    managers.freeManagers[0] += roverRewardAmount[IntSelect.roverSelectInt, i];
                    // managersHiredTotal grows by 1 per claimed column, not by the amount added.
                    managers.managersHiredTotal += 1;
                }
                else if (roverBonusInt[IntSelect.roverSelectInt, i] == 13) //add unasigned worker 2
                {
                    managers.freeManagers[1] += roverRewardAmount[IntSelect.roverSelectInt, i];
                    managers.managersHiredTotal += 1;
                }
                else if (roverBonusInt[IntSelect.roverSelectInt, i] == 14) //add unused time warp
                {
                    boosts.freeBoostsRemaining[3] += roverRewardAmount[IntSelect.roverSelectInt, i];
                }
                else if (roverBonusInt[IntSelect.roverSelectInt, i] == 15) //add unused time warp
                {
                    boosts.freeBoostsRemaining[3] += roverRewardAmount[IntSelect.roverSelectInt, i];
                }
                else if (roverBonusInt[IntSelect.roverSelectInt, i] == 16) //add unused time warp
                {
                    boosts.freeBoostsRemaining[3] += roverRewardAmount[IntSelect.roverSelectInt, i];
                }
            }
        }
    }

    /// <summary>
    /// Runs until stopped, refreshing every unlocked slot once per second via the cached timer0. It
    /// is started by name so RoversInitialization and ScanStart can stop it by name.
    /// </summary>
    public IEnumerator RoverFunction()
    {
        while (true)
        {
            RoverFunctionUpdate();
            yield return timer0;
        }
    }

    public void RoverFunctionUpdate()
    {
        for (int i = 0; i < roversUnlocked; i++)
        {
            if (roverScanningBool[i])
            {
                // Example: started at 10:00:00 with 14400 s required, the end is 14:00:00, so at
                // 13:59:30 this leaves 30 s. The value goes negative if more time than required
                // has passed since the last check.
                roverScanTimeLeft[i] = (roverScanStartTime[i].AddSeconds(roverTimeRequired[i]) - System.DateTime.Now);
                if (roverScanTimeLeft[i].TotalSeconds <= 0)
                {
                    // Flipping both flags hands the slot from scanning to reward-ready; the check
                    // runs only while scanning, so it fires once per scan.
                    roverScanningBool[i] = false;
                    roverRewardReady[i] = true;
                    RoversAvailableCheck(); //onstart and onreward claim
                }
            }
        }
        // IndexOf with start 0 and count roversUnlocked searches only unlocked slots and returns
        // -1 when none has a ready reward, which hides the dot.
        if (System.Array.IndexOf(roverRewardReady, true, 0, roversUnlocked) >= 0)
        {
            roverTopRightRedDotObject.SetActive(true);
        }
        else
        {
            roverTopRightRedDotObject.SetActive(false);
        }
    }

    /// <summary>
    /// Marks rover slots 0 and 1 as finished at once, whatever their state or roversUnlocked. It
    /// does not call RoversAvailableCheck, and the red dot appears on the next RoverFunctionUpdate.
    /// </summary>
    public void RoverCheatComplete()
    {
        roverScanningBool[0] = false;
        roverRewardReady[0] = true;
        roverScanningBool[1] = false;
        roverRewardReady[1] = true;
    }

    /// <summary>
    /// Shortens only the currently offered missions, not rovers already scanning, whose
    /// roverTimeRequired was copied at start. The factor compounds with no rounding: 14400 s
    /// becomes 13824 s after one call and 13271.04 s after two.
    /// </summary>
    public void RoverMissionTimesRecalculateOnPrestigeUpgrade()
    {
        for (int i = 0; i < roverMissionsAvailable; i++)
        {
            roverMissionTimeRequired[i] = roverMissionTimeRequired[i] * 0.96f;
        }
    }
    /// <summary>
    /// Same pattern with a 10% cut: 43200 s becomes 38880 s. The next MissionsRenew replaces these
    /// values from the base durations.
    /// </summary>
    public void RoverMissionTimesRecalculateOnPrestigeUnlock()
    {
        for (int i = 0; i < roverMissionsAvailable; i++)
        {
            roverMissionTimeRequired[i] = roverMissionTimeRequired[i] * 0.9f;
        }
    }

    /// <summary>
    /// Stops the selected slot without setting roverRewardReady, so it goes straight back to idle
    /// and its rewards are not paid. The start time and copied mission data stay until the next
    /// ScanStart overwrites them.
    /// </summary>
    public void RoverCancel()
    {
        roverScanningBool[IntSelect.roverSelectInt] = false;
        RoversAvailableCheck();
        roverCancelPanel.SetActive(false);
        roverCancelPanelOpenBool = false;
    }
    /// <summary>
    /// Closes the prompt without changing the slot, so the scan keeps running.
    /// </summary>
    public void RoverCancelPanelClose()
    {
        roverCancelPanel.SetActive(false);
        roverCancelPanelOpenBool = false;
    }

    /// <summary>
    /// Opened from ScanCompleteButton when the selected slot is still scanning; the open flag is
    /// kept in step with the panel's active state.
    /// </summary>
    public void RoverCancelPanelOpen()
    {
        roverCancelPanel.SetActive(true);
        roverCancelPanelOpenBool = true;
    }
}
