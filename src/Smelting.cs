/*
 * Runs up to ten smelters that turn ore and alloy counts held by the homebase into alloys on
 * real-time timers. SmeltingInitialization fills the recipe tables and has to run before anything
 * reads them; StartSmeltFunctionTimer then ticks SmeltFunction once a second. Each tick finishes
 * any smelter whose end date has passed, adds one unit of its product and calls SmeltRestart.
 * SmeltRestart takes the ingredients and sets a new end date only when every one is in stock. The
 * smelter being worked on reaches SmeltRestart through the shared field j, and speed bonuses
 * multiply into smeltSpeedBonusTotal, which divides every recipe's seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Smelting : MonoBehaviour
{
    public UIManager uimanager;
    public Homebase homebase;
    public Crafting crafting;
    public Sounds sounds;
    public Planets planets;
    public Projects projects;
    public Prestige prestige;
    public Boosts boosts;
    public Managers managers;
    public Tasks tasks;
    public Dialogue dialogue;
    /// <summary>
    /// The row is a recipe index and the column an ingredient slot; each entry is a resource index
    /// into the homebase arrays. Only slots below ingredientsRequired for that recipe are read.
    /// </summary>
    public int[,] ingredient = new int[30, 3];
    public int[] ingredientsRequired;
    public int[] product;
    public float[] secondsRequired;
    public float[] secondsRequiredAfterBonus;
    /// <summary>
    /// These are the counts SmeltRestart takes. CalculateAllIngredientCountRequired derives them
    /// from the base table below, and the discounts never change the base values.
    /// </summary>
    public float[,] ingredientCountRequired = new float[30, 3];
    public float[,] ingredientCountRequiredBase = new float[30, 3];
    public bool[] recipeUnlocked;
    public float[] recipeUnlockPrice;
    /// <summary>
    /// Smelter indices below this value are ticked by SmeltFunction, and it also picks the next
    /// price shown after an unlock.
    /// </summary>
    public int smeltersUnlocked = 0;
    public bool[] smelterOn;
    /// <summary>
    /// These are the bounds of each smelter's cycle. The end date decides completion, and the start
    /// date is read only to work out the fraction done when the speed changes.
    /// </summary>
    public DateTime[] smelterStartDate = new DateTime[10];
    public DateTime[] smelterEndDate = new DateTime[10];
    public TimeSpan[] timespanLeft = new TimeSpan[10];
    public bool[] recipeSelectedBool;
    /// <summary>
    /// recipeNumber[s] is the recipe loaded in smelter s, and recipeSelectedBool[s] marks that one
    /// has been chosen, so an idle smelter keeps retrying it.
    /// </summary>
    public int[] recipeNumber;
    public float[] smeltPercentComplete;
    public float[] smelterUnlockPrice;
    public bool smeltRestartBool;
    public float smeltSpeedProjectsBonus;
    /// <summary>
    /// The product of every speed multiplier; recipe seconds are divided by it, so a value of 2
    /// halves every cycle.
    /// </summary>
    public float smeltSpeedBonusTotal;
    public float smeltSpeedReduction;
    public float smeltProductionBoostBonus;
    public float smeltEpicBundleBonus;
    public int smeltMaxResourceInt;
    public GameObject smeltProductionBoostActiveObject;
    public Text smeltProductionBoostTimeLeft;
    public int i;
    /// <summary>
    /// j passes a smelter index into SmeltRestart, which takes no parameter, so every caller writes
    /// it immediately before the call.
    /// </summary>
    public int j;

    /// <summary>
    /// One cached one-second wait, reused by every tick.
    /// </summary>
    public WaitForSeconds timer0 = new WaitForSeconds(1f);

    public void SmeltingInitialization()
    {
        // Recipes 0-6 each turn 1000 of one ore (indices 0-6) into an alloy (30-36). Recipes 7 and
        // up combine alloys, or an ore plus an alloy, into alloys 37-50. The unlock price roughly
        // triples at each step up to recipe 6, then doubles.
        smeltMaxResourceInt = 20;
        ingredientsRequired[0] = 1;
        ingredient[0,0] = 0;
        ingredientCountRequiredBase[0,0] = 1000f;
        product[0] = 30;
        secondsRequired[0] = 20f;
        recipeUnlockPrice[0] = 1000f;

        ingredientsRequired[1] = 1;
        ingredient[1, 0] = 1;
        ingredientCountRequiredBase[1, 0] = 1000f;
        product[1] = 31;
        secondsRequired[1] = 30f;
        recipeUnlockPrice[1] = 3000f;

        ingredientsRequired[2] = 1;
        ingredient[2, 0] = 2;
        ingredientCountRequiredBase[2, 0] = 1000f;
        product[2] = 32;
        secondsRequired[2] = 40f;
        recipeUnlockPrice[2] = 9000f;

        ingredientsRequired[3] = 1;
        ingredient[3, 0] = 3;
        ingredientCountRequiredBase[3, 0] = 1000f;
        product[3] = 33;
        secondsRequired[3] = 60f;
        recipeUnlockPrice[3] = 25000f;

        ingredientsRequired[4] = 1;
        ingredient[4, 0] = 4;
        ingredientCountRequiredBase[4, 0] = 1000f;
        product[4] = 34;
        secondsRequired[4] = 80f;
        recipeUnlockPrice[4] = 75000f;

        ingredientsRequired[5] = 1;
        ingredient[5, 0] = 5;
        ingredientCountRequiredBase[5, 0] = 1000f;
        product[5] = 35;
        secondsRequired[5] = 120f;
        recipeUnlockPrice[5] = 225000f;

        ingredientsRequired[6] = 1;
        ingredient[6, 0] = 6;
        ingredientCountRequiredBase[6, 0] = 1000f;
        product[6] = 36;
        secondsRequired[6] = 180f;
        recipeUnlockPrice[6] = 500000;

        ingredientsRequired[7] = 2;
        ingredient[7, 0] = 30;
        ingredient[7, 1] = 35;
        ingredientCountRequiredBase[7, 0] = 10f;
        ingredientCountRequiredBase[7, 1] = 2f;
        product[7] = 37;
        secondsRequired[7] = 240f;
        recipeUnlockPrice[7] = 1000000f;

        ingredientsRequired[8] = 2;
        ingredient[8, 0] = 31;
        ingredient[8, 1] = 32;
        ingredientCountRequiredBase[8, 0] = 30f;
        ingredientCountRequiredBase[8, 1] = 15f;
        product[8] = 38;
        secondsRequired[8] = 480f;
        recipeUnlockPrice[8] = 2000000f;

        ingredientsRequired[9] = 2;
        ingredient[9, 0] = 8;
        ingredient[9, 1] = 36;
        ingredientCountRequiredBase[9, 0] = 1000f;
        ingredientCountRequiredBase[9, 1] = 2f;
        product[9] = 39;
        secondsRequired[9] = 600f;
        recipeUnlockPrice[9] = 4000000f;

        ingredientsRequired[10] = 2;
        ingredient[10, 0] = 9;
        ingredient[10, 1] = 37;
        ingredientCountRequiredBase[10, 0] = 1000f;
        ingredientCountRequiredBase[10, 1] = 2f;
        product[10] = 40;
        secondsRequired[10] = 720f;
        recipeUnlockPrice[10] = 8000000f;

        ingredientsRequired[11] = 2;
        ingredient[11, 0] = 10;
        ingredient[11, 1] = 38;
        ingredientCountRequiredBase[11, 0] = 1000f;
        ingredientCountRequiredBase[11, 1] = 2f;
        product[11] = 41;
        secondsRequired[11] = 840f;
        recipeUnlockPrice[11] = 15000000f;

        ingredientsRequired[12] = 2;
        ingredient[12, 0] = 11;
        ingredient[12, 1] = 39;
        ingredientCountRequiredBase[12, 0] = 1000f;
        ingredientCountRequiredBase[12, 1] = 2f;
        product[12] = 42;
        secondsRequired[12] = 960f;
        recipeUnlockPrice[12] = 30000000f;

        ingredientsRequired[13] = 2;
        ingredient[13, 0] = 12;
        ingredient[13, 1] = 40;
        ingredientCountRequiredBase[13, 0] = 1000f;
        ingredientCountRequiredBase[13, 1] = 2f;
        product[13] = 43;
        secondsRequired[13] = 1080f;
        recipeUnlockPrice[13] = 60000000f;

        ingredientsRequired[14] = 2;
        ingredient[14, 0] = 13;
        ingredient[14, 1] = 41;
        ingredientCountRequiredBase[14, 0] = 1000f;
        ingredientCountRequiredBase[14, 1] = 2f;
        product[14] = 44;
        secondsRequired[14] = 1200f;
        recipeUnlockPrice[14] = 120000000f;

        ingredientsRequired[15] = 2;
        ingredient[15, 0] = 14;
        ingredient[15, 1] = 42;
        ingredientCountRequiredBase[15, 0] = 1000f;
        ingredientCountRequiredBase[15, 1] = 2f;
        product[15] = 45;
        secondsRequired[15] = 1440f;
        recipeUnlockPrice[15] = 250000000f;

        ingredientsRequired[16] = 2;
        ingredient[16, 0] = 15;
        ingredient[16, 1] = 43;
        ingredientCountRequiredBase[16, 0] = 1000f;
        ingredientCountRequiredBase[16, 1] = 2f;
        product[16] = 46;
        secondsRequired[16] = 1680f;
        recipeUnlockPrice[16] = 500000000f;

        ingredientsRequired[17] = 2;
        ingredient[17, 0] = 16;
        ingredient[17, 1] = 44;
        ingredientCountRequiredBase[17, 0] = 1000f;
        ingredientCountRequiredBase[17, 1] = 2f;
        product[17] = 47;
        secondsRequired[17] = 1920f;
        recipeUnlockPrice[17] = 1000000000f;

        ingredientsRequired[18] = 2;
        ingredient[18, 0] = 17;
        ingredient[18, 1] = 45;
        ingredientCountRequiredBase[18, 0] = 1000f;
        ingredientCountRequiredBase[18, 1] = 2f;
        product[18] = 48;
        secondsRequired[18] = 2160f;
        recipeUnlockPrice[18] = 2000000000f;

        ingredientsRequired[19] = 2;
        ingredient[19, 0] = 18;
        ingredient[19, 1] = 46;
        ingredientCountRequiredBase[19, 0] = 1000f;
        ingredientCountRequiredBase[19, 1] = 2f;
        product[19] = 49;
        secondsRequired[19] = 2400f;
        recipeUnlockPrice[19] = 4000000000f;

        ingredientsRequired[20] = 2;
        ingredient[20, 0] = 19;
        ingredient[20, 1] = 47;
        ingredientCountRequiredBase[20, 0] = 1000f;
        ingredientCountRequiredBase[20, 1] = 2f;
        product[20] = 50;
        secondsRequired[20] = 2640f;
        recipeUnlockPrice[20] = 8000000000f;

        // Price of each further smelter by index. Index 0 has none, as StartSmeltFunctionTimer
        // gives the first smelter without charge.
        smelterUnlockPrice[1] = 50000f;
        smelterUnlockPrice[2] = 500000f;
        smelterUnlockPrice[3] = 10000000f;
        smelterUnlockPrice[4] = 5000000000f;
        smelterUnlockPrice[5] = 100000000000f;
        smelterUnlockPrice[6] = 5000000000000f;
        smelterUnlockPrice[7] = 1000000000000000f;
        smelterUnlockPrice[8] = 500000000000000000f;
        smelterUnlockPrice[9] = 10000000000000000000f;

        // Runs last because it reads the base counts filled above.
        CalculateAllIngredientCountRequired();
    }

    public void StartSmeltFunctionTimer()
    {
        // Makes sure smelter 0 is inside the SmeltFunction loop even before any purchase.
        if (smeltersUnlocked < 1)
        {
            smeltersUnlocked = 1;
        }
        StartCoroutine("SmeltFunctionTimer");
    }

    public void StopSmeltFunctionTimer()
    {
        StopCoroutine("SmeltFunctionTimer");
    }

    public void RecipeSelect()
    {
        sounds.Sound0();
        // An idle smelter takes the chosen recipe, and SmeltRestart tries to start it at once.
        if (!smelterOn[IntSelect.smelterSelectInt])
        {
            uimanager.SmeltCancel();
            j = IntSelect.smelterSelectInt;
            recipeSelectedBool[j] = true;
            recipeNumber[j] = IntSelect.recipeSelectInt; //recipe number selected set to new IntSelect recipeSelectInt
            uimanager.SmeltRecipeSelectUIUpdate();
            uimanager.SmeltRecipePanelClose();
            SmeltRestart();
        }
        else if (smelterOn[IntSelect.smelterSelectInt])
        {
            // On a running smelter the cycle is cancelled and restarted only when a different
            // recipe is picked. Picking the same one just updates and closes the panel and leaves
            // the cycle untouched.
            if (IntSelect.recipeSelectInt != recipeNumber[IntSelect.smelterSelectInt])
            {
                uimanager.SmeltCancel();
                j = IntSelect.smelterSelectInt;
                recipeSelectedBool[j] = true;
                recipeNumber[j] = IntSelect.recipeSelectInt; //recipe number selected set to new IntSelect recipeSelectInt
                SmeltRestart();
            }
            uimanager.SmeltRecipeSelectUIUpdate();
            uimanager.SmeltRecipePanelClose();
        }

        // Dialogue 21 plays on a selection for as long as its shown flag stays false.
        if (!(dialogue.dialogueShownSaveBool[21]))
        {
            dialogue.currentTextInt = 21; dialogue.AnimateTextStart();
        }
    }

    public IEnumerator SmeltFunctionTimer()
    {
        while (true)
        {
            SmeltFunction();
            yield return timer0;
        }
    }

    public void SmeltFunction()
    {
        // Runs once per tick over smelters 0 to smeltersUnlocked - 1.
        for (int i = 0; i <= smeltersUnlocked - 1; i++)
        {
            if (smelterOn[i] == true)
            {
                timespanLeft[i] = smelterEndDate[i] - DateTime.Now;
                // A finished cycle yields exactly one unit however late the tick runs, and the
                // next cycle starts from now, so time past the end date is not carried over.
                if (timespanLeft[i].TotalSeconds <= 0)
                {
                    // The smelter is switched off first. If SmeltRestart then finds too few
                    // ingredients, the branch for idle smelters retries it on later ticks.
                    smelterOn[i] = false;
                    homebase.resourceCount[product[recipeNumber[i]]] = homebase.resourceCount[product[recipeNumber[i]]] + 1f;
                    homebase.resourceGatheredTotal[product[recipeNumber[i]]] = homebase.resourceGatheredTotal[product[recipeNumber[i]]] + 1f;
                    homebase.resourceGatheredThisGalaxy[product[recipeNumber[i]]] = homebase.resourceGatheredThisGalaxy[product[recipeNumber[i]]] + 1f;

                    // The count text flashes only when both the smelt panel and a specific
                    // smelter's panel are open. Each smelter has its own coroutine, so flashes on
                    // different smelters can overlap.
                    if (uimanager.smeltPanelOpenBool && uimanager.smeltSpecificPanelOpenBool)
                    {
                        if (i == 0) { StartCoroutine("ProductCountTextColorChanger0"); }
                        else if (i == 1) { StartCoroutine("ProductCountTextColorChanger1"); }
                        else if (i == 2) { StartCoroutine("ProductCountTextColorChanger2"); }
                        else if (i == 3) { StartCoroutine("ProductCountTextColorChanger3"); }
                        else if (i == 4) { StartCoroutine("ProductCountTextColorChanger4"); }
                        else if (i == 5) { StartCoroutine("ProductCountTextColorChanger5"); }
                        else if (i == 6) { StartCoroutine("ProductCountTextColorChanger6"); }
                        else if (i == 7) { StartCoroutine("ProductCountTextColorChanger7"); }
                        else if (i == 8) { StartCoroutine("ProductCountTextColorChanger8"); }
                        else if (i == 9) { StartCoroutine("ProductCountTextColorChanger9"); }
                    }

                    // While task 44 is ready, each finished cycle adds one to its progress.
                    if (tasks.taskReady[44])
                    {
                        tasks.taskCurrentProgress2[44]++;
                    }

                    j = i;
                    SmeltRestart();
                }
            }
            else if (recipeSelectedBool[i] && !smelterOn[i])
            {
                // A smelter that has a recipe but is not running, for example one short of
                // ingredients, is retried every tick, so it starts once stock is there.
                j = i;
                SmeltRestart();
            }
        }
    }

    /// <summary>
    /// Turns smelter 0's product count bright blue for 0.5 s, then white; the nine coroutines below
    /// do the same for smelters 1-9.
    /// </summary>
    public IEnumerator ProductCountTextColorChanger0()
    {
        uimanager.smeltProductCountText[0].color = uimanager.brightBlueColor;
        yield return new WaitForSeconds(0.5f);
        uimanager.smeltProductCountText[0].color = uimanager.whiteColor;
    }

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

    public void SmeltRestart()
    {
        // Starts false and is set only once every ingredient has been taken, so nothing is
        // scheduled when the check fails.
        smeltRestartBool = false;

        // Recomputes the speed total and every recipe's bonus time, so the new cycle uses the
        // current bonuses.
        SmelterSpeedBonusTotalCalc();

        // A recipe takes one, two or, in the last branch, three ingredients. In each branch all
        // counts are checked before any is subtracted, so stock is never taken in part.
        if (ingredientsRequired[recipeNumber[j]] == 1)
        {
            if (homebase.resourceCount[ingredient[recipeNumber[j], 0]] >= ingredientCountRequired[recipeNumber[j], 0])
            {
                homebase.resourceCount[ingredient[recipeNumber[j], 0]] = homebase.resourceCount[ingredient[recipeNumber[j], 0]] - ingredientCountRequired[recipeNumber[j], 0];
                smeltRestartBool = true;
            }
        }
        else if (ingredientsRequired[recipeNumber[j]] == 2)
        {
            if (homebase.resourceCount[ingredient[recipeNumber[j], 0]] >= ingredientCountRequired[recipeNumber[j], 0] && homebase.resourceCount[ingredient[recipeNumber[j], 1]] >= ingredientCountRequired[recipeNumber[j], 1])
            {
                homebase.resourceCount[ingredient[recipeNumber[j], 0]] = homebase.resourceCount[ingredient[recipeNumber[j], 0]] - ingredientCountRequired[recipeNumber[j], 0];
                homebase.resourceCount[ingredient[recipeNumber[j], 1]] = homebase.resourceCount[ingredient[recipeNumber[j], 1]] - ingredientCountRequired[recipeNumber[j], 1];
                smeltRestartBool = true;
            }
        }
        else
        {
            if (homebase.resourceCount[ingredient[recipeNumber[j], 0]] >= ingredientCountRequired[recipeNumber[j], 0] && homebase.resourceCount[ingredient[recipeNumber[j], 1]] >= ingredientCountRequired[recipeNumber[j], 1] && homebase.resourceCount[ingredient[recipeNumber[j], 2]] >= ingredientCountRequired[recipeNumber[j], 2])
            {
                homebase.resourceCount[ingredient[recipeNumber[j], 0]] = homebase.resourceCount[ingredient[recipeNumber[j], 0]] - ingredientCountRequired[recipeNumber[j], 0];
                homebase.resourceCount[ingredient[recipeNumber[j], 1]] = homebase.resourceCount[ingredient[recipeNumber[j], 1]] - ingredientCountRequired[recipeNumber[j], 1];
                homebase.resourceCount[ingredient[recipeNumber[j], 2]] = homebase.resourceCount[ingredient[recipeNumber[j], 2]] - ingredientCountRequired[recipeNumber[j], 2];
                smeltRestartBool = true;
            }
        }

        if (smeltRestartBool) //if restart bool is still true, restart necessary stuff
        {
            smelterStartDate[j] = DateTime.Now;
            // The duration is the recipe's seconds over the speed total: recipe 0 takes 20 s,
            // which with projects 16 and 53 (a total of 1.44) becomes about 13.9 s.
            smelterEndDate[j] = DateTime.Now.AddSeconds(secondsRequired[recipeNumber[j]] / smeltSpeedBonusTotal);
            smelterOn[j] = true;
        }
    }

    public void SmelterUnlock()
    {
        sounds.Sound0();
        // The open panel decides which unlock table is charged. The smelting panel charges this
        // class's prices and raises smeltersUnlocked; any other panel charges and raises the
        // crafting counterparts.
        if (uimanager.smeltSpecificPanelOpenBool)
        {
            if (homebase.cash >= smelterUnlockPrice[IntSelect.smelterSelectInt])
            {
                homebase.cash = homebase.cash - smelterUnlockPrice[IntSelect.smelterSelectInt];
                smeltersUnlocked++;
                uimanager.CashUpdate();
                // Hides the bought slot's unlock button, shows the next tile with its own unlock
                // button, and opens the bought slot on its no-recipe panel.
                uimanager.smeltUnlockObject[IntSelect.smelterSelectInt].SetActive(false);
                uimanager.smeltTileObject[IntSelect.smelterSelectInt + 1].SetActive(true);
                uimanager.smeltUnlockObject[IntSelect.smelterSelectInt + 1].SetActive(true);
                uimanager.smeltNoRecipePanel[IntSelect.smelterSelectInt].SetActive(true);
                uimanager.smeltRecipeItemsPanel[IntSelect.smelterSelectInt].SetActive(false);
                // smeltersUnlocked has already been raised here, so this reads the price of the
                // next smelter for the newly shown tile.
                uimanager.smelterUnlockPriceText[IntSelect.smelterSelectInt + 1].text = "$ " + Converter.Instance.GetNumberIntoString(smelterUnlockPrice[smeltersUnlocked], false, false);
                uimanager.smelterUnlockTypeText[IntSelect.smelterSelectInt + 1].text = "建造熔炉";
            }
        }
        else 
        {
            if (homebase.cash >= crafting.smelterUnlockPrice[IntSelect.smelterSelectInt])
            {
                homebase.cash = homebase.cash - crafting.smelterUnlockPrice[IntSelect.smelterSelectInt];
                crafting.smeltersUnlocked++;
                uimanager.CashUpdate();
                uimanager.smeltUnlockObject[IntSelect.smelterSelectInt].SetActive(false);
                uimanager.smeltTileObject[IntSelect.smelterSelectInt + 1].SetActive(true);
                uimanager.smeltUnlockObject[IntSelect.smelterSelectInt + 1].SetActive(true);
                uimanager.smeltNoRecipePanel[IntSelect.smelterSelectInt].SetActive(true);
                uimanager.smeltRecipeItemsPanel[IntSelect.smelterSelectInt].SetActive(false);
                uimanager.smelterUnlockPriceText[IntSelect.smelterSelectInt + 1].text = "$ " + Converter.Instance.GetNumberIntoString(crafting.smelterUnlockPrice[crafting.smeltersUnlocked], false, false);
                uimanager.smelterUnlockTypeText[IntSelect.smelterSelectInt + 1].text = "建造工艺品";
            }
        }
    }

    public void RecipeUnlock()
    {
        // Spends the cash, reveals the next recipe tile with its price, and makes the product a
        // discovered resource.
        if (homebase.cash >= recipeUnlockPrice[IntSelect.recipeSelectInt])
        {
            homebase.cash = homebase.cash - recipeUnlockPrice[IntSelect.recipeSelectInt];
            uimanager.CashUpdate();
            uimanager.recipeUnlockObject[IntSelect.recipeSelectInt].SetActive(false);
            uimanager.recipeTileButton[IntSelect.recipeSelectInt].interactable = true;
            uimanager.recipeTileObject[IntSelect.recipeSelectInt + 1].SetActive(true);
            uimanager.recipeUnlockText[IntSelect.recipeSelectInt + 1].text = "$ " + Converter.Instance.GetNumberIntoString(recipeUnlockPrice[IntSelect.recipeSelectInt + 1], false, false);
            recipeUnlocked[IntSelect.recipeSelectInt] = true;
            homebase.resourceDiscovered[product[IntSelect.recipeSelectInt]] = true;
            // maxAlloyUnlocked is set to this recipe's product, which sets the top of the range
            // Asteroid draws special-asteroid rewards from.
            homebase.maxAlloyUnlocked = product[IntSelect.recipeSelectInt];
            homebase.CalculateMaxResources();
            uimanager.SmeltRecipeTimesUpdate();
            homebase.tempInt = product[IntSelect.recipeSelectInt];
            homebase.CalculateResourceActualValue();
            uimanager.SmeltRecipePanelOpen();
        }
    }

    public void SmelterSpeedBonusTotalCalc()
    {
        // Project 16 alone gives 1.2, and 16 with 53 gives 1.44 (1.2 squared); 53 without 16 gives
        // nothing.
        if (projects.projectUnlockedBool[16] && !projects.projectUnlockedBool[53])
        {
            smeltSpeedProjectsBonus = 1.2f;
        }
        else if (projects.projectUnlockedBool[16] && projects.projectUnlockedBool[53])
        {
            smeltSpeedProjectsBonus = 1.44f;
        }
        else
        {
            smeltSpeedProjectsBonus = 1f;
        }

        // An active production boost makes smelting ten times as fast, and the epic bundle
        // multiplies speed by 1.5.
        if (boosts.productionBoostActive)
        {
            smeltProductionBoostBonus = 10f;
        }
        else
        {
            smeltProductionBoostBonus = 1f;
        }

        if (homebase.epicBundleUnlockedBool)
        {
            smeltEpicBundleBonus = 1.5f;
        }
        else
        {
            smeltEpicBundleBonus = 1f;
        }

        float gameSpeedLimit;

        // Game speed is capped at 1, so a speed above 1 leaves smelting unchanged while one below
        // 1 slows it down.
        if (planets.gameSpeed > 1f)
        {
            gameSpeedLimit = 1f;
        }
        else
        {
            gameSpeedLimit = planets.gameSpeed;
        }

        // Example: only project 16, boost active, prestige benefit 1 and no manager bonus give 1 x
        // 1.2 x 1 x 10 x 1 x 1 = 12, so a 60 s recipe takes 5 s.
        smeltSpeedBonusTotal = 1f * gameSpeedLimit * smeltSpeedProjectsBonus * prestige.prestigeRewardBenefit[3] * smeltProductionBoostBonus * smeltEpicBundleBonus * (1f + managers.managerGlobalSmeltSpeedTotal);
        CalculateAllRecipeTimes();
    }

    public void SmeltersChangeSpeed()
    {
        // Rescales the running cycles to the new speed and keeps the fraction already done.
        SmelterSpeedBonusTotalCalc();
        for (int i = 0; i < smeltersUnlocked; i++)
        {
            if (smelterOn[i])
            {
                // The time left is read now, as a change since the last tick moved the end date.
                timespanLeft[i] = smelterEndDate[i] - DateTime.Now;
                // Example: a 60 s recipe at a total of 1 is 50% done after 30 s. At a new total of
                // 2 the cycle lasts 30 s, so the end moves to 15 s from now and the start to 15 s
                // ago.
                smeltPercentComplete[i] = 1f - (float)timespanLeft[i].TotalSeconds / (float)(smelterEndDate[i] - smelterStartDate[i]).TotalSeconds;
                smelterEndDate[i] = DateTime.Now.AddSeconds((secondsRequired[recipeNumber[i]] / smeltSpeedBonusTotal) - (secondsRequired[recipeNumber[i]] / smeltSpeedBonusTotal) * smeltPercentComplete[i]);
                // The start moves with the end, so a later change reads the cycle at this speed.
                smelterStartDate[i] = smelterEndDate[i].AddSeconds(-secondsRequired[recipeNumber[i]] / smeltSpeedBonusTotal);
            }
        }
        CalculateAllRecipeTimes();
    }

    public void CalculateAllRecipeTimes()
    {
        // Fills secondsRequiredAfterBonus for every recipe slot, unlocked or not, from the current
        // speed total.
        for (int i = 0; i < recipeUnlocked.Length; i++)
        {
            secondsRequiredAfterBonus[i] = secondsRequired[i] / smeltSpeedBonusTotal;
        }
    }

    public void CalculateAllIngredientCountRequired()
    {
        // Each run starts again from the base counts, so repeated calls never stack the discounts.
        for (int i = 0; i < 30; i++)
        {
            for (int j = 0; j < ingredientsRequired[i]; j++)
            {
                // Project 32 cuts each count to 80%, and prestige reward 11 then divides it: 1000
                // with both and a benefit of 2 becomes 800 / 2 = 400.
                if (projects.projectUnlockedBool[32])
                {
                    ingredientCountRequired[i, j] = ingredientCountRequiredBase[i, j] * 0.8f;
                }
                else
                {
                    ingredientCountRequired[i, j] = ingredientCountRequiredBase[i, j];
                }

                if (prestige.prestigeRewardUnlockedBool[11] == true)
                {
                    ingredientCountRequired[i, j] = ingredientCountRequired[i, j] / prestige.prestigeRewardBenefit[11];
                }
            }
        }
    }
}
