/*
 * Runs a timed challenge that lasts 24 hours after starting, turning the galaxy's total value at
 * the end into a dark matter reward and a number of resource badges. StartChallenge sets the end
 * time and sells the galaxy, and a one-second coroutine calls ChallengeEnd once that time passes.
 * ChallengeEnd freezes the galaxy value, and CalculateChallengeReward maps it to a tier.
 * RewardCollect then pays the dark matter, and BadgesPick and BadgeAssign spread the badges over
 * unlocked resources and reveal them on the star panel. A slower checker coroutine shows the
 * challenge button when a new challenge or an unclaimed reward is available.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class Challenge : MonoBehaviour {
	public Homebase homebase;
	public UIManager uiManager;
	public Planets planets;
	public Sounds sounds;
	public Prestige prestige;
	public SaveLoad saveLoad;
	public Dialogue dialogue;
	public GameObject challengeStartPanel;
	public GameObject challengeStartSpecificPanel;
	public GameObject challengeProgressPanel;
	public GameObject challengePrizeDetailPanel;
	public GameObject challengeStartAreYouSurePanel;
	public bool challengeStartPanelOpen = false;
	public bool challengeProgressPanelOpen = false;
	public bool challengePrizeDetailsPanelOpen = false;
	public bool challengeStartAreYouSureOpen = false;
	public Button challengeDoubleCreditsButton;
	public GameObject challengeProgressSpecificPanel;
	public GameObject challengeEndEarlyAreYouSurePanel;
	public bool challengeEndEarlyAreYouSurePanelOpenBool = false;
	public DateTime challengeEndTime;
	/// <summary>
	/// True from StartChallenge until ChallengeEnd; at most one of this and challengeRewardReady is
	/// set by the methods here.
	/// </summary>
	public bool challengeActiveBool = false;
	/// <summary>
	/// Set by ChallengeEnd and cleared by RewardCollect; while true, CalculateChallengeReward reads
	/// the frozen endGalaxyValue instead of the live total.
	/// </summary>
	public bool challengeRewardReady = false;
	public int badgeRewardCount;
	public int darkMatterRewardCount;
	public int[] resourceBadges;
	public float[] resourceBadgeBenefit;
	public TimeSpan challengeTimeRemaining;
	public Text progressTimeRemainingText;
	public Text progressCurrentGalaxyValueText;
	public string currentTierGalaxyValueString;
	public string nextTierGalaxyString;
	public Text currentTierGalaxyValueText;
	public Text nextTierGalaxyValueText;
	public Text currentTierDarkMatter;
	public Text nextTierDarkMatter;
	public Text currentTierBadges;
	public Text nextTierBadges;
	public int nextTierDarkMatterReward;
	public int nextTierBadgeReward;
	public int currentChallengeTier;
	public GameObject endChallengeEarlyButtonObject;
	public GameObject challengeRewardClaimButtonObject;
	public Text baseDarkMatterRewardText;
	public Text galaxyValueForSellGalaxyText;
	public Text prestigeRewardCreditBonusText;
	public Text totalDarkMatterRewardText;
	public GameObject challengeUpperButtonObject;
	public GameObject challengeButtonDot;
	public Image challengeButtonColor;
	public GameObject starPanel;
	public GameObject[] starPanelTile;
	public Image[] starPanelResourceImage;
	public Text[] starPanelResourceName;
	public Text[] starPanelStarCountText;
	/// <summary>
	/// Cached yields: timer paces the challenge and progress-panel loops at one second, and timer2
	/// is rebuilt on each pass of the checker loop.
	/// </summary>
	public WaitForSeconds timer = new WaitForSeconds (1);
	public WaitForSeconds timer2 = new WaitForSeconds (5);
	/// <summary>
	/// Badge count per resource index from the latest BadgesPick, used to label each star tile; it
	/// is indexed by resource, so it must be at least as long as homebase.resourceDiscovered.
	/// </summary>
	public int[] badgePickInt;
	public int starResourcesChosen;
	/// <summary>
	/// Distinct resource indices in the order BadgesPick first chose them; only the first eight
	/// slots are filled, so it needs at least eight entries.
	/// </summary>
	public int[] starTileNumber;
	public bool doubleCreditsBool = false;
	public Button doubleCreditsButton;
	public GameObject doubleCreditsPanel;
	public Text doubleCreditsAmountText;
	public GameObject starPanelNoResourceStarsTextObject;
	public GameObject[] resourceSummaryBadgeObject;
	public Text[] resourceSummaryBadgeText;
	public int day = 0;
	public int challengesCompleted = 0;
	public int bestChallengeTier;
	public int totalBadgesEarned;
	public DateTime lastChallengeStartedTime;
	public DateTime lastChallengeFinishedTime;
	public DateTime nextChallengeAvailableTime;
	public TimeSpan timespanUntilNextChallengeAvailable;
	/// <summary>
	/// Galaxy value captured at the moment the challenge ends, so the reward does not change if the
	/// galaxy grows before it is claimed.
	/// </summary>
	public float endGalaxyValue;
	public float galaxyValueTemp;

	void Start () {
		// The checker runs for the object's whole life, whether or not a challenge is in progress.
		ChallengeCheckerStart ();
		// If a challenge is already marked active when the scene starts, its countdown coroutine
		// is resumed; the stored end time still applies.
		if (challengeActiveBool) {
			challengeUpperButtonObject.SetActive (true);
			ChallengeFunctionStart ();
		}
	}


	public void StartChallenge () {
		// The end time is set before the coroutine starts, so its first check compares against the
		// new deadline rather than a stale one.
		challengeEndTime = DateTime.Now.AddHours (24);
		challengeActiveBool = true;
		StartCoroutine ("ChallengeFunction");
		ChallengeStartAreYouSureClose ();
		ChallengeStartPanelClose ();
		ChallengeProgressPanelOpen ();
		lastChallengeStartedTime = DateTime.Now;
		sounds.Sound0 ();
		// The double-credit choice is read here and then reset, so it applies to this one sale
		// only.
		if (doubleCreditsBool == false) {
			prestige.SellGalaxy ();
		} else {
			prestige.SellGalaxyDouble ();
		}
		doubleCreditsBool = false;
	}

	public void DoubleCreditsFalse () {
		doubleCreditsBool = false;
	}

	public void ChallengeFunctionStart () {
		StartCoroutine ("ChallengeFunction");
	}

	/// <summary>
	/// Polls once a second rather than waiting the full 24 hours, so the saved end time, or one
	/// moved by MoveForward24Hours, takes effect on the next tick.
	/// </summary>
	public IEnumerator ChallengeFunction() {
		while (true) {
			if (DateTime.Now > challengeEndTime) {
				ChallengeEnd ();
			}
			yield return timer;
		}
	}

	public void ChallengeFunctionStop () {
		StopCoroutine ("ChallengeFunction");
	}


	public void ChallengeEnd () {
		// Stopping the loop first keeps ChallengeEnd from running again on the next tick.
		StopCoroutine ("ChallengeFunction");
		challengeActiveBool = false;
		challengeRewardReady = true;
		// The claim button is swapped in here only if the progress panel is showing; otherwise
		// ChallengeProgressPanelUpdate picks the right button when the panel next opens.
		if (challengeProgressPanelOpen == true) {
			ChallengeEndEarlyAreYouSurePanelClose ();
			challengeRewardClaimButtonObject.SetActive (true);
			endChallengeEarlyButtonObject.SetActive (false);
		}
		// The total is recomputed just before it is captured, so the snapshot matches the galaxy
		// at the end time.
		homebase.CalculateGalaxyTotalValue ();
		endGalaxyValue = homebase.galaxyTotalValue;
		CalculateChallengeReward ();
	}




	/// <summary>
	/// Maps the galaxy value to one of 20 tiers, 0 to 19, with a new tier at each power of ten from
	/// 1e6 up to 1e24. It also sets the current and next badge and dark matter rewards and their
	/// labels. For example, 3.5e9 falls in the 1e9 to 1e10 band, giving tier 4 with 4 badges and 20
	/// dark matter, and 5 badges and 25 dark matter at the next tier. A value of exactly 1e6
	/// already counts as tier 1.
	/// </summary>
	public void CalculateChallengeReward () {
		homebase.CalculateGalaxyTotalValue ();
		// Before the end, the preview follows the live galaxy total; after the end, the frozen
		// value is used, so the claimed reward matches the end of the challenge.
		if (challengeRewardReady == true) {
			galaxyValueTemp = endGalaxyValue;
		} else {
			galaxyValueTemp = homebase.galaxyTotalValue;
		}
		if (galaxyValueTemp < 1e6) {
			badgeRewardCount = 0;
			darkMatterRewardCount = 0;
			nextTierBadgeReward = 1;
			nextTierDarkMatterReward = 5;
			currentTierGalaxyValueString = "$ 0";
			nextTierGalaxyString = "$ 1 Mil";
			currentChallengeTier = 0;
		} else if (galaxyValueTemp >= 1e6 && galaxyValueTemp < 1e7) {
			badgeRewardCount = 1;
			darkMatterRewardCount = 5;
			nextTierBadgeReward = 2;
			nextTierDarkMatterReward = 10;
			currentTierGalaxyValueString = "$ 1 Mil";
			nextTierGalaxyString = "$ 10 Mil";
			currentChallengeTier = 1;
		} else if (galaxyValueTemp >= 1e7 && galaxyValueTemp < 1e8) {
			badgeRewardCount = 2;
			darkMatterRewardCount = 10;
			nextTierBadgeReward = 3;
			nextTierDarkMatterReward = 15;
			currentTierGalaxyValueString = "$ 10 Mil";
			nextTierGalaxyString = "$ 100 Mil";
			currentChallengeTier = 2;
		} else if (galaxyValueTemp >= 1e8 && galaxyValueTemp < 1e9) {
			badgeRewardCount = 3;
			darkMatterRewardCount = 15;
			nextTierBadgeReward = 4;
			nextTierDarkMatterReward = 20;
			currentTierGalaxyValueString = "$ 100 Mil";
			nextTierGalaxyString = "$ 1 Bil";
			currentChallengeTier = 3;
		} else if (galaxyValueTemp >= 1e9 && galaxyValueTemp < 1e10) {
			badgeRewardCount = 4;
			darkMatterRewardCount = 20;
			nextTierBadgeReward = 5;
			nextTierDarkMatterReward = 25;
			currentTierGalaxyValueString = "$ 1 Bil";
			nextTierGalaxyString = "$ 10 Bil";
			currentChallengeTier = 4;
		} else if (galaxyValueTemp >= 1e10 && galaxyValueTemp < 1e11) {
			badgeRewardCount = 5;
			darkMatterRewardCount = 25;
			nextTierBadgeReward = 7;
			nextTierDarkMatterReward = 30;
			currentTierGalaxyValueString = "$ 10 Bil";
			nextTierGalaxyString = "$ 100 Bil";
			currentChallengeTier = 5;
		} else if (galaxyValueTemp >= 1e11 && galaxyValueTemp < 1e12) {
			badgeRewardCount = 7;
			darkMatterRewardCount = 30;
			nextTierBadgeReward = 9;
			nextTierDarkMatterReward = 40;
			currentTierGalaxyValueString = "$ 100 Bil";
			nextTierGalaxyString = "$ 1 Tri";
			currentChallengeTier = 6;
		} else if (galaxyValueTemp >= 1e12 && galaxyValueTemp < 1e13) {
			badgeRewardCount = 9;
			darkMatterRewardCount = 40;
			nextTierBadgeReward = 10;
			nextTierDarkMatterReward = 50;
			currentTierGalaxyValueString = "$ 1 Tri";
			nextTierGalaxyString = "$ 10 Tri";
			currentChallengeTier = 7;
		} else if (galaxyValueTemp >= 1e13 && galaxyValueTemp < 1e14) {
			badgeRewardCount = 10;
			darkMatterRewardCount = 50;
			nextTierBadgeReward = 11;
			nextTierDarkMatterReward = 60;
			currentTierGalaxyValueString = "$ 10 Tri";
			nextTierGalaxyString = "$ 100 Tri";
			currentChallengeTier = 8;
		} else if (galaxyValueTemp >= 1e14 && galaxyValueTemp < 1e15) {
			badgeRewardCount = 11;
			darkMatterRewardCount = 60;
			nextTierBadgeReward = 12;
			nextTierDarkMatterReward = 70;
			currentTierGalaxyValueString = "$ 100 Tri";
			nextTierGalaxyString = "$ 1 q";
			currentChallengeTier = 9;
		} else if (galaxyValueTemp >= 1e15 && galaxyValueTemp < 1e16) {
			badgeRewardCount = 12;
			darkMatterRewardCount = 70;
			nextTierBadgeReward = 13;
			nextTierDarkMatterReward = 80;
			currentTierGalaxyValueString = "$ 1 q";
			nextTierGalaxyString = "$ 10 q";
			currentChallengeTier = 10;
		} else if (galaxyValueTemp >= 1e16 && galaxyValueTemp < 1e17) {
			badgeRewardCount = 13;
			darkMatterRewardCount = 80;
			nextTierBadgeReward = 14;
			nextTierDarkMatterReward = 90;
			currentTierGalaxyValueString = "$ 10 q";
			nextTierGalaxyString = "$ 100 q";
			currentChallengeTier = 11;
		} else if (galaxyValueTemp >= 1e17 && galaxyValueTemp < 1e18) {
			badgeRewardCount = 14;
			darkMatterRewardCount = 90;
			nextTierBadgeReward = 15;
			nextTierDarkMatterReward = 100;
			currentTierGalaxyValueString = "$ 100 q";
			nextTierGalaxyString = "$ 1 Q";
			currentChallengeTier = 12;
		} else if (galaxyValueTemp >= 1e18 && galaxyValueTemp < 1e19) {
			badgeRewardCount = 15;
			darkMatterRewardCount = 100;
			nextTierBadgeReward = 16;
			nextTierDarkMatterReward = 115;
			currentTierGalaxyValueString = "$ 1 Q";
			nextTierGalaxyString = "$ 10 Q";
			currentChallengeTier = 13;
		} else if (galaxyValueTemp >= 1e19 && galaxyValueTemp < 1e20) {
			badgeRewardCount = 16;
			darkMatterRewardCount = 115;
			nextTierBadgeReward = 17;
			nextTierDarkMatterReward = 130;
			currentTierGalaxyValueString = "$ 10 Q";
			nextTierGalaxyString = "$ 100 Q";
			currentChallengeTier = 14;
		} else if (galaxyValueTemp >= 1e20 && galaxyValueTemp < 1e21) {
			badgeRewardCount = 17;
			darkMatterRewardCount = 130;
			nextTierBadgeReward = 18;
			nextTierDarkMatterReward = 145;
			currentTierGalaxyValueString = "$ 100 Q";
			nextTierGalaxyString = "$ 1 s";
			currentChallengeTier = 15;
		} else if (galaxyValueTemp >= 1e21 && galaxyValueTemp < 1e22) {
			badgeRewardCount = 18;
			darkMatterRewardCount = 145;
			nextTierBadgeReward = 19;
			nextTierDarkMatterReward = 160;
			currentTierGalaxyValueString = "$ 1 s";
			nextTierGalaxyString = "$ 10 s";
			currentChallengeTier = 16;
		} else if (galaxyValueTemp >= 1e22 && galaxyValueTemp < 1e23) {
			badgeRewardCount = 19;
			darkMatterRewardCount = 160;
			nextTierBadgeReward = 20;
			nextTierDarkMatterReward = 180;
			currentTierGalaxyValueString = "$ 10 s";
			nextTierGalaxyString = "$ 100 s";
			currentChallengeTier = 17;
		} else if (galaxyValueTemp >= 1e23 && galaxyValueTemp < 1e24) {
			badgeRewardCount = 20;
			darkMatterRewardCount = 180;
			nextTierBadgeReward = 22;
			nextTierDarkMatterReward = 200;
			currentTierGalaxyValueString = "$ 100 s";
			nextTierGalaxyString = "$ 1 S";
			currentChallengeTier = 18;
		} else if (galaxyValueTemp >= 1e24) {
			badgeRewardCount = 22;
			darkMatterRewardCount = 200;
			nextTierBadgeReward = 24;
			nextTierDarkMatterReward = 240;
			currentTierGalaxyValueString = "$ 1 S (Max)";
			nextTierGalaxyString = "$ Max";
			currentChallengeTier = 19;
		}
	}


	/// <summary>
	/// Uses the counts from the last CalculateChallengeReward call, which ChallengeEnd makes with
	/// the frozen value, so the tier paid is the one reached at the end.
	/// </summary>
	public void RewardCollect () {
		homebase.darkMatter += darkMatterRewardCount;
		uiManager.DarkMatterUpdate ();
		challengeRewardReady = false;
		challengeUpperButtonObject.SetActive (false);
		challengesCompleted += 1;
		// bestChallengeTier only ever rises; a lower-tier challenge leaves it unchanged.
		if (currentChallengeTier > bestChallengeTier) {
			bestChallengeTier = currentChallengeTier;
		}
		progressTimeRemainingText.text = "时间到!";
		ChallengeProgressPanelClose ();
		// The star panel is activated before badges are picked so the reveal coroutine started in
		// BadgesPick animates tiles that are already visible.
		StarPanelOpen ();
		BadgesPick ();
		lastChallengeFinishedTime = DateTime.Now;
	}


	public void ChallengeProgressPanelUpdateStart () {
		StartCoroutine ("ChallengeProgressPanelUpdateFunction");
	}

	public IEnumerator ChallengeProgressPanelUpdateFunction () {
		while (true) {
			ChallengeProgressPanelUpdate ();
			yield return timer;
		}
	}

	public void ChallengeProgressPanelUpdate () {
		CalculateChallengeReward ();
		// Negative once the end time has passed, which switches the label to the end-of-time text
		// below.
		challengeTimeRemaining = challengeEndTime - DateTime.Now;
		if (challengeTimeRemaining.Ticks > 0 && challengeRewardReady == false) {
			// The remaining span is turned into a DateTime to format it; for 5 hours 3 minutes
			// left this gives "05:03:00", and HH wraps past 24 hours.
			progressTimeRemainingText.text = "" + new DateTime (challengeTimeRemaining.Ticks).ToString ("HH:mm:ss");
		} else {
			progressTimeRemainingText.text = "时间到!";
		}
		progressCurrentGalaxyValueText.text = "$ " + Converter.Instance.GetNumberIntoString (homebase.galaxyTotalValue, false, false);
		currentTierGalaxyValueText.text = currentTierGalaxyValueString;
		nextTierGalaxyValueText.text = nextTierGalaxyString;
		currentTierDarkMatter.text = "" + darkMatterRewardCount;
		nextTierDarkMatter.text = "" + nextTierDarkMatterReward;
		currentTierBadges.text = "" + badgeRewardCount;
		nextTierBadges.text = "" + nextTierBadgeReward;
		if (challengeRewardReady == false) {
			endChallengeEarlyButtonObject.SetActive (true);
			challengeRewardClaimButtonObject.SetActive (false);
		} else {
			endChallengeEarlyButtonObject.SetActive (false);
			challengeRewardClaimButtonObject.SetActive (true);
		}
	}

	public void ChallengeProgressPanelUpdateStop () {
		StopCoroutine ("ChallengeProgressPanelUpdateFunction");
	}

	public void ChallengeSellGalaxyCalc () {
		prestige.CalculateGalaxyValue ();
		galaxyValueForSellGalaxyText.text = "$ " + Converter.Instance.GetNumberIntoString (homebase.galaxyTotalValue, false, false);
		// The base figure is the galaxy's prestige points divided by prestigeRewardBenefit[7], and
		// the bonus is the rest. With 300 points and a factor of 1.5, the base is 200, the bonus
		// is 100 and the total shown is 300.
		baseDarkMatterRewardText.text = "" + (prestige.prestigePointsGalaxyCurrent / prestige.prestigeRewardBenefit [7]).ToString ("f0");
		prestigeRewardCreditBonusText.text = "" + (Mathf.RoundToInt (prestige.prestigePointsGalaxyCurrent - (prestige.prestigePointsGalaxyCurrent / prestige.prestigeRewardBenefit [7]))).ToString ("f0");
		totalDarkMatterRewardText.text = "" + prestige.prestigePointsGalaxyCurrent.ToString ("f0");
	}


	/// <summary>
	/// Hands out badgeRewardCount badges one at a time to random resource indices, redrawing until
	/// an index passes its unlock check. The same resource can get several badges. It records how
	/// many each resource got in badgePickInt and the order of distinct resources in
	/// starTileNumber, then saves and recomputes resource values.
	/// </summary>
	public void BadgesPick () {
		if (badgeRewardCount > 0) {
			int count = 0;
			int tempResource = 0;
			starResourcesChosen = 0;
			bool pickSuitable = false;
			// Clears only the per-pick counts; resourceBadges keeps its running totals across
			// challenges.
			for (int i = 0; i < homebase.resourceDiscovered.Length; i++) {
				badgePickInt [i] = 0;
			}
			homebase.CalculateMaxResources ();
			while (count < badgeRewardCount) {
				tempResource = UnityEngine.Random.Range (0, homebase.resourceDiscovered.Length);
				// Indices below 30 are accepted when below homebase.maxOreUnlockedOnce, and index
				// 0 is always accepted. Indices 30 to 69 are checked against maxAlloyUnlockedOnce,
				// and 70 and up against maxItemUnlockedOnce.
				if (tempResource < 30) {
					if (tempResource < homebase.maxOreUnlockedOnce || tempResource == 0) {
						pickSuitable = true;
					}
				} else if (tempResource >= 30 && tempResource < 70) {
					if (tempResource < homebase.maxAlloyUnlockedOnce) {
						pickSuitable = true;
					}
				} else {
					if (tempResource < homebase.maxItemUnlockedOnce) {
						pickSuitable = true;
					}
				}
				// Once eight distinct resources are chosen, every further badge goes to one of
				// those eight, so the star panel never needs more than eight tiles.
				if (starResourcesChosen >= 8) {
					tempResource = starTileNumber [UnityEngine.Random.Range (0, 8)];
					pickSuitable = true;
				}
				if (pickSuitable) {
					// A resource becomes a new tile only on its first badge in this pick; later
					// badges only raise its count.
					if (badgePickInt [tempResource] == 0) {
						starTileNumber [starResourcesChosen] = tempResource;
						starResourcesChosen += 1;
					}
					resourceBadges [tempResource] += 1;
					badgePickInt [tempResource] += 1;
					count += 1;
					pickSuitable = false;
				}
			}
			// Saving happens before the reveal animation, so the badges are kept even if the star
			// panel is closed early.
			saveLoad.Save ();
			homebase.CalculateResourceActualValueAllActive ();
		}
		StartCoroutine ("BadgeAssign");
	}

	/// <summary>
	/// Hides every tile, waits 0.4 seconds, then reveals one tile every 0.3 seconds, one per
	/// distinct resource. For example, badges drawn for resources 5, 5 and 12 produce two tiles,
	/// labelled "x2" and "x1".
	/// </summary>
	public IEnumerator BadgeAssign () {
		starPanelNoResourceStarsTextObject.SetActive (false);
		if (badgeRewardCount > 0) {
			for (int i = 0; i < starPanelTile.Length; i++) {
				starPanelTile [i].SetActive (false);
			}
			yield return new WaitForSeconds (.4f);
			int count = 0;
			while (count < starResourcesChosen) {
				starPanelTile [count].SetActive (true);
				starPanelResourceImage [count].sprite = uiManager.resourceSpriteArray [starTileNumber [count]];
				starPanelStarCountText [count].text = "x" + badgePickInt [starTileNumber [count]];
				starPanelResourceName [count].text = homebase.resourceName [starTileNumber [count]];
				yield return new WaitForSeconds (0.3f);
				count++;
			}
		} else {
			Debug.Log ("Didn't earn any resource badges");
			for (int i = 0; i < starPanelTile.Length; i++) {
				starPanelTile [i].SetActive (false);
			}
			starPanelNoResourceStarsTextObject.SetActive (true);
		}
	}


	public void ChallengeCheckerStart () {
		StartCoroutine ("ChallengeCheckerFunction");
	}

	/// <summary>
	/// Runs every 5 seconds, or every 2 while the stats panel is open. It only ever shows the
	/// challenge button and never hides it, so hiding is left to RewardCollect.
	/// </summary>
	public IEnumerator ChallengeCheckerFunction() {
		while (true) {
			// After more than one galaxy has been sold, a new challenge opens 72 hours after the
			// last one was collected.
			if (challengeActiveBool == false && challengeRewardReady == false && prestige.galaxiesSold > 1) {
				nextChallengeAvailableTime = lastChallengeFinishedTime.AddHours (72);
				timespanUntilNextChallengeAvailable = nextChallengeAvailableTime - DateTime.Now;
				if (DateTime.Now > nextChallengeAvailableTime) {
					challengeUpperButtonObject.SetActive (true);
				}
			}
			if (challengeRewardReady == true) {
				challengeUpperButtonObject.SetActive (true);
				challengeButtonDot.SetActive (true);
			}
			// With exactly one galaxy sold, the button appears once the galaxy total reaches 1e7,
			// with no 72-hour wait.
			if (prestige.galaxiesSold == 1 && homebase.galaxyTotalValue >= 10000000) {
				challengeUpperButtonObject.SetActive (true);
			}
			if (uiManager.statsPanelOpenBool == true) {
				timer2 = new WaitForSeconds (2);
			} else {
				timer2 = new WaitForSeconds (5);
			}
			yield return timer2;
		}
	}

	public void ChallengeCheckerStop () {
		StopCoroutine ("ChallengeCheckerFunction");
	}

	public void ActivateChallengeButton () {
		challengeUpperButtonObject.SetActive (true);
	}


	/// <summary>
	/// Pulls both the challenge deadline and the last finish time back a day, so the countdown and
	/// the 72-hour wait each lose 24 hours on the next polling tick.
	/// </summary>
	public void MoveForward24Hours () {
		challengeEndTime = challengeEndTime.AddDays (-1);
		lastChallengeFinishedTime = lastChallengeFinishedTime.AddHours (-24);
	}


	public void DoubleCreditsPanelOpen () {
		// Setting the flag here is what makes StartChallenge choose the double sale; closing this
		// panel or reopening the start panel clears it again.
		doubleCreditsBool = true;
		doubleCreditsPanel.SetActive(true);
		challengeStartAreYouSurePanel.SetActive (false);
		challengeEndEarlyAreYouSurePanelOpenBool = false;
		// The amount shown is twice the current prestige points; this method does not deduct dark
		// matter itself.
		doubleCreditsAmountText.text = "出售你的银河系可获取双倍积分收益 " + (prestige.prestigePointsGalaxyCurrent * 2) + " \n\n你将花费 100 个暗物质" ;
	}

	public void DoubleCreditsPanelClose () {
		doubleCreditsBool = false;
		doubleCreditsPanel.SetActive(false);
		challengeStartAreYouSurePanel.SetActive (true);
	}




	public void ChallengeButtonTap () {
		// A running challenge or an unclaimed reward leads to the progress panel; otherwise the
		// start panel opens.
		if (challengeRewardReady == true || challengeActiveBool == true) {
			ChallengeProgressPanelOpen ();
		} else {
			ChallengeStartPanelOpen ();
		}
		challengeButtonDot.SetActive (false);
	}

	public void ChallengeStartPanelOpen () {
		uiManager.CloseAll ();
		sounds.Sound0 ();
		challengeStartPanelOpen = true;
		challengeStartPanel.SetActive (true);
		challengeStartSpecificPanel.SetActive (true);
		challengeStartAreYouSurePanel.SetActive (false);
		doubleCreditsPanel.SetActive(false);
		doubleCreditsBool = false;
		// The double-credit option can only be pressed when at least 100 dark matter is held when
		// the panel opens.
		if (homebase.darkMatter >= 100) {
			challengeDoubleCreditsButton.interactable = true;
		} else {
			challengeDoubleCreditsButton.interactable = false;
		}
	}

	public void ChallengeStartPanelClose () {
		sounds.Sound0 ();
		challengeStartPanelOpen = false;
		challengeStartPanel.SetActive (false);
	}

	public void ChallengeProgressPanelOpen () {
		uiManager.CloseAll ();
		sounds.Sound0 ();
		challengeProgressPanelOpen = true;
		challengeProgressPanel.SetActive (true);
		challengeProgressSpecificPanel.SetActive (true);
		challengeEndEarlyAreYouSurePanel.SetActive (false);
		// Starts the once-a-second refresh; ChallengeProgressPanelClose stops it, so the two calls
		// must stay paired.
		ChallengeProgressPanelUpdateStart ();
	}

	public void ChallengeProgressPanelClose () {
		sounds.Sound0 ();
		ChallengeProgressPanelUpdateStop ();
		challengeProgressPanelOpen = false;
		challengeProgressPanel.SetActive (false);
	}

	public void ChallengePrizeDetailPanelOpen () {
		sounds.Sound0 ();
		challengePrizeDetailsPanelOpen = true;
		challengePrizeDetailPanel.SetActive (true);
	}

	public void ChallengePrizeDetailPanelClose () {
		sounds.Sound0 ();
		challengePrizeDetailsPanelOpen = false;
		challengePrizeDetailPanel.SetActive (false);
	}

	public void ChallengeStartAreYouSureOpen () {
		sounds.Sound0 ();
		challengeStartAreYouSureOpen = true;
		challengeStartAreYouSurePanel.SetActive (true);
		challengeStartSpecificPanel.SetActive (false);
		// Recomputes the sale figures each time the confirmation opens, so they reflect the galaxy
		// at that moment.
		ChallengeSellGalaxyCalc ();
	}

	public void ChallengeStartAreYouSureClose () {
		sounds.Sound0 ();
		challengeStartAreYouSureOpen = false;
		challengeStartAreYouSurePanel.SetActive (false);
		challengeStartSpecificPanel.SetActive (true);
	}

	public void ChallengeEndEarlyAreYouSurePanelOpen () {
		sounds.Sound0 ();
		challengeProgressSpecificPanel.SetActive (false);
		challengeEndEarlyAreYouSurePanel.SetActive (true);
		challengeEndEarlyAreYouSurePanelOpenBool = true;
	}

	public void ChallengeEndEarlyAreYouSurePanelClose () {
		// This is the only panel action that plays Sound1; it is also called from ChallengeEnd to
		// drop the confirmation when time runs out.
		sounds.Sound1 ();
		challengeProgressSpecificPanel.SetActive (true);
		challengeEndEarlyAreYouSurePanel.SetActive (false);
		challengeEndEarlyAreYouSurePanelOpenBool = false;
	}

	public void StarPanelOpen () {
		starPanel.SetActive (true);
	}

	public void StarPanelClose () {
		starPanel.SetActive (false);
		// Sets the dialogue's text index to 20 before starting its animation, so the star panel's
		// close leads straight into that dialogue entry.
		dialogue.currentTextInt = 20;
		dialogue.AnimateTextStart ();
	}








	/// <summary>
	/// Adds up resourceBadges over homebase.resourceDiscovered.Length entries, so resourceBadges
	/// must be at least that long; for badges of 3, 0 and 2 the total is 5.
	/// </summary>
	public void CalculateTotalBadges () {
		totalBadgesEarned = 0;
		for (int i = 0; i < homebase.resourceDiscovered.Length; i++) {
			totalBadgesEarned += resourceBadges [i];
		}
	}

}
