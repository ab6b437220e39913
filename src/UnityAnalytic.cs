/*
 * Reports game milestones and purchases to Unity Analytics as custom events. A single scene
 * instance is published through the static Instance property, so other scripts can call one event
 * method at the moment the matching action happens. Every event is sent with an empty parameter
 * dictionary, so all of its information is in the event name. Some names are built from state read
 * at call time on the referenced Planets, Prestige or Managers objects. The starter pack and
 * disable-ads events are sent only when a flag on Homebase or Ads is set, so those flags must be
 * set before the call.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;
using UnityEngine;

public class UnityAnalytic : MonoBehaviour
{
    /// <summary>
    /// Read only by PlanetUnlockedFirstTime. This is an inspector-assigned reference, so calling
    /// that method while it is unassigned throws a NullReferenceException.
    /// </summary>
    public Planets planets;
    /// <summary>
    /// Read only by StarterPackBoughtFromAdvertisement, for its starterPackFromAdBool flag.
    /// </summary>
    public Homebase homebase;
    /// <summary>
    /// Read only by PrestigeRewardUnlocked, whose tempInt value becomes the suffix of the event
    /// name.
    /// </summary>
    public Prestige prestige;
	/// <summary>
	/// Read only by ManagerSlotIncrease, whose maxSlots value becomes the suffix of the event name.
	/// </summary>
	public Managers managers;
	/// <summary>
	/// Read only by DisableAdsBoughtFromAdvertisement, for its storeOpenedFromAdPanel flag.
	/// </summary>
	public Ads ads;



	/// <summary>
	/// Holds the first UnityAnalytic that ran Awake. It stays null until then, so callers that run
	/// before any Awake see a null Instance.
	/// </summary>
	private static UnityAnalytic instance;
	public static UnityAnalytic Instance
	{
		get { return instance; }
	}

	/// <summary>
	/// Registering in Awake makes Instance available before any Start method runs in the scene.
	/// </summary>
	private void Awake()
	{
		CreateInstance();			
	}

	/// <summary>
	/// Only the first component to get here is stored. Later copies leave instance unchanged and
	/// are not destroyed, so they stay active but are never returned by Instance.
	/// </summary>
	private void CreateInstance()
	{
		if (instance == null)
		{
			instance = this;
		}
	}


	// ANALYTIC CUSTOM EVENTS
	#region


	public void PlanetUnlockedFirstTime()
	{
		// Each branch sends an event numbered one higher than the stored index, because the index
		// counts from zero. For example, bestPlanetUnlocked 4 sends "Planet 5 Unlocked". A value
		// that matches no branch, such as a negative number or one above 59, sends nothing. The
		// value is read when the method is called, so the caller must update it first.
		if (planets.bestPlanetUnlocked == 0)                                      //Planet 1
		{
			Analytics.CustomEvent("Planet 1 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 1)                                 //Planet 2
		{
			Analytics.CustomEvent("Planet 2 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 2)                                //Planet 3
		{
			Analytics.CustomEvent("Planet 3 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 3)                                //Planet 4
		{
			Analytics.CustomEvent("Planet 4 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 4)                                //Planet 5
		{
			Analytics.CustomEvent("Planet 5 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 5)                               //Planet 6
		{
			Analytics.CustomEvent("Planet 6 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 6)                              //Planet 7
		{
			Analytics.CustomEvent("Planet 7 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 7)                              //Planet 8
		{
			Analytics.CustomEvent("Planet 8 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 8)                              //Planet 9
		{
			Analytics.CustomEvent("Planet 9 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 9)                             //Planet 10
		{
			Analytics.CustomEvent("Planet 10 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 10)                           //Planet 11
		{
			Analytics.CustomEvent("Planet 11 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 11)                           //Planet 12
		{
			Analytics.CustomEvent("Planet 12 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 12)                          //Planet 13
		{
			Analytics.CustomEvent("Planet 13 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 13)                          //Planet 14
		{
			Analytics.CustomEvent("Planet 14 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 14)                          //Planet 15
		{
			Analytics.CustomEvent("Planet 15 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 15)                          //Planet 16
		{
			Analytics.CustomEvent("Planet 16 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 16)                          //Planet 17
		{
			Analytics.CustomEvent("Planet 17 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 17)                          //Planet 18
		{
			Analytics.CustomEvent("Planet 18 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 18)                          //Planet 19
		{
			Analytics.CustomEvent("Planet 19 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 19)                          //Planet 20
		{
			Analytics.CustomEvent("Planet 20 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 21)                          //Planet 22
		{
			Analytics.CustomEvent("Planet 22 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 23)                          //Planet 24
		{
			Analytics.CustomEvent("Planet 24 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 25)                          //Planet 26
		{
			Analytics.CustomEvent("Planet 26 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 27)                          //Planet 28
		{
			Analytics.CustomEvent("Planet 28 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 29)                          //Planet 30
		{
			Analytics.CustomEvent("Planet 30 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 31)                          //Planet 32
		{
			Analytics.CustomEvent("Planet 32 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 33)                          //Planet 34
		{
			Analytics.CustomEvent("Planet 34 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 35)                          //Planet 36
		{
			Analytics.CustomEvent("Planet 36 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 37)                          //Planet 38
		{
			Analytics.CustomEvent("Planet 38 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 39)                          //Planet 40
		{
			Analytics.CustomEvent("Planet 40 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 41)                          //Planet 42
		{
			Analytics.CustomEvent("Planet 42 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 43)                          //Planet 44
		{
			Analytics.CustomEvent("Planet 44 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 45)                          //Planet 46
		{
			Analytics.CustomEvent("Planet 46 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 47)                          //Planet 48
		{
			Analytics.CustomEvent("Planet 48 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 49)                          //Planet 50
		{
			Analytics.CustomEvent("Planet 50 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 51)                          //Planet 52
		{
			Analytics.CustomEvent("Planet 52 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 53)                          //Planet 54
		{
			Analytics.CustomEvent("Planet 54 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 55)                         //Planet 56
		{
			Analytics.CustomEvent("Planet 56 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 57)                         //Planet 58
		{
			Analytics.CustomEvent("Planet 58 Unlocked", new Dictionary<string, object>
            {
            });
		}
		else if (planets.bestPlanetUnlocked == 59)                         //Planet 60
		{
			Analytics.CustomEvent("Planet 60 Unlocked", new Dictionary<string, object>
            {
            });
		}
	}

	public void ProjectUnlockedFirstTime()
	{
		
	}



	public void PrestigeRewardUnlocked()
	{
		// The name is built by string concatenation. For example, tempInt 3 gives "Prestige Reward
		// Unlocked 3", and each distinct value shows up as its own event.
		Analytics.CustomEvent("Prestige Reward Unlocked " + prestige.tempInt, new Dictionary<string, object>
		{				
		});
	}


	public void VideoAdCashRewardNo()
	{
		// This and the next three methods each send one fixed event name. Only the name tells the
		// cash reward apart from the DM reward, and the accepted choice apart from the declined
		// one.
		Analytics.CustomEvent("Video Ad Cash Reward No", new Dictionary<string, object>
		{				
		});
	}


	public void VideoAdCashRewardYes()
	{
		Analytics.CustomEvent("Video Ad Cash Reward Yes", new Dictionary<string, object>
		{			
		});
	}


	public void VideoAdDMRewardNo()
	{
		Analytics.CustomEvent("Video Ad DM Reward No", new Dictionary<string, object>
		{
		});
	}


	public void VideoAdDMRewardYes()
	{
		Analytics.CustomEvent("Video Ad DM Reward Yes", new Dictionary<string, object>
		{
		});
	}



	public void GalaxySold1()
	{
		// The five GalaxySold methods differ only in the number at the end of the name. The caller
		// chooses which one to call, and nothing here checks which galaxy was actually sold.
		Analytics.CustomEvent("Galaxy Sold 1", new Dictionary<string, object>
		{
		});
	}


	public void GalaxySold2()
	{
		Analytics.CustomEvent("Galaxy Sold 2", new Dictionary<string, object>
		{
		});
	}

	public void GalaxySold3()
	{
		Analytics.CustomEvent("Galaxy Sold 3", new Dictionary<string, object>
		{
		});
	}


	public void GalaxySold4()
	{
		Analytics.CustomEvent("Galaxy Sold 4", new Dictionary<string, object>
		{
		});
	}

	public void GalaxySold5()
	{
		Analytics.CustomEvent("Galaxy Sold 5", new Dictionary<string, object>
		{
		});
	}


	public void ManagerPublicHired()
	{
		// The three hire methods each send a fixed name for their manager kind. No other data is
		// attached.
		Analytics.CustomEvent("Manager Public Hired", new Dictionary<string, object>
		{
		});
	}

	public void ManagerPrivateHired()
	{
		Analytics.CustomEvent("Manager Private Hired", new Dictionary<string, object>
		{
		});
	}

	public void ManagerBrilliantHired()
	{
		Analytics.CustomEvent("Manager Brilliant Hired", new Dictionary<string, object>
		{
		});
	}

	public void ManagerSlotIncrease()
	{
		// The suffix is maxSlots as it is when this runs. For example, if the caller has already
		// raised it to 4, the event is "Manager Slot Increase 4". If the caller has not, the old
		// count is reported instead.
		Analytics.CustomEvent("Manager Slot Increase " + managers.maxSlots, new Dictionary<string, object>
		{
		});
	}



	public void ManagerPromote2()
	{
		// Each ManagerPromote method sends a fixed level number, 2 through 6, taken from the
		// method chosen by the caller.
		Analytics.CustomEvent("Manager Promote Level 2 ", new Dictionary<string, object>
		{
		});
	}
	public void ManagerPromote3()
	{
		Analytics.CustomEvent("Manager Promote Level 3 ", new Dictionary<string, object>
		{
		});
	}
	public void ManagerPromote4()
	{
		Analytics.CustomEvent("Manager Promote Level 4 ", new Dictionary<string, object>
		{
		});
	}
	public void ManagerPromote5()
	{
		Analytics.CustomEvent("Manager Promote Level 5 ", new Dictionary<string, object>
		{
		});
	}
	public void ManagerPromote6()
	{
		Analytics.CustomEvent("Manager Promote Level 6 ", new Dictionary<string, object>
		{
		});
	}



	public void BoostBought0()
	{
		// The four BoostBought methods send fixed indices 0 to 3, one method per boost.
		Analytics.CustomEvent("Boost Bought 0", new Dictionary<string, object>
		{
		});
	}
	public void BoostBought1()
	{
		Analytics.CustomEvent("Boost Bought 1", new Dictionary<string, object>
		{
		});
	}
	public void BoostBought2()
	{
		Analytics.CustomEvent("Boost Bought 2", new Dictionary<string, object>
		{
		});
	}
	public void BoostBought3()
	{
		Analytics.CustomEvent("Boost Bought 3", new Dictionary<string, object>
		{
		});
	}



	public void StarterPackBoughtFromAdvertisement()
	{
		// The event is sent only when the purchase was reached from an advertisement, as recorded
		// by this flag on Homebase. If the flag is false the method does nothing, so a plain
		// purchase goes unreported here.
		if (homebase.starterPackFromAdBool)
		{
			Analytics.CustomEvent("Starter Pack From Ad", new Dictionary<string, object>
			{
			});
		}
	}


	public void DisableAdsBoughtFromAdvertisement()
	{
		// Works like the starter pack check. The event is sent only when Ads recorded that the
		// store was opened from the ad panel, and otherwise the method returns without sending
		// anything.
		if (ads.storeOpenedFromAdPanel)
		{
			Analytics.CustomEvent("Disable Ads From Ad Panel", new Dictionary<string, object>
			{
			});
		}
	}
	#endregion


}
