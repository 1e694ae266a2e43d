/*
 * Animates a damage fill bar shrinking after a hit. BeginAnimation sets the fill's x scale to the
 * old value. After a delay, FixedUpdate shrinks it each physics step by an amount that grows up to
 * a cap, until the fill reaches zero.
 */
using UnityEngine;

public class HealthBarDamageAnimator : MonoBehaviour
{
   [SerializeField] private Transform damageFillTransform;
   [SerializeField] private float delay = .25f;
   [SerializeField] private float maxScaleIncrement = 0.05f;

   private float counter;
   private bool isAnimating;
   private float newVal;
   private float scaleIncrement;

   private void FixedUpdate()
   {
      if (!isAnimating) return;

      ScaleDown();
   }

   public void BeginAnimation(float fromValue, float toValue)
   {
      // A new hit is ignored while the fill is still above the last target, so a shrink already
      // under way is not restarted.
      if (isAnimating && damageFillTransform.localScale.x > newVal) return;

      damageFillTransform.localScale = new Vector3(fromValue, 1f, 1f);

      isAnimating = true;
      newVal = toValue;
      counter = delay;
      scaleIncrement = 0.01f;
   }

   private void ScaleDown()
   {
      if (counter > 0f)
      {
         counter -= Time.fixedDeltaTime;
         return;
      }

      // The shrink amount starts at 0.01 and grows by 0.008 per step while below the cap. With the
      // defaults it runs 0.01, 0.018, 0.026, 0.034, 0.042 and then about 0.05.
      damageFillTransform.localScale = new Vector3(damageFillTransform.localScale.x - scaleIncrement, 1f, 1f);

      // The animation ends only when the fill reaches zero, not at newVal; the scale is then set
      // to zero.
      if (damageFillTransform.localScale.x <= 0f)
      {
         isAnimating = false;
         damageFillTransform.localScale = Vector3.zero;
      }

      if (scaleIncrement < maxScaleIncrement) scaleIncrement += 0.008f;
   }
}
