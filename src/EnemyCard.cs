/*
 * Shows one enemy type on a card: name, count, stat numbers, four five-segment stat bars, a flier
 * icon, an ability section, a portrait and a frame chosen by type. FillCard stores the stats so
 * SetTexts can run again whenever the localization event fires. That handler is added in Start and
 * removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class EnemyCard : MonoBehaviour
{
   public EnemyStats stats;

   [SerializeField] private TextMeshProUGUI enemyNameTmp;
   [SerializeField] private TextMeshProUGUI enemyCountTmp;
   [SerializeField] private Transform healthBar;
   [SerializeField] private Transform regenBar;
   [SerializeField] private Transform armorBar;
   [SerializeField] private Transform speedBar;
   [SerializeField] private GameObject flierIcon;

   [Space]
   public RectTransform abilityRt;
   public Image abilityImage;
   public TextMeshProUGUI abilityTitle;
   public TextMeshProUGUI abilityDesc;

   [Space]
   public TextMeshProUGUI healthTmp;
   public TextMeshProUGUI regenTmp;
   public TextMeshProUGUI armorTmp;
   public TextMeshProUGUI speedTmp;

   [Space]
   public Image frame;
   public Sprite mobFrame;
   public Sprite flierFrame;
   public Sprite titanFrame;

   [Space]
   public RawImage portraitImage;

   private EnemyStats selectedStats;

   private void Start()
   {
      // SetTexts returns early until FillCard has stored stats, so a language change before the
      // first fill does nothing.
      I2.Loc.LocalizationManager.OnLocalizeEvent += SetTexts;
   }

   /// <summary>
   /// Each entry is the lowest value that lights the segment at that index of the matching bar.
   /// Each bar therefore needs at least five child segments.
   /// </summary>
   private float[] healthThresh = new float[5] { 0f, 260f, 600f, 1250f, 3500f };
   private float[] regenThresh = new float[5] { 1f, 10f, 20f, 40f, 80f };
   private float[] armorThresh = new float[5] { 1f, 10f, 30f, 50f, 70f };
   private float[] speedThresh = new float[5] { 1f, 3f, 7f, 12f, 18f };

   public void FillCard(EnemyStats stats, int count)
   {
      selectedStats = stats;

      SetTexts();

      enemyCountTmp.text = count.ToString();

      // For example, health 700 meets 0, 260 and 600 but not 1250, so three of the five segments
      // light. Speed 5 meets 1 and 3, so two light.
      FillStatBar(healthBar, healthThresh, stats.health);
      FillStatBar(regenBar, regenThresh, stats.regenPerSecond);
      FillStatBar(armorBar, armorThresh, stats.armor);
      FillStatBar(speedBar, speedThresh, stats.speed);
      flierIcon.SetActive(stats.isFlier);

      abilityRt.gameObject.SetActive(stats.hasAbility);
      abilityImage.sprite = stats.abilityIcon;

      SetFrame(stats);

      portraitImage.texture = stats.portraitImage;

      healthTmp.text = stats.health.ToString();
      regenTmp.text = stats.regenPerSecond.ToString();
      armorTmp.text = stats.armor.ToString();
      speedTmp.text = stats.speed.ToString();

      // Rebuilds the ability layout immediately so it fits the new text and active state within
      // this frame.
      LayoutRebuilder.ForceRebuildLayoutImmediate(abilityRt);
   }

   private void SetTexts()
   {
      // Returns early when FillCard has not yet stored stats.
      if (selectedStats == null) return;

      enemyNameTmp.text = selectedStats.EnemyLabelTranslated.ToUpper();
      abilityTitle.text = I2.Loc.LocalizationManager.GetTranslation(selectedStats.abilityName);
      abilityDesc.text = I2.Loc.LocalizationManager.GetTranslation(selectedStats.abilityDesc);
   }

   private void SetFrame(EnemyStats stats)
   {
      Sprite selectedFrame;

      // Elite is checked before flier, so an elite flier gets the titan frame.
      if (stats.isElite) selectedFrame = titanFrame;
      else if (stats.isFlier) selectedFrame = flierFrame;
      else selectedFrame = mobFrame;

      frame.sprite = selectedFrame;
   }

   private void FillStatBar(Transform statBar, float[] thresholds, float value)
   {
      for (int i = 0; i < thresholds.Length; i++)
      {
         // Segment i is child i of the bar, and its first child is the object that is switched on
         // or off. Every segment is set on each call, so an earlier fill never leaves extra
         // segments lit.
         if (value >= thresholds[i]) statBar.GetChild(i).GetChild(0).gameObject.SetActive(true);
         else statBar.GetChild(i).GetChild(0).gameObject.SetActive(false);
      }
   }

   private void OnDestroy()
   {
      I2.Loc.LocalizationManager.OnLocalizeEvent -= SetTexts;
   }
}
