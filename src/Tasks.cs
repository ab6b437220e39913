/*
 * Runs a chained task list in which each task number indexes a set of parallel arrays holding its
 * text, target, reward and state. TasksInitialization fills those arrays and, once the player has
 * made progress, starts a coroutine that every 3 seconds reads current values from the other game
 * systems, marks tasks complete and updates the count badge. CheckTasksProgress also rebuilds
 * panelTaskInt, which maps visible panel tiles to task numbers, and TaskPanelUpdate and
 * ClaimReward read through that map. Claiming pays cash or dark matter, retires the task and calls
 * NewTask, which readies the next index and opens side chains and UI features at fixed points.
 * tempInt is scratch state passed from ClaimReward to NewTask, and CheckTasksProgress reuses it as
 * a counter.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class Tasks : MonoBehaviour
{

	/// <summary>
	/// Sibling components wired in the Inspector; progress checks read their counters, and claims
	/// write cash and dark matter into homebase.
	/// </summary>
	public UIManager uiManager;
	public Homebase homebase;
    public Sounds sounds;
    public Prestige prestige;
    public Projects projects;
    public Planets planets;
    public Colonize colonize;
    public Managers managers;
    public Smelting smelting;
    public Crafting crafting;
    public DailyGift dailyGift;
    public Dialogue dialogue;

	/// <summary>
	/// Every task array is indexed by task number, so each must be at least 93 long to reach index
	/// 92; numbers 18–29, 46–59 and 70–79 are never filled. The cash amount applies when
	/// taskRewardIsDarkMatter is false, and the dark matter amount applies otherwise.
	/// </summary>
	public float[] taskRewardCashAmount;
    public int[] taskRewardDarkMatterAmount;

	/// <summary>
	/// taskReady marks tasks currently offered in the panel. taskComplete is set true once progress
	/// meets the target and is never cleared in this class. taskRewardClaimed keeps a paid task's
	/// button disabled.
	/// </summary>
	public bool[] taskReady;
	public bool[] taskComplete;
	public bool[] taskRewardClaimed;
	public bool[] taskRewardIsDarkMatter;
	public string[] taskDescriptionString;

	/// <summary>
	/// Progress read from other systems on each check, its target, and the ratio fed to the slider;
	/// for example, 30 iron ore gathered of 50 gives 0.6.
	/// </summary>
	public float[] taskCurrentProgress;
	public float[] taskMaxProgress;
	public float[] taskCurrentProgressPercent;

	/// <summary>
	/// Alternate progress and target values, used in place of the fixed ones when the matching
	/// variable flag is set; taskMaxProgress2[11] is computed in NewTask, while
	/// taskCurrentProgress2 is not written by this class.
	/// </summary>
	public float[] taskCurrentProgress2;
    public float[] taskMaxProgress2;
    public float[] taskRewardCashAmount2;

    /// <summary>
    /// taskVariableProgressBool switches completion to taskCurrentProgress2, and
    /// taskVariableMaxProgressBool switches the target to taskMaxProgress2. taskProgressType picks
    /// the label format: 0 and 1 print whole numbers, 2 prints dollars, and any other value (3 is
    /// used) prints two decimals.
    /// </summary>
    public bool[] taskVariableProgressBool;
    public bool[] taskVariableMaxProgressBool;
    public bool[] tasksVariableRewardCashAmountBool;
    public int[] taskProgressType;

    /// <summary>
    /// Maps panel tile position to task number and is rebuilt in ascending task order by
    /// CheckTasksProgress; only the first tasksAvailable entries are current.
    /// </summary>
    public int[] panelTaskInt;

	/// <summary>
	/// tasksAvailable is the count of ready tasks and sets how many tiles show. taskRewardsReady is
	/// the count of ready tasks that met their target in the last check, shown on the top-right
	/// dot.
	/// </summary>
	public int tasksAvailable;
    public int taskRewardsReady;
    public bool newTaskAcknowledgedBool;

    public Slider[] taskSlider;
    public Text[] taskSliderText;
    public Text[] taskDescriptionText;
    public Text[] taskRewardText;
    public Button[] taskButton;
	public GameObject[] taskTileObject;
    public GameObject[] taskRewardImageObject;

    /// <summary>
    /// Top-right entry icon, plus the dot and text that show taskRewardsReady when it is above
    /// zero.
    /// </summary>
    public GameObject topRightTaskIconObject;
	public GameObject topRightTaskIconDotObject;
	public Text topRightTaskIconDotText;

	public GameObject taskPanel;
	/// <summary>
	/// While true, TaskPanelUpdateFunction keeps looping; clearing it ends the refresh after the
	/// current wait.
	/// </summary>
	public bool taskPanelOpenBool;
    public GameObject newTaskTextObject;

    public GameObject taskHelpArrowObject;

	/// <summary>
	/// Scratch indices shared across methods. ClaimReward stores the claimed task number in tempInt
	/// for NewTask, and CheckTasksProgress reuses tempInt as its tile counter, so the value only
	/// holds between those calls.
	/// </summary>
	public int tempInt;
    public int tempInt2;

    /// <summary>
    /// Defines every task's text, target, reward and label format, then decides whether the tracker
    /// runs. It sets no readiness, completion or claim flags, so those keep their existing values.
    /// Task 11 gets no fixed target because NewTask computes one when that task is unlocked.
    /// </summary>
    public void TasksInitialization()
    {
        // Tasks 0–17 form the main chain, and each is unlocked by claiming the one before it.
        taskDescriptionString[0] = "收集50块铁矿石";
        taskMaxProgress[0] = 50;
        taskRewardCashAmount[0] = 100;
        taskProgressType[0] = 1;

        taskDescriptionString[1] = "解锁行星3";
        taskMaxProgress[1] = 1;
        taskRewardCashAmount[1] = 200;
        taskProgressType[1] = 0;

        taskDescriptionString[2] = "研究'管理'";
        taskMaxProgress[2] = 1;
        taskRewardCashAmount[2] = 250;
        taskProgressType[2] = 0;

        taskDescriptionString[3] = "向行星指派一名管理者";
        taskMaxProgress[3] = 1;
        taskRewardDarkMatterAmount[3] = 20;
        taskProgressType[3] = 0;
        taskRewardIsDarkMatter[3] = true;

        taskDescriptionString[4] = "研究'熔炉'";
        taskMaxProgress[4] = 1;
        taskRewardCashAmount[4] = 400;
        taskProgressType[4] = 0;

        taskDescriptionString[5] = "收集100个铅矿石";
        taskMaxProgress[5] = 100;
        taskRewardCashAmount[5] = 500;
        taskProgressType[5] = 1;

        taskDescriptionString[6] = "研究'望远镜 1'";
        taskMaxProgress[6] = 1;
        taskRewardDarkMatterAmount[6] = 10;
        taskProgressType[6] = 0;
        taskRewardIsDarkMatter[6] = true;

        taskDescriptionString[7] = "再升级行星20次";
        taskMaxProgress[7] = 20;
        taskRewardCashAmount[7] = 1000;
        taskProgressType[7] = 1;
        // Completion for this task follows taskCurrentProgress2 rather than a value read in
        // CheckTasksProgress.
        taskVariableProgressBool[7] = true;

        taskDescriptionString[8] = "研究'殖民地'";
        taskMaxProgress[8] = 1;
        taskRewardCashAmount[8] = 2500;
        taskProgressType[8] = 0;

        taskDescriptionString[9] = "殖民一颗行星";
        taskMaxProgress[9] = 1;
        taskRewardCashAmount[9] = 4000;
        taskProgressType[9] = 1;

        taskDescriptionString[10] = "解锁7颗行星";
        taskMaxProgress[10] = 7;
        taskRewardDarkMatterAmount[10] = 10;
        taskProgressType[10] = 1;
        taskRewardIsDarkMatter[10] = true;

        // The target is 115% of galaxy value at unlock time, so a value of 20,000 gives 23,000;
        // see NewTask.
        taskDescriptionString[11] = "增加15%星系价值";
        taskRewardCashAmount[11] = 7500;
        taskProgressType[11] = 2;
        taskVariableMaxProgressBool[11] = true;

        taskDescriptionString[12] = "研究'望远镜 2'";
        taskMaxProgress[12] = 1;
        taskRewardCashAmount[12] = 10000;
        taskProgressType[12] = 0;

        taskDescriptionString[13] = "出售价值$100,000的合金";
        taskMaxProgress[13] = 100000;
        taskRewardCashAmount[13] = 20000;
        taskProgressType[13] = 2;
        taskVariableProgressBool[13] = true;

        taskDescriptionString[14] = "完成一项新的研究项目";
        taskMaxProgress[14] = 1;
        taskRewardDarkMatterAmount[14] = 10;
        taskProgressType[14] = 1;
        taskRewardIsDarkMatter[14] = true;
        taskVariableProgressBool[14] = true;

        taskDescriptionString[15] = "殖民或升级殖民地3次";
        taskMaxProgress[15] = 3;
        taskRewardCashAmount[15] = 30000;
        taskProgressType[15] = 1;

        // Type 3 shows the mine rate with two decimals, e.g. 12.50 / 25.00.
        taskDescriptionString[16] = "使任意一颗行星的开采率达到25";
        taskMaxProgress[16] = 25;
        taskRewardCashAmount[16] = 40000;
        taskProgressType[16] = 3;

        taskDescriptionString[17] = "研究'望远镜 4'";
        taskMaxProgress[17] = 1;
        taskRewardDarkMatterAmount[17] = 15;
        taskProgressType[17] = 0;
        taskRewardIsDarkMatter[17] = true;

        // Tasks 30–45 form a second chain, opened when task 4 is claimed.
        taskDescriptionString[30] = "熔炼一个铜锭";
        taskMaxProgress[30] = 1;
        taskRewardCashAmount[30] = 400;
        taskProgressType[30] = 1;

        taskDescriptionString[31] = "熔炼一个铁锭";
        taskMaxProgress[31] = 1;
        taskRewardCashAmount[31] = 1000;
        taskProgressType[31] = 1;

        taskDescriptionString[32] = "解锁工艺品制造机";
        taskMaxProgress[32] = 1;
        taskRewardCashAmount[32] = 1500;
        taskProgressType[32] = 0;

        taskDescriptionString[33] = "制造3个铜丝";
        taskMaxProgress[33] = 3;
        taskRewardCashAmount[33] = 2000;
        taskProgressType[33] = 1;

        taskDescriptionString[34] = "制造5个铅锭";
        taskMaxProgress[34] = 5;
        taskRewardCashAmount[34] = 3000;
        taskProgressType[34] = 1;

        taskDescriptionString[35] = "出售价值$30,000的铜锭";
        taskMaxProgress[35] = 30000;
        taskRewardCashAmount[35] = 4000;
        taskProgressType[35] = 2;

        taskDescriptionString[36] = "建造第2个熔炉";
        taskMaxProgress[36] = 1;
        taskRewardCashAmount[36] = 10000;
        taskProgressType[36] = 0;

        taskDescriptionString[37] = "制造一个电池";
        taskMaxProgress[37] = 1;
        taskRewardCashAmount[37] = 15000;
        taskProgressType[37] = 1;

        taskDescriptionString[38] = "熔炼5个硅锭";
        taskMaxProgress[38] = 5;
        taskRewardCashAmount[38] = 20000;
        taskProgressType[38] = 1;

        taskDescriptionString[39] = "制造一柄锤子";
        taskMaxProgress[39] = 1;
        taskRewardCashAmount[39] = 30000;
        taskProgressType[39] = 1;

        taskDescriptionString[40] = "制造25个铁钉";
        taskMaxProgress[40] = 25;
        taskRewardCashAmount[40] = 40000;
        taskProgressType[40] = 1;

        taskDescriptionString[41] = "制造3块玻璃";
        taskMaxProgress[41] = 3;
        taskRewardCashAmount[41] = 60000;
        taskProgressType[41] = 1;

        taskDescriptionString[42] = "出售价值$500,000的物品";
        taskMaxProgress[42] = 500000;
        taskRewardCashAmount[42] = 75000;
        taskProgressType[42] = 2;
        taskVariableProgressBool[42] = true;

        taskDescriptionString[43] = "建造第2工艺品制造机";
        taskMaxProgress[43] = 2;
        taskRewardDarkMatterAmount[43] = 10;
        taskProgressType[43] = 1;
        taskRewardIsDarkMatter[43] = true;

        taskDescriptionString[44] = "再熔炼200个合金";
        taskMaxProgress[44] = 200;
        taskRewardCashAmount[44] = 80000;
        taskProgressType[44] = 1;
        taskVariableProgressBool[44] = true;


        taskDescriptionString[45] = "制造3个电路";
        taskMaxProgress[45] = 3;
        taskRewardCashAmount[45] = 100000;
        taskProgressType[45] = 1;

        // Tasks 60–69 form a chain whose progress comes from prestige counters; each claim unlocks
        // the next task, up to 69.
        taskDescriptionString[60] = "出售你的星系";
        taskMaxProgress[60] = 1;
        taskRewardDarkMatterAmount[60] = 20;
        taskProgressType[60] = 1;
        taskRewardIsDarkMatter[60] = true;

        taskDescriptionString[61] = "建造2个母舰房间";
        taskMaxProgress[61] = 2;
        taskRewardDarkMatterAmount[61] = 20;
        taskProgressType[61] = 1;
        taskRewardIsDarkMatter[61] = true;

        taskDescriptionString[62] = "将工程室升到3级";
        taskMaxProgress[62] = 3;
        taskRewardDarkMatterAmount[62] = 20;
        taskProgressType[62] = 1;
        taskRewardIsDarkMatter[62] = true;

        taskDescriptionString[63] = "建造3个母舰房间";
        taskMaxProgress[63] = 3;
        taskRewardDarkMatterAmount[63] = 20;
        taskProgressType[63] = 1;
        taskRewardIsDarkMatter[63] = true;

        // Type 2 targets are dollar amounts shown through Converter; this value and the 1e11 and
        // 1e14 targets below are stored as float.
        taskDescriptionString[64] = "出售一个价值超过$100 Mil的星系";
        taskMaxProgress[64] = 100000000;
        taskRewardDarkMatterAmount[64] = 25;
        taskProgressType[64] = 2;
        taskRewardIsDarkMatter[64] = true;

        taskDescriptionString[65] = "建造5个母舰房间";
        taskMaxProgress[65] = 5;
        taskRewardDarkMatterAmount[65] = 25;
        taskProgressType[65] = 1;
        taskRewardIsDarkMatter[65] = true;

        taskDescriptionString[66] = "升级任意母舰房间到5级";
        taskMaxProgress[66] = 5;
        taskRewardDarkMatterAmount[66] = 30;
        taskProgressType[66] = 1;
        taskRewardIsDarkMatter[66] = true;

        taskDescriptionString[67] = "出售一个价值超过$100 Bil的星系";
        taskMaxProgress[67] = 100000000000;
        taskRewardDarkMatterAmount[67] = 30;
        taskProgressType[67] = 2;
        taskRewardIsDarkMatter[67] = true;

        taskDescriptionString[68] = "建造7个母舰房间";
        taskMaxProgress[68] = 7;
        taskRewardDarkMatterAmount[68] = 30;
        taskProgressType[68] = 1;
        taskRewardIsDarkMatter[68] = true;

        taskDescriptionString[69] = "出售一个价值超过$100 Tri的星系";
        taskMaxProgress[69] = 100000000000000;
        taskRewardDarkMatterAmount[69] = 30;
        taskProgressType[69] = 2;
        taskRewardIsDarkMatter[69] = true;



        // Tasks 80–92 form a chain, opened when task 8 is claimed.
        taskDescriptionString[80] = "雇佣第2个管理者";
        taskMaxProgress[80] = 2;
        taskRewardDarkMatterAmount[80] = 15;
        taskProgressType[80] = 1;
        taskRewardIsDarkMatter[80] = true;

        taskDescriptionString[81] = "同时指派3个管理者";
        taskMaxProgress[81] = 3;
        taskRewardDarkMatterAmount[81] = 20;
        taskProgressType[81] = 1;
        taskRewardIsDarkMatter[81] = true;

        taskDescriptionString[82] = "雇佣5个管理者";
        taskMaxProgress[82] = 5;
        taskRewardDarkMatterAmount[82] = 20;
        taskProgressType[82] = 1;
        taskRewardIsDarkMatter[82] = true;

        taskDescriptionString[83] = "提升一个管理者";
        taskMaxProgress[83] = 1;
        taskRewardDarkMatterAmount[83] = 25;
        taskProgressType[83] = 1;
        taskRewardIsDarkMatter[83] = true;

        taskDescriptionString[84] = "雇佣10个管理者";
        taskMaxProgress[84] = 10;
        taskRewardDarkMatterAmount[84] = 30;
        taskProgressType[84] = 1;
        taskRewardIsDarkMatter[84] = true;

        // The target is a star level compared with managers.highestLevelManagerOwnedOnce, so
        // reaching level 4 gives 4 / 4.
        taskDescriptionString[85] = "获得一个4星管理者";
        taskMaxProgress[85] = 4;
        taskRewardDarkMatterAmount[85] = 30;
        taskProgressType[85] = 1;
        taskRewardIsDarkMatter[85] = true;

        taskDescriptionString[86] = "雇佣15个管理者";
        taskMaxProgress[86] = 15;
        taskRewardDarkMatterAmount[86] = 30;
        taskProgressType[86] = 1;
        taskRewardIsDarkMatter[86] = true;

        taskDescriptionString[87] = "提升3个管理者";
        taskMaxProgress[87] = 3;
        taskRewardDarkMatterAmount[87] = 40;
        taskProgressType[87] = 1;
        taskRewardIsDarkMatter[87] = true;

        taskDescriptionString[88] = "获得一个5星管理者";
        taskMaxProgress[88] = 5;
        taskRewardDarkMatterAmount[88] = 40;
        taskProgressType[88] = 1;
        taskRewardIsDarkMatter[88] = true;

        taskDescriptionString[89] = "雇佣25个管理者";
        taskMaxProgress[89] = 25;
        taskRewardDarkMatterAmount[89] = 50;
        taskProgressType[89] = 1;
        taskRewardIsDarkMatter[89] = true;

        taskDescriptionString[90] = "提升5个管理者";
        taskMaxProgress[90] = 5;
        taskRewardDarkMatterAmount[90] = 60;
        taskProgressType[90] = 1;
        taskRewardIsDarkMatter[90] = true;

        taskDescriptionString[91] = "获得一个6星管理者";
        taskMaxProgress[91] = 6;
        taskRewardDarkMatterAmount[91] = 75;
        taskProgressType[91] = 1;
        taskRewardIsDarkMatter[91] = true;

        taskDescriptionString[92] = "雇佣50个管理者";
        taskMaxProgress[92] = 50;
        taskRewardDarkMatterAmount[92] = 75;
        taskProgressType[92] = 1;
        taskRewardIsDarkMatter[92] = true;



        



        // Players with an unlocked planet or a sold galaxy see the tracker at once; otherwise the
        // icon stays hidden until TaskStartDelay shows it.
        if(homebase.planetsUnlocked > 0 || prestige.galaxiesSold > 0)
        {
            topRightTaskIconObject.SetActive(true);
            // Started by name; it polls progress every 3 seconds with no exit condition.
            StartCoroutine("CheckTasksProgressFunction");
        }

        else
        {
           topRightTaskIconObject.SetActive(false);
        }

        // Counts the ready flags so the tile count is correct before the panel is first opened.
        CalculateTasksAvailable();
    }

    /// <summary>
    /// Counts the true entries in taskReady. Each ready task gets one tile, so this count must not
    /// exceed taskTileObject.Length or TaskPanelUpdate indexes past the tiles.
    /// </summary>
    public void CalculateTasksAvailable()
    {
        tasksAvailable = 0;
        for(int i = 0; i < taskReady.Length; i = i + 1)
        {
            if(taskReady[i])
            {
                tasksAvailable = tasksAvailable + 1;
            }
        }
    }

    /// <summary>
    /// Button handler for a tile. IntSelect.taskRewardSelectInt names the tile, and panelTaskInt
    /// turns it into a task number; for example, tile 1 while tasks 9 and 30 are ready pays task
    /// 30.
    /// </summary>
    public void ClaimReward()
    {
        sounds.Sound0();

        // tempInt must still hold the claimed task number when NewTask runs, so NewTask is called
        // before the refresh calls below, which reset tempInt.
        tempInt = panelTaskInt[IntSelect.taskRewardSelectInt];

        if(!taskRewardIsDarkMatter[tempInt])
        {
            // The reward flag decides which currency rises; the other amount array is not read for
            // this task.
            homebase.cash = homebase.cash + taskRewardCashAmount[tempInt];
            uiManager.CashUpdate();
        }

        else
        {
            homebase.darkMatter = homebase.darkMatter + taskRewardDarkMatterAmount[tempInt];
            uiManager.DarkMatterUpdate();
        }

        

        // Clearing taskReady drops the task from the next panelTaskInt rebuild, and the claimed
        // flag keeps its button disabled.
        taskRewardClaimed[tempInt] = true;
        taskReady[tempInt] = false;

        // Unlock first, then rebuild the tile map and badge so the new task appears in this same
        // refresh.
        NewTask();
        TaskPanelUpdate();
        CheckTasksProgress();
    }

    /// <summary>
    /// Reads the claimed task number from tempInt and readies the next index, with extra unlocks
    /// and UI steps keyed to specific claims. It depends on ClaimReward having just set tempInt.
    /// </summary>
    public void NewTask()
    {
        // These indices end a chain. Claiming them unlocks nothing, because the next index is
        // unused. Any other claimed index
        // unlocks tempInt + 1, so the chains must stay contiguous in the arrays.
        if(tempInt != 17 && tempInt != 45 && tempInt != 69 && tempInt != 92)
        {
            // Example: claiming task 30 makes task 31 ready.
            tempInt2 = tempInt + 1;
            taskReady[tempInt2] = true;

            // Claiming task 1 enables bottom-bar button 2, shows its arrow and plays dialogue text
            // 8; claiming task 3 does the same for button 3 with text 9.
            if(tempInt == 1)
            {
                uiManager.bottomBarButton[2].interactable = true;
                uiManager.bottomBarButtonArrowObject[2].SetActive(true);
                dialogue.currentTextInt = 8;
                dialogue.AnimateTextStart();
            }

            if(tempInt == 3)
            {
                uiManager.bottomBarButton[3].interactable = true;
                uiManager.bottomBarButtonArrowObject[3].SetActive(true);
                dialogue.currentTextInt = 9;
                dialogue.AnimateTextStart();
            }

            // Claiming task 4 also opens task 30, the first task of the second chain, so two tasks
            // are then ready.
            if(tempInt == 4)
            {
                taskReady[30] = true;
            }

            // tempInt2 == 5 is the same claim as task 4; it triggers the first daily gift and sets
            // a flag on uiManager for its next close.
            if(tempInt2 == 5)
            {
                dailyGift.DailyGiftFirstTime();
                uiManager.starterPackAdActivateOnNextCloseBool = true;
            }

            // Claiming task 8 also opens task 80.
            if(tempInt2 == 9)
            {
                taskReady[80] = true;
            }

            // Fixes task 11's target at 1.15 times the galaxy value at this moment, so only growth
            // after unlock moves the task toward its target.
            if(tempInt2 == 11)
            {
                taskMaxProgress2[11] = homebase.galaxyTotalValue * 1.15f;
            }
        }
    }

    

	/// <summary>
	/// Endless loop of progress checks 3 seconds apart.
	/// </summary>
	public IEnumerator CheckTasksProgressFunction()
	{
		while (true)
		{
	        CheckTasksProgress();
	        yield return new WaitForSeconds(3f);
	    }
	}

	/// <summary>
	/// Walks every ready task, pulls its current value from the owning system, computes the slider
	/// ratio and completion, and appends the task number to panelTaskInt. The branch chain maps
	/// each task number to its source; a ready number with no branch keeps its previous progress
	/// value.
	/// </summary>
	public void CheckTasksProgress()
	{
        // Both counters restart on each pass; tempInt becomes the next free tile slot.
        taskRewardsReady = 0;
		tempInt = 0;

		for (int i = 0; i < taskReady.Length; i = i + 1)
        {
            if(taskReady[i])
            {
                if(i == 0)
                {
                	// Gathered-resource tasks read homebase.resourceGatheredTotal at a resource
                	// index, here index 1.
                	taskCurrentProgress[i] = homebase.resourceGatheredTotal[1];
                }

                else if(i == 1)
                {
                	// Binary tasks store 0 or 1 against a target of 1; for example, reaching 3
                	// unlocked planets turns 0 / 1 into 1 / 1.
                	if(homebase.planetsUnlocked < 3)
                	{
                		taskCurrentProgress[i] = 0;
                	}

                	else
                	{
                		taskCurrentProgress[i] = 1;
                	}
                }

                else if(i == 2)
                {
                	if(!projects.projectUnlockedBool[15])
                	{
                		taskCurrentProgress[i] = 0;
                	}

                	else
                	{
                		taskCurrentProgress[i] = 1;
                	}
                }

                else if(i == 3)
                {
                	// Only manager slots 0 to 3 are checked for this task.
                	if(planets.managerAssignedBool[0] || planets.managerAssignedBool[1] || planets.managerAssignedBool[2] || planets.managerAssignedBool[3])
                	{
                		taskCurrentProgress[i] = 1;
                	}

                	else
                	{
                		taskCurrentProgress[i] = 0;
                	}
                }

                else if(i == 4)
                {
                	if(!projects.projectUnlockedBool[0])
                	{
                		taskCurrentProgress[i] = 0;
                	}

                	else
                	{
                		taskCurrentProgress[i] = 1;
                	}
                }

                else if(i == 5)
                {
                	taskCurrentProgress[i] = homebase.resourceGatheredTotal[2];
                }

                else if(i == 6)
                {
                	if(!projects.projectUnlockedBool[1])
                	{
                		taskCurrentProgress[i] = 0;
                	}

                	else
                	{
                		taskCurrentProgress[i] = 1;
                	}
                }

                else if(i == 7)
                {
                	
                }

                else if(i == 8)
                {
                    if(!projects.projectUnlockedBool[21])
                    {
                        taskCurrentProgress[i] = 0;
                    }

                    else
                    {
                        taskCurrentProgress[i] = 1;
                    }
                }

                else if(i == 9)
                {
                	// Tasks 9 and 15 both read colonizeUpgradeTotalCount, so a count of 3 gives 3
                	// / 1 for task 9 and 3 / 3 for task 15.
                	taskCurrentProgress[i] = colonize.colonizeUpgradeTotalCount;
                }

                else if(i == 10)
                {
                	taskCurrentProgress[i] = homebase.planetsUnlocked;
                }

                else if(i == 11)
                {
                    // This value is compared with taskMaxProgress2[11] below, not with
                    // taskMaxProgress.
                    taskCurrentProgress[i] = homebase.galaxyTotalValue;
                }

                else if(i == 12)
                {
                	if(!projects.projectUnlockedBool[4])
                	{
                		taskCurrentProgress[i] = 0;
                	}

                	else
                	{
                		taskCurrentProgress[i] = 1;
                	}
                }

                else if(i == 13)
                {
                    
                }

                else if(i == 14)
                {
                    
                }

                else if(i == 15)
                {
                	taskCurrentProgress[i] = colonize.colonizeUpgradeTotalCount;
                }

                else if(i == 16)
                {
                    // The highest rate is recomputed on planets before it is read.
                    planets.CalculateHighMineRatePlanet();
                    taskCurrentProgress[i] = planets.highestCurrentMineRate;
                }

                else if(i == 17)
                {
                	if(!projects.projectUnlockedBool[10])
                	{
                		taskCurrentProgress[i] = 0;
                	}

                	else
                	{
                		taskCurrentProgress[i] = 1;
                	}
                }

                else if(i == 30)
                {
                    // Indices 30–33 and 70–75 of resourceGatheredTotal are the counts these tasks
                    // compare with their targets.
                    taskCurrentProgress[i] = homebase.resourceGatheredTotal[30];
                }

                else if(i == 31)
                {
                    taskCurrentProgress[i] = homebase.resourceGatheredTotal[31];
                }

                else if(i == 32)
                {
                    if(!projects.projectUnlockedBool[2])
                    {
                        taskCurrentProgress[i] = 0;
                    }

                    else
                    {
                        taskCurrentProgress[i] = 1;
                    }
                    
                }

                else if(i == 33)
                {
                    taskCurrentProgress[i] = homebase.resourceGatheredTotal[70];
                }

                else if(i == 34)
                {
                    taskCurrentProgress[i] = homebase.resourceGatheredTotal[32];
                }

                else if(i == 35)
                {
                    // Reads money earned from selling resource 30, not a count, which is why the
                    // type 2 label shows dollars.
                    taskCurrentProgress[i] = homebase.resourceSoldValueTotal[30];
                }

                else if(i == 36)
                {
                    if(smelting.smeltersUnlocked < 2)
                    {
                        taskCurrentProgress[i] = 0;
                    }

                    else
                    {
                        taskCurrentProgress[i] = 1;
                    }
                    
                }

                else if(i == 37)
                {
                    taskCurrentProgress[i] = homebase.resourceGatheredTotal[72];
                }

                else if(i == 38)
                {
                    taskCurrentProgress[i] = homebase.resourceGatheredTotal[33];
                }

                else if(i == 39)
                {
                    taskCurrentProgress[i] = homebase.resourceGatheredTotal[73];
                }

                else if(i == 40)
                {
                    taskCurrentProgress[i] = homebase.resourceGatheredTotal[71];
                }

                else if(i == 41)
                {
                    taskCurrentProgress[i] = homebase.resourceGatheredTotal[74];
                }

                else if(i == 42)
                {

                }

                else if(i == 43)
                {
                    // crafting.smeltersUnlocked is compared with a target of 2.
                    taskCurrentProgress[i] = crafting.smeltersUnlocked;
                }

                else if(i == 44)
                {

                }

                else if(i == 45)
                {
                    taskCurrentProgress[i] = homebase.resourceGatheredTotal[75];
                }

                else if(i == 60)
                {
                    taskCurrentProgress[i] = prestige.galaxiesSold;
                }

                else if(i == 61)
                {
                    // Each prestige read follows its calc call so the value is fresh. Tasks 61,
                    // 63, 65 and 68 share roomsBuilt, with targets of 2, 3, 5 and 7.
                    prestige.RoomsBuiltCalc();
                    taskCurrentProgress[i] = prestige.roomsBuilt;
                }

                else if(i == 62)
                {
                    taskCurrentProgress[i] = prestige.prestigeRewardLevel[0];
                }

                else if(i == 63)
                {
                    prestige.RoomsBuiltCalc();
                    taskCurrentProgress[i] = prestige.roomsBuilt;
                }

                else if(i == 64)
                {
                    // Tasks 64, 67 and 69 compare the best galaxy sale value with dollar targets
                    // of 100 million, 100 billion and 100 trillion.
                    prestige.MostValuableGalaxySoldCalc();
                    taskCurrentProgress[i] = prestige.mostValuableGalaxySold;
                }

                else if(i == 65)
                {
                    prestige.RoomsBuiltCalc();
                    taskCurrentProgress[i] = prestige.roomsBuilt;
                }

                else if(i == 66)
                {
                    prestige.RoomHighestLevelCalc();
                    taskCurrentProgress[i] = prestige.roomHighestLevel;
                }

                else if(i == 67)
                {
                    prestige.MostValuableGalaxySoldCalc();
                    taskCurrentProgress[i] = prestige.mostValuableGalaxySold;
                }

                else if(i == 68)
                {
                    prestige.RoomsBuiltCalc();
                    taskCurrentProgress[i] = prestige.roomsBuilt;
                }

                else if(i == 69)
                {
                    prestige.MostValuableGalaxySoldCalc();
                    taskCurrentProgress[i] = prestige.mostValuableGalaxySold;
                }

                else if(i == 80)
                {
                    // Tasks 80, 82, 84, 86, 89 and 92 all read managersHiredTotal; only the target
                    // grows along the chain.
                    taskCurrentProgress[i] = managers.managersHiredTotal;
                }

                else if(i == 81)
                {
                    // The assigned count is recomputed before it is read.
                    managers.ManagersCurrentlyAssignedCalc();
                    taskCurrentProgress[i] = managers.managersCurrentlyAssigned;
                }

                else if(i == 82)
                {
                    taskCurrentProgress[i] = managers.managersHiredTotal;
                }

                else if(i == 83)
                {
                    taskCurrentProgress[i] = managers.managersPromoted;
                }

                else if(i == 84)
                {
                    taskCurrentProgress[i] = managers.managersHiredTotal;
                }

                else if(i == 85)
                {
                    taskCurrentProgress[i] = managers.highestLevelManagerOwnedOnce;
                }

                else if(i == 86)
                {
                    taskCurrentProgress[i] = managers.managersHiredTotal;
                }

                else if(i == 87)
                {
                    taskCurrentProgress[i] = managers.managersPromoted;
                }

                else if(i == 88)
                {
                    taskCurrentProgress[i] = managers.highestLevelManagerOwnedOnce;
                }

                else if(i == 89)
                {
                    taskCurrentProgress[i] = managers.managersHiredTotal;
                }

                else if(i == 90)
                {
                    taskCurrentProgress[i] = managers.managersPromoted;
                }

                else if(i == 91)
                {
                    taskCurrentProgress[i] = managers.highestLevelManagerOwnedOnce;
                }

                else if(i == 92)
                {
                    taskCurrentProgress[i] = managers.managersHiredTotal;
                }



                
                // The two flags choose which progress and target pair is compared. Tasks 7, 13,
                // 14, 42 and 44 have no branch above and are flagged to use taskCurrentProgress2,
                // so their completion depends entirely on that array.
                if(!taskVariableMaxProgressBool[i] && !taskVariableProgressBool[i])
                {
                    // Ratio example: 30 of 50 gives 0.6; progress above the target gives a value
                    // over 1, which the Slider clamps to its maximum.
                    taskCurrentProgressPercent[i] = taskCurrentProgress[i] / taskMaxProgress[i];

                    if(taskCurrentProgress[i] >= taskMaxProgress[i])
                    {
                        // taskComplete stays true once set, but taskRewardsReady counts only tasks
                        // that meet the target in this pass.
                        taskComplete[i] = true;
                        taskRewardsReady = taskRewardsReady + 1;
                    }
                }

                else if(taskVariableMaxProgressBool[i] && !taskVariableProgressBool[i])
                {
                    // Task 11 path: a galaxy value of 23,000 against a target of 23,000 gives 1.0
                    // and completes the task.
                    taskCurrentProgressPercent[i] = taskCurrentProgress[i] / taskMaxProgress2[i];

                    if(taskCurrentProgress[i] >= taskMaxProgress2[i])
                    {
                        taskComplete[i] = true;
                        taskRewardsReady = taskRewardsReady + 1;
                    }
                }

                else if(!taskVariableMaxProgressBool[i] && taskVariableProgressBool[i])
                {
                    taskCurrentProgressPercent[i] = taskCurrentProgress2[i] / taskMaxProgress[i];

                    if(taskCurrentProgress2[i] >= taskMaxProgress[i])
                    {
                        taskComplete[i] = true;
                        taskRewardsReady = taskRewardsReady + 1;
                    }
                }

                else
                {
                    taskCurrentProgressPercent[panelTaskInt[i]] = taskCurrentProgress2[panelTaskInt[i]] / taskMaxProgress2[panelTaskInt[i]];

                    if(taskCurrentProgress2[i] >= taskMaxProgress2[i])
                    {
                        taskComplete[i] = true;
                        taskRewardsReady = taskRewardsReady + 1;
                    }
                }

                

                // Appends the ready task to the tile map in ascending task order; for example,
                // ready tasks 9, 30 and 80 fill tiles 0, 1 and 2.
                panelTaskInt[tempInt] = i;
                tempInt = tempInt + 1;
            }
        }

        // The dot shows the count as text, e.g. "2", and is hidden when the count is zero.
        if(taskRewardsReady > 0)
        {
            topRightTaskIconDotObject.SetActive(true);
            topRightTaskIconDotText.text = "" + taskRewardsReady;
        }
    
        else
        {
            topRightTaskIconDotObject.SetActive(false);
        }

        
    }
	
    /// <summary>
    /// Refreshes the counters and tile map first, then shows one tile per ready task, hides the
    /// rest, and writes text, slider, label and button state through panelTaskInt.
    /// </summary>
    public void TaskPanelUpdate()
    {
        CalculateTasksAvailable();
    	CheckTasksProgress();

    	for(int i = 0; i < tasksAvailable; i = i + 1)
        {
            taskTileObject[i].SetActive(true);
        }

        // Tiles from tasksAvailable onward are hidden, so the tile of a claimed task disappears.
        for(int i = tasksAvailable; i < taskTileObject.Length; i = i + 1)
        {
            taskTileObject[i].SetActive(false);
        }

        for(int i = 0; i < tasksAvailable; i = i + 1)
        {
            // The reward line shows cash through Converter, or a dark matter amount with its image
            // object enabled.
            taskDescriptionText[i].text = taskDescriptionString[panelTaskInt[i]];

            if(!taskRewardIsDarkMatter[panelTaskInt[i]])
            {
                taskRewardText[i].text = "奖励: $ " + Converter.Instance.GetNumberIntoString(taskRewardCashAmount[panelTaskInt[i]], false, false);
                taskRewardImageObject[i].SetActive(false);
            }

            else
            {
                taskRewardText[i].text = "奖励:        " + taskRewardDarkMatterAmount[panelTaskInt[i]].ToString("f0");
                taskRewardImageObject[i].SetActive(true);
            }

            // The slider uses the ratio from CheckTasksProgress, which was already computed from
            // the right progress and target pair.
            taskSlider[i].value = taskCurrentProgressPercent[panelTaskInt[i]];

            // Copies the variable values into the fixed arrays so the label code below needs only
            // one pair; for task 11 this overwrites taskMaxProgress with the computed target.
            if(taskVariableMaxProgressBool[panelTaskInt[i]])
            {
                taskMaxProgress[panelTaskInt[i]] = taskMaxProgress2[panelTaskInt[i]];
            }

            if(taskVariableProgressBool[panelTaskInt[i]])
            {
                taskCurrentProgress[panelTaskInt[i]] = taskCurrentProgress2[panelTaskInt[i]];
            }

            // Types 0 and 1 print whole numbers, e.g. "1 / 1" or "30 / 50".
            if(taskProgressType[panelTaskInt[i]] == 0)
            {
                taskSliderText[i].text = taskCurrentProgress[panelTaskInt[i]].ToString("f0") + " / " + taskMaxProgress[panelTaskInt[i]].ToString("f0");
            }

            else if(taskProgressType[panelTaskInt[i]] == 1)
            {
                taskSliderText[i].text = taskCurrentProgress[panelTaskInt[i]].ToString("f0") + " / " + taskMaxProgress[panelTaskInt[i]].ToString("f0");
            }

            else if(taskProgressType[panelTaskInt[i]] == 2)
            {
                // Money tasks format both sides through Converter, e.g. a $30,000 sales target on
                // task 35.
                taskSliderText[i].text = "$ " + Converter.Instance.GetNumberIntoString(taskCurrentProgress[panelTaskInt[i]], false, false) + " / $ " + Converter.Instance.GetNumberIntoString(taskMaxProgress[panelTaskInt[i]], false, false);
            }

            else
            {
                taskSliderText[i].text = taskCurrentProgress[panelTaskInt[i]].ToString("f2") + " / " + taskMaxProgress[panelTaskInt[i]].ToString("f2");
            }


            // The button is live only for a task that is complete and unpaid; paying clears
            // taskReady, so a claimed task leaves the panel at the next refresh.
            if(taskComplete[panelTaskInt[i]] && !taskRewardClaimed[panelTaskInt[i]])
            {
                taskButton[i].interactable = true;
            }

            else
            {
                taskButton[i].interactable = false;
            }
        }
    }

    /// <summary>
    /// Closes the other UI, shows the panel, starts a refresh twice per second, and marks the
    /// new-task notice as seen.
    /// </summary>
    public void TaskPanelOpen()
    {
        sounds.Sound0();
        uiManager.CloseAll();
        taskPanel.SetActive(true);
        taskPanelOpenBool = true;
        StartCoroutine("TaskPanelUpdateFunction");
        newTaskTextObject.SetActive(false);
        newTaskAcknowledgedBool = true;
        taskHelpArrowObject.SetActive(false);
    }

    /// <summary>
    /// Clearing the flag lets TaskPanelUpdateFunction exit after its current wait.
    /// </summary>
    public void TaskPanelClose()
    {
        sounds.Sound1();
        taskPanel.SetActive(false);
        taskPanelOpenBool = false;
    }

    /// <summary>
    /// The flag is checked before each pass, so once the panel closes the loop ends after the
    /// pending wait without another update.
    /// </summary>
    public IEnumerator TaskPanelUpdateFunction()
    {
        while (taskPanelOpenBool)
        {
            TaskPanelUpdate();
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Entry point for a fresh start; it begins the delayed unlock of the first task.
    /// </summary>
    public void TasksStart()
    {
        StartCoroutine("TaskStartDelay");
    }

    /// <summary>
    /// After 3 seconds, makes task 0 ready, sets tasksAvailable to 1 directly, shows the icon and
    /// the new-task notice, and starts the 3-second progress poll.
    /// </summary>
    public IEnumerator TaskStartDelay()
    {
        yield return new WaitForSeconds(3f);
        taskReady[0] = true;
        tasksAvailable = 1;
        topRightTaskIconObject.SetActive(true);
        newTaskTextObject.SetActive(true);
        newTaskAcknowledgedBool = false;
        StartCoroutine("CheckTasksProgressFunction");
    }
}
