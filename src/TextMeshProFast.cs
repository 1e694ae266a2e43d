/*
 * A TextMeshPro that, after the base OnEnable, drops itself from the full rebuild queue and
 * registers only for a graphic rebuild. A layout rebuild is added only when the text container
 * auto-sizes.
 */
using TMPro;
using UnityEngine;

public class TextMeshProFast : TextMeshPro
{
    protected override void OnEnable() //overriding the OnEnable function
    {
        base.OnEnable();
        TMP_UpdateManager.UnRegisterTextElementForRebuild(this);
        TMP_UpdateManager.RegisterTextElementForGraphicRebuild(this);

        if (m_autoSizeTextContainer)
        {
            TMP_UpdateManager.RegisterTextElementForLayoutRebuild(this);
        }
    }
}
