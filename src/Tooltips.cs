using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Name tooltip for the recipe boxes of the smelting and crafting panel.
/// </summary>
public class Tooltips : MonoBehaviour
{
    public UIManager uiManager;
    public Homebase homebase;
    public Smelting smelting;
    public Crafting crafting;

    public GameObject toolTipPanel;
    public Text toolTipText;

    /// <summary>
    /// Shows the name of the resource in slot tooltipSelectInt of smelter tooltipSmelterInt. Slots
    /// 0 to 2 are the recipe's ingredients and slot 3 its product, as the panel lays out
    /// smeltIngredientImage0/1/2 and smeltProductImage. The open tab decides smelting or crafting.
    /// </summary>
    public void OpenToolTip()
    {
        int resource;
        if (uiManager.smeltSpecificPanelOpenBool)
        {
            if (IntSelect.tooltipSelectInt == 3)
            {
                resource = smelting.product[smelting.recipeNumber[IntSelect.tooltipSmelterInt]];
            }
            else
            {
                resource = smelting.ingredient[smelting.recipeNumber[IntSelect.tooltipSmelterInt], IntSelect.tooltipSelectInt];
            }
        }
        else
        {
            if (IntSelect.tooltipSelectInt == 3)
            {
                resource = crafting.product[crafting.recipeNumber[IntSelect.tooltipSmelterInt]];
            }
            else
            {
                resource = crafting.ingredient[crafting.recipeNumber[IntSelect.tooltipSmelterInt], IntSelect.tooltipSelectInt];
            }
        }
        toolTipText.text = homebase.resourceName[resource];
        toolTipPanel.SetActive(true);
    }

    /// <summary>
    /// Called by UIManager.CloseAll on every panel change; hiding a hidden panel changes nothing.
    /// </summary>
    public void CloseToolTip()
    {
        toolTipPanel.SetActive(false);
    }
}
