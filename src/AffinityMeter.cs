/*
 * Tracks one element's affinity as a value that fills toward a cap that depends on the level,
 * raising the level when the cap is reached and carrying the excess over. AddValue feeds it.
 * ScaleMeter recomputes the cap from AffinityManager's shared settings, and UpdateSliderFill
 * tweens the bar and refreshes its text.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AffinityMeter : MonoBehaviour
{
    public ElementType elementType;
    public int affinityLevel;

    private int currentValue;
    private int maxValue;

    public EnemyStats titanStats;
    [SerializeField] private float titanSpawnDelay;

    public Image slider;

    [Space]
    [SerializeField] private TextMeshProUGUI levelTmp;
    public TextMeshProUGUI valueTmp;

    private void Start()
    {
        ResetMeter();
        levelTmp.text = affinityLevel.ToString();
    }

    /// <summary>
    /// Example: with a cap of 100 and 90 stored, adding 30 gives 120, so the level rises by one, 20
    /// carries over and the cap is recomputed for the new level.
    /// </summary>
    public void AddValue(int val, Vector3 sourcePos)
    {
        if (val < 1) { return; }
        currentValue += val;
        if (currentValue >= maxValue)
        {
            affinityLevel++;
            currentValue -= maxValue;
            levelTmp.text = affinityLevel.ToString();
            ScaleMeter();
        }
        UpdateSliderFill();
        Color textColor;
        switch (elementType)
        {
            case ElementType.Fire:
                textColor = Color.red;
                break;
            case ElementType.Lightning:
                textColor = Color.cyan;
                break;
            case ElementType.Wind:
                textColor = Color.yellow;
                break;
            default:
                textColor = Color.white;
                break;
        }
        DmgPopupHandler.I.ShowText($"+{val}", sourcePos, textColor); 
    }

    private void UpdateSliderFill()
    {
        float sliderVal = ((float)currentValue / maxValue);
        // Tweens from the bar's present fill to the new ratio over a quarter second.
        LeanTween.value(gameObject, TweenFill, slider.fillAmount, sliderVal, 0.25f).setEaseInOutCirc();
        valueTmp.text = $"{currentValue}/{maxValue}";
    }

    private void TweenFill(float val)
    {
        slider.fillAmount = val;
    }

    public void ResetMeter()
    {
        currentValue = 0;
        affinityLevel = 0;
        levelTmp.text = affinityLevel.ToString();
        ScaleMeter();
        UpdateSliderFill();
    }

    private void ScaleMeter()
    {
        int baseMax = AffinityManager.I.maxMeterValue;
        float scaling = AffinityManager.I.meterScalingValue;
        // The cap grows geometrically: base 100 with scaling 0.2 gives 100 at level 0, 120 at
        // level 1 and 144 at level 2.
        maxValue = Mathf.RoundToInt(baseMax * Mathf.Pow(1 + scaling, affinityLevel));
    }

    private void OnDestroy()
    {

    }
}
