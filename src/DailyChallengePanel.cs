/*
 * A hover panel that shows a shrine's translated name in upper case, its translated description
 * and its icon sprite.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DailyChallengePanel : HoverPanel
{
    [SerializeField]
    private TextMeshProUGUI shrineNameTmp;

    [SerializeField]
    private TextMeshProUGUI shrineDescTmp;

    [SerializeField] 
    private Image shrineIconImage;

    public void SetShrine(ShrineScriptable shrineType)
    {
        shrineNameTmp.SetText( I2.Loc.LocalizationManager.GetTranslation( shrineType.shrineLabel ).ToUpper() );

        shrineDescTmp.SetText( I2.Loc.LocalizationManager.GetTranslation( shrineType.shrineDesc ) );

        shrineIconImage.sprite = shrineType.shrineSprite;
    }
}
