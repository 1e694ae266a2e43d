/*
 * A pooled label that follows an enemy and shows that enemy's current bleed stack count each
 * frame. StartTracking must be called before Update runs, and disabling clears both references.
 * The count text comes from a static cache of "0" to "2999" that the first instance builds, so no
 * new string is made each frame.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;
using TMPro;

public class BleedTracker : PooledMonoBehaviour
{
    private static string[] stringArr = new string[3000];

    public TextMeshProUGUI tmp;
    
    private Enemy targetEnemy;

    private BleedEffect myEffect;
    private static bool arrIsInitialized;
    
    private void Awake()
    {
        InitializeStrings();
    }

    private void Update()
    {
        // Fliers follow the collider model's center rather than the root transform.
        if (targetEnemy.stats.isFlier)
        {
            transform.position = targetEnemy.colliderModel.center.position;
        }
        else
        {
            transform.position = targetEnemy.transform.position;
        }
        
        // bleedStackCount must lie in 0 to 2999 to index the cache.
        tmp.text = stringArr[myEffect.bleedStackCount];
    }

    public void StartTracking(Enemy e, BleedEffect b)
    {
        targetEnemy = e;

        myEffect = b;
    }

    private void InitializeStrings()
    {
        if (arrIsInitialized)
            return;
        
        for (int i = 0; i < stringArr.Length; i++)
        {
            stringArr[i] = i.ToString();
        }

        arrIsInitialized = true;
    }

    private void OnDisable()
    {
        base.OnDisable();

        targetEnemy = null;
        myEffect = null;
    }
}
