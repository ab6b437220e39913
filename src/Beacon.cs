/*
 * Spends tokens, which Ads.ClaimReward raises by one per claim, on upgrades to galaxy clusters,
 * each upgrade raising one cluster's mine, speed or cargo multiplier by 0.02. CalculateBonuses
 * turns the per-cluster levels into per-planet multipliers. Cluster 0 covers planets 0 to 3 and
 * each later cluster covers three planets, up to cluster 19, which covers 58 and 59. Everything
 * depends on projectUnlockedBool[49]: without it every planet multiplier is 1 and the beacon
 * object is hidden. The chosen cluster and bonus come from IntSelect's static fields, set by
 * buttons before Upgrade runs, and planets.AllPlanetCalcs is called after each upgrade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Beacon : MonoBehaviour {

    public Homebase homebase;
    public Planets planets;
    public Sounds sounds;
    public UIManager uiManager;
    public Projects projects;

    //Cluster Data
    public int tokens; //saveFile
    /// <summary>
    /// Running total of tokens charged by Upgrade; it only grows.
    /// </summary>
    public int tokensSpent; //saveFile, for achievements
    /// <summary>
    /// Upgrades bought per cluster. Each Upgrade raises it and exactly one of the three bonus
    /// levels, and 25 is the cap checked by the panel.
    /// </summary>
    public int[] clusterLevel; //saveFile
    /// <summary>
    /// Per-cluster counts of mine, speed and cargo upgrades, each turned into one multiplier by
    /// CalculateBonuses.
    /// </summary>
    public int[] mineBonusLevel; //saveFile
    public int[] speedBonusLevel; //saveFile
    public int[] cargoBonusLevel; //saveFile
    /// <summary>
    /// Per-cluster multipliers of 1 + 0.02 per bonus level, so level 10 gives 1.20.
    /// </summary>
    public float[] mineBonus;
    public float[] speedBonus;
    public float[] cargoBonus;

    /// <summary>
    /// Per-planet copies of the cluster multipliers, indexed by planet and filled from the cluster
    /// arrays by CalculateBonuses.
    /// </summary>
    public float[] planetMineBonus;
    public float[] planetSpeedBonus;
    public float[] planetCargoBonus;
    /// <summary>
    /// Next upgrade price per cluster, refreshed by CalculateUpgradeCosts only for clusters up to
    /// maxClusterUnlocked.
    /// </summary>
    public int[] clusterUpgradeCost;
    /// <summary>
    /// Highest cluster index open to the player. Loops run up to and including it, so every
    /// per-cluster array needs at least maxClusterUnlocked + 1 entries.
    /// </summary>
    public int maxClusterUnlocked;

    public GameObject beaconObject; //see "UIManager. ShowUI"
    public GameObject beaconPanel; //see "UIManager. PanelOpen"
    public GameObject beaconSpecificPanel; //see HomebasePanel
    public bool beaconPanelOpenBool;
    public GameObject beaconSelectBonusPanel;
    /// <summary>
    /// Per-cluster UI arrays, indexed the same way as clusterLevel.
    /// </summary>
    public GameObject[] beaconTileObject;
    public Button[] upgradeButton;
    public Text[] upgradeButtonCostText;
    public Text[] mineBonusText;
    public Text[] speedBonusText;
    public Text[] cargoBonusText;
    public Text tokensText;
    public Text descriptionText;
    public GameObject helpArrow;

    public bool beaconUnlockedOnceBool;

    public GameObject tokenAnimationObject;
    public Image tokenAnimationImage;

    public void BeaconInitialization() {

        //beacon max cluster unlocked
        CalculateMaxCluster();

        // Recomputes the multipliers at start, so they are set, or reset to 1, before anything
        // reads them.
        CalculateBonuses();

        // Project 49 gates the whole beacon; the same index is tested in CalculateBonuses and
        // TokenEarnedAnimationStart.
        if (projects.projectUnlockedBool[49]) {
            beaconObject.SetActive(true);
        }
        else {
            beaconObject.SetActive(false);
        }

    }

    //BEACON PANEL
    public void BeaconPanelOpen() {

        sounds.Sound0();

        // Opens on the cluster overview; the bonus choice subpanel stays hidden until an upgrade
        // button is tapped.
        beaconPanel.SetActive(true);
        beaconPanelOpenBool = true;
        beaconSpecificPanel.SetActive(true);
        beaconSelectBonusPanel.SetActive(false);
        BeaconPanelUpdate();
        // Opening the panel dismisses the help arrow.
        helpArrow.SetActive(false);

    }

    public void UpgradeButtonTap() {

        sounds.Sound0();

        // Swaps to the bonus choice. The cluster index must already be in
        // IntSelect.beaconSelectInt, because Upgrade reads it from there.
        beaconSpecificPanel.SetActive(false);
        beaconSelectBonusPanel.SetActive(true);

    }

    public void BeaconPanelUpdate() {

        // The max cluster and costs are refreshed first, so tiles and button states match current
        // progress and levels.
        CalculateMaxCluster();

        CalculateUpgradeCosts();

        tokensText.text = tokens.ToString("f0");

        // Runs for clusters 0 to maxClusterUnlocked inclusive; higher tiles are not touched here.
        for (int i = 0; i <= maxClusterUnlocked; i++) {
            beaconTileObject[i].SetActive(true);

            // The description depends only on whether ads are disabled, so it is the same for
            // every cluster.
            if (!homebase.disableAdsUnlockedBool) {
                descriptionText.text = "每观看一次视频广告获取一代币，消耗代币获取强力星球奖励";
            }
            else {
                descriptionText.text = "每从方舟获取礼物获得一代币， 并每天自动赚取25 (为'无法观看广告'准备)";
            }

            // Shown with two decimals, so bonus level 5 reads "x1.10".
            mineBonusText[i].text = "x" + mineBonus[i].ToString("f2");
            speedBonusText[i].text = "x" + speedBonus[i].ToString("f2");
            cargoBonusText[i].text = "x" + cargoBonus[i].ToString("f2");

            if (clusterLevel[i] < 25) {
                // The cost is shown as a token count; at level 25 or above the label reads Max and
                // the stored cost is not shown.
                upgradeButtonCostText[i].text = "x " + clusterUpgradeCost[i];
            }
            else {
                upgradeButtonCostText[i].text = " Max";
            }

            // Enabled only when the player can pay and the cluster is below 25. For example, level
            // 3 costs 16, so 15 tokens leave the button off and 16 turn it on.
            if(tokens >= clusterUpgradeCost[i] && clusterLevel[i] < 25) {
                upgradeButton[i].interactable = true;
            }
            else {
                upgradeButton[i].interactable = false;
            }
        }
    }

    public void BeaconPanelClose() {

        sounds.Sound1();

        beaconPanel.SetActive(false);
        beaconPanelOpenBool = false;
        // Hiding the bonus choice here means the next open starts on the overview even if the
        // player left during a choice.
        beaconSelectBonusPanel.SetActive(false);

    }

    public void Upgrade() {

        sounds.Sound0();

        beaconSelectBonusPanel.SetActive(false);
        beaconSpecificPanel.SetActive(true);

        // Expects the tapped button to have been enabled by BeaconPanelUpdate; tokens and the cap
        // of 25 are not rechecked here.
        clusterLevel[IntSelect.beaconSelectInt]++;

        // 0 selects mine, 1 selects speed, and any other value selects cargo.
        if (IntSelect.beaconUpgradeSelectInt == 0) {
            mineBonusLevel[IntSelect.beaconSelectInt]++; 
        }
        else if (IntSelect.beaconUpgradeSelectInt == 1) {
            speedBonusLevel[IntSelect.beaconSelectInt]++;
        }
        else {
            cargoBonusLevel[IntSelect.beaconSelectInt]++;
        }

        // The cost charged was computed for the level before this upgrade; BeaconPanelUpdate below
        // then prices the next one.
        tokens -= clusterUpgradeCost[IntSelect.beaconSelectInt];

        tokensSpent += clusterUpgradeCost[IntSelect.beaconSelectInt];

        // Order matters: bonuses first, then the panel redraw that shows them, then
        // planets.AllPlanetCalcs so planets recalculate with the new multipliers.
        CalculateBonuses();
        BeaconPanelUpdate();
        planets.AllPlanetCalcs();

        // The coroutine keeps the selection made for this upgrade, so a later selection does not
        // change which text it recolours.
        StartCoroutine("TextColorChangeFunction");

    }

   /// <summary>
   /// Rebuilds every multiplier from the stored levels, so repeated calls give the same result.
   /// </summary>
   public void CalculateBonuses() {

        //if for unlock
        if (projects.projectUnlockedBool[49]) {

            //amount added to bonuses per level
            for (int i = 0; i < mineBonus.Length; i++) {

                // mineBonus.Length sets how many clusters are read, so the level and bonus arrays
                // must be at least that long.
                mineBonus[i] = 1f + (mineBonusLevel[i] * 0.02f);
                speedBonus[i] = 1f + (speedBonusLevel[i] * 0.02f);
                cargoBonus[i] = 1f + (cargoBonusLevel[i] * 0.02f);

            }

            // Cluster 0 covers four planets, 0 to 3, and each later block covers three. For
            // example, planet 8 falls in 7 to 9 and takes cluster 2; the final block covers only
            // 58 and 59.
            for (int i = 0; i < 4; i++) {

                planetMineBonus[i] = mineBonus[0];
                planetSpeedBonus[i] = speedBonus[0];
                planetCargoBonus[i] = cargoBonus[0];

            }
            for (int i = 4; i < 7; i++) {

                planetMineBonus[i] = mineBonus[1];
                planetSpeedBonus[i] = speedBonus[1];
                planetCargoBonus[i] = cargoBonus[1];

            }
            for (int i = 7; i < 10; i++) {

                planetMineBonus[i] = mineBonus[2];
                planetSpeedBonus[i] = speedBonus[2];
                planetCargoBonus[i] = cargoBonus[2];

            }
            for (int i = 10; i < 13; i++) {

                planetMineBonus[i] = mineBonus[3];
                planetSpeedBonus[i] = speedBonus[3];
                planetCargoBonus[i] = cargoBonus[3];

            }
            for (int i = 13; i < 16; i++) {

                planetMineBonus[i] = mineBonus[4];
                planetSpeedBonus[i] = speedBonus[4];
                planetCargoBonus[i] = cargoBonus[4];

            }
            for (int i = 16; i < 19; i++) {

                planetMineBonus[i] = mineBonus[5];
                planetSpeedBonus[i] = speedBonus[5];
                planetCargoBonus[i] = cargoBonus[5];

            }
            for (int i = 19; i < 22; i++) {

                planetMineBonus[i] = mineBonus[6];
                planetSpeedBonus[i] = speedBonus[6];
                planetCargoBonus[i] = cargoBonus[6];

            }
            for (int i = 22; i < 25; i++) {

                planetMineBonus[i] = mineBonus[7];
                planetSpeedBonus[i] = speedBonus[7];
                planetCargoBonus[i] = cargoBonus[7];

            }
            for (int i = 25; i < 28; i++) {

                planetMineBonus[i] = mineBonus[8];
                planetSpeedBonus[i] = speedBonus[8];
                planetCargoBonus[i] = cargoBonus[8];

            }
            for (int i = 28; i < 31; i++) {

                planetMineBonus[i] = mineBonus[9];
                planetSpeedBonus[i] = speedBonus[9];
                planetCargoBonus[i] = cargoBonus[9];

            }
            for (int i = 31; i < 34; i++) {

                planetMineBonus[i] = mineBonus[10];
                planetSpeedBonus[i] = speedBonus[10];
                planetCargoBonus[i] = cargoBonus[10];

            }
            for (int i = 34; i < 37; i++) {

                planetMineBonus[i] = mineBonus[11];
                planetSpeedBonus[i] = speedBonus[11];
                planetCargoBonus[i] = cargoBonus[11];

            }
            for (int i = 37; i < 40; i++) {

                planetMineBonus[i] = mineBonus[12];
                planetSpeedBonus[i] = speedBonus[12];
                planetCargoBonus[i] = cargoBonus[12];

            }
            for (int i = 40; i < 43; i++) {

                planetMineBonus[i] = mineBonus[13];
                planetSpeedBonus[i] = speedBonus[13];
                planetCargoBonus[i] = cargoBonus[13];

            }
            for (int i = 43; i < 46; i++) {

                planetMineBonus[i] = mineBonus[14];
                planetSpeedBonus[i] = speedBonus[14];
                planetCargoBonus[i] = cargoBonus[14];

            }
            for (int i = 46; i < 49; i++) {

                planetMineBonus[i] = mineBonus[15];
                planetSpeedBonus[i] = speedBonus[15];
                planetCargoBonus[i] = cargoBonus[15];

            }
            for (int i = 49; i < 52; i++) {

                planetMineBonus[i] = mineBonus[16];
                planetSpeedBonus[i] = speedBonus[16];
                planetCargoBonus[i] = cargoBonus[16];

            }
            for (int i = 52; i < 55; i++) {

                planetMineBonus[i] = mineBonus[17];
                planetSpeedBonus[i] = speedBonus[17];
                planetCargoBonus[i] = cargoBonus[17];

            }
            for (int i = 55; i < 58; i++) {

                planetMineBonus[i] = mineBonus[18];
                planetSpeedBonus[i] = speedBonus[18];
                planetCargoBonus[i] = cargoBonus[18];

            }
            for (int i = 58; i < 60; i++) {

                planetMineBonus[i] = mineBonus[19];
                planetSpeedBonus[i] = speedBonus[19];
                planetCargoBonus[i] = cargoBonus[19];

            }

        }

        //error crutch
        for (int i = 0; i < planets.planetUnlocked.Length; i++) {
            // Any multiplier below 1, such as a 0 in a slot never written, is raised to 1 for each
            // planet index in planetUnlocked.
            if(planetMineBonus[i] < 1) {
                planetMineBonus[i] = 1;
            }
            if (planetSpeedBonus[i] < 1) {
                planetSpeedBonus[i] = 1;
            }
            if (planetCargoBonus[i] < 1) {
                planetCargoBonus[i] = 1;
            }
        }

        //returning bonuses to 1 if beacon project not unlocked
        if (!projects.projectUnlockedBool[49]) {
            // Without the beacon project every planet multiplier is forced to 1, whatever levels
            // are stored.
            for (int i = 0; i < planets.planetUnlocked.Length; i++) {
                planetMineBonus[i] = 1f;
                planetSpeedBonus[i] = 1f;
                planetCargoBonus[i] = 1f;
            }
        }

    }

    public void CalculateUpgradeCosts() {

        // Only open clusters are priced; costs for higher clusters keep their previous values.
        for (int i = 0; i <= maxClusterUnlocked; i++) {
            // Levels 0 to 4 cost 4, 8, 12, 16 and 20. From level 5 the cost rises by 5 per
            // level: level 5 costs 25 and level 20 costs 100. At level 25 or above the stored cost
            // is left unchanged and the panel shows Max.
            if (clusterLevel[i] < 5) {
                clusterUpgradeCost[i] = (clusterLevel[i] + 1) * 4;
            }
            else if (clusterLevel[i] == 5) {
                clusterUpgradeCost[i] = 25;
            }
            else if (clusterLevel[i] == 6) {
                clusterUpgradeCost[i] = 30;
            }
            else if (clusterLevel[i] == 7) {
                clusterUpgradeCost[i] = 35;
            }
            else if (clusterLevel[i] == 8) {
                clusterUpgradeCost[i] = 40;
            }
            else if (clusterLevel[i] == 9) {
                clusterUpgradeCost[i] = 45;
            }
            else if (clusterLevel[i] == 10) {
                clusterUpgradeCost[i] = 50;
            }
            else if (clusterLevel[i] == 11) {
                clusterUpgradeCost[i] = 55;
            }
            else if (clusterLevel[i] == 12) {
                clusterUpgradeCost[i] = 60;
            }
            else if (clusterLevel[i] == 13) {
                clusterUpgradeCost[i] = 65;
            }
            else if (clusterLevel[i] == 14) {
                clusterUpgradeCost[i] = 70;
            }
            else if (clusterLevel[i] == 15) {
                clusterUpgradeCost[i] = 75;
            }
            else if (clusterLevel[i] == 16) {
                clusterUpgradeCost[i] = 80;
            }
            else if (clusterLevel[i] == 17) {
                clusterUpgradeCost[i] = 85;
            }
            else if (clusterLevel[i] == 18) {
                clusterUpgradeCost[i] = 90;
            }
            else if (clusterLevel[i] == 19) {
                clusterUpgradeCost[i] = 95;
            }
            else if (clusterLevel[i] == 20) {
                clusterUpgradeCost[i] = 100;
            }
            else if (clusterLevel[i] == 21) {
                clusterUpgradeCost[i] = 105;
            }
            else if (clusterLevel[i] == 22) {
                clusterUpgradeCost[i] = 110;
            }
            else if (clusterLevel[i] == 23) {
                clusterUpgradeCost[i] = 115;
            }
            else if (clusterLevel[i] == 24) {
                clusterUpgradeCost[i] = 120;
            }
        }

    }

    public void CalculateMaxCluster() {

        // Every test uses bestPlanetUnlockedEver, so clusters stay open after a sale. The
        // mapping matches the bonus clusters: planets 4 to 6 open cluster 1, and so on. A value of
        // 60 or more leaves the previous result unchanged.
        if (planets.bestPlanetUnlockedEver < 4) {
            // For example, a best-ever planet of 12 falls in the 10 to 12 range below, giving
            // cluster 3 and tiles 0 to 3.
            maxClusterUnlocked = 0;
        }
        else if(planets.bestPlanetUnlockedEver >= 4 && planets.bestPlanetUnlockedEver < 7) {
            maxClusterUnlocked = 1;
        }
        else if (planets.bestPlanetUnlockedEver >= 7 && planets.bestPlanetUnlockedEver < 10) {
            maxClusterUnlocked = 2;
        }

        else if (planets.bestPlanetUnlockedEver >= 10 && planets.bestPlanetUnlockedEver < 13) {
            maxClusterUnlocked = 3;
        }
        else if (planets.bestPlanetUnlockedEver >= 13 && planets.bestPlanetUnlockedEver < 16) {
            maxClusterUnlocked = 4;
        }
        else if (planets.bestPlanetUnlockedEver >= 16 && planets.bestPlanetUnlockedEver < 19) {
            maxClusterUnlocked = 5;
        }

        else if (planets.bestPlanetUnlockedEver >= 19 && planets.bestPlanetUnlockedEver < 22) {
            maxClusterUnlocked = 6;
        }
        else if (planets.bestPlanetUnlockedEver >= 22 && planets.bestPlanetUnlockedEver < 25) {
            maxClusterUnlocked = 7;
        }
        else if (planets.bestPlanetUnlockedEver >= 25 && planets.bestPlanetUnlockedEver < 28) {
            maxClusterUnlocked = 8;
        }

        else if (planets.bestPlanetUnlockedEver >= 28 && planets.bestPlanetUnlockedEver < 31) {
            maxClusterUnlocked = 9;
        }
        else if (planets.bestPlanetUnlockedEver >= 31 && planets.bestPlanetUnlockedEver < 34) {
            maxClusterUnlocked = 10;
        }
        else if (planets.bestPlanetUnlockedEver >= 34 && planets.bestPlanetUnlockedEver < 37) {
            maxClusterUnlocked = 11;
        }

        else if (planets.bestPlanetUnlockedEver >= 37 && planets.bestPlanetUnlockedEver < 40) {
            maxClusterUnlocked = 12;
        }
        else if (planets.bestPlanetUnlockedEver >= 40 && planets.bestPlanetUnlockedEver < 43) {
            maxClusterUnlocked = 13;
        }
        else if (planets.bestPlanetUnlockedEver >= 43 && planets.bestPlanetUnlockedEver < 46) {
            maxClusterUnlocked = 14;
        }

        else if (planets.bestPlanetUnlockedEver >= 46 && planets.bestPlanetUnlockedEver < 49) {
            maxClusterUnlocked = 15;
        }
        else if (planets.bestPlanetUnlockedEver >= 49 && planets.bestPlanetUnlockedEver < 52) {
            maxClusterUnlocked = 16;
        }
        else if (planets.bestPlanetUnlockedEver >= 52 && planets.bestPlanetUnlockedEver < 55) {
            maxClusterUnlocked = 17;
        }

        else if (planets.bestPlanetUnlockedEver >= 55 && planets.bestPlanetUnlockedEver < 58) {
            maxClusterUnlocked = 18;
        }
        else if (planets.bestPlanetUnlockedEver >= 58 && planets.bestPlanetUnlockedEver < 60) {
            maxClusterUnlocked = 19;
        }

    }

    public IEnumerator TextColorChangeFunction() {

        int cluster = IntSelect.beaconSelectInt;
        int bonus = IntSelect.beaconUpgradeSelectInt;
        // After 0.7 seconds the upgraded value turns green for 1 second and then returns to the
        // normal colour, 1.7 seconds in all.
        yield return new WaitForSeconds(0.7f);

        if (bonus == 0) {
            mineBonusText[cluster].color = uiManager.greenColor;
        }
        else if (bonus == 1) {
            speedBonusText[cluster].color = uiManager.greenColor;
        }
        else {
            cargoBonusText[cluster].color = uiManager.greenColor;
        }

        yield return new WaitForSeconds(1f);

        if (bonus == 0) {
            mineBonusText[cluster].color = uiManager.planetUpgradeButtonEnabledColor;
        }
        else if (bonus == 1) {
            speedBonusText[cluster].color = uiManager.planetUpgradeButtonEnabledColor;
        }
        else {
            cargoBonusText[cluster].color = uiManager.planetUpgradeButtonEnabledColor;
        }

    }


    public void TokenEarnedAnimationStart() {
        // The caller still grants the token when this is skipped; only the visual is tied to the
        // beacon project.
        if (projects.projectUnlockedBool[49]) {
            StartCoroutine("TokenEarnedAnimation");
        }
    }

    public IEnumerator TokenEarnedAnimation() {

        // Waits 1 second before the token image appears.
        yield return new WaitForSeconds(1);

        tokenAnimationObject.SetActive(true);
        // Alpha is set back to full at once, because the previous run left it faded to 0.
        tokenAnimationImage.CrossFadeAlpha(1, 0f, false);

        // The image stays visible for 1 second, fades over 0.5 seconds, and is hidden once the
        // fade has finished.
        yield return new WaitForSeconds(1f);
        tokenAnimationImage.CrossFadeAlpha(0, 0.5f, false);

        yield return new WaitForSeconds(0.5f);

        tokenAnimationObject.SetActive(false);

    }


}
