/*
 * Keeps a roster of managers in parallel arrays indexed by slot, and handles hiring, stat
 * calculation, planet assignment, promotion and discarding. The hiring methods pick the first free
 * slot and a level. AssignManagerDetails then rolls a class, name and face, marks the slot owned
 * and runs CalculateManagerStats, which derives the per-manager bonuses and display strings and
 * ends by re-summing the global buffs. The selected manager and planet are passed through the
 * static IntSelect fields rather than as parameters, so callers must set those first. Assignment
 * changes write flags into Planets and then ask Planets and UIManager to recalculate and refresh.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Managers : MonoBehaviour {
    public SaveLoad saveLoad;
    public Homebase homebase;
    public Planets planets;
    public Sounds sounds;
    public UIManager uiManager;
    public Achievements achievements;

    /// <summary>
    /// These arrays, up to managerClothesInt, run in parallel and are indexed by manager slot. Each
    /// hiring, stat and assignment method writes the same index across them.
    /// </summary>
    public float[] mineRate;
    public float[] shipSpeed;
    public float[] cargo;
    public int[] managerLevel;
    public bool[] managerOwnedBool;
    public int[] managerClass;
    /// <summary>
    /// Holds the planet index the manager was placed on. It is read only while managerActiveBool
    /// for the same slot is true, because ManagerUnassign clears the active flag but leaves this
    /// value as it was.
    /// </summary>
    public int[] managerPlanetInt;
    public bool[] managerActiveBool;
    public string[] managerStatusString;
    public string[] managerStatString0;
    public string[] managerStatString1;
    public string[] managerStatString2;
    public string[] managerName;
    public int[] managerHeadInt;
    public int[] managerFaceInt;
    public int[] managerClothesInt;

    /// <summary>
    /// CalculateManagerStatsAll recounts this from managerOwnedBool. Between recounts, it is
    /// adjusted by hand in AssignManagerDetails, DiscardManager and PromoteManagerFunction.
    /// </summary>
    public int managersOwned;

    /// <summary>
    /// Holds the number of planets that currently have a manager, as recounted by CalculateSlots.
    /// </summary>
    public int currentSlots;

    public int maxSlots;

    /// <summary>
    /// Set by SlotsIncreasePriceCalc to maxSlots times 50. SlotsIncrease spends whatever value it
    /// holds.
    /// </summary>
    public int slotIncreasePrice;

    public int managersHiredTotal;
    public int managersHiredTotalTier1;
    public int managersHiredTotalTier2;
    public int managersHiredTotalTier3;

    public int managersCurrentlyAssigned;

    /// <summary>
    /// Holds the slot index chosen by the last hiring search. AssignManagerDetails writes all its
    /// details into this index.
    /// </summary>
    public int managerSlotInt;

    /// <summary>
    /// Scratch value reused for every roll in the hiring code. Its contents have no meaning between
    /// calls.
    /// </summary>
    public int randomInt;
    public int randomClassInt;

    public string[] classString;

    public string[] nameChoicesMale;
    public string[] nameChoicesFemale;

    /// <summary>
    /// Marks the slots chosen to be used up by a promotion. PromoteManagerFunction removes every
    /// slot whose flag is set.
    /// </summary>
    public int promoteManagerDiscardCount;
    public bool[] promoteManagerSelectBool;

    public int managersPromoted;

    /// <summary>
    /// Holds the count of free hires for each school: index 0 for PublicSchool, 1 for PrivateSchool
    /// and 2 for BrilliantSchool. While a count is above zero it is used instead of the dark matter
    /// price.
    /// </summary>
    public int[] freeManagers;

    public Sprite[] faceSprite;

    public Sprite[] hatSprite;

    public Sprite[] clothesSprite;

    public Image managerDetailHeadImage;
    public Image managerDetailFaceImage;
    public Image managerDetailClothesImage;
    public Image managerDetailGlowImage;
    public GameObject managerDetailGlowObject;
    public GameObject planetDetailManagerObject;
    public GameObject planetDetailManagerNoneAssignedObject;
    public Image planetDetailHeadImage;
    public Image planetDetailFaceImage;
    public Image planetDetailClothesImage;

    public Image[] managerPanelHeadImage;
    public Image[] managerPanelFaceImage;
    public Image[] managerPanelClothesImage;
    public Image[] managerPanelGlowImage;
    public GameObject[] managerPanelGlowObject;

    public Image managerPanelAssignedHeadImage;
    public Image managerPanelAssignedFaceImage;
    public Image managerPanelAssignedClothesImage;
    public Image managerPanelAssignedGlowImage;
    public GameObject managerPanelAssignedGlowObject;

    /// <summary>
    /// Picks which global buff a manager of level 3 or more grants: 0 mine rate, 1 ship speed, 2
    /// cargo, 3 smelt speed and 4 craft speed.
    /// </summary>
    public int[] manager2ndBuffInt;

    /// <summary>
    /// These totals hold summed fractions from CalculateManagerGlobalBuffs. For example, two active
    /// managers each giving 0.05 mine rate give a total of 0.1.
    /// </summary>
    public float managerGlobalMineRateTotal;
    public float managerGlobalShipSpeedTotal;
    public float managerGlobalCargoTotal;
    public float managerGlobalSmeltSpeedTotal;
    public float managerGlobalCraftSpeedTotal;
    /// <summary>
    /// Per-manager global buff values. Only the array matching that manager's manager2ndBuffInt is
    /// read when totals are summed, so stale entries in the other arrays are ignored.
    /// </summary>
    public float[] managerGlobalMineRate;
    public float[] managerGlobalShipSpeed;
    public float[] managerGlobalCargo;
    public float[] managerGlobalSmeltSpeed;
    public float[] managerGlobalCraftSpeed;

    public GameObject[] managerTutorialArrow;

    /// <summary>
    /// Records the highest level any manager has reached. It is only ever raised, never lowered on
    /// discard.
    /// </summary>
    public int highestLevelManagerOwnedOnce;


    public Color whiteColor;
    public Color blueColor;
    public Color purpleColor;
    public Color orangeColor;

    /// <summary>
    /// ManagerAssign reads this flag. When it is true, the detail panel was opened for a manager
    /// already on the selected planet, so the button unassigns instead of assigning.
    /// </summary>
    public bool managerDetailPanelOpenedFromAssignedManager;
    public bool managerDetailPanelOpenedFromNewManager;

    /// <summary>
    /// Set during a swap so ManagerUnassign skips its own full stats recalculation, since
    /// ManagerAssign runs one afterwards.
    /// </summary>
    public bool managerSwapBool;

    /// <summary>
    /// Scratch "slot found" flag used by the free-slot searches.
    /// </summary>
    public bool tempBool;

    /// <summary>
    /// Fills the class and name tables, then rebuilds the derived stats and owned count from the
    /// stored per-slot arrays, and finally syncs the planet icons with the stored assignments.
    /// </summary>
    public void ManagersInitialization()
    {
        ClassNames();
        ManagerNames();
        CalculateManagerStatsAll();
        ManagerSpaceIconCheck();
    }

    /// <summary>
    /// Writes four entries by index, so classString must already be allocated with at least four
    /// elements.
    /// </summary>
    public void ClassNames()
    {
        classString[0] = "矿工";
        classString[1] = "飞行员";
        classString[2] = "包装";
        classString[3] = "领导者";
    }

    /// <summary>
    /// Writes the name pools by index, so nameChoicesMale needs at least 40 elements and
    /// nameChoicesFemale at least 41. AssignManagerDetails draws across each array's full length.
    /// </summary>
    public void ManagerNames()
    {
        nameChoicesMale[0] = "查德";
        nameChoicesMale[1] = "弗雷德";
        nameChoicesMale[2] = "安东尼";
        nameChoicesMale[3] = "德米安";
        nameChoicesMale[4] = "雷克斯";
        nameChoicesMale[5] = "德斯蒙德";
        nameChoicesMale[6] = "艾吉奥";
        nameChoicesMale[7] = "马里奥";
        nameChoicesMale[8] = "约翰";
        nameChoicesMale[9] = "埃里克";
        nameChoicesMale[10] = "阿丹";
        nameChoicesMale[11] = "弗吉尔";
        nameChoicesMale[12] = "格雷戈";
        nameChoicesMale[13] = "弗吉尔";
        nameChoicesMale[14] = "埃德加";
        nameChoicesMale[15] = "卢卡斯";
        nameChoicesMale[16] = "尼可德姆";
        nameChoicesMale[17] = "阿玛尼";
        nameChoicesMale[18] = "马洛";
        nameChoicesMale[19] = "奇恩";
        nameChoicesMale[20] = "热拉尔";
        nameChoicesMale[21] = "亚伦";
        nameChoicesMale[22] = "以利亚";
        nameChoicesMale[23] = "伯蒂希";
        nameChoicesMale[24] = "山姆";
        nameChoicesMale[25] = "亚当";
        nameChoicesMale[26] = "凯尔";
        nameChoicesMale[27] = "雅可布";
        nameChoicesMale[28] = "阿尔瓦罗";
        nameChoicesMale[29] = "马库斯";
        nameChoicesMale[30] = "凯兰";
        nameChoicesMale[31] = "内德";
        nameChoicesMale[32] = "泰伊";
        nameChoicesMale[33] = "基拉";
        nameChoicesMale[34] = "塞奇布";
        nameChoicesMale[35] = "拉姆齐";
        nameChoicesMale[36] = "阿里斯戴尔";
        nameChoicesMale[37] = "戴恩";
        nameChoicesMale[38] = "内特";
        nameChoicesMale[39] = "阿莱德";

        nameChoicesFemale[0] = "贾斯敏";
        nameChoicesFemale[1] = "尼克尔";
        nameChoicesFemale[2] = "艾丽莎";
        nameChoicesFemale[3] = "阿比盖尔";
        nameChoicesFemale[4] = "罗斯玛丽";
        nameChoicesFemale[5] = "洛伦娜";
        nameChoicesFemale[6] = "爱丽丝";
        nameChoicesFemale[7] = "凯蒂";
        nameChoicesFemale[8] = "莱西";
        nameChoicesFemale[9] = "切尔西";
        nameChoicesFemale[10] = "埃博妮";
        nameChoicesFemale[11] = "麦蒂";
        nameChoicesFemale[12] = "柯露";
        nameChoicesFemale[13] = "雅典娜";
        nameChoicesFemale[14] = "阿瓦";
        nameChoicesFemale[15] = "卡特里恩";
        nameChoicesFemale[16] = "菲尼克斯";
        nameChoicesFemale[17] = "尼芙";
        nameChoicesFemale[18] = "赛菲娅";
        nameChoicesFemale[19] = "安吉拉";
        nameChoicesFemale[20] = "麦肯齐";
        nameChoicesFemale[21] = "莉莉";
        nameChoicesFemale[22] = "麦伊";
        nameChoicesFemale[23] = "洁尔";
        nameChoicesFemale[24] = "斯蒂西";
        nameChoicesFemale[25] = "艾达";
        nameChoicesFemale[26] = "艾丽莎";
        nameChoicesFemale[27] = "夏安";
        nameChoicesFemale[28] = "塞尔玛";
        nameChoicesFemale[29] = "玛雅";
        nameChoicesFemale[30] = "埃塔";
        nameChoicesFemale[31] = "艾比";
        nameChoicesFemale[32] = "埃洛伊丝";
        nameChoicesFemale[33] = "洛伊丝";
        nameChoicesFemale[34] = "埃塔";
        nameChoicesFemale[35] = "瑞奥";
        nameChoicesFemale[36] = "简";
        nameChoicesFemale[37] = "艾伊萨";
        nameChoicesFemale[38] = "瑞亚";
        nameChoicesFemale[39] = "泰瑞";
        nameChoicesFemale[40] = "伊丽丝";
    }

    /// <summary>
    /// Hires a manager from the cheapest tier, pays with a free hire or 50 dark matter, and updates
    /// the hire counters and the record level.
    /// </summary>
    public void PublicSchool()
    {
        // Hides this tutorial arrow as soon as a public hire is made.
        managerTutorialArrow[2].SetActive(false);

         tempBool = false;

        // Finds the first unowned slot. tempBool stops later free slots from overwriting the
        // choice. If every slot is owned, managerSlotInt keeps whatever it held before.
        for (int i = 0; i < managerOwnedBool.Length; i++)
        {
            if (!managerOwnedBool[i] && !tempBool)
            {
                managerSlotInt = i;
                tempBool = true;
            }
        }

        // Random.Range with ints excludes the upper bound, so this gives 0 to 99. Values 0 to 69
        // give level 1 (70%), 70 to 94 give level 2 (25%), and 95 to 99 give level 3 (5%).
        randomInt = Random.Range(0, 100);

        if (randomInt < 70)
        {
            managerLevel[managerSlotInt] = 1;
        }
        else if (randomInt >= 70 && randomInt < 95)
        {
            managerLevel[managerSlotInt] = 2;
        }
        else
        {
            managerLevel[managerSlotInt] = 3;
        }

        // The level is set before this call because AssignManagerDetails reads it to decide on the
        // second buff and the first-manager overrides.
        AssignManagerDetails();

        // A stored free hire is used before any dark matter is charged.
        if (freeManagers[0] >= 1)
        {
            freeManagers[0]--;
        }
        else
        {
            homebase.darkMatter -= 50;
        }
        uiManager.DarkMatterUpdate();

        managersHiredTotal++;

        managersHiredTotalTier1++;

        // Compared after AssignManagerDetails because that method may lower the rolled level for
        // the first or second manager owned.
        if (managerLevel[managerSlotInt] > highestLevelManagerOwnedOnce)
        {
            highestLevelManagerOwnedOnce = managerLevel[managerSlotInt];
        }

        UnityAnalytic.Instance.ManagerPublicHired();
    }

    /// <summary>
    /// Works like PublicSchool at the middle tier: it costs 300 dark matter and rolls level 3 or 4.
    /// </summary>
    public void PrivateSchool()
    {
        tempBool = false;

        for (int i = 0; i < managerOwnedBool.Length; i++)
        {
            if (!managerOwnedBool[i] && !tempBool)
            {
                managerSlotInt = i;
                tempBool = true;
            }
        }

        // Values 0 to 74 give level 3 (75%), and 75 to 99 give level 4 (25%).
        randomInt = Random.Range(0, 100);

        if (randomInt < 75)
        {
            managerLevel[managerSlotInt] = 3;
        }
        else
        {
            managerLevel[managerSlotInt] = 4;
        }

        AssignManagerDetails();

        if (freeManagers[1] >= 1)
        {
            freeManagers[1]--;
        }
        else
        {
            homebase.darkMatter -= 300;
        }
        uiManager.DarkMatterUpdate();

        managersHiredTotal++;

        managersHiredTotalTier2++;

        if (managerLevel[managerSlotInt] > highestLevelManagerOwnedOnce)
        {
            highestLevelManagerOwnedOnce = managerLevel[managerSlotInt];
        }

        UnityAnalytic.Instance.ManagerPrivateHired();
    }

    /// <summary>
    /// Works like PublicSchool at the top tier: it costs 500 dark matter and rolls level 4 or 5.
    /// </summary>
    public void BrilliantSchool()
    {
        tempBool = false;

        for (int i = 0; i < managerOwnedBool.Length; i++)
        {
            if (!managerOwnedBool[i] && !tempBool)
            {
                managerSlotInt = i;
                tempBool = true;
            }
        }

        // Values 0 to 74 give level 4 (75%), and 75 to 99 give level 5 (25%).
        randomInt = Random.Range(0, 100);

        if (randomInt < 75)
        {
            managerLevel[managerSlotInt] = 4;
        }
        else
        {
            managerLevel[managerSlotInt] = 5;
        }

        AssignManagerDetails();

        if (freeManagers[2] >= 1)
        {
            freeManagers[2]--;
        }
        else
        {
            homebase.darkMatter -= 500;
        }
        uiManager.DarkMatterUpdate();

        managersHiredTotal++;
        managersHiredTotalTier3++;

        if (managerLevel[managerSlotInt] > highestLevelManagerOwnedOnce)
        {
            highestLevelManagerOwnedOnce = managerLevel[managerSlotInt];
        }

        UnityAnalytic.Instance.ManagerBrilliantHired();
    }

    /// <summary>
    /// Fills in the new manager at managerSlotInt, marks it owned, computes its stats and opens the
    /// detail panel in "new manager" mode. Callers set managerSlotInt and managerLevel first.
    /// </summary>
    public void AssignManagerDetails()
    {
         // With a roll of 0 to 99, values 0 to 32 give class 0, 33 to 65 give class 1, and 66 to
         // 99 give class 2.
         randomInt = Random.Range(0, 100);

        if (randomInt < 33)
        {
            randomClassInt = 0;
        }
        else if (randomInt >= 33 && randomInt < 66)
        {
            randomClassInt = 1;
        }
        else if (randomInt >= 66 && randomInt < 100)
        {
            randomClassInt = 2;
        }
        else
        {
            randomClassInt = 3;
        }

        // Head and clothes follow the class index. CalculateManagerStats sets them again from the
        // final class.
        if (randomClassInt == 0)
        {
            managerHeadInt[managerSlotInt] = 0;
            managerClothesInt[managerSlotInt] = 0;
        }
        else if (randomClassInt == 1)
        {
            managerHeadInt[managerSlotInt] = 1;
            managerClothesInt[managerSlotInt] = 1;
        }
        else if (randomClassInt == 2)
        {
            managerHeadInt[managerSlotInt] = 2;
            managerClothesInt[managerSlotInt] = 2;
        }
        else if (randomClassInt == 3)
        {
            managerHeadInt[managerSlotInt] = 3;
            managerClothesInt[managerSlotInt] = 3;
        }

        randomInt = Random.Range(0, 100);

        // Values 51 to 99 (49 of the 100) pick a name from the female pool with a face from 0 to
        // 7. Values 0 to 50 pick from the male pool with a face from 15 to 21.
        if (randomInt > 50)
        {
            randomInt = Random.Range(0, nameChoicesFemale.Length);
            managerName[managerSlotInt] = nameChoicesFemale[randomInt];

            managerFaceInt[managerSlotInt] = Random.Range(0, 8);
        }
        else
        {
            randomInt = Random.Range(0, nameChoicesMale.Length);
            managerName[managerSlotInt] = nameChoicesMale[randomInt];

            managerFaceInt[managerSlotInt] = Random.Range(15, 22);
        }
         
        // The slot is marked owned only after all its details are written.
        managerClass[managerSlotInt] = randomClassInt;
        managerOwnedBool[managerSlotInt] = true;
        managersOwned++;

        // The first manager owned, unless it rolled level 3 or more, is forced to class 0 at level
        // 1. CalculateManagerStats then resets head and clothes to match class 0.
        if (managersOwned == 1 && managerLevel[managerSlotInt] < 3)
        {
            managerClass[managerSlotInt] = 0;
            managerLevel[managerSlotInt] = 1;
        }

        // The second manager owned, unless it rolled level 3 or more, is set to level 2.
        if (managersOwned == 2 && managerLevel[managerSlotInt] < 3)
        {
            managerLevel[managerSlotInt] = 2;
        }

        // CalculateManagerStats and Initial2ndBuffAssign work on IntSelect.managerSelectInt, so
        // the new slot is selected here.
        IntSelect.managerSelectInt = managerSlotInt;

        if(managerLevel[IntSelect.managerSelectInt] >= 3)
        {
            Initial2ndBuffAssign();
        }

        // Run after the level and second buff are final, so the strings and global totals reflect
        // them.
        CalculateManagerStats();

        managerDetailPanelOpenedFromAssignedManager = false;
        managerDetailPanelOpenedFromNewManager = true;
        uiManager.ManagerDetailPanelOpen();
    }

    /// <summary>
    /// Rolls the second-buff index for the selected manager. With an exclusive upper bound,
    /// Random.Range(0, 4) yields 0 to 3.
    /// </summary>
    public void Initial2ndBuffAssign()
    {
        manager2ndBuffInt[IntSelect.managerSelectInt] = Random.Range(0, 4);
    }

    /// <summary>
    /// Derives the class bonus and the display strings for the selected manager, fills in its
    /// second buff at level 3 or more, and then re-sums the global buffs.
    /// </summary>
    public void CalculateManagerStats()
    {
        //Sets the int for the managers of stuff
        int managerIndex = IntSelect.managerSelectInt;

        if (managerClass[managerIndex] == 0)
        {
            // Adds 0.25 per level. For example, a level-2 miner gets 0.5, shown as a multiplier of
            // 1.5.
            mineRate[managerIndex] = 0.25f * managerLevel[managerIndex];
            shipSpeed[managerIndex] = 0.0f;
            cargo[managerIndex] = 0.0f;
            managerStatString0[managerIndex] = "矿山速率 x" + (1 + mineRate[managerIndex]);

            // Below level 3 this line is blanked. From level 3 up, the second-buff text further
            // down fills it.
            if (managerLevel[managerIndex] < 3)
            {
                managerStatString1[managerIndex] = string.Empty;
            }

            managerStatString2[managerIndex] = string.Empty;

            managerClothesInt[managerIndex] = 0;
            managerHeadInt[managerIndex] = 0;
        }
        else if (managerClass[managerIndex] == 1)
        {
            mineRate[managerIndex] = 0.0f;
            // Adds 0.5 per level. For example, a level-3 pilot gets 1.5, shown as x2.5.
            shipSpeed[managerIndex] = 0.5f * managerLevel[managerIndex];
            cargo[managerIndex] = 0.0f;
            managerStatString0[managerIndex] = "运输速度 x" + (1 + shipSpeed[managerIndex]);

            if (managerLevel[managerIndex] < 3)
            {
                managerStatString1[managerIndex] = string.Empty;
            }

            managerStatString2[managerIndex] = string.Empty;

            managerClothesInt[managerIndex] = 1;
            managerHeadInt[managerIndex] = 1;
        }
        else if (managerClass[managerIndex] == 2)
        {
            mineRate[managerIndex] = 0.0f;
            shipSpeed[managerIndex] = 0.0f;
            cargo[managerIndex] = 0.5f * managerLevel[managerIndex];
            managerStatString0[managerIndex] = "运货量 x" + (1 + cargo[managerIndex]);

            if (managerLevel[managerIndex] < 3)
            {
                managerStatString1[managerIndex] =  string.Empty;
            }

            managerStatString2[managerIndex] = string.Empty;

            managerClothesInt[managerIndex] = 2;
            managerHeadInt[managerIndex] = 2;
        }
        else if (managerClass[managerIndex] == 3)
        {
            // Class 3 spreads its bonus over all three stats. At level 2 this gives 0.2 mine rate,
            // 0.4 ship speed and 0.4 cargo.
            mineRate[managerIndex] = 0.1f * managerLevel[managerIndex];
            shipSpeed[managerIndex] = 0.2f * managerLevel[managerIndex];
            cargo[managerIndex] = 0.2f * managerLevel[managerIndex];
            managerStatString0[managerIndex] = "矿山速率 x" + (1 + mineRate[managerIndex]);

            // From level 3 up, the second line is taken by the global buff text, so the ship speed
            // text appears only below level 3.
            if (managerLevel[managerIndex] < 3)
            {
                managerStatString1[managerIndex] = "运输速度 x" + (1 + shipSpeed[managerIndex]);
            }

            managerStatString2[managerIndex] = "运货量 x" + (1 + cargo[managerIndex]);

            managerClothesInt[managerIndex] = 3;
            managerHeadInt[managerIndex] = 3;
        }

        // Picks the global buff value from the level: levels 3, 4 and 5 have their own values, and
        // any higher level uses the final else. For example, a level-4 manager with buff 1 gets
        // 0.2 global ship speed, shown as x1.2.
        if(managerLevel[managerIndex] >= 3)
        {
            if(manager2ndBuffInt[managerIndex] == 0)
            {
                if(managerLevel[managerIndex] == 3)
                {
                    managerGlobalMineRate[managerIndex] = 0.05f;
                }
                else if (managerLevel[managerIndex] == 4)
                {
                    managerGlobalMineRate[managerIndex] = 0.1f;
                }
                else if (managerLevel[managerIndex] == 5)
                {
                    managerGlobalMineRate[managerIndex] = 0.2f;
                }
                else
                {
                    managerGlobalMineRate[managerIndex] = 0.3f;
                }

                managerStatString1[managerIndex] = "全部矿山速率 x" + (1 + managerGlobalMineRate[managerIndex]);
            }
            else if(manager2ndBuffInt[managerIndex] == 1)
            {
                if (managerLevel[managerIndex] == 3)
                {
                    managerGlobalShipSpeed[managerIndex] = 0.10f;
                }
                else if (managerLevel[managerIndex] == 4)
                {
                    managerGlobalShipSpeed[managerIndex] = 0.20f;
                }
                else if (managerLevel[managerIndex] == 5)
                {
                    managerGlobalShipSpeed[managerIndex] = 0.4f;
                }
                else
                {
                    managerGlobalShipSpeed[managerIndex] = 0.6f;
                }

                managerStatString1[managerIndex] = "全部运输速度 x" + (1 + managerGlobalShipSpeed[managerIndex]);
            }
            else if(manager2ndBuffInt[managerIndex] == 2)
            {
                if (managerLevel[managerIndex] == 3)
                {
                    managerGlobalCargo[managerIndex] = 0.10f;
                }
                else if (managerLevel[managerIndex] == 4)
                {
                    managerGlobalCargo[managerIndex] = 0.2f;
                }
                else if (managerLevel[managerIndex] == 5)
                {
                    managerGlobalCargo[managerIndex] = 0.4f;
                }
                else
                {
                    managerGlobalCargo[managerIndex] = 0.6f;
                }

                managerStatString1[managerIndex] = "全部货物 x" + (1 + managerGlobalCargo[managerIndex]);
            }
            else if (manager2ndBuffInt[managerIndex] == 3)
            {
                if (managerLevel[managerIndex] == 3)
                {
                    managerGlobalSmeltSpeed[managerIndex] = 0.05f;
                }
                else if (managerLevel[managerIndex] == 4)
                {
                    managerGlobalSmeltSpeed[managerIndex] = 0.1f;
                }
                else if (managerLevel[managerIndex] == 5)
                {
                    managerGlobalSmeltSpeed[managerIndex] = 0.2f;
                }
                else
                {
                    managerGlobalSmeltSpeed[managerIndex] = 0.4f;
                }

                managerStatString1[managerIndex] = "全部冶炼速度 x" + (1 + managerGlobalSmeltSpeed[managerIndex]);
            }
            else if (manager2ndBuffInt[managerIndex] == 4)
            {
                if (managerLevel[managerIndex] == 3)
                {
                    managerGlobalCraftSpeed[managerIndex] = 0.05f;
                }
                else if (managerLevel[managerIndex] == 4)
                {
                    managerGlobalCraftSpeed[managerIndex] = 0.1f;
                }
                else if (managerLevel[managerIndex] == 5)
                {
                    managerGlobalCraftSpeed[managerIndex] = 0.2f;
                }
                else
                {
                    managerGlobalCraftSpeed[managerIndex] = 0.4f;
                }

                managerStatString1[managerIndex] = "全部工艺速度 x" + (1 + managerGlobalCraftSpeed[managerIndex]);
            }
        }

        //finally calls the function that checks globals
        CalculateManagerGlobalBuffs();
    }

    /// <summary>
    /// Rebuilds the five global totals from scratch on each call. A manager contributes only when
    /// owned, at level 3 or more, and active on a planet.
    /// </summary>
    public void CalculateManagerGlobalBuffs()
    {
        float mineRateTotal = 0;
        float shipSpeedTotal = 0;
        float cargoTotal = 0;
        float smeltingSpeedTotal = 0;
        float craftingSpeedTotal = 0;

        //Calculates number present - One for each buff
        for(int i = 0; i < managerOwnedBool.Length; i++)
        {
            if(managerOwnedBool[i] == true && managerLevel[i] >= 3)
            {
                //If yes check which buff and if it's on
                if (manager2ndBuffInt[i] == 0 && managerActiveBool[i])
                {
                    mineRateTotal += managerGlobalMineRate[i];
                }
                else if (manager2ndBuffInt[i] == 1 && managerActiveBool[i])
                {
                    shipSpeedTotal += managerGlobalShipSpeed[i];
                }
                else if (manager2ndBuffInt[i] == 2 && managerActiveBool[i])
                {
                    cargoTotal += managerGlobalCargo[i];
                }
                else if (manager2ndBuffInt[i] == 3 && managerActiveBool[i])
                {
                    smeltingSpeedTotal += managerGlobalSmeltSpeed[i];
                }
                else if (manager2ndBuffInt[i] == 4 && managerActiveBool[i])
                {
                    craftingSpeedTotal += managerGlobalCraftSpeed[i];
                }
            }
        }

        //Sets the totals above to the real totals
        managerGlobalMineRateTotal = mineRateTotal;
        managerGlobalShipSpeedTotal = shipSpeedTotal;
        managerGlobalCargoTotal = cargoTotal;
        managerGlobalSmeltSpeedTotal = smeltingSpeedTotal;
        managerGlobalCraftSpeedTotal = craftingSpeedTotal;
    }

    /// <summary>
    /// Recounts managersOwned and recalculates every owned slot. It leaves
    /// IntSelect.managerSelectInt pointing at the last owned slot.
    /// </summary>
    public void CalculateManagerStatsAll()
    {
        managersOwned = 0;

        for (int i = 0; i < managerOwnedBool.Length; i++)
        {
            if (managerOwnedBool[i])
            {
                IntSelect.managerSelectInt = i;

                managersOwned++;

                CalculateManagerStats();
            }
        }
    }

    /// <summary>
    /// Places the selected manager on the selected planet, or unassigns it when the panel was
    /// opened from an assigned manager. Either way it then recalculates all stats and the planet
    /// values.
    /// </summary>
    public void ManagerAssign()
    {
        if (!managerDetailPanelOpenedFromAssignedManager)
        {
            // The planet already has a manager, so that manager is unassigned first, with the swap
            // flag set so the full recalculation runs only once, at the end of this method.
            if (planets.managerAssignedBool[IntSelect.planetSelectInt])
            {
                Debug.Log("Check");

                managerSwapBool = true;

                ManagerUnassign();
            }

            // The planet's flag and index are written alongside the manager's planet index and
            // active flag, so each side can find the other.
            planets.managerAssignedBool[IntSelect.planetSelectInt] = true;
            planets.managerAssignedInt[IntSelect.planetSelectInt] = IntSelect.managerSelectInt;
            managerPlanetInt[IntSelect.managerSelectInt] = IntSelect.planetSelectInt;

            managerActiveBool[IntSelect.managerSelectInt] = true;

            // Recounted after the flag changes so currentSlots includes this planet.
            CalculateSlots();

            if (uiManager.managerDetailPanelOpenBool)
            {
                uiManager.ManagerDetailPanelClose();
            }

            uiManager.ManagerPanelOpen();

            uiManager.managerAssignedTile.SetActive(true);

            // The planet upgrade displays are refreshed only if that panel is open.
            if (uiManager.planetPanelOpenBool)
            {
                uiManager.PlanetManagerInfoUpdate();
                uiManager.MiningSpeedUpgradeUpdate();
                uiManager.TravelSpeedUpgradeUpdate();
                uiManager.CargoUpgradeUpdate();
            }

            uiManager.managerAssignedSpaceIconObject[IntSelect.planetSelectInt].SetActive(true);
        }
        else
        {
            ManagerUnassign();
        }

        // Runs after the active flags change, because the global buff totals count only active
        // managers.
        CalculateManagerStatsAll();
        planets.AllPlanetCalcs();
        planets.CalculateAllSecondsToCompleteTrips();
        planets.PlanetMaxSpeedCheckAll();
    }

    /// <summary>
    /// Frees the selected planet and deactivates whichever manager it held, found through
    /// planets.managerAssignedInt. That index is left in place and only the flag is cleared.
    /// </summary>
    public void ManagerUnassign()
    {
        planets.managerAssignedBool[IntSelect.planetSelectInt] = false;

        managerActiveBool[planets.managerAssignedInt[IntSelect.planetSelectInt]] = false;

        uiManager.managerAssignedTile.SetActive(false);

        CalculateSlots();

        if (uiManager.managerDetailPanelOpenBool)
        {
            uiManager.ManagerDetailPanelClose();
        }

        uiManager.ManagerPanelOpen();

        if (uiManager.planetPanelOpenBool)
        {
            uiManager.PlanetManagerInfoUpdate();
            uiManager.MiningSpeedUpgradeUpdate();
            uiManager.TravelSpeedUpgradeUpdate();
            uiManager.CargoUpgradeUpdate();
        }

        uiManager.managerAssignedSpaceIconObject[IntSelect.planetSelectInt].SetActive(false);

        // During a swap, ManagerAssign runs the full stats recalculation itself afterwards.
        if (!managerSwapBool)
        {
            CalculateManagerStatsAll();
        }

        planets.AllPlanetCalcs();

        // Reset here so the next plain unassign recalculates normally.
        managerSwapBool = false;

        planets.CalculateAllSecondsToCompleteTrips();
        planets.PlanetMaxSpeedCheckAll();
    }

    //Calculates the amount of managers currently assigned
    public void CalculateSlots()
    {
        currentSlots = 0;
        for (int i = 0; i < planets.managerAssignedBool.Length; i++)
        {
            if (planets.managerAssignedBool[i])
            {
                currentSlots++;
            }
        }
    }

    /// <summary>
    /// Spends the current slotIncreasePrice and adds one slot, then returns to whichever manager
    /// panel was in use.
    /// </summary>
    public void SlotsIncrease()
    {
        homebase.darkMatter -= slotIncreasePrice;
        uiManager.DarkMatterUpdate();
        maxSlots++;
        uiManager.ManagerSlotPanelClose();
        if (uiManager.managerRecruitPanelOpenBool)
        {
            uiManager.ManagerRecruitPanelOpen();
        }
        else
        {
            uiManager.ManagerPanelOpen();
        }

        UnityAnalytic.Instance.ManagerSlotIncrease();
    }

    /// <summary>
    /// Price grows with the slot count. For example, with 3 slots the next one costs 150.
    /// </summary>
    public void SlotsIncreasePriceCalc()
    {
        slotIncreasePrice = maxSlots * 50;
    }

    /// <summary>
    /// Starts the coroutine by its string name, so that name must match the method below exactly.
    /// </summary>
    public void PromoteManager()
    {
        StartCoroutine("PromoteManagerFunction");
    }

    /// <summary>
    /// Raises the selected manager one level, removes the managers flagged in
    /// promoteManagerSelectBool, recalculates, and after a one-second wait reopens the detail panel
    /// and reports the new level.
    /// </summary>
    public IEnumerator PromoteManagerFunction()
    {
        managersPromoted++;

        // Copies the promote target into the shared selection because CalculateManagerStats and
        // Initial2ndBuffAssign read IntSelect.managerSelectInt.
        IntSelect.managerSelectInt = IntSelect.managerPromoteSelectInt;

        uiManager.ManagerPromotePanelClose();

        uiManager.ManagerDetailPanelOpen();

        //Level up manager
        managerLevel[IntSelect.managerPromoteSelectInt]++;

        // A second buff is rolled only when the level reaches exactly 3, so a manager keeps its
        // buff through later promotions.
        if (managerLevel[IntSelect.managerSelectInt] == 3)
        {
            Initial2ndBuffAssign();
        }

        //Remove the managers from the roster
        for (int i = 0; i < promoteManagerSelectBool.Length; i++)
        {
            if (promoteManagerSelectBool[i])
            {
                //Unassign the manager from their planet if they are currently active
                if (managerActiveBool[i])
                {
                    planets.managerAssignedBool[managerPlanetInt[i]] = false;
                    uiManager.managerAssignedSpaceIconObject[managerPlanetInt[i]].SetActive(false);
                    managerActiveBool[i] = false;
                }

                managerOwnedBool[i] = false;
            }
        }
        // The owned count drops by a fixed three here rather than by the number of flags set.
        managersOwned -= 3;

        CalculateManagerStats();
        // The slots are recounted and, as in DiscardManager, the planets are recalculated with the
        // new roster.
        CalculateSlots();
        planets.AllPlanetCalcs();
        planets.CalculateAllSecondsToCompleteTrips();
        planets.PlanetMaxSpeedCheckAll();

        if (managerLevel[IntSelect.managerPromoteSelectInt] > highestLevelManagerOwnedOnce)
        {
            highestLevelManagerOwnedOnce = managerLevel[IntSelect.managerPromoteSelectInt];
        }

        // WaitForSeconds uses scaled time. The panel is opened once before the level change and
        // again after this wait.
        yield return new WaitForSeconds(1);

        uiManager.ManagerDetailPanelOpen();
        uiManager.managerPromotedTextObject.SetActive(true);

        achievements.GooglePlayAchievementsCheck();

        // Reports the promotion by the new level. Levels outside 2 to 6 send no report.
        if (managerLevel[IntSelect.managerPromoteSelectInt] == 2)
        {
            UnityAnalytic.Instance.ManagerPromote2();
        }
        else if (managerLevel[IntSelect.managerPromoteSelectInt] == 3)
        {
            UnityAnalytic.Instance.ManagerPromote3();
        }
        else if (managerLevel[IntSelect.managerPromoteSelectInt] == 4)
        {
            UnityAnalytic.Instance.ManagerPromote4();
        }
        else if (managerLevel[IntSelect.managerPromoteSelectInt] == 5)
        {
            UnityAnalytic.Instance.ManagerPromote5();
        }
        else if (managerLevel[IntSelect.managerPromoteSelectInt] == 6)
        {
            UnityAnalytic.Instance.ManagerPromote6();
        }
    }

    /// <summary>
    /// Removes the selected manager. If it is on a planet, the planet is freed and its icon hidden
    /// first, using managerPlanetInt before the active flag is cleared.
    /// </summary>
    public void DiscardManager()
    {
        if (managerActiveBool[IntSelect.managerSelectInt])
        {
            planets.managerAssignedBool[managerPlanetInt[IntSelect.managerSelectInt]] = false;
            uiManager.managerAssignedSpaceIconObject[managerPlanetInt[IntSelect.managerSelectInt]].SetActive(false);
        }

        managerOwnedBool[IntSelect.managerSelectInt] = false;
        managerActiveBool[IntSelect.managerSelectInt] = false;
        managersOwned--;
        // As in ManagerUnassign, the global buffs and the planets are recalculated without the
        // manager.
        CalculateManagerGlobalBuffs();
        planets.AllPlanetCalcs();
        planets.CalculateAllSecondsToCompleteTrips();
        planets.PlanetMaxSpeedCheckAll();

        uiManager.ManagerDiscardClose();

        uiManager.ManagerDetailPanelClose();

        uiManager.ManagerPanelOpen();
    }

    /// <summary>
    /// Syncs each unlocked planet's manager icon with its assigned flag. Planets at or beyond
    /// homebase.planetsUnlocked are skipped.
    /// </summary>
    public void ManagerSpaceIconCheck()
    {
        for (int i = 0; i < homebase.planetsUnlocked; i++)
        {
            if (planets.managerAssignedBool[i])
            {
                uiManager.managerAssignedSpaceIconObject[i].SetActive(true);
            }
            else
            {
                uiManager.managerAssignedSpaceIconObject[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Selects the manager on the selected planet and sets the flags that make ManagerAssign act as
    /// an unassign for this panel.
    /// </summary>
    public void ManagerDetailOpenFromAssignedManager()
    {
        IntSelect.managerSelectInt = planets.managerAssignedInt[IntSelect.planetSelectInt];
        managerDetailPanelOpenedFromAssignedManager = true;
        managerDetailPanelOpenedFromNewManager = false;
        uiManager.ManagerDetailPanelOpen();
    }

    /// <summary>
    /// Grants a level-3 manager in the first free slot at no cost, without touching the hire
    /// counters. Because the level is 3, the first-manager overrides in AssignManagerDetails do not
    /// apply.
    /// </summary>
    public void ManagerUnlock3Star()
    {
        tempBool = false;

        for (int i = 0; i < managerOwnedBool.Length; i++)
        {
            if (!managerOwnedBool[i] && !tempBool)
            {
                managerSlotInt = i;
                tempBool = true;
            }
        }

        managerLevel[managerSlotInt] = 3;

        AssignManagerDetails();

        if (managerLevel[managerSlotInt] > highestLevelManagerOwnedOnce)
        {
            highestLevelManagerOwnedOnce = managerLevel[managerSlotInt];
        }
    }

    /// <summary>
    /// Counts managers whose active flag is set. Normally this matches CalculateSlots, which counts
    /// the planets' assigned flags instead.
    /// </summary>
    public void ManagersCurrentlyAssignedCalc()
    {
        managersCurrentlyAssigned = 0;

        for (int i = 0; i < managerActiveBool.Length; i++)
        {
            if (managerActiveBool[i])
            {
                managersCurrentlyAssigned++;
            }
        }
    }
}
