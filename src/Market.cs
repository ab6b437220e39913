using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Market : MonoBehaviour
{
    public Homebase homebase;
    public UIManager uiManager;

    public bool[] marketResourceChangeBool; //one per resource, length set in the scene
    public int[] marketChangesInt = new int[4]; //0 = current event, 1 = upcoming event; loaded element by element, so it is created here
    public int[,] marketResourceInt = new int[4, 2]; //[entry, event]
    public int[,] marketResourceDemandInt = new int[4, 2]; //-2, -1, 1 or 2
    public float[,] marketResourceBonusAmount = new float[4, 2]; //price factor, only column 0 is used
    public DateTime marketCurrentEventStartTime;
    public int timeBlockInt; //0 = from 00:00, 1 = from 08:00, 2 = from 16:00
    public TimeSpan timeUntilNextMarketChange;
    public string nextMarketChangeTimeString;

    public WaitForSeconds timer0 = new WaitForSeconds(1f);

    /// <summary>
    /// Called when the sixth planet is bought: makes the current and upcoming events, then applies
    /// the current one to prices and starts the checker.
    /// </summary>
    public void FirstMarketEvent()
    {
        NewMarketEvent(0);
        NewMarketEvent(1);
        marketCurrentEventStartTime = DateTime.Now;
        timeBlockInt = DateTime.Now.Hour / 8;
        MarketBonusUpdate();
        MarketChangeCheckerStop();
        StartCoroutine("MarketChangeChecker");
    }

    /// <summary>
    /// Called after a load. The bools and factors are not saved, so they are rebuilt from the saved
    /// resources and demands once the event is brought up to date.
    /// </summary>
    public void MarketInitialization()
    {
        if (homebase.planetsUnlocked >= 6)
        {
            uiManager.upperMarketButtonObject.SetActive(true);
            timeBlockInt = DateTime.Now.Hour / 8;
            if (CurrentBlockStart() > marketCurrentEventStartTime)
            {
                NextMarketEvent();
            }
            MarketBonusUpdate();
            MarketChangeCheckerStop();
            StartCoroutine("MarketChangeChecker");
        }
    }

    /// <summary>
    /// Every second, moves to the next event once a new block has started since the current event
    /// began, and refreshes the open panels that show prices.
    /// </summary>
    public IEnumerator MarketChangeChecker()
    {
        while (true)
        {
            if (CurrentBlockStart() > marketCurrentEventStartTime)
            {
                NextMarketEvent();
                MarketBonusUpdate();
                if (uiManager.marketPanelOpenBool)
                {
                    uiManager.MarketPanelUpdate();
                }
                if (uiManager.resourcePanelOpenBool)
                {
                    uiManager.ResourcePanelValueUpdate();
                }
            }
            yield return timer0;
        }
    }

    public void MarketChangeCheckerStop()
    {
        StopCoroutine("MarketChangeChecker");
    }

    /// <summary>
    /// Takes every resource out of the market and recalculates prices, including resources held
    /// from earlier galaxies.
    /// </summary>
    public void ResourceValuesBackToNormal()
    {
        for (int i = 0; i < marketResourceChangeBool.Length; i++)
        {
            marketResourceChangeBool[i] = false;
        }
        homebase.CalculateResourceActualValueAllActiveEver();
    }

    /// <summary>
    /// Start of the 8-hour block holding the current time: today at 00:00, 08:00 or 16:00.
    /// </summary>
    private DateTime CurrentBlockStart()
    {
        DateTime now = DateTime.Now;
        return now.Date.AddHours(8 * (now.Hour / 8));
    }

    /// <summary>
    /// Fills one event column with 0 to 4 changes on distinct discovered resources, each with a
    /// demand of -2, -1, 1 or 2.
    /// </summary>
    private void NewMarketEvent(int column)
    {
        List<int> discovered = new List<int>();
        for (int i = 0; i < homebase.resourceDiscovered.Length; i++)
        {
            if (homebase.resourceDiscovered[i])
            {
                discovered.Add(i);
            }
        }

        marketChangesInt[column] = UnityEngine.Random.Range(0, Math.Min(4, discovered.Count) + 1);
        for (int e = 0; e < marketChangesInt[column]; e++)
        {
            int pick = UnityEngine.Random.Range(0, discovered.Count);
            marketResourceInt[e, column] = discovered[pick];
            discovered.RemoveAt(pick);

            // -2, -1, 0, 1 becomes -2, -1, 1, 2.
            int demand = UnityEngine.Random.Range(-2, 2);
            if (demand >= 0)
            {
                demand++;
            }
            marketResourceDemandInt[e, column] = demand;
        }
    }

    /// <summary>
    /// The upcoming event becomes current and a new upcoming event is made. If more than one block
    /// has passed, the upcoming event belonged to a block already over, so it is replaced first.
    /// </summary>
    private void NextMarketEvent()
    {
        DateTime blockStart = CurrentBlockStart();
        if (blockStart.AddHours(-8) > marketCurrentEventStartTime)
        {
            NewMarketEvent(1);
        }

        marketChangesInt[0] = marketChangesInt[1];
        for (int e = 0; e < 4; e++)
        {
            marketResourceInt[e, 0] = marketResourceInt[e, 1];
            marketResourceDemandInt[e, 0] = marketResourceDemandInt[e, 1];
        }
        NewMarketEvent(1);

        marketCurrentEventStartTime = blockStart;
        timeBlockInt = blockStart.Hour / 8;
    }

    /// <summary>
    /// Marks the resources of the current event and sets their factors (demand -2, -1, 1, 2 gives
    /// 1/3, 1/2, 2, 3), then recalculates prices.
    /// </summary>
    private void MarketBonusUpdate()
    {
        for (int i = 0; i < marketResourceChangeBool.Length; i++)
        {
            marketResourceChangeBool[i] = false;
        }
        for (int e = 0; e < marketChangesInt[0]; e++)
        {
            marketResourceChangeBool[marketResourceInt[e, 0]] = true;
            int demand = marketResourceDemandInt[e, 0];
            if (demand > 0)
            {
                marketResourceBonusAmount[e, 0] = demand + 1;
            }
            else
            {
                marketResourceBonusAmount[e, 0] = 1f / (1 - demand);
            }
        }
        homebase.CalculateResourceActualValueAllActiveEver();
    }
}
