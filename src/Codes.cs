/*
 * Redeems typed codes for one-time rewards. CodeEnter reads the entered text and compares it with
 * a fixed list of exact strings. On a match whose slot in codeUsedBool is still false, it grants
 * the reward and sets that slot. Rewards go to homebase cash, dark matter or prestige currency
 * (each followed by the matching uiManager refresh), to homebase unlock methods, or to beacon
 * tokens. The used flags are the only check against a second redemption, so clearing or shrinking
 * codeUsedBool changes which codes can be redeemed again.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds references to the systems a code can credit; codeText, codeUsedBool and the targets must
/// be assigned before CodeEnter runs, otherwise the first access on a matching code throws.
/// </summary>
public class Codes : MonoBehaviour
{
    public UIManager uiManager;
    public Homebase homebase;
    public Planets planets;
    public Beacon beacon;
    /// <summary>
    /// One flag per code, indexed 0 to 36 in the order the branches appear; a true entry turns its
    /// code into a no-op, and an array shorter than 37 makes the later codes throw
    /// IndexOutOfRangeException when entered.
    /// </summary>
    public bool[] codeUsedBool;
    public string code;
    public int codeInt;
    public Text codeText;

    /// <summary>
    /// Matching is exact string equality, so extra spaces or any unlisted text fall through every
    /// branch and nothing happens; a matched but already used code also does nothing, and no result
    /// is returned to say which case occurred.
    /// </summary>
    public void CodeEnter()
    {
        // Text.text is already a string, so ToString yields the same value; it is kept in the
        // public field code.
        code = codeText.text.ToString();
        // Cash codes use flags 0 to 10, with amounts rising from 1000 up to 1e30.
        if (code == "3300")
        {
            // Checking the flag before granting and setting it afterwards means entering 3300
            // twice adds 1000 only once.
            if (!codeUsedBool[0])
            {
                homebase.cash += 1000;
                // Each reward is followed by the uiManager refresh call for that currency, so the
                // change and its display update happen in the same step.
                uiManager.CashUpdate();
                codeUsedBool[0] = true;
            }
        }
        else if (code == "3305")
        {
            if (!codeUsedBool[1])
            {
                homebase.cash += 100000;
                uiManager.CashUpdate();
                codeUsedBool[1] = true;
            }
        }
        else if (code == "3310")
        {
            if (!codeUsedBool[2])
            {
                homebase.cash += 1000000;
                uiManager.CashUpdate();
                codeUsedBool[2] = true;
            }
        }
        else if (code == "3315")
        {
            if (!codeUsedBool[3])
            {
                // From here the amounts are float literals (1e9f up to 1e30f), so homebase.cash
                // must accept float addition; 1e30f is still within float range, which tops out
                // near 3.4e38.
                homebase.cash += 1e9f;
                uiManager.CashUpdate();
                codeUsedBool[3] = true;
            }
        }
        else if (code == "3320")
        {
            if (!codeUsedBool[4])
            {
                homebase.cash += 1e12f;
                uiManager.CashUpdate();
                codeUsedBool[4] = true;
            }
        }
        else if (code == "3325")
        {
            if (!codeUsedBool[5])
            {
                homebase.cash += 1e15f;
                uiManager.CashUpdate();
                codeUsedBool[5] = true;
            }
        }
        else if (code == "3330")
        {
            if (!codeUsedBool[6])
            {
                homebase.cash += 1e18f;
                uiManager.CashUpdate();
                codeUsedBool[6] = true;
            }
        }
        else if (code == "3335")
        {
            if (!codeUsedBool[7])
            {
                homebase.cash += 1e21f;
                uiManager.CashUpdate();
                codeUsedBool[7] = true;
            }
        }
        else if (code == "3340")
        {
            if (!codeUsedBool[8])
            {
                homebase.cash += 1e24f;
                uiManager.CashUpdate();
                codeUsedBool[8] = true;
            }
        }
        else if (code == "3345")
        {
            if (!codeUsedBool[9])
            {
                homebase.cash += 1e27f;
                uiManager.CashUpdate();
                codeUsedBool[9] = true;
            }
        }
        else if (code == "3350")
        {
            if (!codeUsedBool[10])
            {
                homebase.cash += 1e30f;
                uiManager.CashUpdate();
                codeUsedBool[10] = true;
            }
        }

        else if (code == "4100")
        {
            // Dark matter codes use flags 11 to 19, add 50 to 10000, and refresh through
            // DarkMatterUpdate.
            if (!codeUsedBool[11])
            {
                homebase.darkMatter += 50;
                uiManager.DarkMatterUpdate();
                codeUsedBool[11] = true;
            }
        }
        else if (code == "4105")
        {
            if (!codeUsedBool[12])
            {
                homebase.darkMatter += 100;
                uiManager.DarkMatterUpdate();
                codeUsedBool[12] = true;
            }
        }
        else if (code == "4110")
        {
            if (!codeUsedBool[13])
            {
                homebase.darkMatter += 250;
                uiManager.DarkMatterUpdate();
                codeUsedBool[13] = true;
            }
        }
        else if (code == "4115")
        {
            if (!codeUsedBool[14])
            {
                homebase.darkMatter += 500;
                uiManager.DarkMatterUpdate();
                codeUsedBool[14] = true;
            }
        }
        else if (code == "4120")
        {
            if (!codeUsedBool[15])
            {
                homebase.darkMatter += 1000;
                uiManager.DarkMatterUpdate();
                codeUsedBool[15] = true;
            }
        }
        else if (code == "4125")
        {
            if (!codeUsedBool[16])
            {
                homebase.darkMatter += 2000;
                uiManager.DarkMatterUpdate();
                codeUsedBool[16] = true;
            }
        }
        else if (code == "4130")
        {
            if (!codeUsedBool[17])
            {
                homebase.darkMatter += 3000;
                uiManager.DarkMatterUpdate();
                codeUsedBool[17] = true;
            }
        }
        else if (code == "4135")
        {
            if (!codeUsedBool[18])
            {
                homebase.darkMatter += 5000;
                uiManager.DarkMatterUpdate();
                codeUsedBool[18] = true;
            }
        }
        else if (code == "4140")
        {
            if (!codeUsedBool[19])
            {
                homebase.darkMatter += 10000;
                uiManager.DarkMatterUpdate();
                codeUsedBool[19] = true;
            }
        }

        else if (code == "5130")
        {
            if (!codeUsedBool[20])
            {
                // Bundle codes, flags 20 to 22, call homebase methods instead of adding amounts;
                // the flag is set only after the call returns, so if the call throws, the code
                // stays unused.
                homebase.StarterPackUnlock();
                codeUsedBool[20] = true;
            }
        }
        else if (code == "5140")
        {
            if (!codeUsedBool[21])
            {
                homebase.EpicBundleUnlock();
                codeUsedBool[21] = true;
            }
        }
        else if (code == "5150")
        {
            if (!codeUsedBool[22])
            {
                homebase.DisableAds();
                codeUsedBool[22] = true;
            }
        }

        else if (code == "6100")
        {
            if (!codeUsedBool[23])
            {
                // Token codes, flags 23 to 28, add 25 to 1000 to beacon.tokens; unlike the other
                // groups, no uiManager refresh is called here.
                beacon.tokens += 25;
                codeUsedBool[23] = true;
            }
        }
        else if (code == "6105")
        {
            if (!codeUsedBool[24])
            {
                beacon.tokens += 50;
                codeUsedBool[24] = true;
            }
        }
        else if (code == "6110")
        {
            if (!codeUsedBool[25])
            {
                beacon.tokens += 100;
                codeUsedBool[25] = true;
            }
        }
        else if (code == "6115")
        {
            if (!codeUsedBool[26])
            {
                beacon.tokens += 250;
                codeUsedBool[26] = true;
            }
        }
        else if (code == "6120")
        {
            if (!codeUsedBool[27])
            {
                beacon.tokens += 500;
                codeUsedBool[27] = true;
            }
        }
        else if (code == "6125")
        {
            if (!codeUsedBool[28])
            {
                beacon.tokens += 1000;
                codeUsedBool[28] = true;
            }
        }

        else if (code == "7900")
        {
            if (!codeUsedBool[29])
            {
                // Prestige currency codes, flags 29 to 36, add 25 to 5000 and refresh through
                // PrestigeCurrencyUpdate.
                homebase.prestigeCurrency += 25;
                uiManager.PrestigeCurrencyUpdate();
                codeUsedBool[29] = true;
            }
        }
        else if (code == "7905")
        {
            if (!codeUsedBool[30])
            {
                homebase.prestigeCurrency += 50;
                uiManager.PrestigeCurrencyUpdate();
                codeUsedBool[30] = true;
            }
        }
        else if (code == "7910")
        {
            if (!codeUsedBool[31])
            {
                homebase.prestigeCurrency += 100;
                uiManager.PrestigeCurrencyUpdate();
                codeUsedBool[31] = true;
            }
        }
        else if (code == "7915")
        {
            if (!codeUsedBool[32])
            {
                homebase.prestigeCurrency += 250;
                uiManager.PrestigeCurrencyUpdate();
                codeUsedBool[32] = true;
            }
        }
        else if (code == "7920")
        {
            if (!codeUsedBool[33])
            {
                homebase.prestigeCurrency += 500;
                uiManager.PrestigeCurrencyUpdate();
                codeUsedBool[33] = true;
            }
        }
        else if (code == "7925")
        {
            if (!codeUsedBool[34])
            {
                homebase.prestigeCurrency += 1000;
                uiManager.PrestigeCurrencyUpdate();
                codeUsedBool[34] = true;
            }
        }
        else if (code == "7930")
        {
            if (!codeUsedBool[35])
            {
                homebase.prestigeCurrency += 2500;
                uiManager.PrestigeCurrencyUpdate();
                codeUsedBool[35] = true;
            }
        }
        else if (code == "7935")
        {
            if (!codeUsedBool[36])
            {
                // Flag 36 is the highest index used, which sets the minimum array length of 37.
                homebase.prestigeCurrency += 5000;
                uiManager.PrestigeCurrencyUpdate();
                codeUsedBool[36] = true;
            }
        }
    }
}
