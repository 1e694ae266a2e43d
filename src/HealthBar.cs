/*
 * Drives an enemy's slider health bar: it tints the fill and sets an animator flag by whether the
 * enemy has armor, plays heal and damage animations, and follows the global show-health-bars
 * setting. The owning Enemy is looked up in a parent during Awake, and Start, OnEnable and the
 * polling coroutine all read it. Armor is polled every quarter second rather than pushed.
 * animIsPlaying pauses that polling while a heal animation runs, until EndAnim clears it. Events
 * subscribed in Start are removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;



public class HealthBar : MonoBehaviour
{
    public Animator animator;
    Camera mainCam;
    public Animator damageAnimator;

    int damageHash = Animator.StringToHash("Damage");

    [SerializeField] Slider slider;
    public Image damageImage;
    Enemy enemy;

    [SerializeField] GameObject barGameObject;

    [Space]
    public Image fillImage;
    public GameObject armoredIcon;
    public GameObject titanIcon;
    public Color armoredColor;
    public Color healColor;

    /// <summary>
    /// Set by AnimateHeal and cleared by EndAnim or OnEnable. While it is true, CheckForArmor
    /// leaves the armored state untouched.
    /// </summary>
    public bool animIsPlaying;

    bool armored;

    int armoredHash;
    int notArmoredHash;
    int isArmoredHash;

    /// <summary>
    /// Yield instructions are cached so the loops don't allocate a new one on each wait.
    /// </summary>
    WaitForFixedUpdate fixedWait = new WaitForFixedUpdate();
    WaitForSeconds armorCheckWait = new WaitForSeconds(0.25f);

    Coroutine listenerCo;
    Coroutine checkCo;

    void Awake()
    {
        mainCam = Camera.main;
        SetHashes();
        enemy = GetComponentInParent<Enemy>();
    }

    void Start()
    {
        enemy.health.onHeal += AnimateHeal;
        CanvasPanelManager.I.settingsManager.onShowHpBarToggled += SetBarVisibility;
        // Applies the current setting once so the bar matches it before any toggle happens.
        SetBarVisibility();

        checkCo = StartCoroutine(CheckLoop());
    }

    void SetHashes()
    {
        armoredHash = Animator.StringToHash("Armored");
        notArmoredHash = Animator.StringToHash("Not Armored");
        isArmoredHash = Animator.StringToHash("isArmored");
    }



    void OnEnable()
    {
        barGameObject.SetActive(true);
        animIsPlaying = false;
        if (listenerCo != null)
            StopCoroutine(listenerCo);
        // Stopping the previous coroutine first keeps at most one pending setup per enable.
        listenerCo = StartCoroutine(SetListeners());
        if (checkCo != null)
            checkCo = StartCoroutine(CheckLoop());
        // Without a parent Enemy there is no armor to read, so the animator trigger is skipped.
        if (enemy == null)
            return;
        if (enemy.health.armorHandler.armor > 0)
            animator.SetTrigger(armoredHash);
        else
            animator.SetTrigger(notArmoredHash);
    }

    IEnumerator CheckLoop()
    {
        // Polling begins at the end of the first frame, after that frame's other start-up work.
        yield return new WaitForEndOfFrame();

        while (true)
        {
            CheckForArmor();
            yield return armorCheckWait;
        }
    }

    void CheckForArmor()
    {
        if (enemy != null && !animIsPlaying)
        {
            // Any armor above zero counts as armored.
            SetArmoredTo(enemy.health.armorHandler.armor > 0);
        }
    }

    void SetArmoredTo(bool isArmored)
    {
        // If stats are not assigned yet, the state is left unchanged and the next poll tries
        // again.
        if (enemy == null || enemy.stats == null)
        {
            return;
        }

        if (enemy.stats.isElite)
        {
            titanIcon.SetActive(true);
        }
        else
        {
            titanIcon.SetActive(false);
        }

        armored = isArmored;
        animator.SetBool(isArmoredHash, armored);

        if (armored)
        {
            fillImage.color = armoredColor;
        }
        else
        {
            fillImage.color = Color.red;
        }
    }

    void AnimateHeal()
    {

        // Pauses armor polling until EndAnim runs.
        animIsPlaying = true;
        // Replays the trigger that matches the last polled armor state.
        if (armored)
        {
            animator.SetTrigger(armoredHash);
        }
        else
        {
            animator.SetTrigger(notArmoredHash);
        }
    }

    IEnumerator SetListeners()
    {
        yield return new WaitForEndOfFrame();
        if (enemy == null)
            yield break;
        CheckForArmor();
        // The bar is refilled each time it is enabled.
        slider.value = 1;
    }

    void UpdateFill()
    {
        AnimateDamage();
    }

    void DisableBar()
    {
        barGameObject.SetActive(false);
    }

    void AnimateDamage()
    {
        // Only one damage animation runs at a time; hits during its window are ignored.
        if (isAnimatingDamage)
        {
            return;
        }

        StartCoroutine(DamageAnimation());
    }

    bool isAnimatingDamage;

    IEnumerator DamageAnimation()
    {
        isAnimatingDamage = true;
        // The trailing damage image starts from the slider's current value.
        damageImage.fillAmount = slider.value;
        damageAnimator.SetTrigger(damageHash);
        float waitTime = 0.0f;
        // Adds 0.02 per fixed step, so the loop ends after 13 steps (0.24 is still below 0.25).
        // That is about 0.26 s at a 0.02 s fixed timestep.
        while (waitTime < 0.25f)
        {
            waitTime += 0.02f;
            yield return fixedWait;
        }
        isAnimatingDamage = false;
    }

    void OnDisable()
    {
        if (listenerCo != null)
            StopCoroutine(listenerCo);
        // Disabling stops running coroutines, so the flag is reset here or DamageAnimation would
        // leave it stuck at true.
        isAnimatingDamage = false;
    }

    public void EndAnim()
    {
        animIsPlaying = false;
    }

    void SetBarVisibility()
    {
        barGameObject.SetActive(SettingsManager.showHealthBars);
    }

    void OnDestroy()
    {
        // Unsubscribed before the enemy check so the handler is removed even when no Enemy was
        // found.
        CanvasPanelManager.I.settingsManager.onShowHpBarToggled -= SetBarVisibility;
        if (enemy == null)
            return;
        enemy.health.onHeal -= AnimateHeal;
    }
}
