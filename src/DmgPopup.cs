/*
 * A damage number that starts hidden. When damage numbers are enabled in settings, it shows itself
 * and plays its animator in the movement mode set by myMode. The parameter hashes are computed
 * once per instance.
 */
using TMPro;
using UnityEngine;

public class DmgPopup : MonoBehaviour
{
    private int movementModeHash = Animator.StringToHash("Movement Mode");
    private int resetHash = Animator.StringToHash("Reset");
    
    public TextMeshPro dmgTmp;

    public int myMode;

    private Animator myAnimator;

    private void Awake()
    {
        myAnimator = GetComponent<Animator>();
        
        gameObject.SetActive(false);
    }

    public void SetMovementMode()
    {
        if (!SettingsManager.showDamageNumbers)
            return;
        
        gameObject.SetActive(true);

        // The Reset trigger fires before the mode is set each time the popup is reused.
        myAnimator.SetTrigger(resetHash);

        myAnimator.SetInteger(movementModeHash, myMode);
    }

    public void DisablePopup()
    {
        gameObject.SetActive(false);
    }
}
