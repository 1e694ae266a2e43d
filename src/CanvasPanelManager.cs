/*
 * Holds scene references to shared UI panels behind a single static instance, so other scripts
 * reach them through CanvasPanelManager.I, for example the hellement bonus panel. A second
 * instance destroys itself on Awake and leaves the first in place.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using TMPro;

public class CanvasPanelManager : MonoBehaviour
{
    public static CanvasPanelManager I;
    
    public DescHoverPanel descHoverPanel;
    public DailyChallengePanel challengePanel;
    
    public TooltipPanel botCenPanel;
    public TooltipPanel botCenAbvUpgPanel;
    public TooltipPanel cornerPanel;

    public ConfirmationWindow confirmWindow;
    
    public HellementBonusPanel hellementBonusPanel;
    public HellementTierPanel hellementTierPanel;

    public SpawnIndicatorPanel spawnPanel;
    
    public MoveablePanel spiritPanel;

    public SettingsUiHandler settingsManager;
    
    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }

        I = this;
    }
}
