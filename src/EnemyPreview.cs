/*
 * Fills a fixed pool of enemy cards with the enemy types and counts of the selected level's
 * current wave. On event waves it adds the event enemies, and it also shows the elite count. The
 * filling runs in a coroutine at the end of the frame, while the video player object is enabled at
 * once. The flier warning animation triggers at most once for the life of this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class EnemyPreview : MonoBehaviour
{
   [SerializeField] private EnemyCard      cardPf;

   public Animator         warningAnimator;

   public TextMeshProUGUI  eliteCountTmp;

   public GameObject       moreEnemiesNotif;

   public GameObject       enemyVidPlayerObj;

   public List<EnemyCard> cards = new List<EnemyCard>();

   private bool hasTriggeredFlierWarning;

   private void Start()
   {
      hasTriggeredFlierWarning = false;
   }

   public void FillPanel()
   {
      StartCoroutine(DelayedFillPanel());

      SetVideoPlayers(true);
   }

   private IEnumerator DelayedFillPanel()
   {
      // The wave data is read only at the end of the frame.
      yield return new WaitForEndOfFrame();

      // Reactivates every card; the cards left unused are hidden again after the loop.
      Reset();

      Dictionary<EnemyStats, int> enemyTypeCt = WaveManager.I.selectedLevel.GetEnemyTypeCount();

      // Add event enemies to count
      if (EventWaveManager.I.waveIsEvent && WaveManager.I.selectedLevel.waveNumber > 0)
      {
         for (int i = 0; i < SpawnManager.I.eventEnemies.Count; i++)
         {
            EnemyStats enemy = SpawnManager.I.eventEnemies[i].enemy;
            int count = SpawnManager.I.eventEnemies[i].count;
            if (enemyTypeCt.ContainsKey(enemy)) enemyTypeCt[enemy] += count;
            else enemyTypeCt.Add(enemy, count);
         }
      }

      int cardCt = 0;
      foreach (KeyValuePair<EnemyStats, int> item in enemyTypeCt)
      {
         cards[cardCt].gameObject.SetActive(true);

         cards[cardCt].FillCard(item.Key, item.Value);

         if (!hasTriggeredFlierWarning && item.Key.isFlier)
         {
            warningAnimator.gameObject.SetActive(true);
            warningAnimator.SetTrigger("Warn");
            hasTriggeredFlierWarning = true;
         }

         cardCt++;

         // Once the count reaches the pool size, the notice is shown and the loop stops, dropping
         // any further types. For example, 4 cards and 6 types show four cards and the notice.
         if (cardCt == cards.Count) { moreEnemiesNotif.SetActive(true); break; }

         else moreEnemiesNotif.SetActive(false);
      }

      // Hides the cards left over, so 2 types with 4 cards hides cards 2 and 3.
      while (cardCt < cards.Count)
      {
         cards[cardCt++].gameObject.SetActive(false);
      }

      eliteCountTmp.text = WaveManager.I.selectedLevel.GetEliteCount().ToString();
   }

   public void SetVideoPlayers(bool val)
   {
      enemyVidPlayerObj.SetActive(val);
   }

   public void Reset()
   {
      for (int i = 0; i < cards.Count; i++) cards[i].gameObject.SetActive(true);
   }
}
