/*
 * Holds the player's current choices as static integers shared by every component. Each UI button
 * carries its own IntSelect with its own numberSelect, and its handler copies that number into one
 * static field. Other classes, such as Beacon, read the field later. The last button tapped wins,
 * and each value stays until it is overwritten.
 */
using UnityEngine;

public class IntSelect : MonoBehaviour {

    //SELECT INTS
    public static int planetSelectInt;
    public static int resourceSelectInt;
    public static int smelterSelectInt;
    public static int recipeSelectInt;
    public static int achievementSelectInt;
    public static int roverSelectInt;
    public static int roverMissionSelectInt;
    public static int projectSelectInt;
    public static int managerSelectInt;
    public static int managerPromoteSelectInt;
    public static int managerDiscardSelectInt;
    public static int prestigeRewardSelectInt;
    public static int taskRewardSelectInt;
    public static int tooltipSelectInt;
    public static int tooltipSmelterInt;
    /// <summary>
    /// Read by Beacon.Upgrade and TextColorChangeFunction, together with beaconUpgradeSelectInt (0
    /// for mine, 1 for speed, any other value for cargo).
    /// </summary>
    public static int beaconSelectInt;
    public static int beaconUpgradeSelectInt;

    /// <summary>
    /// The value this instance writes into a static field.
    /// </summary>
    public int numberSelect;
    /// <summary>
    /// Second value, written only by TooltipSelectFunction.
    /// </summary>
    public int numberSelect2;

    public void PlanetSelectIntFunction() {
        planetSelectInt = numberSelect;
    }

    public void ResourceSelectIntFunction()
    {
       
        resourceSelectInt = numberSelect;
    }

    public void SmelterSelectIntFunction() {
        smelterSelectInt = numberSelect;
    }

    public void RecipeSelectIntFunction() {
        recipeSelectInt = numberSelect;
    }

    public void AchievementSelectIntFunction() {
        achievementSelectInt = numberSelect;
    }

    public void RoverSelectIntFunction() {
        roverSelectInt = numberSelect;
    }

    public void RoverMissionSelectIntFunction() {
        roverMissionSelectInt = numberSelect;
    }

    public void ProjectSelectIntFunction() {
        projectSelectInt = numberSelect;
    }

    public void ManagerSelectIntFunction() {
        managerSelectInt = numberSelect;
    }

    public void ManagerSelectPromoteFunction() {
        managerPromoteSelectInt = numberSelect;
    }

    public void ManagerDiscardSelectFunction() {
        managerDiscardSelectInt = numberSelect;
    }

    public void PrestigeRewardSelectFunction() {
        prestigeRewardSelectInt = numberSelect;
    }

    public void TaskRewardSelectFunction() {
        taskRewardSelectInt = numberSelect;
    }

    public void TooltipSelectFunction() {
        tooltipSelectInt = numberSelect;
        // One tap sets both tooltip fields, from numberSelect and numberSelect2.
        tooltipSmelterInt = numberSelect2;
    }

    public void BeaconSelectFunction() {
        beaconSelectInt = numberSelect;
    }

    public void BeaconUpgradeSelectFunction() {
        beaconUpgradeSelectInt = numberSelect;
    }

}
