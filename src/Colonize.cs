/*
 * Runs a per-planet colony request cycle. Once the project at index 21 is unlocked, a planet whose
 * total level reaches a threshold gets a request for two to four randomly picked resources, with
 * counts scaled from its mining-speed upgrade base cost and its colony level. A coroutine checks
 * stock against every open request each three seconds and recolors the planet icons and the
 * upgrade button. Paying a request moves the planet from request to reward, and picking a reward
 * raises a bonus count, frees the slot and rescans all planets. Most methods act on the planet
 * index in the shared field p, so callers set p, or IntSelect.planetSelectInt for button handlers,
 * before calling them.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class Colonize : MonoBehaviour
{
    public Homebase homebase;
    public Planets planets;
    public Smelting smelting;
    public Crafting crafting;
    public Projects projects;
    public Sounds sounds;
    public Boosts boosts;
    public Shipments shipments;
    public Achievements achievements;
    public SaveLoad saveLoad;
    public Rovers rovers;
    public Managers managers;
    public UIManager uiManager;
    public Prestige prestige;

    /// <summary>
    /// Colony level per planet, always rebuilt by ColonyLevelCalc as the sum of the three bonus
    /// counts below.
    /// </summary>
    public int[] planetColonyLevel;
    /// <summary>
    /// Highest colony level the planet's total level currently allows, written by
    /// ColonizeAvailableCheck; 0 below total level 5 and from 225 up.
    /// </summary>
    public int[] planetColonyLevelAvailable;
    /// <summary>
    /// Number of mining-speed rewards picked on each planet; this and the next two arrays add up to
    /// planetColonyLevel.
    /// </summary>
    public int[] mineBonusCount;
    public int[] speedBonusCount;
    public int[] cargoBonusCount;
    /// <summary>
    /// Each entry is a resource index into the homebase resource arrays; only the first
    /// ingredientsRequired[p] slots of a row belong to the current request.
    /// </summary>
    public int[,] ingredient = new int[60, 4]; //Planet ID, ingredient int increment
    /// <summary>
    /// How many ingredient slots the planet's current request uses, from 2 to 4, set by
    /// IngredientsPicker.
    /// </summary>
    public int[] ingredientsRequired;
    public float[,] ingredientCountRequired = new float[60, 4]; //Planet ID, ingredient int increment
    /// <summary>
    /// requestReady is true while a request waits for resources, and rewardReady is true after it
    /// is paid until a reward is picked. Either flag makes the planet hold one of the
    /// colonizeAvailableRequests slots.
    /// </summary>
    public bool[] requestReady;
    public bool[] rewardReady;
    public int colonizeUpgradeThisGalaxyCount;
    public int colonizeUpgradeTotalCount;

    /// <summary>
    /// Scratch value written by NewRequest for the planet in p and read right away to size the
    /// ingredient counts.
    /// </summary>
    public float resourceValueTarget;
    public float[] resourceValueActual;

    /// <summary>
    /// Shared planet index that ColonyLevelCalc, ColonizeAvailableCheck, NewRequest,
    /// IngredientsPicker and ColonyResourceRequirementCheck read, so each caller must set it just
    /// before the call.
    /// </summary>
    public int p;

    /// <summary>
    /// Count of planets with a request or a reward pending, checked against the max of 3, 4 or 5
    /// set at initialization.
    /// </summary>
    public int colonizeAvailableRequests;
    public int colonizeAvailableRequestsMax;

    /// <summary>
    /// One WaitForSeconds instance yielded on every pass of the checker coroutine, so no new wait
    /// object is made each cycle.
    /// </summary>
    public WaitForSeconds timer = new WaitForSeconds(3.0f);

    public GameObject colonizePanel;
    public bool colonizePanelOpenBool;

    public Image colonizePlanetImage;
    public Text colonizePlanetName;
    public Text colonizePlanetLevel;
    public GameObject[] colonizeResourceTile;
    public Text[] colonizeResourceText;
    public Image[] colonizeResourceImage;
    public Button colonizeButton;

    public GameObject colonizeResourcePanel; //Shows colonize request left side
    public GameObject colonizeRewardPanel; //Shows colonize Reward right side
    public GameObject colonizeNotReadyTextObject;

    public Text colonizePlanetLevelRequirementText;

    public GameObject[] colonizePlanetIconObject;
    public Image[] colonizePlanetIconImage;

    public Text colonizePanelMineSpeedBonusText;
    public Text colonizeShipSpeedBonusText;
    public Text colonizeCargoBonusText;

    public GameObject planetPanelColonizeButtonObject;
    public bool colonizePanelOpenFromPlanetPanelBool;


    /// <summary>
    /// Run at load. It sets the slot cap, then, if colonization is unlocked, rebuilds planet and
    /// colony levels from saved counts, recounts the occupied slots from the saved flags, fills
    /// free slots, and starts the checker coroutine.
    /// </summary>
    public void ColonizeInitialization()
    {
        // Project 31 is tested first so the larger cap wins when both projects are unlocked.
        if (projects.projectUnlockedBool[31])
        {
            colonizeAvailableRequestsMax = 5;
        }
        else if (projects.projectUnlockedBool[30])
        {
            colonizeAvailableRequestsMax = 4;
        }
        else
        {
            colonizeAvailableRequestsMax = 3;
        }

        // Do this to unlock up to current best unlocked planet
        if (projects.projectUnlockedBool[21])
        {
            // Inclusive bound, so the best unlocked planet is included.
            for (int i = 0; i <= planets.bestPlanetUnlocked; i++)
            {
                // ColonyLevelCalc reads p, and CalculatePlanetLevel takes its planet from
                // planets.c, so both are set before the calls.
                p = i;
                // At load the planet levels are not counted yet, and the request check below
                // reads them.
                planets.c = i;
                planets.CalculatePlanetLevel();

                ColonyLevelCalc();
            }

            // The count must be rebuilt from the saved flags before the cap test below, or the
            // test would compare a stale value.
            CalculateColonyRequests();

            if (colonizeAvailableRequests < colonizeAvailableRequestsMax)
            {
                ColonizeAvailableCheckAll();
            }

            // Started by string name so ColonyResourceRequirementCheckFunctionStopper can stop it
            // with the same string.
            StartCoroutine("ColonyResourceRequirementCheckFunction");
        }
    }

    public void ColonizeAvailableCheckAll()
    {
        // Runs from 0 up to but not including planetsUnlocked, and sets p for each planet before
        // the check.
        for (int i = 0; i < homebase.planetsUnlocked; i++)
        {
            p = i;
            ColonizeAvailableCheck();
        }
    }

    public void ColonizeAvailableCheck()
    {
        //Make sure colonize is unlocked
        if (projects.projectUnlockedBool[21]
            && planets.planetUnlocked[p])
        {
            // Colony level is refreshed first, because the comparison below reads it.
            ColonyLevelCalc();

            // Find which level is available based on total level of planet, level being bonuses
            if (planets.planetTotalLevel[p] >= 5 && planets.planetTotalLevel[p] < 50)
            {
                // Example: a total level of 80 falls in the 75 to 99 band and gives level 3. The
                // bands are 5 to 49, 50 to 74, then 25 wide up to 125, then 20 wide up to 225.
                planetColonyLevelAvailable[p] = 1;
            }
            else if (planets.planetTotalLevel[p] >= 50 && planets.planetTotalLevel[p] < 75)
            {
                planetColonyLevelAvailable[p] = 2;
            }
            else if (planets.planetTotalLevel[p] >= 75 && planets.planetTotalLevel[p] < 100)
            {
                planetColonyLevelAvailable[p] = 3;
            }
            else if (planets.planetTotalLevel[p] >= 100 && planets.planetTotalLevel[p] < 125)
            {
                planetColonyLevelAvailable[p] = 4;
            }
            else if (planets.planetTotalLevel[p] >= 125 && planets.planetTotalLevel[p] < 145)
            {
                planetColonyLevelAvailable[p] = 5;
            }
            else if (planets.planetTotalLevel[p] >= 145 && planets.planetTotalLevel[p] < 165)
            {
                planetColonyLevelAvailable[p] = 6;
            }
            else if (planets.planetTotalLevel[p] >= 165 && planets.planetTotalLevel[p] < 185)
            {
                planetColonyLevelAvailable[p] = 7;
            }
            else if (planets.planetTotalLevel[p] >= 185 && planets.planetTotalLevel[p] < 205)
            {
                planetColonyLevelAvailable[p] = 8;
            }
            else if (planets.planetTotalLevel[p] >= 205 && planets.planetTotalLevel[p] < 225)
            {
                planetColonyLevelAvailable[p] = 9;
            }
            else
            {
                planetColonyLevelAvailable[p] = 0;
            }

            //If they need more upgrades, and doesn't have any requests
            if (planetColonyLevel[p] < planetColonyLevelAvailable[p]
                && requestReady[p] == false
                && rewardReady[p] == false
                && colonizeAvailableRequests < colonizeAvailableRequestsMax)
            {
                // NewRequest already takes the slot and shows the icon; the request flag is set
                // here after it returns.
                NewRequest(); //Create the request
                requestReady[p] = true;
            }
        }
    }

    /// <summary>
    /// Builds a request for the planet in p: it computes a value target, picks the ingredients,
    /// splits the target evenly across them by each resource's base value, applies several
    /// size-based cuts, and rounds the counts.
    /// </summary>
    public void NewRequest()
    {
        homebase.CalculateGalaxyTotalValue();

        // Example: a base cost of 10 at colony level 1 gives 10 × 14000 × 3.45 = 483000; at level
        // 0 it gives 140000, and the line below cuts that to 126000.
        resourceValueTarget = (planets.miningSpeedUpgradeCostBase[p] * 14000f) * (1f + (planetColonyLevel[p] * 2.45f));
        if(planetColonyLevel[p] == 0)
        {
            resourceValueTarget *= 0.9f;
        }
        if(projects.projectUnlockedBool[25])
        {
            resourceValueTarget *= 0.8f;
        }
        if(prestige.prestigeRewardUnlockedBool[10] == true)
        {
            // The prestige reward divides the target, so a benefit of 2 halves every count.
            resourceValueTarget /= prestige.prestigeRewardBenefit[10];
        }


        // Ingredients must be picked first, because the counts below index resourceBaseValue by
        // the picked resource.
        IngredientsPicker();

        // Each ingredient gets an equal share of the value target in units of its base value.
        // Example: 126000 over 2 ingredients with base value 50 gives 1260.
        ingredientCountRequired[p, 0] = Mathf.Round(resourceValueTarget / ingredientsRequired[p] / homebase.resourceBaseValue[ingredient[p, 0]]);
        ingredientCountRequired[p, 1] = Mathf.Round(resourceValueTarget / ingredientsRequired[p] / homebase.resourceBaseValue[ingredient[p, 1]]);

        // A count that rounds to 0 is raised to 1; the cuts below leave a count of 1 at 1 after
        // the final rounding.
        if (ingredientCountRequired[p, 0] == 0)
        {
            ingredientCountRequired[p, 0] = 1;
        }

        if (ingredientCountRequired[p, 1] == 0)
        {
            ingredientCountRequired[p, 1] = 1;
        }

        if (ingredientsRequired[p] > 2)
        {
            ingredientCountRequired[p, 2] = Mathf.Round(resourceValueTarget / ingredientsRequired[p] / homebase.resourceBaseValue[ingredient[p, 2]]);

            if (ingredientCountRequired[p, 2] == 0)
            {
                ingredientCountRequired[p, 2] = 1;
            }

            if (ingredientsRequired[p] > 3)
            {
                ingredientCountRequired[p, 3] = Mathf.Round(resourceValueTarget / ingredientsRequired[p] / homebase.resourceBaseValue[ingredient[p, 3]]);

                if (ingredientCountRequired[p, 3] == 0)
                {
                    ingredientCountRequired[p, 3] = 1;
                }
            }
        }

        //Percent buff stuff
        for (int i = 0; i < 4; i++)
        {
            // Resource indices 0 and 1 get an extra cut on large counts first: 12001 to 18000 is
            // multiplied by 0.65 and above 18000 by 0.5, so 20000 becomes 10000 before the tiers
            // below.
            if (ingredient[p, i] < 2)
            {
                if (ingredientCountRequired[p, i] > 12000 && ingredientCountRequired[p, i] <= 18000)
                {
                    ingredientCountRequired[p, i] *= 0.65f;
                }
                else if (ingredientCountRequired[p, i] > 18000)
                {
                    ingredientCountRequired[p, i] *= 0.5f;
                }
            }

            // The tier is chosen from the value after the previous step: 100 to 249 times 0.9, 250
            // to 499 times 0.75, 500 to 999 times 0.6, 1000 and up times 0.5. Example: 1260
            // becomes 630.
            if (ingredientCountRequired[p, i] >= 100)
            {
                if (ingredientCountRequired[p, i] >= 100 && ingredientCountRequired[p, i] < 250)
                {
                    ingredientCountRequired[p, i] *= 0.9f;
                }
                else if (ingredientCountRequired[p, i] >= 250 && ingredientCountRequired[p, i] < 500)
                {
                    ingredientCountRequired[p, i] *= 0.75f;
                }
                else if (ingredientCountRequired[p, i] >= 500 && ingredientCountRequired[p, i] < 1000)
                {
                    ingredientCountRequired[p, i] *= 0.6f;
                }
                else
                {
                    ingredientCountRequired[p, i] *= 0.5f;
                }
            }
        }

        // On the first three planets, before any galaxy has been sold, the first two slots are cut
        // by another 20%.
        if (p < 3)
        {
            if (prestige.galaxiesSold == 0)
            {
                for (int i = 0; i < 2; i++)
                {
                    ingredientCountRequired[p, i] *= 0.8f;
                }
            }
        }


        //integer these numbers out
        for (int i = 0; i < ingredientsRequired[p]; i++)
        {
            ingredientCountRequired[p, i] = Mathf.Round(ingredientCountRequired[p, i]);
        }

        // Showing the icon and counting the slot here means every path that calls NewRequest takes
        // a slot.
        colonizePlanetIconObject[p].SetActive(true);
        colonizeAvailableRequests++;
    }

    /// <summary>
    /// Picks how many ingredients the planet in p needs and which resources fill them, by colony
    /// level band (0, 1 to 2, 3 and up) and by whether project 2 is unlocked. Ore picks start at
    /// index 0, alloy picks at 30 and item picks at 70.
    /// </summary>
    public void IngredientsPicker()
    {
        //Needs to range from 0 - maxOreUnlocked for ores, alloys, and items.
        if (planetColonyLevel[p] == 0)
        {
            ingredientsRequired[p] = 2;
            if (projects.projectUnlockedBool[2] == true)
            {
                // Integer Random.Range excludes its upper bound, so +1 lets the pick reach
                // maxAlloyUnlocked itself.
                ingredient[p, 0] = UnityEngine.Random.Range(30, homebase.maxAlloyUnlocked + 1); //alloys only
                ingredient[p, 1] = UnityEngine.Random.Range(70, homebase.maxItemUnlocked + 1); //Items only
            }
            else
            {
                ingredient[p, 0] = UnityEngine.Random.Range(0, homebase.maxOreUnlocked + 1); //ores only
                ingredient[p, 1] = UnityEngine.Random.Range(30, homebase.maxAlloyUnlocked + 1); //alloys only
            }
        }
        else if (planetColonyLevel[p] >= 1 && planetColonyLevel[p] < 3)
        {
            if (projects.projectUnlockedBool[2] == true)
            {
                if (homebase.maxItemUnlocked >= 71)
                {
                    // Range(2, 4) yields 2 or 3; a third ingredient is allowed only once
                    // maxItemUnlocked reaches 71.
                    ingredientsRequired[p] = UnityEngine.Random.Range(2, 4); //allows 2 to 3 ingredients required
                }
                else
                {
                    ingredientsRequired[p] = 2;
                }
                //2 items required
                if (ingredientsRequired[p] == 2)
                {
                    ingredient[p, 0] = UnityEngine.Random.Range(30, homebase.maxAlloyUnlocked + 1); //alloys only
                    ingredient[p, 1] = UnityEngine.Random.Range(70, homebase.maxItemUnlocked + 1); //Items only
                }//3 items required
                else
                {
                    ingredient[p, 0] = UnityEngine.Random.Range(30, homebase.maxAlloyUnlocked + 1); //alloys only
                    ingredient[p, 1] = UnityEngine.Random.Range(70, homebase.maxItemUnlocked + 2); //Items only
                    ingredient[p, 2] = UnityEngine.Random.Range(70, homebase.maxItemUnlocked + 2); //Items only
                    // The second item is drawn again until it differs from the first, so one
                    // request never lists the same resource in two slots.
                    while (ingredient[p, 1] == ingredient[p, 2])
                    {
                        ingredient[p, 2] = UnityEngine.Random.Range(70, homebase.maxItemUnlocked + 2); //Items only
                    }
                }
            }
            else
            {
                ingredientsRequired[p] = 3;
                ingredient[p, 0] = UnityEngine.Random.Range(0, homebase.maxOreUnlocked + 2); //ores only
                ingredient[p, 1] = UnityEngine.Random.Range(30, homebase.maxAlloyUnlocked + 2); //alloys only
                ingredient[p, 2] = UnityEngine.Random.Range(30, homebase.maxAlloyUnlocked + 2); //alloys only
                // The two alloy slots are kept distinct in the same way.
                while (ingredient[p, 1] == ingredient[p, 2])
                {
                    ingredient[p, 2] = UnityEngine.Random.Range(30, homebase.maxAlloyUnlocked + 2); //alloys only
                }
            }
        }
        else
        {
            if (projects.projectUnlockedBool[2] == true)
            {
                if (homebase.maxItemUnlocked >= 72)
                {
                    // Range(3, 5) yields 3 or 4. All four slots are drawn even when only three are
                    // used.
                    ingredientsRequired[p] = UnityEngine.Random.Range(3, 5); //allows 3 to 4 ingredients required
                }
                else
                {
                    ingredientsRequired[p] = 3;
                }
                ingredient[p, 0] = UnityEngine.Random.Range(30, homebase.maxAlloyUnlocked + 2); //alloys only
                ingredient[p, 1] = UnityEngine.Random.Range(30, homebase.maxAlloyUnlocked + 2); //alloys only
                ingredient[p, 2] = UnityEngine.Random.Range(70, homebase.maxItemUnlocked + 2); //Items only
                ingredient[p, 3] = UnityEngine.Random.Range(70, homebase.maxItemUnlocked + 2); //Items only
                // Alloy slots 0 and 1 are made distinct, then item slots 2 and 3; slot 0 never
                // shares a range with slots 2 and 3, so no further check is needed.
                while (ingredient[p, 0] == ingredient[p, 1])
                {
                    ingredient[p, 1] = UnityEngine.Random.Range(30, homebase.maxAlloyUnlocked + 2); //alloys only
                }
                while (ingredient[p, 2] == ingredient[p, 3])
                {
                    ingredient[p, 3] = UnityEngine.Random.Range(70, homebase.maxItemUnlocked + 2); //Items only
                }
            }
            else
            {
                // Without project 2, higher levels ask for one alloy and two distinct items.
                ingredientsRequired[p] = 3;
                ingredient[p, 0] = UnityEngine.Random.Range(30, homebase.maxAlloyUnlocked + 2); //alloys only
                ingredient[p, 1] = UnityEngine.Random.Range(70, homebase.maxItemUnlocked + 2); //Items only
                ingredient[p, 2] = UnityEngine.Random.Range(70, homebase.maxItemUnlocked + 2); //Items only
                while (ingredient[p, 1] == ingredient[p, 2])
                {
                    ingredient[p, 2] = UnityEngine.Random.Range(70, homebase.maxItemUnlocked + 2); //Items only
                }
            }
        }
    }

    /// <summary>
    /// The slot stays used until a reward is picked, so colonizeAvailableRequests is not changed
    /// here.
    /// </summary>
    public void ColonyUpgradeButtonFunction() // When player pushes the Upgrade button. Have to collect ready rewards before clicking button
    {
        // Swaps the request view for the reward view of the selected planet.
        colonizeResourcePanel.SetActive(false);
        colonizeRewardPanel.SetActive(true);

        // Flags are read from the selected planet rather than p, since p may have been changed by
        // the checker coroutine since the panel opened.
        requestReady[IntSelect.planetSelectInt] = false;
        rewardReady[IntSelect.planetSelectInt] = true;

        // RemoveResources also reads the selected planet and uses the counts still stored for this
        // request.
        RemoveResources();

        sounds.Sound0();
    }


    /// <summary>
    /// Reward handler for mining speed. The three reward handlers differ only in which bonus count
    /// they raise and which text flashes.
    /// </summary>
    public void ColonyMineUpgrade() // Upgrade Mining Speed
    {
        p = IntSelect.planetSelectInt; //Make sure it's the correct planet
        colonizeRewardPanel.SetActive(false);

        // The slot is freed and rewardReady cleared before the rescan, so the rescan can give the
        // next request to this planet or any other.
        colonizeAvailableRequests--;

        mineBonusCount[p]++;
        // p was set to the selected planet above, so this recomputes that planet's colony level.
        ColonyLevelCalc();

        rewardReady[p] = false;

        // The rescan overwrites p, which is why the lines below index by
        // IntSelect.planetSelectInt.
        ColonizeAvailableCheckAll();

        uiManager.ColonizePanelUpdate();
        planets.SinglePlanetCalc();

        // If the rescan just gave this planet a new request, its icon is hidden here and shown
        // again by the checker coroutine on its next pass.
        colonizePlanetIconObject[IntSelect.planetSelectInt].SetActive(false);

        colonizeUpgradeTotalCount++;
        colonizeUpgradeThisGalaxyCount++;

        sounds.Sound0();

        StartCoroutine("UpgradeMineTextColorFlash");
    }
    /// <summary>
    /// Same steps as ColonyMineUpgrade, raising speedBonusCount instead.
    /// </summary>
    public void ColonySpeedUpgrade() // Upgrade Ship Speed
    {
        p = IntSelect.planetSelectInt; //Make sure it's the correct planet
        colonizeRewardPanel.SetActive(false);

        colonizeAvailableRequests--;

        speedBonusCount[p]++;
        ColonyLevelCalc();

        rewardReady[p] = false;

        ColonizeAvailableCheckAll();

        uiManager.ColonizePanelUpdate();
        planets.SinglePlanetCalc();

        colonizePlanetIconObject[IntSelect.planetSelectInt].SetActive(false);

        colonizeUpgradeTotalCount++;
        colonizeUpgradeThisGalaxyCount++;

        sounds.Sound0();

        StartCoroutine("UpgradeShipSpeedTextColorFlash");
    }
    /// <summary>
    /// Same steps as ColonyMineUpgrade, raising cargoBonusCount instead.
    /// </summary>
    public void ColonyCargoUpgrade() // Upgrade Cargo
    {
        p = IntSelect.planetSelectInt; //Make sure it's the correct planet
        colonizeRewardPanel.SetActive(false);

        colonizeAvailableRequests--;

        cargoBonusCount[p]++;
        ColonyLevelCalc();

        rewardReady[p] = false;

        ColonizeAvailableCheckAll();

        uiManager.ColonizePanelUpdate();
        planets.SinglePlanetCalc();

        colonizePlanetIconObject[IntSelect.planetSelectInt].SetActive(false);

        colonizeUpgradeTotalCount++;
        colonizeUpgradeThisGalaxyCount++;

        sounds.Sound0();

        StartCoroutine("UpgradeCargoTextColorFlash");
    }

    /// <summary>
    /// Shows the raised bonus in green for one second, then sets it to the enabled button color.
    /// </summary>
    public IEnumerator UpgradeMineTextColorFlash()
    {
        colonizePanelMineSpeedBonusText.color = uiManager.greenColor;
        yield return new WaitForSeconds(1f);
        colonizePanelMineSpeedBonusText.color = uiManager.planetUpgradeButtonEnabledColor;
    }
    public IEnumerator UpgradeShipSpeedTextColorFlash()
    {
        colonizeShipSpeedBonusText.color = uiManager.greenColor;
        yield return new WaitForSeconds(1f);
        colonizeShipSpeedBonusText.color = uiManager.planetUpgradeButtonEnabledColor;
    }
    public IEnumerator UpgradeCargoTextColorFlash()
    {
        colonizeCargoBonusText.color = uiManager.greenColor;
        yield return new WaitForSeconds(1f);
        colonizeCargoBonusText.color = uiManager.planetUpgradeButtonEnabledColor;
    }

    /// <summary>
    /// Example: 2 mining, 1 speed and 0 cargo rewards give colony level 3.
    /// </summary>
    public void ColonyLevelCalc()
    {
        planetColonyLevel[p] = mineBonusCount[p] + speedBonusCount[p] + cargoBonusCount[p];
    }

    public void ColonyResourceRequirementCheckFunctionStarter() //Because there is a StopCoroutine in the other function
    {
        // Starting by string name matches the string-based StopCoroutine in the stopper.
        StartCoroutine("ColonyResourceRequirementCheckFunction");
    }

    public void ColonyResourceRequirementCheckFunctionStopper()
    {
        // A string-based StopCoroutine only stops coroutines started with that same string.
        StopCoroutine("ColonyResourceRequirementCheckFunction");
    }

    /// <summary>
    /// Each pass checks every planet with a request or a reward pending, then waits three seconds.
    /// The loop ends at the next check once project 21 is no longer unlocked.
    /// </summary>
    public IEnumerator ColonyResourceRequirementCheckFunction()
    {
        while (projects.projectUnlockedBool[21] == true) // Main Resource Updater
        {
            for (int i = 0; i < homebase.planetsUnlocked; i++)
            {
                if (planets.planetUnlocked[i])
                {
                    if (requestReady[i] == true || rewardReady[i] == true)
                    {
                        // The icon is turned on again on every pass for any flagged planet, which
                        // restores icons hidden by the reward handlers.
                        colonizePlanetIconObject[i].SetActive(true);
                        p = i;
                        ColonyResourceRequirementCheck();
                    }
                }
            }
            yield return (timer);
        }
    }

    /// <summary>
    /// Compares stock with each used slot of the request in p. If every slot is met, the icon turns
    /// green and, when the panel is open on this planet, the button is enabled; otherwise both are
    /// reverted. Any ingredient count other than 2 or 3 takes the four-slot branch.
    /// </summary>
    public void ColonyResourceRequirementCheck()
    {
        //if 2 requirements
        if (ingredientsRequired[p] == 2)
        {
            if (homebase.resourceCount[ingredient[p, 0]] >= ingredientCountRequired[p, 0]
            && homebase.resourceCount[ingredient[p, 1]] >= ingredientCountRequired[p, 1])
            {
                if (colonizePanelOpenBool)
                {
                    if (IntSelect.planetSelectInt == p)
                    {
                        colonizeButton.interactable = true;
                    }
                }
                colonizePlanetIconImage[p].color = uiManager.greenColor;
            }
            else
            {
                if (colonizePanelOpenBool)
                {
                    if (IntSelect.planetSelectInt == p)
                    {
                        colonizeButton.interactable = false;
                    }
                }
                colonizePlanetIconImage[p].color = uiManager.whiteWithLittleGray;
            }
        }//if 3 requirements
        else if (ingredientsRequired[p] == 3)
        {
            if (homebase.resourceCount[ingredient[p, 0]] >= ingredientCountRequired[p, 0]
            && homebase.resourceCount[ingredient[p, 1]] >= ingredientCountRequired[p, 1]
            && homebase.resourceCount[ingredient[p, 2]] >= ingredientCountRequired[p, 2])
            {
                if (colonizePanelOpenBool)
                {
                    if (IntSelect.planetSelectInt == p)
                    {
                        colonizeButton.interactable = true;
                    }
                }
                colonizePlanetIconImage[p].color = uiManager.greenColor;
            }
            else
            {
                if (colonizePanelOpenBool)
                {
                    if (IntSelect.planetSelectInt == p)
                    {
                        colonizeButton.interactable = false;
                    }
                }
                colonizePlanetIconImage[p].color = uiManager.whiteWithLittleGray;
            }
        }
        else //if 4 requirements
        {
            if (homebase.resourceCount[ingredient[p, 0]] >= ingredientCountRequired[p, 0]
            && homebase.resourceCount[ingredient[p, 1]] >= ingredientCountRequired[p, 1]
            && homebase.resourceCount[ingredient[p, 2]] >= ingredientCountRequired[p, 2]
            && homebase.resourceCount[ingredient[p, 3]] >= ingredientCountRequired[p, 3])
            {
                if (colonizePanelOpenBool)
                {
                    if (IntSelect.planetSelectInt == p)
                    {
                        colonizeButton.interactable = true;
                    }
                }
                colonizePlanetIconImage[p].color = uiManager.greenColor;
            }
            else
            {
                if (colonizePanelOpenBool)
                {
                    if (IntSelect.planetSelectInt == p)
                    {
                        colonizeButton.interactable = false;
                    }
                }
                colonizePlanetIconImage[p].color = uiManager.whiteWithLittleGray;
            }
        }
    }

    public void CalculateColonyRequests()
    {
        // Rebuilds the slot count from the flags; a planet with both flags set counts once.
        colonizeAvailableRequests = 0;
        for (int i = 0; i < homebase.planetsUnlocked; i++)
        {
            if (requestReady[i] || rewardReady[i])
            {
                colonizeAvailableRequests++;
            }
        }
    }

    /// <summary>
    /// Subtracts the selected planet's required counts from stock; the number of subtractions
    /// follows ingredientsRequired.
    /// </summary>
    public void RemoveResources()
    {
        homebase.resourceCount[ingredient[IntSelect.planetSelectInt, 0]] -= ingredientCountRequired[IntSelect.planetSelectInt, 0];
        homebase.resourceCount[ingredient[IntSelect.planetSelectInt, 1]] -= ingredientCountRequired[IntSelect.planetSelectInt, 1];
        if (ingredientsRequired[IntSelect.planetSelectInt] > 2)
        {
            homebase.resourceCount[ingredient[IntSelect.planetSelectInt, 2]] -= ingredientCountRequired[IntSelect.planetSelectInt, 2];
            if (ingredientsRequired[IntSelect.planetSelectInt] > 3)
            {
                homebase.resourceCount[ingredient[IntSelect.planetSelectInt, 3]] -= ingredientCountRequired[IntSelect.planetSelectInt, 3];
            }
        }

        //this has to go after total resource count collection
        for (int i = 0; i < ingredientsRequired[IntSelect.planetSelectInt]; i++)
        {
            // A resource value of zero or less is reset to its base value before it is used, so
            // each paid unit adds a positive amount.
            if (homebase.resourceActualValue[ingredient[IntSelect.planetSelectInt, i]] <= 0)
            {
                homebase.resourceActualValue[ingredient[IntSelect.planetSelectInt, i]] = homebase.resourceBaseValue[ingredient[IntSelect.planetSelectInt, i]];
            }
            // Example: paying 630 of a resource worth 50 adds 31500 to
            // colonizationValueTotalThisGalaxy.
            homebase.colonizationValueTotalThisGalaxy += ingredientCountRequired[IntSelect.planetSelectInt, i] * homebase.resourceActualValue[ingredient[IntSelect.planetSelectInt, i]];
        }
    }

    /// <summary>
    /// Cuts only open requests. Paid requests are left as they are, and new requests get the same
    /// 20% cut through the project 25 check in NewRequest.
    /// </summary>
    public void ColonizationEfficiencyUnlock()
    {
        for (int i = 0; i < homebase.planetsUnlocked; i++)
        {
            if (requestReady[i])
            {
                for (int j = 0; j < ingredientsRequired[i]; j++)
                {
                    // Counts are not rounded again here, so 630 becomes 504 but other values can
                    // become fractional.
                    ingredientCountRequired[i, j] *= 0.8f; //20% fewer resources required
                }
            }
        }
    }

    /// <summary>
    /// Applies a 10% cut to open requests when the prestige price decrease is unlocked; counts are
    /// left unrounded.
    /// </summary>
    public void PrestigePriceDecreaseUnlockedCalc()
    {
        for (int i = 0; i < homebase.planetsUnlocked; i++)
        {
            if (requestReady[i])
            {
                for (int j = 0; j < ingredientsRequired[i]; j++)
                {
                    ingredientCountRequired[i, j] *= 0.9f; //10% fewer resources required
                }
            }
        }
    }
    /// <summary>
    /// Applies a further 4% cut to open requests, so 630 becomes 604.8 and is not rounded.
    /// </summary>
    public void PrestigePriceDecreaseUpgradedCalc()
    {
        for (int i = 0; i < homebase.planetsUnlocked; i++)
        {
            if (requestReady[i])
            {
                for (int j = 0; j < ingredientsRequired[i]; j++)
                {
                    ingredientCountRequired[i, j] *= 0.96f; //4% fewer resources required
                }
            }
        }
    }

    /// <summary>
    /// Cycles to the next planet with an open request or a reward waiting, wrapping from
    /// bestPlanetUnlocked to 0. Only runs with more than one request, so another planet can be found.
    /// </summary>
    public void ColonizeRightButton()
    {
        sounds.Sound0();

        bool findPlanet = false;

        // Uses colonizeAvailableRequests > 1 as the guard, so the walk runs only while at least
        // two slots are counted as taken.
        if (colonizeAvailableRequests > 1)
        {
            while (!findPlanet)
            {
                // Wraps from bestPlanetUnlocked back to 0, so only planets up to the best unlocked
                // one are visited.
                if (IntSelect.planetSelectInt == planets.bestPlanetUnlocked)
                {
                    IntSelect.planetSelectInt = 0;
                }
                else
                {
                    IntSelect.planetSelectInt++;
                }

                if (requestReady[IntSelect.planetSelectInt] || rewardReady[IntSelect.planetSelectInt])
                {
                    findPlanet = true;
                }
            }

            uiManager.ColonizePanelUpdate();
        }
    }

    /// <summary>
    /// Cycles to the previous planet with a request or reward, wrapping from 0 to
    /// bestPlanetUnlocked; it mirrors ColonizeRightButton.
    /// </summary>
    public void ColonizeLeftButton()
    {
        sounds.Sound0();

        bool findPlanet = false;

        if (colonizeAvailableRequests > 1)
        {
            while (!findPlanet)
            {
                if (IntSelect.planetSelectInt == 0)
                {
                    // Wrapping below 0 jumps to the best unlocked planet, so the walk covers the
                    // same range as the right button.
                    IntSelect.planetSelectInt = planets.bestPlanetUnlocked;
                }
                else
                {
                    IntSelect.planetSelectInt--;
                }

                if (requestReady[IntSelect.planetSelectInt] || rewardReady[IntSelect.planetSelectInt])
                {
                    findPlanet = true;
                }
            }

            uiManager.ColonizePanelUpdate();
        }

    }

    public void ColonizePanelOpenFromPlanetPanel()
    {
        // The flag is set before the panel opens, so it is already true when ColonizePanelOpen
        // runs.
        colonizePanelOpenFromPlanetPanelBool = true;

        uiManager.ColonizePanelOpen();
    }

}
