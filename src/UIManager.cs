/*
 * Runs the game's screen layer. It holds the other game systems and the widgets of many panels,
 * opens and closes those panels, and copies game state into labels, sliders and button states. For
 * player actions such as selling resources, buying planets and cancelling smelts, it writes back
 * to the systems. Many panels pair an Open method, which calls CloseAll first and sets an
 * ...OpenBool flag, with a Close method that clears the flag and stops, by name, the coroutine the
 * Open started. CloseAll reads those flags in a fixed order and closes one panel per call, which
 * is also how Escape steps back. Selections arrive through static IntSelect fields that callers
 * must set before calling in, and Initialization must run once after the other systems hold their
 * loaded data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

/// <summary>
/// Public fields are scene references or tunables set in the inspector, and none is created in this
/// class. An unassigned one therefore shows up as a null error only when the method or coroutine
/// that uses it first runs, not when the scene loads.
/// </summary>
public class UIManager : MonoBehaviour
{

	/// <summary>
	/// Game systems this class reads and, in places such as SellResources, PlanetUnlock and
	/// SmeltCancel, writes directly. It does not own their state, so what it shows is only as fresh
	/// as the last refresh that read them.
	/// </summary>
	public Homebase homebase;
	public Planets planets;
	public Smelting smelting;
	public Crafting crafting;
	public Spaceships spaceships;
	public Projects projects;
	public Sounds sounds;
	public Boosts boosts;
	public Shipments shipments;
	public Asteroid asteroid;
	public Achievements achievements;
	public SaveLoad saveLoad;
	public Rovers rovers;
	public Managers managers;
	public Colonize colonize;
	public DailyGift dailyGift;
	public Prestige prestige;
	public Market market;
	public Dialogue dialogue;
	public Tasks tasks;
	public Challenge challenge;
	public ResourceDetail resourceDetail;
	public Ads ads;
	public Beacon beacon;
	public Tooltips tooltips;

	public Text cashText;
	/// <summary>
	/// The dark matter and prestige labels change only through DarkMatterUpdate and
	/// PrestigeCurrencyUpdate, so any code that changes those values must call the matching method
	/// afterwards.
	/// </summary>
	public Text darkMatterText;
	public GameObject darkMatterImageObject;
	public GameObject darkMatterTextObject;
	public GameObject prestigeCurrencyTextObject;
	public Text prestigeCurrencyText;
	public float cashAnimDurationSec = 0.3f;

	public GameObject planetPanel;
	public Image planetImage;
	public Text planetNameText;
	/// <summary>
	/// Planet detail widgets indexed by resource slot 0 to 2. A planet offers one to three
	/// resources, and the methods below write only the first planetResourcesAvailable slots.
	/// </summary>
	public GameObject[] planetResourcePanel;
	public Text[] planetResourceYieldText;
	public Text[] planetResourcePerSecText;
	public Text[] planetResourceCountText;
	public Text[] planetResourceNameText;
	public Image[] planetResourceImage;
	public Text miningSpeedText, travelSpeedText, cargoText;
	public Text miningSpeedUpgradeCostText, travelSpeedUpgradeCostText, cargoUpgradeCostText;
	public Text miningSpeedLevelText, travelSpeedLevelText, cargoLevelText;
	/// <summary>
	/// Upgrade buttons in a fixed order: 0 mining speed, 1 travel speed, 2 cargo. This matches the
	/// three cost checks in PlanetUpgradeButtonLockUnlock.
	/// </summary>
	public Button[] planetUpgradeButton;
	public Image[] planetUpgradeButtonImage;
	public Color planetUpgradeButtonEnabledColor;
	public Color planetUpgradeButtonDisabledColor;
	public Color greenColor;

	public GameObject[] planetObject;
	public Text[] planetPriceText;
	/// <summary>
	/// Indexed by resource slot. The star marks the slot stored in planetResourcePriority1 for the
	/// planet on show.
	/// </summary>
	public GameObject[] priorityCheckbox;
	public GameObject[] priorityCheckboxStar;
	public GameObject planetPanelLeftArrowObject;
	public GameObject planetPanelRightArrowObject;
	/// <summary>
	/// Loop flag for the arrow searches. It is set when an owned planet is found and cleared once
	/// the panel has reopened, so it is false between calls.
	/// </summary>
	public bool planetUnlockedSeekBool;
	/// <summary>
	/// Open flags that CloseAll and CloseAllOtherMainPanels read to decide what to close. Each is
	/// set by its Open method and cleared by its Close method, so a panel shown or hidden any other
	/// way leaves its flag out of step with the screen.
	/// </summary>
	public bool planetPanelOpenBool;
	public bool resourcePanelOpenBool;
	public bool smeltPanelOpenBool;
	public bool projectPanelOpenBool;
	public bool boostPanelOpenBool;
	public bool arkPanelOpenBool;
	/// <summary>
	/// Which resource tab is showing. Each ResourcePanelSwitchTo method sets one of these and
	/// clears the other two, and Initialization picks ore. The flag outlives closing the panel, so
	/// the same tab comes back on reopen.
	/// </summary>
	public bool orePanelOpenBool;
	public bool alloyPanelOpenBool;
	public bool itemPanelOpenBool;
	public bool smeltRecipePanelOpenBool;
	/// <summary>
	/// True for the smelting tab and false for crafting. It is kept across closes so SmeltPanelOpen
	/// returns to the last tab, and many smelt methods read it to choose between smelting and
	/// crafting data.
	/// </summary>
	public bool smeltSpecificPanelOpenBool;
	public bool craftSpecificPanelOpenBool;
	public bool statsPanelOpenBool;
	public bool settingsPanelOpenBool;
	public bool creditsPanelOpenBool;
	public bool achievementsPanelOpenBool;
	public bool projectDetailPanelOpenBool;
	/// <summary>
	/// planetSpriteArray is indexed by planet number. resourceSpriteArray is indexed by resource
	/// index, the same index used for homebase.resourceCount.
	/// </summary>
	public Sprite[] planetSpriteArray;
	public Sprite[] resourceSpriteArray;
	public Image[] planetSpaceImage;
	public GameObject[] planetUnlockPriceObject;

	public GameObject resourcePanel;
	public GameObject oreSpecificPanel;
	public GameObject alloySpecificPanel;
	public GameObject itemSpecificPanel;
	public Text resourcePanelOreButtonText;
	public Text resourcePanelAlloyButtonText;
	public Text resourcePanelItemButtonText;
	public Button resourcePanelAlloyButton;
	public Button resourcePanelItemButton;
	/// <summary>
	/// Resource panel arrays indexed by resource index: 0 to 29 ores, 30 to 69 alloys, 70 to 119
	/// items, the same ranges the tab loops below walk.
	/// </summary>
	public GameObject[] resourceTile;
	public Image[] resourceTileImage;
	public Text[] resourceCountText;
	public Slider resourceSlider;
	/// <summary>
	/// Units picked on the sell slider, rounded to whole units, and their cash worth.
	/// ResourceSliderValueChange writes both, and SellResources reads them.
	/// </summary>
	public float resourceSliderAmount;
	public float resourceSliderAmountValue;
	public Text resourceSliderAmountText;
	public Text resourceSliderAmountValueText;
	public GameObject resourceSellPanelCoverObject;
	public Color resourceTileUnselectedColor;
	public Text[] resourceValueText;
	public Image[] resourcePanelArrowImage;
	public GameObject[] resourcePanelArrowObject;
	public GameObject resourcePanelAlloyButtonArrow;

	public GameObject smeltPanel;
	public GameObject smeltRecipePanel;
	/// <summary>
	/// Smelter slot widgets indexed by slot 0 to 9 and shared by the smelting and crafting tabs.
	/// Each tab switch rewrites them, so they show whichever tab filled them last.
	/// </summary>
	public GameObject[] smeltIngredientBoxObject0;
	public GameObject[] smeltIngredientBoxObject1;
	public GameObject[] smeltIngredientBoxObject2;
	public Image[] smeltIngredientImage0;
	public Image[] smeltIngredientImage1;
	public Image[] smeltIngredientImage2;
	public Text[] smeltIngredientCountText0;
	public Text[] smeltIngredientCountText1;
	public Text[] smeltIngredientCountText2;
	public Image[] smeltProductImage;
	public Slider[] smeltSlider;
	public Text[] smeltSliderTimeText;
	public GameObject[] smeltRecipeItemsPanel;
	public GameObject[] smeltNoRecipePanel;
	public GameObject[] smeltCancelButtonObject;
	public GameObject[] smeltUnlockObject;
	public GameObject[] smeltTileObject;
	/// <summary>
	/// Recipe list tiles indexed by recipe number, one set for smelting and one for crafting. The
	/// list loop in SmeltRecipePanelOpen starts at 1 and never touches tile 0.
	/// </summary>
	public GameObject[] recipeUnlockObject;
	public Button[] recipeTileButton;
	public GameObject[] recipeTileObject;
	public Text[] recipeUnlockText;
	public GameObject[] recipeCraftingUnlockObject;
	public Button[] recipeCraftingTileButton;
	public GameObject[] recipeCraftingTileObject;
	public Text[] recipeCraftingUnlockText;
	public GameObject recipeSmeltScrollRectObject;
	public GameObject recipeCraftScrollRectObject;
	public Text[] recipeSmeltResourceCountRequiredText0;
	public Text[] recipeSmeltResourceCountRequiredText1;
	public Text[] recipeSmeltResourceCountRequiredText2;
	public Text[] recipeCraftResourceCountRequiredText0;
	public Text[] recipeCraftResourceCountRequiredText1;
	public Text[] recipeCraftResourceCountRequiredText2;
	public Text[] smelterUnlockPriceText;
	public Text[] smelterUnlockTypeText;
	public Text[] smeltRecipeTimeRequiredText;
	/// <summary>
	/// Scratch value reused for every recipe time in SmeltRecipeTimesUpdate. After that method runs
	/// it holds only the last recipe it formatted.
	/// </summary>
	public TimeSpan smeltRecipeTimeRequiredTimeSpan;
	public Text[] craftRecipeTimeRequiredText;
	public Text recipePanelTitleText;
	public Text[] smeltProductCountText;
	public Text topSmeltButtonText;
	public Text topCraftButtonText;
	public Button topCraftButton;

	public GameObject projectsPanel;
	public Text[] projectResourceCountText0;
	public Text[] projectResourceCountText1;
	public Text[] projectResourceCountText2;
	public Button[] projectUnlockButton;
	public Image[] projectUnlockButtonImage;
	public GameObject[] projectTileObject;
	public Sprite[] projectSprite;

	/// <summary>
	/// Bottom bar entries in a fixed order: 0 resources, 1 smelting and crafting, 2 projects, 3
	/// boosts, 4 prestige rewards. The Open and Close methods of those panels swap the sprite and
	/// icons at their own index.
	/// </summary>
	public GameObject BottomBarObject;
	public Button[] bottomBarButton;
	public GameObject[] bottomBarActiveIcon;
	public GameObject[] bottomBarInactiveIcon;
	public Sprite bottomBarActiveButtonSprite;
	public Sprite bottomBarInactiveButtonSprite;
	public Image[] bottomBarButtonImage;
	public GameObject[] bottomBarButtonArrowObject;
	public GameObject statsIconObject;
	public GameObject achievementsIconObject;

	public Color noColor;
	public Color planetLockedColor;
	public Color blueColor;
	public Color brightBlueColor;
	public Color whiteColor;
	public Color[] resourceColor;
	public Color greyInactiveTextColor;
	public Color blackColor;
	public Color whiteWithLittleGray;
	public Color topRightIconsColor;
	public Color darkGreyBackground;
	public Color redColor;
	public Color tealTileColor;

	public GameObject settingsPanel;
	public GameObject devPanel;
	public GameObject creditsPanel;
	public GameObject changeLog;
	public GameObject resetPanel;
	public Toggle musicMuteToggle;
	public Toggle soundMuteToggle;
	public Toggle notificationsToggle;
	public GameObject settingsRestorePurchaseButtonObject;
	public Text settingsVersionNumberText;

	public GameObject boostPanel;
	public Button[] boostButton;
	public Text[] boostButtonText;
	public GameObject[] boostCostObject;
	public GameObject[] boostFreeBoostTextObject;
	public Text[] boostFreeBoostText;
	public Text boostCashWindfallText;
	public Text planetBoostTimerText;
	public Text productionBoostTimerText;
	public Text adBoostTimerText;
	public GameObject planetBoostTimeTextObject;
	public GameObject productionBoostTimeTextObject;
	public GameObject adBoostTimeTextObject;

	public GameObject statsPanel;
	public bool statsPanelOpen;

	public GameObject statsCurrentGalaxyPanel;
	/// <summary>
	/// Which stats tab StatsPanelOpen shows. The StatsSwitch methods set one of these and clear the
	/// other two, and Initialization starts on the current galaxy tab.
	/// </summary>
	public bool statsCurrentGalaxyPanelOpen;
	public Text statsCurrentGalaxyButtonText;
	public Text galaxyFoundedDateText;
	public Text galaxyTotalValueText;
	public Text allOresValueText;
	public Text allAlloysValueText;
	public Text allItemsValueText;
	public Text allResourcesValueText;
	public Text allPlanetsValuePerSec;

	public GameObject statsLegacyPanel;
	public bool statsLegacyPanelOpen;
	public Text statsLegacyButtonText;
	public Text statsGameStartedText;
	public Text statsAllGalaxiesValue;
	public Text statsGalaxiesSold;
	public Text statsPlanetsColonized;
	public Text statsCreditsEarned;
	public Text asteroidsMinedText;
	public Text statsMaxIdleTimeText;
	public Text statsNextChallengeTimeText;
	public Text statsChallengeBadgesText;
	public Text statsChallengeBestTierText;
	public Text statsTimeUntilDailyGiftText;

	public GameObject statsPastGalaxiesPanel;
	public bool statsPastGalaxiesPanelOpen;
	public Text statsPastGalaxiesButtonText;
	public Button statsPastGalaxiesButton;
	public Text[] statsPastGalaxyValueText;
	public Text[] statsPastGalaxyDateText;
	public GameObject[] statsPastGalaxyTile;

	public GameObject exitScreen;

	//Cash Animation Stuff
	public float savedDisplayedCash;
	/// <summary>
	/// displayedCash is the figure on screen. CashUpdateShutOffChecker hides cashCounter once this
	/// equals homebase.cash, and CashUpdate copies it into savedDisplayedCash as the start of the
	/// next count.
	/// </summary>
	public float displayedCash;
	public float currentCash;
	public float cashAnimTimer = 0;
	public GameObject cashCounter;

	public Button homePlanetButton;
	public GameObject welcomeBackPanel;
	public Text welcomeBackTimeAwayText, welcomeBackMaxIdleTimeText;
	public Slider welcomeBackBatterySlider;
	public bool welcomeBackPanelOpenBool;

	public GameObject projectDetailPanel;
	public Text projectDetailName;
	public Text projectDetailDescription;
	public Image projectDetailImage;
	public GameObject[] projectDetailTileObject;
	public Image[] projectDetailResourceImage;
	public Text[] projectDetailResourceAmountText;
	public Button projectDetailUnlockButton;
	public Image projectDetailUnlockButtonImage;
	public GameObject[] projectDetailResourceTile;
	public Text projectDetailUnlockButtonText;
	public GameObject projectDetailProjectResearchedObject;
	public GameObject projectDetailUnlockButtonObject;

	public Button[] projectButton;
	public Image[] projectImage;
	public Image[] projectBGImage;
	public GameObject[] projectButtonCover;

	public GameObject managerPanel;
	public bool managerPanelOpenBool;
	public GameObject[] managerTile;
	public Text[] managerNameText;
	public GameObject[] managerImageObject;
	public Text[] managerStatText0;
	public Text[] managerStatText1;
	public GameObject[] managerStar0;
	public GameObject[] managerStar1;
	public GameObject[] managerStar2;
	public GameObject[] managerStar3;
	public GameObject[] managerStar4;
	public GameObject[] managerStar5;
	public Text managerSlotsText;
	public Text managerAssignedNameText;
	public Text managerAssignedStat0, managerAssignedStat1;
	public GameObject[] managerAssignedStar;
	public GameObject managerAssignedTile;
	public Button managerAssignedButton;
	public GameObject noManagerAvailableObject;
	public bool noManagerAvailableBool;
	public GameObject managerPlanetGroupObject;
	public GameObject managerNoFreeManagerSlotsTextObject;
	public GameObject managerPanelSlotsObject;
	public GameObject managerPanelRecruitButtonObject;
	public Text managerPanelTopCardsTitleText;
	public Text managerPanelBottomCardsTitleText;
	public Text managerMenuTitleText;

	public GameObject managerRecruitPanel;
	public bool managerRecruitPanelOpenBool;
	public Text managerRecruitSlotIncreaseText;
	public Button[] managerRecruitHireButton;
	public GameObject managerRecruitManagerLimitReached;
	public GameObject[] managerRecruitFreeTextObject;
	public Text[] managerRecruitFreeText;
	public GameObject[] managerRecruitCostTile;
	public GameObject managerDetailPanel;
	public bool managerDetailPanelOpenBool;
	public Text managerDetailNameText;
	public GameObject[] managerDetailStar;
	public Text managerDetailStatus;
	public Text[] managerDetailBaseStatText;
	public Button managerDetailAssignButton;
	public Text managerDetailAssignButtonText;
	public Button managerDetailPromoteButton;
	public GameObject managerDetailAssignButtonObject;
	public GameObject managerDetailPromoteButtonObject;
	public GameObject managerDetailDiscardButtonObject;
	public GameObject managerPromotedTextObject;
	public GameObject managerPlanetObject;
	public Image managerPlanetImage;
	public Text managerPlanetBenefit;
	public Text managerPlanetName;
	public Text managerPlanetClass;
	public GameObject[] managerPlanetStar;
	/// <summary>
	/// Index of the manager that the planet panel or manager panel is showing, copied from
	/// planets.managerAssignedInt before use.
	/// </summary>
	public int managerInt;
	public GameObject managerSlotsPanel;
	public Text managerSlotsPrice;
	public bool managerSlotPanelOpenBool;
	public GameObject maxSlotsReachedObject;
	public Button managerSlotsIncreaseButton;
	public bool managerPromotePanelOpenBool;
	public Button managerPromotePanelPromoteButton;
	public Text managerPromoteDiscardCountText;
	public Image[] managerCardImage;
	public GameObject managerPromoteStuffTile;
	public Text managerPromoteDiscardRulesText;
	public GameObject managerDiscardPanel;
	public bool managerDiscardPanelOpenBool;
	public GameObject[] managerAssignedSpaceIconObject;

	public GameObject dailyGiftPanel;
	public bool dailyGiftPanelOpenBool;
	public GameObject dailyGiftButtonObject;
	public GameObject[] dailyGiftCover;
	public Button dailyGiftClaimButton;
	public Text dailyGiftClaimButtonText;

	public GameObject prestigeRewardPanel;
	public bool prestigeRewardPanelOpenBool;
	public GameObject[] prestigeRewardTile;
	public Button[] prestigeRewardUpgradeButton;
	public Text[] prestigeRewardUpgradeCostText;
	public Text[] prestigeRewardNameText;
	public Text[] prestigeRewardLevelText;
	public Text[] prestigeRewardBenefitText;
	public Button prestigeRewardSellGalaxyButton;
	public Button prestigeRewardNewRewardButton;
	public Text prestigeRewardNewRewardButtonText;
	public GameObject prestigeRewardNewRoomArrow;
	public GameObject prestigePanel;
	public bool prestigePanelOpenBool;
	public Text prestigePanelGalaxyValueText;
	public Text prestigePanelRewardAmountText;
	public Text prestigePanelPrestigeBonusText;
	public Text prestigePanelBaseRewardText;
	public Button prestigePanelSellGalaxyButton;
	public Button prestigePanelDoubleSellGalaxyButton;
	public GameObject prestigePanelRequireTextObject;

	public GameObject marketPanel;
	public bool marketPanelOpenBool;
	public GameObject[] marketCurrentResourceTile;
	public Image[] marketCurrentResourceImage;
	public Image[] marketCurrentResourceArrowImage;
	public Text[] marketCurrentResourceBenefitText;
	public Text marketNextChangeTimeText;
	public GameObject marketNextChangeUnknownTextObject;
	public GameObject upperMarketButtonObject;
	public GameObject marketNoChangesTextObject;
	public Sprite simpleArrowSprite;
	public Sprite simpleArrowDoubleSprite;
	public GameObject marketUpcomingMarketGroupObject;
	public GameObject[] marketUpcomingResourceTile;
	public Image[] marketUpcomingResourceImage;
	public Image[] marketUpcomingResourceArrowImage;
	public Text[] marketUpcomingResourceBenefitText;
	public GameObject marketUpcomingNoChangesTextObject;

	public GameObject storePanel;
	public bool storePanelOpenBool;
	public Button starterBundleButton;
	public Button epicBundleButton;
	public Button disableAdsButton;
	public GameObject starterBundlePriceObject;
	public GameObject epicBundlePriceObject;
	public GameObject disableAdsPriceObject;
	public GameObject starterBundlePurchasedObject;
	public GameObject epicBundlePurchasedObject;
	public GameObject disableAdsPurchasedObject;

	/// <summary>
	/// Deferred actions. The first starts the rate prompt when CloseAll next closes the planet
	/// panel; the second starts the starter pack offer when the daily gift panel next closes.
	/// </summary>
	public bool rateGameOnNextCloseBool;
	public bool starterPackAdActivateOnNextCloseBool;

	public GameObject zoomPanel;

	public bool backButtonBool;

	/// <summary>
	/// Shared loop counters kept as fields. PlanetPanelRoutine uses j, and the smelt methods use k
	/// for the slot they fill; each user sets the counter before reading it.
	/// </summary>
	public int i;
	public int j;
	public int k;

	/// <summary>
	/// Cached waits, so refresh loops yield the same object each pass instead of making a new one.
	/// timer1 (0.1 s) drives counts, timer3 (about 60 times a second) drives smelt bars, and timer4
	/// (1 s) drives stats, projects, boosts and the cash check.
	/// </summary>
	WaitForSeconds refreshTimer1 = new WaitForSeconds(0.1f);
	WaitForSeconds refreshTimer2 = new WaitForSeconds(0.5f);
	WaitForSeconds refreshTimer3 = new WaitForSeconds(0.017f); //60fps
	WaitForSeconds refreshTimer4 = new WaitForSeconds(1f);

	void Update()
	{
		// Unity also reports the Android back button as KeyCode.Escape, so the hardware back
		// button steps back through open panels one per press.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// CloseAll reads this flag to open the exit screen only when nothing else was open;
			// CloseAll clears it on entry, so a CloseAll nested in a close handler cannot see it.
			backButtonBool = true;
			CloseAll();
		}
	}

	/// <summary>
	/// Sets which tabs and bottom bar buttons respond, based on saved project and task progress,
	/// and picks the default tabs. It then hooks the sell slider, shows the cash with no count-up,
	/// starts the one-second cash checker and refreshes both currency labels. Calling it a second
	/// time adds a second slider listener and a second checker coroutine.
	/// </summary>
	public void Initialization()
	{
		// The alloy tab and bottom bar button 1 need project 0. This if/else sets both either way,
		// so it must stay before the project 3 check, which only turns the alloy tab on and would
		// otherwise be undone.
		if (projects.projectUnlockedBool[0])
		{
			resourcePanelAlloyButton.interactable = true;
			resourcePanelAlloyButtonText.color = whiteColor;
			bottomBarButton[1].interactable = true;
		}
		else
		{
			resourcePanelAlloyButton.interactable = false;
			resourcePanelAlloyButtonText.color = greyInactiveTextColor;
			bottomBarButton[1].interactable = false;
		}
		// The asteroid miner (project 3) opens the alloy tab too.
		if (projects.projectUnlockedBool[3])
		{
			resourcePanelAlloyButton.interactable = true;
			resourcePanelAlloyButtonText.color = whiteColor;
		}

		// Project 2 opens the item tab and the craft tab button together, and greys both when it
		// is locked.
		if (projects.projectUnlockedBool[2])
		{
			resourcePanelItemButton.interactable = true;
			resourcePanelItemButtonText.color = whiteColor;
			topCraftButtonText.color = whiteColor;
			topCraftButton.interactable = true;
		}
		else
		{
			resourcePanelItemButton.interactable = false;
			resourcePanelItemButtonText.color = greyInactiveTextColor;
			topCraftButtonText.color = greyInactiveTextColor;
			topCraftButton.interactable = false;
		}

		// Bottom bar buttons 2 and 3 open with tasks 1 and 3. Only whether the task is complete
		// counts here.
		if (tasks.taskComplete[1])
		{
			bottomBarButton[2].interactable = true;
		}
		else
		{
			bottomBarButton[2].interactable = false;
		}

		if (tasks.taskComplete[3])
		{
			bottomBarButton[3].interactable = true;
		}
		else
		{
			bottomBarButton[3].interactable = false;
		}

		// Button 4 opens when any one of three holds: galaxy value above 2,500,000, task 60 ready,
		// or a galaxy sold before. A player who has sold a galaxy therefore keeps it even at a
		// value of 0.
		if (homebase.galaxyTotalValue > 2500000 || tasks.taskReady[60] || prestige.galaxiesSold > 0)
		{
			bottomBarButton[4].interactable = true;
		}
		else
		{
			bottomBarButton[4].interactable = false;
		}

		// Default tabs at start: ores in the resource panel, smelting in the smelt panel and the
		// current galaxy in stats. The panels open on these until the player switches.
		orePanelOpenBool = true;
		smeltSpecificPanelOpenBool = true;

		statsCurrentGalaxyPanelOpen = true;

		// The slider's own change event recomputes the sell figures. Other code also calls
		// ResourceSliderValueChange directly, because the figures change with the stock and not
		// just with the handle.
		resourceSlider.onValueChanged.AddListener(delegate
		{
			ResourceSliderValueChange();
		});

		// Starting the shown cash at the real cash means there is no count-up from zero on load.
		// It also lets the checker coroutine hide the counter on its first pass.
		displayedCash = homebase.cash;
		cashText.text = "$ " + Converter.Instance.GetNumberIntoString(displayedCash);

		// Nothing in this class stops it, so it loops for as long as this component runs.
		StartCoroutine("CashUpdateShutOffChecker");
		DarkMatterUpdate();
		PrestigeCurrencyUpdate();

		//set bottom bar buttons
		for (int x = 0; x <= 4; x++)
		{
			bottomBarButtonImage[x].sprite = bottomBarInactiveButtonSprite;
			bottomBarActiveIcon[x].SetActive(false);
			bottomBarInactiveIcon[x].SetActive(true);
		}
	}

	public void ActivateBottomPanel()
	{
		BottomBarObject.SetActive(true);
	}

	/// <summary>
	/// Sells resourceSliderAmount units of the selected resource for resourceSliderAmountValue.
	/// Both figures come from the last ResourceSliderValueChange, not from a fresh reading. It then
	/// adds the cash, starts the cash count, plays the sale sound, advances the tutorial, updates
	/// the sale statistics and task progress, and recomputes the slider figures for the smaller
	/// stock.
	/// </summary>
	public void SellResources()
	{
		homebase.cash += resourceSliderAmountValue;
		// The stored amount can exceed the current count if the stock fell after the last slider
		// calculation. The clamp below floors the count at zero in that case, and the cash added
		// above stays as it is.
		homebase.resourceCount[IntSelect.resourceSelectInt] -= resourceSliderAmount;
		if (homebase.resourceCount[IntSelect.resourceSelectInt] < 0)
		{
			homebase.resourceCount[IntSelect.resourceSelectInt] = 0;
		}
		sounds.Sound2();
		CashUpdate();
		dialogue.Tutorial4();

		// The lifetime and this-galaxy sale counters grow together, by the same units and the same
		// cash.
		homebase.resourceSoldTotal[IntSelect.resourceSelectInt] += resourceSliderAmount;
		homebase.resourceSoldThisGalaxy[IntSelect.resourceSelectInt] += resourceSliderAmount;

		homebase.resourceSoldValueTotal[IntSelect.resourceSelectInt] += resourceSliderAmountValue;
		homebase.resourceSoldValueThisGalaxy[IntSelect.resourceSelectInt] += resourceSliderAmountValue;

		// Resource indexes 0 to 29 are ores, 30 to 69 are alloys, and the rest are items.
		// Progress for tasks 13 and 42 only builds while the task is ready.
		if (IntSelect.resourceSelectInt < 30)
		{
			homebase.oresSoldValueTotal += resourceSliderAmountValue;
			homebase.oresSoldValueTotalThisGalaxy += resourceSliderAmountValue;
		}
		else if (IntSelect.resourceSelectInt >= 30 && IntSelect.resourceSelectInt < 70)
		{
			homebase.alloysSoldValueTotal += resourceSliderAmountValue;
			homebase.alloysSoldValueTotalThisGalaxy += resourceSliderAmountValue;

			// Task 13 counts cash from alloy sales and task 42 cash from item sales; ore sales
			// feed no task here.
			if (tasks.taskReady[13])
			{
				tasks.taskCurrentProgress2[13] += resourceSliderAmountValue;
			}
		}
		else
		{
			homebase.itemsSoldValueTotal += resourceSliderAmountValue;
			homebase.itemsSoldValueTotalThisGalaxy += resourceSliderAmountValue;

			if (tasks.taskReady[42])
			{
				tasks.taskCurrentProgress2[42] += resourceSliderAmountValue;
			}
		}

		// The slider keeps its fraction, so the next sale takes the same share of the smaller
		// stock: at 0.5 with 50 left, the next amount is 25.
		ResourceSliderValueChange();
	}

	/// <summary>
	/// Loops once a second for the life of the component. When the shown figure has caught up with
	/// homebase.cash, it turns off cashCounter.
	/// </summary>
	public IEnumerator CashUpdateShutOffChecker()
	{
		while (true)
		{
			// The comparison is exact equality, so the counter stays on while the shown figure
			// differs from the cash by any amount.
			if (homebase.cash == displayedCash)
			{
				cashCounter.SetActive(false);
			}
			yield return refreshTimer4;
		}
	}

	/// <summary>
	/// Shows the live cash at once: the counter starts again from the value on screen, and the
	/// large timer value takes its Lerp factor past 1 on the first frame, so it lands on the cash.
	/// </summary>
	public void CashUpdate()
	{
		savedDisplayedCash = displayedCash;
		cashAnimTimer = 1000000000f;
		cashCounter.SetActive(true);
	}

	/// <summary>
	/// Shows dark matter rounded to a whole number, so 12.6 shows as 13. Callers run it after
	/// changing homebase.darkMatter.
	/// </summary>
	public void DarkMatterUpdate()
	{
		darkMatterText.text = homebase.darkMatter.ToString("f0");
	}

	/// <summary>
	/// Same rounding for prestige currency; the Cheat and reward code must call it after changing
	/// homebase.prestigeCurrency.
	/// </summary>
	public void PrestigeCurrencyUpdate()
	{
		prestigeCurrencyText.text = homebase.prestigeCurrency.ToString("f0");
	}

	/// <summary>
	/// Closes at most one panel per call: the first open one in the chain below. Nested panels
	/// therefore close from the top down over repeated calls, such as repeated Escape presses. Open
	/// methods also call it to clear what was showing before they show their own panel, and because
	/// only one branch runs, those methods follow up with CloseAllOtherMainPanels.
	/// </summary>
	public void CloseAll()
	{
		// Cleared at once, so a CloseAll nested in a close handler, or a later button-driven one,
		// cannot open the exit screen.
		bool backButton = backButtonBool;
		backButtonBool = false;
		// The tooltip closes on every call, even when no panel branch runs.
		tooltips.CloseToolTip();

		// The order of these checks is the close priority. When several flags are set, only the
		// first match closes and a further call closes the next, so moving a branch changes which
		// panel Escape closes first.
		if (resourcePanelOpenBool)
		{
			ResourcePanelClose();
		}
		else if (marketPanelOpenBool)
		{
			MarketPanelClose();
		}
		else if (storePanelOpenBool)
		{
			// Ship teleports flagged while the store or settings panel was up play once it closes.
			// Each flag is cleared after its call, so each teleport plays only once.
			StorePanelClose();

			if (homebase.daughtershipTeleportInReadyBool)
			{
				homebase.DaughtershipTeleportIn();
				homebase.daughtershipTeleportInReadyBool = false;
			}
			if (homebase.eldershipTeleportInReadyBool)
			{
				homebase.EldershipTeleportIn();
				homebase.eldershipTeleportInReadyBool = false;
			}

		}
		else if (statsPanelOpenBool)
		{
			StatsPanelClose();
		}
		else if (achievementsPanelOpenBool)
		{
			AchievementsPanelClose();
		}
		else if (tasks.taskPanelOpenBool)
		{
			tasks.TaskPanelClose();
		}
		else if (prestigePanelOpenBool)
		{
			// With the confirm dialog up, one call closes only the dialog and the next call closes
			// the prestige panel.
			if (!prestige.prestigeConfirmPanelOpenBool)
			{
				PrestigePanelClose();
			}
			else
			{
				prestige.PrestigePanelConfirmClose();
			}
		}
		else if (rovers.roverMissionSelectPanelOpenBool)
		{
			// The rover mission and reward panels are checked before the rover panel, so the
			// panels on top of it close first.
			RoverMissionPanelClose();
		}
		else if (rovers.roverRewardPanelOpenBool)
		{
			RoverRewardPanelClose();
		}
		else if (rovers.roverPanelOpenBool)
		{
			RoverPanelClose();
		}
		else if (prestige.prestigeConstructRoomPanelOpenBool)
		{
			prestige.PrestigeConstructRoomPanelClose();
		}
		else if (projectDetailPanelOpenBool)
		{
			ProjectDetailPanelClose();
		}
		else if (dailyGiftPanelOpenBool)
		{
			DailyGiftPanelClose();
			if (starterPackAdActivateOnNextCloseBool && !homebase.starterBundleUnlockedBool)
			{
				homebase.StarterPackAdActivate();
			}
		}
		else if (projectDetailPanelOpenBool)
		{
			ProjectDetailPanelClose();
		}
		else if (projectPanelOpenBool)
		{
			ProjectPanelClose();
		}
		else if (boostPanelOpenBool)
		{
			BoostPanelClose();
		}
		else if (achievements.googlePlayPanelOpen)
		{
			achievements.GooglePlayPanelClose();
		}
		else if (settingsPanelOpenBool)
		{
			CloseSettingsPanel();
			if (homebase.daughtershipTeleportInReadyBool)
			{
				homebase.DaughtershipTeleportIn();
				homebase.daughtershipTeleportInReadyBool = false;
			}
			if (homebase.eldershipTeleportInReadyBool)
			{
				homebase.EldershipTeleportIn();
				homebase.eldershipTeleportInReadyBool = false;
			}

		}
		else if (managerSlotPanelOpenBool)
		{
			ManagerSlotPanelClose();
		}
		else if (managerDiscardPanelOpenBool)
		{
			ManagerDiscardClose();
		}
		else if (managerPromotePanelOpenBool)
		{
			ManagerPromotePanelClose();
		}
		else if (managerRecruitPanelOpenBool)
		{
			ManagerRecruitPanelClose();
		}
		else if (managerDetailPanelOpenBool)
		{
			ManagerDetailPanelClose();
		}
		else if (managerPanelOpenBool)
		{
			ManagerPanelClose();
		}
		else if (planetPanelOpenBool)
		{
			PlanetPanelClose();
			if (rateGameOnNextCloseBool)
			{
				homebase.RateGamePanelFunctionStart();
			}
		}
		else if (colonize.colonizePanelOpenBool)
		{
			ColonizePanelClose();
		}
		else if (homebase.starterPackSpecificPanelOpenBool)
		{
			homebase.StarterPackPanelClose();
		}
		else if (prestigeRewardPanelOpenBool)
		{
			// Closing the reward panel here also closes the construct room panel above it, in the
			// same call.
			if (prestige.prestigeConstructRoomPanelOpenBool)
			{
				prestige.PrestigeConstructRoomPanelClose();
			}
			PrestigeRewardPanelClose();
		}
		else if (smeltPanelOpenBool)
		{
			SmeltPanelClose();
		}
		else if (welcomeBackPanelOpenBool)
		{
			WelcomeBackPanelClose();
		}
		else if (beacon.beaconPanelOpenBool)
		{
			beacon.BeaconPanelClose();
		}
		else if (homebase.daughtershipDetailPanelOpenBool)
		{
			homebase.DaughtershipDetailPanelClose();
		}
		else if (homebase.eldershipDetailPanelOpenBool)
		{
			homebase.EldershipDetailPanelClose();
		}
		else if (challenge.challengeStartPanelOpen)
		{
			// Challenge dialogs close innermost first: the are-you-sure box, then the double
			// credits box, then the start panel. The progress panel below likewise closes its
			// end-early box before itself.
			if (challenge.challengeStartAreYouSureOpen)
			{
				challenge.ChallengeStartAreYouSureClose();
			}
			else if (challenge.doubleCreditsBool)
			{
				challenge.DoubleCreditsPanelClose();
			}
			else
			{
				challenge.ChallengeStartPanelClose();
			}
		}
		else if (challenge.challengeProgressPanelOpen)
		{
			if (challenge.challengeEndEarlyAreYouSurePanelOpenBool)
			{
				challenge.ChallengeEndEarlyAreYouSurePanelClose();
			}
			else
			{
				challenge.ChallengeProgressPanelClose();
			}
		}
		else if (backButton)
		{
			ExitScreenOpen();
		}
	}

	/// <summary>
	/// Keeps the five bottom bar panels (resources, smelt, projects, boosts and prestige rewards)
	/// to one at a time. Open methods call it after setting their own flag, so the new panel's
	/// block closes the other one. This is needed because the CloseAll at the start of each Open
	/// closes only the first open panel in its chain, which may be a dialog sitting above the old
	/// bottom bar panel.
	/// </summary>
	public void CloseAllOtherMainPanels()
	{
		// Each block runs only while its own panel is open and closes at most one other panel,
		// checking the rest in a fixed order and skipping itself.
		if (resourcePanelOpenBool)
		{
			if (smeltPanelOpenBool)
			{
				SmeltPanelClose();
			}
			else if (projectPanelOpenBool)
			{
				ProjectPanelClose();
			}
			else if (boostPanelOpenBool)
			{
				BoostPanelClose();
			}
			else if (prestigeRewardPanelOpenBool)
			{
				PrestigeRewardPanelClose();
			}
		}

		if (smeltPanelOpenBool)
		{
			if (resourcePanelOpenBool)
			{
				ResourcePanelClose();
			}
			else if (projectPanelOpenBool)
			{
				ProjectPanelClose();
			}
			else if (boostPanelOpenBool)
			{
				BoostPanelClose();
			}
			else if (prestigeRewardPanelOpenBool)
			{
				PrestigeRewardPanelClose();
			}
		}

		if (projectPanelOpenBool)
		{
			if (smeltPanelOpenBool)
			{
				SmeltPanelClose();
			}
			else if (resourcePanelOpenBool)
			{
				ResourcePanelClose();
			}
			else if (boostPanelOpenBool)
			{
				BoostPanelClose();
			}
			else if (prestigeRewardPanelOpenBool)
			{
				PrestigeRewardPanelClose();
			}
		}

		if (boostPanelOpenBool)
		{
			if (smeltPanelOpenBool)
			{
				SmeltPanelClose();
			}
			else if (projectPanelOpenBool)
			{
				ProjectPanelClose();
			}
			else if (resourcePanelOpenBool)
			{
				ResourcePanelClose();
			}
			else if (prestigeRewardPanelOpenBool)
			{
				PrestigeRewardPanelClose();
			}
		}

		if (prestigeRewardPanelOpenBool)
		{
			if (smeltPanelOpenBool)
			{
				SmeltPanelClose();
			}
			else if (projectPanelOpenBool)
			{
				ProjectPanelClose();
			}
			else if (boostPanelOpenBool)
			{
				BoostPanelClose();
			}
			else if (resourcePanelOpenBool)
			{
				ResourcePanelClose();
			}
		}
	}

	/// <summary>
	/// One click does one of three things: it aims a pending planet boost, opens the detail panel
	/// for an owned planet, or buys a locked planet when cash covers its price. A locked planet the
	/// player cannot afford does nothing. IntSelect.planetSelectInt must name the planet. The
	/// arrows, PlanetUnlock and several manager and colonize closes call it again to refresh the
	/// panel.
	/// </summary>
	public void PlanetPanelOpen()
	{
		// A pending planet boost takes the click: the planet becomes the boost target instead of
		// being opened or bought.
		if (!boosts.planetBoostSelectActive)
		{
			if (planets.planetUnlocked[IntSelect.planetSelectInt])
			{

				// CloseAll closes only the first open panel in its order. When this call refreshes
				// an open planet panel with nothing above it, that panel is the one closed, which
				// stops PlanetPanelRoutine before it is started again below.
				CloseAll();
				sounds.Sound0();
				planetPanel.SetActive(true);
				planetPanelOpenBool = true;
				planetImage.sprite = planetSpriteArray[IntSelect.planetSelectInt];
				// The label numbers planets from 1: index 2 shows as "3. " followed by its name.
				planetNameText.text = (IntSelect.planetSelectInt + 1).ToString("f0") + ". " + planets.planetName[IntSelect.planetSelectInt];

				// The arrows only show when the player owns a second planet to step to.
				if (homebase.planetsUnlocked > 1)
				{
					planetPanelLeftArrowObject.SetActive(true);
					planetPanelRightArrowObject.SetActive(true);
				}
				else
				{
					planetPanelLeftArrowObject.SetActive(false);
					planetPanelRightArrowObject.SetActive(false);
				}

				// The loop body does not depend on x, so it sets the same panels on every pass. A
				// planet with zero resources skips the loop and leaves the old panels as they were.
				for (int x = 0; x <= planets.planetResourcesAvailable[IntSelect.planetSelectInt] - 1; x++)
				{
					if (planets.planetResourcesAvailable[IntSelect.planetSelectInt] == 1)
					{
						planetResourcePanel[0].SetActive(true);
						planetResourcePanel[1].SetActive(false);
						planetResourcePanel[2].SetActive(false);
						planetResourceImage[0].sprite = resourceSpriteArray[planets.planetResource[IntSelect.planetSelectInt, 0]];
					}
					else if (planets.planetResourcesAvailable[IntSelect.planetSelectInt] == 2)
					{
						planetResourcePanel[0].SetActive(true);
						planetResourcePanel[1].SetActive(true);
						planetResourcePanel[2].SetActive(false);
						planetResourceImage[0].sprite = resourceSpriteArray[planets.planetResource[IntSelect.planetSelectInt, 0]];
						planetResourceImage[1].sprite = resourceSpriteArray[planets.planetResource[IntSelect.planetSelectInt, 1]];

					}
					else
					{
						planetResourcePanel[0].SetActive(true);
						planetResourcePanel[1].SetActive(true);
						planetResourcePanel[2].SetActive(true);
						planetResourceImage[0].sprite = resourceSpriteArray[planets.planetResource[IntSelect.planetSelectInt, 0]];
						planetResourceImage[1].sprite = resourceSpriteArray[planets.planetResource[IntSelect.planetSelectInt, 1]];
						planetResourceImage[2].sprite = resourceSpriteArray[planets.planetResource[IntSelect.planetSelectInt, 2]];

					}
				}

				// Priority stars appear once project 8 is unlocked, and the number of checkboxes
				// follows the resource count. Only the priority1 slot's star is lit; the stars at
				// the priority2 and priority3 slots are turned off.
				if (projects.projectUnlockedBool[8])
				{
					if (planets.planetResourcesAvailable[IntSelect.planetSelectInt] == 1)
					{
						priorityCheckbox[0].SetActive(true);
						priorityCheckbox[1].SetActive(false);
						priorityCheckbox[2].SetActive(false);
						priorityCheckboxStar[planets.planetResourcePriority1[IntSelect.planetSelectInt]].SetActive(true);
					}
					else if (planets.planetResourcesAvailable[IntSelect.planetSelectInt] == 2)
					{
						priorityCheckbox[0].SetActive(true);
						priorityCheckbox[1].SetActive(true);
						priorityCheckbox[2].SetActive(false);
						priorityCheckboxStar[planets.planetResourcePriority1[IntSelect.planetSelectInt]].SetActive(true);
						priorityCheckboxStar[planets.planetResourcePriority2[IntSelect.planetSelectInt]].SetActive(false);
					}
					else
					{
						priorityCheckbox[0].SetActive(true);
						priorityCheckbox[1].SetActive(true);
						priorityCheckbox[2].SetActive(true);
						priorityCheckboxStar[planets.planetResourcePriority1[IntSelect.planetSelectInt]].SetActive(true);
						priorityCheckboxStar[planets.planetResourcePriority2[IntSelect.planetSelectInt]].SetActive(false);
						priorityCheckboxStar[planets.planetResourcePriority3[IntSelect.planetSelectInt]].SetActive(false);
					}
				}

				// The Calc calls fill the planet figures and upgrade costs that the three Update
				// calls turn into labels, so they must run first.
				PlanetManagerInfoUpdate();
				planets.SinglePlanetCalc();
				planets.MiningSpeedUpgradeCostCalc();
				planets.TravelSpeedUpgradeCostCalc();
				planets.CargoUpgradeCostCalc();

				MiningSpeedUpgradeUpdate();
				TravelSpeedUpgradeUpdate();
				CargoUpgradeUpdate();

				PlanetUpgradeButtonLockUnlock();

				// Started by name so PlanetPanelClose can stop it by the same name.
				StartCoroutine("PlanetPanelRoutine");

				if (projects.projectUnlockedBool[15])
				{
					managerPlanetGroupObject.SetActive(true);

				}
				else
				{
					managerPlanetGroupObject.SetActive(false);
				}

				// The colonize button needs project 21, and either a colony request waiting or a
				// colony already founded on this planet.
				if (projects.projectUnlockedBool[21])
				{
					if (colonize.requestReady[IntSelect.planetSelectInt] || colonize.planetColonyLevel[IntSelect.planetSelectInt] > 0)
					{
						colonize.planetPanelColonizeButtonObject.SetActive(true);
					}
					else
					{
						colonize.planetPanelColonizeButtonObject.SetActive(false);
					}
				}
				else
				{
					colonize.planetPanelColonizeButtonObject.SetActive(false);
				}

			}
			else if (homebase.cash >= planets.planetUnlockPrice[IntSelect.planetSelectInt])
			{
				dialogue.Tutorial2();
				PlanetUnlock();
			}
		}
		else if (boosts.planetBoostSelectActive)
		{
			boosts.PlanetsBoostStart();
		}
	}

	/// <summary>
	/// Fills the manager box of the planet panel for IntSelect.planetSelectInt with the manager's
	/// name, class, first stat, level stars and face, hat and clothes sprites. When no manager is
	/// assigned, it clears the texts and stars and shows the none-assigned object instead.
	/// </summary>
	public void PlanetManagerInfoUpdate()
	{
		if (planets.managerAssignedBool[IntSelect.planetSelectInt])
		{
			managerInt = planets.managerAssignedInt[IntSelect.planetSelectInt];
			managerPlanetName.text = managers.managerName[managerInt];
			managerPlanetClass.text = managers.classString[managers.managerClass[managerInt]] + "";
			managerPlanetBenefit.text = managers.managerStatString0[managerInt];
			// Stars 0 to level minus 1 are lit and the rest turned off, so a level 3 manager
			// lights three stars.
			for (int x = 0; x < managers.managerLevel[managerInt]; x++)
			{
				managerPlanetStar[x].SetActive(true);
			}
			for (int x = managers.managerLevel[managerInt]; x < managerAssignedStar.Length; x++)
			{
				managerPlanetStar[x].SetActive(false);
			}
			managers.planetDetailManagerNoneAssignedObject.SetActive(false);
			managers.planetDetailManagerObject.SetActive(true);
			managers.planetDetailFaceImage.sprite = managers.faceSprite[managers.managerFaceInt[managerInt]];
			managers.planetDetailHeadImage.sprite = managers.hatSprite[managers.managerHeadInt[managerInt]];
			managers.planetDetailClothesImage.sprite = managers.clothesSprite[managers.managerClothesInt[managerInt]];
		}
		else
		{
			managerPlanetName.text = "";
			managerPlanetClass.text = "";
			managerPlanetBenefit.text = "";
			for (int x = 0; x < managerPlanetStar.Length; x++)
			{
				managerPlanetStar[x].SetActive(false);
			}
			managers.planetDetailManagerNoneAssignedObject.SetActive(true);
			managers.planetDetailManagerObject.SetActive(false);
		}
	}

	/// <summary>
	/// Buys the selected planet. It charges the price, marks the planet owned, restarts its ship
	/// trip, discovers its resources and fires milestone events based on how many planets are
	/// owned. It does not check cash itself, so callers must, as PlanetPanelOpen does.
	/// </summary>
	public void PlanetUnlock()
	{
		sounds.Sound0();
		// The owned count rises before the calcs and milestone checks below, which read the new
		// total.
		homebase.planetsUnlocked++;

		//If it is a new high, store it

		if (IntSelect.planetSelectInt > planets.bestPlanetUnlocked)
		{
			planets.bestPlanetUnlocked = IntSelect.planetSelectInt;
		}

		planets.ChangeBeginningTimerAdjustment();
		planets.AllPlanetCalcs();

		planets.SinglePlanetCalc();
		planets.l = IntSelect.planetSelectInt;
		planets.RestartTrip();
		planets.planetUnlocked[IntSelect.planetSelectInt] = true;
		// Charged after the owned flag is set; CashUpdate then starts the counter from the value
		// on screen.
		homebase.cash -= planets.planetUnlockPrice[IntSelect.planetSelectInt];
		CashUpdate();

		// Map changes: clear the lock tint, hide the price tag and show the ship's progress
		// slider.
		planetSpaceImage[IntSelect.planetSelectInt].color = noColor;
		planetUnlockPriceObject[IntSelect.planetSelectInt].SetActive(false);
		spaceships.shipSliderObject[IntSelect.planetSelectInt].SetActive(true);

		planets.SetDefaultPriority();
		// planetUnlocked is already set, so this reopen takes the detail branch. If the flag were
		// still false and cash still covered the price, PlanetPanelOpen would call PlanetUnlock
		// again.
		PlanetPanelOpen();

		// Resources this planet brings that were never seen before are marked discovered, the
		// resource limits are recalculated and each one's value is worked out. tempInt carries the
		// resource index into CalculateResourceActualValue.
		for (int x = 0; x <= planets.planetResourcesAvailable[IntSelect.planetSelectInt] - 1; x++)
		{
			if (!homebase.resourceDiscovered[planets.planetResource[IntSelect.planetSelectInt, x]])
			{
				homebase.resourceDiscovered[planets.planetResource[IntSelect.planetSelectInt, x]] = true;
				homebase.CalculateMaxResources();
				homebase.tempInt = planets.planetResource[IntSelect.planetSelectInt, x];
				homebase.CalculateResourceActualValue();
			}
		}

		planets.SinglePlanetValuePerSec();

		// Milestones keyed to the owned count. Tasks start at two planets and the task arrow shows
		// at four, both only in the first galaxy. The market opens at six and the rate prompt is
		// armed at seven, in any galaxy.
		if (homebase.planetsUnlocked == 2 && prestige.galaxiesSold == 0)
		{
			tasks.TasksStart();
		}

		if (homebase.planetsUnlocked == 3 && prestige.galaxiesSold == 0)
		{
		}
		else if (homebase.planetsUnlocked == 4 && prestige.galaxiesSold == 0)
		{
			if (!tasks.taskComplete[0])
			{
				tasks.taskHelpArrowObject.SetActive(true);
			}
		}
		else if (homebase.planetsUnlocked == 6)
		{
			upperMarketButtonObject.SetActive(true);
			market.FirstMarketEvent();
		}

		if (homebase.planetsUnlocked == 7)
		{
			rateGameOnNextCloseBool = true;
		}

		// bestPlanetUnlockedEver spans galaxies, so the dialogue for planet index 1 and the
		// analytics event fire only the first time a new furthest planet is bought.
		if (IntSelect.planetSelectInt > planets.bestPlanetUnlockedEver)
		{
			planets.bestPlanetUnlockedEver = IntSelect.planetSelectInt;

			if (IntSelect.planetSelectInt == 1)
			{
				dialogue.currentTextInt = 19;
				dialogue.AnimateTextStart();
			}

			UnityAnalytic.Instance.PlanetUnlockedFirstTime();
		}
	}

	/// <summary>
	/// Turns each upgrade button on when cash covers its cost. It runs after each label update
	/// rather than on a timer, so cash gained while the panel is open changes nothing until the
	/// next call.
	/// </summary>
	public void PlanetUpgradeButtonLockUnlock()
	{
		if (homebase.cash >= planets.miningSpeedUpgradeCost[IntSelect.planetSelectInt])
		{
			planetUpgradeButton[0].interactable = true;
		}
		else
		{
			planetUpgradeButton[0].interactable = false;
		}

		if (homebase.cash >= planets.speedUpgradeCost[IntSelect.planetSelectInt])
		{
			planetUpgradeButton[1].interactable = true;
		}
		else
		{
			planetUpgradeButton[1].interactable = false;
		}

		if (homebase.cash >= planets.cargoUpgradeCost[IntSelect.planetSelectInt])
		{
			planetUpgradeButton[2].interactable = true;
		}
		else
		{
			planetUpgradeButton[2].interactable = false;
		}
	}

	/// <summary>
	/// Mining label and per-second yields. Rates under 100 show two decimals (12.5 shows as 12.50),
	/// and larger rates go through the converter.
	/// </summary>
	public void MiningSpeedUpgradeUpdate()
	{
		miningSpeedUpgradeCostText.text = "$ " + Converter.Instance.GetNumberIntoString(planets.miningSpeedUpgradeCost[IntSelect.planetSelectInt]);
		miningSpeedText.text = planets.miningSpeedVisible[IntSelect.planetSelectInt].ToString("f2") + " / 秒";
		miningSpeedLevelText.text = "等级. " + planets.miningSpeedLevel[IntSelect.planetSelectInt];

		for (int x = 0; x <= planets.planetResourcesAvailable[IntSelect.planetSelectInt] - 1; x++)
		{
			if (planets.planetResourcePerSecVisible[IntSelect.planetSelectInt, x] < 100)
			{
				planetResourcePerSecText[x].text = planets.planetResourcePerSecVisible[IntSelect.planetSelectInt, x].ToString("f2") + "/秒";
			}
			else
			{
				planetResourcePerSecText[x].text = Converter.Instance.GetNumberIntoString(planets.planetResourcePerSecVisible[IntSelect.planetSelectInt, x]) + "/秒";
			}
		}

		PlanetUpgradeButtonLockUnlock();
	}

	/// <summary>
	/// Same layout as the mining update, for travel speed; it also runs the button check again.
	/// </summary>
	public void TravelSpeedUpgradeUpdate()
	{
		travelSpeedUpgradeCostText.text = "$ " + Converter.Instance.GetNumberIntoString(planets.speedUpgradeCost[IntSelect.planetSelectInt]);
		travelSpeedText.text = planets.speedVisible[IntSelect.planetSelectInt].ToString("f2") + " 千米/小时";
		travelSpeedLevelText.text = "等级. " + planets.speedLevel[IntSelect.planetSelectInt];

		PlanetUpgradeButtonLockUnlock();
	}

	public void CargoUpgradeUpdate()
	{
		cargoUpgradeCostText.text = "$ " + Converter.Instance.GetNumberIntoString(planets.cargoUpgradeCost[IntSelect.planetSelectInt]);
		cargoText.text = Converter.Instance.GetNumberIntoString(planets.cargoVisible[IntSelect.planetSelectInt]);
		cargoLevelText.text = "等级. " + planets.cargoLevel[IntSelect.planetSelectInt];

		PlanetUpgradeButtonLockUnlock();
	}

	/// <summary>
	/// Each priority button sets planetResourcePriority1 to its own slot, moves the star there, and
	/// lets SetNewPriorities work out the rest.
	/// </summary>
	public void PlanetResourcePriorityChange0()
	{
		sounds.Sound0();
		planets.planetResourcePriority1[IntSelect.planetSelectInt] = 0;
		priorityCheckboxStar[0].SetActive(true);
		priorityCheckboxStar[1].SetActive(false);
		priorityCheckboxStar[2].SetActive(false);

		planets.SetNewPriorities();
	}

	public void PlanetResourcePriorityChange1()
	{
		sounds.Sound0();
		planets.planetResourcePriority1[IntSelect.planetSelectInt] = 1;
		priorityCheckboxStar[0].SetActive(false);
		priorityCheckboxStar[1].SetActive(true);
		priorityCheckboxStar[2].SetActive(false);

		planets.SetNewPriorities();
	}

	public void PlanetResourcePriorityChange2()
	{
		sounds.Sound0();
		planets.planetResourcePriority1[IntSelect.planetSelectInt] = 2;
		priorityCheckboxStar[0].SetActive(false);
		priorityCheckboxStar[1].SetActive(false);
		priorityCheckboxStar[2].SetActive(true);

		planets.SetNewPriorities();
	}

	/// <summary>
	/// Steps back to the previous owned planet, wrapping from index 0 to the last index, then
	/// reopens the panel on it. With planets 0, 1 and 4 owned out of 10 and planet 0 selected, it
	/// tries 9, 8 and so on down to 4. The search only ends when it finds an owned planet, so at
	/// least one must be owned.
	/// </summary>
	public void PlanetLeftArrow()
	{
		sounds.Sound1();
		while (!planetUnlockedSeekBool)
		{
			if (IntSelect.planetSelectInt == 0)
			{
				IntSelect.planetSelectInt = planets.planetUnlocked.Length - 1;
				if (planets.planetUnlocked[IntSelect.planetSelectInt])
				{
					planetUnlockedSeekBool = true;
				}
			}
			else
			{
				IntSelect.planetSelectInt--;
				if (planets.planetUnlocked[IntSelect.planetSelectInt])
				{
					planetUnlockedSeekBool = true;
				}
			}
		}
		PlanetPanelOpen();
		// Reset after the reopen so the next arrow press starts a fresh search.
		planetUnlockedSeekBool = false;
	}

	/// <summary>
	/// Steps forward to the next owned planet, then reopens the panel. Reaching the last index
	/// wraps to planet 0 and ends the search there without an ownership check. With planets 0, 1
	/// and 4 owned out of 10, pressing from 4 checks 5 to 9, then lands on 0.
	/// </summary>
	public void PlanetRightArrow()
	{
		sounds.Sound1();
		while (!planetUnlockedSeekBool)
		{
			if (IntSelect.planetSelectInt == planets.planetUnlocked.Length - 1)
			{
				IntSelect.planetSelectInt = 0;
				planetUnlockedSeekBool = true;
			}
			else
			{
				IntSelect.planetSelectInt++;
				if (planets.planetUnlocked[IntSelect.planetSelectInt])
				{
					planetUnlockedSeekBool = true;

				}
			}
		}
		PlanetPanelOpen();
		planetUnlockedSeekBool = false;
	}

	/// <summary>
	/// Stops PlanetPanelRoutine by the name it was started with; the upgrade description popup
	/// closes with the panel.
	/// </summary>
	public void PlanetPanelClose()
	{
		sounds.Sound1();
		planetPanel.SetActive(false);
		planetPanelOpenBool = false;
		planets.upgradeDescriptionPanel.SetActive(false);
		StopCoroutine("PlanetPanelRoutine");
	}

	/// <summary>
	/// Writes each resource slot's yield, rate and name once, then refreshes the counts every 0.1 s
	/// until it is stopped by name. The slot count is read again on each pass.
	/// </summary>
	public IEnumerator PlanetPanelRoutine()
	{
		for (int x = 0; x <= planets.planetResourcesAvailable[IntSelect.planetSelectInt] - 1; x++)
		{
			planetResourceYieldText[x].text = planets.planetResourceYield[IntSelect.planetSelectInt, x].ToString("f0") + "%";
			if (planets.planetResourcePerSecVisible[IntSelect.planetSelectInt, x] < 100)
			{
				planetResourcePerSecText[x].text = planets.planetResourcePerSecVisible[IntSelect.planetSelectInt, x].ToString("f2") + "/sec";
			}
			else
			{
				planetResourcePerSecText[x].text = Converter.Instance.GetNumberIntoString(planets.planetResourcePerSecVisible[IntSelect.planetSelectInt, x]) + "/sec";
			}
			planetResourceNameText[x].text = homebase.resourceName[planets.planetResource[IntSelect.planetSelectInt, x]];
		}

		while (true)
		{
			// Counts follow whichever planet is selected when a pass runs, so changing
			// planetSelectInt without reopening would pair the new planet's counts with the old
			// names.
			for (j = 0; j <= planets.planetResourcesAvailable[IntSelect.planetSelectInt] - 1; j++)
			{
				planetResourceCountText[j].text = Converter.Instance.GetNumberIntoString(planets.planetResourceCount[IntSelect.planetSelectInt, j]);
			}
			yield return refreshTimer1;
		}
	}

	/// <summary>
	/// Toggles the resource panel: a second press closes it. When opening, it first works out
	/// values for all active resources, then shows tiles, counts and badges for discovered
	/// resources on the current tab. It then starts the 0.1 s count loop, closes any other bottom
	/// bar panel, and shows or forces shut the resource detail panel depending on project 47.
	/// </summary>
	public void ResourcePanelOpen()
	{

		if (resourcePanelOpenBool)
		{
			ResourcePanelClose();
		}
		else
		{

			dialogue.Tutorial3();
			CloseAll();
			sounds.Sound0();
			bottomBarButtonImage[0].sprite = bottomBarActiveButtonSprite;
			bottomBarActiveIcon[0].SetActive(true);
			bottomBarInactiveIcon[0].SetActive(false);
			resourcePanel.SetActive(true);
			resourcePanelOpenBool = true;
			// Values are worked out for all active resources before any tile shows them.
			homebase.CalculateResourceActualValueAllActive();

			if (orePanelOpenBool)
			{
				resourceCountText[0].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[0]);
				// Only tiles for discovered resources are turned on. Tiles are never turned off
				// here, so a tile shown once stays until other code hides it.
				for (int x = 0; x <= 29; x++)
				{
					if (homebase.resourceDiscovered[x])
					{
						resourceTile[x].SetActive(true);
						resourceCountText[x].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[x]);

						if (challenge.resourceBadges[x] > 0)
						{
							challenge.resourceSummaryBadgeObject[x].SetActive(true);
							challenge.resourceSummaryBadgeText[x].text = challenge.resourceBadges[x].ToString("f0");
						}
					}
				}
			}
			else if (alloyPanelOpenBool)
			{
				for (int x = 30; x <= 69; x++)
				{
					if (homebase.resourceDiscovered[x])
					{
						resourceTile[x].SetActive(true);

						resourceCountText[x].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[x]);
						if (challenge.resourceBadges[x] > 0)
						{
							challenge.resourceSummaryBadgeObject[x].SetActive(true);
							challenge.resourceSummaryBadgeText[x].text = challenge.resourceBadges[x].ToString("f0");
						}
					}
				}
			}
			else if (itemPanelOpenBool)
			{
				for (int x = 70; x <= 119; x++)
				{
					if (homebase.resourceDiscovered[x])
					{
						resourceTile[x].SetActive(true);

						resourceCountText[x].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[x]);
						if (challenge.resourceBadges[x] > 0)
						{
							challenge.resourceSummaryBadgeObject[x].SetActive(true);
							challenge.resourceSummaryBadgeText[x].text = challenge.resourceBadges[x].ToString("f0");
						}
					}
				}
			}
			ResourcePanelValueUpdate();
			StartCoroutine("ResourcePanelRoutine");

			// Runs after resourcePanelOpenBool is set, so the resource block of
			// CloseAllOtherMainPanels closes whichever other bottom bar panel CloseAll left open.
			CloseAllOtherMainPanels();

			// The resource detail button needs project 47. Without it, the detail panel is forced
			// shut as well and its flag is cleared.
			if (projects.projectUnlockedBool[47])
			{
				resourceDetail.resourceDetailOpenButtonObject.SetActive(true);
				if (resourceDetail.resourceDetailPanelOpenBool)
					resourceDetail.UpdateStart();
			}
			else
			{
				resourceDetail.resourceDetailOpenButtonObject.SetActive(false);

				resourceDetail.resourceDetailPanel.SetActive(false);
				resourceDetail.resourceDetailPanelOpenBool = false;
			}
		}
	}

	/// <summary>
	/// Writes the price label of each discovered resource on the tab that is showing. Any state
	/// other than the ore or alloy flag falls through to the item range.
	/// </summary>
	public void ResourcePanelValueUpdate()
	{
		if (orePanelOpenBool)
		{
			for (int x = 0; x < 30; x++)
			{
				if (homebase.resourceDiscovered[x])
				{
					// The first three ores that have a challenge badge and a value under 10 go
					// through the converter's two-argument form, with true.
					if (x < 3 && challenge.resourceBadges[x] > 0 && homebase.resourceActualValue[x] < 10)
					{
						resourceValueText[x].text = "$" + Converter.Instance.GetNumberIntoString(homebase.resourceActualValue[x], true);
					}
					else
					{
						resourceValueText[x].text = "$" + Converter.Instance.GetNumberIntoString(homebase.resourceActualValue[x]);
					}
				}
			}
		}
		else if (alloyPanelOpenBool)
		{
			for (int x = 30; x < 70; x++)
			{
				if (homebase.resourceDiscovered[x])
				{
					resourceValueText[x].text = "$" + Converter.Instance.GetNumberIntoString(homebase.resourceActualValue[x]);
				}
			}
		}
		else
		{
			for (int x = 70; x < 120; x++)
			{
				if (homebase.resourceDiscovered[x])
				{
					resourceValueText[x].text = "$" + Converter.Instance.GetNumberIntoString(homebase.resourceActualValue[x]);
				}
			}
		}
	}

	public void ResourcePanelClose()
	{
		sounds.Sound1();
		bottomBarButtonImage[0].sprite = bottomBarInactiveButtonSprite;
		bottomBarActiveIcon[0].SetActive(false);
		bottomBarInactiveIcon[0].SetActive(true);
		resourcePanel.SetActive(false);
		resourcePanelOpenBool = false;
		StopCoroutine("ResourcePanelRoutine");
		resourceDetail.UpdateStop();
	}

	/// <summary>
	/// Every 0.1 s, rewrites the count labels of the discovered resources on the current tab and
	/// recomputes the sell figures, so the sell amount keeps pace with a stock that grows while the
	/// panel is open. It runs until ResourcePanelClose stops it by name.
	/// </summary>
	public IEnumerator ResourcePanelRoutine()
	{
		while (true)
		{
			if (orePanelOpenBool)
			{
				for (int x = 0; x <= 29; x++)
				{
					if (homebase.resourceDiscovered[x])
					{
						resourceCountText[x].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[x]);
						ResourceSliderValueChange();
					}
				}
			}
			else if (alloyPanelOpenBool)
			{
				for (int x = 30; x <= 69; x++)
				{
					if (homebase.resourceDiscovered[x])
					{
						resourceCountText[x].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[x]);
						ResourceSliderValueChange();
					}
				}
			}
			else if (itemPanelOpenBool)
			{
				for (int x = 70; x <= 119; x++)
				{
					if (homebase.resourceDiscovered[x])
					{
						resourceCountText[x].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[x]);
						ResourceSliderValueChange();
					}
				}
			}

			yield return refreshTimer1;
		}
	}

	/// <summary>
	/// Turns the slider fraction into whole units of the selected resource and their cash worth. At
	/// 0.5 over 101 units the raw figure is 50.5, which Mathf.Round takes to the even 50; at a
	/// value of 3 each, that is 150.
	/// </summary>
	public void ResourceSliderValueChange()
	{
		resourceSliderAmount = Mathf.Round(resourceSlider.value * homebase.resourceCount[IntSelect.resourceSelectInt]);
		resourceSliderAmountValue = homebase.resourceActualValue[IntSelect.resourceSelectInt] * resourceSliderAmount;
		resourceSliderAmountText.text = "" + Converter.Instance.GetNumberIntoString(resourceSliderAmount);
		resourceSliderAmountValueText.text = "$ " + Converter.Instance.GetNumberIntoString(resourceSliderAmountValue);
	}

	/// <summary>
	/// Uses the current resourceSelectInt, so it must run before the selection changes, with
	/// ResourcePanelColorSelect running after the change.
	/// </summary>
	public void ResourcePanelColorUnselect()
	{
		resourceTileImage[IntSelect.resourceSelectInt].color = resourceTileUnselectedColor;
	}

	public void ResourcePanelColorSelect()
	{
		sounds.Sound0();
		resourceTileImage[IntSelect.resourceSelectInt].color = brightBlueColor;
		// Picking a tile lifts the cover over the sell controls; each tab switch puts the cover
		// back.
		resourceSellPanelCoverObject.SetActive(false);

		resourceDetail.ResourceDetailPanelUpdate();
	}

	/// <summary>
	/// Shows the alloy tab and recolours the tab labels. It also clears the old selection tint and
	/// covers the sell controls, so nothing is sold from the previous tab until a new tile is
	/// picked. The other two switch methods follow the same steps for their own ranges.
	/// </summary>
	public void ResourcePanelSwitchToAlloy()
	{
		sounds.Sound0();
		oreSpecificPanel.SetActive(false);
		orePanelOpenBool = false;
		alloySpecificPanel.SetActive(true);
		alloyPanelOpenBool = true;
		itemSpecificPanel.SetActive(false);
		itemPanelOpenBool = false;
		resourcePanelAlloyButtonText.color = brightBlueColor;
		resourcePanelOreButtonText.color = whiteColor;
		if (projects.projectUnlockedBool[2])
		{
			resourcePanelItemButtonText.color = whiteColor;
		}
		else
		{
			resourcePanelItemButtonText.color = greyInactiveTextColor;
		}
		resourceSellPanelCoverObject.SetActive(true);
		resourceTileImage[IntSelect.resourceSelectInt].color = resourceTileUnselectedColor;

		for (int x = 30; x <= 69; x++)
		{
			if (homebase.resourceDiscovered[x])
			{
				resourceTile[x].SetActive(true);

				if (challenge.resourceBadges[x] > 0)
				{
					challenge.resourceSummaryBadgeObject[x].SetActive(true);
					challenge.resourceSummaryBadgeText[x].text = challenge.resourceBadges[x].ToString("f0");
				}
			}
		}
		ResourcePanelValueUpdate();
		// The hint arrow on the alloy tab button goes once this tab has been opened.
		resourcePanelAlloyButtonArrow.SetActive(false);
	}

	public void ResourcePanelSwitchToOre()
	{
		sounds.Sound0();
		oreSpecificPanel.SetActive(true);
		orePanelOpenBool = true;
		alloySpecificPanel.SetActive(false);
		alloyPanelOpenBool = false;
		itemSpecificPanel.SetActive(false);
		itemPanelOpenBool = false;

		if (projects.projectUnlockedBool[0])
		{
			resourcePanelAlloyButtonText.color = whiteColor;
		}
		else
		{
			resourcePanelAlloyButtonText.color = greyInactiveTextColor;
		}

		if (projects.projectUnlockedBool[2])
		{
			resourcePanelItemButtonText.color = whiteColor;
		}
		else
		{
			resourcePanelItemButtonText.color = greyInactiveTextColor;
		}

		resourcePanelOreButtonText.color = brightBlueColor;
		resourceSellPanelCoverObject.SetActive(true);
		resourceTileImage[IntSelect.resourceSelectInt].color = resourceTileUnselectedColor;
		for (int x = 0; x <= 29; x++)
		{
			if (homebase.resourceDiscovered[x])
			{
				resourceTile[x].SetActive(true);

				if (challenge.resourceBadges[x] > 0)
				{
					challenge.resourceSummaryBadgeObject[x].SetActive(true);
					challenge.resourceSummaryBadgeText[x].text = challenge.resourceBadges[x].ToString("f0");
				}
			}
		}
		ResourcePanelValueUpdate();
	}

	public void ResourcePanelSwitchToItem()
	{
		sounds.Sound0();
		itemSpecificPanel.SetActive(true);
		itemPanelOpenBool = true;
		alloySpecificPanel.SetActive(false);
		alloyPanelOpenBool = false;
		oreSpecificPanel.SetActive(false);
		orePanelOpenBool = false;

		resourcePanelOreButtonText.color = whiteColor;
		resourcePanelAlloyButtonText.color = whiteColor;
		resourcePanelItemButtonText.color = brightBlueColor;
		resourceSellPanelCoverObject.SetActive(true);
		resourceTileImage[IntSelect.resourceSelectInt].color = resourceTileUnselectedColor;
		for (int x = 70; x <= 119; x++)
		{
			if (homebase.resourceDiscovered[x])
			{
				resourceTile[x].SetActive(true);

				if (challenge.resourceBadges[x] > 0)
				{
					challenge.resourceSummaryBadgeObject[x].SetActive(true);
					challenge.resourceSummaryBadgeText[x].text = challenge.resourceBadges[x].ToString("f0");
				}
			}
		}
		ResourcePanelValueUpdate();
	}

	/// <summary>
	/// Toggles the smelt panel. When opening, it speeds up the smelting and crafting ticks, reopens
	/// the last tab with its refresh coroutine, and closes any other bottom bar panel.
	/// </summary>
	public void SmeltPanelOpen()
	{
		if (smeltPanelOpenBool)
		{
			SmeltPanelClose();
		}
		else
		{

			CloseAll();
			sounds.Sound0();
			bottomBarButtonImage[1].sprite = bottomBarActiveButtonSprite;
			bottomBarActiveIcon[1].SetActive(true);
			bottomBarInactiveIcon[1].SetActive(false);
			smeltPanel.SetActive(true);
			smeltPanelOpenBool = true;

			// Smelting and crafting tick every 0.05 s while this panel shows and every 1 s after
			// SmeltPanelClose. Their timers are stopped and started again after each change.
			smelting.timer0 = new WaitForSeconds(0.05f);
			crafting.timer0 = new WaitForSeconds(0.05f);

			smelting.StopSmeltFunctionTimer();
			smelting.StartSmeltFunctionTimer();
			crafting.StopSmeltFunctionTimer();
			crafting.StartSmeltFunctionTimer();

			// Reopens the last tab; each switch method also starts that tab's refresh coroutine.
			if (smeltSpecificPanelOpenBool)
			{
				craftSwitchToSmelt();
			}
			else
			{
				SmeltSwitchToCraft();
			}

			CloseAllOtherMainPanels();
			bottomBarButtonArrowObject[1].SetActive(false);
		}
	}

	/// <summary>
	/// The recipe list closes with the panel. Only the refresh coroutine of the tab showing is
	/// stopped, and the tick goes back to 1 s.
	/// </summary>
	public void SmeltPanelClose()
	{
		sounds.Sound1();

		if (smeltRecipePanelOpenBool)
		{
			SmeltRecipePanelClose();
		}
		bottomBarButtonImage[1].sprite = bottomBarInactiveButtonSprite;
		bottomBarActiveIcon[1].SetActive(false);
		bottomBarInactiveIcon[1].SetActive(true);
		smeltPanel.SetActive(false);
		smeltPanelOpenBool = false;
		if (smeltSpecificPanelOpenBool)
		{
			StopCoroutine("SmeltPanelFunction");
		}
		else
		{
			StopCoroutine("CraftPanelFunction");
		}

		smelting.timer0 = new WaitForSeconds(1f);
		crafting.timer0 = new WaitForSeconds(1f);
	}

	/// <summary>
	/// Shows the recipe list for the current tab with ingredient counts for unlocked recipes and
	/// prices for locked ones, then fills in the run times.
	/// </summary>
	public void SmeltRecipePanelOpen()
	{
		sounds.Sound0();
		smeltRecipePanel.SetActive(true);
		smeltRecipePanelOpenBool = true;

		if (smeltSpecificPanelOpenBool)
		{
			recipeSmeltScrollRectObject.SetActive(true);
			recipeCraftScrollRectObject.SetActive(false);
			recipePanelTitleText.text = "冶炼配方";
			recipeSmeltResourceCountRequiredText0[0].text = smelting.ingredientCountRequired[0, 0].ToString("f0");
			recipeSmeltResourceCountRequiredText1[0].text = smelting.ingredientCountRequired[0, 1].ToString("f0");
			recipeSmeltResourceCountRequiredText2[0].text = smelting.ingredientCountRequired[0, 2].ToString("f0");

			for (int x = 1; x < recipeTileObject.Length; x++)
			{

				// Tile x shows only when recipe x-1 is unlocked and x is within
				// smeltMaxResourceInt, so the list reaches at most one locked recipe. With recipes
				// 0 to 2 unlocked, tiles 1 to 3 show, and tile 3 carries its unlock price and a
				// disabled button.
				if (smelting.recipeUnlocked[x - 1] && x <= smelting.smeltMaxResourceInt)
				{
					recipeTileObject[x].SetActive(true);
					if (smelting.recipeUnlocked[x])
					{
						recipeTileButton[x].interactable = true;
						recipeUnlockObject[x].SetActive(false);
						for (int y = 0; y < smelting.ingredientsRequired[x]; y++)
						{
							recipeSmeltResourceCountRequiredText0[x].text = smelting.ingredientCountRequired[x, 0].ToString("f0");
							recipeSmeltResourceCountRequiredText1[x].text = smelting.ingredientCountRequired[x, 1].ToString("f0");
							recipeSmeltResourceCountRequiredText2[x].text = smelting.ingredientCountRequired[x, 2].ToString("f0");
						}
					}
					else
					{
						recipeTileButton[x].interactable = false;
						recipeUnlockObject[x].SetActive(true);
						recipeUnlockText[x].text = "$ " + Converter.Instance.GetNumberIntoString(smelting.recipeUnlockPrice[x]);
					}
				}
				else
				{
					recipeUnlockObject[x].SetActive(true);
					recipeTileObject[x].SetActive(false);
				}
			}
		}
		else
		{
			recipeSmeltScrollRectObject.SetActive(false);
			recipeCraftScrollRectObject.SetActive(true);
			recipePanelTitleText.text = "锻造配方";
			recipeCraftResourceCountRequiredText0[0].text = crafting.ingredientCountRequired[0, 0].ToString("f0");
			recipeCraftResourceCountRequiredText1[0].text = crafting.ingredientCountRequired[0, 1].ToString("f0");
			recipeCraftResourceCountRequiredText2[0].text = crafting.ingredientCountRequired[0, 2].ToString("f0");

			for (int x = 1; x < recipeCraftingTileObject.Length; x++)
			{

				if (crafting.recipeUnlocked[x - 1] && x <= crafting.smeltMaxResourceInt)
				{
					recipeCraftingTileObject[x].SetActive(true);
					if (crafting.recipeUnlocked[x])
					{
						recipeCraftingTileButton[x].interactable = true;
						recipeCraftingUnlockObject[x].SetActive(false);
						for (int y = 0; y < smelting.ingredientsRequired[x]; y++)
						{
							recipeCraftResourceCountRequiredText0[x].text = crafting.ingredientCountRequired[x, 0].ToString("f0");
							recipeCraftResourceCountRequiredText1[x].text = crafting.ingredientCountRequired[x, 1].ToString("f0");
							recipeCraftResourceCountRequiredText2[x].text = crafting.ingredientCountRequired[x, 2].ToString("f0");
						}
					}
					else
					{
						recipeCraftingTileButton[x].interactable = false;
						recipeCraftingUnlockObject[x].SetActive(true);
						recipeCraftingUnlockText[x].text = "$ " + Converter.Instance.GetNumberIntoString(crafting.recipeUnlockPrice[x]);
					}
				}
				else
				{
					recipeCraftingUnlockObject[x].SetActive(true);
					recipeCraftingTileObject[x].SetActive(false);
				}
			}
		}
		SmeltRecipeTimesUpdate();
	}

	/// <summary>
	/// Recomputes the speed bonus and every recipe time for the current tab, then formats each
	/// unlocked recipe's time into its label.
	/// </summary>
	public void SmeltRecipeTimesUpdate()
	{
		if (smeltSpecificPanelOpenBool)
		{
			smelting.SmelterSpeedBonusTotalCalc();
			smelting.CalculateAllRecipeTimes();
			smeltRecipeTimeRequiredTimeSpan = TimeSpan.FromSeconds(smelting.secondsRequiredAfterBonus[0]);
			if (smeltRecipeTimeRequiredTimeSpan.TotalSeconds < 60)
			{
				// Under a minute shows seconds only (45 s shows as "45s"); under an hour shows
				// minutes and seconds, so 725 s shows as "12m 5s".
				smeltRecipeTimeRequiredText[0].text = smeltRecipeTimeRequiredTimeSpan.Seconds + "s";
			}
			else if (smeltRecipeTimeRequiredTimeSpan.TotalSeconds >= 60 && smeltRecipeTimeRequiredTimeSpan.TotalSeconds < 3600)
			{
				smeltRecipeTimeRequiredText[0].text = smeltRecipeTimeRequiredTimeSpan.Minutes + "m " + smeltRecipeTimeRequiredTimeSpan.Seconds + "s";
			}
			for (int y = 0; y < smelting.recipeUnlocked.Length; y++)
			{
				if (smelting.recipeUnlocked[y])
				{
					smeltRecipeTimeRequiredTimeSpan = TimeSpan.FromSeconds(smelting.secondsRequiredAfterBonus[y]);
					if (smeltRecipeTimeRequiredTimeSpan.TotalSeconds < 60)
					{
						smeltRecipeTimeRequiredText[y].text = smeltRecipeTimeRequiredTimeSpan.Seconds + "s";
					}
					else if (smeltRecipeTimeRequiredTimeSpan.TotalSeconds >= 60 && smeltRecipeTimeRequiredTimeSpan.TotalSeconds < 3600)
					{
						smeltRecipeTimeRequiredText[y].text = smeltRecipeTimeRequiredTimeSpan.Minutes + "m " + smeltRecipeTimeRequiredTimeSpan.Seconds + "s";
					}
					else
					{
						// TimeSpan.Hours runs 0 to 23, so 25 hours shows as "1h 0m".
						smeltRecipeTimeRequiredText[y].text = smeltRecipeTimeRequiredTimeSpan.Hours + "h " + smeltRecipeTimeRequiredTimeSpan.Minutes + "m";
					}
				}
			}
		}
		else
		{
			crafting.SmelterSpeedBonusTotalCalc();
			crafting.CalculateAllRecipeTimes();
			for (int z = 0; z < crafting.recipeUnlocked.Length; z++)
			{
				if (crafting.recipeUnlocked[z])
				{
					smeltRecipeTimeRequiredTimeSpan = TimeSpan.FromSeconds(crafting.secondsRequiredAfterBonus[z]);
					if (smeltRecipeTimeRequiredTimeSpan.TotalSeconds < 60)
					{
						craftRecipeTimeRequiredText[z].text = smeltRecipeTimeRequiredTimeSpan.Seconds + "s";
					}
					else if (smeltRecipeTimeRequiredTimeSpan.TotalSeconds >= 60 && smeltRecipeTimeRequiredTimeSpan.TotalSeconds < 3600)
					{
						craftRecipeTimeRequiredText[z].text = smeltRecipeTimeRequiredTimeSpan.Minutes + "m " + smeltRecipeTimeRequiredTimeSpan.Seconds + "s";
					}
					else
					{
						craftRecipeTimeRequiredText[z].text = smeltRecipeTimeRequiredTimeSpan.Hours + "h " + smeltRecipeTimeRequiredTimeSpan.Minutes + "m";
					}
				}
			}
		}
	}

	public void SmeltRecipePanelClose()
	{
		sounds.Sound1();
		smeltRecipePanel.SetActive(false);
		smeltRecipePanelOpenBool = false;
	}

	/// <summary>
	/// Fills one smelter slot, IntSelect.smelterSelectInt, with the ingredients and product of
	/// IntSelect.recipeSelectInt from the current tab. The second and third ingredient boxes show
	/// only when the recipe needs them. Both selections must be set before it is called.
	/// </summary>
	public void SmeltRecipeSelectUIUpdate()
	{
		k = IntSelect.smelterSelectInt;
		if (smeltSpecificPanelOpenBool)
		{
			if (smelting.ingredientsRequired[IntSelect.recipeSelectInt] == 1)
			{
				smeltIngredientBoxObject1[k].SetActive(false);
				smeltIngredientBoxObject2[k].SetActive(false);
				smeltIngredientImage0[k].sprite = resourceSpriteArray[smelting.ingredient[IntSelect.recipeSelectInt, 0]];
			}
			if (smelting.ingredientsRequired[IntSelect.recipeSelectInt] == 2)
			{
				smeltIngredientBoxObject1[k].SetActive(true);
				smeltIngredientBoxObject2[k].SetActive(false);
				smeltIngredientImage0[k].sprite = resourceSpriteArray[smelting.ingredient[IntSelect.recipeSelectInt, 0]];
				smeltIngredientImage1[k].sprite = resourceSpriteArray[smelting.ingredient[IntSelect.recipeSelectInt, 1]];
			}
			if (smelting.ingredientsRequired[IntSelect.recipeSelectInt] == 3)
			{
				smeltIngredientBoxObject1[k].SetActive(true);
				smeltIngredientBoxObject2[k].SetActive(true);
				smeltIngredientImage0[k].sprite = resourceSpriteArray[smelting.ingredient[IntSelect.recipeSelectInt, 0]];
				smeltIngredientImage1[k].sprite = resourceSpriteArray[smelting.ingredient[IntSelect.recipeSelectInt, 1]];
				smeltIngredientImage2[k].sprite = resourceSpriteArray[smelting.ingredient[IntSelect.recipeSelectInt, 2]];
			}
			smeltIngredientCountText0[IntSelect.smelterSelectInt].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[smelting.ingredient[IntSelect.recipeSelectInt, 0]]) + "/" + Converter.Instance.GetNumberIntoString(smelting.ingredientCountRequired[IntSelect.recipeSelectInt, 0]);
			if (smelting.ingredientsRequired[IntSelect.recipeSelectInt] >= 2)
			{
				smeltIngredientCountText1[IntSelect.smelterSelectInt].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[smelting.ingredient[IntSelect.recipeSelectInt, 1]]) + "/" + Converter.Instance.GetNumberIntoString(smelting.ingredientCountRequired[IntSelect.recipeSelectInt, 1]);
				if (smelting.ingredientsRequired[IntSelect.recipeSelectInt] == 3)
				{
					smeltIngredientCountText2[IntSelect.smelterSelectInt].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[smelting.ingredient[IntSelect.recipeSelectInt, 2]]) + "/" + Converter.Instance.GetNumberIntoString(smelting.ingredientCountRequired[IntSelect.recipeSelectInt, 2]);
				}
			}
			smeltProductImage[IntSelect.smelterSelectInt].sprite = resourceSpriteArray[smelting.product[IntSelect.recipeSelectInt]];
			smeltNoRecipePanel[IntSelect.smelterSelectInt].SetActive(false);
			smeltRecipeItemsPanel[IntSelect.smelterSelectInt].SetActive(true);
		}
		else
		{
			if (crafting.ingredientsRequired[IntSelect.recipeSelectInt] == 1)
			{
				smeltIngredientBoxObject1[k].SetActive(false);
				smeltIngredientBoxObject2[k].SetActive(false);
				smeltIngredientImage0[k].sprite = resourceSpriteArray[crafting.ingredient[IntSelect.recipeSelectInt, 0]];
			}
			if (crafting.ingredientsRequired[IntSelect.recipeSelectInt] == 2)
			{
				smeltIngredientBoxObject1[k].SetActive(true);
				smeltIngredientBoxObject2[k].SetActive(false);
				smeltIngredientImage0[k].sprite = resourceSpriteArray[crafting.ingredient[IntSelect.recipeSelectInt, 0]];
				smeltIngredientImage1[k].sprite = resourceSpriteArray[crafting.ingredient[IntSelect.recipeSelectInt, 1]];
			}
			if (crafting.ingredientsRequired[IntSelect.recipeSelectInt] == 3)
			{
				smeltIngredientBoxObject1[k].SetActive(true);
				smeltIngredientBoxObject2[k].SetActive(true);
				smeltIngredientImage0[k].sprite = resourceSpriteArray[crafting.ingredient[IntSelect.recipeSelectInt, 0]];
				smeltIngredientImage1[k].sprite = resourceSpriteArray[crafting.ingredient[IntSelect.recipeSelectInt, 1]];
				smeltIngredientImage2[k].sprite = resourceSpriteArray[crafting.ingredient[IntSelect.recipeSelectInt, 2]];
			}
			smeltIngredientCountText0[IntSelect.smelterSelectInt].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[crafting.ingredient[IntSelect.recipeSelectInt, 0]]) + "/" + Converter.Instance.GetNumberIntoString(crafting.ingredientCountRequired[IntSelect.recipeSelectInt, 0]);
			if (crafting.ingredientsRequired[IntSelect.recipeSelectInt] >= 2)
			{
				smeltIngredientCountText1[IntSelect.smelterSelectInt].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[crafting.ingredient[IntSelect.recipeSelectInt, 1]]) + "/" + Converter.Instance.GetNumberIntoString(crafting.ingredientCountRequired[IntSelect.recipeSelectInt, 1]);
				if (crafting.ingredientsRequired[IntSelect.recipeSelectInt] == 3)
				{
					smeltIngredientCountText2[IntSelect.smelterSelectInt].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[crafting.ingredient[IntSelect.recipeSelectInt, 2]]) + "/" + Converter.Instance.GetNumberIntoString(crafting.ingredientCountRequired[IntSelect.recipeSelectInt, 2]);
				}
			}
			smeltProductImage[IntSelect.smelterSelectInt].sprite = resourceSpriteArray[crafting.product[IntSelect.recipeSelectInt]];
			smeltNoRecipePanel[IntSelect.smelterSelectInt].SetActive(false);
			smeltRecipeItemsPanel[IntSelect.smelterSelectInt].SetActive(true);
		}
	}

	/// <summary>
	/// About 60 times a second, refreshes every owned smelter slot: the product count, the
	/// ingredient counts (red while short of the requirement), the progress bar and the time left.
	/// It also shows the production boost banner. It runs until SmeltPanelClose or the craft switch
	/// stops it by name.
	/// </summary>
	public IEnumerator SmeltPanelFunction()
	{
		while (true)
		{
			for (int s = 0; s <= smelting.smeltersUnlocked - 1; s++)
			{
				smeltProductCountText[s].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[smelting.product[smelting.recipeNumber[s]]]);
				smeltIngredientCountText0[s].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[smelting.ingredient[smelting.recipeNumber[s], 0]]) + "/" + Converter.Instance.GetNumberIntoString(smelting.ingredientCountRequired[smelting.recipeNumber[s], 0]);
				if (homebase.resourceCount[smelting.ingredient[smelting.recipeNumber[s], 0]] < smelting.ingredientCountRequired[smelting.recipeNumber[s], 0])
				{
					smeltIngredientCountText0[s].color = redColor;
				}
				else
				{
					smeltIngredientCountText0[s].color = whiteColor;
				}
				if (smelting.ingredientsRequired[smelting.recipeNumber[s]] >= 2)
				{
					smeltIngredientCountText1[s].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[smelting.ingredient[smelting.recipeNumber[s], 1]]) + "/" + Converter.Instance.GetNumberIntoString(smelting.ingredientCountRequired[smelting.recipeNumber[s], 1]);
					if (homebase.resourceCount[smelting.ingredient[smelting.recipeNumber[s], 1]] < smelting.ingredientCountRequired[smelting.recipeNumber[s], 1])
					{
						smeltIngredientCountText1[s].color = redColor;
					}
					else
					{
						smeltIngredientCountText1[s].color = whiteColor;
					}
					if (smelting.ingredientsRequired[smelting.recipeNumber[s]] == 3)
					{
						smeltIngredientCountText2[s].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[smelting.ingredient[smelting.recipeNumber[s], 2]]) + "/" + Converter.Instance.GetNumberIntoString(smelting.ingredientCountRequired[smelting.recipeNumber[s], 2]);
						if (homebase.resourceCount[smelting.ingredient[smelting.recipeNumber[s], 2]] < smelting.ingredientCountRequired[smelting.recipeNumber[s], 2])
						{
							smeltIngredientCountText2[s].color = redColor;
						}
						else
						{
							smeltIngredientCountText2[s].color = whiteColor;
						}
					}
				}
				if (smelting.smelterOn[s])
				{
					// Progress is the share of the run done: a 100 s run with 25 s left gives 1 -
					// 25/100 = 0.75.
					smelting.smeltPercentComplete[s] = 1 - ((float)smelting.timespanLeft[s].TotalSeconds / (float)(smelting.smelterEndDate[s] - smelting.smelterStartDate[s]).TotalSeconds);
					smeltSlider[s].value = smelting.smeltPercentComplete[s];
					if (smelting.timespanLeft[s].TotalSeconds <= 60)
					{
						smeltSliderTimeText[s].text = Mathf.CeilToInt(smelting.timespanLeft[s].Seconds) + "s";
					}
					else if (smelting.timespanLeft[s].TotalSeconds > 60 && smelting.timespanLeft[s].TotalSeconds <= 3600)
					{
						smeltSliderTimeText[s].text = smelting.timespanLeft[s].Minutes + "m " + smelting.timespanLeft[s].Seconds + "s";
					}
					else
					{
						smeltSliderTimeText[s].text = smelting.timespanLeft[s].Hours + "h " + smelting.timespanLeft[s].Minutes + "m " + smelting.timespanLeft[s].Seconds + "s";
					}
				}
				else
				{
					// Idle smelters show OFF and an empty bar.
					smeltSliderTimeText[s].text = "OFF";
					smeltSlider[s].value = 0;
				}
			}

			// The banner counts down 300 s from the boost start, and the time-left value is
			// written back into boosts.
			if (boosts.productionBoostActive)
			{
				smelting.smeltProductionBoostActiveObject.SetActive(true);
				boosts.productionBoostTimeLeft = boosts.productionBoostStartDate.AddSeconds(300) - DateTime.Now;
				smelting.smeltProductionBoostTimeLeft.text = boosts.productionBoostTimeLeft.Minutes + "m " + boosts.productionBoostTimeLeft.Seconds + "s";
			}
			else
			{
				smelting.smeltProductionBoostActiveObject.SetActive(false);
			}
			yield return refreshTimer3;
		}
	}

	/// <summary>
	/// Crafting twin of SmeltPanelFunction, covering crafting.smeltersUnlocked slots, without the
	/// production boost banner.
	/// </summary>
	public IEnumerator CraftPanelFunction()
	{
		while (true)
		{
			for (int s = 0; s <= crafting.smeltersUnlocked - 1; s++)
			{
				smeltProductCountText[s].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[crafting.product[crafting.recipeNumber[s]]]);
				smeltIngredientCountText0[s].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[crafting.ingredient[crafting.recipeNumber[s], 0]]) + "/" + Converter.Instance.GetNumberIntoString(crafting.ingredientCountRequired[crafting.recipeNumber[s], 0]);
				if (homebase.resourceCount[crafting.ingredient[crafting.recipeNumber[s], 0]] < crafting.ingredientCountRequired[crafting.recipeNumber[s], 0])
				{
					smeltIngredientCountText0[s].color = redColor;
				}
				else
				{
					smeltIngredientCountText0[s].color = whiteColor;
				}
				if (crafting.ingredientsRequired[crafting.recipeNumber[s]] >= 2)
				{
					smeltIngredientCountText1[s].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[crafting.ingredient[crafting.recipeNumber[s], 1]]) + "/" + Converter.Instance.GetNumberIntoString(crafting.ingredientCountRequired[crafting.recipeNumber[s], 1]);
					if (homebase.resourceCount[crafting.ingredient[crafting.recipeNumber[s], 1]] < crafting.ingredientCountRequired[crafting.recipeNumber[s], 1])
					{
						smeltIngredientCountText1[s].color = redColor;
					}
					else
					{
						smeltIngredientCountText1[s].color = whiteColor;
					}
					if (crafting.ingredientsRequired[crafting.recipeNumber[s]] == 3)
					{
						smeltIngredientCountText2[s].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[crafting.ingredient[crafting.recipeNumber[s], 2]]) + "/" + Converter.Instance.GetNumberIntoString(crafting.ingredientCountRequired[crafting.recipeNumber[s], 2]);
						if (homebase.resourceCount[crafting.ingredient[crafting.recipeNumber[s], 2]] < crafting.ingredientCountRequired[crafting.recipeNumber[s], 2])
						{
							smeltIngredientCountText2[s].color = redColor;
						}
						else
						{
							smeltIngredientCountText2[s].color = whiteColor;
						}
					}
				}
				if (crafting.smelterOn[s])
				{
					crafting.smeltPercentComplete[s] = 1 - ((float)crafting.timespanLeft[s].TotalSeconds / (float)(crafting.smelterEndDate[s] - crafting.smelterStartDate[s]).TotalSeconds);
					smeltSlider[s].value = crafting.smeltPercentComplete[s];
					if (crafting.timespanLeft[s].TotalSeconds <= 60)
					{
						smeltSliderTimeText[s].text = Mathf.CeilToInt(crafting.timespanLeft[s].Seconds) + "s";
					}
					else if (crafting.timespanLeft[s].TotalSeconds > 60 && crafting.timespanLeft[s].TotalSeconds <= 3600)
					{
						smeltSliderTimeText[s].text = crafting.timespanLeft[s].Minutes + "m " + crafting.timespanLeft[s].Seconds + "s";
					}
					else
					{
						smeltSliderTimeText[s].text = crafting.timespanLeft[s].Hours + "h " + crafting.timespanLeft[s].Minutes + "m " + crafting.timespanLeft[s].Seconds + "s";
					}
				}
				else
				{
					smeltSliderTimeText[s].text = "OFF";
					smeltSlider[s].value = 0;
				}
			}
			yield return refreshTimer3;
		}
	}

	/// <summary>
	/// Stops the selected slot on the current tab and shows its empty recipe panel. A running slot
	/// first gets its recipe's three ingredient amounts back into stock; an idle one gets nothing.
	/// </summary>
	public void SmeltCancel()
	{
		sounds.Sound1();
		if (smeltSpecificPanelOpenBool)
		{
			if (smelting.smelterOn[IntSelect.smelterSelectInt])
			{
				// The amounts added back are the full recipe requirements, whatever time has
				// passed.
				homebase.resourceCount[smelting.ingredient[smelting.recipeNumber[IntSelect.smelterSelectInt], 0]] += smelting.ingredientCountRequired[smelting.recipeNumber[IntSelect.smelterSelectInt], 0];
				homebase.resourceCount[smelting.ingredient[smelting.recipeNumber[IntSelect.smelterSelectInt], 1]] += smelting.ingredientCountRequired[smelting.recipeNumber[IntSelect.smelterSelectInt], 1];
				homebase.resourceCount[smelting.ingredient[smelting.recipeNumber[IntSelect.smelterSelectInt], 2]] += smelting.ingredientCountRequired[smelting.recipeNumber[IntSelect.smelterSelectInt], 2];
			}

			smelting.smelterOn[IntSelect.smelterSelectInt] = false;
			smelting.recipeSelectedBool[IntSelect.smelterSelectInt] = false;
		}
		else
		{
			if (crafting.smelterOn[IntSelect.smelterSelectInt])
			{
				homebase.resourceCount[crafting.ingredient[crafting.recipeNumber[IntSelect.smelterSelectInt], 0]] += crafting.ingredientCountRequired[crafting.recipeNumber[IntSelect.smelterSelectInt], 0];
				homebase.resourceCount[crafting.ingredient[crafting.recipeNumber[IntSelect.smelterSelectInt], 1]] += crafting.ingredientCountRequired[crafting.recipeNumber[IntSelect.smelterSelectInt], 1];
				homebase.resourceCount[crafting.ingredient[crafting.recipeNumber[IntSelect.smelterSelectInt], 2]] += crafting.ingredientCountRequired[crafting.recipeNumber[IntSelect.smelterSelectInt], 2];
			}

			crafting.smelterOn[IntSelect.smelterSelectInt] = false;
			crafting.recipeSelectedBool[IntSelect.smelterSelectInt] = false;
		}
		smeltRecipeItemsPanel[IntSelect.smelterSelectInt].SetActive(false);
		smeltNoRecipePanel[IntSelect.smelterSelectInt].SetActive(true);

		// After dialogue 22 has been shown, cancelling plays dialogue 25.
		if (dialogue.dialogueShownSaveBool[22])
		{
			dialogue.currentTextInt = 25;
			dialogue.AnimateTextStart();
		}
	}

	/// <summary>
	/// Switches the shared slot tiles to crafting. It stops the smelt refresh, fills each owned
	/// crafting slot, shows the build tile with its price, starts the craft refresh and recolours
	/// the two tab labels.
	/// </summary>
	public void SmeltSwitchToCraft()
	{
		sounds.Sound0();
		StopCoroutine("SmeltPanelFunction");
		smeltSpecificPanelOpenBool = false;
		craftSpecificPanelOpenBool = true;
		// Tiles from smeltersUnlocked to 9 are hidden, then tiles 0 to smeltersUnlocked are shown,
		// so one tile past the owned ones stays visible as the build tile. With 3 owned, tiles 0
		// to 2 are filled, tile 3 offers the next build price, and 4 to 9 are hidden.
		for (int x = crafting.smeltersUnlocked; x <= 9; x++)
		{
			smeltTileObject[x].SetActive(false);
		}
		for (k = 0; k <= crafting.smeltersUnlocked; k++)
		{
			smeltTileObject[k].SetActive(true);
		}

		for (k = 0; k <= crafting.smeltersUnlocked - 1; k++)
		{
			smeltUnlockObject[k].SetActive(false);
			if (!crafting.recipeSelectedBool[k])
			{
				smeltNoRecipePanel[k].SetActive(true);
				smeltRecipeItemsPanel[k].SetActive(false);
			}
			else
			{
				smeltNoRecipePanel[k].SetActive(false);
				smeltRecipeItemsPanel[k].SetActive(true);
				if (crafting.ingredientsRequired[crafting.recipeNumber[k]] == 1)
				{
					smeltIngredientBoxObject1[k].SetActive(false);
					smeltIngredientBoxObject2[k].SetActive(false);
					smeltIngredientImage0[k].sprite = resourceSpriteArray[crafting.ingredient[crafting.recipeNumber[k], 0]];
				}
				if (crafting.ingredientsRequired[crafting.recipeNumber[k]] == 2)
				{
					smeltIngredientBoxObject1[k].SetActive(true);
					smeltIngredientBoxObject2[k].SetActive(false);
					smeltIngredientImage0[k].sprite = resourceSpriteArray[crafting.ingredient[crafting.recipeNumber[k], 0]];
					smeltIngredientImage1[k].sprite = resourceSpriteArray[crafting.ingredient[crafting.recipeNumber[k], 1]];
				}
				if (crafting.ingredientsRequired[crafting.recipeNumber[k]] == 3)
				{
					smeltIngredientBoxObject1[k].SetActive(true);
					smeltIngredientBoxObject2[k].SetActive(true);
					smeltIngredientImage0[k].sprite = resourceSpriteArray[crafting.ingredient[crafting.recipeNumber[k], 0]];
					smeltIngredientImage1[k].sprite = resourceSpriteArray[crafting.ingredient[crafting.recipeNumber[k], 1]];
					smeltIngredientImage2[k].sprite = resourceSpriteArray[crafting.ingredient[crafting.recipeNumber[k], 2]];
				}
			}
			// Count labels are written for every owned slot, including ones with no recipe chosen,
			// using that slot's recipeNumber.
			smeltIngredientCountText0[k].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[crafting.ingredient[crafting.recipeNumber[k], 0]]) + "/" + Converter.Instance.GetNumberIntoString(crafting.ingredientCountRequired[crafting.recipeNumber[k], 0]);
			if (crafting.ingredientsRequired[crafting.recipeNumber[k]] >= 2)
			{
				smeltIngredientCountText1[k].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[crafting.ingredient[crafting.recipeNumber[k], 1]]) + "/" + Converter.Instance.GetNumberIntoString(crafting.ingredientCountRequired[crafting.recipeNumber[k], 1]);
				if (crafting.ingredientsRequired[crafting.recipeNumber[k]] == 3)
				{
					smeltIngredientCountText2[k].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[crafting.ingredient[crafting.recipeNumber[k], 2]]) + "/" + Converter.Instance.GetNumberIntoString(crafting.ingredientCountRequired[crafting.recipeNumber[k], 2]);
				}
			}
			smeltProductImage[k].sprite = resourceSpriteArray[crafting.product[crafting.recipeNumber[k]]];
		}
		// The build tile reads its price at index smeltersUnlocked, so the price array needs an
		// entry one past the owned count.
		smeltUnlockObject[crafting.smeltersUnlocked].SetActive(true);
		smelterUnlockTypeText[crafting.smeltersUnlocked].text = "建造工匠";
		smelterUnlockPriceText[crafting.smeltersUnlocked].text = "$ " + Converter.Instance.GetNumberIntoString(crafting.smelterUnlockPrice[crafting.smeltersUnlocked]);

		StartCoroutine("CraftPanelFunction");
		topCraftButtonText.color = brightBlueColor;
		topSmeltButtonText.color = whiteColor;
	}

	/// <summary>
	/// Smelting twin of SmeltSwitchToCraft. The craft tab label stays grey until project 2 is
	/// unlocked.
	/// </summary>
	public void craftSwitchToSmelt()
	{
		sounds.Sound0();
		StopCoroutine("CraftPanelFunction");
		smeltSpecificPanelOpenBool = true;
		craftSpecificPanelOpenBool = false;
		for (int x = smelting.smeltersUnlocked; x <= 9; x++)
		{
			smeltTileObject[x].SetActive(false);
		}
		for (k = 0; k <= smelting.smeltersUnlocked; k++)
		{
			smeltTileObject[k].SetActive(true);
		}

		for (k = 0; k <= smelting.smeltersUnlocked - 1; k++)
		{
			smeltUnlockObject[k].SetActive(false);
			if (!smelting.recipeSelectedBool[k])
			{
				smeltNoRecipePanel[k].SetActive(true);
				smeltRecipeItemsPanel[k].SetActive(false);
			}
			else
			{
				if (smelting.ingredientsRequired[smelting.recipeNumber[k]] == 1)
				{
					smeltIngredientBoxObject1[k].SetActive(false);
					smeltIngredientBoxObject2[k].SetActive(false);
					smeltIngredientImage0[k].sprite = resourceSpriteArray[smelting.ingredient[smelting.recipeNumber[k], 0]];
				}
				if (smelting.ingredientsRequired[smelting.recipeNumber[k]] == 2)
				{
					smeltIngredientBoxObject1[k].SetActive(true);
					smeltIngredientBoxObject2[k].SetActive(false);
					smeltIngredientImage0[k].sprite = resourceSpriteArray[smelting.ingredient[smelting.recipeNumber[k], 0]];
					smeltIngredientImage1[k].sprite = resourceSpriteArray[smelting.ingredient[smelting.recipeNumber[k], 1]];
				}
				if (smelting.ingredientsRequired[smelting.recipeNumber[k]] == 3)
				{
					smeltIngredientBoxObject1[k].SetActive(true);
					smeltIngredientBoxObject2[k].SetActive(true);
					smeltIngredientImage0[k].sprite = resourceSpriteArray[smelting.ingredient[smelting.recipeNumber[k], 0]];
					smeltIngredientImage1[k].sprite = resourceSpriteArray[smelting.ingredient[smelting.recipeNumber[k], 1]];
					smeltIngredientImage2[k].sprite = resourceSpriteArray[smelting.ingredient[smelting.recipeNumber[k], 2]];
				}
				smeltNoRecipePanel[k].SetActive(false);
				smeltRecipeItemsPanel[k].SetActive(true);
			}
			smeltIngredientCountText0[k].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[smelting.ingredient[smelting.recipeNumber[k], 0]]) + "/" + Converter.Instance.GetNumberIntoString(smelting.ingredientCountRequired[smelting.recipeNumber[k], 0]);
			if (smelting.ingredientsRequired[smelting.recipeNumber[k]] >= 2)
			{
				smeltIngredientCountText1[k].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[smelting.ingredient[smelting.recipeNumber[k], 1]]) + "/" + Converter.Instance.GetNumberIntoString(smelting.ingredientCountRequired[smelting.recipeNumber[k], 1]);
				if (smelting.ingredientsRequired[smelting.recipeNumber[k]] == 3)
				{
					smeltIngredientCountText2[k].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[smelting.ingredient[smelting.recipeNumber[k], 2]]) + "/" + Converter.Instance.GetNumberIntoString(smelting.ingredientCountRequired[smelting.recipeNumber[k], 2]);
				}
			}
			smeltProductImage[k].sprite = resourceSpriteArray[smelting.product[smelting.recipeNumber[k]]];
		}
		smeltUnlockObject[smelting.smeltersUnlocked].SetActive(true);
		smelterUnlockTypeText[smelting.smeltersUnlocked].text = "建造熔炉";
		smelterUnlockPriceText[smelting.smeltersUnlocked].text = "$ " + Converter.Instance.GetNumberIntoString(smelting.smelterUnlockPrice[smelting.smeltersUnlocked]);

		StartCoroutine("SmeltPanelFunction");
		if (projects.projectUnlockedBool[2])
		{
			topCraftButtonText.color = whiteColor;
		}
		else
		{
			topCraftButtonText.color = greyInactiveTextColor;
		}
		topSmeltButtonText.color = brightBlueColor;
	}

	/// <summary>
	/// Shows the build version from Application.version and a battery saver check mark that mirrors
	/// homebase.batterySaverBool.
	/// </summary>
	public void OpenSettingsPanel()
	{
		sounds.Sound0();
		CloseAll();

		achievements.googlePlayButtonObject.SetActive(true);

		settingsVersionNumberText.text = "v" + Application.version;
		settingsPanel.SetActive(true);
		settingsPanelOpenBool = true;
		if (!homebase.batterySaverBool)
		{
			homebase.batterySaverCheckObject.SetActive(false);
		}
		else
		{
			homebase.batterySaverCheckObject.SetActive(true);
		}
	}

	public void CloseSettingsPanel()
	{
		sounds.Sound1();
		settingsPanel.SetActive(false);
		settingsPanelOpenBool = false;
	}

	/// <summary>
	/// Developer panel and the cheats behind it. Each cheat adds a fixed amount and, where this
	/// class has the matching label, refreshes it.
	/// </summary>
	public void DevPanelOpen()
	{
		sounds.Sound0();
		devPanel.SetActive(true);
	}

	public void DevPanelClose()
	{
		sounds.Sound0();
		devPanel.SetActive(false);
	}

	public void CheatCash1000()
	{
		homebase.cash += 1000;
		CashUpdate();
	}

	public void CheatCashMil()
	{
		homebase.cash += 1000000;
		CashUpdate();
	}

	public void CheatCashBil()
	{
		homebase.cash += 1000000000;
		CashUpdate();
	}

	public void CheatCashTri()
	{
		homebase.cash += 1000000000000;
		CashUpdate();
	}

	public void CheatCashq()
	{
		homebase.cash += 1000000000000000;
		CashUpdate();
	}

	public void CheatCashQ()
	{
		homebase.cash += 1000000000000000000;
		CashUpdate();
	}

	/// <summary>
	/// Tokens have no label refresh here.
	/// </summary>
	public void CheatTokens10()
	{
		beacon.tokens += 10;
	}

	public void CheatPrestigePoints100()
	{
		homebase.prestigeCurrency += 100;
		PrestigeCurrencyUpdate();
	}

	public void CheatPrestigePoints10k()
	{
		homebase.prestigeCurrency += 10000;
		PrestigeCurrencyUpdate();
	}

	/// <summary>
	/// Adds 100,000 to every resource count; open panels pick this up on their next refresh pass.
	/// </summary>
	public void CheatAddAllResources()
	{
		for (int x = 0; x < homebase.resourceCount.Length; x++)
		{
			homebase.resourceCount[x] += 100000;
		}
	}

	public void CheatDarkMatter100()
	{
		homebase.darkMatter += 100;
		DarkMatterUpdate();
	}

	public void CheatDarkMatter1000()
	{
		homebase.darkMatter += 1000;
		DarkMatterUpdate();
	}

	public void CreditsPanelOpen()
	{
		sounds.Sound0();
		creditsPanel.SetActive(true);
	}

	public void CreditsPanelClose()
	{
		sounds.Sound1();
		creditsPanel.SetActive(false);
	}

	public void ChangeLogOpen()
	{
		sounds.Sound0();
		changeLog.SetActive(true);
	}

	public void ChangeLogClose()
	{
		sounds.Sound1();
		changeLog.SetActive(false);

	}

	public void ResetPanelOpen()
	{
		sounds.Sound0();
		resetPanel.SetActive(true);
	}

	public void ResetPanelClose()
	{
		sounds.Sound1();
		resetPanel.SetActive(false);
	}

	/// <summary>
	/// Android opens the store app page; any other platform opens a web page in the browser.
	/// </summary>
	public void ClickieZooLink()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			Application.OpenURL("market://details?id=com.DorlaNex.IdleZooTycoon");
		}
		else
		{
			Application.OpenURL("http://www.website.example/archives/3863?a=");
		}
	}

	public void TimWebsiteLink()
	{
		Application.OpenURL("http://www.website.example/archives/3863?a=");
	}

	/// <summary>
	/// Shows the stats panel on the last chosen tab and starts that tab's refresh. The current
	/// galaxy and legacy tabs refresh every second, while the past galaxies tab fills once. The
	/// past galaxies button stays grey and unusable until a galaxy has been sold.
	/// </summary>
	public void StatsPanelOpen()
	{
		sounds.Sound0();

		CloseAll();
		statsPanel.SetActive(true);
		statsPanelOpenBool = true;

		if (statsCurrentGalaxyPanelOpen)
		{
			StartCoroutine("StatsPanelCurrentGalaxyUpdate");

			statsCurrentGalaxyButtonText.color = brightBlueColor;
			statsLegacyButtonText.color = whiteWithLittleGray;
			statsPastGalaxiesButtonText.color = whiteWithLittleGray;

			statsCurrentGalaxyPanel.SetActive(true);
			statsLegacyPanel.SetActive(false);
			statsPastGalaxiesPanel.SetActive(false);

			if (prestige.galaxiesSold > 0)
			{
				statsPastGalaxiesButtonText.color = whiteWithLittleGray;
				statsPastGalaxiesButton.interactable = true;
			}
			else
			{
				statsPastGalaxiesButtonText.color = greyInactiveTextColor;
				statsPastGalaxiesButton.interactable = false;
			}
		}
		else if (statsLegacyPanelOpen)
		{
			StartCoroutine("StatsPanelLegacyUpdate");

			statsCurrentGalaxyButtonText.color = whiteWithLittleGray;
			statsLegacyButtonText.color = brightBlueColor;
			if (prestige.galaxiesSold > 0)
			{
				statsPastGalaxiesButtonText.color = whiteWithLittleGray;
				statsPastGalaxiesButton.interactable = true;
			}
			else
			{
				statsPastGalaxiesButtonText.color = greyInactiveTextColor;
				statsPastGalaxiesButton.interactable = false;
			}
			statsCurrentGalaxyPanel.SetActive(false);
			statsLegacyPanel.SetActive(true);
			statsPastGalaxiesPanel.SetActive(false);
		}
		else
		{
			StatsPanelPastGalaxiesUpdate();

			statsCurrentGalaxyButtonText.color = whiteWithLittleGray;
			statsLegacyButtonText.color = whiteWithLittleGray;
			statsPastGalaxiesButtonText.color = brightBlueColor;

			statsCurrentGalaxyPanel.SetActive(false);
			statsLegacyPanel.SetActive(false);
			statsPastGalaxiesPanel.SetActive(true);
		}
	}

	/// <summary>
	/// Sets the tab flags and reopens the panel. The StopCoroutine after the reopen covers the
	/// routine of the tab just left in case CloseAll closed another panel instead of stats.
	/// </summary>
	public void StatsSwitchToCurrentGalaxy()
	{
		statsCurrentGalaxyPanelOpen = true;
		statsLegacyPanelOpen = false;
		statsPastGalaxiesPanelOpen = false;
		StatsPanelOpen();
		StopCoroutine("StatsPanelLegacyUpdate");
	}

	public void StatsSwitchToLegacy()
	{
		statsCurrentGalaxyPanelOpen = false;
		statsLegacyPanelOpen = true;
		statsPastGalaxiesPanelOpen = false;
		StatsPanelOpen();
		StopCoroutine("StatsPanelCurrentGalaxyUpdate");
	}

	public void StatsSwitchToPastGalaxies()
	{
		statsCurrentGalaxyPanelOpen = false;
		statsLegacyPanelOpen = false;
		statsPastGalaxiesPanelOpen = true;
		StatsPanelOpen();
	}

	/// <summary>
	/// galaxyFoundedDate is indexed by galaxies sold, so entry galaxiesSold is the current galaxy's
	/// start; after two sales it reads entry 2. The value totals then refresh every second.
	/// </summary>
	public IEnumerator StatsPanelCurrentGalaxyUpdate()
	{
		galaxyFoundedDateText.text = homebase.galaxyFoundedDate[prestige.galaxiesSold].ToString("MMMMM dd yyyy");
		while (true)
		{
			homebase.CalculateGalaxyTotalValue();
			galaxyTotalValueText.text = "$" + Converter.Instance.GetNumberIntoString(homebase.galaxyTotalValue);
			allOresValueText.text = "$" + Converter.Instance.GetNumberIntoString(homebase.allOresValue);
			allAlloysValueText.text = "$" + Converter.Instance.GetNumberIntoString(homebase.allAlloysValue);
			allItemsValueText.text = "$" + Converter.Instance.GetNumberIntoString(homebase.allItemsValue);
			allResourcesValueText.text = "$" + Converter.Instance.GetNumberIntoString(homebase.allResourcesValue);
			planets.AllPlanetsValuePerSec();
			allPlanetsValuePerSec.text = "$" + Converter.Instance.GetNumberIntoString(planets.allPlanetActualValuePerSec) + " / s";
			yield return refreshTimer4;
		}
	}

	/// <summary>
	/// Writes the lifetime figures that do not change while the panel is open once, then refreshes
	/// the all-galaxies value, challenge and daily gift lines every second.
	/// </summary>
	public IEnumerator StatsPanelLegacyUpdate()
	{
		statsGameStartedText.text = homebase.galaxyFoundedDate[0].ToString("MMMMM dd yyyy");
		// "#,###0" groups thousands and keeps a zero: 1234 shows as "1,234" and 0 as "0".
		statsGalaxiesSold.text = prestige.galaxiesSold.ToString("#,###0");
		asteroidsMinedText.text = asteroid.asteroidsMined.ToString("#,###0");
		statsPlanetsColonized.text = colonize.colonizeUpgradeTotalCount.ToString("#,###0");
		statsCreditsEarned.text = prestige.prestigePointsEarned.ToString("#,###0");
		// The idle cap shows in whole minutes: 5400 s shows as "90 Min".
		statsMaxIdleTimeText.text = Mathf.RoundToInt(homebase.maxIdleTime / 60).ToString("f0") + " Min";

		while (true)
		{

			homebase.CalculateGalaxyTotalValue();
			prestige.AllGalaxiesValueCalc();

			statsAllGalaxiesValue.text = "$" + Converter.Instance.GetNumberIntoStringDouble(prestige.allGalaxiesValue);

			// The challenge line needs two galaxies sold. After that it shows the countdown, then
			// "Challenge In Progress" or "Challenge Ready".
			if (prestige.galaxiesSold < 2)
			{
				statsNextChallengeTimeText.text = "Not Available Yet";
			}
			else if (challenge.timespanUntilNextChallengeAvailable.Ticks > 0)
			{
				// Days, hours, minutes and seconds left: 2 hours left shows as 00:02:00:00.
				statsNextChallengeTimeText.text = "" + challenge.timespanUntilNextChallengeAvailable.ToString(@"dd\:hh\:mm\:ss");
			}
			else if (challenge.challengeActiveBool)
			{
				statsNextChallengeTimeText.text = "Challenge In Progress";
			}
			else
			{
				statsNextChallengeTimeText.text = "Challenge Ready";
			}

			challenge.CalculateTotalBadges();

			statsChallengeBadgesText.text = challenge.totalBadgesEarned.ToString("f0");
			statsChallengeBestTierText.text = challenge.bestChallengeTier.ToString("f0");

			dailyGift.dailyGiftNextGiftTimespan = dailyGift.dailyGiftNextGiftAvailableTime - DateTime.Now;
			if (dailyGift.dailyGiftNextGiftTimespan.Ticks > 0)
			{
				// The countdown becomes a DateTime built from its ticks, so HH:mm:ss can print it:
				// 3 h 5 min left shows "03:05:00". The date part is dropped, so only spans under a
				// day print in full.
				statsTimeUntilDailyGiftText.text = "" + new DateTime(dailyGift.dailyGiftNextGiftTimespan.Ticks).ToString("HH:mm:ss");
			}
			else
			{
				statsTimeUntilDailyGiftText.text = "Ready";
			}

			yield return refreshTimer4;
		}
	}

	/// <summary>
	/// One tile per sold galaxy, with its sale date and value. The tile arrays need at least
	/// galaxiesSold entries, and tiles past that count are left as they are.
	/// </summary>
	public void StatsPanelPastGalaxiesUpdate()
	{
		for (int x = 0; x < prestige.galaxiesSold; x++)
		{
			statsPastGalaxyTile[x].SetActive(true);
			statsPastGalaxyDateText[x].text = prestige.previousGalaxySoldDate[x].ToString("MMMMM dd yyyy");
			statsPastGalaxyValueText[x].text = "$" + Converter.Instance.GetNumberIntoString(prestige.previousGalaxyValue[x]);
		}
	}

	public void StatsPanelClose()
	{
		sounds.Sound1();
		statsPanel.SetActive(false);
		StopCoroutine("StatsPanelCurrentGalaxyUpdate");
		StopCoroutine("StatsPanelLegacyUpdate");
		statsPanelOpenBool = false;
	}

	/// <summary>
	/// Refreshes achievement state, then updates the rows every second until AchievementsPanelClose
	/// stops the loop by name.
	/// </summary>
	public void AchievementsPanelOpen()
	{
		sounds.Sound0();
		CloseAll();

		achievements.achievementsPanel.SetActive(true);
		achievementsPanelOpenBool = true;
		achievements.AchievementCheck();
		StartCoroutine("AchievementPanelUpdate");
	}

	public IEnumerator AchievementPanelUpdate()
	{
		while (true)
		{
			AchievementPanelUpdateOnce();
			yield return refreshTimer4;
		}
	}

	/// <summary>
	/// For each of the nine achievements, below tier 7 it shows progress toward the current tier's
	/// requirement and reward, with the claim button on at full progress. At tier 7 or above it
	/// shows the row as complete with the claim button off.
	/// </summary>
	public void AchievementPanelUpdateOnce()
	{
		for (int x = 0; x < 9; x++)
		{
			if (achievements.achievementTier[x] < 7)
			{
				// Progress is the current value over the requirement at the current tier: 250 of
				// 1000 gives 0.25. achievementProgress is one shared field, overwritten for each
				// row.
				achievements.achievementProgress = achievements.achievementCurrentValue[x] / achievements.achievementRequirement[x, achievements.achievementTier[x]];

				achievements.achievementProgressSlider[x].value = achievements.achievementProgress;
				achievements.achievementRewardText[x].text = "x " + achievements.achievementReward[x, achievements.achievementTier[x]].ToString("f0");
				achievements.achievementProgressText[x].text = Converter.Instance.GetNumberIntoString(achievements.achievementCurrentValue[x]) + " / " + Converter.Instance.GetNumberIntoString(achievements.achievementRequirement[x, achievements.achievementTier[x]]);
				if (achievements.achievementProgress >= 1)
				{
					achievements.achievementRewardClaimButton[x].interactable = true;
				}
				else
				{
					achievements.achievementRewardClaimButton[x].interactable = false;
				}
			}
			else
			{
				achievements.achievementProgressSlider[x].value = 1;
				achievements.achievementRewardText[x].text = "完成";
				achievements.achievementProgressText[x].text = "完成";
				achievements.achievementRewardClaimButton[x].interactable = false;
			}
		}
	}

	/// <summary>
	/// Lights star y of an achievement's row when its tier is above y, so tier 3 lights stars 0 to
	/// 2. Stars are only ever turned on here. Achievements above tier 6 get their complete cover.
	/// </summary>
	public void achievementStarsFill()
	{
		for (int x = 0; x < 9; x++)
		{
			for (int y = 0; y < 7; y++)
			{
				if (achievements.achievementTier[0] > y)
					achievements.achievementStarImage0[y].color = brightBlueColor;
				if (achievements.achievementTier[1] > y)
					achievements.achievementStarImage1[y].color = brightBlueColor;
				if (achievements.achievementTier[2] > y)
					achievements.achievementStarImage2[y].color = brightBlueColor;
				if (achievements.achievementTier[3] > y)
					achievements.achievementStarImage3[y].color = brightBlueColor;
				if (achievements.achievementTier[4] > y)
					achievements.achievementStarImage4[y].color = brightBlueColor;
				if (achievements.achievementTier[5] > y)
					achievements.achievementStarImage5[y].color = brightBlueColor;
				if (achievements.achievementTier[6] > y)
					achievements.achievementStarImage6[y].color = brightBlueColor;
				if (achievements.achievementTier[7] > y)
					achievements.achievementStarImage7[y].color = brightBlueColor;
			}

			if (achievements.achievementTier[x] > 6)
			{
				achievements.achievementCompleteCoverObject[x].SetActive(true);
			}
		}
	}

	public void AchievementsPanelClose()
	{
		sounds.Sound1();
		achievements.achievementsPanel.SetActive(false);
		StopCoroutine("AchievementPanelUpdate");
		achievementsPanelOpenBool = false;
	}

	/// <summary>
	/// Toggles the projects panel. When opening, it works out which projects are available and
	/// their costs, starts the one-second refresh, closes any other bottom bar panel and hides the
	/// hint arrow.
	/// </summary>
	public void ProjectPanelOpen()
	{
		if (projectPanelOpenBool)
		{
			ProjectPanelClose();
		}
		else
		{

			CloseAll();
			sounds.Sound0();
			projectPanelOpenBool = true;
			projectsPanel.SetActive(true);
			bottomBarButtonImage[2].sprite = bottomBarActiveButtonSprite;
			bottomBarActiveIcon[2].SetActive(true);
			bottomBarInactiveIcon[2].SetActive(false);

			projects.DetermineAvailableProjects();
			projects.ProjectCostCalcAll();
			StartCoroutine("ProjectPanelUpdate");

			CloseAllOtherMainPanels();
			bottomBarButtonArrowObject[2].SetActive(false);
		}
	}

	public void ProjectPanelClose()
	{
		sounds.Sound1();
		if (projectDetailPanelOpenBool)
		{
			ProjectDetailPanelClose();
		}
		projectsPanel.SetActive(false);
		projectPanelOpenBool = false;
		bottomBarButtonImage[2].sprite = bottomBarInactiveButtonSprite;
		bottomBarActiveIcon[2].SetActive(false);
		bottomBarInactiveIcon[2].SetActive(true);
		StopCoroutine("ProjectPanelUpdate");
	}

	/// <summary>
	/// Every second, colours each project tile: green when researched, white when available, bright
	/// blue when available and all three resource counts are met, and grey with a cover when
	/// neither. The tile loop length is projectButtonCover.Length.
	/// </summary>
	public IEnumerator ProjectPanelUpdate()
	{
		while (true)
		{
			projects.DetermineAvailableProjects();
			for (int x = 0; x < projectButtonCover.Length; x++)
			{
				if (projects.projectUnlockedBool[x])
				{
					projectBGImage[x].color = greenColor;
					projectButtonCover[x].SetActive(false);
				}
				else if (projects.projectAvailableBool[x])
				{
					projectBGImage[x].color = whiteColor;
					projectButtonCover[x].SetActive(false);
					projectButton[x].interactable = true;
					if (homebase.resourceCount[projects.resourceNumber[x, 0]] >= projects.resourceCountRequired[x, 0] && homebase.resourceCount[projects.resourceNumber[x, 1]] >= projects.resourceCountRequired[x, 1] && homebase.resourceCount[projects.resourceNumber[x, 2]] >= projects.resourceCountRequired[x, 2])
					{
						projectBGImage[x].color = brightBlueColor;
						projectButtonCover[x].SetActive(false);
					}
				}
				else
				{
					projectBGImage[x].color = greyInactiveTextColor;
					projectButtonCover[x].SetActive(true);
				}
			}
			yield return refreshTimer4;
		}
	}

	/// <summary>
	/// Toggles the boost panel. When opening, it sets button and cost states, starts the countdowns
	/// of active boosts, and gates the production boost behind project 0 and the ad boost behind
	/// the ads purchase.
	/// </summary>
	public void BoostPanelOpen()
	{
		if (boostPanelOpenBool)
		{
			BoostPanelClose();
		}
		else
		{
			CloseAll();
			bottomBarButtonArrowObject[3].SetActive(false);
			sounds.Sound0();
			boostPanelOpenBool = true;
			boostPanel.SetActive(true);
			bottomBarButtonImage[3].sprite = bottomBarActiveButtonSprite;
			bottomBarActiveIcon[3].SetActive(true);
			bottomBarInactiveIcon[3].SetActive(false);
			BoostPanelUpdate();
			// The countdown coroutines loop only while boostPanelOpenBool holds. BoostPanelClose
			// does not stop them by name; each ends on its next pass after the flag clears.
			if (boosts.planetBoostActive)
			{
				StartCoroutine("BoostPanelPlanetBoostUpdate");
			}
			if (projects.projectUnlockedBool[0])
			{
				if (boosts.productionBoostActive)
				{
					StartCoroutine("BoostPanelProductionBoostUpdate");
				}
			}
			else
			{
				boostButton[3].interactable = false;
			}
			// Ad boost button 4 is off while a timed ad boost runs. With the ads purchase it stays
			// off, with an always-active note in place of the timer and cost. Otherwise it is on.
			if (boosts.adBoostActive && !homebase.disableAdsUnlockedBool)
			{
				boostButton[4].interactable = false;
				StartCoroutine("BoostPanelAdBoostUpdate");
			}
			else if (homebase.disableAdsUnlockedBool)
			{
				boosts.adBoostAlwaysActiveTextObject.SetActive(true);
				adBoostTimeTextObject.SetActive(false);
				boostButton[4].interactable = false;
				boostCostObject[4].SetActive(false);
				boostFreeBoostTextObject[4].SetActive(false);
			}
			else
			{
				boostButton[4].interactable = true;
			}

			CloseAllOtherMainPanels();
		}
	}

	/// <summary>
	/// For boosts 0 to 3, a button is on when dark matter covers the cost or free uses remain, and
	/// free uses replace the cost tag with a count. Running boosts hide their cost and free labels.
	/// Finally it recomputes the cash windfall from the galaxy value.
	/// </summary>
	public void BoostPanelUpdate()
	{
		for (int x = 0; x < 4; x++)
		{
			if (homebase.darkMatter >= boosts.boostCost[x] || boosts.freeBoostsRemaining[x] > 0)
			{
				boostButton[x].interactable = true;
			}
			else
			{
				boostButton[x].interactable = false;
			}
			if (boosts.freeBoostsRemaining[x] > 0)
			{
				boostCostObject[x].SetActive(false);
				boostFreeBoostTextObject[x].SetActive(true);
				boostFreeBoostText[x].text = "免费 (" + boosts.freeBoostsRemaining[x] + ")";
			}
			else
			{
				boostCostObject[x].SetActive(true);
				boostFreeBoostTextObject[x].SetActive(false);
			}
		}
		if (boosts.planetBoostActive)
		{
			boostCostObject[2].SetActive(false);
			boostFreeBoostTextObject[2].SetActive(false);
		}
		if (boosts.productionBoostActive)
		{
			boostCostObject[3].SetActive(false);
			boostFreeBoostTextObject[3].SetActive(false);
			productionBoostTimeTextObject.SetActive(true);
		}
		if (boosts.adBoostActive && !homebase.disableAdsUnlockedBool)
		{
			boostCostObject[4].SetActive(false);
			boostFreeBoostTextObject[4].SetActive(false);
			adBoostTimeTextObject.SetActive(true);
		}
		homebase.CalculateGalaxyTotalValue();

		// The windfall is 10% of the galaxy value once a planet past index 4 is owned, otherwise
		// 16%: a value of 1,000,000 gives 100,000 or 160,000.
		if (planets.bestPlanetUnlocked > 4)
		{
			boosts.cashWindfallAmount = homebase.galaxyTotalValue * 0.1f;
		}
		else
		{
			boosts.cashWindfallAmount = homebase.galaxyTotalValue * 0.16f;
		}
		boostCashWindfallText.text = "方舟送给你 $" + Converter.Instance.GetNumberIntoString(boosts.cashWindfallAmount);
	}

	/// <summary>
	/// Counts down 300 s from the planet boost start, once a second while the panel is open. 50 s
	/// left shows "50s", and 190 s left shows "3m 10s". Button 2 stays off meanwhile.
	/// </summary>
	public IEnumerator BoostPanelPlanetBoostUpdate()
	{
		boostButton[2].interactable = false;
		while (boostPanelOpenBool)
		{
			boosts.planetBoostTimeLeft = boosts.planetBoostStartDate.AddSeconds(300) - DateTime.Now;
			if (boosts.planetBoostTimeLeft.TotalSeconds < 60)
			{
				planetBoostTimerText.text = boosts.planetBoostTimeLeft.Seconds + "s";
			}
			else
			{
				planetBoostTimerText.text = boosts.planetBoostTimeLeft.Minutes + "m " + boosts.planetBoostTimeLeft.Seconds + "s";
			}
			yield return refreshTimer4;
		}
	}

	public IEnumerator BoostPanelProductionBoostUpdate()
	{
		boostButton[3].interactable = false;
		while (boostPanelOpenBool)
		{
			boosts.productionBoostTimeLeft = boosts.productionBoostStartDate.AddSeconds(300) - DateTime.Now;
			if (boosts.productionBoostTimeLeft.TotalSeconds < 60)
			{
				productionBoostTimerText.text = boosts.productionBoostTimeLeft.Seconds + "s";
			}
			else
			{
				productionBoostTimerText.text = boosts.productionBoostTimeLeft.Minutes + "m " + boosts.productionBoostTimeLeft.Seconds + "s";
			}
			yield return refreshTimer4;
		}
	}

	/// <summary>
	/// Same countdown for the ad boost, over 3600 s from its start: 30 min 5 s left shows "30m 5s".
	/// </summary>
	public IEnumerator BoostPanelAdBoostUpdate()
	{
		boostButton[4].interactable = false;
		while (boostPanelOpenBool)
		{

			boosts.adBoostTimeLeft = boosts.adBoostStartDate.AddSeconds(3600) - DateTime.Now;
			if (boosts.adBoostTimeLeft.TotalSeconds < 60)
			{
				adBoostTimerText.text = boosts.adBoostTimeLeft.Seconds + "s";
			}
			else
			{
				adBoostTimerText.text = boosts.adBoostTimeLeft.Minutes + "m " + boosts.adBoostTimeLeft.Seconds + "s";
			}
			yield return refreshTimer4;
		}
	}

	public void BoostPanelClose()
	{
		sounds.Sound1();
		boostPanel.SetActive(false);
		boostPanelOpenBool = false;
		bottomBarButtonImage[3].sprite = bottomBarInactiveButtonSprite;
		bottomBarActiveIcon[3].SetActive(false);
		bottomBarInactiveIcon[3].SetActive(true);
	}

	/// <summary>
	/// Shows the welcome back panel only when the player was away over 120 s, owns planet 0 and no
	/// time warp is running. The battery starts at the share of idle time left and then fills up.
	/// </summary>
	public void WelcomeBackFunction()
	{
		if (saveLoad.secondsSinceClose > 120 && planets.planetUnlocked[0] && !boosts.timeWarpActiveBool)
		{
			welcomeBackPanel.SetActive(true);
			welcomeBackMaxIdleTimeText.text = Mathf.RoundToInt(homebase.maxIdleTime / 60).ToString("f0") + " 分钟";
			if (saveLoad.secondsSinceClose >= homebase.maxIdleTime)
			{
				welcomeBackBatterySlider.value = 0;
				welcomeBackTimeAwayText.text = ">" + Mathf.RoundToInt(homebase.maxIdleTime / 60).ToString("f0") + " 分钟";
			}
			else
			{
				welcomeBackTimeAwayText.text = Mathf.RoundToInt(saveLoad.secondsSinceClose / 60).ToString("f0") + " 分钟";
				// Battery left is one minus the share of the cap used: 1800 s away with a 7200 s
				// cap gives 0.75, with "30" minutes shown. At or past the cap, the battery starts
				// empty and the label shows more than the cap.
				welcomeBackBatterySlider.value = 1 - (saveLoad.secondsSinceClose / homebase.maxIdleTime);
			}
			StartCoroutine("BatteryFillMethod");
			welcomeBackPanelOpenBool = true;
		}
	}

	public void WelcomeBackPanelClose()
	{
		welcomeBackPanel.SetActive(false);
		welcomeBackPanelOpenBool = false;
	}

	/// <summary>
	/// After a one-second pause, raises the battery by 0.025 per step until it reaches 1; from 0.75
	/// that takes about ten steps. Each wait lasts at least 0.01 s, in practice a frame.
	/// </summary>
	public IEnumerator BatteryFillMethod()
	{
		yield return new WaitForSeconds(1f);
		while (welcomeBackBatterySlider.value < 1)
		{
			welcomeBackBatterySlider.value += 0.025f;
			yield return new WaitForSeconds(0.01f);
		}
	}

	public void WelcomePanelClose()
	{
		welcomeBackPanel.SetActive(false);
	}

	public void ExitScreenOpen()
	{
		exitScreen.SetActive(true);
		sounds.Sound0();
	}

	public void ExitScreenClose()
	{
		exitScreen.SetActive(false);
		sounds.Sound1();
	}

	/// <summary>
	/// Application.Quit ends the player app; in the Unity Editor it has no effect.
	/// </summary>
	public void ExitGame()
	{
		Application.Quit();
	}

	/// <summary>
	/// Leaves the missions view for the planet summary, stopping the missions refresh by name, and
	/// opens the planet panel on the selected planet.
	/// </summary>
	public void PlanetSummaryPanelOpen()
	{
		sounds.Sound0();

		rovers.planetSummaryPanel.SetActive(true);
		StopCoroutine("MissionsPanelFunction");
		rovers.missionsPanel.SetActive(false);

		PlanetPanelOpen();
	}

	/// <summary>
	/// Top right rover label, showing available over unlocked, such as 1/3.
	/// </summary>
	public void RoverTopRightTextUpdate()
	{
		rovers.roverTopRightText.text = rovers.roversAvailable + "/" + rovers.roversUnlocked;
	}

	/// <summary>
	/// Opens the rover panel when project 12 is unlocked, otherwise the not-unlocked notice. It
	/// sets the tile locks from projects 13 and 14, shows the reward button while any rover scans,
	/// and restarts the rover refresh.
	/// </summary>
	public void RoverPanelOpen()
	{
		sounds.Sound0();

		rovers.roverTopRightArrow.SetActive(false);
		// Projects 13 and 14 lift roverTileLock1 and roverTileLock2 respectively.
		if (projects.projectUnlockedBool[12])
		{
			rovers.roverPanel.SetActive(true);
			rovers.roverPanelOpenBool = true;

			if (projects.projectUnlockedBool[13])
			{
				rovers.roverTileLock1.SetActive(false);
			}
			else
			{
				rovers.roverTileLock1.SetActive(true);
			}

			if (projects.projectUnlockedBool[14])
			{
				rovers.roverTileLock2.SetActive(false);
			}
			else
			{
				rovers.roverTileLock2.SetActive(true);
			}

			// The reward button shows while any unlocked rover scans.
			for (int x = 0; x < rovers.roversUnlocked; x++)
			{
				if (rovers.roverScanningBool[x])
				{
					rovers.roverPanelRewardButtonObject.SetActive(true);
					break;
				}
				else
				{
					rovers.roverPanelRewardButtonObject.SetActive(false);
				}
			}
			// Rover timers tick every 0.5 s while the panel is open; RoverPanelClose sets them
			// back to 1 s. RoverUpdateFunction is restarted, so only one runs.
			rovers.timer0 = new WaitForSeconds(.5f);
			StopCoroutine("RoverUpdateFunction");
			StartCoroutine("RoverUpdateFunction");
		}
		else
		{
			rovers.roverNotUnlockedPanel.SetActive(true);
		}
	}

	/// <summary>
	/// Refreshes every rover tile once a second, making a new WaitForSeconds on each pass.
	/// </summary>
	public IEnumerator RoverUpdateFunction()
	{
		while (true)
		{
			RoverUpdate();
			yield return new WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// Sets each unlocked rover's button, bar and status to one of three states: scanning (button
	/// off, bar and timer running), reward ready (button on, full bar), or idle (button on, empty
	/// bar).
	/// </summary>
	public void RoverUpdate()
	{
		for (int x = 0; x < rovers.roversUnlocked; x++)
		{
			if (rovers.roverScanningBool[x])
			{
				rovers.startScanButtonText[x].text = "获取奖金";
				rovers.roverScanStartButton[x].interactable = false;
				// The bar shows the share of the scan done: 3600 s required with 900 s left gives
				// 0.75.
				rovers.roverTimeRemainingSlider[x].value = 1 - (float)rovers.roverScanTimeLeft[x].TotalSeconds / rovers.roverTimeRequired[x];

				rovers.passedInt = x;
				RoverTimeUpdate();
				rovers.roverStatusText[x].text = "扫描 " + rovers.roverName[x];
			}
			else if (rovers.roverRewardReady[x])
			{
				rovers.startScanButtonText[x].text = "获取奖金";
				rovers.roverTimeRemainingText[x].text = "扫描完成";
				rovers.roverScanStartButton[x].interactable = true;
				rovers.roverTimeRemainingSlider[x].value = 1;
				rovers.roverStatusText[x].text = "扫描 " + rovers.roverName[x];
			}
			else
			{
				rovers.startScanButtonText[x].text = "开始扫描";
				rovers.roverTimeRemainingText[x].text = "准备完毕";
				rovers.roverScanStartButton[x].interactable = true;
				rovers.roverTimeRemainingSlider[x].value = 0;
				rovers.roverStatusText[x].text = "";
			}
		}
	}

	/// <summary>
	/// Formats the time left for the rover in rovers.passedInt, which the caller must set first.
	/// Above one hour the Hours field drops whole days.
	/// </summary>
	public void RoverTimeUpdate()
	{
		if (rovers.roverScanTimeLeft[rovers.passedInt].TotalSeconds <= 60)
		{
			rovers.roverTimeRemainingText[rovers.passedInt].text = rovers.roverScanTimeLeft[rovers.passedInt].Seconds + "s";
		}
		else if (rovers.roverScanTimeLeft[rovers.passedInt].TotalSeconds > 60 && rovers.roverScanTimeLeft[rovers.passedInt].TotalSeconds <= 3600)
		{
			rovers.roverTimeRemainingText[rovers.passedInt].text = rovers.roverScanTimeLeft[rovers.passedInt].Minutes + "m " + rovers.roverScanTimeLeft[rovers.passedInt].Seconds + "s";
		}
		else
		{
			rovers.roverTimeRemainingText[rovers.passedInt].text = rovers.roverScanTimeLeft[rovers.passedInt].Hours + "h " + rovers.roverScanTimeLeft[rovers.passedInt].Minutes + "m " + rovers.roverScanTimeLeft[rovers.passedInt].Seconds + "s";
		}
	}

	/// <summary>
	/// Hides the rover panel and sets the rover tick set by RoverPanelOpen back to 1 s.
	/// </summary>
	public void RoverPanelClose()
	{
		sounds.Sound1();
		rovers.roverPanel.SetActive(false);
		rovers.roverPanelOpenBool = false;
		rovers.timer0 = new WaitForSeconds(1);
	}

	/// <summary>
	/// Stops before starting, so opening on another project replaces the running detail loop
	/// instead of adding a second.
	/// </summary>
	public void ProjectDetailPanelOpen()
	{
		sounds.Sound0();
		projectDetailPanel.SetActive(true);
		projectDetailPanelOpenBool = true;
		StopCoroutine("ProjectDetailPanelUpdate");
		StartCoroutine("ProjectDetailPanelUpdate");
	}

	public void ProjectDetailPanelClose()
	{
		sounds.Sound1();
		projectDetailPanel.SetActive(false);
		projectDetailPanelOpenBool = false;
		projectDetailUnlockButton.interactable = false;
		StopCoroutine("ProjectDetailPanelUpdate");
	}

	/// <summary>
	/// Fills the header for IntSelect.projectSelectInt once. For a locked project, it then
	/// refreshes the resource amounts and the research button every 0.1 s until closed; a
	/// researched project shows its researched mark and the coroutine ends.
	/// </summary>
	public IEnumerator ProjectDetailPanelUpdate()
	{

		projectDetailUnlockButton.interactable = false;

		// The local i hides the field of the same name and fixes the project for the whole run, so
		// projectSelectInt must be set before opening.
		int i = IntSelect.projectSelectInt;
		projectDetailName.text = projects.projectName[i];
		projectDetailDescription.text = projects.projectDescription[i];
		projectDetailImage.sprite = projectSprite[IntSelect.projectSelectInt];
		if (!projects.projectUnlockedBool[IntSelect.projectSelectInt])
		{


			projectDetailProjectResearchedObject.SetActive(false);
			projectDetailUnlockButtonObject.SetActive(true);

			projectDetailResourceTile[0].SetActive(true);
			// Tile 0 always shows; tile 1 shows with two or more required resources, and tile 2
			// with exactly three.
			if (projects.resourcesRequired[i] >= 2)
			{
				projectDetailResourceTile[1].SetActive(true);
				if (projects.resourcesRequired[i] == 3)
				{
					projectDetailResourceTile[2].SetActive(true);
				}
				else
				{
					projectDetailResourceTile[2].SetActive(false);
				}
			}
			else
			{
				projectDetailResourceTile[1].SetActive(false);
				projectDetailResourceTile[2].SetActive(false);
			}

			for (int x = 0; x < projects.resourcesRequired[i]; x++)
			{
				projectDetailResourceImage[x].sprite = resourceSpriteArray[projects.resourceNumber[IntSelect.projectSelectInt, x]];
			}

			if (projects.projectAvailableBool[i])
			{
				projectDetailUnlockButtonText.text = "Research";
			}
			else
			{
				projectDetailUnlockButtonText.text = "Not Available";
			}
		}
		else
		{
			projectDetailResourceTile[0].SetActive(false);
			projectDetailResourceTile[1].SetActive(false);
			projectDetailResourceTile[2].SetActive(false);

			projectDetailProjectResearchedObject.SetActive(true);
			projectDetailUnlockButtonObject.SetActive(false);
		}

		// Projects 25, 32 and 33 get corner sprite 0 and project 31 gets sprite 2; every other
		// project hides the corner image.
		if (i == 25)
		{
			projects.projectDetailCornerImage.sprite = projects.projectCornerSprite[0];
			projects.projectDetailCornerImageObject.SetActive(true);
		}
		else if (i == 31)
		{
			projects.projectDetailCornerImage.sprite = projects.projectCornerSprite[2];
			projects.projectDetailCornerImageObject.SetActive(true);
		}
		else if (i == 32)
		{
			projects.projectDetailCornerImage.sprite = projects.projectCornerSprite[0];
			projects.projectDetailCornerImageObject.SetActive(true);
		}
		else if (i == 33)
		{
			projects.projectDetailCornerImage.sprite = projects.projectCornerSprite[0];
			projects.projectDetailCornerImageObject.SetActive(true);
		}
		else
		{
			projects.projectDetailCornerImageObject.SetActive(false);
		}

		// The loop below runs only while the project is still locked.
		if (!projects.projectUnlockedBool[IntSelect.projectSelectInt])
		{
			while (true)
			{
				for (int x = 0; x < projects.resourcesRequired[i]; x++)
				{
					projectDetailResourceAmountText[x].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[projects.resourceNumber[i, x]]) + " / " + Converter.Instance.GetNumberIntoString(projects.resourceCountRequired[i, x]);
					projectDetailResourceImage[x].sprite = resourceSpriteArray[projects.resourceNumber[i, x]];

					if (homebase.resourceCount[projects.resourceNumber[i, x]] >= projects.resourceCountRequired[i, x])
					{
						projectDetailResourceAmountText[x].color = greenColor;
					}
					else
					{
						projectDetailResourceAmountText[x].color = redColor;
					}
				}

				// The button turns on only when the project is available and all three resource
				// slots are met. While the project is unavailable, the button keeps the off state
				// set at the start.
				if (projects.projectAvailableBool[i])
				{
					if (homebase.resourceCount[projects.resourceNumber[i, 0]] >= projects.resourceCountRequired[i, 0] && homebase.resourceCount[projects.resourceNumber[i, 1]] >= projects.resourceCountRequired[i, 1] && homebase.resourceCount[projects.resourceNumber[i, 2]] >= projects.resourceCountRequired[i, 2])
					{
						if (projects.projectUnlockedBool[i])
						{
							projectDetailUnlockButton.interactable = false;
							projectDetailUnlockButtonImage.color = planetUpgradeButtonDisabledColor;
						}
						else
						{
							projectDetailUnlockButton.interactable = true;
							projectDetailUnlockButtonImage.color = planetUpgradeButtonEnabledColor;
						}
					}
					else
					{
						projectDetailUnlockButton.interactable = false;
						projectDetailUnlockButtonImage.color = planetUpgradeButtonDisabledColor;
					}
				}
				yield return refreshTimer1;
			}
		}
	}


	/// <summary>
	/// Replaces the planet panel with the manager list for the selected planet. It shows slot
	/// usage, the planet's assigned manager at the top with stars and a level glow, and every
	/// owned, unassigned manager below. ManagerPromotePanelOpen reuses the same panel with other
	/// titles.
	/// </summary>
	public void ManagerPanelOpen()
	{
		sounds.Sound0();
		PlanetPanelClose();
		managerPanel.SetActive(true);
		managerPanelOpenBool = true;
		managers.managerTutorialArrow[0].SetActive(false);

		managerPromoteStuffTile.SetActive(false);

		managerMenuTitleText.text = "管理者";
		managerPanelTopCardsTitleText.text = "指定管理者";
		managerPanelBottomCardsTitleText.text = "未分配的管理者";
		managerPanelRecruitButtonObject.SetActive(true);
		managerPanelSlotsObject.SetActive(true);

		managers.CalculateSlots();
		managerSlotsText.text = "空位: " + managers.currentSlots + " / " + managers.maxSlots;
		// The no-free-slot note shows only when all slots are used and this planet has no manager,
		// so a planet that already has a manager never shows it.
		if (managers.currentSlots >= managers.maxSlots && !planets.managerAssignedBool[IntSelect.planetSelectInt])
		{
			managerNoFreeManagerSlotsTextObject.SetActive(true);
		}
		else
		{
			managerNoFreeManagerSlotsTextObject.SetActive(false);
		}

		//Open manager at top
		managerInt = planets.managerAssignedInt[IntSelect.planetSelectInt];
		if (planets.managerAssignedBool[IntSelect.planetSelectInt])
		{
			managerAssignedTile.SetActive(true);
			managerAssignedNameText.text = managers.managerName[managerInt];
			managerAssignedStat0.text = managers.managerStatString0[managerInt];
			managerAssignedStat1.text = managers.managerStatString1[managerInt];
			for (int x = 0; x < managers.managerLevel[managerInt]; x++)
			{
				managerAssignedStar[x].SetActive(true);
			}
			for (int x = managers.managerLevel[managerInt]; x < 6; x++)
			{
				managerAssignedStar[x].SetActive(false);
			}

			managers.managerPanelAssignedFaceImage.sprite = managers.faceSprite[managers.managerFaceInt[managerInt]];
			managers.managerPanelAssignedHeadImage.sprite = managers.hatSprite[managers.managerHeadInt[managerInt]];
			managers.managerPanelAssignedClothesImage.sprite = managers.clothesSprite[managers.managerClothesInt[managerInt]];

			// Glow by level: none below 3, then white at 3, blue at 4, purple at 5 and orange
			// above 5.
			if (managers.managerLevel[managerInt] < 3)
			{
				managers.managerPanelAssignedGlowObject.SetActive(false);
			}
			else if (managers.managerLevel[managerInt] == 3)
			{
				managers.managerPanelAssignedGlowObject.SetActive(true);
				managers.managerPanelAssignedGlowImage.color = managers.whiteColor;
			}
			else if (managers.managerLevel[managerInt] == 4)
			{
				managers.managerPanelAssignedGlowObject.SetActive(true);
				managers.managerPanelAssignedGlowImage.color = managers.blueColor;
			}
			else if (managers.managerLevel[managerInt] == 5)
			{
				managers.managerPanelAssignedGlowObject.SetActive(true);
				managers.managerPanelAssignedGlowImage.color = managers.purpleColor;
			}
			else
			{
				managers.managerPanelAssignedGlowObject.SetActive(true);
				managers.managerPanelAssignedGlowImage.color = managers.orangeColor;
			}




		}
		else
		{
			managerAssignedTile.SetActive(false);
		}

		// Starts true and is cleared by any owned, unassigned manager. The note object is set
		// inside the loop, so its final state comes from the last pass, by which time the flag has
		// seen every tile.
		noManagerAvailableBool = true;
		for (int x = 0; x < managerTile.Length; x++)
		{
			if (managers.managerOwnedBool[x] && !managers.managerActiveBool[x])
			{
				managerTile[x].SetActive(true);
				managerCardImage[x].color = whiteColor;
				managerNameText[x].text = managers.managerName[x];
				managerStatText0[x].text = managers.managerStatString0[x];
				managerStatText1[x].text = managers.managerStatString1[x];
				noManagerAvailableBool = false;

				managers.managerPanelFaceImage[x].sprite = managers.faceSprite[managers.managerFaceInt[x]];
				managers.managerPanelHeadImage[x].sprite = managers.hatSprite[managers.managerHeadInt[x]];
				managers.managerPanelClothesImage[x].sprite = managers.clothesSprite[managers.managerClothesInt[x]];

				if (managers.managerLevel[x] < 3)
				{
					managers.managerPanelGlowObject[x].SetActive(false);
				}
				else if (managers.managerLevel[x] == 3)
				{
					managers.managerPanelGlowObject[x].SetActive(true);
					managers.managerPanelGlowImage[x].color = managers.whiteColor;
				}
				else if (managers.managerLevel[x] == 4)
				{
					managers.managerPanelGlowObject[x].SetActive(true);
					managers.managerPanelGlowImage[x].color = managers.blueColor;
				}
				else if (managers.managerLevel[x] == 5)
				{
					managers.managerPanelGlowObject[x].SetActive(true);
					managers.managerPanelGlowImage[x].color = managers.purpleColor;
				}
				else
				{
					managers.managerPanelGlowObject[x].SetActive(true);
					managers.managerPanelGlowImage[x].color = managers.orangeColor;
				}
			}
			else
			{
				managerTile[x].SetActive(false);
			}
			if (noManagerAvailableBool)
			{
				noManagerAvailableObject.SetActive(true);
			}
			else
			{
				noManagerAvailableObject.SetActive(false);
			}
		}

		for (int x = 0; x < managerTile.Length; x++)
		{
			if (managers.managerOwnedBool[x] && !managers.managerActiveBool[x])
			{
				// Star rows for levels 1 to 6; any other level leaves the stars as they were.
				if (managers.managerLevel[x] == 6)
				{
					managerStar0[x].SetActive(true);
					managerStar1[x].SetActive(true);
					managerStar2[x].SetActive(true);
					managerStar3[x].SetActive(true);
					managerStar4[x].SetActive(true);
					managerStar5[x].SetActive(true);
				}
				else if (managers.managerLevel[x] == 5)
				{
					managerStar0[x].SetActive(true);
					managerStar1[x].SetActive(true);
					managerStar2[x].SetActive(true);
					managerStar3[x].SetActive(true);
					managerStar4[x].SetActive(true);
					managerStar5[x].SetActive(false);
				}
				else if (managers.managerLevel[x] == 4)
				{
					managerStar0[x].SetActive(true);
					managerStar1[x].SetActive(true);
					managerStar2[x].SetActive(true);
					managerStar3[x].SetActive(true);
					managerStar4[x].SetActive(false);
					managerStar5[x].SetActive(false);
				}
				else if (managers.managerLevel[x] == 3)
				{
					managerStar0[x].SetActive(true);
					managerStar1[x].SetActive(true);
					managerStar2[x].SetActive(true);
					managerStar3[x].SetActive(false);
					managerStar4[x].SetActive(false);
					managerStar5[x].SetActive(false);
				}
				else if (managers.managerLevel[x] == 2)
				{
					managerStar0[x].SetActive(true);
					managerStar1[x].SetActive(true);
					managerStar2[x].SetActive(false);
					managerStar3[x].SetActive(false);
					managerStar4[x].SetActive(false);
					managerStar5[x].SetActive(false);
				}
				else if (managers.managerLevel[x] == 1)
				{
					managerStar0[x].SetActive(true);
					managerStar1[x].SetActive(false);
					managerStar2[x].SetActive(false);
					managerStar3[x].SetActive(false);
					managerStar4[x].SetActive(false);
					managerStar5[x].SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Closes the manager list, restores the assign button, clears the detail-origin flags and
	/// reopens the planet panel on the same planet.
	/// </summary>
	public void ManagerPanelClose()
	{
		sounds.Sound1();
		managerPanel.SetActive(false);
		managerPanelOpenBool = false;
		managerAssignedButton.interactable = true;
		managers.managerDetailPanelOpenedFromAssignedManager = false;
		managers.managerDetailPanelOpenedFromNewManager = false;

		if (planetPanelOpenBool)
		{
			PlanetManagerInfoUpdate();
			MiningSpeedUpgradeUpdate();
			TravelSpeedUpgradeUpdate();
			CargoUpgradeUpdate();
		}

		// ManagerPanelOpen closed the planet panel, so in that flow the block above is skipped and
		// this reopen refreshes everything.
		PlanetPanelOpen();
	}

	/// <summary>
	/// Shows the selected manager's details and hides the list and recruit panels. In promote mode,
	/// the tap instead toggles that manager as a discard choice. IntSelect.managerSelectInt must be
	/// set first.
	/// </summary>
	public void ManagerDetailPanelOpen()
	{
		if (!managerPromotePanelOpenBool)
		{
			sounds.Sound0();
			managerDetailPanel.SetActive(true);
			managerDetailPanelOpenBool = true;

			managerPanel.SetActive(false);
			managerPanelOpenBool = false;
			managerAssignedButton.interactable = true;

			managerRecruitPanel.SetActive(false);
			managerRecruitPanelOpenBool = false;

			int i = IntSelect.managerSelectInt;
			managerDetailNameText.text = managers.managerName[i];
			for (int j = 0; j < managers.managerLevel[i]; j++)
			{
				managerDetailStar[j].SetActive(true);
			}
			for (int x = managers.managerLevel[IntSelect.managerSelectInt]; x < managerDetailStar.Length; x++)
			{
				managerDetailStar[x].SetActive(false);
			}
			managerDetailBaseStatText[0].text = managers.managerStatString0[i];
			managerDetailBaseStatText[1].text = managers.managerStatString1[i];

			managers.managerDetailFaceImage.sprite = managers.faceSprite[managers.managerFaceInt[IntSelect.managerSelectInt]];
			managers.managerDetailHeadImage.sprite = managers.hatSprite[managers.managerHeadInt[IntSelect.managerSelectInt]];
			managers.managerDetailClothesImage.sprite = managers.clothesSprite[managers.managerClothesInt[IntSelect.managerSelectInt]];

			managerDetailPromoteButton.interactable = true;
			if (managers.managerLevel[IntSelect.managerSelectInt] < 3)
			{
				managers.managerDetailGlowObject.SetActive(false);
			}
			else if (managers.managerLevel[IntSelect.managerSelectInt] == 3)
			{
				managers.managerDetailGlowObject.SetActive(true);
				managers.managerDetailGlowImage.color = managers.whiteColor;
			}
			else if (managers.managerLevel[IntSelect.managerSelectInt] == 4)
			{
				managers.managerDetailGlowObject.SetActive(true);
				managers.managerDetailGlowImage.color = managers.blueColor;
			}
			else if (managers.managerLevel[IntSelect.managerSelectInt] == 5)
			{
				managers.managerDetailGlowObject.SetActive(true);
				managers.managerDetailGlowImage.color = managers.purpleColor;
			}
			else
			{
				managers.managerDetailGlowObject.SetActive(true);
				managers.managerDetailGlowImage.color = managers.orangeColor;
				// Levels above 5 are the top, so promote is turned off.
				managerDetailPromoteButton.interactable = false;
			}

			if (managers.managerDetailPanelOpenedFromAssignedManager)
			{
				managerDetailAssignButtonObject.SetActive(true);
				managerDetailPromoteButtonObject.SetActive(true);
				managerDetailDiscardButtonObject.SetActive(true);
				managerDetailAssignButtonText.text = "未分配";
			}
			else if (managers.managerDetailPanelOpenedFromNewManager)
			{
				managerDetailAssignButtonObject.SetActive(true);
				managerDetailPromoteButtonObject.SetActive(true);
				managerDetailDiscardButtonObject.SetActive(true);
			}
			else
			{
				managerDetailAssignButtonObject.SetActive(true);
				managerDetailPromoteButtonObject.SetActive(true);
				managerDetailDiscardButtonObject.SetActive(true);
				managerDetailAssignButtonText.text = "分配";
			}

			// Assigning is blocked when every slot is used and this planet has no manager to
			// replace.
			if (managers.currentSlots >= managers.maxSlots && !planets.managerAssignedBool[IntSelect.planetSelectInt])
			{
				managerDetailAssignButton.interactable = false;
			}
			else
			{
				managerDetailAssignButton.interactable = true;
			}

		}
		else
		{
			ManagerPromoteDiscardSelect();
		}
	}

	/// <summary>
	/// Goes back through the planet panel to the manager list: PlanetPanelOpen refreshes the planet
	/// view, then ManagerPanelOpen closes it again and shows the list.
	/// </summary>
	public void ManagerDetailPanelClose()
	{
		sounds.Sound1();
		managerDetailPanel.SetActive(false);
		managerDetailPanelOpenBool = false;
		managers.managerDetailPanelOpenedFromAssignedManager = false;
		managers.managerDetailPanelOpenedFromNewManager = false;
		managerPromotedTextObject.SetActive(false);
		PlanetPanelOpen();
		ManagerPanelOpen();
	}

	/// <summary>
	/// Shows the recruit panel in place of the manager list, with each hire button set from its
	/// dark matter cost, any free recruits, and the owned-manager cap.
	/// </summary>
	public void ManagerRecruitPanelOpen()
	{
		sounds.Sound0();
		managerRecruitPanel.SetActive(true);
		managerRecruitPanelOpenBool = true;

		managers.managerTutorialArrow[1].SetActive(false);

		// Owning 50 managers turns off every hire button. Below that, the three hires cost 50, 300
		// and 500 dark matter, so 320 dark matter turns on the first two.
		if (managers.managersOwned < 50)
		{
			managerRecruitManagerLimitReached.SetActive(false);
			if (homebase.darkMatter >= 50)
			{
				managerRecruitHireButton[0].interactable = true;
			}
			else
			{
				managerRecruitHireButton[0].interactable = false;
			}

			if (homebase.darkMatter >= 300)
			{
				managerRecruitHireButton[1].interactable = true;
			}
			else
			{
				managerRecruitHireButton[1].interactable = false;
			}

			if (homebase.darkMatter >= 500)
			{
				managerRecruitHireButton[2].interactable = true;
			}
			else
			{
				managerRecruitHireButton[2].interactable = false;
			}

			// A free recruit turns its button on whatever the dark matter, and swaps the cost tile
			// for a "(n)" count label.
			for (int x = 0; x < 3; x++)
			{
				if (managers.freeManagers[x] >= 1)
				{
					managerRecruitHireButton[x].interactable = true;
					managerRecruitFreeTextObject[x].SetActive(true);
					managerRecruitFreeText[x].text = "免费 (" + managers.freeManagers[x] + ")";
					managerRecruitCostTile[x].SetActive(false);
				}
				else
				{
					managerRecruitFreeTextObject[x].SetActive(true);
					managerRecruitCostTile[x].SetActive(true);
					managerRecruitFreeTextObject[x].SetActive(false);
				}
			}
		}
		else
		{
			managerRecruitManagerLimitReached.SetActive(true);
			for (int x = 0; x < 3; x++)
			{
				managerRecruitHireButton[x].interactable = false;
			}
		}

		managerPanel.SetActive(false);
		managerPanelOpenBool = false;
		managerAssignedButton.interactable = true;
	}

	public void ManagerRecruitPanelClose()
	{
		sounds.Sound1();
		managerRecruitPanel.SetActive(false);
		managerRecruitPanelOpenBool = false;
		ManagerPanelOpen();
	}

	/// <summary>
	/// Shows the slot panel with the price from SlotsIncreasePriceCalc; the buy button is on when
	/// dark matter covers it.
	/// </summary>
	public void ManagerSlotPanelOpen()
	{
		sounds.Sound0();
		managerSlotsPanel.SetActive(true);
		managerSlotPanelOpenBool = true;
		managers.SlotsIncreasePriceCalc();
		managerSlotsPrice.text = "x " + managers.slotIncreasePrice;
		if (homebase.darkMatter >= managers.slotIncreasePrice)
		{
			managerSlotsIncreaseButton.interactable = true;
		}
		else
		{
			managerSlotsIncreaseButton.interactable = false;
		}
	}

	public void ManagerSlotPanelClose()
	{
		sounds.Sound1();
		managerSlotsPanel.SetActive(false);
		managerSlotPanelOpenBool = false;
	}

	/// <summary>
	/// Reuses the manager panel for promotion. The chosen manager goes in the top card, same-level
	/// spare managers fill the list as discard candidates, and the promote button stays off until
	/// three are marked.
	/// </summary>
	public void ManagerPromotePanelOpen()
	{
		sounds.Sound0();
		managerPromotePanelOpenBool = true;
		managerDetailPanel.SetActive(false);
		managerDetailPanelOpenBool = false;
		managerPanel.SetActive(true);

		// The promoted manager is copied to managerPromoteSelectInt, because managerSelectInt
		// changes as discard cards are tapped.
		IntSelect.managerPromoteSelectInt = IntSelect.managerSelectInt;
		managerNoFreeManagerSlotsTextObject.SetActive(false);
		for (int i = 0; i <= managers.promoteManagerSelectBool.Length - 1; i++)
		{
			managers.promoteManagerSelectBool[i] = false;
		}
		managerPromoteStuffTile.SetActive(true);
		managerAssignedButton.interactable = false;
		managerMenuTitleText.text = "晋升";
		managerPanelTopCardsTitleText.text = "晋升管理者";
		managerPanelBottomCardsTitleText.text = "被解雇";
		managerPanelRecruitButtonObject.SetActive(false);
		managerPanelSlotsObject.SetActive(false);

		managerPromoteDiscardRulesText.text = "解雇其他管理者—等级. " + managers.managerLevel[IntSelect.managerSelectInt] + "晋升明星管理者—" + managers.managerName[IntSelect.managerSelectInt];
		managerAssignedTile.SetActive(true);
		managerAssignedNameText.text = managers.managerName[IntSelect.managerSelectInt];
		managerAssignedStat0.text = managers.managerStatString0[IntSelect.managerSelectInt];
		managerAssignedStat1.text = managers.managerStatString1[IntSelect.managerSelectInt];
		for (int x = 0; x < managers.managerLevel[IntSelect.managerSelectInt]; x++)
		{
			managerAssignedStar[x].SetActive(true);
		}
		for (int x = managers.managerLevel[IntSelect.managerSelectInt]; x < 6; x++)
		{
			managerAssignedStar[x].SetActive(false);
		}

		managers.managerPanelAssignedFaceImage.sprite = managers.faceSprite[managers.managerFaceInt[IntSelect.managerSelectInt]];
		managers.managerPanelAssignedHeadImage.sprite = managers.hatSprite[managers.managerHeadInt[IntSelect.managerSelectInt]];
		managers.managerPanelAssignedClothesImage.sprite = managers.clothesSprite[managers.managerClothesInt[IntSelect.managerSelectInt]];

		if (managers.managerLevel[IntSelect.managerSelectInt] < 3)
		{
			managers.managerPanelAssignedGlowObject.SetActive(false);
		}
		else if (managers.managerLevel[IntSelect.managerSelectInt] == 3)
		{
			managers.managerPanelAssignedGlowObject.SetActive(true);
			managers.managerPanelAssignedGlowImage.color = managers.whiteColor;
		}
		else if (managers.managerLevel[IntSelect.managerSelectInt] == 4)
		{
			managers.managerPanelAssignedGlowObject.SetActive(true);
			managers.managerPanelAssignedGlowImage.color = managers.blueColor;
		}
		else if (managers.managerLevel[IntSelect.managerSelectInt] == 5)
		{
			managers.managerPanelAssignedGlowObject.SetActive(true);
			managers.managerPanelAssignedGlowImage.color = managers.purpleColor;
		}
		else
		{
			managers.managerPanelAssignedGlowObject.SetActive(true);
			managers.managerPanelAssignedGlowImage.color = managers.orangeColor;
		}

		// Each promotion round starts with no discards marked and the button off.
		managerPromotePanelPromoteButton.interactable = false;
		managers.promoteManagerDiscardCount = 0;
		managerPromoteDiscardCountText.text = managers.promoteManagerDiscardCount + " / 3";

		for (int j = 0; j < managerTile.Length; j++)
		{
			// Candidates are owned, unassigned, at the same level as the manager being promoted,
			// and not that manager.
			if (managers.managerOwnedBool[j] && !managers.managerActiveBool[j] && managers.managerLevel[j] == managers.managerLevel[IntSelect.managerPromoteSelectInt] && j != IntSelect.managerPromoteSelectInt)
			{
				managerTile[j].SetActive(true);
				managerNameText[j].text = managers.managerName[j];
				managerStatText0[j].text = managers.managerStatString0[j];
				managerStatText1[j].text = managers.managerStatString1[j];
				if (managers.managerLevel[j] == 6)
				{
					managerStar0[j].SetActive(true);
					managerStar1[j].SetActive(true);
					managerStar2[j].SetActive(true);
					managerStar3[j].SetActive(true);
					managerStar4[j].SetActive(true);
					managerStar5[j].SetActive(true);
				}
				else if (managers.managerLevel[j] == 5)
				{
					managerStar0[j].SetActive(true);
					managerStar1[j].SetActive(true);
					managerStar2[j].SetActive(true);
					managerStar3[j].SetActive(true);
					managerStar4[j].SetActive(true);
					managerStar5[j].SetActive(false);
				}
				else if (managers.managerLevel[j] == 4)
				{
					managerStar0[j].SetActive(true);
					managerStar1[j].SetActive(true);
					managerStar2[j].SetActive(true);
					managerStar3[j].SetActive(true);
					managerStar4[j].SetActive(false);
					managerStar5[j].SetActive(false);
				}
				else if (managers.managerLevel[j] == 3)
				{
					managerStar0[j].SetActive(true);
					managerStar1[j].SetActive(true);
					managerStar2[j].SetActive(true);
					managerStar3[j].SetActive(false);
					managerStar4[j].SetActive(false);
					managerStar5[j].SetActive(false);
				}
				else if (managers.managerLevel[j] == 2)
				{
					managerStar0[j].SetActive(true);
					managerStar1[j].SetActive(true);
					managerStar2[j].SetActive(false);
					managerStar3[j].SetActive(false);
					managerStar4[j].SetActive(false);
					managerStar5[j].SetActive(false);
				}
				else if (managers.managerLevel[j] == 1)
				{
					managerStar0[j].SetActive(true);
					managerStar1[j].SetActive(false);
					managerStar2[j].SetActive(false);
					managerStar3[j].SetActive(false);
					managerStar4[j].SetActive(false);
					managerStar5[j].SetActive(false);
				}

				managerCardImage[j].color = whiteColor;
				managers.promoteManagerSelectBool[j] = false;
			}
			else
			{
				managerTile[j].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Selects the planet's own manager, then opens promotion for it.
	/// </summary>
	public void AssignedManagerPromotePanelOpen()
	{
		sounds.Sound0();
		IntSelect.managerSelectInt = planets.managerAssignedInt[IntSelect.planetSelectInt];
		ManagerPromotePanelOpen();
	}

	public void ManagerPromotePanelClose()
	{
		sounds.Sound1();
		managerAssignedButton.interactable = true;
		managerPromotePanelOpenBool = false;
		ManagerPanelOpen();
	}

	/// <summary>
	/// Toggles the tapped manager as a discard. Marking stops at three, while unmarking always
	/// works, and the button turns on at exactly three: with two marked, a third tap enables it,
	/// and tapping one of them again disables it.
	/// </summary>
	public void ManagerPromoteDiscardSelect()
	{
		sounds.Sound0();

		if (managers.promoteManagerSelectBool[IntSelect.managerSelectInt])
		{
			managers.promoteManagerSelectBool[IntSelect.managerSelectInt] = false;
			managers.promoteManagerDiscardCount--;
			managerCardImage[IntSelect.managerSelectInt].color = whiteColor;
		}
		else if (managers.promoteManagerDiscardCount < 3)
		{
			managers.promoteManagerSelectBool[IntSelect.managerSelectInt] = true;
			managers.promoteManagerDiscardCount++;
			managerCardImage[IntSelect.managerSelectInt].color = redColor;
		}
		if (managers.promoteManagerDiscardCount == 3)
		{
			managerPromotePanelPromoteButton.interactable = true;
		}
		else
		{
			managerPromotePanelPromoteButton.interactable = false;
		}

		managerPromoteDiscardCountText.text = managers.promoteManagerDiscardCount + " / 3";
	}

	public void ManagerDiscardOpen()
	{
		sounds.Sound0();
		managerDiscardPanel.SetActive(true);
		managerDiscardPanelOpenBool = true;
	}

	public void ManagerDiscardClose()
	{
		sounds.Sound1();
		managerDiscardPanel.SetActive(false);
		managerDiscardPanelOpenBool = false;
	}

	/// <summary>
	/// Shows the colony panel for the selected planet and refreshes it every 2 s until
	/// ColonizePanelClose stops the loop by name.
	/// </summary>
	public void ColonizePanelOpen()
	{
		sounds.Sound0();
		CloseAll();
		colonize.colonizePanel.SetActive(true);
		colonize.colonizePanelOpenBool = true;
		ColonizePanelUpdate();
		StartCoroutine("ColonizePanelRefresh");
	}

	/// <summary>
	/// Shows the planet's colony level and then one of three views: the resources a waiting request
	/// needs, a ready reward, or what the player must do before the next request. The three bonus
	/// multipliers always show.
	/// </summary>
	public void ColonizePanelUpdate()
	{
		colonize.colonizePlanetImage.sprite = planetSpriteArray[IntSelect.planetSelectInt];
		colonize.colonizePlanetName.text = (IntSelect.planetSelectInt + 1) + ". " + planets.planetName[IntSelect.planetSelectInt];
		if (colonize.planetColonyLevel[IntSelect.planetSelectInt] > 0)
		{
			colonize.colonizePlanetLevel.text = "殖民地等级 " + colonize.planetColonyLevel[IntSelect.planetSelectInt];
		}
		else
		{
			colonize.colonizePlanetLevel.text = "需要开拓殖民地星球";
		}

		if (colonize.requestReady[IntSelect.planetSelectInt])
		{
			colonize.colonizeResourcePanel.SetActive(true);
			colonize.colonizeRewardPanel.SetActive(false);
			colonize.colonizeNotReadyTextObject.SetActive(false);

			colonize.colonizeResourceText[0].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[colonize.ingredient[IntSelect.planetSelectInt, 0]]) + " / " + Converter.Instance.GetNumberIntoString(colonize.ingredientCountRequired[IntSelect.planetSelectInt, 0]);
			colonize.colonizeResourceText[1].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[colonize.ingredient[IntSelect.planetSelectInt, 1]]) + " / " + Converter.Instance.GetNumberIntoString(colonize.ingredientCountRequired[IntSelect.planetSelectInt, 1]);

			colonize.colonizeResourceImage[0].sprite = resourceSpriteArray[colonize.ingredient[IntSelect.planetSelectInt, 0]];
			colonize.colonizeResourceImage[1].sprite = resourceSpriteArray[colonize.ingredient[IntSelect.planetSelectInt, 1]];

			// Two resource tiles always show; the third shows when more than two are needed, and
			// the fourth when more than three are.
			if (colonize.ingredientsRequired[IntSelect.planetSelectInt] > 2)
			{
				colonize.colonizeResourceText[2].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[colonize.ingredient[IntSelect.planetSelectInt, 2]]) + " / " + Converter.Instance.GetNumberIntoString(colonize.ingredientCountRequired[IntSelect.planetSelectInt, 2]);
				colonize.colonizeResourceImage[2].sprite = resourceSpriteArray[colonize.ingredient[IntSelect.planetSelectInt, 2]];
				colonize.colonizeResourceTile[2].SetActive(true);

				if (colonize.ingredientsRequired[IntSelect.planetSelectInt] > 3)
				{
					colonize.colonizeResourceTile[3].SetActive(true);
					colonize.colonizeResourceText[3].text = Converter.Instance.GetNumberIntoString(homebase.resourceCount[colonize.ingredient[IntSelect.planetSelectInt, 3]]) + " / " + Converter.Instance.GetNumberIntoString(colonize.ingredientCountRequired[IntSelect.planetSelectInt, 3]);
					colonize.colonizeResourceImage[3].sprite = resourceSpriteArray[colonize.ingredient[IntSelect.planetSelectInt, 3]];
				}
				else
				{
					colonize.colonizeResourceTile[3].SetActive(false);
				}
			}
			else
			{
				colonize.colonizeResourceTile[2].SetActive(false);
				colonize.colonizeResourceTile[3].SetActive(false);
			}

			colonize.p = IntSelect.planetSelectInt;
			colonize.ColonyResourceRequirementCheck();
		}
		else if (colonize.rewardReady[IntSelect.planetSelectInt])
		{
			colonize.colonizeResourcePanel.SetActive(false);
			colonize.colonizeRewardPanel.SetActive(true);
			colonize.colonizeNotReadyTextObject.SetActive(false);
		}
		else
		{
			colonize.colonizeResourcePanel.SetActive(false);
			colonize.colonizeRewardPanel.SetActive(false);
			colonize.colonizeNotReadyTextObject.SetActive(true);
			if (planets.planetTotalLevel[IntSelect.planetSelectInt] < 5)
			{
				colonize.colonizePlanetLevelRequirementText.text = "将行星升级到5级以接收殖民请求";
			}
			else if (colonize.planetColonyLevel[IntSelect.planetSelectInt] < colonize.planetColonyLevelAvailable[IntSelect.planetSelectInt])
			{
				// The next colony level needs planet level 25 plus 25 per current colony level:
				// colony level 1 needs 50.
				colonize.colonizePlanetLevelRequirementText.text = "将行星提升等级到 " + (25 + (25 * colonize.planetColonyLevel[IntSelect.planetSelectInt])).ToString("f0") + " 提高殖民地等级";
			}
			else
			{
				colonize.colonizePlanetLevelRequirementText.text = "等待来自地球的请求，看起来他们现在很高兴";
			}
		}

		// Mining gains 0.25 per bonus, while ship speed and cargo gain 0.5 each: two mining
		// bonuses show "x 1.50", and two speed bonuses show "x 2.00".
		colonize.colonizePanelMineSpeedBonusText.text = "x " + (1f + (colonize.mineBonusCount[IntSelect.planetSelectInt] * 0.25f)).ToString("f2");
		colonize.colonizeShipSpeedBonusText.text = "x " + (1f + (colonize.speedBonusCount[IntSelect.planetSelectInt] * 0.5f)).ToString("f2");
		colonize.colonizeCargoBonusText.text = "x " + (1f + (colonize.cargoBonusCount[IntSelect.planetSelectInt] * 0.5f)).ToString("f2");
	}

	/// <summary>
	/// Waits before each update, since ColonizePanelOpen has already drawn the panel once.
	/// </summary>
	public IEnumerator ColonizePanelRefresh()
	{
		while (true)
		{
			yield return new WaitForSeconds(2f);
			ColonizePanelUpdate();
		}
	}

	public void ColonizePanelClose()
	{
		sounds.Sound1();
		StopCoroutine("ColonizePanelRefresh");
		colonize.colonizePanel.SetActive(false);
		colonize.colonizePanelOpenBool = false;

		// Opened from the planet panel, closing returns to it, and the origin flag is cleared.
		if (colonize.colonizePanelOpenFromPlanetPanelBool)
		{
			colonize.colonizePanelOpenFromPlanetPanelBool = false;
			PlanetPanelOpen();
		}
	}

	/// <summary>
	/// Shows the daily gift panel with past days covered, the claim button on when a gift is ready,
	/// and the token reward note shown only with the ads purchase.
	/// </summary>
	public void DailyGiftPanelOpen()
	{
		sounds.Sound0();
		dailyGiftPanel.SetActive(true);
		dailyGiftPanelOpenBool = true;

		// Days before the current one get covers: on day 3, covers 0 and 1 turn on and the rest
		// turn off. The second loop starts at dailyGiftDay minus 1, so days count from 1.
		if (dailyGift.dailyGiftDay > 1)
		{
			for (int x = 0; x < dailyGift.dailyGiftDay - 1; x++)
			{
				dailyGiftCover[x].SetActive(true);
			}
		}

		for (int x = dailyGift.dailyGiftDay - 1; x < dailyGiftCover.Length; x++)
		{
			dailyGiftCover[x].SetActive(false);
		}

		if (dailyGift.dailyGiftReadyBool)
		{
			dailyGiftClaimButton.interactable = true;
		}
		else
		{
			dailyGiftClaimButton.interactable = false;
		}
		if (!homebase.disableAdsUnlockedBool)
		{
			dailyGift.tokenRewardTextObject.SetActive(false);
		}
		else
		{
			dailyGift.tokenRewardTextObject.SetActive(true);
		}
	}

	public void DailyGiftPanelClose()
	{
		sounds.Sound1();
		dailyGiftPanel.SetActive(false);
		dailyGiftPanelOpenBool = false;

		if (starterPackAdActivateOnNextCloseBool && !homebase.starterBundleUnlockedBool)
		{
			homebase.StarterPackAdActivate();
		}
	}

	/// <summary>
	/// Lists the rover missions on offer, three with project 22 and two without, each with its
	/// name, difficulty, time, rewards and chances.
	/// </summary>
	public void RoverMissionPanelOpen()
	{
		sounds.Sound1();
		rovers.roverMissionSelectPanel.SetActive(true);
		rovers.roverMissionSelectPanelOpenBool = true;
		if (projects.projectUnlockedBool[22])
		{
			rovers.roverMissionsAvailable = 3;
		}
		else
		{
			rovers.roverMissionsAvailable = 2;
		}
		if (rovers.roverMissionsAvailable >= 3)
		{
			rovers.roverMissionCoverTile.SetActive(false);
		}
		else
		{
			rovers.roverMissionCoverTile.SetActive(true);
		}

		for (int x = 0; x < rovers.roverMissionsAvailable; x++)
		{
			rovers.roverMissionTitleText[x].text = rovers.roverMissionName[x];
			rovers.roverMissionDifficultyText[x].text = "难度: " + rovers.roverMissionDifficulty[x];
			// The span comes from two DateTime.Now reads, so it equals the mission's required
			// seconds, give or take the ticks between them.
			rovers.tempTimeSpan = DateTime.Now.AddSeconds(rovers.roverMissionTimeRequired[x]) - DateTime.Now;
			// A mission of 24 hours or more shows a fixed 24 plus the minutes field.
			if (rovers.tempTimeSpan.TotalHours >= 24)
			{
				rovers.roverMissionTimeText[x].text = "24 小时 " + rovers.tempTimeSpan.Minutes + " 分钟";
			}
			else
			{
				rovers.roverMissionTimeText[x].text = rovers.tempTimeSpan.Hours + " 小时 " + rovers.tempTimeSpan.Minutes + " 分钟";
			}

			for (int y = 0; y < 3; y++)
			{
				rovers.roverMissionRewardString[x, y] = "x " + rovers.roverMissionRewardAmount[x, y];
			}
			rovers.roverRewardText0[x].text = rovers.roverMissionRewardString[x, 0];
			rovers.roverRewardText1[x].text = rovers.roverMissionRewardString[x, 1];
			rovers.roverRewardImage0[x].sprite = rovers.roverMissionRewardSpriteArray[rovers.roverMissionBonusInt[x, 0]];
			rovers.roverRewardImage1[x].sprite = rovers.roverMissionRewardSpriteArray[rovers.roverMissionBonusInt[x, 1]];
			rovers.roverRewardChanceText0[x].text = rovers.roverMissionRewardChance[x, 0] + "%";
			rovers.roverRewardChanceText1[x].text = rovers.roverMissionRewardChance[x, 1] + "%";

			// The third reward tile shows from difficulty 2 upward.
			if (rovers.roverMissionDifficulty[x] >= 2)
			{
				rovers.roverMissionRewardTile2[x].SetActive(true);
				rovers.roverRewardText2[x].text = rovers.roverMissionRewardString[x, 2];
				rovers.roverRewardImage2[x].sprite = rovers.roverMissionRewardSpriteArray[rovers.roverMissionBonusInt[x, 2]];
				rovers.roverRewardChanceText2[x].text = rovers.roverMissionRewardChance[x, 2] + "%";
			}
			else
			{
				rovers.roverMissionRewardTile2[x].SetActive(false);
			}
		}
	}

	public void RoverMissionPanelClose()
	{
		sounds.Sound1();

		rovers.roverMissionSelectPanel.SetActive(false);
		rovers.roverMissionSelectPanelOpenBool = false;
	}

	public void RoverRewardPanelOpen()
	{
		sounds.Sound0();

		rovers.roverRewardPanel.SetActive(true);
		rovers.roverRewardPanelOpenBool = true;
		StartCoroutine("RoverRewardPanelFunction");
	}

	public void RoverRewardPanelOpenFromRewardButton()
	{
		rovers.roverRewardPanelOpenFromRewardButtonBool = true;
	}

	/// <summary>
	/// Lays out the selected rover's three rewards, then reveals them one by one. Each bar fills to
	/// its threshold and turns green or red, with a sound, for win or loss. The claim button turns
	/// on only after the reveal.
	/// </summary>
	public IEnumerator RoverRewardPanelFunction()
	{
		rovers.roverRewardClaimButton.interactable = false;
		if (rovers.roverDifficulty[IntSelect.roverSelectInt] > 1)
		{
			rovers.roverRewardPanelTile[2].SetActive(true);
		}
		else
		{
			rovers.roverRewardPanelTile[2].SetActive(false);
		}

		for (int x = 0; x < 3; x++)
		{
			rovers.roverRewardPanelFillImage[x].color = brightBlueColor;
			// The chance bar fills the part above the win chance: 30% shows 0.7.
			rovers.roverRewardPanelChanceSlider[x].value = 1 - rovers.roverRewardChance[IntSelect.roverSelectInt, x] / 100f;
			rovers.roverRewardPanelSlider[x].value = 0;
			rovers.roverRewardPanelRewardImage[x].sprite = rovers.roverMissionRewardSpriteArray[rovers.roverBonusInt[IntSelect.roverSelectInt, x]];
			rovers.roverRewardPanelRewardAmountText[x].text = "x " + rovers.roverRewardAmount[IntSelect.roverSelectInt, x];
			rovers.roverRewardPanelRewardChanceText[x].text = rovers.roverRewardChance[IntSelect.roverSelectInt, x] + "%";
		}

		// When opened from the reward button, only the amounts and chances show; the bars stay
		// empty and the claim button stays off.
		if (!rovers.roverRewardPanelOpenFromRewardButtonBool)
		{
			while (true)
			{
				yield return new WaitForSeconds(0.75f);
				// Each bar rises 0.025 per step until it reaches 1 minus the win percent: at 40%
				// it stops near 0.6, after about 24 steps.
				while (rovers.roverRewardPanelSlider[0].value < 1 - rovers.roverRewardWinPercent[IntSelect.roverSelectInt, 0] / 100f)
				{
					rovers.roverRewardPanelSlider[0].value += 0.025f;
					yield return new WaitForSeconds(0.01f);
				}
				if (rovers.roverRewardWinBool[IntSelect.roverSelectInt, 0])
				{
					rovers.roverRewardPanelFillImage[0].color = greenColor;
					sounds.Sound0();
				}
				else
				{
					rovers.roverRewardPanelFillImage[0].color = redColor;
					sounds.Sound1();
				}
				yield return new WaitForSeconds(0.75f);
				while (rovers.roverRewardPanelSlider[1].value < 1 - rovers.roverRewardWinPercent[IntSelect.roverSelectInt, 1] / 100f)
				{
					rovers.roverRewardPanelSlider[1].value += 0.025f;
					yield return new WaitForSeconds(0.01f);
				}
				if (rovers.roverRewardWinBool[IntSelect.roverSelectInt, 1])
				{
					rovers.roverRewardPanelFillImage[1].color = greenColor;
					sounds.Sound0();
				}
				else
				{
					rovers.roverRewardPanelFillImage[1].color = redColor;
					sounds.Sound1();
				}
				yield return new WaitForSeconds(0.75f);
				if (rovers.roverDifficulty[IntSelect.roverSelectInt] > 1)
				{
					while (rovers.roverRewardPanelSlider[2].value < 1f - rovers.roverRewardWinPercent[IntSelect.roverSelectInt, 2] / 100f)
					{
						rovers.roverRewardPanelSlider[2].value += 0.025f;
						yield return new WaitForSeconds(0.01f);
					}
					if (rovers.roverRewardWinBool[IntSelect.roverSelectInt, 2])
					{
						rovers.roverRewardPanelFillImage[2].color = greenColor;
						sounds.Sound0();
					}
					else
					{
						rovers.roverRewardPanelFillImage[2].color = redColor;
						sounds.Sound1();
					}
				}
				rovers.roverRewardClaimButton.interactable = true;
				yield break;
			}
		}
	}

	public void RoverRewardPanelClose()
	{
		sounds.Sound1();
		rovers.roverRewardPanel.SetActive(false);
		rovers.roverRewardPanelOpenBool = false;
		rovers.roverRewardPanelOpenFromRewardButtonBool = false;
	}

	/// <summary>
	/// Toggles the prestige reward panel. When opening, it hides the hint arrow, fills the reward
	/// tiles and closes any other bottom bar panel.
	/// </summary>
	public void PrestigeRewardPanelOpen()
	{
		sounds.Sound0();
		if (prestigeRewardPanelOpenBool)
		{
			PrestigeRewardPanelClose();
		}
		else
		{
			CloseAll();
			bottomBarButtonArrowObject[4].SetActive(false);
			prestigeRewardPanel.SetActive(true);
			prestigeRewardPanelOpenBool = true;
			bottomBarButtonImage[4].sprite = bottomBarActiveButtonSprite;
			bottomBarActiveIcon[4].SetActive(true);
			bottomBarInactiveIcon[4].SetActive(false);
			PrestigeRewardPanelUpdate();

			CloseAllOtherMainPanels();
		}
	}

	/// <summary>
	/// Shows a tile for each unlocked reward with its level, benefit and next cost, or "最高" at max
	/// level. The upgrade button is on when prestige currency covers the cost and the reward is
	/// below max.
	/// </summary>
	public void PrestigeRewardPanelUpdate()
	{
		prestige.RewardsUnlockedCalc();
		prestige.CalculateNewRewardCost();
		prestigeRewardNewRewardButtonText.text = prestige.prestigeNewRewardCost.ToString("f0");

		for (int x = 0; x < prestigeRewardTile.Length; x++)
		{
			if (prestige.prestigeRewardUnlockedBool[x])
			{
				prestigeRewardTile[x].SetActive(true);
				prestigeRewardLevelText[x].text = "等级 " + prestige.prestigeRewardLevel[x].ToString("f0");
				prestigeRewardBenefitText[x].text = prestige.prestigeRewardBenefitString[x];
				if (prestige.prestigeRewardLevel[x] < prestige.prestigeRewardMaxLevel[x])
				{
					prestigeRewardUpgradeCostText[x].text = prestige.prestigeRewardUpgradeCost[x].ToString("f0");
				}
				else
				{
					prestigeRewardUpgradeCostText[x].text = "最高";
				}

				if (homebase.prestigeCurrency >= prestige.prestigeRewardUpgradeCost[x] && prestige.prestigeRewardLevel[x] < prestige.prestigeRewardMaxLevel[x])
				{
					prestigeRewardUpgradeButton[x].interactable = true;
				}
				else
				{
					prestigeRewardUpgradeButton[x].interactable = false;
				}

			}
			else
			{
				prestigeRewardTile[x].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Closing the reward panel also closes the prestige panel that sits on top of it.
	/// </summary>
	public void PrestigeRewardPanelClose()
	{
		sounds.Sound1();
		if (prestigePanelOpenBool)
		{
			PrestigePanelClose();
		}
		prestigeRewardPanel.SetActive(false);
		prestigeRewardPanelOpenBool = false;
		bottomBarButtonImage[4].sprite = bottomBarInactiveButtonSprite;
		bottomBarActiveIcon[4].SetActive(false);
		bottomBarInactiveIcon[4].SetActive(true);
	}

	/// <summary>
	/// Shows the prestige panel in its normal view and refreshes it every 2 s until
	/// PrestigePanelClose stops the loop by name.
	/// </summary>
	public void PrestigePanelOpen()
	{
		sounds.Sound0();
		prestigePanel.SetActive(true);
		prestigePanelOpenBool = true;
		prestige.prestigePanelNormal.SetActive(true);
		prestige.prestigePanelConfirm.SetActive(false);
		StartCoroutine("PrestigePanelUpdateFunction");
	}

	public void PrestigePanelClose()
	{
		sounds.Sound1();
		prestigePanel.SetActive(false);
		prestigePanelOpenBool = false;
		prestige.prestigePanelConfirm.SetActive(false);
		prestige.prestigeConfirmPanelOpenBool = false;
		prestige.prestigePanelConfirmDblList.SetActive(false);
		prestige.prestigeConfirmDblBool = false;
		StopCoroutine("PrestigePanelUpdateFunction");
	}

	/// <summary>
	/// Splits the reward into a base share and a bonus: base is the current points divided by
	/// prestigeRewardBenefit[7], and bonus is the rest. With 150 points and a benefit of 1.5, that
	/// gives base 100 and bonus 50.
	/// </summary>
	public void PrestigePanelUpdate()
	{
		prestige.CalculateGalaxyValue();
		prestigePanelGalaxyValueText.text = "$" + Converter.Instance.GetNumberIntoString(homebase.galaxyTotalValue);
		prestigePanelRewardAmountText.text = prestige.prestigePointsGalaxyCurrent.ToString("f0");
		prestigePanelBaseRewardText.text = (prestige.prestigePointsGalaxyCurrent / prestige.prestigeRewardBenefit[7]).ToString("f0");
		prestigePanelPrestigeBonusText.text = Mathf.RoundToInt((prestige.prestigePointsGalaxyCurrent - (prestige.prestigePointsGalaxyCurrent / prestige.prestigeRewardBenefit[7]))).ToString("f0");

		// Selling needs a galaxy value of at least 10,000,000; the double sale also needs 100 dark
		// matter.
		if (homebase.galaxyTotalValue >= 10000000)
		{
			prestigePanelSellGalaxyButton.interactable = true;
			if (homebase.darkMatter >= 100)
			{
				prestigePanelDoubleSellGalaxyButton.interactable = true;
			}
			else
			{
				prestigePanelDoubleSellGalaxyButton.interactable = false;
			}
			prestigePanelRequireTextObject.SetActive(false);
		}
		else
		{
			prestigePanelSellGalaxyButton.interactable = false;
			prestigePanelDoubleSellGalaxyButton.interactable = false;
			prestigePanelRequireTextObject.SetActive(true);
		}
	}

	public IEnumerator PrestigePanelUpdateFunction()
	{
		while (true)
		{
			PrestigePanelUpdate();
			yield return new WaitForSeconds(2f);
		}
	}

	/// <summary>
	/// Shows the market panel and starts its one-second countdown, which MarketPanelClose stops by
	/// name.
	/// </summary>
	public void MarketPanelOpen()
	{
		CloseAll();
		sounds.Sound0();
		marketPanel.SetActive(true);
		marketPanelOpenBool = true;
		MarketPanelUpdate();
		StartCoroutine("MarketTimerUpdateRoutine");
	}

	/// <summary>
	/// Shows up to four current market changes, and with project 24 the upcoming ones. Each change
	/// shows its resource, a label and an arrow from its demand code, and unused tiles are hidden.
	/// </summary>
	public void MarketPanelUpdate()
	{
		if (market.marketChangesInt[0] == 0)
		{
			marketNoChangesTextObject.SetActive(true);
		}
		else
		{
			marketNoChangesTextObject.SetActive(false);
			for (int x = 0; x < market.marketChangesInt[0]; x++)
			{
				marketCurrentResourceTile[x].SetActive(true);
				marketCurrentResourceImage[x].sprite = resourceSpriteArray[market.marketResourceInt[x, 0]];
				// Demand codes: -2 and -1 show red arrows turned 180 degrees, 1 shows a single
				// green arrow, and any other code shows the double green arrow with the x 3 label.
				if (market.marketResourceDemandInt[x, 0] == -2)
				{
					marketCurrentResourceBenefitText[x].text = "价格 x .33";
					marketCurrentResourceArrowImage[x].sprite = simpleArrowDoubleSprite;
					marketCurrentResourceArrowImage[x].color = redColor;
					marketCurrentResourceArrowImage[x].transform.localEulerAngles = new Vector3(0, 0, 180);
				}
				else if (market.marketResourceDemandInt[x, 0] == -1)
				{
					marketCurrentResourceBenefitText[x].text = "价格 x .50";
					marketCurrentResourceArrowImage[x].sprite = simpleArrowSprite;
					marketCurrentResourceArrowImage[x].color = redColor;
					marketCurrentResourceArrowImage[x].transform.localEulerAngles = new Vector3(0, 0, 180);
				}
				else if (market.marketResourceDemandInt[x, 0] == 1)
				{
					marketCurrentResourceBenefitText[x].text = "价格 x 2";
					marketCurrentResourceArrowImage[x].sprite = simpleArrowSprite;
					marketCurrentResourceArrowImage[x].color = greenColor;
					marketCurrentResourceArrowImage[x].transform.localEulerAngles = new Vector3(0, 0, 0);
				}
				else
				{
					marketCurrentResourceBenefitText[x].text = "价格 x 3";
					marketCurrentResourceArrowImage[x].sprite = simpleArrowDoubleSprite;
					marketCurrentResourceArrowImage[x].color = greenColor;
					marketCurrentResourceArrowImage[x].transform.localEulerAngles = new Vector3(0, 0, 0);
				}
			}
		}
		// Tiles past the change count are hidden, and with no changes all four are hidden, so the
		// arrays need four entries.
		if (market.marketChangesInt[0] > 0)
		{
			for (int x = market.marketChangesInt[0]; x < 4; x++)
			{
				marketCurrentResourceTile[x].SetActive(false);
			}
		}
		else
		{
			for (int x = 0; x < 4; x++)
			{
				marketCurrentResourceTile[x].SetActive(false);
			}
		}
		// Without project 24, the upcoming group is hidden and the next-change time shows as
		// unknown.
		if (projects.projectUnlockedBool[24])
		{
			marketUpcomingMarketGroupObject.SetActive(true);
			marketNextChangeUnknownTextObject.SetActive(false);
			if (market.marketChangesInt[1] == 0)
			{
				marketUpcomingNoChangesTextObject.SetActive(true);
			}
			else
			{
				marketUpcomingNoChangesTextObject.SetActive(false);
				for (int x = 0; x < market.marketChangesInt[1]; x++)
				{
					marketUpcomingResourceTile[x].SetActive(true);
					marketUpcomingResourceImage[x].sprite = resourceSpriteArray[market.marketResourceInt[x, 1]];
					if (market.marketResourceDemandInt[x, 1] == -2)
					{
						marketUpcomingResourceBenefitText[x].text = "价格 x 1/3";
						marketUpcomingResourceArrowImage[x].sprite = simpleArrowDoubleSprite;
						marketUpcomingResourceArrowImage[x].color = redColor;
						marketUpcomingResourceArrowImage[x].transform.localEulerAngles = new Vector3(0, 0, 180);
					}
					else if (market.marketResourceDemandInt[x, 1] == -1)
					{
						marketUpcomingResourceBenefitText[x].text = "价格 x 1/2";
						marketUpcomingResourceArrowImage[x].sprite = simpleArrowSprite;
						marketUpcomingResourceArrowImage[x].color = redColor;
						marketUpcomingResourceArrowImage[x].transform.localEulerAngles = new Vector3(0, 0, 180);
					}
					else if (market.marketResourceDemandInt[x, 1] == 1)
					{
						marketUpcomingResourceBenefitText[x].text = "价格 x 2";
						marketUpcomingResourceArrowImage[x].sprite = simpleArrowSprite;
						marketUpcomingResourceArrowImage[x].color = greenColor;
						marketUpcomingResourceArrowImage[x].transform.localEulerAngles = new Vector3(0, 0, 0);
					}
					else
					{
						marketUpcomingResourceBenefitText[x].text = "价格 x 3";
						marketUpcomingResourceArrowImage[x].sprite = simpleArrowDoubleSprite;
						marketUpcomingResourceArrowImage[x].color = greenColor;
						marketUpcomingResourceArrowImage[x].transform.localEulerAngles = new Vector3(0, 0, 0);
					}
				}
			}
			if (market.marketChangesInt[1] > 0)
			{
				for (int x = market.marketChangesInt[1]; x < 4; x++)
				{
					marketUpcomingResourceTile[x].SetActive(false);
				}
			}
			else
			{
				for (int x = 0; x < 4; x++)
				{
					marketUpcomingResourceTile[x].SetActive(false);
				}
			}
		}
		else
		{
			marketUpcomingMarketGroupObject.SetActive(false);
			marketNextChangeUnknownTextObject.SetActive(true);
		}
	}

	/// <summary>
	/// Counts down to the next market change at 8:00, 16:00 or midnight, based on timeBlockInt. The
	/// base date is taken on each pass, so the target moves to the next day past midnight.
	/// </summary>
	public IEnumerator MarketTimerUpdateRoutine()
	{
		DateTime tempDateTime;
		while (true)
		{
			tempDateTime = DateTime.Now.Date;
			if (market.timeBlockInt == 0)
			{
				market.timeUntilNextMarketChange = tempDateTime.AddHours(8) - DateTime.Now;
			}
			else if (market.timeBlockInt == 1)
			{
				market.timeUntilNextMarketChange = tempDateTime.AddHours(16) - DateTime.Now;
			}
			else
			{
				market.timeUntilNextMarketChange = tempDateTime.AddDays(1) - DateTime.Now;
			}

			if (market.timeBlockInt == 0)
			{
				market.nextMarketChangeTimeString = "8:00 AM";
			}
			else if (market.timeBlockInt == 1)
			{
				market.nextMarketChangeTimeString = "4:00 PM";
			}
			else
			{
				market.nextMarketChangeTimeString = "12:00 AM";
			}

			if (market.timeUntilNextMarketChange.Ticks > 0)
			{
				// Shows the time of the next change and a countdown, such as "4:00 PM" over
				// "02:15:30". When the span is not positive, the label keeps its last text.
				marketNextChangeTimeText.text = market.nextMarketChangeTimeString + "\n" + new DateTime(market.timeUntilNextMarketChange.Ticks).ToString("HH:mm:ss");
			}
			yield return new WaitForSeconds(1);
		}
	}

	public void MarketPanelClose()
	{
		sounds.Sound1();
		marketPanel.SetActive(false);
		marketPanelOpenBool = false;
		StopCoroutine("MarketTimerUpdateRoutine");
	}

	/// <summary>
	/// Shows the store on top of whatever is open; an open recruit panel is closed first, which
	/// reopens the manager list.
	/// </summary>
	public void StorePanelOpen()
	{
		sounds.Sound0();
		storePanel.SetActive(true);
		storePanelOpenBool = true;

		if (managerRecruitPanelOpenBool)
		{
			ManagerRecruitPanelClose();
		}
		StorePanelUpdate();
	}

	/// <summary>
	/// Each of the three purchases shows as purchased with its button off once owned, or with its
	/// price and button on otherwise.
	/// </summary>
	public void StorePanelUpdate()
	{
		if (homebase.starterBundleUnlockedBool)
		{
			starterBundlePurchasedObject.SetActive(true);
			starterBundlePriceObject.SetActive(false);
			starterBundleButton.interactable = false;
		}
		else
		{
			starterBundlePurchasedObject.SetActive(false);
			starterBundlePriceObject.SetActive(true);
			starterBundleButton.interactable = true;
		}
		if (homebase.epicBundleUnlockedBool)
		{
			epicBundlePurchasedObject.SetActive(true);
			epicBundlePriceObject.SetActive(false);
			epicBundleButton.interactable = false;
		}
		else
		{
			epicBundlePurchasedObject.SetActive(false);
			epicBundlePriceObject.SetActive(true);
			epicBundleButton.interactable = true;
		}
		if (homebase.disableAdsUnlockedBool)
		{
			disableAdsPurchasedObject.SetActive(true);
			disableAdsPriceObject.SetActive(false);
			disableAdsButton.interactable = false;
		}
		else
		{
			disableAdsPurchasedObject.SetActive(false);
			disableAdsPriceObject.SetActive(true);
			disableAdsButton.interactable = true;
		}
	}

	/// <summary>
	/// Closing the store also clears the flags recording that it was opened from an ad prompt.
	/// </summary>
	public void StorePanelClose()
	{
		sounds.Sound1();
		storePanel.SetActive(false);
		storePanelOpenBool = false;

		homebase.starterPackFromAdBool = false;
		ads.storeOpenedFromAdPanel = false;
	}

	/// <summary>
	/// Hides resource tiles 1 to maxOreUnlocked, 31 to maxAlloyUnlocked and 71 to maxItemUnlocked,
	/// leaving tiles 0, 30 and 70 alone: with maxOreUnlocked at 5, tiles 1 to 5 are hidden.
	/// </summary>
	public void DisableResourceTiles()
	{
		if (homebase.maxOreUnlocked > 0)
		{
			for (int x = 1; x <= homebase.maxOreUnlocked; x++)
			{
				resourceTile[x].SetActive(false);
			}
		}
		if (homebase.maxAlloyUnlocked > 30)
		{
			for (int x = 31; x <= homebase.maxAlloyUnlocked; x++)
			{
				resourceTile[x].SetActive(false);
			}
		}
		if (homebase.maxItemUnlocked > 70)
		{
			for (int x = 71; x <= homebase.maxItemUnlocked; x++)
			{
				resourceTile[x].SetActive(false);
			}
		}
	}
}
