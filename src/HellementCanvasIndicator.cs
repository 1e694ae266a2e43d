/*
 * Shows the current tier number for one element and keeps it updated as tiers are upgraded or a
 * checkpoint is loaded; hovering opens the shared tier panel for that element and leaving closes
 * it. TileTierHandler and CheckpointLoader instances must exist by Start.
 */
using I2.Loc;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class HellementCanvasIndicator : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public ElementType myElement;
    public TextMeshProUGUI tmp;

    void Start()
    {
        TileTierHandler.I.onFireUpgrade += UpdateTmp;
        TileTierHandler.I.onLightningUpgrade += UpdateTmp;
        TileTierHandler.I.onWindUpgrade += UpdateTmp;
        CheckpointLoader.I.onLoadCheckpoint += CheckpointUpdate;
        UpdateTmp(0);
        StartCoroutine(DelayedUpdate(0.2f));
    }

    /// <summary>
    /// The event argument is ignored; stored tiers are zero-based, so the label shows tier + 1, for
    /// example 0 as "1".
    /// </summary>
    void UpdateTmp(int t)
    {
        int tier;
        switch (myElement)
        {
            case ElementType.Fire:
                tier = TileTierHandler.I.fireTier + 1;
                break;
            case ElementType.Lightning:
                tier = TileTierHandler.I.lightningTier + 1;
                break;
            case ElementType.Wind:
                tier = TileTierHandler.I.windTier + 1;
                break;
            default:
                return;
        }

        tmp.text = tier.ToString();
    }

    void CheckpointUpdate()
    {
        // Delays the re-read by 3 seconds instead of reading tiers as soon as the checkpoint event
        // fires.
        StartCoroutine(DelayedUpdate(3));
    }

    IEnumerator DelayedUpdate(float t)
    {
        yield return new WaitForSeconds(t);
        UpdateTmp(0);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        CanvasPanelManager.I.hellementTierPanel.FillPanel(myElement);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        CanvasPanelManager.I.hellementTierPanel.DisablePanel();
    }

    private void OnDestroy()
    {
        // Removes the same handlers Start added so the events stop calling into this destroyed
        // object.
        TileTierHandler.I.onFireUpgrade -= UpdateTmp;
        TileTierHandler.I.onLightningUpgrade -= UpdateTmp;
        TileTierHandler.I.onWindUpgrade -= UpdateTmp;
        CheckpointLoader.I.onLoadCheckpoint -= CheckpointUpdate;
    }

}
