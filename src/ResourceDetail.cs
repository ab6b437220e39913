using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Detailed statistics for the resource selected in the resource panel (project 47). The button
/// and panel live in the resource panel.
/// </summary>
public class ResourceDetail : MonoBehaviour
{
    public Homebase homebase;

    public GameObject resourceDetailOpenButtonObject;
    public GameObject resourceDetailPanel;
    public bool resourceDetailPanelOpenBool;

    public Text resourceInPerSecText;
    public Text resourceOutPerSecText;
    public Text resourceInMinusOutPerSecText;
    public Text resourceGatheredThisGalaxyText;
    public Text resourceGatheredTotalText;
    public Text resourceSoldThisGalaxyText;
    public Text resourceSoldTotalText;
    public Text resourceSoldValueThisGalaxyText;
    public Text resourceSoldValueTotalText;

    public WaitForSeconds timer = new WaitForSeconds(1);

    /// <summary>
    /// The first pass of the loop runs at once, so the panel is filled as it opens.
    /// </summary>
    public void ResourceDetailPanelOpen()
    {
        resourceDetailPanelOpenBool = true;
        resourceDetailPanel.SetActive(true);
        UpdateStart();
    }

    public void ResourceDetailPanelClose()
    {
        UpdateStop();
        resourceDetailPanelOpenBool = false;
        resourceDetailPanel.SetActive(false);
    }

    public void UpdateStart()
    {
        StartCoroutine("ResourceDetailPanelUpdateFunction");
    }

    public IEnumerator ResourceDetailPanelUpdateFunction()
    {
        while (true)
        {
            ResourceDetailPanelUpdate();
            yield return timer;
        }
    }

    /// <summary>
    /// Also called on every tile pick, so it writes nothing while the panel is closed.
    /// Per-second rates keep two decimals below 1000.
    /// </summary>
    public void ResourceDetailPanelUpdate()
    {
        if (resourceDetailPanelOpenBool)
        {
            int r = IntSelect.resourceSelectInt;
            resourceInPerSecText.text = "收集: " + Converter.Instance.GetNumberIntoString(homebase.resourceInPerSec[r], true, false) + "/秒";
            resourceOutPerSecText.text = "消耗: " + Converter.Instance.GetNumberIntoString(homebase.resourceOutPerSec[r], true, false) + "/秒";
            resourceInMinusOutPerSecText.text = "净增: " + Converter.Instance.GetNumberIntoString(homebase.resourceInMinusOutPerSec[r], true, false) + "/秒";
            resourceGatheredThisGalaxyText.text = "本星系收集: " + Converter.Instance.GetNumberIntoString(homebase.resourceGatheredThisGalaxy[r], false, false);
            resourceGatheredTotalText.text = "总计收集: " + Converter.Instance.GetNumberIntoString(homebase.resourceGatheredTotal[r], false, false);
            resourceSoldThisGalaxyText.text = "本星系出售: " + Converter.Instance.GetNumberIntoString(homebase.resourceSoldThisGalaxy[r], false, false);
            resourceSoldTotalText.text = "总计出售: " + Converter.Instance.GetNumberIntoString(homebase.resourceSoldTotal[r], false, false);
            resourceSoldValueThisGalaxyText.text = "本星系出售价值: $" + Converter.Instance.GetNumberIntoString(homebase.resourceSoldValueThisGalaxy[r], false, false);
            resourceSoldValueTotalText.text = "总计出售价值: $" + Converter.Instance.GetNumberIntoString(homebase.resourceSoldValueTotal[r], false, false);
        }
    }

    public void UpdateStop()
    {
        StopCoroutine("ResourceDetailPanelUpdateFunction");
    }
}
