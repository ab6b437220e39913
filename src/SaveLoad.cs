/*
 * Saves the whole game state of the scene's components to a binary file, rebuilds it at startup,
 * and can either start a new game or start a new galaxy that keeps long-term progress. Save copies
 * every component's fields into a PlayerData object and serializes it with BinaryFormatter. Load
 * reads it back through a binder that accepts only PlayerData and arrays of primitives, strings,
 * DateTime and TimeSpan, writes the values into the components and calls each component's
 * initialization. Awake loads the main file, else the backup, else a new game, and starts a
 * 30-second autosave that also refreshes the backup. In this file the backup path is put into
 * saveLocation just before one Save or Load and set back afterwards. Time away is measured from
 * the oldDate stamp that each Save writes, and IdleCalcs turns it into finished shipments per
 * planet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using UnityEngine.UI;

/// <summary>
/// Holds references to every component whose state is saved. All of them must be assigned in the
/// scene before Awake runs, because Awake loads or resets at once and both paths use every
/// reference.
/// </summary>
public class SaveLoad : MonoBehaviour
{
    public Homebase homebase;
    public Planets planets;
    public UIManager uiManager;
    public Smelting smelting;
    public Crafting crafting;
    public Projects projects;
    public Music music;
    public Sounds sounds;
    public Spaceships spaceships;
    public Asteroid asteroid;
    public Boosts boosts;
    public Shipments shipments;
    public Achievements achievements;
    public Ads ads;
    public Dialogue dialogue;
    public Rovers rovers;
    public Managers managers;
    public Colonize colonize;
    public DailyGift dailyGift;
    public Notifications notifications;
    public Prestige prestige;
    public Market market;
    public Tasks tasks;
    public Challenge challenge;
    public Codes codes;
    public Beacon beacon;

    /// <summary>
    /// oldDate is stamped with local DateTime.Now on each Save and restored from the file on Load.
    /// IdleCalcs subtracts it from currentDate to get the time away.
    /// </summary>
    public DateTime currentDate;
    public DateTime oldDate;
    /// <summary>
    /// Time away in seconds. IdleCalcs floors it at zero and then caps it at homebase.maxIdleTime
    /// before counting shipments.
    /// </summary>
    public float secondsSinceClose;
    public float secondsSinceCloseEdit;
    /// <summary>
    /// Set by IdleCalcs: 1 for short absences, 0.25 or 0.2 for longer ones, and 0.7 whenever time
    /// warp is active. It is stored in this public field.
    /// </summary>
    public float idleReducerFraction;
    public TimeSpan difference ;
    /// <summary>
    /// Set to true when Load has already run IdleCalcs. The next OnApplicationPause(false) then
    /// only clears the flag and does not credit the same time away a second time.
    /// </summary>
    public bool idleCalcFromSaveLoadBool;

    //Idle Calcs
    public float[] idleNumberOfPlanetShipments;
    /// <summary>
    /// For each planet, the seconds still left on the trip in progress at the moment of return, and
    /// on the next line that time as a fraction of a full trip. Like idleNumberOfPlanetShipments
    /// above, IdleCalcs writes them by index up to planets.planetUnlocked.Length, so all three
    /// arrays must be at least that long.
    /// </summary>
    public float[] idleNumberOfPlanetShipmentsRemainder;
    public float[] idleProgressRemainder;

    /// <summary>
    /// Hidden only by a successful Load or by Reset. If the backup load also fails, the load error
    /// panel appears and this screen stays up.
    /// </summary>
    public GameObject loadingScreen;
    public GameObject saveErrorPanel;
    public GameObject loadErrorPanel;

    /// <summary>
    /// Flat serializable snapshot of every saved value. BinaryFormatter stores fields by name and
    /// type, so renaming, retyping or removing a field changes how existing save files map onto
    /// this class. Arrays with an initializer have fixed lengths that Save fills by index, so the
    /// live component arrays must not be longer. Arrays without one are allocated by Save at the
    /// live length.
    /// </summary>
    [Serializable]
    public class PlayerData
    {
        /// <summary>
        /// Version of the game that wrote the file. Load copies it into SaveLoad.versionNumber
        /// before Awake overwrites that field, and uses it to decide whether beacon data exists and
        /// whether the token grant applies.
        /// </summary>
        public int versionNumber;

        //Currencies
        public float cash;
        public int darkMatter;
        public int prestigeCurrency;

        //Resources
        public bool[] resourceDiscovered;
        public float[] resourceCount;
        /// <summary>
        /// Save and Load copy the full length of homebase.galaxyFoundedDate into these 200 slots,
        /// so that array must not exceed 200.
        /// </summary>
        public DateTime[] galaxyFoundedDate = new DateTime[200];
        /// <summary>
        /// The six per-resource statistic arrays hold 120 entries. Save and Load loop over
        /// homebase.resourceGatheredThisGalaxy.Length, so that array must not exceed 120 and the
        /// other five live arrays must be at least as long.
        /// </summary>
        public float[] resourceGatheredTotal = new float[120];
        public float[] resourceGatheredThisGalaxy = new float[120];
        public float[] resourceSoldTotal = new float[120];
        public float[] resourceSoldThisGalaxy = new float[120];
        public float[] resourceSoldValueTotal = new float[120];
        public float[] resourceSoldValueThisGalaxy = new float[120];
        public float oresSoldValueTotal;
        public float alloysSoldValueTotal;
        public float itemsSoldValueTotal;
        public float oresSoldValueTotalThisGalaxy;
        public float alloysSoldValueTotalThisGalaxy;
        public float itemsSoldValueTotalThisGalaxy;
        public float projectsUnlockedValueTotalThisGalaxy;
        public float colonizationValueTotalThisGalaxy;


        //Planet Upgrades
        public int[] miningSpeedLevel;
        public int[] speedLevel;
        public int[] cargoLevel;
        public bool[] planetUnlocked;
        /// <summary>
        /// Per-planet arrays fixed at 60. They match the 60 slots that Save allocates for the trip
        /// time arrays below.
        /// </summary>
        public DateTime[] tripStartDate = new DateTime[60];
        public DateTime[] tripEndDate = new DateTime[60];
        public int[] planetResourcePriority1 = new int[60];
        public int[] planetResourcePriority2 = new int[60];
        public int[] planetResourcePriority3 = new int[60];
        public float[] cashSpentOnPlanetUpgrades = new float[60];

        /// <summary>
        /// No initializer. Save allocates 60 entries and fills only planets 0 through
        /// bestPlanetUnlocked, so the rest stay at zero.
        /// </summary>
        public float[] secondsToCompleteTripTotal;
        public TimeSpan[] timespanToCompleteTripCurrent;
        /// <summary>
        /// Three resource amounts per planet. They are saved and restored together with the trip
        /// data.
        /// </summary>
        public float[,] planetResourceCount = new float[60, 3];
        /// <summary>
        /// Kept across SellGalaxy and cleared only by Reset, unlike bestPlanetUnlocked.
        /// </summary>
        public int bestPlanetUnlockedEver;

        //Projects
        public bool[] projectAvailableBool;
        public bool[] projectUnlockedBool;

        //Smelting
        public int smeltersUnlocked;
        /// <summary>
        /// The crafting component keeps this count in a field named smeltersUnlocked. Only the
        /// saved name differs.
        /// </summary>
        public int craftersUnlocked;
        public bool[] recipeUnlocked = new bool[30];
        public bool[] craftRecipeUnlocked = new bool[30];
        /// <summary>
        /// Ten slots for each machine kind. Save and Load always copy exactly ten, so the smelting
        /// and crafting arrays must hold at least ten entries.
        /// </summary>
        public bool[] smeltRecipeSelectedBool = new bool[10];
        public int[] smeltRecipeNumber = new int[10];
        public DateTime[] smelterStartDate = new DateTime[10];
        public DateTime[] smelterEndDate = new DateTime[10];
        public TimeSpan[] smelterTimespanLeft = new TimeSpan[10];
        public bool[] smelterOn = new bool[10];
        public bool[] craftRecipeSelectedBool = new bool[10];
        public int[] craftRecipeNumber = new int[10];
        public DateTime[] crafterStartDate = new DateTime[10];
        public DateTime[] crafterEndDate = new DateTime[10];
        public TimeSpan[] crafterTimespanLeft = new TimeSpan[10];
        public bool[] crafterOn = new bool[10];

        //Settings
        public DateTime oldDate;
        public bool musicMutedBool;
        public bool soundMutedBool;

        //Asteroids
        public DateTime nextAsteroidSpawnDate;
        public int asteroidsMined;

        //Boosts
        public float darkMatterSpentOnBoosts;
        public bool planetBoostSelectActive;
        public bool planetBoostActive;
        public DateTime planetBoostStartDate;
        public int planetBoostedInt;
        public bool productionBoostActive;
        public DateTime productionBoostStartDate;
        public bool adBoostActive;
        public DateTime adBoostStartDate;

        /// <summary>
        /// Five boost kinds. Save and Load copy all five, whatever the live array length.
        /// </summary>
        public int[] boostsUsed = new int[5];
        public int [] freeBoostsRemaining = new int[5];

        //Shipments
        public int shipmentsCompleted;
        public float cashEarnedFromShipments;
        public float[] rawResourcesValue = new float[3];
        public float[] shipmentBonus = new float[3];
        public float[] shipmentValue = new float[3];
        /// <summary>
        /// Three shipments with three ingredients each. The first index is the shipment.
        /// </summary>
        public int[,] ingredient = new int[3, 3];
        public float[,] ingredientCountRequired = new float[3, 3];
        public bool[] shipmentAvailable = new bool[3];
        public bool[] shipmentUnlocked = new bool[3];
        public DateTime[] lastShipmentSentDate = new DateTime[3];
        public DateTime[] nextShipmentAvailableDate = new DateTime[3];

        //Achievements
        public int[] achievementTier = new int[10];

        //Ads
        public DateTime lastAdWatchedDate;
        public int adsWatched;

        //Dialogue
        public bool tutorialCompleteBool1;
        public bool tutorialCompleteBool2;
        public bool tutorialCompleteBool3;
        public bool tutorialCompleteBool4;
        public bool tutorialCompleteBool5;
        public bool tutorialCompleteBool6;
        public bool tutorialCompleteBool7;
        public bool[] dialogueShownSavebool = new bool[100];

        //Managers
        public int maxSlots;
        public int[] managerLevel = new int[60];
        public bool[] managerOwnedBool = new bool[60];
        public int[] managerClass = new int[60];
        public int[] managerPlanetInt = new int[60];
        public bool[] managerActiveBool = new bool[60];
        public string[] managerName = new string[60];
        /// <summary>
        /// Save assigns the live managers.freeManagers array itself to this field, which replaces
        /// this initializer. The saved length is therefore whatever the live array has.
        /// </summary>
        public int[] freeManagers = new int[3];
        public int[] managerFaceInt = new int[60];
        public int[] manager2ndBuffInt = new int[60];
        public int managersPromoted;
        public int managersHiredTotal;
        public int managersHiredTotalTier1;
        public int managersHiredTotalTier2;
        public int managersHiredTotalTier3;
        public int highestLevelManagerOwnedOnce;
        public bool[] managerAssignedBool = new bool[60];
        public int[] managerAssignedInt = new int[60];

        //Colonize
        public int[,] colonizeIngredient = new int[60, 4];
        /// <summary>
        /// Sixty planets with four ingredient slots each, for this line and the line above. Save
        /// and Load loop over exactly 60.
        /// </summary>
        public float[,] colonizeIngredientCountRequired = new float[60, 4];
        public int[] colonizeMineBonusCount = new int[60];
        public int[] colonizeSpeedBonusCount = new int[60];
        public int[] colonizeCargoBonusCount = new int[60];
        public int[] colonizeIngredientsRequired = new int[60];
        public bool[] colonizeRequestReady = new bool[60];
        public bool[] colonizeRewardReady = new bool[60];
        public int colonyUpgradeTotalCount;
        public int colonyUpgradeThisGalaxyCount;

        //Rewards
        public int dailyGiftsCollected;
        public int dailyGiftDay;
        public DateTime dailyGiftLastCollectedTime;

        //Notifications
        public bool notificationsBool;

        //Rovers
        public bool[] roverScanningBool = new bool[3];
        public DateTime[] roverScanStartTime = new DateTime[3];
        public string[] roverName = new string[3];
        public int[] roverDifficulty = new int[3];
        public float[] roverTimeRequired = new float[3];
        /// <summary>
        /// The first index is the rover slot, the second one of three reward entries.
        /// </summary>
        public int[,] roverBonusInt = new int[3,3];
        public int[,] roverRewardChance = new int[3,3];
        public int[,] roverRewardAmount = new int[3,3];
        public bool[,] roverRewardWinBool = new bool[3,3];
        public int[,] roverRewardWinPercent = new int[3,3];
        public bool[] roverRewardReady = new bool[3];
        public string[] roverMissionName = new string[3];
        public int[] roverMissionDifficulty = new int[3];
        public float[] roverMissionTimeRequired = new float[3];
        public int[,] roverMissionBonusInt = new int[3, 3];
        public int[,] roverMissionRewardChance = new int[3, 3];
        public int[,] roverMissionRewardAmount = new int[3, 3];
        public int roverMissionsCompleted;

        //Prestige
        public int prestigeRewardsUnlocked;
        public int prestigePointsEarned;
        public bool[] prestigeRewardUnlockedBool = new bool[25];
        public int[] prestigeRewardLevel = new int[25];
        public int galaxiesSold;
        /// <summary>
        /// Only the first galaxiesSold entries are written and read, so the history holds at most
        /// 200 sold galaxies.
        /// </summary>
        public float[] previousGalaxyValue = new float[200];
        public DateTime[] previousGalaxySoldDate = new DateTime[200];

        //Market
        public int[] marketChangesInt = new int[4];
        /// <summary>
        /// Save and Load copy indices 0 and 1 of marketChangesInt and both columns of the two
        /// 4-by-2 grids.
        /// </summary>
        public int[,] marketResourceInt = new int[4, 2];
        public int[,] marketResourceDemandInt = new int[4, 2];
        public DateTime marketCurrentEventStartTime;

        //Tasks
        public bool[] taskReady = new bool[100];
        /// <summary>
        /// Copied over tasks.taskReady.Length entries, so the live task arrays must not exceed 100.
        /// </summary>
        public bool[] taskComplete = new bool[100];
        public bool[] taskRewardClaimed = new bool[100];
        public float[] taskCurrentProgress2 = new float[100];
        public float[] taskMaxProgress2 = new float[100];
        public float[] taskRewardCashAmount2 = new float[100];
        public bool newTaskAcknowledgedBool;

        //Challenge
        public int[] resourceBadges = new int[120];
        public int challengesCompleted;
        public int bestChallengeTier;
        public bool challengeActiveBool;
        public bool challengeRewardReady;
        public DateTime challengeEndTime;
        public DateTime lastChallengeStartedTime;
        public DateTime lastChallengeFinishedTime;
        public float challengeEndGalaxyValue;

        //Gemstore
        public int gemPurchaseCount1;
        public int gemPurchaseCount2;
        public int gemPurchaseCount3;
        public int gemPurchaseCount4;
        public bool starterBundleUnlockedBool;
        public bool epicBundleUnlockedBool;
        public bool disableAdsUnlockedBool;

        //Beacon
        public int[] clusterLevel = new int[20];
        /// <summary>
        /// Copied over beacon.clusterLevel.Length entries. Load reads the beacon values only from
        /// files whose version is above 35.
        /// </summary>
        public int[] mineBonusLevel = new int[20];
        public int[] speedBonusLevel = new int[20];
        public int[] cargoBonusLevel = new int[20];
        public int tokens;
        public int tokensSpent;
        public bool beaconUnlockedOnceBool;

        //Extra
        public bool[] codeUsedBool = new bool[80];
        public bool batterySaverBool;
        public bool ratedGameBool;
        public bool gdprAcceptBool;
        public bool googlePlayNoAutoSignIn;
    }

    /// <summary>
    /// Limits what Deserialize may build to PlayerData itself plus any type whose innermost element
    /// type is a primitive, string, DateTime or TimeSpan. Example: "System.Single[,]" resolves, is
    /// peeled down to Single, which is primitive, and is returned. A name that does not resolve, or
    /// any other class, raises SerializationException. A new PlayerData field of another type needs
    /// that type allowed here, or every load fails.
    /// </summary>
    private sealed class PlayerDataBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Matched on the full type name only, so the assembly name recorded in the file does
            // not have to match the running assembly.
            if (typeName == typeof(PlayerData).FullName)
            {
                return typeof(PlayerData);
            }
            // Tries the name qualified with the recorded assembly first, then the bare name. With
            // false passed, both calls return null instead of throwing for an unknown type.
            Type type = Type.GetType(typeName + ", " + assemblyName, false) ?? Type.GetType(typeName, false);
            Type elementType = type;
            // Peels one array level per pass, whatever the rank, so jagged and multi-dimensional
            // arrays both reduce to their innermost element type.
            while (elementType != null && elementType.IsArray)
            {
                elementType = elementType.GetElementType();
            }
            // DateTime and TimeSpan are structs, not primitives, so they are listed by name. bool,
            // int and float pass as primitives, with or without array levels.
            if (elementType != null && (elementType.IsPrimitive || elementType == typeof(string) || elementType == typeof(DateTime) || elementType == typeof(TimeSpan)))
            {
                return type;
            }
            // Any other type aborts deserialization. Load's catch then falls back to the backup
            // file, or starts a new game if there is none.
            throw new SerializationException("Unexpected type in save file: " + typeName);
        }
    }
    
    /// <summary>
    /// Startup sequence: point saveLocation at the main file, set up notifications, then load the
    /// main file, else the backup, else start a new game. Only after that is versionNumber set to
    /// the running version. This way Load sees the file's version and the next Save writes the
    /// current one. The frame rate and the GDPR panel then follow the values just restored.
    /// </summary>
    private void Awake()
    {
        //For backup save on public test late July
        ChangeSaveLocationToNormal();
        // Runs before any load path, because both Load and Reset call into notifications.
        notifications.InitializeUTNotifications();

        // Checks only that the file exists. A main file that exists but cannot be read is handled
        // inside Load, which falls back to the backup on its own.
        if (File.Exists(Application.persistentDataPath + "/playerInfo.dat"))
        {
            Load();
        }
        else if (File.Exists(Application.persistentDataPath + "/playerInfoBackup.dat"))
        {
            LoadBackupSave();
        }
        else
        {
            Reset();
        }
        // Assigned after loading. The version checks in Load have already used the file's number,
        // and every later Save writes this one.
        versionNumber = 44; //1.8.10

        // Reads the battery saver flag that Load restored or Reset cleared: 60 frames per second
        // normally, 30 with the saver on.
        if (homebase.batterySaverBool == false)
        {
            Application.targetFrameRate = 60;
        }
        else
        {
            Application.targetFrameRate = 30;
        }

        // Reads the acceptance flag restored by Load. After Reset it is whatever homebase already
        // held, because Reset does not touch it.
        if (homebase.gdprAcceptedBool == false)
        {
            homebase.gdprPanel.SetActive(true);
        }

        //For Appsflyer
        AppsFlyer.setAppsFlyerKey("YOUR_APPSFLYER_DEV_KEY");
        AppsFlyer.setAppID("YOUR_APP_ID");
        AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY", "AppsFlyerTrackerCallbacks");

        // Started by method name, so renaming AutoSaveFunction stops autosave without a compile
        // error. The coroutine loops for the life of this component.
        StartCoroutine("AutoSaveFunction");
    }

    //For backup save on public test late July
    public void LoadBackupSave()
    {
        // Loads the backup by pointing saveLocation at it for one Load call. loadingBackupBool is
        // set first, so a failure inside that Load takes the load error path instead of another
        // fallback. saveLocation goes back to the main file whether or not the load worked,
        // because Load catches its own exceptions and always returns here.
        Debug.Log("Backup Save Loading");
        loadingBackupBool = true;
        SaveLocationChangeToBackup();
        Load();
        ChangeSaveLocationToNormal();
        Debug.Log("Backup Save Loaded");
    }

    /// <summary>
    /// Called by Reset. Awake falls back to the backup whenever the main file is missing, so
    /// leaving the backup would bring the old game back on the next start.
    /// </summary>
    public void DeleteBackupSave()
    {
        if (File.Exists(Application.persistentDataPath + "/playerInfoBackup.dat"))
        {
            File.Delete(Application.persistentDataPath + "/playerInfoBackup.dat");
        }
    }

    /// <summary>
    /// Save and Load act on whatever saveLocation holds. The main path is therefore restored at the
    /// start of Awake and after every backup Save or Load.
    /// </summary>
    public void ChangeSaveLocationToNormal()
    {
        saveLocation = Application.persistentDataPath + "/playerInfo.dat";
    }

    public void SaveLocationChangeToBackup()
    {
        saveLocation = Application.persistentDataPath + "/playerInfoBackup.dat";
    }
    //End for backup save on public test late July

    private void OnApplicationQuit()
    {
        // Saving on quit stamps oldDate at the moment of leaving, so the next start measures time
        // away from here. A push notification is then scheduled.
        Save();
        notifications.NewPushNotificationScheduled();
    }

    /// <summary>
    /// Every 30 seconds of scaled game time, writes the main file. After a successful main save, it
    /// also writes the backup, but only once the player has unlocked a planet beyond the first and
    /// holds positive cash. A fresh or reset game therefore never overwrites the backup.
    /// </summary>
    public IEnumerator AutoSaveFunction()
    {
        while (true)
        {
            yield return new WaitForSeconds(30f);
            Save();

            //For backup save on public test late July
            if (saveSuccessfullBool && planets.bestPlanetUnlocked > 0 && homebase.cash>0)
            {
                // Save resets the location to the main file whether or not it succeeds, so the
                // next cycle writes the main file again.
                SaveLocationChangeToBackup();
                Save();
            }
        }
    }

    /// <summary>
    /// Removes only the main file. The backup has its own delete method.
    /// </summary>
    public void DeleteSaveFile()
    {
        if (File.Exists(Application.persistentDataPath + "/playerInfo.dat"))
        {
            File.Delete(Application.persistentDataPath + "/playerInfo.dat");
        }
    }

    /// <summary>
    /// In memory it holds the file's version between Load and the assignment in Awake, and the
    /// running version after that.
    /// </summary>
    public int versionNumber;
    //For backup save on public test late July
    public string saveLocation;
    /// <summary>
    /// Set when the backup starts loading and never cleared, so a failure while loading it shows the
    /// load error panel instead of retrying.
    /// </summary>
    public bool loadingBackupBool;
    /// <summary>
    /// Cleared at the start of each Save body and set only after serialization finishes, so it
    /// reflects the most recent Save, main or backup.
    /// </summary>
    public bool saveSuccessfullBool;
    /// <summary>
    /// Class-level counter used by the resource loops in Save and Load. The other loops declare a
    /// local of the same name that hides it.
    /// </summary>
    public int i;
    public int j;
    /// <summary>
    /// Builds a fresh PlayerData from the live components and serializes it to saveLocation,
    /// replacing the file. Unsized arrays are allocated at the live lengths and fixed ones are
    /// filled by index. Any exception in the body shows the save error panel. Both the success and
    /// failure paths set saveLocation back to the main file, which lets AutoSaveFunction switch to
    /// the backup for exactly one call.
    /// </summary>
    public void Save()
    {
        // File.Create empties an existing file at once, before any of the new data is built or
        // written.
        FileStream file = File.Create(saveLocation);
        try
        {
            BinaryFormatter bf = new BinaryFormatter();
            PlayerData data = new PlayerData();
            saveSuccessfullBool = false;

            //Version
            data.versionNumber = versionNumber;

            //Gemstore
            data.gemPurchaseCount1 = homebase.gemPurchaseCount1;
            data.gemPurchaseCount2 = homebase.gemPurchaseCount2;
            data.gemPurchaseCount3 = homebase.gemPurchaseCount3;
            data.gemPurchaseCount4 = homebase.gemPurchaseCount4;
            data.starterBundleUnlockedBool = homebase.starterBundleUnlockedBool;
            data.epicBundleUnlockedBool = homebase.epicBundleUnlockedBool;
            data.disableAdsUnlockedBool = homebase.disableAdsUnlockedBool;

            //Currencies
            data.cash = homebase.cash;
            data.darkMatter = homebase.darkMatter;
            data.prestigeCurrency = homebase.prestigeCurrency;

            //Resources
            data.resourceCount = new float[homebase.resourceCount.Length];
            // Both arrays are sized from homebase.resourceCount, so resourceDiscovered must be at
            // least as long. Load later copies by the live length and needs the saved arrays to be
            // at least that long.
            data.resourceDiscovered = new bool[homebase.resourceDiscovered.Length];
            for (i = 0; i < homebase.resourceCount.Length; i++)
            {
                data.resourceCount[i] = homebase.resourceCount[i];
                data.resourceDiscovered[i] = homebase.resourceDiscovered[i];
            }
            // Copies every founding date, including entries for galaxies not yet reached, into the
            // fixed 200 slots.
            for (int e = 0; e < homebase.galaxyFoundedDate.Length; e++)
            {
                data.galaxyFoundedDate[e] = homebase.galaxyFoundedDate[e];
            }
            for (int q = 0; q < homebase.resourceGatheredThisGalaxy.Length; q++)
            {
                data.resourceGatheredThisGalaxy[q] = homebase.resourceGatheredThisGalaxy[q];
                data.resourceGatheredTotal[q] = homebase.resourceGatheredTotal[q];
                data.resourceSoldTotal[q] = homebase.resourceSoldTotal[q];
                data.resourceSoldThisGalaxy[q] = homebase.resourceSoldThisGalaxy[q];
                data.resourceSoldValueTotal[q] = homebase.resourceSoldValueTotal[q];
                data.resourceSoldValueThisGalaxy[q] = homebase.resourceSoldValueThisGalaxy[q];
            }
            data.oresSoldValueTotal = homebase.oresSoldValueTotal;
            data.alloysSoldValueTotal = homebase.alloysSoldValueTotal;
            data.itemsSoldValueTotal = homebase.itemsSoldValueTotal;
            data.oresSoldValueTotalThisGalaxy = homebase.oresSoldValueTotalThisGalaxy;
            data.alloysSoldValueTotalThisGalaxy = homebase.alloysSoldValueTotalThisGalaxy;
            data.itemsSoldValueTotalThisGalaxy = homebase.itemsSoldValueTotalThisGalaxy;
            data.projectsUnlockedValueTotalThisGalaxy = homebase.projectsUnlockedValueTotalThisGalaxy;
            data.colonizationValueTotalThisGalaxy = homebase.colonizationValueTotalThisGalaxy;


            //Beacon
            data.tokens = beacon.tokens;
            data.tokensSpent = beacon.tokensSpent;
            data.beaconUnlockedOnceBool = beacon.beaconUnlockedOnceBool;
            for (int r = 0; r < beacon.clusterLevel.Length; r++)
            {
                data.clusterLevel[r] = beacon.clusterLevel[r];
                data.mineBonusLevel[r] = beacon.mineBonusLevel[r];
                data.speedBonusLevel[r] = beacon.speedBonusLevel[r];
                data.cargoBonusLevel[r] = beacon.cargoBonusLevel[r];
            }

            //Planet Upgrades
            data.miningSpeedLevel = new int[planets.miningSpeedLevel.Length];
            // Level arrays are allocated at the live planet count. The priority and upgrade-cash
            // arrays are fixed at 60, so this loop needs at most 60 planets.
            data.speedLevel = new int[planets.speedLevel.Length];
            data.cargoLevel = new int[planets.cargoLevel.Length];
            data.planetUnlocked = new bool[planets.planetUnlocked.Length];
            for (int i = 0; i < planets.miningSpeedLevel.Length; i++)
            {
                data.miningSpeedLevel[i] = planets.miningSpeedLevel[i];
                data.speedLevel[i] = planets.speedLevel[i];
                data.cargoLevel[i] = planets.cargoLevel[i];
                data.planetUnlocked[i] = planets.planetUnlocked[i];
                data.planetResourcePriority1[i] = planets.planetResourcePriority1[i];
                data.planetResourcePriority2[i] = planets.planetResourcePriority2[i];
                data.planetResourcePriority3[i] = planets.planetResourcePriority3[i];
                data.cashSpentOnPlanetUpgrades[i] = planets.cashSpentOnPlanetUpgrades[i];
            }
            // Fixed at 60 entries regardless of how many planets exist.
            data.secondsToCompleteTripTotal = new float[60];
            data.timespanToCompleteTripCurrent = new TimeSpan[60];
            // Writes only planets 0 through bestPlanetUnlocked. Example: with bestPlanetUnlocked
            // at 2, entries 0, 1 and 2 get trip times, dates and resource counts, while entries 3
            // to 59 stay at zero and default dates. Load copies all entries back, so the other
            // planets come back with zeroed trip data.
            for (int i = 0; i < planets.bestPlanetUnlocked+1; i++)
            {
                data.secondsToCompleteTripTotal[i] = planets.secondsToCompleteTripTotal[i];
                data.timespanToCompleteTripCurrent[i] = planets.timespanToCompleteTripCurrent[i];
                data.tripStartDate[i] = planets.tripStartDate[i];
                data.tripEndDate[i] = planets.tripEndDate[i];
                for (int j = 0; j < 3; j++)
                {
                    data.planetResourceCount[i, j] = planets.planetResourceCount[i, j];
                }
            }
            data.bestPlanetUnlockedEver = planets.bestPlanetUnlockedEver;


            //Projects
            data.projectAvailableBool = new bool[projects.projectAvailableBool.Length];
            data.projectUnlockedBool = new bool[projects.projectUnlockedBool.Length];
            for (int i = 0; i < projects.projectAvailableBool.Length; i++)
            {
                data.projectAvailableBool[i] = projects.projectAvailableBool[i];
                data.projectUnlockedBool[i] = projects.projectUnlockedBool[i];
            }


            //Smelting
            data.smeltersUnlocked = smelting.smeltersUnlocked;
            // Crafting keeps its machine count in smeltersUnlocked, and it is saved under the
            // crafters name.
            data.craftersUnlocked = crafting.smeltersUnlocked;
            data.recipeUnlocked = new bool[smelting.recipeUnlocked.Length];
            data.craftRecipeUnlocked = new bool[crafting.recipeUnlocked.Length];
            for (int i = 0; i < smelting.recipeUnlocked.Length; i++)
            {
                data.recipeUnlocked[i] = smelting.recipeUnlocked[i];
            }
            for (int i = 0; i < crafting.recipeUnlocked.Length; i++)
            {
                data.craftRecipeUnlocked[i] = crafting.recipeUnlocked[i];
            }
            // Exactly ten machines of each kind are copied, whatever the unlocked counts are.
            for (int i = 0; i < 10; i++)
            {
                data.smeltRecipeSelectedBool[i] = smelting.recipeSelectedBool[i];
                data.smeltRecipeNumber[i] = smelting.recipeNumber[i];
                data.smelterStartDate[i] = smelting.smelterStartDate[i];
                data.smelterEndDate[i] = smelting.smelterEndDate[i];
                data.smelterTimespanLeft[i] = smelting.timespanLeft[i];
                data.smelterOn[i] = smelting.smelterOn[i];

                data.craftRecipeSelectedBool[i] = crafting.recipeSelectedBool[i];
                data.craftRecipeNumber[i] = crafting.recipeNumber[i];
                data.crafterStartDate[i] = crafting.smelterStartDate[i];
                data.crafterEndDate[i] = crafting.smelterEndDate[i];
                data.crafterTimespanLeft[i] = crafting.timespanLeft[i];
                data.crafterOn[i] = crafting.smelterOn[i];
            }

            //Asteroids
            data.asteroidsMined = asteroid.asteroidsMined;
            data.nextAsteroidSpawnDate = asteroid.nextAsteroidSpawnDate;

            //Boosts
            data.darkMatterSpentOnBoosts = boosts.darkMatterSpentOnBoosts;
            data.planetBoostActive = boosts.planetBoostActive;
            data.planetBoostSelectActive = boosts.planetBoostSelectActive;
            data.planetBoostedInt = boosts.planetBoostedInt;
            data.planetBoostStartDate = boosts.planetBoostStartDate;
            data.productionBoostActive = boosts.productionBoostActive;
            data.productionBoostStartDate = boosts.productionBoostStartDate;
            data.adBoostActive = boosts.adBoostActive;
            data.adBoostStartDate = boosts.adBoostStartDate;
            // Counts for all five boost kinds.
            for (int i = 0; i < 5; i++)
            {
                data.boostsUsed[i] = boosts.boostsUsed[i];
                data.freeBoostsRemaining[i] = boosts.freeBoostsRemaining[i];
            }

            //Shipments
            for (int j = 0; j < 3; j++)
            {
                // The outer j picks one of three shipments and the inner i one of its three
                // ingredients.
                for (int i = 0; i < 3; i++)
                {
                    data.ingredient[j, i] = shipments.ingredient[j, i];
                    data.ingredientCountRequired[j, i] = shipments.ingredientCountRequired[j, i];
                }
                data.rawResourcesValue[j] = shipments.rawResourcesValue[j];
                data.shipmentValue[j] = shipments.shipmentValue[j];
                data.shipmentAvailable[j] = shipments.shipmentAvailable[j];
                data.shipmentUnlocked[j] = shipments.shipmentUnlocked[j];
                data.shipmentsCompleted = shipments.shipmentsCompleted;
                data.cashEarnedFromShipments = shipments.cashEarnedFromShipments;
                data.shipmentBonus[j] = shipments.shipmentBonus[j];
                data.nextShipmentAvailableDate[j] = shipments.nextShipmentAvailableDate[j];
            }

            //Achievements
            for (int i = 0; i < achievements.achievementTier.Length; i++)
            {
                data.achievementTier[i] = achievements.achievementTier[i];
            }

            //Settings
            data.musicMutedBool = music.musicMutedBool;
            data.soundMutedBool = sounds.soundMutedBool;

            //Ads
            data.lastAdWatchedDate = ads.lastAdWatchedDate;
            data.adsWatched = ads.adsWatched;

            //Dialogue
            data.tutorialCompleteBool1 = dialogue.tutorialCompleteBool1;
            data.tutorialCompleteBool2 = dialogue.tutorialCompleteBool2;
            data.tutorialCompleteBool3 = dialogue.tutorialCompleteBool3;
            data.tutorialCompleteBool4 = dialogue.tutorialCompleteBool4;
            data.tutorialCompleteBool5 = dialogue.tutorialCompleteBool5;
            data.tutorialCompleteBool6 = dialogue.tutorialCompleteBool6;
            data.tutorialCompleteBool7 = dialogue.tutorialCompleteBool7;

            // The saved array has 100 entries, so dialogue.dialogueShownSaveBool must not be
            // longer.
            for (int i = 0; i < dialogue.dialogueShownSaveBool.Length; i++)
            {
                data.dialogueShownSavebool[i] = dialogue.dialogueShownSaveBool[i];
            }

            //Managers
            for (int i = 0; i < managers.managerOwnedBool.Length; i++)
            {
                // The loop length comes from managerOwnedBool. Every other live manager array must
                // be at least that long, and the saved 60-slot arrays cap it at 60.
                data.managerLevel[i] = managers.managerLevel[i];
                data.managerOwnedBool[i] = managers.managerOwnedBool[i];
                data.managerClass[i] = managers.managerClass[i];
                data.managerPlanetInt[i] = managers.managerPlanetInt[i];
                data.managerActiveBool[i] = managers.managerActiveBool[i];
                data.managerName[i] = managers.managerName[i];
                data.managerFaceInt[i] = managers.managerFaceInt[i];
                data.manager2ndBuffInt[i] = managers.manager2ndBuffInt[i];
                
            }
            data.maxSlots = managers.maxSlots;
            // An array assignment, so the data object refers to the live array and serializes its
            // contents as they are when Serialize runs.
            data.freeManagers = managers.freeManagers;
            data.managersPromoted = managers.managersPromoted;
            data.managersHiredTotal = managers.managersHiredTotal;
            data.managersHiredTotalTier1 = managers.managersHiredTotalTier1;
            data.managersHiredTotalTier2 = managers.managersHiredTotalTier2;
            data.managersHiredTotalTier3 = managers.managersHiredTotalTier3;
            data.highestLevelManagerOwnedOnce = managers.highestLevelManagerOwnedOnce;


            //Planet Assignment
            for (int i = 0; i < planets.planetUnlocked.Length; i++)
            {
                // Assignment state lives on planets and is copied over the planet count, bounded
                // by the 60-slot saved arrays.
                data.managerAssignedBool[i] = planets.managerAssignedBool[i];
                data.managerAssignedInt[i] = planets.managerAssignedInt[i];
            }

            //Colonize
            for (int i = 0; i < 60; i++)
            {
                // Four ingredient slots for each of 60 planets.
                for (int j = 0; j < 4; j++)
                {
                    data.colonizeIngredient[i, j] = colonize.ingredient[i, j];
                    data.colonizeIngredientCountRequired[i,j]=colonize.ingredientCountRequired[i, j];
                }
                data.colonizeMineBonusCount[i] = colonize.mineBonusCount[i];
                data.colonizeSpeedBonusCount[i] = colonize.speedBonusCount[i];
                data.colonizeCargoBonusCount[i] = colonize.cargoBonusCount[i];
                data.colonizeIngredientsRequired[i] = colonize.ingredientsRequired[i];
                data.colonizeRequestReady[i] = colonize.requestReady[i];
                data.colonizeRewardReady[i] = colonize.rewardReady[i];
            }
            data.colonyUpgradeTotalCount = colonize.colonizeUpgradeTotalCount;
            data.colonyUpgradeThisGalaxyCount = colonize.colonizeUpgradeThisGalaxyCount;

            //DailyGift
            data.dailyGiftsCollected = dailyGift.dailyGiftsCollected;
            data.dailyGiftDay = dailyGift.dailyGiftDay;
            data.dailyGiftLastCollectedTime = dailyGift.dailyGiftLastCollectedTime;

            //Rovers
            for (int i = 0; i < 3; i++)
            {
                // Three rover slots, each with the current scan and the offered mission saved side
                // by side.
                data.roverScanningBool[i] = rovers.roverScanningBool[i];
                data.roverRewardReady[i] = rovers.roverRewardReady[i];
                data.roverScanStartTime[i] = rovers.roverScanStartTime[i];
                data.roverName[i] = rovers.roverName[i];
                data.roverDifficulty[i] = rovers.roverDifficulty[i];
                data.roverTimeRequired[i] = rovers.roverTimeRequired[i];
                data.roverMissionName[i] = rovers.roverMissionName[i];
                data.roverMissionDifficulty[i] = rovers.roverMissionDifficulty[i];
                data.roverMissionTimeRequired[i] = rovers.roverMissionTimeRequired[i];
                
                for (int j = 0; j < 3; j++)
                {
                    data.roverBonusInt[i, j] = rovers.roverBonusInt[i, j];
                    data.roverRewardChance[i, j] = rovers.roverRewardChance[i, j];
                    data.roverRewardAmount[i, j] = rovers.roverRewardAmount[i, j];
                    data.roverRewardWinBool[i, j] = rovers.roverRewardWinBool[i, j];
                    data.roverRewardWinPercent[i, j] = rovers.roverRewardWinPercent[i, j];

                    data.roverMissionBonusInt[i, j] = rovers.roverMissionBonusInt[i, j];
                    data.roverMissionRewardChance[i, j] = rovers.roverMissionRewardChance[i, j];
                    data.roverMissionRewardAmount[i, j] = rovers.roverMissionRewardAmount[i, j];
                }
            }
            data.roverMissionsCompleted=rovers.roverMissionsCompleted;

            //For idle calcs
            oldDate = System.DateTime.Now;
            // The same moment goes into the field and the file, so a later IdleCalcs in this
            // session and the next Load both measure from this Save. Pause and quit both save,
            // which makes this stamp the moment of leaving.
            data.oldDate = System.DateTime.Now;

            //Notifications
            data.notificationsBool = notifications.notificationsBool;

            //Prestige
            for (int i = 0; i < prestige.prestigeRewardUnlockedBool.Length; i++)
            {
                data.prestigeRewardUnlockedBool[i] = prestige.prestigeRewardUnlockedBool[i];
                data.prestigeRewardLevel[i] = prestige.prestigeRewardLevel[i];
            }
            data.prestigePointsEarned = prestige.prestigePointsEarned;
            data.galaxiesSold = prestige.galaxiesSold;
            // Only the first galaxiesSold history entries are copied. More than 200 would run past
            // the saved arrays and send the save into the catch.
            if (prestige.galaxiesSold > 0)
            {
                for (int i = 0; i < prestige.galaxiesSold; i++)
                {
                    data.previousGalaxyValue[i] = prestige.previousGalaxyValue[i];
                    data.previousGalaxySoldDate[i] = prestige.previousGalaxySoldDate[i];
                }
            }

            //Market
            for (int j = 0; j < 2; j++)
            {
                // Outer j covers columns 0 and 1 of the market grids and indices 0 and 1 of
                // marketChangesInt. Inner i covers the four rows.
                data.marketChangesInt[j] = market.marketChangesInt[j];
                for (int i = 0; i < 4; i++)
                {
                    data.marketResourceInt[i, j] = market.marketResourceInt[i, j];
                    data.marketResourceDemandInt[i, j] = market.marketResourceDemandInt[i, j];
                }
            }
            data.marketCurrentEventStartTime = market.marketCurrentEventStartTime;

            //Tasks
            for (int i = 0; i < tasks.taskReady.Length; i++)
            {
                // Six parallel task arrays copied over the live taskReady length.
                data.taskReady[i] = tasks.taskReady[i];
                data.taskComplete[i] = tasks.taskComplete[i];
                data.taskRewardClaimed[i] = tasks.taskRewardClaimed[i];
                data.taskCurrentProgress2[i] = tasks.taskCurrentProgress2[i];
                data.taskMaxProgress2[i] = tasks.taskMaxProgress2[i];
                data.taskRewardCashAmount2[i] = tasks.taskRewardCashAmount2[i];
            }
            data.newTaskAcknowledgedBool = tasks.newTaskAcknowledgedBool;

            //Challenge
            for (int i = 0; i < challenge.resourceBadges.Length; i++)
            {
                data.resourceBadges[i] = challenge.resourceBadges[i];
            }
            data.challengesCompleted = challenge.challengesCompleted;
            data.bestChallengeTier = challenge.bestChallengeTier;
            data.challengeActiveBool = challenge.challengeActiveBool;
            data.challengeRewardReady = challenge.challengeRewardReady;
            data.challengeEndTime = challenge.challengeEndTime;
            data.lastChallengeStartedTime = challenge.lastChallengeStartedTime;
            data.lastChallengeFinishedTime = challenge.lastChallengeFinishedTime;
            data.challengeEndGalaxyValue = challenge.endGalaxyValue;

            //Codes
            for (int i = 0; i < codes.codeUsedBool.Length; i++)
            {
                data.codeUsedBool[i] = codes.codeUsedBool[i];
            }

            //GDpr
            data.gdprAcceptBool = homebase.gdprAcceptedBool;

            //Google Play
            data.googlePlayNoAutoSignIn = achievements.googlePlayNoAutoSignIn;

            //Extra
            data.batterySaverBool = homebase.batterySaverBool;
            data.ratedGameBool = homebase.ratedGameBool;

            // The whole PlayerData graph is written in one call. Closing the stream afterwards
            // flushes it before the success flag is set.
            bf.Serialize(file, data);
            file.Close();

            //For backup save on public report
            saveSuccessfullBool = true;
            ChangeSaveLocationToNormal();
        }
        catch
        {
            // Any failure shows the save error panel. The file is closed but not restored, and the
            // next save goes to the main file again.
            saveErrorPanel.SetActive(true);
            file.Close();
            ChangeSaveLocationToNormal();
        }
    }

    /// <summary>
    /// Deserializes saveLocation into PlayerData and writes each section back into its component,
    /// calling that component's initialization after its fields are set. Order matters: purchases,
    /// prestige and boosts come first, planets are restored before the reveal chain reads projects
    /// and prices, every component is restored before the full planet, UI and market setup, and
    /// oldDate is restored just before IdleCalcs. Any exception, including a saved array shorter
    /// than the live one, jumps to the catch.
    /// </summary>
    public void Load()
    {
        FileStream file = null;
        try
        {
            // FileMode.Open throws if the file is missing. file is then still null, which the
            // catch checks before closing.
            file = File.Open(saveLocation, FileMode.Open);
            BinaryFormatter bf = new BinaryFormatter();
            // Every type named in the stream passes through PlayerDataBinder, so an unexpected
            // type ends the load in the catch.
            bf.Binder = new PlayerDataBinder();
            // The cast throws if the root object is not a PlayerData, which also goes to the
            // catch.
            PlayerData data = (PlayerData)bf.Deserialize(file);

            //Version
            versionNumber = data.versionNumber;

            //Gemstore
            homebase.gemPurchaseCount1 = data.gemPurchaseCount1;
            homebase.gemPurchaseCount2 = data.gemPurchaseCount2;
            homebase.gemPurchaseCount3 = data.gemPurchaseCount3;
            homebase.gemPurchaseCount4 = data.gemPurchaseCount4;
            homebase.starterBundleUnlockedBool = data.starterBundleUnlockedBool;
            homebase.epicBundleUnlockedBool = data.epicBundleUnlockedBool;
            homebase.disableAdsUnlockedBool = data.disableAdsUnlockedBool;
            // Runs only after all seven store values are in place.
            homebase.PurchasesInitialization();

            //Prestige
            for (int i = 0; i < prestige.prestigeRewardUnlockedBool.Length; i++)
            {
                prestige.prestigeRewardUnlockedBool[i] = data.prestigeRewardUnlockedBool[i];
                prestige.prestigeRewardLevel[i] = data.prestigeRewardLevel[i];
            }
            prestige.prestigePointsEarned = data.prestigePointsEarned;
            prestige.galaxiesSold = data.galaxiesSold;
            // Only as many history entries as galaxies sold are read back.
            if (prestige.galaxiesSold > 0)
            {
                for (int i = 0; i < prestige.galaxiesSold; i++)
                {
                    prestige.previousGalaxyValue[i] = data.previousGalaxyValue[i];
                    prestige.previousGalaxySoldDate[i] = data.previousGalaxySoldDate[i];
                }
            }
            prestige.PrestigeInitialization();

            //Boosts
            boosts.darkMatterSpentOnBoosts = data.darkMatterSpentOnBoosts;
            boosts.planetBoostActive = data.planetBoostActive;
            boosts.planetBoostSelectActive = data.planetBoostSelectActive;
            boosts.planetBoostedInt = data.planetBoostedInt;
            boosts.planetBoostStartDate = data.planetBoostStartDate;
            boosts.productionBoostActive = data.productionBoostActive;
            boosts.productionBoostStartDate = data.productionBoostStartDate;
            boosts.adBoostStartDate = data.adBoostStartDate;
            boosts.adBoostActive = data.adBoostActive;
            for (int i = 0; i < 5; i++)
            {
                boosts.boostsUsed[i] = data.boostsUsed[i];
                boosts.freeBoostsRemaining[i] = data.freeBoostsRemaining[i];
            }
            boosts.BoostInitialization();

            //Currencies
            homebase.cash = data.cash;
            homebase.darkMatter = data.darkMatter;
            homebase.prestigeCurrency = data.prestigeCurrency;

            //Resources
            for (i = 0; i < homebase.resourceCount.Length; i++)
            {
                // Copies by the live length, so the saved arrays must be at least as long. A
                // shorter saved array throws and fails the whole load.
                homebase.resourceCount[i] = data.resourceCount[i];
                homebase.resourceDiscovered[i] = data.resourceDiscovered[i];
                
            }
            for (int e = 0; e < homebase.galaxyFoundedDate.Length; e++)
            {
                homebase.galaxyFoundedDate[e] = data.galaxyFoundedDate[e];
            }
            for (int q = 0; q < homebase.resourceGatheredThisGalaxy.Length; q++)
            {
                homebase.resourceGatheredThisGalaxy[q] = data.resourceGatheredThisGalaxy[q];
                homebase.resourceGatheredTotal[q] = data.resourceGatheredTotal[q];
                homebase.resourceSoldTotal[q] = data.resourceSoldTotal[q];
                homebase.resourceSoldThisGalaxy[q] = data.resourceSoldThisGalaxy[q];
                homebase.resourceSoldValueTotal[q] = data.resourceSoldValueTotal[q];
                homebase.resourceSoldValueThisGalaxy[q] = data.resourceSoldValueThisGalaxy[q];
            }
            homebase.oresSoldValueTotal = data.oresSoldValueTotal;
            homebase.alloysSoldValueTotal = data.alloysSoldValueTotal;
            homebase.itemsSoldValueTotal = data.itemsSoldValueTotal;
            homebase.oresSoldValueTotalThisGalaxy = data.oresSoldValueTotalThisGalaxy;
            homebase.alloysSoldValueTotalThisGalaxy = data.alloysSoldValueTotalThisGalaxy;
            homebase.itemsSoldValueTotalThisGalaxy = data.itemsSoldValueTotalThisGalaxy;
            homebase.projectsUnlockedValueTotalThisGalaxy = data.projectsUnlockedValueTotalThisGalaxy;
            homebase.colonizationValueTotalThisGalaxy = data.colonizationValueTotalThisGalaxy;
            // Restored here so that Awake can decide on the GDPR panel after loading.
            homebase.gdprAcceptedBool = data.gdprAcceptBool;
            planets.BestPlanetUnlockedCalc();
            homebase.HomebaseInitialization();
            

            //Projects
            for (int i = 0; i < data.projectUnlockedBool.Length; i++)
            {
                // Bounded by the saved length. With a file that holds fewer projects, the later
                // live entries are left as they were. The live arrays must be at least as long as
                // the saved ones.
                projects.projectAvailableBool[i] = data.projectAvailableBool[i];
                projects.projectUnlockedBool[i] = data.projectUnlockedBool[i];
            }

            //Beacon
            if(versionNumber > 35)
            {
                beacon.tokens = data.tokens;
                beacon.tokensSpent = data.tokensSpent;
                beacon.beaconUnlockedOnceBool = data.beaconUnlockedOnceBool;
                for (int i = 0; i < beacon.clusterLevel.Length; i++)
                {
                    beacon.clusterLevel[i] = data.clusterLevel[i];
                    beacon.mineBonusLevel[i] = data.mineBonusLevel[i];
                    beacon.speedBonusLevel[i] = data.speedBonusLevel[i];
                    beacon.cargoBonusLevel[i] = data.cargoBonusLevel[i];
                }
            }
            // Runs whether or not beacon data was read, so older files still get an initialized
            // beacon.
            beacon.BeaconInitialization();
            // Files from versions below 36 with ads disabled get 25 tokens once. After the next
            // Save the file carries the running version, so the grant does not repeat.
            if(homebase.disableAdsUnlockedBool && versionNumber<36)
            {
                beacon.tokens = beacon.tokens + 25;
            }

            //Planet Upgrades
            for (int i = 0; i < planets.planetUnlocked.Length; i++)
            {
                // Upgrade levels, priorities and upgrade cash are restored only for unlocked
                // planets, and locked ones keep the component's values. Each unlocked planet also
                // gets its ship slider shown, its price hidden and its space image set to
                // uiManager.noColor.
                planets.planetUnlocked[i] = data.planetUnlocked[i];
                if (planets.planetUnlocked[i])
                {
                    planets.miningSpeedLevel[i] = data.miningSpeedLevel[i];
                    planets.speedLevel[i] = data.speedLevel[i];
                    planets.cargoLevel[i] = data.cargoLevel[i];
                    spaceships.shipSliderObject[i].SetActive(true);
                    uiManager.planetUnlockPriceObject[i].SetActive(false);
                    uiManager.planetSpaceImage[i].color = uiManager.noColor;

                    planets.planetResourcePriority1[i]= data.planetResourcePriority1[i];
                    planets.planetResourcePriority2[i] = data.planetResourcePriority2[i];
                    planets.planetResourcePriority3[i] = data.planetResourcePriority3[i];
                    planets.cashSpentOnPlanetUpgrades[i] = data.cashSpentOnPlanetUpgrades[i];
                }
            }
            for (int i = 0; i < planets.planetUnlocked.Length; i++)
            {
                // Trip data is copied for every planet, including those past bestPlanetUnlocked,
                // which Save wrote as zeros and default dates.
                planets.secondsToCompleteTripTotal[i] = data.secondsToCompleteTripTotal[i];
                planets.timespanToCompleteTripCurrent[i] = data.timespanToCompleteTripCurrent[i];
                planets.tripStartDate[i] = data.tripStartDate[i];
                planets.tripEndDate[i] = data.tripEndDate[i];
                for (int j = 0; j < 3; j++)
                {
                    planets.planetResourceCount[i, j] = data.planetResourceCount[i, j];
                }
            }
            planets.bestPlanetUnlockedEver = data.bestPlanetUnlockedEver;
            // Runs after unlock flags, levels, trip data and the best planet ever are all set.
            planets.PlanetsInitialization();
            // Reveals planets in groups of three, each group gated by one project and nested
            // inside the group before it, so a group shows only if every earlier gate is unlocked.
            // Example: projects 1 and 4 unlocked but not 9 shows planets 4 to 9 with their prices,
            // and planets from 10 on are left as they were. Planets 0 to 3 are not touched here.
            if (projects.projectUnlockedBool[1] == true) //First resource gets synthetics project (at resource index 15)
            {
                uiManager.planetObject[4].SetActive(true);
                uiManager.planetObject[5].SetActive(true);
                uiManager.planetObject[6].SetActive(true);
                uiManager.planetPriceText[4].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[4],false,false);
                uiManager.planetPriceText[5].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[5],false,false);
                uiManager.planetPriceText[6].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[6],false,false);
                if (projects.projectUnlockedBool[4] == true) //4th resource is Alloying (at resource index 35) give's new projects
                {
                    uiManager.planetObject[7].SetActive(true);
                    uiManager.planetObject[8].SetActive(true);
                    uiManager.planetObject[9].SetActive(true);
                    uiManager.planetPriceText[7].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[7],false,false);
                    uiManager.planetPriceText[8].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[8],false,false);
                    uiManager.planetPriceText[9].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[9],false,false);
                    if (projects.projectUnlockedBool[9] == true) //9th resource is EngineComponents (Orange Ore) gives new projects
                    {
                        uiManager.planetObject[10].SetActive(true);
                        uiManager.planetObject[11].SetActive(true);
                        uiManager.planetObject[12].SetActive(true);
                        uiManager.planetPriceText[10].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[10],false,false);
                        uiManager.planetPriceText[11].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[11],false,false);
                        uiManager.planetPriceText[12].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[12],false,false);
                        if (projects.projectUnlockedBool[10] == true) // i.e. consumer electronics
                        {
                            uiManager.planetObject[13].SetActive(true);
                            uiManager.planetObject[14].SetActive(true);
                            uiManager.planetObject[15].SetActive(true);
                            uiManager.planetPriceText[13].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[13],false,false);
                            uiManager.planetPriceText[14].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[14],false,false);
                            uiManager.planetPriceText[15].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[15],false,false);
                            if (projects.projectUnlockedBool[11] == true) // i.e. industrial electronics
                            {
                                uiManager.planetObject[16].SetActive(true);
                                uiManager.planetObject[17].SetActive(true);
                                uiManager.planetObject[18].SetActive(true);
                                uiManager.planetPriceText[16].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[16],false,false);
                                uiManager.planetPriceText[17].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[17],false,false);
                                uiManager.planetPriceText[18].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[18],false,false);

                                if (projects.projectUnlockedBool[26] == true) //i.e. essential industrial parts
                                {
                                    uiManager.planetObject[19].SetActive(true);
                                    uiManager.planetObject[20].SetActive(true);
                                    uiManager.planetObject[21].SetActive(true);
                                    uiManager.planetPriceText[19].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[19], false, false);
                                    uiManager.planetPriceText[20].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[20], false, false);
                                    uiManager.planetPriceText[21].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[21], false, false);

                                    if (projects.projectUnlockedBool[27] == true) //i.e. advanced industrial parts
                                    {
                                        uiManager.planetObject[22].SetActive(true);
                                        uiManager.planetObject[23].SetActive(true);
                                        uiManager.planetObject[24].SetActive(true);
                                        uiManager.planetPriceText[22].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[22], false, false);
                                        uiManager.planetPriceText[23].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[23], false, false);
                                        uiManager.planetPriceText[24].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[24], false, false);

                                        if (projects.projectUnlockedBool[28] == true) //i.e. industrial chips
                                        {
                                            uiManager.planetObject[25].SetActive(true);
                                            uiManager.planetObject[26].SetActive(true);
                                            uiManager.planetObject[27].SetActive(true);
                                            uiManager.planetPriceText[25].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[25], false, false);
                                            uiManager.planetPriceText[26].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[26], false, false);
                                            uiManager.planetPriceText[27].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[27], false, false);

                                            if (projects.projectUnlockedBool[29] == true) //i.e. supercomputer
                                            {
                                                uiManager.planetObject[28].SetActive(true);
                                                uiManager.planetObject[29].SetActive(true);
                                                uiManager.planetObject[30].SetActive(true);
                                                uiManager.planetPriceText[28].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[28], false, false);
                                                uiManager.planetPriceText[29].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[29], false, false);
                                                uiManager.planetPriceText[30].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[30], false, false);

                                                // Past the fixed chain, telescope projects 37 to 46
                                                // reveal the planets their research revealed
                                                // (Projects.Telescope10Unlock to Telescope19Unlock).
                                                int[] firstPlanetRevealed = { 31, 34, 37, 40, 43, 46, 49, 52, 55, 58 };
                                                // Unlike the nested chain, the ten telescope
                                                // projects are checked independently. Example: i =
                                                // 40 gives firstPlanetRevealed[3] = 40 and reveals
                                                // planets 40, 41 and 42, while i = 46 gives 58 and
                                                // reveals only 58 and 59. planetObject and
                                                // planetPriceText therefore need at least 60
                                                // entries.
                                                for(int i = 37; i <= 46; i += 1)
                                                {
                                                    if (projects.projectUnlockedBool[i] == true)
                                                    {
                                                        int p = firstPlanetRevealed[i - 37];
                                                        uiManager.planetObject[p].SetActive(true);
                                                        uiManager.planetObject[p+1].SetActive(true);
                                                        uiManager.planetPriceText[p].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[p], false, false);
                                                        uiManager.planetPriceText[p + 1].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[p + 1], false, false);
                                                        if (i < 46) // telescope 19 reveals two planets
                                                        {
                                                            uiManager.planetObject[p+2].SetActive(true);
                                                            uiManager.planetPriceText[p + 2].text = "$ " + Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[p + 2], false, false);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            //Smelting
            smelting.smeltersUnlocked = data.smeltersUnlocked;
            // The saved crafter count goes into the crafting component's smeltersUnlocked.
            crafting.smeltersUnlocked = data.craftersUnlocked;
            for (int i = 0; i < smelting.recipeUnlocked.Length; i++)
            {
                smelting.recipeUnlocked[i] = data.recipeUnlocked[i];
            }
            for (int i = 0; i < crafting.recipeUnlocked.Length; i++)
            {
                crafting.recipeUnlocked[i] = data.craftRecipeUnlocked[i];
            }
            // Ten slots of each machine kind, the same count as in Save.
            for (int i = 0; i < 10; i++)
            {
                smelting.recipeSelectedBool[i] = data.smeltRecipeSelectedBool[i];
                smelting.recipeNumber[i] = data.smeltRecipeNumber[i];
                smelting.smelterStartDate[i] = data.smelterStartDate[i];
                smelting.smelterEndDate[i] = data.smelterEndDate[i];
                smelting.timespanLeft[i] = data.smelterTimespanLeft[i];
                smelting.smelterOn[i] = data.smelterOn[i];

                crafting.recipeSelectedBool[i] = data.craftRecipeSelectedBool[i];
                crafting.recipeNumber[i] = data.craftRecipeNumber[i];
                crafting.smelterStartDate[i] = data.crafterStartDate[i];
                crafting.smelterEndDate[i] = data.crafterEndDate[i];
                crafting.timespanLeft[i] = data.crafterTimespanLeft[i];
                crafting.smelterOn[i] = data.crafterOn[i];
            }
            // Both initializations run only after every slot has been restored.
            smelting.SmeltingInitialization();
            crafting.CraftingInitialization();

            //Asteroids
            asteroid.asteroidsMined = data.asteroidsMined;
            asteroid.nextAsteroidSpawnDate = data.nextAsteroidSpawnDate;

            //Shipments
            for (int j = 0; j < 3; j++)
            {
                // The outer j picks one of three shipments and the inner i one of its three
                // ingredients.
                for (int i = 0; i < 3; i++)
                {
                    shipments.ingredient[j, i] = data.ingredient[j, i];
                    shipments.ingredientCountRequired[j, i] = data.ingredientCountRequired[j, i];
                }
                shipments.rawResourcesValue[j] = data.rawResourcesValue[j];
                shipments.shipmentValue[j] = data.shipmentValue[j];
                shipments.shipmentAvailable[j] = data.shipmentAvailable[j];
                shipments.shipmentUnlocked[j] = data.shipmentUnlocked[j];
                shipments.shipmentBonus[j] = data.shipmentBonus[j];
                shipments.nextShipmentAvailableDate[j] = data.nextShipmentAvailableDate[j];
            }
            shipments.shipmentsCompleted = data.shipmentsCompleted;
            shipments.cashEarnedFromShipments = data.cashEarnedFromShipments;

            //Achievements
            for (int i = 0; i < achievements.achievementTier.Length; i++)
            {
                achievements.achievementTier[i] = data.achievementTier[i];
            }
            // The stars are filled from the restored tiers before the achievements initialize.
            uiManager.achievementStarsFill();
            achievements.AchievementInitialization();

            //Settings
            music.musicMutedBool = data.musicMutedBool;
            // GameStartCheckIfMuted is called only when the restored setting is muted. The sound
            // check below works the same way.
            if(music.musicMutedBool == true)
            {
                music.GameStartCheckIfMuted();
            }
            sounds.soundMutedBool = data.soundMutedBool;
            if (sounds.soundMutedBool == true)
            {
                sounds.GameStartCheckIfMuted();
            }

            //Ads
            ads.lastAdWatchedDate = data.lastAdWatchedDate;
            ads.adsWatched = data.adsWatched;

            //Dialogue
            dialogue.tutorialCompleteBool1 = data.tutorialCompleteBool1;
            dialogue.tutorialCompleteBool2 = data.tutorialCompleteBool2;
            dialogue.tutorialCompleteBool3 = data.tutorialCompleteBool3;
            dialogue.tutorialCompleteBool4 = data.tutorialCompleteBool4;
            dialogue.tutorialCompleteBool5 = data.tutorialCompleteBool5;
            dialogue.tutorialCompleteBool6 = data.tutorialCompleteBool6;
            dialogue.tutorialCompleteBool7 = data.tutorialCompleteBool7;
            for (int i = 0; i < dialogue.dialogueShownSaveBool.Length; i++)
            {
                dialogue.dialogueShownSaveBool[i] = data.dialogueShownSavebool[i];
            }
            dialogue.DialogueInitialization();

            //Managers
            for (int i=0; i < managers.managerOwnedBool.Length; i++)
            {
                managers.managerLevel[i] = data.managerLevel[i];
                managers.managerOwnedBool[i] = data.managerOwnedBool[i];
                managers.managerClass[i] = data.managerClass[i];
                managers.managerPlanetInt[i] = data.managerPlanetInt[i];
                managers.managerActiveBool[i] = data.managerActiveBool[i];
                managers.managerName[i] = data.managerName[i];
                managers.managerFaceInt[i] = data.managerFaceInt[i];
                managers.manager2ndBuffInt[i] = data.manager2ndBuffInt[i];
            }
            managers.maxSlots = data.maxSlots;
            // Replaces the component's array with the deserialized one, so its length becomes the
            // saved length.
            managers.freeManagers = data.freeManagers;
            managers.managersPromoted = data.managersPromoted;
            managers.managersHiredTotal = data.managersHiredTotal;
            managers.managersHiredTotalTier1 = data.managersHiredTotalTier1;
            managers.managersHiredTotalTier2 = data.managersHiredTotalTier2;
            managers.managersHiredTotalTier3 = data.managersHiredTotalTier3;
            managers.highestLevelManagerOwnedOnce = data.highestLevelManagerOwnedOnce;

            //Planet Assignment
            for (int i=0; i < planets.planetUnlocked.Length; i++)
            {
                // Planet-side assignments are restored before ManagersInitialization, so that it
                // sees both the managers and where they are assigned.
                planets.managerAssignedBool[i] = data.managerAssignedBool[i];
                planets.managerAssignedInt[i] = data.managerAssignedInt[i];
            }
            managers.ManagersInitialization();

            //Colonize
            for (int i = 0; i < 60; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    colonize.ingredient[i, j] = data.colonizeIngredient[i, j];
                    colonize.ingredientCountRequired[i, j] = data.colonizeIngredientCountRequired[i, j];
                }
                
                colonize.mineBonusCount[i] = data.colonizeMineBonusCount[i];
                colonize.speedBonusCount[i] = data.colonizeSpeedBonusCount[i];
                colonize.cargoBonusCount[i] = data.colonizeCargoBonusCount[i];
                colonize.ingredientsRequired[i] = data.colonizeIngredientsRequired[i];
                colonize.requestReady[i] = data.colonizeRequestReady[i];
                colonize.rewardReady[i] = data.colonizeRewardReady[i];
            }
            colonize.colonizeUpgradeTotalCount = data.colonyUpgradeTotalCount;
            colonize.colonizeUpgradeThisGalaxyCount = data.colonyUpgradeThisGalaxyCount;
            colonize.ColonizeInitialization();

            //DailyGift
            dailyGift.dailyGiftsCollected = data.dailyGiftsCollected;
            dailyGift.dailyGiftDay = data.dailyGiftDay;
            dailyGift.dailyGiftLastCollectedTime = data.dailyGiftLastCollectedTime;

            //Rovers
            for (int i = 0; i < 3; i++)
            {
                rovers.roverScanningBool[i] = data.roverScanningBool[i];
                rovers.roverRewardReady[i] = data.roverRewardReady[i];
                rovers.roverScanStartTime[i] = data.roverScanStartTime[i];
                rovers.roverName[i] = data.roverName[i];
                rovers.roverDifficulty[i] = data.roverDifficulty[i];
                rovers.roverTimeRequired[i] = data.roverTimeRequired[i];
                rovers.roverMissionName[i] = data.roverMissionName[i];
                rovers.roverMissionDifficulty[i] = data.roverMissionDifficulty[i];
                rovers.roverMissionTimeRequired[i] = data.roverMissionTimeRequired[i];
                
                for (int j = 0; j < 3; j++)
                {
                    rovers.roverBonusInt[i, j] = data.roverBonusInt[i, j];
                    rovers.roverRewardChance[i, j] = data.roverRewardChance[i, j];
                    rovers.roverRewardAmount[i, j] = data.roverRewardAmount[i, j];
                    rovers.roverRewardWinBool[i, j] = data.roverRewardWinBool[i, j];
                    rovers.roverRewardWinPercent[i, j] = data.roverRewardWinPercent[i, j];

                    rovers.roverMissionBonusInt[i, j] = data.roverMissionBonusInt[i, j];
                    rovers.roverMissionRewardChance[i, j] = data.roverMissionRewardChance[i, j];
                    rovers.roverMissionRewardAmount[i, j] = data.roverMissionRewardAmount[i, j];
                }
            }
            rovers.roverMissionsCompleted = data.roverMissionsCompleted;
            rovers.RoversInitialization();

            //Notifications
            notifications.notificationsBool = data.notificationsBool;
            // The saved preference is applied, and then scheduled notifications are cancelled, the
            // same steps as on resume and in Reset.
            notifications.GameStartCheckNotificationsEnabled();
            notifications.CancelNotifications();

            //Market
            for (int j = 0; j < 2; j++)
            {
                market.marketChangesInt[j] = data.marketChangesInt[j];
                for (int i = 0; i < 4; i++)
                {
                    market.marketResourceInt[i, j] = data.marketResourceInt[i, j];
                    market.marketResourceDemandInt[i, j] = data.marketResourceDemandInt[i, j];
                }
            }
            market.marketCurrentEventStartTime = data.marketCurrentEventStartTime;

            //Tasks
            for (int i = 0; i < tasks.taskReady.Length; i++)
            {
                tasks.taskReady[i] = data.taskReady[i];
                tasks.taskComplete[i] = data.taskComplete[i];
                tasks.taskRewardClaimed[i] = data.taskRewardClaimed[i];
                tasks.taskCurrentProgress2[i] = data.taskCurrentProgress2[i];
                tasks.taskMaxProgress2[i] = data.taskMaxProgress2[i];
                tasks.taskRewardCashAmount2[i] = data.taskRewardCashAmount2[i];
            }
            tasks.newTaskAcknowledgedBool = data.newTaskAcknowledgedBool;
            tasks.TasksInitialization();

            //Challenge
            for (int i = 0; i < challenge.resourceBadges.Length; i++)
            {
                challenge.resourceBadges[i] = data.resourceBadges[i];
            }
            challenge.challengesCompleted = data.challengesCompleted;
            challenge.bestChallengeTier = data.bestChallengeTier;
            challenge.challengeActiveBool = data.challengeActiveBool;
            challenge.challengeRewardReady = data.challengeRewardReady;
            challenge.challengeEndTime= data.challengeEndTime;
            challenge.lastChallengeStartedTime = data.lastChallengeStartedTime;
            challenge.lastChallengeFinishedTime = data.lastChallengeFinishedTime;
            challenge.endGalaxyValue = data.challengeEndGalaxyValue;

            //Codes
            for (int i = 0; i < data.codeUsedBool.Length; i++)
            {
                // Bounded by the saved 80 entries, so codes.codeUsedBool must be at least that
                // long.
                codes.codeUsedBool[i] = data.codeUsedBool[i];
            }

            //Google Play
            achievements.googlePlayNoAutoSignIn = data.googlePlayNoAutoSignIn;

            //This Session
            if (dailyGift.dailyGiftsCollected > 0 && homebase.starterBundleUnlockedBool == false) //If dailyGiftsCollected>0 then it is not the first session
            {
                // A nonzero daily gift count marks a returning player, and the starter pack offer
                // is shown only if the bundle was not bought.
                homebase.startPackAdvertisementObject.SetActive(true);
            }

            //Extra
            homebase.batterySaverBool = data.batterySaverBool;
            homebase.ratedGameBool = data.ratedGameBool;

            // With every component restored, planet stats are recalculated and mining restarts,
            // then the UI, the market and resource values are set up, and the planet speed routine
            // is stopped and started again.
            planets.AllPlanetCalcs();
            planets.StartPlanetMineFunction();

            uiManager.Initialization();

            //Markets
            market.MarketInitialization();

            //Misc Setup
            homebase.CalculateResourceActualValueAllActive();

            planets.PlanetSpeedFunctionStop();
            planets.PlanetSpeedFunctionStart();

            //Idle Calcs
            oldDate = data.oldDate;
            // Set before IdleCalcs, so the resume callback that follows does not run the idle
            // calculation again.
            idleCalcFromSaveLoadBool = true;
            // IdleCalcs reads oldDate, trip times and boost state, all restored above, which is
            // why it comes last.
            IdleCalcs();
            
            

            // The loading screen is hidden here only on success. After a failed load, the backup
            // load (if it succeeds) or the new game that Reset starts hides it.
            loadingScreen.SetActive(false);

            file.Close();
        }
        catch
        {
            // file is null when File.Open itself threw, and then there is nothing to close.
            if (file != null)
            {
                file.Close();
            }
            Debug.Log("Load Error!");
            //For backup save on public test late July
            if(loadingBackupBool == false)
            {
                // With no backup file present, a new game starts, as when no save file exists.
                if (File.Exists(Application.persistentDataPath + "/playerInfoBackup.dat"))
                {
                    // The nested Load runs inside this catch. If it succeeds, it hides the loading
                    // screen and runs IdleCalcs itself.
                    LoadBackupSave();
                    Debug.Log("About to Load Backup Save From Error");
                }
                else
                {
                    Reset();
                }
            }
            else
            {
                loadErrorPanel.SetActive(true);
            }
           
        }
    }

    /// <summary>
    /// Starts a new game. It deletes the main save, returns every component to its starting values
    /// and reruns each initialization, then deletes the backup and redoes the planet, UI and market
    /// setup. Nothing is written here, so the first Save after it, from autosave, pause or quit,
    /// creates the new file. Unlike SellGalaxy, it also clears lifetime totals, prestige, beacon,
    /// managers, achievements, purchases, codes and settings.
    /// </summary>
    public void Reset()
    {
        DeleteSaveFile(); //This way if you quit after resetting without saving it you will start from scratch there too!

        //Prestige
        prestige.prestigeRewardsUnlocked = 0;
        // Prestige rewards, points and the sold-galaxy count go to zero. The galaxy history arrays
        // are left, and only galaxiesSold entries of them are ever saved.
        prestige.prestigePointsEarned = 0;
        prestige.galaxiesSold = 0;
        for (int i = 0; i < prestige.prestigeRewardUnlockedBool.Length; i++)
        {
            prestige.prestigeRewardUnlockedBool[i] = false;
            prestige.prestigeRewardLevel[i] = 0;
        }
        
        prestige.PrestigeInitialization();

        //boosts
        boosts.darkMatterSpentOnBoosts = 0;
        boosts.planetBoostActive = false;
        boosts.planetBoostSelectActive = false;
        // Planet, production and ad boost controls return to their idle look with buttons enabled
        // before BoostInitialization.
        boosts.selectPlanetToBoostTextObject.SetActive(false);
        uiManager.boostCostObject[2].SetActive(true);
        uiManager.planetBoostTimeTextObject.SetActive(false);
        
        uiManager.boostButton[2].interactable = true;
        uiManager.boostCostObject[3].SetActive(true);
        uiManager.productionBoostTimeTextObject.SetActive(false);
        uiManager.boostButton[3].interactable = true;
        uiManager.adBoostTimeTextObject.SetActive(false);
        boosts.adBoostAlwaysActiveTextObject.SetActive(false);
        uiManager.boostButton[4].interactable = true;
        boosts.adBoostTopRightButtonObject.SetActive(false);

        // All five boost kinds restart with zero used and zero free.
        for (int i = 0; i < 5; i++)
        {
            boosts.freeBoostsRemaining[i] = 0;
            boosts.boostsUsed[i] = 0;
        }
        boosts.productionBoostActive = false;
        boosts.adBoostActive = false;

        boosts.BoostInitialization();

        //Homebase
        homebase.cash = 180;
        // Cash is set to 180 on the line above, the same starting cash as SellGalaxy.
        homebase.darkMatter = 0;
        homebase.prestigeCurrency = 0;
        homebase.planetsUnlocked = 0;
        for (int i = 0; i < homebase.resourceCount.Length; i++)
        {
            homebase.resourceDiscovered[i] = false;
            homebase.resourceCount[i] = 0;
        }
        // Set after the loop cleared every flag, so resource 30 is the single discovered resource
        // at the start. SellGalaxy does the same.
        homebase.resourceDiscovered[30] = true;
        // Only the first founding date is stamped. The later entries keep their values.
        homebase.galaxyFoundedDate[0] = System.DateTime.Now;
        homebase.maxOreUnlocked = 0;
        homebase.maxAlloyUnlocked = 30;
        homebase.maxItemUnlocked = 70;

        // The once-reached maxima are reset only here. SellGalaxy leaves them.
        homebase.maxOreUnlockedOnce = 0;
        homebase.maxAlloyUnlockedOnce = 30;
        homebase.maxItemUnlockedOnce = 70;
        homebase.cashSpentOnPlanetUpgradesTotal = 0;
        homebase.projectsUnlockedValueTotalThisGalaxy = 0;
        homebase.colonizationValueTotalThisGalaxy = 0;
        for (int i = 0; i < homebase.resourceGatheredThisGalaxy.Length; i++)
        {
            homebase.resourceGatheredThisGalaxy[i] = 0;
            homebase.resourceGatheredTotal[i] = 0;
            homebase.resourceSoldTotal[i] = 0;
            homebase.resourceSoldThisGalaxy[i] = 0;
            homebase.resourceSoldValueTotal[i] = 0;
            homebase.resourceSoldValueThisGalaxy[i] = 0;
        }
        homebase.oresSoldValueTotal = 0;
        homebase.alloysSoldValueTotal = 0;
        homebase.itemsSoldValueTotal = 0;
        homebase.oresSoldValueTotalThisGalaxy = 0;
        homebase.alloysSoldValueTotalThisGalaxy = 0;
        homebase.itemsSoldValueTotalThisGalaxy = 0;
        homebase.HomebaseInitialization();

        // Resource tiles are disabled before planets and projects are reset.
        uiManager.DisableResourceTiles();

        //Planet Upgrades
        homebase.startPackAdvertisementObject.SetActive(false);
        // From planet 4 up, every planet is hidden and the unlocked ones are reset. Planets 0 to 3
        // are handled by the next loop and stay visible.
        for (int i = 4; i < planets.miningSpeedLevel.Length; i++)
        {
            uiManager.planetObject[i].SetActive(false);
            if(planets.planetUnlocked[i])
            {
                spaceships.shipSliderObject[i].SetActive(false);
                planets.miningSpeedLevel[i] = 1;
                planets.speedLevel[i] = 1;
                planets.cargoLevel[i] = 1;
                planets.planetUnlocked[i] = false;
                uiManager.planetUnlockPriceObject[i].SetActive(true);
                uiManager.planetPriceText[i].text = Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[i],false,false);
                planets.cashSpentOnPlanetUpgrades[i] = 0;
                uiManager.managerAssignedSpaceIconObject[i].SetActive(false);
            }
        }

        // Planets 0 to 3 are reset whether or not they were unlocked. They stay visible but
        // locked, with a grey space image and no ship slider.
        for (int i = 0; i < 4; i++)
        {
            planets.miningSpeedLevel[i] = 1;
            planets.speedLevel[i] = 1;
            planets.cargoLevel[i] = 1;
            planets.planetUnlocked[i] = false;
            uiManager.planetUnlockPriceObject[i].SetActive(true);
            uiManager.planetSpaceImage[i].color = uiManager.greyInactiveTextColor;
            spaceships.shipSliderObject[i].SetActive(false);
            planets.cashSpentOnPlanetUpgrades[i] = 0;
        }

        // Covers every planet by name count, locked or not. planetResourceCount,
        // resourceCountOnShip and resourcesPickedUpBool need at least that many rows.
        for (int i = 0; i < planets.planetName.Length; i++)
        {
            planets.planetResourceCount[i, 0] = 0;
            planets.planetResourceCount[i, 1] = 0;
            planets.planetResourceCount[i, 2] = 0;
            // Ore already on a ship is dropped with the galaxy, and the next trip picks up again.
            planets.resourceCountOnShip[i, 0] = 0;
            planets.resourceCountOnShip[i, 1] = 0;
            planets.resourceCountOnShip[i, 2] = 0;
            planets.resourcesPickedUpBool[i] = false;
        }

        // All three priority checkboxes are hidden.
        for (int i = 0; i < 3; i++)
        {
            uiManager.priorityCheckbox[i].SetActive(false);
        }
        planets.bestPlanetUnlocked = 0;
        // Unlike SellGalaxy, Reset also clears the best planet ever reached.
        planets.bestPlanetUnlockedEver = 0;
        // Every planet button becomes interactable again.
        for (int i = 0; i < planets.planetButton.Length; i++)
        {
            planets.planetButton[i].interactable = true;
        }
        planets.PlanetsInitialization();

        //Projects
        for (int i = 0; i < projects.projectAvailableBool.Length; i++)
        {
            projects.projectAvailableBool[i] = false;
            projects.projectUnlockedBool[i] = false;
        }
        projects.projectAvailableBool[3] = true; // This is the new game mining laser
        projects.projectUnlockedBool[3] = false;
        projects.projectUnlockedBool[12] = false;

        //Beacon
        beacon.tokens = 0;
        beacon.tokensSpent = 0;
        beacon.beaconUnlockedOnceBool = false;
        // Beacon levels and tokens survive SellGalaxy but not Reset.
        for(int i=0; i < beacon.clusterLevel.Length; i += 1)
        {
            beacon.clusterLevel[i] = 0;
            beacon.mineBonusLevel[i] = 0;
            beacon.speedBonusLevel[i] = 0;
            beacon.cargoBonusLevel[i] = 0;
        }
        beacon.BeaconInitialization();

        //Smelting
        smelting.smeltersUnlocked = 0;
        crafting.smeltersUnlocked = 0;
        // Recipe 0 is skipped by the loop and set true below, so each kind starts with one recipe
        // and one machine unlocked.
        for (int i = 1; i < smelting.recipeUnlocked.Length; i++)
        {
            smelting.recipeUnlocked[i] = false;
        }
        for (int i = 1; i < crafting.recipeUnlocked.Length; i++)
        {
            crafting.recipeUnlocked[i] = false;
        }
        for (int i = 0; i < 10; i++)
        {
            smelting.recipeSelectedBool[i] = false;
            smelting.smelterOn[i] = false;
            crafting.recipeSelectedBool[i] = false;
            crafting.smelterOn[i] = false;
        }
        smelting.recipeUnlocked[0] = true;
        smelting.smeltersUnlocked = 1;
        smelting.SmeltingInitialization();
        crafting.recipeUnlocked[0] = true;
        crafting.smeltersUnlocked = 1;
        crafting.CraftingInitialization();

        //Asteroids
        asteroid.asteroidsMined = 0;
        // All three asteroid objects are hidden, and the next spawn is due immediately.
        asteroid.asteroidObject[0].SetActive(false);
        asteroid.asteroidObject[1].SetActive(false);
        asteroid.asteroidObject[2].SetActive(false);
        asteroid.nextAsteroidSpawnDate = System.DateTime.Now;
        // Bottom bar button 1 starts disabled in a new game.
        uiManager.bottomBarButton[1].interactable = false;

        //Achievements
        for (int i = 0; i < achievements.achievementTier.Length; i++)
        {
            achievements.achievementTier[i] = 0;
        }
        achievements.achievementRewardAvailableDot.SetActive(false);
        achievements.AchievementInitialization();

        //Settings
        uiManager.musicMuteToggle.isOn = true;
        // Music and sound go back to playing with their toggles on. The reset and settings panels
        // close, and the loading screen is hidden because Reset can be the first path run at
        // startup.
        music.musicMutedBool = false;
        music.musicPlayer.mute = false;
        uiManager.soundMuteToggle.isOn = true;
        sounds.soundMutedBool = false;
        sounds.soundPlayer.mute = false;
        uiManager.ResetPanelClose();
        uiManager.CloseSettingsPanel();
        loadingScreen.SetActive(false);
        Debug.Log("Game Reset");

        //Ads
        ads.lastAdWatchedDate = System.DateTime.Now.AddSeconds(-2700);
        // lastAdWatchedDate above is set 2700 seconds back, so a new game starts with the last ad
        // already 45 minutes old.
        ads.adsWatched = 0;
        ads.adOpenButton.SetActive(false); 

        //Dialogue
        dialogue.tutorialCompleteBool1 = false;
        dialogue.tutorialCompleteBool2 = false;
        dialogue.tutorialCompleteBool3 = false;
        dialogue.tutorialCompleteBool4 = false;
        dialogue.tutorialCompleteBool5 = false;
        dialogue.tutorialCompleteBool6 = false;
        dialogue.tutorialCompleteBool7 = false;
        for (int i = 0; i < dialogue.dialogueShownSaveBool.Length; i++)
        {
            dialogue.dialogueShownSaveBool[i] = false;
        }
        dialogue.DialogueInitialization();

        //Rovers
        rovers.roverTopRightObject.SetActive(false);
        // Rover counts and scan and reward flags are cleared, then the rovers initialize and fresh
        // missions are generated.
        rovers.roversUnlocked = 0;
        rovers.roversAvailable = 0;

        for (int i = 0; i < 3; i++)
        {
            rovers.roverScanningBool[i] = false;
            rovers.roverRewardReady[i] = false;
        }
        rovers.roverMissionsCompleted = 0;
        rovers.RoversInitialization();
        rovers.MissionsRenew();

        //Managers
        for (int i=0; i<managers.managerOwnedBool.Length; i++)
        {
            // Ownership, levels, active flags and second buffs are cleared. Class, planet, name
            // and face values are left as they were.
            managers.managerLevel[i] = 0;
            managers.managerOwnedBool[i] = false;
            managers.managerActiveBool[i] = false;
            managers.manager2ndBuffInt[i] = 0;
        }
        // Manager slots go back to 2 and all free manager counts to zero.
        managers.maxSlots = 2;
        for (int i = 0; i < managers.freeManagers.Length; i++)
        {
            managers.freeManagers[i] = 0;
        }
        for (int i = 0; i < planets.planetUnlocked.Length; i++)
        {
            planets.managerAssignedBool[i] = false;
            planets.managerAssignedInt[i] = 0;
        }
        managers.managersPromoted = 0;
        managers.managersHiredTotal = 0;
        managers.managersHiredTotalTier1 = 0;
        managers.managersHiredTotalTier2 = 0;
        managers.managersHiredTotalTier3 = 0;
        managers.highestLevelManagerOwnedOnce = 0;

        managers.ManagersInitialization();

        //Colonize
        for (int i = 0; i < colonize.mineBonusCount.Length; i += 1)
        {
            
            // Only bonus counts and ready flags are cleared. Ingredient requests keep their
            // values.
            colonize.mineBonusCount[i] = 0;
            colonize.speedBonusCount[i] = 0;
            colonize.cargoBonusCount[i] = 0;
            colonize.requestReady[i] = false;
            colonize.rewardReady[i] = false;
        }
        colonize.colonizeUpgradeTotalCount = 0;
        colonize.colonizeUpgradeThisGalaxyCount = 0;
        colonize.colonizeAvailableRequests = 0;
        for (int i = 0; i < colonize.colonizePlanetIconObject.Length; i += 1)
        {
            colonize.colonizePlanetIconObject[i].SetActive(false);
        }
        colonize.ColonizeInitialization();

        //DailyGift
        dailyGift.dailyGiftsCollected = 0;
        // The daily gift cycle restarts at day 1, with the last collection time set to now.
        dailyGift.dailyGiftDay = 1;
        dailyGift.dailyGiftLastCollectedTime = System.DateTime.Now;

        //Notifications
        notifications.notificationsBool = true;
        // Notifications are switched on, then scheduled ones are cancelled, the same order as in
        // Load.
        notifications.GameStartCheckNotificationsEnabled();
        notifications.CancelNotifications();

        //Market
        market.MarketChangeCheckerStop();
        // The change checker is stopped before the market fields are zeroed.
        // marketResourceChangeBool is cleared over homebase.resourceDiscovered.Length entries, so
        // it needs at least that many.
        for (int i = 0; i < 2; i++)
        {
            market.marketChangesInt[i] = 0;
            for (int j = 0; j < 4; j++)
            {
                market.marketResourceBonusAmount[j, i] = 0;
                market.marketResourceDemandInt[j, i] = 0;
            }
        }
        for (int i = 0; i < homebase.resourceDiscovered.Length; i++)
        {
            market.marketResourceChangeBool[i] = false;
        }
        market.MarketChangeCheckerStop();
        uiManager.upperMarketButtonObject.SetActive(false);
        uiManager.dailyGiftButtonObject.SetActive(false);

        //Tasks
        for (int i = 0; i < tasks.taskReady.Length; i++)
        {
            tasks.taskReady[i] = false;
            tasks.taskComplete[i] = false;
            tasks.taskRewardClaimed[i] = false;
        }
        tasks.newTaskTextObject.SetActive(false);
        // Set together with hiding the new-task text above, so a new game starts without a
        // new-task marker.
        tasks.newTaskAcknowledgedBool = true;
        tasks.TasksInitialization();

        //Challenge
        for (int i = 0; i < challenge.resourceBadges.Length; i++)
        {
            // A badge object is hidden only where a badge had been earned, and then every badge
            // count is zeroed.
            if (challenge.resourceBadges[i] > 0)
            {
                challenge.resourceSummaryBadgeObject[i].SetActive(false);
            }
            challenge.resourceBadges[i] = 0;
        }
        challenge.challengesCompleted = 0;
        challenge.bestChallengeTier = 0; //At least until badges become partially savable, like the rest of stuff...
        challenge.challengeActiveBool = false;
        challenge.challengeRewardReady = false;
        // All three challenge times are set to the moment of reset.
        challenge.challengeEndTime = System.DateTime.Now;
        challenge.lastChallengeStartedTime = System.DateTime.Now;
        challenge.lastChallengeFinishedTime = System.DateTime.Now;
        challenge.endGalaxyValue = 0;
        challenge.challengeUpperButtonObject.SetActive(false);

        //Gemstore
        homebase.gemPurchaseCount1 = 0;
        homebase.gemPurchaseCount2 = 0;
        homebase.gemPurchaseCount3 = 0;
        homebase.gemPurchaseCount4 = 0;
        homebase.starterBundleUnlockedBool = false;
        homebase.epicBundleUnlockedBool = false;
        homebase.disableAdsUnlockedBool = false;
        homebase.PurchasesInitialization();

        //Codes
        for (int i = 0; i < codes.codeUsedBool.Length; i++)
        {
            codes.codeUsedBool[i] = false;
        }

        //Google Play
        achievements.googlePlayNoAutoSignIn = false;

        //Extra
        homebase.ratedGameBool = false;
        // Turning the saver off also restores the 60 frames per second that Awake uses when the
        // saver is off.
        if(homebase.batterySaverBool == true)
        {
            homebase.batterySaverBool = false;
            Application.targetFrameRate = 60;
        }

        //For backup save on public test late July//
        DeleteBackupSave(); 

        // The main and backup files are both gone at this point, so a restart before the next Save
        // finds no file and starts a new game again.
        planets.AllPlanetCalcs();
        planets.StartPlanetMineFunction();

        

        uiManager.Initialization();

        //Markets
        market.ResourceValuesBackToNormal();

        //Misc Setup
        planets.PlanetSpeedFunctionStop();
        planets.PlanetSpeedFunctionStart();
    }

    /// <summary>
    /// Starts a new galaxy while keeping long-term progress. Resources, planets, projects,
    /// smelting, this-galaxy statistics, manager assignments, colony bonuses and the market return
    /// to starting values. Lifetime totals, prestige, dark matter, beacon levels and tokens, owned
    /// managers, achievements, tasks and purchases are left. Nothing is saved here, and no galaxy
    /// count or history is changed in this method.
    /// </summary>
    public void SellGalaxy()
    {
        //Boosts
        boosts.planetBoostActive = false;
        // Planet boost flags are cleared, and the planet and production boost controls return to
        // their idle look. productionBoostActive and the ad boost are not changed here.
        boosts.planetBoostSelectActive = false;
        boosts.selectPlanetToBoostTextObject.SetActive(false);
        uiManager.boostCostObject[2].SetActive(true);
        uiManager.planetBoostTimeTextObject.SetActive(false);
        uiManager.boostButton[2].interactable = true;
        uiManager.boostCostObject[3].SetActive(true);
        uiManager.productionBoostTimeTextObject.SetActive(false);
        uiManager.boostButton[3].interactable = true;
        boosts.BoostInitialization();

        //Market
        uiManager.DisableResourceTiles(); // This needs to go before Homebase gets the cash value!

        //Homebase
        homebase.cash = 180;
        // Only the cash set above and this galaxy's values change. Dark matter and prestige
        // currency are kept.
        homebase.planetsUnlocked = 0;
        for (int i = 0; i < homebase.resourceCount.Length; i++)
        {
            homebase.resourceDiscovered[i] = false;
            homebase.resourceCount[i] = 0;
        }
        homebase.resourceDiscovered[30] = true; // IMPORTANT
        homebase.maxOreUnlocked = 0;
        homebase.maxAlloyUnlocked = 30;
        homebase.maxItemUnlocked = 70;
        homebase.cashSpentOnPlanetUpgradesTotal = 0;
        
        // Only this galaxy's statistics are cleared. The lifetime totals are kept.
        for (int i = 0; i < homebase.resourceGatheredThisGalaxy.Length; i++)
        {
            homebase.resourceGatheredThisGalaxy[i] = 0;
            homebase.resourceSoldThisGalaxy[i] = 0;
            homebase.resourceSoldValueThisGalaxy[i] = 0;
        }
        homebase.oresSoldValueTotalThisGalaxy = 0;
        homebase.alloysSoldValueTotalThisGalaxy = 0;
        homebase.itemsSoldValueTotalThisGalaxy = 0;
        homebase.projectsUnlockedValueTotalThisGalaxy = 0;
        homebase.colonizationValueTotalThisGalaxy = 0;
        homebase.HomebaseInitialization();

        //Planets and Spaceships
        for (int i = 0; i < uiManager.planetObject.Length; i++)
        {
            // Every planet object is hidden, and each unlocked planet is locked again with levels
            // 1, its price shown and its manager icon hidden. planets.planetUnlocked must be at
            // least as long as planetObject.
            uiManager.planetObject[i].SetActive(false);
            if (planets.planetUnlocked[i])
            {
                spaceships.shipSliderObject[i].SetActive(false);
                spaceships.shipObject[i].SetActive(true);
                spaceships.sliderBackgroundObject[i].SetActive(false);
                planets.miningSpeedLevel[i] = 1;
                planets.speedLevel[i] = 1;
                planets.cargoLevel[i] = 1;
                planets.planetUnlocked[i] = false;
                uiManager.planetUnlockPriceObject[i].SetActive(true);
                uiManager.planetPriceText[i].text = "$"+ Converter.Instance.GetNumberIntoString(planets.planetUnlockPrice[i],false,false);
                planets.cashSpentOnPlanetUpgrades[i] = 0;
                uiManager.managerAssignedSpaceIconObject[i].SetActive(false);
                uiManager.planetSpaceImage[i].color = uiManager.greyInactiveTextColor;
            }
            
        }
        // Planets 0 to 3 are then shown again, so a new galaxy starts with four locked planets
        // visible.
        for (int i = 0; i < 4; i++)
        {
            spaceships.shipObject[i].SetActive(true);
            spaceships.sliderBackgroundObject[i].SetActive(false);
            uiManager.planetObject[i].SetActive(true);
            uiManager.planetUnlockPriceObject[i].SetActive(true);
            uiManager.planetSpaceImage[i].color = uiManager.greyInactiveTextColor;
        }

        for (int i = 0; i < planets.planetName.Length; i++)
        {
            planets.planetResourceCount[i, 0] = 0;
            planets.planetResourceCount[i, 1] = 0;
            planets.planetResourceCount[i, 2] = 0;
            // Ore already on a ship is dropped with the galaxy, and the next trip picks up again.
            planets.resourceCountOnShip[i, 0] = 0;
            planets.resourceCountOnShip[i, 1] = 0;
            planets.resourceCountOnShip[i, 2] = 0;
            planets.resourcesPickedUpBool[i] = false;
        }
        
        for (int i = 0; i < 3; i++)
        {
            uiManager.priorityCheckbox[i].SetActive(false);
        }
        // bestPlanetUnlocked restarts at 0, while bestPlanetUnlockedEver is kept.
        planets.bestPlanetUnlocked = 0;
        planets.PlanetsInitialization();

        //Projects
        for (int i = 0; i < projects.projectAvailableBool.Length; i++)
        {
            projects.projectAvailableBool[i] = false;
            projects.projectUnlockedBool[i] = false;
        }
        projects.projectAvailableBool[3] = true; // this is the new game mining laser
        projects.projectUnlockedBool[3] = false;
        projects.projectUnlockedBool[12] = false;

        //Beacon
        beacon.beaconObject.SetActive(false);
        // Beacon levels and tokens stay, and only its object is hidden before it initializes
        // again.
        beacon.BeaconInitialization();

        //Smelting
        smelting.smeltersUnlocked = 0;
        crafting.smeltersUnlocked = 0;
        for (int i = 1; i < smelting.recipeUnlocked.Length; i++)
        {
            smelting.recipeUnlocked[i] = false;
        }
        for (int i = 1; i < crafting.recipeUnlocked.Length; i++)
        {
            crafting.recipeUnlocked[i] = false;
        }
        for (int i = 0; i < 10; i++)
        {
            smelting.recipeSelectedBool[i] = false;
            smelting.smelterOn[i] = false;
            crafting.recipeSelectedBool[i] = false;
            crafting.smelterOn[i] = false;
        }
        smelting.recipeUnlocked[0] = true;
        smelting.smeltersUnlocked = 1;
        smelting.SmeltingInitialization();
        crafting.recipeUnlocked[0] = true;
        crafting.smeltersUnlocked = 1;
        crafting.CraftingInitialization();

        //Asteroids
        asteroid.asteroidObject[0].SetActive(false);
        asteroid.asteroidObject[1].SetActive(false);
        asteroid.asteroidObject[2].SetActive(false);
        // The spawn routine is stopped and started again for the new galaxy.
        asteroid.AsteroidSpawnRoutineStopper();
        asteroid.AsteroidSpawnRoutineStarter();
        uiManager.bottomBarButton[1].interactable = false;

        // The ore panel opens, and after the loop below every bottom bar button is interactable.
        uiManager.oreSpecificPanel.SetActive(true);
        uiManager.alloySpecificPanel.SetActive(false);
        uiManager.itemSpecificPanel.SetActive(false);
        uiManager.orePanelOpenBool = true;
        for (int i = 0; i < uiManager.bottomBarButton.Length; i++)
        {
            uiManager.bottomBarButton[i].interactable = true;
        }

        //Ads
        ads.adOpenButton.SetActive(false); //If you die then quit there is no adverstisement boost but we do want to reset this for when we make a new galaxy


        //Managers
        for (int i = 0; i < managers.managerOwnedBool.Length; i++)
        {
            // Owned managers are kept but made inactive and unassigned from every planet. Their
            // stats and space icons are then recalculated.
            managers.managerActiveBool[i] = false;
        }
        for (int i = 0; i < planets.planetUnlocked.Length; i++)
        {
            planets.managerAssignedBool[i] = false;
            planets.managerAssignedInt[i] = 0;
        }
        managers.CalculateManagerStatsAll();
        managers.ManagerSpaceIconCheck();

        //Colonize
        for (int i = 0; i < colonize.mineBonusCount.Length; i += 1)
        {
            
            // This galaxy's colony bonuses and upgrade count are cleared. The lifetime upgrade
            // count is kept.
            colonize.mineBonusCount[i] = 0;
            colonize.speedBonusCount[i] = 0;
            colonize.cargoBonusCount[i] = 0;
            colonize.requestReady[i] = false;
            colonize.rewardReady[i] = false;
        }
        colonize.colonizeUpgradeThisGalaxyCount = 0;
        colonize.colonizeAvailableRequests = 0;
        for (int i = 0; i < colonize.colonizePlanetIconObject.Length; i += 1)
        {
            colonize.colonizePlanetIconObject[i].SetActive(false);
        }

        //Market
        market.MarketChangeCheckerStop();
        // Same market clearing as Reset, followed by restoring resource values to normal.
        for (int i = 0; i < 2; i++)
        {
            market.marketChangesInt[i] = 0;
            for (int j = 0; j < 4; j++)
            {
                market.marketResourceBonusAmount[j, i] = 0;
                market.marketResourceDemandInt[j, i] = 0;
            }
        }
        for (int i = 0; i < homebase.resourceDiscovered.Length; i++)
        {
            market.marketResourceChangeBool[i] = false;
        }
        market.MarketChangeCheckerStop();
        market.ResourceValuesBackToNormal();
        
        uiManager.upperMarketButtonObject.SetActive(false);
        // Max resources are recalculated before the planet calculations and the restart of mining.
        homebase.CalculateMaxResources();
        planets.AllPlanetCalcs();
        planets.StartPlanetMineFunction();

        uiManager.Initialization();
        
    }

    /// <summary>
    /// Unity calls this with true when the app goes to the background and with false when it
    /// returns. Going away saves, which stamps oldDate, and schedules a push notification. Coming
    /// back runs IdleCalcs against that stamp and cancels notifications, unless Load has just run
    /// IdleCalcs, in which case only the flag is cleared.
    /// </summary>
    public void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            if (idleCalcFromSaveLoadBool == false)
            { 
                IdleCalcs();
                notifications.CancelNotifications();
            }
            else
            {
                idleCalcFromSaveLoadBool = false;
            }

        }
        else
        {
            // This save sets oldDate, which the resume branch above measures from.
            Save();
            notifications.NewPushNotificationScheduled();
        }
    }

    /// <summary>
    /// Credits time away. It measures seconds since oldDate, chooses a reduction fraction, shows
    /// the welcome back screen, caps the time at homebase.maxIdleTime, ends a planet boost that ran
    /// out, and works out for each unlocked planet how many shipments arrived and how far the trip
    /// in progress has come. ResourceBalanceCalc and StartTrips then use those values. It is called
    /// from Load and from OnApplicationPause(false).
    /// </summary>
    public void IdleCalcs()
    {

        // Uses local clock time like Save. A clock moved backwards gives a negative span, which is
        // floored to zero below.
        currentDate = System.DateTime.Now;

        difference = currentDate.Subtract(oldDate);
        secondsSinceClose = (float)difference.TotalSeconds;


        if (secondsSinceClose < 0)
        {
            secondsSinceClose = 0;
            Debug.Log("Seconds since close was negative!");
        }

        // Example: 100 s away gives 0.25, 600 s gives 0.2 and 15 s gives 1. Exactly 300 s passes
        // neither of the first two tests and also gets 1.
        if (secondsSinceClose > 20f && secondsSinceClose < 300f) //must be less than the max idle time!!
        {
            idleReducerFraction = 0.25f;
        }
        else if (secondsSinceClose > 300f)
        {
            idleReducerFraction = 0.2f;
        }
        else
        {
            idleReducerFraction = 1;
        }

        // Time warp overrides the reduction with 0.7, whatever the time away.
        if(boosts.timeWarpActiveBool == true)
        {
            idleReducerFraction = 0.7f; 
        }

        // Runs before the cap below, so at this point secondsSinceClose still holds the uncapped
        // time away.
        uiManager.WelcomeBackFunction();

        // Example: with maxIdleTime at 7200 and 10000 s away, shipments are counted for 7200 s.
        if (secondsSinceClose > homebase.maxIdleTime)
        {
            secondsSinceClose = homebase.maxIdleTime;
        }

        // A planet boost that ran out while away is credited at its boosted rates by
        // ResourceBalanceCalc; the time away is counted at the normal rates, as after a load.
        if (boosts.planetBoostActive && System.DateTime.Now >= boosts.planetBoostStartDate.AddSeconds(300))
        {
            // A planet boost counts as over 300 seconds after it started. Its three multipliers go
            // back to 1, and the shared selection index is pointed at the boosted planet for the
            // SinglePlanetCalc call and then restored to the player's choice.
            boosts.boostMiningSpeedBonus[boosts.planetBoostedInt] = 1;
            boosts.boostShipSpeedBonus[boosts.planetBoostedInt] = 1;
            boosts.boostCargoBonus[boosts.planetBoostedInt] = 1;
            int selectedPlanet = IntSelect.planetSelectInt;
            IntSelect.planetSelectInt = boosts.planetBoostedInt;
            planets.SinglePlanetCalc();
            IntSelect.planetSelectInt = selectedPlanet;
        }

        for (int i = 0; i < planets.planetUnlocked.Length; i++)
        {
            // Only unlocked planets whose time away reaches the end of their current trip are
            // updated. Example: 100 s left on the trip, 400 s per full trip and 1000 s away give
            // floor(900 / 400) + 1 = 3 shipments, a remainder of 400 - 900 % 400 = 300 s, and a
            // progress fraction of 300 / 400 = 0.75.
            if (planets.planetUnlocked[i] && secondsSinceClose >= (float)planets.timespanToCompleteTripCurrent[i].TotalSeconds)
            {
                idleNumberOfPlanetShipments[i] = Mathf.Floor((secondsSinceClose - (float)planets.timespanToCompleteTripCurrent[i].TotalSeconds) / planets.secondsToCompleteTripTotal[i]) + 1; // The +1 is since there will be one shipment arriving when the currentTimer is < seconds since close
                // Seconds still to go on the trip in progress, counted from when the current trip
                // finished. Example: 300 - (1000 - 100) % 300 = 300 s, a trip that starts now.
                idleNumberOfPlanetShipmentsRemainder[i] = planets.secondsToCompleteTripTotal[i] - (secondsSinceClose - (float)planets.timespanToCompleteTripCurrent[i].TotalSeconds) % planets.secondsToCompleteTripTotal[i];
                // Fraction of the trip in progress still to go, above 0 up to 1, as StartTrips
                // reads it. Example: 300 / 300 = 1.
                idleProgressRemainder[i] = idleNumberOfPlanetShipmentsRemainder[i] / planets.secondsToCompleteTripTotal[i];

            }
        }
        
        // ResourceBalanceCalc runs first and StartTrips second. Both come after the per-planet
        // arrays and the reduction fraction have been set above.
        homebase.ResourceBalanceCalc();
        planets.StartTrips();

        
    }


}
