/*
 * Fills one hover preview item with an enemy's stats, count, portrait, flier marker and ability
 * text, then activates it; DisableItem hides it again.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SelectEnemyPrevItem : MonoBehaviour
{
    [Header("Stats")]
    [SerializeField] private TextMeshProUGUI healthTmp;
    [SerializeField] private TextMeshProUGUI speedTmp;
    [SerializeField] private TextMeshProUGUI armorTmp;
    [SerializeField] private TextMeshProUGUI regenTmp;
    [SerializeField] private GameObject      flierObj;

    [Header("Count")]
    [SerializeField] private TextMeshProUGUI countTmp;

    [Header("Icon")]
    [SerializeField] private RawImage portraitImage;

    [Header("Ability")]
    [SerializeField] private GameObject abilityContainer;
    [SerializeField] private TextMeshProUGUI abilityNameTmp;
    [SerializeField] private TextMeshProUGUI abilityDescTmp;

    public void FillItem(EnemyStats enemy, int ct)
    {
        // Fill stats
        if (enemy.scalesToStage)
        {
            int stageNum = WaveManager.I.selectedLevel.stageNumber;
            healthTmp.SetText(enemy.healthScales[stageNum].ToString());
            regenTmp.SetText(enemy.regenScales[stageNum].ToString());
            armorTmp.SetText(enemy.armorScales[stageNum].ToString());
        }
        else
        {
            healthTmp.SetText(enemy.health.ToString());
            regenTmp.SetText(enemy.regenPerSecond.ToString());
            armorTmp.SetText(enemy.armor.ToString());
        }
        speedTmp.SetText(enemy.speed.ToString());

        // Fill count
        countTmp.SetText(ct.ToString());

        // Fill icon
        portraitImage.texture = enemy.portraitImage;

        // Fill flier
        flierObj.SetActive(enemy.isFlier);

        // Fill ability
        abilityContainer.SetActive(enemy.hasAbility);
        // The ability texts are set even when the ability container is hidden.
        abilityNameTmp.SetText(I2.Loc.LocalizationManager.GetTranslation(enemy.abilityName));
        abilityDescTmp.SetText(I2.Loc.LocalizationManager.GetTranslation(enemy.abilityDesc));

        gameObject.SetActive(true);
    }

    public void DisableItem()
    {
        gameObject.SetActive(false);
    }
}
