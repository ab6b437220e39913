/*
 * Tracks nine tiered in-game achievement categories and connects the game to Google Play Games
 * sign-in and achievement reporting. AchievementInitialization must run first: it fills the
 * requirement and reward tables, starts a five-second polling coroutine and initializes the Play
 * Games platform. Each poll copies totals from the other game systems into
 * achievementCurrentValue, compares each total against the requirement for that category's current
 * tier, and shows or hides the notification dot. Claiming pays dark matter into homebase for the
 * selected category and advances its tier. The Google Play methods keep the sign-in panel text and
 * the no-auto-sign-in flag matched to the authentication state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames;

public class Achievements : MonoBehaviour
{
    public Homebase homebase;
    public Planets planets;
    public UIManager uiManager;
    public Asteroid asteroid;
    public Smelting smelting;
    public Crafting crafting;
    public Shipments shipments;
    public Sounds sounds;
    public Colonize colonize;
    public Managers managers;
    public Boosts boosts;
    public Rovers rovers;
    public Prestige prestige;
    public Projects projects;


    //Achievement progress variables
    public float[] achievementCurrentValue;
    /// <summary>
    /// Number of tiers already claimed per category, from 0 to 7. It also serves as the column
    /// index into achievementRequirement and achievementReward, so 7 means every tier of that
    /// category is done.
    /// </summary>
    public int[] achievementTier;

    public float achievementProgress;
    /// <summary>
    /// Set to true by AchievementCheck once a category's current value reaches its next
    /// requirement. This array, achievementCurrentValue and achievementTier must each hold at least
    /// nine entries, because the check indexes categories 0 to 8.
    /// </summary>
    public bool[] achievementRewardAvailable;

    /// <summary>
    /// Rebuilt on every AchievementCheck. It becomes true if any category has a claimable tier, and
    /// it drives achievementRewardAvailableDot.
    /// </summary>
    public bool achievementRewardAvailableIndicator;

    public GameObject achievementRewardAvailableDot;

    //Achievement requirements variables
    public float[,] achievementRequirement = new float[10, 7];
    public int[,] achievementReward = new int[10, 7];

    public bool googlePlayPanelOpen;
    public bool googlePlayServicesInitiated;
    /// <summary>
    /// Blocks automatic sign-in once the user has signed out, a sign-in attempt has failed, or the
    /// panel has seen an unauthenticated state. SignIn honours it and SignInManual ignores it.
    /// </summary>
    public bool googlePlayNoAutoSignIn;
    public Text googlePlaySignInText;
    public Text googleSignInButtonText;
    public Button googleAchievementButton;
    public GameObject googlePlayPanel;
    public GameObject googlePlayButtonObject;

    //Achievement menu gameobjects
    public GameObject achievementsPanel;
    public Slider[] achievementProgressSlider;
    public Text[] achievementProgressText;
    public Button[] achievementRewardClaimButton;
    public Text[] achievementRewardText;
    public Image[] achievementStarImage0;
    public Image[] achievementStarImage1;
    public Image[] achievementStarImage2;
    public Image[] achievementStarImage3;
    public Image[] achievementStarImage4;
    public Image[] achievementStarImage5;
    public Image[] achievementStarImage6;
    public Image[] achievementStarImage7;
    public Image[] achievementStarImage8;
    public Image[] achievementStarImage9;
    public GameObject[] achievementCompleteCoverObject;

    /// <summary>
    /// A single cached wait object that AchievementChecker yields every cycle, so the poll runs
    /// roughly every five seconds.
    /// </summary>
    public WaitForSeconds refreshTimer = new WaitForSeconds(5.0f);



    /// <summary>
    /// Must run before any check or claim, because until it runs both tables are all zeros and
    /// every category would look complete. Each row's requirements rise tier by tier, and every row
    /// pays 5 to 11 dark matter across its seven tiers.
    /// </summary>
    public void AchievementInitialization()
    {
        //Destructive Tier 1-7
        achievementRequirement[0, 0] = 4;
        achievementRequirement[0, 1] = 10;
        achievementRequirement[0, 2] = 20;
        achievementRequirement[0, 3] = 30;
        achievementRequirement[0, 4] = 40;
        achievementRequirement[0, 5] = 50;
        achievementRequirement[0, 6] = 60;

        achievementReward[0, 0] = 5;
        achievementReward[0, 1] = 6;
        achievementReward[0, 2] = 7;
        achievementReward[0, 3] = 8;
        achievementReward[0, 4] = 9;
        achievementReward[0, 5] = 10;
        achievementReward[0, 6] = 11;

        //Size Tier 1-7
        achievementRequirement[1, 0] = 10000;
        achievementRequirement[1, 1] = 250000;
        achievementRequirement[1, 2] = 25000000;
        achievementRequirement[1, 3] = 1000000000;
        achievementRequirement[1, 4] = 100000000000;
        achievementRequirement[1, 5] = 10000000000000;
        achievementRequirement[1, 6] = 1000000000000000;

        achievementReward[1, 0] = 5;
        achievementReward[1, 1] = 6;
        achievementReward[1, 2] = 7;
        achievementReward[1, 3] = 8;
        achievementReward[1, 4] = 9;
        achievementReward[1, 5] = 10;
        achievementReward[1, 6] = 11;

        //Colonize Tier 1-7
        achievementRequirement[2, 0] = 5;
        achievementRequirement[2, 1] = 25;
        achievementRequirement[2, 2] = 100;
        achievementRequirement[2, 3] = 250;
        achievementRequirement[2, 4] = 500;
        achievementRequirement[2, 5] = 1000;
        achievementRequirement[2, 6] = 2000;

        achievementReward[2, 0] = 5;
        achievementReward[2, 1] = 6;
        achievementReward[2, 2] = 7;
        achievementReward[2, 3] = 8;
        achievementReward[2, 4] = 9;
        achievementReward[2, 5] = 10;
        achievementReward[2, 6] = 11;

        //Shipments Tier 1-7
        achievementRequirement[3, 0] = 5;
        achievementRequirement[3, 1] = 25;
        achievementRequirement[3, 2] = 50;
        achievementRequirement[3, 3] = 100;
        achievementRequirement[3, 4] = 500;
        achievementRequirement[3, 5] = 1000;
        achievementRequirement[3, 6] = 2500;

        achievementReward[3, 0] = 5;
        achievementReward[3, 1] = 6;
        achievementReward[3, 2] = 7;
        achievementReward[3, 3] = 8;
        achievementReward[3, 4] = 9;
        achievementReward[3, 5] = 10;
        achievementReward[3, 6] = 11;

        //Instant Tier 1-7
        achievementRequirement[4, 0] = 1;
        achievementRequirement[4, 1] = 5;
        achievementRequirement[4, 2] = 10;
        achievementRequirement[4, 3] = 25;
        achievementRequirement[4, 4] = 50;
        achievementRequirement[4, 5] = 100;
        achievementRequirement[4, 6] = 250;

        achievementReward[4, 0] = 5;
        achievementReward[4, 1] = 6;
        achievementReward[4, 2] = 7;
        achievementReward[4, 3] = 8;
        achievementReward[4, 4] = 9;
        achievementReward[4, 5] = 10;
        achievementReward[4, 6] = 11;

        //Boosts Tier 1-7
        achievementRequirement[5, 0] = 3;
        achievementRequirement[5, 1] = 10;
        achievementRequirement[5, 2] = 25;
        achievementRequirement[5, 3] = 50;
        achievementRequirement[5, 4] = 100;
        achievementRequirement[5, 5] = 250;
        achievementRequirement[5, 6] = 500;

        achievementReward[5, 0] = 5;
        achievementReward[5, 1] = 6;
        achievementReward[5, 2] = 7;
        achievementReward[5, 3] = 8;
        achievementReward[5, 4] = 9;
        achievementReward[5, 5] = 10;
        achievementReward[5, 6] = 11;

        //Rover Tier 1-7
        achievementRequirement[6, 0] = 1;
        achievementRequirement[6, 1] = 5;
        achievementRequirement[6, 2] = 10;
        achievementRequirement[6, 3] = 25;
        achievementRequirement[6, 4] = 50;
        achievementRequirement[6, 5] = 100;
        achievementRequirement[6, 6] = 200;

        achievementReward[6, 0] = 5;
        achievementReward[6, 1] = 6;
        achievementReward[6, 2] = 7;
        achievementReward[6, 3] = 8;
        achievementReward[6, 4] = 9;
        achievementReward[6, 5] = 10;
        achievementReward[6, 6] = 11;

        //Galaxies Sold Tier 1-7
        achievementRequirement[7, 0] = 1;
        achievementRequirement[7, 1] = 3;
        achievementRequirement[7, 2] = 5;
        achievementRequirement[7, 3] = 10;
        achievementRequirement[7, 4] = 15;
        achievementRequirement[7, 5] = 25;
        achievementRequirement[7, 6] = 50;

        achievementReward[7, 0] = 5;
        achievementReward[7, 1] = 6;
        achievementReward[7, 2] = 7;
        achievementReward[7, 3] = 8;
        achievementReward[7, 4] = 9;
        achievementReward[7, 5] = 10;
        achievementReward[7, 6] = 11;

        //Prestige Reward Upgrades Tier 1-7
        achievementRequirement[8, 0] = 10;
        achievementRequirement[8, 1] = 25;
        achievementRequirement[8, 2] = 50;
        achievementRequirement[8, 3] = 100;
        achievementRequirement[8, 4] = 250;
        achievementRequirement[8, 5] = 500;
        achievementRequirement[8, 6] = 1000;

        achievementReward[8, 0] = 5;
        achievementReward[8, 1] = 6;
        achievementReward[8, 2] = 7;
        achievementReward[8, 3] = 8;
        achievementReward[8, 4] = 9;
        achievementReward[8, 5] = 10;
        achievementReward[8, 6] = 11;

        // Polling starts only after the tables are filled, so the first AchievementCheck already
        // compares against real requirements.
        StartCoroutine("AchievementChecker");
        InitiateGooglePlayServices();
    }

    /// <summary>
    /// The initiated flag keeps the configure, initialize and activate sequence to a single run,
    /// even if this method is called again.
    /// </summary>
    public void InitiateGooglePlayServices()
    {
        if (googlePlayServicesInitiated == false)
        {
            PlayGamesClientConfiguration config = new
                PlayGamesClientConfiguration.Builder()
                .Build();

            PlayGamesPlatform.DebugLogEnabled = true;
            PlayGamesPlatform.InitializeInstance(config);
            // Activate makes Play Games the active Social platform, which is why other methods can
            // read Social.localUser.
            PlayGamesPlatform.Activate();

            if (googlePlayNoAutoSignIn == false)
            {
                SignIn();
            }

            googlePlayServicesInitiated = true;
        }
    }

    /// <summary>
    /// Starts an authentication attempt only when auto sign-in is allowed and nobody is signed in
    /// yet. SignInCallback updates the panel text when the attempt finishes.
    /// </summary>
    public void SignIn()
    {
        if (googlePlayNoAutoSignIn == false && PlayGamesPlatform.Instance.localUser.authenticated == false)
        {
            PlayGamesPlatform.Instance.Authenticate(SignInCallback, false);
            googlePlayNoAutoSignIn = false;
        }
    }

    /// <summary>
    /// Wired as a toggle. When signed out it attempts sign-in and re-enables auto sign-in. When
    /// signed in it signs out and sets the flag, so later SignIn calls stay inactive until the user
    /// signs in manually again.
    /// </summary>
    public void SignInManual()
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated == false)
        {
            PlayGamesPlatform.Instance.Authenticate(SignInCallback, false);
            googlePlayNoAutoSignIn = false;
        }

        else
        {
            PlayGamesPlatform.Instance.SignOut();

            googlePlayNoAutoSignIn = true;
            googleSignInButtonText.text = "Sign In";
            googlePlaySignInText.text = "Not signed in";
        }
    }

    /// <summary>
    /// Polled once a second while the panel is open. Whenever the user is unauthenticated it sets
    /// googlePlayNoAutoSignIn, so simply viewing the panel in that state suppresses future
    /// automatic sign-in.
    /// </summary>
    public void GooglePlayGamesPanelUpdate()
    {
        if (PlayGamesPlatform.Instance.localUser.authenticated == false)
        {
            googleAchievementButton.interactable = false;

            googleSignInButtonText.text = "Sign In";
            googlePlaySignInText.text = "Not signed in";

            googlePlayNoAutoSignIn = true;
        }
        else
        {
            googleAchievementButton.interactable = true;

            googleSignInButtonText.text = "Sign Out";
            googlePlaySignInText.text = "Signed in as: " + Social.localUser.userName;

            googlePlayNoAutoSignIn = false;
        }
    }

    /// <summary>
    /// Only a failed attempt changes the auto-sign-in flag. A success leaves it as SignIn or
    /// SignInManual already set it.
    /// </summary>
    public void SignInCallback(bool success)
    {
        if (success)
        {
            googleSignInButtonText.text = "Sign Out";
            googlePlaySignInText.text = "Signed in as: " + Social.localUser.userName;
        }
        else
        {
            googleSignInButtonText.text = "Sign In";
            googlePlaySignInText.text = "Not signed in";
            googlePlayNoAutoSignIn = true;
        }
    }

    public void GooglePlayPanelOpen()
    {
        googlePlayPanel.SetActive(true);
        googlePlayPanelOpen = true;
        StartCoroutine("GooglePlayPanelFunction");
    }

    /// <summary>
    /// Each pass checks googlePlayPanelOpen, so after GooglePlayPanelClose the loop ends on its
    /// next wake, up to one second later.
    /// </summary>
    public IEnumerator GooglePlayPanelFunction()
    {
        while (googlePlayPanelOpen)
        {
            GooglePlayGamesPanelUpdate();
            yield return new WaitForSeconds(1);
        }
    }

    public void GooglePlayPanelClose()
    {
        googlePlayPanel.SetActive(false);
        googlePlayPanelOpen = false;
    }



    /// <summary>
    /// Runs until this component's coroutines are stopped. Each cycle does a full AchievementCheck
    /// and then waits on refreshTimer.
    /// </summary>
    public IEnumerator AchievementChecker()
    {
        while (true)
        {
            AchievementCheck();
            yield return refreshTimer;

        }
    }

    /// <summary>
    /// The dot indicator is reset first, so it stays on only if some category qualifies in this
    /// pass.
    /// </summary>
    public void AchievementCheck()
    {
        achievementRewardAvailableIndicator = false;

        //Destructive Achievements
        achievementCurrentValue[0] = planets.bestPlanetUnlockedEver;

        // The galaxy total is recalculated before it is read, so category 1 compares against a
        // fresh value and not against the last stored one.
        homebase.CalculateGalaxyTotalValue();
        achievementCurrentValue[1] = homebase.galaxyTotalValue;

        achievementCurrentValue[2] = asteroid.asteroidsMined;

        achievementCurrentValue[3] = shipments.shipmentsCompleted;

        achievementCurrentValue[4] = colonize.colonizeUpgradeTotalCount;

        // Refreshes boostsUsedTotal before it is copied, for the same reason as the galaxy total.
        boosts.BoostsUsedTotalCalc();
        achievementCurrentValue[5] = boosts.boostsUsedTotal;

        achievementCurrentValue[6] = rovers.roverMissionsCompleted;

        achievementCurrentValue[7] = prestige.galaxiesSold;

        achievementCurrentValue[8] = prestige.prestigeRewardUpgradesPurchased;

        for (int i = 0; i < 9; i++)
        {
            // The tier check comes first and short-circuits the comparison, so a category at tier
            // 7 never indexes column 7, which is out of range. For example, with
            // achievementTier[0] = 2, a bestPlanetUnlockedEver of 20 meets
            // achievementRequirement[0, 2] = 20 and makes that reward claimable.
            if (achievementTier[i] < 7 && achievementCurrentValue[i] >= achievementRequirement[i, achievementTier[i]])
            {
                achievementRewardAvailable[i] = true;
                achievementRewardAvailableIndicator = true;
            }
        }

        if (achievementRewardAvailableIndicator)
        {
            achievementRewardAvailableDot.SetActive(true);
        }
        else
            achievementRewardAvailableDot.SetActive(false);

    }

    /// <summary>
    /// Claims for the category stored in IntSelect.achievementSelectInt. The caller is responsible
    /// for that category actually having a reward available.
    /// </summary>
    public void ClaimAchievementReward()
    {
        sounds.Sound0();

        // The reward is read before the tier is increased, so it matches the tier just completed.
        // With tier 2 in category 0, this adds achievementReward[0, 2] = 7 dark matter, and the
        // tier then becomes 3, whose requirement is 30.
        homebase.darkMatter += achievementReward[IntSelect.achievementSelectInt, achievementTier[IntSelect.achievementSelectInt]];
        uiManager.DarkMatterUpdate();

        achievementTier[IntSelect.achievementSelectInt] += 1;
        // Re-checking at once recomputes the dot for the new tier, so it does not wait up to five
        // seconds for the next poll.
        AchievementCheck();

        uiManager.AchievementPanelUpdateOnce();
        uiManager.achievementStarsFill();

    }

    /// <summary>
    /// Does nothing unless a user is signed in. Each reported condition sends 100 percent progress,
    /// which fully unlocks that Play Games achievement. Reports are sent again on every call while
    /// the condition holds, and each callback only logs the result.
    /// </summary>
    public void GooglePlayAchievementsCheck()
    {
        if (Social.localUser.authenticated)
        {
            // Each entry in projectUnlockedBool is tied to one achievement ID by its fixed index,
            // so changing the project order changes which achievement gets unlocked.
            if (projects.projectUnlockedBool[15])
            {
                PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_PEACEMAKER", 100.0f, (bool success) => { Debug.Log("Delegation " + success); });
            }

            if (projects.projectUnlockedBool[0])
            {
                PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_PROCESSOR", 100.0f, (bool success) => { Debug.Log("1000 Deg C " + success); });
            }

            if (projects.projectUnlockedBool[1])
            {
                PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_GROWING_GALAXY", 100.0f, (bool success) => { Debug.Log("Growing Galaxy " + success); });
            }

            if (projects.projectUnlockedBool[11])
            {
                PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_VAST_GALAXY", 100.0f, (bool success) => { Debug.Log("Vast Galaxy " + success); });
            }

            if (projects.projectUnlockedBool[29])
            {
                PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_MASSIVE_GALAXY", 100.0f, (bool success) => { Debug.Log("Massive Galaxy " + success); });
            }

            if (projects.projectUnlockedBool[2])
            {
                PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_CRAFTER", 100.0f, (bool success) => { Debug.Log("Crafter " + success); });
            }

            // Reported once at least one manager has been promoted.
            if (managers.managersPromoted > 0)
            {
                PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_MOVING_ON_UP", 100.0f, (bool success) => { Debug.Log("Moving On Up " + success); });
            }

        }

    }

    /// <summary>
    /// Opens the Play Games achievements screen only on Android with an authenticated user.
    /// Everywhere else it does nothing, apart from logging the not-signed-in case.
    /// </summary>
    public void ShowGoogleAchievements()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (PlayGamesPlatform.Instance.localUser.authenticated)
            {
                PlayGamesPlatform.Instance.ShowAchievementsUI();
            }

            else
            {
                Debug.Log("Cannot show Achievements, not logged in");
            }
        }
    }

}
