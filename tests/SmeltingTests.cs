/*
 * Drives the smelter and crafter screens through the same public methods the UI buttons call, then
 * checks game state and displayed text. NewGameWithFurnace accepts consent, opens a planet, does
 * the furnace research (plus Research(2) when a crafter is wanted) and sets cash to 1e7 so unlocks
 * never fail for lack of money. PickRecipe selects a smelter slot, opens the recipe panel, selects
 * a recipe and then calls the supplied Smelting or Crafting RecipeSelect, so one helper serves
 * both tabs. Run advances frames so the per-frame update can start, finish or restart cycles.
 */
using System;
using UnityEngine;
using Xunit;

public class SmeltingTests : GameTest
{
    private Smelting smelting { get { return Get<Smelting>(); } }
    private Crafting crafting { get { return Get<Crafting>(); } }

    private void NewGameWithFurnace(bool crafter = false)
    {
        AcceptConsent();
        Select(0, s => s.PlanetSelectIntFunction());
        uiManager.PlanetUnlock();
        Research(0);
        if (crafter)
        {
            Research(2);
        }
        homebase.cash = 1e7f;
    }

    private void BuildPrestigeRoom(int room)
    {
        homebase.prestigeCurrency = 1000;
        // The room number goes into slot 0 of the construct array and is then turned into a
        // reward, so each call builds exactly one room; the 1000 prestige currency covers its
        // cost.
        Get<Prestige>().prestigeConstructRoomInt[0] = room;
        Select(0, s => s.PrestigeRewardSelectFunction());
        Get<Prestige>().NewReward();
    }

    private void PickRecipe(int smelter, int recipe, Action select)
    {
        Select(smelter, s => s.SmelterSelectIntFunction());
        uiManager.SmeltRecipePanelOpen();
        Select(recipe, s => s.RecipeSelectIntFunction());
        select();
    }

    [Fact]
    public void PickingARecipeShowsThatRecipesOwnIngredientCounts()
    {
        NewGameWithFurnace();
        uiManager.SmeltPanelOpen();
        Select(7, s => s.RecipeSelectIntFunction());
        smelting.RecipeUnlock();
        // Recipe 7 has two ingredients, and each count label must show the stock of its own
        // ingredient over that ingredient's requirement.
        homebase.resourceCount[smelting.ingredient[7, 0]] = 5;
        homebase.resourceCount[smelting.ingredient[7, 1]] = 1;
        PickRecipe(0, 7, smelting.RecipeSelect);
        Assert.Equal("5/" + smelting.ingredientCountRequired[7, 0], uiManager.smeltIngredientCountText0[0].text);
        Assert.Equal("1/" + smelting.ingredientCountRequired[7, 1], uiManager.smeltIngredientCountText1[0].text);
    }

    [Fact]
    public void SmelterTakesTheIngredientsRunsAndAddsTheProductAndCancelGivesThemBack()
    {
        NewGameWithFurnace();
        uiManager.SmeltPanelOpen();
        Assert.True(uiManager.smeltTileObject[1].activeSelf);
        Assert.Equal("$ 50.00K", uiManager.smelterUnlockPriceText[1].text);

        Select(1, s => s.SmelterSelectIntFunction());
        smelting.SmelterUnlock();
        // The smelter 1 unlock charges exactly the $50.00K shown on its price label.
        Assert.Equal(1e7f - 50000, homebase.cash);
        Assert.True(uiManager.smeltTileObject[2].activeSelf);
        Select(1, s => s.RecipeSelectIntFunction());
        smelting.RecipeUnlock();
        // Unlocking recipe 1 costs a further 3000 (53000 in total minus the 50000 already spent).
        Assert.Equal(1e7f - 53000, homebase.cash);
        Assert.Equal("1000", uiManager.recipeSmeltResourceCountRequiredText0[1].text);

        homebase.resourceCount[0] = 2500;
        PickRecipe(0, 0, smelting.RecipeSelect);
        // Picking recipe 0 takes its 1000 required units at once: 2500 - 1000 = 1500.
        Assert.Equal(1500, homebase.resourceCount[0]);
        Run(0.2f);
        Assert.Equal("1.50K/1.00K", uiManager.smeltIngredientCountText0[0].text);
        Assert.EndsWith("s", uiManager.smeltSliderTimeText[0].text);

        // With no stock of resource 1, smelter 1 cannot start and its timer label reads OFF
        // instead of a time.
        homebase.resourceCount[1] = 0;
        PickRecipe(1, 1, smelting.RecipeSelect);
        Run(0.2f);
        Assert.False(smelting.smelterOn[1]);
        Assert.Equal("OFF", uiManager.smeltSliderTimeText[1].text);

        // Moving the end date one second into the past makes the next update finish the cycle.
        smelting.smelterEndDate[0] = DateTime.Now.AddSeconds(-1);
        Run(0.2f);
        Assert.Equal(1, homebase.resourceCount[30]);
        Assert.Equal("1", uiManager.smeltProductCountText[0].text);
        // The finished cycle adds one unit of resource 30 and the smelter restarts right away,
        // taking another 1000 (1500 to 500).
        Assert.Equal(500, homebase.resourceCount[0]);
        Assert.True(smelting.smelterOn[0]);

        Select(0, s => s.SmelterSelectIntFunction());
        uiManager.SmeltCancel();
        // Cancelling refunds the running cycle's 1000 units and shows the empty-slot panel again.
        Assert.Equal(1500, homebase.resourceCount[0]);
        Assert.True(uiManager.smeltNoRecipePanel[0].activeSelf);
    }

    [Fact]
    public void CrafterRunsCraftingRecipesFromTheCraftTab()
    {
        NewGameWithFurnace(crafter: true);
        uiManager.SmeltPanelOpen();
        Assert.True(uiManager.topCraftButton.interactable);
        uiManager.SmeltSwitchToCraft();
        Assert.Equal("$ 1.00M", uiManager.smelterUnlockPriceText[1].text);

        homebase.resourceCount[30] = 12;
        PickRecipe(0, 0, crafting.RecipeSelect);
        Assert.Equal("锻造配方", uiManager.recipePanelTitleText.text);
        Assert.Equal("5", uiManager.recipeCraftResourceCountRequiredText0[0].text);
        // Crafting recipe 0 takes 5 of resource 30: 12 - 5 = 7.
        Assert.Equal(7, homebase.resourceCount[30]);

        crafting.smelterEndDate[0] = DateTime.Now.AddSeconds(-1);
        Run(0.2f);
        Assert.Equal(1, homebase.resourceCount[70]);
        // After one finished cycle the crafter restarts and takes another 5 (7 to 2), so the label
        // shows 2/5.
        Assert.Equal(2, homebase.resourceCount[30]);
        Assert.Equal("2/5", uiManager.smeltIngredientCountText0[0].text);

        Select(1, s => s.RecipeSelectIntFunction());
        crafting.RecipeUnlock();
        Assert.True(crafting.recipeUnlocked[1]);
        // Unlocking recipe 1 makes the price of the next recipe, slot 2, visible at $50.00K.
        Assert.Equal("$ 50.00K", uiManager.recipeCraftingUnlockText[2].text);
    }

    [Fact]
    public void TooltipNamesThePickedIngredientAndClosesWithOtherPanelsOrBack()
    {
        NewGameWithFurnace();
        uiManager.SmeltPanelOpen();
        PickRecipe(0, 0, smelting.RecipeSelect);
        var tooltips = Get<Tooltips>();

        // numberSelect2 is set before the tooltip selection; indices 0 and 3 on the picked recipe
        // give two different names.
        Get<IntSelect>().numberSelect2 = 0;
        Select(0, s => s.TooltipSelectFunction());
        tooltips.OpenToolTip();
        Assert.True(tooltips.toolTipPanel.activeSelf);
        Assert.Equal("铜", tooltips.toolTipText.text);
        Select(3, s => s.TooltipSelectFunction());
        tooltips.OpenToolTip();
        Assert.Equal("铜锭", tooltips.toolTipText.text);

        // Opening another panel closes the tooltip; the later Escape must close a reopened one
        // too.
        uiManager.ResourcePanelOpen();
        Assert.False(tooltips.toolTipPanel.activeSelf);
        tooltips.OpenToolTip();
        Input.PressKey(KeyCode.Escape);
        PlayerLoop.Frame(0.1f);
        Assert.False(tooltips.toolTipPanel.activeSelf);
    }

    [Fact]
    public void RecipeStartsOnlyWithEveryIngredientAndTakesThemAll()
    {
        NewGameWithFurnace();
        smelting.recipeUnlocked[7] = true;
        homebase.resourceCount[30] = 10;
        // Recipe 7 is unlocked directly, skipping its price; one unit of resource 35 is too few,
        // so picking it starts nothing and takes nothing.
        homebase.resourceCount[35] = 1;
        PickRecipe(0, 7, smelting.RecipeSelect);
        Assert.False(smelting.smelterOn[0]);
        Assert.Equal(10, homebase.resourceCount[30]);

        homebase.resourceCount[35] = 2;
        // Once stock suffices, an update starts the waiting smelter by itself, and both counts
        // dropping to 0 shows the full amounts were taken.
        Run(1.1f);
        Assert.True(smelting.smelterOn[0]);
        Assert.Equal(0, homebase.resourceCount[30]);
        Assert.Equal(0, homebase.resourceCount[35]);
    }

    [Fact]
    public void PrestigeRoomsCutTheirOwnRecipeCounts()
    {
        NewGameWithFurnace();
        BuildPrestigeRoom(12);
        // Room 12 divides only crafting counts by 1.1 (5 / 1.1 ≈ 4.545), leaving smelting's 1000;
        // room 11 then cuts smelting to 1000 / 1.1 ≈ 909.09.
        Assert.Equal(5 / 1.1f, crafting.ingredientCountRequired[0, 0], 3);
        Assert.Equal(1000, smelting.ingredientCountRequired[0, 0]);
        BuildPrestigeRoom(11);
        Assert.Equal(1000 / 1.1f, smelting.ingredientCountRequired[0, 0], 2);
    }

    [Fact]
    public void SmelterAndWorkshopRoomsAndTheEpicBundleSpeedUpRecipes()
    {
        NewGameWithFurnace(crafter: true);
        BuildPrestigeRoom(3);
        BuildPrestigeRoom(4);
        homebase.EpicBundleUnlock();
        // Rooms 3 and 4 each give a benefit factor and the epic bundle multiplies it by 1.5; base
        // cycles are 20 s for smelting and 60 s for crafting, so a bonus of 2 gives 10 s and 30 s.
        float smeltBonus = Get<Prestige>().prestigeRewardBenefit[3] * 1.5f;
        float craftBonus = Get<Prestige>().prestigeRewardBenefit[4] * 1.5f;
        Assert.True(smeltBonus > 1.5f && craftBonus > 1.5f);

        homebase.resourceCount[0] = 1000;
        homebase.resourceCount[30] = 5;
        uiManager.SmeltPanelOpen();
        PickRecipe(0, 0, smelting.RecipeSelect);
        uiManager.SmeltSwitchToCraft();
        PickRecipe(0, 0, crafting.RecipeSelect);
        Assert.Equal(20 / smeltBonus, (smelting.smelterEndDate[0] - smelting.smelterStartDate[0]).TotalSeconds, 1);
        Assert.Equal(60 / craftBonus, (crafting.smelterEndDate[0] - crafting.smelterStartDate[0]).TotalSeconds, 1);
    }

    [Fact]
    public void ABoostStartingThenEndingKeepsTheShareOfTheCycleDone()
    {
        NewGameWithFurnace(crafter: true);
        homebase.resourceCount[0] = 1000;
        homebase.resourceCount[30] = 5;
        homebase.darkMatter = 100;
        uiManager.SmeltPanelOpen();
        PickRecipe(0, 0, smelting.RecipeSelect);
        uiManager.SmeltSwitchToCraft();
        PickRecipe(0, 0, crafting.RecipeSelect);
        // Shifting both dates back by 10 s of a 20 s smelt and 30 s of a 60 s craft leaves each
        // cycle half done.
        smelting.smelterStartDate[0] = smelting.smelterStartDate[0].AddSeconds(-10);
        smelting.smelterEndDate[0] = smelting.smelterEndDate[0].AddSeconds(-10);
        crafting.smelterStartDate[0] = crafting.smelterStartDate[0].AddSeconds(-30);
        crafting.smelterEndDate[0] = crafting.smelterEndDate[0].AddSeconds(-30);
        Run(1.1f);
        var boosts = Get<Boosts>();
        boosts.ProductionBoostStart();
        Run(1.1f);
        // Backdating the boost start by 301 s makes it expire on the next update; the remaining 10
        // s and 30 s must survive the boost starting and ending, so half of each cycle is still
        // left.
        boosts.productionBoostStartDate = DateTime.Now.AddSeconds(-301);
        Run(1.1f);
        Assert.False(boosts.productionBoostActive);
        Assert.Equal(10, (smelting.smelterEndDate[0] - DateTime.Now).TotalSeconds, 0);
        Assert.Equal(30, (crafting.smelterEndDate[0] - DateTime.Now).TotalSeconds, 0);
    }
}
