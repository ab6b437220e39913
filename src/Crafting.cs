/*
 * Runs timed crafting slots, called smelters, that turn resources held by homebase into products.
 * CraftingInitialization fills fixed recipe tables. StartSmeltFunctionTimer then starts a
 * one-second loop that calls SmeltFunction, which finishes cycles whose end date has passed and
 * asks SmeltRestart to begin the next one. SmeltRestart works on the smelter index held in the
 * field j, so each caller sets j first; it pays for the ingredients and sets a wall-clock end date
 * scaled by the speed from SmelterSpeedBonusTotalCalc. RecipeSelect and RecipeUnlock act on
 * choices read from IntSelect, and SmeltersChangeSpeed rescales running cycles when bonuses
 * change.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Crafting : MonoBehaviour
{
    public UIManager uimanager;
    public Homebase homebase;
    public Sounds sounds;
    public Planets planets;
    public Projects projects;
    public Prestige prestige;
    public Boosts boosts;
    public Managers managers;

    /// <summary>
    /// j is the smelter index SmeltRestart works on, and RecipeSelect and SmeltFunction set it
    /// right before each call. The loops in this class declare local i and j that hide these
    /// fields, so those loops leave the field j untouched.
    /// </summary>
    public int i, j;
    /// <summary>
    /// Number of ingredient slots each recipe uses; SmeltRestart reads the slots from 0 up to this
    /// count.
    /// </summary>
    public int[] ingredientsRequired;
    /// <summary>
    /// Row is the recipe, column the ingredient slot, and the value is the index of a resource in
    /// homebase's resource arrays. Several recipes take the product of an earlier one: recipe 2
    /// uses resource 70, which recipe 0 makes.
    /// </summary>
    public int[,] ingredient = new int[30, 3];

    /// <summary>
    /// Effective counts after reductions, rebuilt from the base table by
    /// CalculateAllIngredientCountRequired; SmeltRestart checks and deducts these. They can be
    /// fractional: a base of 2 times 0.8 gives 1.6.
    /// </summary>
    public float[,] ingredientCountRequired = new float[30, 3];
    public float[,] ingredientCountRequiredBase = new float[30, 3];

    /// <summary>
    /// Resource index each recipe yields, one unit per finished cycle.
    /// </summary>
    public int[] product;

    //"time"
    public float[] secondsRequired;
    /// <summary>
    /// Cycle length per recipe at the current speed, filled by CalculateAllRecipeTimes as the base
    /// seconds divided by smeltSpeedBonusTotal.
    /// </summary>
    public float[] secondsRequiredAfterBonus;

    public bool[] recipeUnlocked;
    //"price"
    public float[] recipeUnlockPrice;

    //smelter info
    public int smeltersUnlocked = 0;
    /// <summary>
    /// Per smelter, true while a cycle is running, which is when its end date is read.
    /// </summary>
    public bool[] smelterOn;

    /// <summary>
    /// SmeltFunction retries every tick any smelter that has a recipe but is not on, so it starts
    /// by itself once the ingredients are in stock.
    /// </summary>
    public bool[] recipeSelectedBool;
    /// <summary>
    /// Recipe index assigned to each smelter; it indexes the per-recipe arrays.
    /// </summary>
    public int[] recipeNumber;

    /// <summary>
    /// Fraction done, from 0 to 1, written by SmeltersChangeSpeed when it rescales a running cycle.
    /// </summary>
    public float[] smeltPercentComplete;

    /// <summary>
    /// Wall-clock times, so a cycle's end passes even while no tick runs and is collected on the
    /// next one. Sized for ten smelters, indices 0 to 9, matching the ten flash coroutines.
    /// </summary>
    public DateTime[] smelterStartDate = new DateTime[10];
    public DateTime[] smelterEndDate = new DateTime[10];

    /// <summary>
    /// Time left per smelter, refreshed each tick; zero or negative means the cycle is done.
    /// </summary>
    public TimeSpan[] timespanLeft = new TimeSpan[10];

    //SmelterUnlockPrices
    public float[] smelterUnlockPrice;

    /// <summary>
    /// Set by SmeltRestart only when every ingredient was paid, and only then does the new cycle
    /// start.
    /// </summary>
    public bool smeltRestartBool;

    /// <summary>
    /// One wait object reused every tick, so no new one is allocated per loop.
    /// </summary>
    public WaitForSeconds timer0 = new WaitForSeconds(1f);

    public float smeltSpeedProjectsBonus;
    /// <summary>
    /// Product of all speed factors. Cycle seconds are divided by it, so a total of 2 halves every
    /// cycle.
    /// </summary>
    public float smeltSpeedBonusTotal;
    public float smeltSpeedReduction;
    public float smeltProductionBoostBonus;
    public float smeltEpicBundleBonus;

    public int smeltMaxResourceInt;

    public void CraftingInitialization()
    {
        smeltMaxResourceInt = 20;

        #region e0craftmeladium
        //Seconds Required
        secondsRequired[0] = 1 * 60f;
        //Price to Unlock
        recipeUnlockPrice[0] = Mathf.Pow(10, 4);
        //Ingredients
        ingredientsRequired[0] = 1;
        ingredient[0, 0] = 30;
        ingredientCountRequiredBase[0, 0] = 5;
        //Product
        product[0] = 70;
        #endregion e0craftmeladium
        #region e1craftmeladium2
        //Seconds Require
        secondsRequired[1] = 2 * 60f;
        //Price to Unlock
        recipeUnlockPrice[1] = 2 * Mathf.Pow(10, 4);
        //Ingredients
        ingredientsRequired[1] = 1;
        ingredient[1, 0] = 31;
        ingredientCountRequiredBase[1, 0] = 5;
        //Product
        product[1] = 71;
        #endregion e1craftmeladium2
        #region e2MeladiumMeladium2CrystalBar
        //Seconds Require
        secondsRequired[2] = 4 * 60f;
        //Price to Unlock
        recipeUnlockPrice[2] = 5 * Mathf.Pow(10, 4);
        //Ingredients
        ingredientsRequired[2] = 2;
        // A two-slot recipe needs both slot 0 and slot 1 filled and ingredientsRequired set to 2,
        // or SmeltRestart ignores the second slot.
        ingredient[2, 0] = 30;
        ingredient[2, 1] = 70;
        ingredientCountRequiredBase[2, 0] = 10;
        ingredientCountRequiredBase[2, 1] = 2;
        //Product
        product[2] = 72;
        #endregion e2MeladiumMeladium2CrystalBar
        #region e3CrystalMeladiumGem
        //Seconds Require
        secondsRequired[3] = 8 * 60f;
        //Price to Unlock
        recipeUnlockPrice[3] = 1 * Mathf.Pow(10, 5);
        //Ingredients
        ingredientsRequired[3] = 2;
        ingredient[3, 0] = 32;
        ingredient[3, 1] = 71;
        ingredientCountRequiredBase[3, 0] = 5;
        ingredientCountRequiredBase[3, 1] = 2;
        //Product
        product[3] = 73;
        #endregion e3CrystalMeladiumGem
        #region e4PLatinumMeladium
        //Seconds Require
        secondsRequired[4] = 12 * 60f;
        //Price to Unlock
        recipeUnlockPrice[4] = 2 * Mathf.Pow(10, 5);
        //Ingredients
        ingredientsRequired[4] = 1;
        ingredient[4, 0] = 33;
        ingredientCountRequiredBase[4, 0] = 10;
        //Product
        product[4] = 74;
        #endregion e4PLatinumMeladium
        #region e5Brick
        //Seconds Require
        secondsRequired[5] = 20 * 60f;
        //Price to Unlock
        recipeUnlockPrice[5] = 4 * Mathf.Pow(10, 5);
        //Ingredients
        ingredientsRequired[5] = 3;
        // Three slots is the most the tables hold, because ingredient has three columns.
        ingredient[5, 0] = 70;
        ingredient[5, 1] = 33;
        ingredient[5, 2] = 34;
        ingredientCountRequiredBase[5, 0] = 10;
        ingredientCountRequiredBase[5, 1] = 5;
        ingredientCountRequiredBase[5, 2] = 5;
        //Product
        product[5] = 75;
        #endregion e5Brick
        #region e6OrangeMeladiumCrystalMeladium
        //Seconds Require
        secondsRequired[6] = 40 * 60f;
        //Price to Unlock
        recipeUnlockPrice[6] = 1 * Mathf.Pow(10, 6);
        //Ingredients
        ingredientsRequired[6] = 2;
        ingredient[6, 0] = 35;
        ingredient[6, 1] = 74;
        ingredientCountRequiredBase[6, 0] = 5;
        ingredientCountRequiredBase[6, 1] = 1;
        //Product
        product[6] = 76;
        #endregion e6OrangeMeladiumCrystalMeladium
        #region e7CrystalPlatinumMeladiumDarkGra
        //Seconds Require
        secondsRequired[7] = 60 * 60f;
        //Price to Unlock
        recipeUnlockPrice[7] = 2 * Mathf.Pow(10, 6);
        //Ingredients
        ingredientsRequired[7] = 3;
        ingredient[7, 0] = 31;
        ingredient[7, 1] = 36;
        ingredient[7, 2] = 76;
        ingredientCountRequiredBase[7, 0] = 10;
        ingredientCountRequiredBase[7, 1] = 5;
        ingredientCountRequiredBase[7, 2] = 1;
        //Product
        product[7] = 77;
        #endregion e7CrystalPlatinumMeladiumDarkGra
        #region e8OrangeMeladiumBrick
        //Seconds Require
        secondsRequired[8] = 80 * 60f;
        //Price to Unlock
        recipeUnlockPrice[8] = 5 * Mathf.Pow(10, 6);
        //Ingredients
        ingredientsRequired[8] = 2;
        ingredient[8, 0] = 35;
        ingredient[8, 1] = 75;
        ingredientCountRequiredBase[8, 0] = 5;
        ingredientCountRequiredBase[8, 1] = 5;
        //Product
        product[8] = 78;
        #endregion e8OrangeMeladiumBrick
        #region e9PlatinumMeladiumBrick
        //Seconds Require
        secondsRequired[9] = 100 * 60f;
        //Price to Unlock
        recipeUnlockPrice[9] = 10 * Mathf.Pow(10, 6);
        //Ingredients
        ingredientsRequired[9] = 2;
        ingredient[9, 0] = 74;
        ingredient[9, 1] = 75;
        ingredientCountRequiredBase[9, 0] = 10;
        ingredientCountRequiredBase[9, 1] = 5;
        //Product
        product[9] = 79;
        #endregion e9PlatinumMeladiumBrick
        #region e10orangeMeladiumCrystalPlatinum
        //Seconds Require
        secondsRequired[10] = 120 * 60f;
        //Price to Unlock
        recipeUnlockPrice[10] = 20 * Mathf.Pow(10, 6);
        //Ingredients
        ingredientsRequired[10] = 3;
        ingredient[10, 0] = 76;
        ingredient[10, 1] = 37;
        ingredient[10, 2] = 77;
        ingredientCountRequiredBase[10, 0] = 5;
        ingredientCountRequiredBase[10, 1] = 5;
        ingredientCountRequiredBase[10, 2] = 2;
        //Product
        product[10] = 80;
        #endregion e10orangeMeladiumCrystalPlatinum
        #region e11gold
        //Seconds Require
        secondsRequired[11] = 150 * 60f;
        //Price to Unlock
        recipeUnlockPrice[11] = 30 * Mathf.Pow(10, 6);
        //Ingredients
        ingredientsRequired[11] = 2;
        ingredient[11, 0] = 72;
        ingredient[11, 1] = 38;
        ingredientCountRequiredBase[11, 0] = 30;
        ingredientCountRequiredBase[11, 1] = 20;
        //Product
        product[11] = 81;
        #endregion e11gold
        #region e12
        //Seconds Require
        secondsRequired[12] = 180 * 60f;
        //Price to Unlock
        recipeUnlockPrice[12] = 50 * Mathf.Pow(10, 6);
        //Ingredients
        ingredientsRequired[12] = 3;
        ingredient[12, 0] = 74;
        ingredient[12, 1] = 39;
        ingredient[12, 2] = 77;
        ingredientCountRequiredBase[12, 0] = 5;
        ingredientCountRequiredBase[12, 1] = 5;
        ingredientCountRequiredBase[12, 2] = 2;
        //Product
        product[12] = 82;
        #endregion e12
        #region e13
        //Seconds Require
        secondsRequired[13] = 210 * 60f;
        //Price to Unlock
        recipeUnlockPrice[13] = 120 * Mathf.Pow(10, 6);
        //Ingredients
        ingredientsRequired[13] = 2;
        ingredient[13, 0] = 40;
        ingredient[13, 1] = 78;
        ingredientCountRequiredBase[13, 0] = 5;
        ingredientCountRequiredBase[13, 1] = 5;
        //Product
        product[13] = 83;
        #endregion e13
        #region e14
        //Seconds Require
        secondsRequired[14] = 225 * 60f;
        //Price to Unlock
        recipeUnlockPrice[14] = 250 * Mathf.Pow(10, 6);
        //Ingredients
        ingredientsRequired[14] = 2;
        ingredient[14, 0] = 82;
        ingredient[14, 1] = 80;
        ingredientCountRequiredBase[14, 0] = 1;
        ingredientCountRequiredBase[14, 1] = 2;
        //Product
        product[14] = 84;
        #endregion e14
        #region e15
        //Seconds Require
        secondsRequired[15] = 250 * 60f;
        //Price to Unlock
        recipeUnlockPrice[15] = 550 * Mathf.Pow(10, 6);
        //Ingredients
        ingredientsRequired[15] = 2;
        ingredient[15, 0] = 80;
        ingredient[15, 1] = 41;
        ingredientCountRequiredBase[15, 0] = 5;
        ingredientCountRequiredBase[15, 1] = 15;
        //Product
        product[15] = 85;
        #endregion e15
        #region e16
        //Seconds Require
        secondsRequired[16] = 260 * 60f;
        //Price to Unlock
        recipeUnlockPrice[16] = 1.5f * Mathf.Pow(10, 9);
        //Ingredients
        ingredientsRequired[16] = 3;
        ingredient[16, 0] = 40;
        ingredient[16, 1] = 39;
        ingredient[16, 2] = 34;
        ingredientCountRequiredBase[16, 0] = 40;
        ingredientCountRequiredBase[16, 1] = 60;
        ingredientCountRequiredBase[16, 2] = 150;
        //Product
        product[16] = 86;
        #endregion e16
        #region e17
        //Seconds Require
        secondsRequired[17] = 280 * 60f;
        //Price to Unlock
        recipeUnlockPrice[17] = 5 * Mathf.Pow(10, 9);
        //Ingredients
        ingredientsRequired[17] = 2;
        ingredient[17, 0] = 83;
        ingredient[17, 1] = 76;
        ingredientCountRequiredBase[17, 0] = 1;
        ingredientCountRequiredBase[17, 1] = 20;
        //Product
        product[17] = 87;
        #endregion e17
        #region e18
        //Seconds Require
        secondsRequired[18] = 300 * 60f;
        //Price to Unlock
        recipeUnlockPrice[18] = 17.5f * Mathf.Pow(10, 9);
        //Ingredients
        ingredientsRequired[18] = 2;
        ingredient[18, 0] = 42;
        ingredient[18, 1] = 38;
        ingredientCountRequiredBase[18, 0] = 20;
        ingredientCountRequiredBase[18, 1] = 150;
        //Product
        product[18] = 88;
        #endregion e18
        #region e19
        //Seconds Require
        secondsRequired[19] = 320 * 60f;
        //Price to Unlock
        recipeUnlockPrice[19] = 60 * Mathf.Pow(10, 9);
        //Ingredients
        ingredientsRequired[19] = 2;
        ingredient[19, 0] = 73;
        ingredient[19, 1] = 37;
        ingredientCountRequiredBase[19, 0] = 200;
        ingredientCountRequiredBase[19, 1] = 400;
        //Product
        product[19] = 89;
        #endregion e19
        #region e20
        //Seconds Require
        secondsRequired[20] = 340 * 60f;
        //Price to Unlock
        recipeUnlockPrice[20] = 100 * Mathf.Pow(10, 9);
        //Ingredients
        ingredientsRequired[20] = 2;
        ingredient[20, 0] = 81;
        ingredient[20, 1] = 43;
        ingredientCountRequiredBase[20, 0] = 3;
        ingredientCountRequiredBase[20, 1] = 20;
        //Product
        product[20] = 90;
        #endregion e20
        #region e21
        //Seconds Require
        secondsRequired[21] = 350 * 60f;
        //Price to Unlock
        recipeUnlockPrice[21] = 200 * Mathf.Pow(10, 9);
        //Ingredients
        ingredientsRequired[21] = 2;
        ingredient[21, 0] = 85;
        ingredient[21, 1] = 44;
        ingredientCountRequiredBase[21, 0] = 1;
        ingredientCountRequiredBase[21, 1] = 5;
        //Product
        product[21] = 91;
        #endregion e21
        #region e22
        //Seconds Require
        secondsRequired[22] = 360 * 60f;
        //Price to Unlock
        recipeUnlockPrice[22] = 200 * Mathf.Pow(10, 9);
        //Ingredients
        ingredientsRequired[22] = 2;
        ingredient[22, 0] = 89;
        ingredient[22, 1] = 34;
        ingredientCountRequiredBase[22, 0] = 1;
        ingredientCountRequiredBase[22, 1] = 100;
        //Product
        product[22] = 92;
        #endregion e22

        //Smelter Prices
        smelterUnlockPrice[1] = Mathf.Pow(10, 6);
        // Indices 1 to 9 are priced here and index 0 gets no price; StartSmeltFunctionTimer makes
        // sure at least one smelter is unlocked.
        smelterUnlockPrice[2] = Mathf.Pow(10, 8);
        smelterUnlockPrice[3] = 5 * Mathf.Pow(10, 10);
        smelterUnlockPrice[4] = Mathf.Pow(10, 12);
        smelterUnlockPrice[5] = 5 * Mathf.Pow(10, 14);
        smelterUnlockPrice[6] = Mathf.Pow(10, 16);
        smelterUnlockPrice[7] = 5 * Mathf.Pow(10, 18);
        smelterUnlockPrice[8] = Mathf.Pow(10, 20);
        smelterUnlockPrice[9] = 5 * Mathf.Pow(10, 22);

        // Effective counts must exist before any SmeltRestart, so they are built once the base
        // table is full.
        CalculateAllIngredientCountRequired();
    }

    public void StartSmeltFunctionTimer()
    {
        // Without at least one unlocked smelter, SmeltFunction's loop would run zero times.
        if (smeltersUnlocked < 1)
        {
            smeltersUnlocked = 1;
        }
        // Started by name so StopSmeltFunctionTimer can stop it with the same string, because
        // Unity's StopCoroutine by string only stops coroutines that were started by string.
        StartCoroutine("SmeltFunctionTimer");
    }

    public void StopSmeltFunctionTimer()
    {
        StopCoroutine("SmeltFunctionTimer");
    }

    /// <summary>
    /// Applies the recipe chosen in the panel to the selected smelter, both read from IntSelect. An
    /// idle smelter takes the recipe and tries to start at once. A running smelter is cancelled and
    /// restarted only when the choice differs, so picking its current recipe leaves the cycle
    /// running.
    /// </summary>
    public void RecipeSelect()
    {
        sounds.Sound0();

        if (!smelterOn[IntSelect.smelterSelectInt])
        {
            uimanager.SmeltCancel();
            // SmeltRestart reads the smelter from j, so j is set before the call.
            j = IntSelect.smelterSelectInt;
            recipeSelectedBool[j] = true;
            recipeNumber[j] = IntSelect.recipeSelectInt;
            uimanager.SmeltRecipeSelectUIUpdate();
            uimanager.SmeltRecipePanelClose();
            // If ingredients are short nothing starts here, but recipeSelectedBool keeps
            // SmeltFunction retrying each second.
            SmeltRestart();
        }
        else if (smelterOn[IntSelect.smelterSelectInt])
        {
            if (IntSelect.recipeSelectInt != recipeNumber[IntSelect.smelterSelectInt])
            {
                uimanager.SmeltCancel();
                j = IntSelect.smelterSelectInt;
                recipeSelectedBool[j] = true;
                recipeNumber[j] = IntSelect.recipeSelectInt;
                SmeltRestart();
            }
            uimanager.SmeltRecipeSelectUIUpdate();
            uimanager.SmeltRecipePanelClose();
        }
    }

    /// <summary>
    /// Never ends by itself; it runs until StopSmeltFunctionTimer is called or the object is
    /// disabled or destroyed.
    /// </summary>
    public IEnumerator SmeltFunctionTimer()
    {
        while (true)
        {
            // The check runs before the first wait, so a cycle that ended while the loop was
            // stopped is collected on the first pass.
            SmeltFunction();
            yield return timer0;
        }
    }

    /// <summary>
    /// Each tick handles every unlocked smelter. A running smelter whose end date has passed yields
    /// one unit of its product and tries to start its next cycle in the same pass; an idle smelter
    /// with a recipe tries to start. Completion is judged against DateTime.Now, not by counting
    /// ticks, so a late tick still finishes the cycle.
    /// </summary>
    public void SmeltFunction()
    {
        for (int i = 0; i <= smeltersUnlocked - 1; i++)
        {
            if (smelterOn[i])
            {

                // For example, an end 20 s after now gives 20 s left, and once now reaches the end
                // the span is zero or negative.
                timespanLeft[i] = smelterEndDate[i] - DateTime.Now;

                if (timespanLeft[i].TotalSeconds <= 0)
                {
                    smelterOn[i] = false;
                    // All three counters rise by one per cycle, at the product index of the recipe
                    // this smelter runs.
                    homebase.resourceCount[product[recipeNumber[i]]]++;
                    homebase.resourceGatheredTotal[product[recipeNumber[i]]]++;
                    homebase.resourceGatheredThisGalaxy[product[recipeNumber[i]]]++;

                    // The flash runs only while both crafting panels are open, and only for
                    // smelters 0 to 9, each with its own named coroutine.
                    if (uimanager.smeltPanelOpenBool && uimanager.craftSpecificPanelOpenBool)
                    {
                        if (i == 0)
                            StartCoroutine("ProductCountTextColorChanger0");
                        else if (i == 1)
                            StartCoroutine("ProductCountTextColorChanger1");
                        else if (i == 2)
                            StartCoroutine("ProductCountTextColorChanger2");
                        else if (i == 3)
                            StartCoroutine("ProductCountTextColorChanger3");
                        else if (i == 4)
                            StartCoroutine("ProductCountTextColorChanger4");
                        else if (i == 5)
                            StartCoroutine("ProductCountTextColorChanger5");
                        else if (i == 6)
                            StartCoroutine("ProductCountTextColorChanger6");
                        else if (i == 7)
                            StartCoroutine("ProductCountTextColorChanger7");
                        else if (i == 8)
                            StartCoroutine("ProductCountTextColorChanger8");
                        else if (i == 9)
                            StartCoroutine("ProductCountTextColorChanger9");
                    }

                    // j must point at this smelter before SmeltRestart pays for and starts its
                    // next cycle.
                    j = i;
                    SmeltRestart();
                }
            }
            else if (recipeSelectedBool[i] && !smelterOn[i])
            {
                // An idle smelter with a recipe tries again each second, and this is how it
                // resumes once resources arrive.
                j = i;
                SmeltRestart();
            }
        }
    }

    #region Productcounttextcolorchanger
    /// <summary>
    /// Turns smelter 0's product count bright blue for half a second, then back to white; each
    /// overlapping call restores white when its own wait ends.
    /// </summary>
    public IEnumerator ProductCountTextColorChanger0()
    {
        uimanager.smeltProductCountText[0].color = uimanager.brightBlueColor;
        yield return new WaitForSeconds(0.5f);
        uimanager.smeltProductCountText[0].color = uimanager.whiteColor;
    }

    /// <summary>
    /// Same flash for smelter 1; SmeltFunction picks these methods by name from the smelter index.
    /// </summary>
    public IEnumerator ProductCountTextColorChanger1()
    {
        uimanager.smeltProductCountText[1].color = uimanager.brightBlueColor;
        yield return new WaitForSeconds(0.5f);
        uimanager.smeltProductCountText[1].color = uimanager.whiteColor;
    }

    public IEnumerator ProductCountTextColorChanger2()
    {
        uimanager.smeltProductCountText[2].color = uimanager.brightBlueColor;
        yield return new WaitForSeconds(0.5f);
        uimanager.smeltProductCountText[2].color = uimanager.whiteColor;
    }

    public IEnumerator ProductCountTextColorChanger3()
    {
        uimanager.smeltProductCountText[3].color = uimanager.brightBlueColor;
        yield return new WaitForSeconds(0.5f);
        uimanager.smeltProductCountText[3].color = uimanager.whiteColor;
    }

    public IEnumerator ProductCountTextColorChanger4()
    {
        uimanager.smeltProductCountText[4].color = uimanager.brightBlueColor;
        yield return new WaitForSeconds(0.5f);
        uimanager.smeltProductCountText[4].color = uimanager.whiteColor;
    }

    public IEnumerator ProductCountTextColorChanger5()
    {
        uimanager.smeltProductCountText[5].color = uimanager.brightBlueColor;
        yield return new WaitForSeconds(0.5f);
        uimanager.smeltProductCountText[5].color = uimanager.whiteColor;
    }

    public IEnumerator ProductCountTextColorChanger6()
    {
        uimanager.smeltProductCountText[6].color = uimanager.brightBlueColor;
        yield return new WaitForSeconds(0.5f);
        uimanager.smeltProductCountText[6].color = uimanager.whiteColor;
    }

    public IEnumerator ProductCountTextColorChanger7()
    {
        uimanager.smeltProductCountText[7].color = uimanager.brightBlueColor;
        yield return new WaitForSeconds(0.5f);
        uimanager.smeltProductCountText[7].color = uimanager.whiteColor;
    }

    public IEnumerator ProductCountTextColorChanger8()
    {
        uimanager.smeltProductCountText[8].color = uimanager.brightBlueColor;
        yield return new WaitForSeconds(0.5f);
        uimanager.smeltProductCountText[8].color = uimanager.whiteColor;
    }

    public IEnumerator ProductCountTextColorChanger9()
    {
        uimanager.smeltProductCountText[9].color = uimanager.brightBlueColor;
        yield return new WaitForSeconds(0.5f);
        uimanager.smeltProductCountText[9].color = uimanager.whiteColor;
    }
    #endregion

    /// <summary>
    /// Tries to start a cycle on smelter j with its assigned recipe. Speed is recalculated first,
    /// so each start uses the current bonuses. Every slot is checked before any is taken: if one
    /// slot is short, nothing is deducted, smeltRestartBool stays false and no dates or on-flag are
    /// written.
    /// </summary>
    public void SmeltRestart()
    {
        smeltRestartBool = false;

        SmelterSpeedBonusTotalCalc();

        // Branches on the slot count; any count other than 1 or 2 takes the three-slot path.
        if (ingredientsRequired[recipeNumber[j]] == 1)
        {
            if (homebase.resourceCount[ingredient[recipeNumber[j], 0]] >= ingredientCountRequired[recipeNumber[j], 0])
            {
                homebase.resourceCount[ingredient[recipeNumber[j], 0]] -= ingredientCountRequired[recipeNumber[j], 0];
                smeltRestartBool = true;
            }
        }
        else if (ingredientsRequired[recipeNumber[j]] == 2)
        {
            // Example with project 33 unlocked and no prestige reward: recipe 2 needs 8 of
            // resource 30 and 1.6 of resource 70. With 10 and 1 in stock the second test fails and
            // both counts stay as they are.
            if (homebase.resourceCount[ingredient[recipeNumber[j], 0]] >= ingredientCountRequired[recipeNumber[j], 0] && homebase.resourceCount[ingredient[recipeNumber[j], 1]] >= ingredientCountRequired[recipeNumber[j], 1])
            {
                homebase.resourceCount[ingredient[recipeNumber[j], 0]] -= ingredientCountRequired[recipeNumber[j], 0];
                homebase.resourceCount[ingredient[recipeNumber[j], 1]] -= ingredientCountRequired[recipeNumber[j], 1];
                smeltRestartBool = true;
            }
        }
        else
        {
            if (homebase.resourceCount[ingredient[recipeNumber[j], 0]] >= ingredientCountRequired[recipeNumber[j], 0] && homebase.resourceCount[ingredient[recipeNumber[j], 1]] >= ingredientCountRequired[recipeNumber[j], 1] && homebase.resourceCount[ingredient[recipeNumber[j], 2]] >= ingredientCountRequired[recipeNumber[j], 2])
            {
                homebase.resourceCount[ingredient[recipeNumber[j], 0]] -= ingredientCountRequired[recipeNumber[j], 0];
                homebase.resourceCount[ingredient[recipeNumber[j], 1]] -= ingredientCountRequired[recipeNumber[j], 1];
                homebase.resourceCount[ingredient[recipeNumber[j], 2]] -= ingredientCountRequired[recipeNumber[j], 2];
                smeltRestartBool = true;
            }
        }
        if (smeltRestartBool)
        {
            smelterStartDate[j] = DateTime.Now;
            // Example: recipe 3 takes 480 s, so at speed 1.2 the end is 400 s from now.
            smelterEndDate[j] = DateTime.Now.AddSeconds(secondsRequired[recipeNumber[j]] / smeltSpeedBonusTotal);
            smelterOn[j] = true;
        }
    }

    /// <summary>
    /// Buying recipe n also shows the tile and price for n + 1, so the recipe arrays hold one more
    /// than the last recipe.
    /// </summary>
    public void RecipeUnlock()
    {
        // If cash is short nothing happens, with no sound or message.
        if (homebase.cash >= recipeUnlockPrice[IntSelect.recipeSelectInt])
        {
            homebase.cash -= recipeUnlockPrice[IntSelect.recipeSelectInt];

            uimanager.CashUpdate();

            // Hides the bought recipe's lock overlay and makes its tile button usable.
            uimanager.recipeCraftingUnlockObject[IntSelect.recipeSelectInt].SetActive(false);
            uimanager.recipeCraftingTileButton[IntSelect.recipeSelectInt].interactable = true;
            uimanager.recipeCraftingTileObject[IntSelect.recipeSelectInt + 1].SetActive(true);
            uimanager.recipeCraftingUnlockText[IntSelect.recipeSelectInt + 1].text = "$ " + Converter.Instance.GetNumberIntoString(recipeUnlockPrice[IntSelect.recipeSelectInt + 1], false, false);

            recipeUnlocked[IntSelect.recipeSelectInt] = true;
            homebase.resourceDiscovered[product[IntSelect.recipeSelectInt]] = true;
            homebase.maxItemUnlocked = product[IntSelect.recipeSelectInt];
            homebase.CalculateMaxResources();
            uimanager.SmeltRecipeTimesUpdate();
            homebase.tempInt = product[IntSelect.recipeSelectInt];
            homebase.CalculateResourceActualValue();
            uimanager.SmeltRecipePanelOpen();
        }
    }

    /// <summary>
    /// Combines every speed factor into smeltSpeedBonusTotal, then refreshes the per-recipe times.
    /// Each factor multiplies, so a factor that has no effect is 1.
    /// </summary>
    public void SmelterSpeedBonusTotalCalc()
    {
        // Project 54 only counts together with 17: project 17 alone gives 1.2, both give 1.44, and
        // 54 alone gives 1.
        if (projects.projectUnlockedBool[17] == true && projects.projectUnlockedBool[54] == false)
            smeltSpeedProjectsBonus = 1.2f;
        else if (projects.projectUnlockedBool[17] == true && projects.projectUnlockedBool[54] == true)
            smeltSpeedProjectsBonus = 1.2f * 1.2f;
        else
            smeltSpeedProjectsBonus = 1f;

        Debug.Log("craft bonus = " + smeltSpeedProjectsBonus);

        if (boosts.productionBoostActive)
            smeltProductionBoostBonus = 10f;
        else
            smeltProductionBoostBonus = 1f;

        if (homebase.epicBundleUnlockedBool)
            smeltEpicBundleBonus = 1.5f;
        else
            smeltEpicBundleBonus = 1f;

        float possibleGameSpeed;
        // Game speed is capped at 1, so a value above 1 does not speed crafting, while a value
        // below 1 slows it.
        if (planets.gameSpeed > 1f)
            possibleGameSpeed = 1f;
        else
            possibleGameSpeed = planets.gameSpeed;

        // Example: both projects (1.44), prestige factor 1, production boost 10, epic bundle 1.5,
        // managers 0.5 and game speed 2 capped to 1 give 1.44 × 10 × 1.5 × 1.5 = 32.4, so a 3600 s
        // recipe takes about 111 s. The manager value is added to 1, so 0 leaves speed unchanged.
        smeltSpeedBonusTotal = 1f * possibleGameSpeed * smeltSpeedProjectsBonus * prestige.prestigeRewardBenefit[4] * smeltProductionBoostBonus * smeltEpicBundleBonus * (1 + managers.managerGlobalCraftSpeedTotal);
        CalculateAllRecipeTimes();
    }

    /// <summary>
    /// Rescales running timers to a new speed while keeping the fraction already done. Example: 600
    /// s cycle, 300 s left at speed 1 is 50% done; at speed 2 the new end is 300 - 150 = 150 s from
    /// now.
    /// </summary>
    public void SmeltersChangeSpeed()
    {
        // The new total is needed before the loop, while the stored start and end dates still hold
        // the old pace.
        SmelterSpeedBonusTotalCalc();

        for (int i = 0; i < smeltersUnlocked; i++)
        {
            if (smelterOn[i])
            {
                // The time left is read now, as a change since the last tick moved the end date.
                timespanLeft[i] = smelterEndDate[i] - DateTime.Now;
                // Fraction done at the old pace: a 600 s cycle with 300 s left gives 0.5.
                smeltPercentComplete[i] = 1 - (float)timespanLeft[i].TotalSeconds / (float)(smelterEndDate[i] - smelterStartDate[i]).TotalSeconds;
                smelterEndDate[i] = DateTime.Now.AddSeconds((secondsRequired[recipeNumber[i]] / smeltSpeedBonusTotal) - ((secondsRequired[recipeNumber[i]] / smeltSpeedBonusTotal) * smeltPercentComplete[i]));
                // The start moves with the end, so a later change reads the cycle at this speed.
                smelterStartDate[i] = smelterEndDate[i].AddSeconds(-secondsRequired[recipeNumber[i]] / smeltSpeedBonusTotal);
            }
        }
        CalculateAllRecipeTimes();
    }

    /// <summary>
    /// Loops over recipeUnlocked's length, so secondsRequired and secondsRequiredAfterBonus must be
    /// at least that long. Only this array changes. Running smelters keep the end date set when
    /// they started, unless SmeltersChangeSpeed rescales them.
    /// </summary>
    public void CalculateAllRecipeTimes()
    {
        for (int i = 0; i < recipeUnlocked.Length; i++)
        {
            secondsRequiredAfterBonus[i] = secondsRequired[i] / smeltSpeedBonusTotal;
        }
    }

    /// <summary>
    /// Must run after the base counts are filled in, and again when project 33 or prestige reward
    /// 12 changes, because the reduced counts are stored rather than worked out on demand.
    /// </summary>
    public void CalculateAllIngredientCountRequired()
    {
        // Covers 30 recipe rows, and a row whose ingredientsRequired is 0 is skipped by the inner
        // loop. The inner j is local and hides the field j, so the smelter index SmeltRestart uses
        // is not disturbed.
        for (int i = 0; i < 30; i++)
        {
            for (int j = 0; j < ingredientsRequired[i]; j++)
            {
                //Crafting cost reduction
                if (projects.projectUnlockedBool[33])
                {
                    // Each pass starts again from the base value, so running this again does not
                    // compound the reductions. Example: a base of 5 becomes 4, then 2 with a
                    // prestige benefit of 2.
                    ingredientCountRequired[i, j] = ingredientCountRequiredBase[i, j] * 0.8f;
                }
                else
                {
                    ingredientCountRequired[i, j] = ingredientCountRequiredBase[i, j];
                }

                if (prestige.prestigeRewardUnlockedBool[12])
                {
                    ingredientCountRequired[i, j] /= prestige.prestigeRewardBenefit[12];
                }
            }
        }
    }
}
