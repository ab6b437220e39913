/*
 * Holds the table of research projects and applies the effect of buying one. Start fills parallel
 * per-project arrays: names, descriptions, up to three resource ids with base counts, and up to
 * three prerequisite projects. ProjectCostCalcAll then scales the base counts by a prestige factor
 * into effective costs. ProjectUnlock works on the index in the static IntSelect.projectSelectInt:
 * it deducts the costs from homebase, marks the project unlocked and recomputes which projects are
 * available. It then dispatches to a per-project routine that switches on UI, restarts timers or
 * triggers recalculations in the other systems. The project index is the shared key across the
 * arrays, so entries must stay aligned by index.
 */
using UnityEngine;
using UnityEngine.UI;
public class Projects : MonoBehaviour
{
    [HideInInspector]
    public float[,] resourceCountRequired = new float[80, 3];
    [HideInInspector]
    public float[,] resourceCountRequiredBase = new float[80, 3];
    [HideInInspector]
    public int[,] resourceNumber = new int[80, 3];
    [HideInInspector]
    public int[,] projectDependency = new int[80, 3];
    [HideInInspector]
    public int highestProjectUnlocked;

    /// <summary>
    /// Scene references used by the unlock routines. None of them is null-checked in this class, so
    /// every one that a routine touches must be assigned in the inspector before that routine runs.
    /// </summary>
    public Homebase homebase;
    public UIManager uiManager;
    public Planets planets;
    public Sounds sounds;
    public Shipments shipments;
    public Rovers rovers;
    public Managers managers;
    public Smelting smelting;
    public Crafting crafting;
    public Colonize colonize;
    public Prestige prestige;
    public Achievements achievements;
    public Tasks tasks;
    public Dialogue dialogue;
    public Beacon beacon;

    [TextArea]
    public string[] projectName;
    [TextArea]
    public string[] projectDescription;
    /// <summary>
    /// Number of cost slots in use for each project (1 to 3), and the bound for the cost loops. Its
    /// length must cover every index below projectUnlockedBool.Length, because ProjectCostCalcAll
    /// iterates that far.
    /// </summary>
    public int[] resourcesRequired;
    /// <summary>
    /// Whether a project is offered for purchase. The main loop of DetermineAvailableProjects only
    /// turns entries from false to true; the one exception is project 2, which is forced back to
    /// false while project 0 is locked.
    /// </summary>
    public bool[] projectAvailableBool;
    /// <summary>
    /// Whether a project has been bought. Its length serves as the project count in
    /// ProjectCostCalcAll and HighestProjectUnlockedCalc, so it must not exceed the 80 rows of the
    /// cost tables.
    /// </summary>
    public bool[] projectUnlockedBool;

    public Sprite[] projectCornerSprite;
	public Image projectDetailCornerImage;
	public GameObject projectDetailCornerImageObject;
    public int a, b;

    // Start is called before the first frame update
    void Start()
    {
        // Each block defines one project: name, description, number of cost slots, then the
        // resource id and base count for each slot, then the prerequisites. Project 0 lists
        // project 1 as its prerequisite, but DetermineAvailableProjects also makes it available
        // once project 3 is unlocked, so either path opens it.
        projectName[0] = "熔炉";
        projectDescription[0] = "把矿石提炼成更有价值的材料";
        resourcesRequired[0] = 2;
        resourceNumber[0, 0] = 0;
        resourceNumber[0, 1] = 1;
        // Worked example of scaling: with prestigeRewardBenefit[6] at 1.5, this 600 becomes
        // round(600 / 1.5) = 400 in resourceCountRequired, and the 250 below becomes round(166.67)
        // = 167.
        resourceCountRequiredBase[0, 0] = 600;
        resourceCountRequiredBase[0, 1] = 250;
        projectDependency[0, 0] = 1;

        projectName[1] = "望远镜 1";
        projectDescription[1] = "将视野扩展到另外3个行星";
        resourcesRequired[1] = 2;
        resourceNumber[1, 0] = 1;
        resourceNumber[1, 1] = 30;
        resourceCountRequiredBase[1, 0] = 1500;
        resourceCountRequiredBase[1, 1] = 5;
        // Telescopes form a chain. Telescope 1 needs project 15, then 4 needs 1, 9 needs 4, 10
        // needs 9, 11 needs 10 and 26 needs 11. After that, 27 to 29 and 37 to 46 each need the
        // one before, with 37 following 29.
        projectDependency[1, 0] = 15;

        projectName[2] = "工艺品制造机";
        projectDescription[2] = "用原材料制作物品";
        resourcesRequired[2] = 2;
        resourceNumber[2, 0] = 2;
        resourceNumber[2, 1] = 31;
        resourceCountRequiredBase[2, 0] = 5000;
        resourceCountRequiredBase[2, 1] = 5;
        // This 0 counts as no prerequisite. Availability of project 2 comes from the special case
        // that ties it to project 0 being unlocked.
        projectDependency[2, 0] = 0;

        projectName[3] = "小行星矿工";
        projectDescription[3] = "在小行星上开采矿石的能力";
        resourcesRequired[3] = 2;
        resourceNumber[3, 0] = 0;
        resourceNumber[3, 1] = 1;
        resourceCountRequiredBase[3, 0] = 400;
        resourceCountRequiredBase[3, 1] = 100;
        // Project 3 has no real prerequisite either; DetermineAvailableProjects marks it available
        // on every call regardless of other flags.
        projectDependency[3, 0] = 0;

        projectName[4] = "望远镜 2";
        projectDescription[4] = "将视野扩展到另外3个行星";
        resourcesRequired[4] = 2;
        resourceNumber[4, 0] = 32;
        resourceNumber[4, 1] = 3;
        resourceCountRequiredBase[4, 0] = 10;
        resourceCountRequiredBase[4, 1] = 500;
        projectDependency[4, 0] = 1;

        projectName[5] = "方舟装运";
        projectDescription[5] = "解锁方舟面板，允许你进行装运获得大量现金";
        // First project with all three cost slots in use. Projects 5, 6 and 7 form a chain (6
        // needs 5, 7 needs 6), and ProjectUnlock has no branch for any of them, so buying them
        // runs only its shared steps.
        resourcesRequired[5] = 3;
        resourceNumber[5, 0] = 70;
        resourceNumber[5, 1] = 72;
        resourceNumber[5, 2] = 73;
        resourceCountRequiredBase[5, 0] = 25;
        resourceCountRequiredBase[5, 1] = 5;
        resourceCountRequiredBase[5, 2] = 1;
        projectDependency[5, 0] = 4;

        projectName[6] = "方舟装运 2";
        projectDescription[6] = "解锁额外的方舟装运空位";
        resourcesRequired[6] = 3;
        resourceNumber[6, 0] = 74;
        resourceNumber[6, 1] = 75;
        resourceNumber[6, 2] = 76;
        resourceCountRequiredBase[6, 0] = 25;
        resourceCountRequiredBase[6, 1] = 5;
        resourceCountRequiredBase[6, 2] = 1;
        projectDependency[6, 0] = 5;

        projectName[7] = "方舟装运 3";
        projectDescription[7] = "解锁额外的方舟装运空位";
        resourcesRequired[7] = 3;
        resourceNumber[7, 0] = 77;
        resourceNumber[7, 1] = 78;
        resourceNumber[7, 2] = 79;
        resourceCountRequiredBase[7, 0] = 25;
        resourceCountRequiredBase[7, 1] = 5;
        resourceCountRequiredBase[7, 2] = 1;
        projectDependency[7, 0] = 6;

        projectName[8] = "货运逻辑";
        projectDescription[8] = "即使不是最有价值的矿石也可以优先拾取的能力";
        resourcesRequired[8] = 2;
        resourceNumber[8, 0] = 34;
        resourceNumber[8, 1] = 75;
        resourceCountRequiredBase[8, 0] = 10;
        resourceCountRequiredBase[8, 1] = 3;
        // Project 8 becomes available from project 10, the fourth telescope. Its ProjectUnlock
        // branch only sets its own unlocked flag.
        projectDependency[8, 0] = 10;

        projectName[9] = "望远镜 3";
        projectDescription[9] = "将视野扩展到另外3个行星";
        resourcesRequired[9] = 2;
        resourceNumber[9, 0] = 71;
        resourceNumber[9, 1] = 33;
        resourceCountRequiredBase[9, 0] = 10;
        resourceCountRequiredBase[9, 1] = 15;
        projectDependency[9, 0] = 4;

        projectName[10] = "望远镜 4";
        projectDescription[10] = "将视野扩展到另外3个行星";
        resourcesRequired[10] = 2;
        resourceNumber[10, 0] = 73;
        resourceNumber[10, 1] = 34;
        resourceCountRequiredBase[10, 0] = 5;
        resourceCountRequiredBase[10, 1] = 20;
        projectDependency[10, 0] = 9;

        projectName[11] = "望远镜 5";
        projectDescription[11] = "将视野扩展到另外3个行星";
        resourcesRequired[11] = 2;
        resourceNumber[11, 0] = 75;
        resourceNumber[11, 1] = 36;
        resourceCountRequiredBase[11, 0] = 3;
        resourceCountRequiredBase[11, 1] = 10;        
        projectDependency[11, 0] = 10;

        projectName[12] = "探测车";
        projectDescription[12] = "扫描行星寻找高价值物品的能力";
        // Single-slot project: only slot 0 is set, so slots 1 and 2 keep resource id 0 with a
        // count of 0 and are skipped by the cost and value loops.
        resourcesRequired[12] = 1;
        resourceNumber[12, 0] = 70;
        resourceCountRequiredBase[12, 0] = 10;
        projectDependency[12, 0] = 3;

        projectName[13] = "探测车 2";
        projectDescription[13] = "解锁第二辆探测车";
        resourcesRequired[13] = 2;
        resourceNumber[13, 0] = 36;
        resourceNumber[13, 1] = 75;
        resourceCountRequiredBase[13, 0] = 10;
        resourceCountRequiredBase[13, 1] = 5;
        // Rover chain: 12 needs the asteroid miner (3), 13 needs 12 and 14 needs 13. Project 22
        // later needs telescope 11 and project 23 needs 22.
        projectDependency[13, 0] = 12;

        projectName[14] = "探测车 3";
        projectDescription[14] = "解锁第三辆探测车";
        resourcesRequired[14] = 2;
        resourceNumber[14, 0] = 41;
        resourceNumber[14, 1] = 80;
        resourceCountRequiredBase[14, 0] = 10;
        resourceCountRequiredBase[14, 1] = 5;
        projectDependency[14, 0] = 13;

        projectName[15] = "管理";
        projectDescription[15] = "雇佣并向行星指派管理者";
        resourcesRequired[15] = 2;
        resourceNumber[15, 0] = 0;
        resourceNumber[15, 1] = 1;
        resourceCountRequiredBase[15, 0] = 400;
        resourceCountRequiredBase[15, 1] = 50;
        projectDependency[15, 0] = 1;

        projectName[16] = "高级熔炉";
        projectDescription[16] = "所有熔炼速度 x 1.20";
        resourcesRequired[16] = 2;
        resourceNumber[16, 0] = 74;
        resourceNumber[16, 1] = 34;
        resourceCountRequiredBase[16, 0] = 3;
        resourceCountRequiredBase[16, 1] = 10;
        // Like project 2, this 0 leaves project 16 to the special case in
        // DetermineAvailableProjects that opens it once project 0 is unlocked.
        projectDependency[16, 0] = 0;

        projectName[17] = "高级工艺制造";
        projectDescription[17] = "所有工艺品制造速度 x 1.20";
        resourcesRequired[17] = 2;
        resourceNumber[17, 0] = 76;
        resourceNumber[17, 1] = 36;
        resourceCountRequiredBase[17, 0] = 5;
        resourceCountRequiredBase[17, 1] = 50;
        projectDependency[17, 0] = 2;

        projectName[18] = "高级开采";
        projectDescription[18] = "所有行星开采率 x 1.25";
        resourcesRequired[18] = 2;
        resourceNumber[18, 0] = 72;
        resourceNumber[18, 1] = 34;
        resourceCountRequiredBase[18, 0] = 5;
        resourceCountRequiredBase[18, 1] = 20;
        // Mining upgrades branch from project 12: 19 and 20 both need 18, 34 needs either 19 or
        // 20, and 35 and 36 both need 34.
        projectDependency[18, 0] = 12;

        projectName[19] = "高级飞船推进器";
        projectDescription[19] = "所有飞船运输速度 x 1.25";
        resourcesRequired[19] = 2;
        resourceNumber[19, 0] = 74;
        resourceNumber[19, 1] = 36;
        resourceCountRequiredBase[19, 0] = 2;
        resourceCountRequiredBase[19, 1] = 10;
        projectDependency[19, 0] = 18;

        projectName[20] = "高级货厢";
        projectDescription[20] = "所有飞船运货量 x 1.25";
        resourcesRequired[20] = 2;
        resourceNumber[20, 0] = 73;
        resourceNumber[20, 1] = 35;
        resourceCountRequiredBase[20, 0] = 5;
        resourceCountRequiredBase[20, 1] = 25;
        projectDependency[20, 0] = 18;

        projectName[21] = "殖民地";
        projectDescription[21] = "完成行星请求进行殖民并获得加成";
        resourcesRequired[21] = 2;
        resourceNumber[21, 0] = 30;
        resourceNumber[21, 1] = 31;
        resourceCountRequiredBase[21, 0] = 20;
        resourceCountRequiredBase[21, 1] = 10;
        // Colonization (21) needs project 15. Projects 25 and 30 both need 21, 31 needs 30, and 50
        // needs either 25 or 30.
        projectDependency[21, 0] = 15;

        projectName[22] = "探测车高级逻辑";
        projectDescription[22] = "解锁一个额外的扫描任务选择";
        // Three-slot cost; the costs of all three slots are deducted and all three are added to
        // the galaxy value total in ProjectUnlock.
        resourcesRequired[22] = 3;
        resourceNumber[22, 0] = 37;
        resourceNumber[22, 1] = 72;
        resourceNumber[22, 2] = 76;
        resourceCountRequiredBase[22, 0] = 20;
        resourceCountRequiredBase[22, 1] = 20;
        resourceCountRequiredBase[22, 2] = 10;
        projectDependency[22, 0] = 11;

        projectName[23] = "探测车扫描模块";
        projectDescription[23] = "+5% 探测车找到所有奖励的机会";
        resourcesRequired[23] = 2;
        resourceNumber[23, 0] = 34;
        resourceNumber[23, 1] = 78;
        resourceCountRequiredBase[23, 0] = 100;
        resourceCountRequiredBase[23, 1] = 1;
        // ProjectUnlock has no branch for project 23, so unlocking it runs only the shared steps.
        projectDependency[23, 0] = 22;

        projectName[24] = "市场洞察";
        projectDescription[24] = "预测即将发生的市场变化的能力";
        resourcesRequired[24] = 2;
        resourceNumber[24, 0] = 35;
        resourceNumber[24, 1] = 73;
        resourceCountRequiredBase[24, 0] = 20;
        resourceCountRequiredBase[24, 1] = 10;
        projectDependency[24, 0] = 10;

        projectName[25] = "殖民化效率";
        projectDescription[25] = "殖民花费的资源减少20%";
        resourcesRequired[25] = 2;
        resourceNumber[25, 0] = 35;
        resourceNumber[25, 1] = 73;
        resourceCountRequiredBase[25, 0] = 15;
        resourceCountRequiredBase[25, 1] = 10;
        projectDependency[25, 0] = 21;

        projectName[26] = "望远镜 6";
        projectDescription[26] = "将视野扩展到另外3个行星";
        resourcesRequired[26] = 2;
        resourceNumber[26, 0] = 77;
        resourceNumber[26, 1] = 37;
        resourceCountRequiredBase[26, 0] = 3;
        resourceCountRequiredBase[26, 1] = 25;
        projectDependency[26, 0] = 11;

        projectName[27] = "望远镜 7";
        projectDescription[27] = "将视野扩展到另外3个行星";
        resourcesRequired[27] = 2;
        resourceNumber[27, 0] = 79;
        resourceNumber[27, 1] = 39;
        resourceCountRequiredBase[27, 0] = 3;
        resourceCountRequiredBase[27, 1] = 20;
        projectDependency[27, 0] = 26;

        projectName[28] = "望远镜 8";
        projectDescription[28] = "将视野扩展到另外3个行星";
        resourcesRequired[28] = 2;
        resourceNumber[28, 0] = 80;
        resourceNumber[28, 1] = 40;
        resourceCountRequiredBase[28, 0] = 3;
        resourceCountRequiredBase[28, 1] = 10;
        projectDependency[28, 0] = 27;

        projectName[29] = "望远镜 9";
        projectDescription[29] = "将视野扩展到另外3个行星";
        resourcesRequired[29] = 2;
        resourceNumber[29, 0] = 81;
        resourceNumber[29, 1] = 41;
        resourceCountRequiredBase[29, 0] = 3;
        resourceCountRequiredBase[29, 1] = 10;
        projectDependency[29, 0] = 28;

        projectName[30] = "殖民侦察";
        projectDescription[30] = "将可用的最大殖民任务从3增加到4";
        resourcesRequired[30] = 1;
        resourceNumber[30, 0] = 71;
        resourceCountRequiredBase[30, 0] = 15;
        projectDependency[30, 0] = 21;

        projectName[31] = "殖民高级侦查";
        projectDescription[31] = "将可用的最大殖民任务从4增加到5";
        resourcesRequired[31] = 1;
        resourceNumber[31, 0] = 35;
        resourceCountRequiredBase[31, 0] = 40;
        projectDependency[31, 0] = 30;    

        projectName[32] = "熔炼效率";
        projectDescription[32] = "降低所有熔炉所需原料20%";
        resourcesRequired[32] = 1;
        resourceNumber[32, 0] = 37;
        resourceCountRequiredBase[32, 0] = 200;
        // Efficiency upgrades build on the advanced ones: 32 and 51 need 16, while 33 and 52 need
        // 17. Project 53 needs 51 or 32, and 54 needs 52 or 33.
        projectDependency[32, 0] = 16;

        projectName[33] = "制造效率";
        projectDescription[33] = "降低所有工艺品制造机所需原料20%";
        resourcesRequired[33] = 1;
        resourceNumber[33, 0] = 79;
        resourceCountRequiredBase[33, 0] = 40;
        projectDependency[33, 0] = 17;

        projectName[34] = "优质开采";
        projectDescription[34] = "所有行星开采率 x 1.25";
        resourcesRequired[34] = 2;
        resourceNumber[34, 0] = 80;
        resourceNumber[34, 1] = 39;
        resourceCountRequiredBase[34, 0] = 10;
        resourceCountRequiredBase[34, 1] = 25;
        projectDependency[34, 0] = 19;
        // Second prerequisite slot. With either 19 or 20 unlocked, project 34 becomes available,
        // because DetermineAvailableProjects stops testing slots once the flag is true.
        projectDependency[34, 1] = 20;

        projectName[35] = "优质推进器";
        projectDescription[35] = "所有飞船运输速度x 1.25";
        resourcesRequired[35] = 1;
        resourceNumber[35, 0] = 81;
        resourceCountRequiredBase[35, 0] = 4;
        projectDependency[35, 0] = 34;

        projectName[36] = "优质货厢";
        projectDescription[36] = "所有飞船运货量x 1.25";
        resourcesRequired[36] = 1;
        resourceNumber[36, 0] = 40;
        resourceCountRequiredBase[36, 0] = 50;
        projectDependency[36, 0] = 34;

        projectName[37] = "望远镜 10";
        projectDescription[37] = "将视野扩展到另外3个行星";
        resourcesRequired[37] = 2;
        resourceNumber[37, 0] = 82;
        resourceNumber[37, 1] = 42;
        resourceCountRequiredBase[37, 0] = 3;
        resourceCountRequiredBase[37, 1] = 10;
        projectDependency[37, 0] = 29;

        projectName[38] = "望远镜 11";
        projectDescription[38] = "将视野扩展到另外3个行星";
        resourcesRequired[38] = 2;
        resourceNumber[38, 0] = 83;
        resourceNumber[38, 1] = 43;
        resourceCountRequiredBase[38, 0] = 3;
        resourceCountRequiredBase[38, 1] = 10;
        projectDependency[38, 0] = 37;

        projectName[39] = "望远镜 12";
        projectDescription[39] = "将视野扩展到另外3个行星";
        resourcesRequired[39] = 2;
        resourceNumber[39, 0] = 84;
        resourceNumber[39, 1] = 44;
        resourceCountRequiredBase[39, 0] = 3;
        resourceCountRequiredBase[39, 1] = 10;
        projectDependency[39, 0] = 38;

        projectName[40] = "望远镜 13";
        projectDescription[40] = "将视野扩展到另外3个行星";
        resourcesRequired[40] = 2;
        resourceNumber[40, 0] = 86;
        resourceNumber[40, 1] = 45;
        resourceCountRequiredBase[40, 0] = 3;
        resourceCountRequiredBase[40, 1] = 10;
        projectDependency[40, 0] = 39;

        projectName[41] = "望远镜 14";
        projectDescription[41] = "将视野扩展到另外3个行星";
        resourcesRequired[41] = 2;
        resourceNumber[41, 0] = 88;
        resourceNumber[41, 1] = 46;
        resourceCountRequiredBase[41, 0] = 3;
        resourceCountRequiredBase[41, 1] = 10;
        projectDependency[41, 0] = 40;

        projectName[42] = "望远镜 15";
        projectDescription[42] = "将视野扩展到另外3个行星";
        resourcesRequired[42] = 2;
        resourceNumber[42, 0] = 83;
        resourceNumber[42, 1] = 47;
        resourceCountRequiredBase[42, 0] = 3;
        resourceCountRequiredBase[42, 1] = 10;
        projectDependency[42, 0] = 41;

        projectName[43] = "望远镜 16";
        projectDescription[43] = "将视野扩展到另外3个行星";
        resourcesRequired[43] = 2;
        resourceNumber[43, 0] = 83;
        resourceNumber[43, 1] = 48;
        resourceCountRequiredBase[43, 0] = 3;
        resourceCountRequiredBase[43, 1] = 10;
        projectDependency[43, 0] = 42;

        projectName[44] = "望远镜 17";
        projectDescription[44] = "将视野扩展到另外3个行星";
        resourcesRequired[44] = 2;
        resourceNumber[44, 0] = 83;
        resourceNumber[44, 1] = 49;
        resourceCountRequiredBase[44, 0] = 3;
        resourceCountRequiredBase[44, 1] = 10;
        projectDependency[44, 0] = 43;

        projectName[45] = "望远镜 18";
        projectDescription[45] = "将视野扩展到另外3个行星";
        resourcesRequired[45] = 2;
        resourceNumber[45, 0] = 83;
        resourceNumber[45, 1] = 50;
        resourceCountRequiredBase[45, 0] = 3;
        resourceCountRequiredBase[45, 1] = 10;
        projectDependency[45, 0] = 44;

        projectName[46] = "望远镜 19";
        projectDescription[46] = "将视野扩展到另外2个行星";
        resourcesRequired[46] = 2;
        resourceNumber[46, 0] = 83;
        resourceNumber[46, 1] = 43;
        resourceCountRequiredBase[46, 0] = 3;
        resourceCountRequiredBase[46, 1] = 10;
        projectDependency[46, 0] = 45;

        projectName[47] = "资源详细信息";
        projectDescription[47] = "添加具有详细资源统计信息的面板。从资源面板访问";
        resourcesRequired[47] = 1;
        resourceNumber[47, 0] = 72;
        resourceCountRequiredBase[47, 0] = 3;
        projectDependency[47, 0] = 4;

        projectName[48] = "小行星精钻";
        projectDescription[48] = "小行星有10%的可能性含有20倍普通含量的合金";
        resourcesRequired[48] = 2;
        resourceNumber[48, 0] = 33;
        resourceNumber[48, 1] = 32;
        resourceCountRequiredBase[48, 0] = 40;
        resourceCountRequiredBase[48, 1] = 80;
        projectDependency[48, 0] = 9;

        projectName[49] = "信标";
        projectDescription[49] = "建造一个为行星群提供加成的信标";
        resourcesRequired[49] = 1;
        resourceNumber[49, 0] = 31;
        resourceCountRequiredBase[49, 0] = 15;
        projectDependency[49, 0] = 1;

        projectName[50] = "殖民地税收优惠";
        projectDescription[50] = "每殖民等级减少行星升级资源5% (开采,速度,运货量)";
        resourcesRequired[50] = 1;
        resourceNumber[50, 0] = 34;
        resourceCountRequiredBase[50, 0] = 60;
        projectDependency[50, 0] = 25;
        // Project 50 opens from either colonization efficiency (25) or colonization scouting (30),
        // whichever is unlocked first.
        projectDependency[50, 1] = 30;

        projectName[51] = "高级合金价值";
        projectDescription[51] = "所有合金价值x1.10";
        resourcesRequired[51] = 2;
        resourceNumber[51, 0] = 75;
        resourceNumber[51, 1] = 35;
        resourceCountRequiredBase[51, 0] = 3;
        resourceCountRequiredBase[51, 1] = 10;
        projectDependency[51, 0] = 16;

        projectName[52] = "高级物品价值";
        projectDescription[52] = "所有物品价值x1.10";
        resourcesRequired[52] = 2;
        resourceNumber[52, 0] = 76;
        resourceNumber[52, 1] = 35;
        resourceCountRequiredBase[52, 0] = 1;
        resourceCountRequiredBase[52, 1] = 5;
        projectDependency[52, 0] = 17;

        projectName[53] = "优质熔炉";
        projectDescription[53] = "所有熔炼速度x1.20";
        resourcesRequired[53] = 3;
        resourceNumber[53, 0] = 41;
        resourceNumber[53, 1] = 40;
        resourceNumber[53, 2] = 39;
        resourceCountRequiredBase[53, 0] = 5;
        resourceCountRequiredBase[53, 1] = 20;
        resourceCountRequiredBase[53, 2] = 50;
        projectDependency[53, 0] = 51;
        projectDependency[53, 1] = 32;

        projectName[54] = "优质工艺制造";
        projectDescription[54] = "所有工艺品制造速度 x1.20";
        resourcesRequired[54] = 3;
        resourceNumber[54, 0] = 82;
        resourceNumber[54, 1] = 81;
        resourceNumber[54, 2] = 80;
        resourceCountRequiredBase[54, 0] = 2;
        resourceCountRequiredBase[54, 1] = 10;
        resourceCountRequiredBase[54, 2] = 20;
        projectDependency[54, 0] = 52;
        projectDependency[54, 1] = 33;

        // Costs are derived only after the whole table is filled. The highest index is then
        // recomputed from whatever projectUnlockedBool holds at this point.
        ProjectCostCalcAll();
        HighestProjectUnlockedCalc();
    }
    /// <summary>
    /// Recomputes each effective cost by dividing its base by prestige.prestigeRewardBenefit[6] and
    /// rounding to the nearest integer; the result is stored back as a float. Call it again
    /// whenever that factor changes. Mathf.RoundToInt sends halves to the even integer, so a base
    /// of 5 with a factor of 2 gives 2, not 3.
    /// </summary>
    public void ProjectCostCalcAll()
    {
        for (int i = 0; i < (projectUnlockedBool.Length); i++)
        {
            // Only the used slots are written, which keeps the unused ones at 0.
            for (int a = 0; a < resourcesRequired[i]; a++)
            {
                resourceCountRequired[i, a] = Mathf.RoundToInt(resourceCountRequiredBase[i, a] / prestige.prestigeRewardBenefit[6]);
            }
        }
    }
    /// <summary>
    /// Buys the project at IntSelect.projectSelectInt; no balance check happens in this method. The
    /// project is marked unlocked before DetermineAvailableProjects runs, so projects that depend
    /// on it appear in the same call. That also happens before the per-project routines, several of
    /// which only trigger recalculations in other systems.
    /// </summary>
    public void ProjectUnlock()
    {
        sounds.Sound0();

        // All three slots are deducted regardless of resourcesRequired, and for unused slots the
        // count is 0, so resource 0 loses nothing. Example: project 0 at a factor of 1 takes 600
        // from resource 0 and 250 from resource 1.
        homebase.resourceCount[resourceNumber[IntSelect.projectSelectInt, 0]] -= resourceCountRequired[IntSelect.projectSelectInt, 0];
        homebase.resourceCount[resourceNumber[IntSelect.projectSelectInt, 1]] -= resourceCountRequired[IntSelect.projectSelectInt, 1];
        homebase.resourceCount[resourceNumber[IntSelect.projectSelectInt, 2]] -= resourceCountRequired[IntSelect.projectSelectInt, 2];

        projectUnlockedBool[IntSelect.projectSelectInt] = true;
        uiManager.ProjectDetailPanelClose();

        DetermineAvailableProjects();
        // ProjectPanelUpdate returns an enumerator, and calling MoveNext directly runs its body up
        // to the first yield right away instead of scheduling it as a coroutine. The checks below
        // are separate ifs, but each compares the same index against a distinct value, so at most
        // one branch matches.
        uiManager.ProjectPanelUpdate().MoveNext();

        // FURNACE
        if (IntSelect.projectSelectInt == 0)
        {
            SmelterUnlock();
        }
        // TELESCOPE 1
        if (IntSelect.projectSelectInt == 1)
        {
            Telescope1Unlock();
        }
        // ASSEMBLY (crafter)
        if (IntSelect.projectSelectInt == 2)
        {
            CrafterUnlock();
        }
        // asteroid miner
        if (IntSelect.projectSelectInt == 3)
        {
            AsteroidMinerUnlock();
        }
        // TELESCOPE 2
        if (IntSelect.projectSelectInt == 4)
        {
            Telescope2Unlock();
        }
        // LOGISTICS 1
        if (IntSelect.projectSelectInt == 8)
        {
            CargoLogisticsUnlock();
        }
        // TELESCOPE 3
        if (IntSelect.projectSelectInt == 9)
        {
            Telescope3Unlock();
        }
        // TELESCOPE 4
        if (IntSelect.projectSelectInt == 10)
        {
            Telescope4Unlock();
        }
        // TELESCOPE 5
        if (IntSelect.projectSelectInt == 11)
        {
            Telescope5Unlock();
        }
        // scanning vehicle
        if (IntSelect.projectSelectInt == 12)
        {
            RoverUnlock();
        }
        // scanning vehicle 2
        if (IntSelect.projectSelectInt == 13)
        {
            Rover2Unlock();
        }
        // scanning vehicle 3
        if (IntSelect.projectSelectInt == 14)
        {
            Rover3Unlock();
        }
        // managers (management)
        if (IntSelect.projectSelectInt == 15)
        {
            ManagersUnlock();
        }
        // ADVANCED FURNACE
        if (IntSelect.projectSelectInt == 16)
        {
            AdvancedFurnaceUnlock();
        }
        // ADVANCED CRAFTER
        if (IntSelect.projectSelectInt == 17)
        {
            AdvancedCrafterUnlock();
        }
        // advanced mining
        if (IntSelect.projectSelectInt == 18)
        {
            AdvancedMining();
        }
        // advanced ship speed
        if (IntSelect.projectSelectInt == 19)
        {
            AdvancedShipSpeed();
        }
        // advanced cargo
        if (IntSelect.projectSelectInt == 20)
        {
            AdvancedCargo();
        }
        // COLONIZATION
        if (IntSelect.projectSelectInt == 21)
        {
            ColonizationUnlock();
        }
        // DIRECTED SCANNING
        if (IntSelect.projectSelectInt == 22)
        {
            RoverExtraMissionUnlock();
        }
        // COLONIZATION EFFICIENCY
        if (IntSelect.projectSelectInt == 25)
        {
            // Colonization efficiency is handled by a method on colonize itself rather than a
            // routine in this class.
            colonize.ColonizationEfficiencyUnlock();
        }
        // TELESCOPE 6
        if (IntSelect.projectSelectInt == 26)
        {
            Telescope6Unlock();
        }
        // TELESCOPE 7
        if (IntSelect.projectSelectInt == 27)
        {
            Telescope7Unlock();
        }
        // TELESCOPE 8
        if (IntSelect.projectSelectInt == 28)
        {
            Telescope8Unlock();
        }
        // TELESCOPE 9
        if (IntSelect.projectSelectInt == 29)
        {
            Telescope9Unlock();
        }
        // SCOUTING 1
        if (IntSelect.projectSelectInt == 30)
        {
            ColonizationScoutingUnlock();
        }
        // SCOUTING 2
        if (IntSelect.projectSelectInt == 31)
        {
            ColonizationAdvancedScoutingUnlock();
        }
        // SMELTING EFFICIENCY
        if (IntSelect.projectSelectInt == 32)
        {
            // Smelting and crafting efficiency take effect by recomputing ingredient counts once,
            // right after the unlock flag is set.
            smelting.CalculateAllIngredientCountRequired();
        }
        // CRAFTING EFFICIENCY
        if (IntSelect.projectSelectInt == 33)
        {
            crafting.CalculateAllIngredientCountRequired();
        }
        // TELESCOPE 10
        if (IntSelect.projectSelectInt == 37)
        {
            Telescope10Unlock();
        }
        // TELESCOPE 11
        if (IntSelect.projectSelectInt == 38)
        {
            Telescope11Unlock();
        }
        // TELESCOPE 12
        if (IntSelect.projectSelectInt == 39)
        {
            Telescope12Unlock();
        }
        // TELESCOPE 13
        if (IntSelect.projectSelectInt == 40)
        {
            Telescope13Unlock();
        }
        // TELESCOPE 14
        if (IntSelect.projectSelectInt == 41)
        {
            Telescope14Unlock();
        }
        // TELESCOPE 15
        if (IntSelect.projectSelectInt == 42)
        {
            Telescope15Unlock();
        }
        // TELESCOPE 16
        if (IntSelect.projectSelectInt == 43)
        {
            Telescope16Unlock();
        }
        // TELESCOPE 17
        if (IntSelect.projectSelectInt == 44)
        {
            Telescope17Unlock();
        }
        // TELESCOPE 18
        if (IntSelect.projectSelectInt == 45)
        {
            Telescope18Unlock();
        }
        // TELESCOPE 19
        if (IntSelect.projectSelectInt == 46)
        {
            Telescope19Unlock();
        }
        // RESOURCE DETAIL
        if (IntSelect.projectSelectInt == 47)
        {
            // Project 47 has no routine of its own; it only starts dialogue entry 23.
            dialogue.currentTextInt = 23;
            dialogue.AnimateTextStart();
        }
        // BEACON
        if (IntSelect.projectSelectInt == 49)
        {
            // The beacon is initialized on every unlock of project 49. The help arrow and dialogue
            // 27 appear only the first time, because beaconUnlockedOnceBool is set to true before
            // the dialogue starts.
            beacon.BeaconInitialization();
            if (beacon.beaconUnlockedOnceBool == false)
            {
                beacon.beaconUnlockedOnceBool = true;
                beacon.helpArrow.SetActive(true);
				dialogue.currentTextInt = 27;
				dialogue.AnimateTextStart();
			}
        }
        if (IntSelect.projectSelectInt == 51)
        {
            // Projects 51 and 52 both recompute the resource actual values through the same
            // homebase call.
            homebase.CalculateResourceActualValueAllActiveEver();
        }
        if (IntSelect.projectSelectInt == 52)
        {
            homebase.CalculateResourceActualValueAllActiveEver();
        }

        if (IntSelect.projectSelectInt == 53)
        {
            // Projects 53 and 54 use the same speed refresh that projects 16 and 17 trigger
            // through their own routines.
            smelting.SmeltersChangeSpeed();
        }
        if (IntSelect.projectSelectInt == 54)
        {
            crafting.SmeltersChangeSpeed();
        }

        // Indices 5 to 7, 23, 24, 34 to 36, 48 and 50 match none of the branches above, so they
        // get only the shared steps. On any project unlock, if task 14 is ready, its second
        // progress counter is set to 1.
        if (tasks.taskReady[14] == true)
        {
            tasks.taskCurrentProgress2[14] = 1;
        }

        // Adds the worth of what was spent to homebase.projectsUnlockedValueTotalThisGalaxy. A
        // resource whose actual value is 0 or negative is first reset to its base value, and that
        // reset stays in homebase. Example: 600 units worth 2 plus 250 units worth 5 adds 1200 +
        // 1250 = 2450.
        for (int i = 0; i < resourcesRequired[IntSelect.projectSelectInt]; i++)
        {
            if (homebase.resourceActualValue[resourceNumber[IntSelect.projectSelectInt, i]] <= 0)
            {
                homebase.resourceActualValue[resourceNumber[IntSelect.projectSelectInt, i]] = homebase.resourceBaseValue[resourceNumber[IntSelect.projectSelectInt, i]];
            }
            homebase.projectsUnlockedValueTotalThisGalaxy = homebase.projectsUnlockedValueTotalThisGalaxy + (resourceCountRequired[IntSelect.projectSelectInt, i] * homebase.resourceActualValue[resourceNumber[IntSelect.projectSelectInt, i]]);
        }

        // Runs last so that the newly bought index is counted.
        HighestProjectUnlockedCalc();
    }
    /// <summary>
    /// Rebuilds availability from projectUnlockedBool and projectDependency, then applies fixed
    /// rules for projects 0, 2, 3, 15 and 16. It does not clear entries that are already true,
    /// apart from project 2.
    /// </summary>
    public void DetermineAvailableProjects()
    {
        for (int i = 0; i < projectAvailableBool.Length; i++)
        {
            // Example: project 34 has slots 19, 20 and 0, and only 20 is unlocked. Slot 0 fails
            // and writes false, slot 1 succeeds and writes true, and slot 2 is skipped because the
            // flag is no longer false.
            for (int j = 0; j < 3; j++)
            {
                if (projectAvailableBool[i] == false)
                {
                    // The array lookup is evaluated before the != 0 test, so every dependency
                    // value must be a valid index into projectUnlockedBool. A value of 0 is a
                    // valid index but is then rejected by the second test.
                    if (projectUnlockedBool[projectDependency[i, j]] == true && projectDependency[i, j] != 0)
                    {
                        projectAvailableBool[i] = true;
                    }
                    else
                    {
                        projectAvailableBool[i] = false;
                    }
                }
            }
        }
        // crafter and advanced furnace
        if (projectUnlockedBool[0] == true)
        {
            // Crafter (2) and advanced furnace (16) hang off the furnace, which the 0-means-empty
            // rule cannot express. Only project 2 is forced back to false in the else branch;
            // project 16 is only ever raised here.
            projectAvailableBool[2] = true;
            projectAvailableBool[16] = true;
        }
        else
        {
            projectAvailableBool[2] = false;
        }
        // furnace after asteroid miner
        if (projectUnlockedBool[3] == true)
        {
            // The furnace also opens once the asteroid miner is bought, in addition to the route
            // through project 1 in the table.
            projectAvailableBool[0] = true;
        }
        // asteroid miner
        projectAvailableBool[3] = true;
        // management
        projectAvailableBool[15] = true;
    }
    /// <summary>
    /// Enables the alloy resource button and bottom bar button 1, sets the smelter count to exactly
    /// 1 and starts smelting.
    /// </summary>
    public void SmelterUnlock()
    {
        uiManager.resourcePanelAlloyButtonText.color = uiManager.whiteColor;
        uiManager.resourcePanelAlloyButton.interactable = true;
        uiManager.bottomBarButton[1].interactable = true;
        smelting.smeltersUnlocked = 1;

        // Raises the alloy cap to 30 only when it is lower, so a higher cap already reached is
        // kept.
        if (homebase.maxAlloyUnlocked < 30)
        {
            homebase.maxAlloyUnlocked = 30;
        }

        // The stop-then-start pair restarts the smelting timer instead of only starting it, which
        // matters when this routine runs while one is already active.
        smelting.StopSmeltFunctionTimer();
        smelting.StartSmeltFunctionTimer();

        achievements.GooglePlayAchievementsCheck();

        // The tutorial arrows appear only while prestige.galaxiesSold is 0.
        if (prestige.galaxiesSold == 0)
        {
            uiManager.bottomBarButtonArrowObject[1].SetActive(true);
            uiManager.resourcePanelAlloyButtonArrow.SetActive(true);
        }
    }
    /// <summary>
    /// Each telescope reveals three planet slots (telescope 19 the last two, 58–59) and sets their
    /// displayed unlock prices. The ranges follow on from one another: telescope 1 covers 4–6,
    /// telescope 2 covers 7–9, and so on.
    /// </summary>
    public void Telescope1Unlock()
    {
        uiManager.planetObject[4].SetActive(true);
        uiManager.planetObject[5].SetActive(true);
        uiManager.planetObject[6].SetActive(true);
        // Each label reads planets.planetUnlockPrice when the telescope is bought. These routines
        // do not refresh the label if that price changes later.
        uiManager.planetPriceText[4].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[4], false, false);
        uiManager.planetPriceText[5].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[5], false, false);
        uiManager.planetPriceText[6].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[6], false, false);

        // Telescopes 1, 5 and 9 are the only telescope routines here that also run the achievement
        // check.
        achievements.GooglePlayAchievementsCheck();
    }
    /// <summary>
    /// Enables the item resource button and the top craft button, sets crafting.smeltersUnlocked to
    /// exactly 1 and starts crafting.
    /// </summary>
    public void CrafterUnlock()
    {
        uiManager.resourcePanelItemButtonText.color = uiManager.whiteColor;
        uiManager.resourcePanelItemButton.interactable = true;
        uiManager.topCraftButtonText.color = uiManager.whiteColor;
        uiManager.topCraftButton.interactable = true;
        crafting.smeltersUnlocked = 1;

        // maxItemUnlocked is raised to 70 only if it is lower. Resource 70 is marked discovered in
        // either case, and CalculateMaxResources runs after that, so the discovery is included.
        if (homebase.maxItemUnlocked < 70)
        {
            homebase.resourceDiscovered[70] = true;
            homebase.maxItemUnlocked = 70;
        }
        homebase.resourceDiscovered[70] = true;
        homebase.CalculateMaxResources();

        // The crafting timer is restarted, then recipe times are recomputed, on each call.
        crafting.StopSmeltFunctionTimer();
        crafting.StartSmeltFunctionTimer();

        crafting.CalculateAllRecipeTimes();

        achievements.GooglePlayAchievementsCheck();
    }
    /// <summary>
    /// Enables the same alloy button as SmelterUnlock, so whichever of projects 0 and 3 is bought
    /// first makes it usable.
    /// </summary>
    public void AsteroidMinerUnlock()
    {
        uiManager.resourcePanelAlloyButtonText.color = uiManager.whiteColor;
        uiManager.resourcePanelAlloyButton.interactable = true;

        if (prestige.galaxiesSold == 0)
        {
            // Dialogue 16 is shown only while prestige.galaxiesSold is 0.
            dialogue.currentTextInt = 16;
            dialogue.AnimateTextStart();
        }       
    }
    public void Telescope2Unlock()
    {
        uiManager.planetObject[7].SetActive(true);
        uiManager.planetObject[8].SetActive(true);
        uiManager.planetObject[9].SetActive(true);
        uiManager.planetPriceText[7].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[7], false, false);
        uiManager.planetPriceText[8].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[8], false, false);
        uiManager.planetPriceText[9].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[9], false, false);
    }
    /// <summary>
    /// Opens shipment slot 1 and makes it available at once by setting its next available time to
    /// the current local time.
    /// </summary>
    public void Shipments2Unlock()
    {
        shipments.shipmentUnlocked[1] = true;
        shipments.nextShipmentAvailableDate[1] = System.DateTime.Now;
    }
    /// <summary>
    /// Same as Shipments2Unlock, but for shipment slot 2.
    /// </summary>
    public void Shipments3Unlock()
    {
        shipments.shipmentUnlocked[2] = true;
        shipments.nextShipmentAvailableDate[2] = System.DateTime.Now;
    }
    public void CargoLogisticsUnlock()
    {
        projectUnlockedBool[8] = true;
    }
    public void Telescope3Unlock()
    {
        uiManager.planetObject[10].SetActive(true);
        uiManager.planetObject[11].SetActive(true);
        uiManager.planetObject[12].SetActive(true);
        uiManager.planetPriceText[10].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[10], false, false);
        uiManager.planetPriceText[11].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[11], false, false);
        uiManager.planetPriceText[12].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[12], false, false);
    }
    public void Telescope4Unlock()
    {
        uiManager.planetObject[13].SetActive(true);
        uiManager.planetObject[14].SetActive(true);
        uiManager.planetObject[15].SetActive(true);
        uiManager.planetPriceText[13].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[13], false, false);
        uiManager.planetPriceText[14].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[14], false, false);
        uiManager.planetPriceText[15].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[15], false, false);
    }
    public void Telescope5Unlock()
    {
        uiManager.planetObject[16].SetActive(true);
        uiManager.planetObject[17].SetActive(true);
        uiManager.planetObject[18].SetActive(true);
        uiManager.planetPriceText[16].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[16], false, false);
        uiManager.planetPriceText[17].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[17], false, false);
        uiManager.planetPriceText[18].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[18], false, false);

        achievements.GooglePlayAchievementsCheck();
    }
    public void Telescope6Unlock()
    {
        uiManager.planetObject[19].SetActive(true);
        uiManager.planetObject[20].SetActive(true);
        uiManager.planetObject[21].SetActive(true);
        uiManager.planetPriceText[19].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[19], false, false);
        uiManager.planetPriceText[20].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[20], false, false);
        uiManager.planetPriceText[21].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[21], false, false);
    }
    public void Telescope7Unlock()
    {
        uiManager.planetObject[22].SetActive(true);
        uiManager.planetObject[23].SetActive(true);
        uiManager.planetObject[24].SetActive(true);
        uiManager.planetPriceText[22].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[22], false, false);
        uiManager.planetPriceText[23].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[23], false, false);
        uiManager.planetPriceText[24].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[24], false, false);
    }
    public void Telescope8Unlock()
    {
        uiManager.planetObject[25].SetActive(true);
        uiManager.planetObject[26].SetActive(true);
        uiManager.planetObject[27].SetActive(true);
        uiManager.planetPriceText[25].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[25], false, false);
        uiManager.planetPriceText[26].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[26], false, false);
        uiManager.planetPriceText[27].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[27], false, false);
    }
    public void Telescope9Unlock()
    {
        uiManager.planetObject[28].SetActive(true);
        uiManager.planetObject[29].SetActive(true);
        uiManager.planetObject[30].SetActive(true);
        uiManager.planetPriceText[28].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[28], false, false);
        uiManager.planetPriceText[29].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[29], false, false);
        uiManager.planetPriceText[30].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[30], false, false);

        achievements.GooglePlayAchievementsCheck();
    }
    public void Telescope10Unlock()
    {
        uiManager.planetObject[31].SetActive(true);
        uiManager.planetObject[32].SetActive(true);
        uiManager.planetObject[33].SetActive(true);
        uiManager.planetPriceText[31].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[31], false, false);
        uiManager.planetPriceText[32].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[32], false, false);
        uiManager.planetPriceText[33].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[33], false, false);
    }
    public void Telescope11Unlock()
    {
        uiManager.planetObject[34].SetActive(true);
        uiManager.planetObject[35].SetActive(true);
        uiManager.planetObject[36].SetActive(true);
        uiManager.planetPriceText[34].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[34], false, false);
        uiManager.planetPriceText[35].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[35], false, false);
        uiManager.planetPriceText[36].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[36], false, false);
    }
    public void Telescope12Unlock()
    {
        uiManager.planetObject[37].SetActive(true);
        uiManager.planetObject[38].SetActive(true);
        uiManager.planetObject[39].SetActive(true);
        uiManager.planetPriceText[37].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[37], false, false);
        uiManager.planetPriceText[38].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[38], false, false);
        uiManager.planetPriceText[39].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[39], false, false);
    }
    public void Telescope13Unlock()
    {
        uiManager.planetObject[40].SetActive(true);
        uiManager.planetObject[41].SetActive(true);
        uiManager.planetObject[42].SetActive(true);
        uiManager.planetPriceText[40].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[40], false, false);
        uiManager.planetPriceText[41].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[41], false, false);
        uiManager.planetPriceText[42].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[42], false, false);
    }
    public void Telescope14Unlock()
    {
        uiManager.planetObject[43].SetActive(true);
        uiManager.planetObject[44].SetActive(true);
        uiManager.planetObject[45].SetActive(true);
        uiManager.planetPriceText[43].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[43], false, false);
        uiManager.planetPriceText[44].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[44], false, false);
        uiManager.planetPriceText[45].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[45], false, false);
    }
    public void Telescope15Unlock()
    {
        uiManager.planetObject[46].SetActive(true);
        uiManager.planetObject[47].SetActive(true);
        uiManager.planetObject[48].SetActive(true);
        uiManager.planetPriceText[46].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[46], false, false);
        uiManager.planetPriceText[47].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[47], false, false);
        uiManager.planetPriceText[48].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[48], false, false);
    }
    public void Telescope16Unlock()
    {
        uiManager.planetObject[49].SetActive(true);
        uiManager.planetObject[50].SetActive(true);
        uiManager.planetObject[51].SetActive(true);
        uiManager.planetPriceText[49].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[49], false, false);
        uiManager.planetPriceText[50].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[50], false, false);
        uiManager.planetPriceText[51].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[51], false, false);
    }
    public void Telescope17Unlock()
    {
        uiManager.planetObject[52].SetActive(true);
        uiManager.planetObject[53].SetActive(true);
        uiManager.planetObject[54].SetActive(true);
        uiManager.planetPriceText[52].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[52], false, false);
        uiManager.planetPriceText[53].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[53], false, false);
        uiManager.planetPriceText[54].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[54], false, false);
    }
    public void Telescope18Unlock()
    {
        uiManager.planetObject[55].SetActive(true);
        uiManager.planetObject[56].SetActive(true);
        uiManager.planetObject[57].SetActive(true);
        uiManager.planetPriceText[55].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[55], false, false);
        uiManager.planetPriceText[56].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[56], false, false);
        uiManager.planetPriceText[57].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[57], false, false);
    }
    /// <summary>
    /// Reveals only two planets, 58 and 59, so planetObject and planetPriceText need at least 60
    /// entries.
    /// </summary>
    public void Telescope19Unlock()
    {
        uiManager.planetObject[58].SetActive(true);
        uiManager.planetObject[59].SetActive(true);
        uiManager.planetPriceText[58].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[58], false, false);
        uiManager.planetPriceText[59].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[59], false, false);
    }
    /// <summary>
    /// Shows the rover widget; its tutorial arrow appears only while prestige.galaxiesSold is 0.
    /// </summary>
    public void RoverUnlock()
    {
        rovers.roverTopRightObject.SetActive(true);
        if (prestige.galaxiesSold == 0)
        {
            rovers.roverTopRightArrow.SetActive(true);
        }
    }
    /// <summary>
    /// While prestige.galaxiesSold is 0, this grants one free manager in slot 0, shows three
    /// tutorial arrows (managerTutorialArrow needs at least three entries) and starts dialogue 12.
    /// The achievement check runs in every case.
    /// </summary>
    public void ManagersUnlock()
    {
        if (prestige.galaxiesSold == 0)
        {
            managers.freeManagers[0] = 1;
            for (int i = 0; i < 3; i++)
            {
                managers.managerTutorialArrow[i].SetActive(true);
            }
            dialogue.currentTextInt = 12;
            dialogue.AnimateTextStart();
        }

        achievements.GooglePlayAchievementsCheck();
    }
    /// <summary>
    /// Only triggers the smelting speed refresh; the multiplier named in the project description is
    /// not applied in this class.
    /// </summary>
    public void AdvancedFurnaceUnlock()
    {
        smelting.SmeltersChangeSpeed();
    }
    public void AdvancedCrafterUnlock()
    {
        crafting.SmeltersChangeSpeed();
    }
    /// <summary>
    /// Projects 18, 19 and 20 all take effect through the same full planet recalculation.
    /// </summary>
    public void AdvancedMining()
    {
        planets.AllPlanetCalcs();
    }
    public void AdvancedShipSpeed()
    {
        planets.AllPlanetCalcs();
    }
    public void AdvancedCargo()
    {
        planets.AllPlanetCalcs();
    }
    /// <summary>
    /// Refreshes colony availability and restarts the requirement check with a stop then start,
    /// then plays dialogue 24.
    /// </summary>
    public void ColonizationUnlock()
    {
        colonize.ColonizeAvailableCheckAll();
        colonize.ColonyResourceRequirementCheckFunctionStopper();
        colonize.ColonyResourceRequirementCheckFunctionStarter();
        dialogue.currentTextInt = 24;
        dialogue.AnimateTextStart();
    }
    /// <summary>
    /// Projects 13 and 14 both take effect by reinitializing the rovers rather than adding one
    /// directly here.
    /// </summary>
    public void Rover2Unlock()
    {
        rovers.RoversInitialization();
    }
    public void Rover3Unlock()
    {
        rovers.RoversInitialization();
    }
    /// <summary>
    /// MissionsRenew runs after the mission count changes, so the renewal sees the new value of 3.
    /// </summary>
    public void RoverExtraMissionUnlock()
    {
        rovers.roverMissionsAvailable = 3;
        rovers.MissionsRenew();
    }
    /// <summary>
    /// Recomputes reward chances for each of the three rovers that is scanning or holding a ready
    /// reward. RewardChanceCalc takes no argument, so the rover is chosen through the static
    /// IntSelect.roverSelectInt set just before each call. After the loop, that static is left on
    /// the last rover matched, or unchanged if none matched.
    /// </summary>
    public void RoverChanceIncrease()
    {
        // recalculate reward chance values based on rover cargo
        for (int i = 0; i < 3; i++)
        {
            if (rovers.roverScanningBool[i] == true || rovers.roverRewardReady[i] == true)
            {
                IntSelect.roverSelectInt = i;
                rovers.RewardChanceCalc();
            }
        }
    }
    /// <summary>
    /// Sets the colony request cap to an absolute 4 and rechecks availability at once. Because the
    /// value is absolute, running this after ColonizationAdvancedScoutingUnlock would bring the cap
    /// back down from 5.
    /// </summary>
    public void ColonizationScoutingUnlock()
    {
        colonize.colonizeAvailableRequestsMax = 4;
        colonize.ColonizeAvailableCheckAll();
    }
    /// <summary>
    /// Sets the cap to an absolute 5 and rechecks availability.
    /// </summary>
    public void ColonizationAdvancedScoutingUnlock()
    {
        colonize.colonizeAvailableRequestsMax = 5;
        colonize.ColonizeAvailableCheckAll();
    }
    /// <summary>
    /// Keeps a running maximum over the unlocked flags and only ever raises highestProjectUnlocked.
    /// Example: a value of 4 with projects 0, 3 and 15 unlocked becomes 15. If project 15 were
    /// relocked later, the value would stay at 15.
    /// </summary>
    public void HighestProjectUnlockedCalc()
    {
        for (int i = 0; i < projectUnlockedBool.Length; i++)
        {

            if (projectUnlockedBool[i] == true && i > highestProjectUnlocked)
            {
                highestProjectUnlocked = i;
            }
        }
    }
}
