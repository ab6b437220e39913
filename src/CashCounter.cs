/*
 * Each frame eases the shown cash from a saved start toward homebase cash over a set time, then
 * writes it as formatted text.
 */
using UnityEngine;

public class CashCounter : MonoBehaviour {

    public Homebase homebase;
    public UIManager uiManager;
    void Update() {
        uiManager.cashAnimTimer += Time.deltaTime;
        float tFac = uiManager.cashAnimTimer / uiManager.cashAnimDurationSec;
        uiManager.displayedCash = Mathf.Lerp(uiManager.savedDisplayedCash, homebase.cash, tFac);
        uiManager.cashText.text = "$ " + Converter.Instance.GetNumberIntoString(uiManager.displayedCash, false, false);
    }
}
