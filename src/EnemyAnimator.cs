/*
 * Animates an enemy's arrival, movement and death through its Animator and LeanTween. On each
 * enable, the object returns to its start position. A flier then tweens up to airPos and calls
 * Spawned when the rise finishes, which starts movement and raises onSpawned. Update mirrors the
 * movement script's moving flag into the Moving bool. HandleDeathAnimation fires Die, starts a
 * delayed sink to undergroundPos, and returns how long the whole death sequence takes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyAnimator : MonoBehaviour
{
    public event System.Action onSpawned;
    private Animator animator;
    public EnemyMovement movementScript;
    [SerializeField] private Vector3 undergroundPos = new Vector3(0, -5, 0);
    private Vector3 defaultPos;

    [Header("Offsets")]
    public float deathAnimOffset = 0.5f;
    public float flierAnimTime = 1.5f;
    public float airPos = 10f;
    public float flierDropAnimTime = 0.75f;
    public Vector3 popScale = new Vector3(1.1f, 1.1f, 1.1f);

    [Header("ELITE")]
    public float eliteAnimSpeed = 0.5f;

    [Header("Flier")]
    public bool animateFlierRise;
    public bool flierDropsOnDeath;
    public float deadPos;

    [Header("Death")]
    public bool popOnDeath;
    public float popTime;
    int movingHash = Animator.StringToHash("Moving");
    int dieHash = Animator.StringToHash("Die");
    int generalSpeedHash = Animator.StringToHash("General Speed");
    WaitForSeconds flierAnimWait;

    private void Awake()
    {
        animator = GetComponent<Animator>();
        // Fliers always start from undergroundPos. Other enemies keep the local position they had
        // at Awake, and OnEnable restores it on every later enable.
        if (animateFlierRise)
        {
            flierAnimWait = new WaitForSeconds(flierAnimTime);
            defaultPos = undergroundPos;
        }
        else
        {
            defaultPos = transform.localPosition;
        }
    }

    void Update()
    {
        if (movementScript != null)
        {
            animator.SetBool(movingHash, movementScript.moving);
        }
    }

    public void SetAnimatorSpeed(bool isElite)
    {
        if (isElite) animator.SetFloat(generalSpeedHash, eliteAnimSpeed);
        else animator.SetFloat(generalSpeedHash, 1f);
    }

    public float HandleDeathAnimation()
    {
        if (popOnDeath)
        {
            // The punch ease grows to popScale and settles back, so the pop leaves the scale
            // unchanged.
            LeanTween.scale(gameObject, popScale, popTime).setEasePunch();
        }

        LeanTween.moveLocal(gameObject, Vector3.zero, 0.5f).setEaseInCubic();
        animator.SetTrigger(dieHash);
        // Applies the Die trigger at once so the length is read from the death state.
        animator.Update(0f);
        // During a transition the current state is still the previous one, so the incoming state
        // is read to get the death clip's length.
        AnimatorStateInfo dieState = animator.IsInTransition(0) ? animator.GetNextAnimatorStateInfo(0) : animator.GetCurrentAnimatorStateInfo(0);
        float animTime = dieState.length + deathAnimOffset;
        StartCoroutine(GoUnderground(animTime));

        // For example, a 1.2 s clip with offset 0.5 waits 1.7 s before sinking, and returns 2.7.
        // The extra second covers the 0.5 s sink tween.
        return animTime + 1f;
    }

    IEnumerator GoUnderground(float animTime)
    {
        if (flierDropsOnDeath)
        {
            // This drop runs alongside the death animation, so a flier falls to deadPos while it
            // dies.
            LeanTween.moveLocalY(gameObject, deadPos, flierDropAnimTime).setEaseInCubic();
        }

        yield return new WaitForSeconds(animTime);
        LeanTween.moveLocal(gameObject, undergroundPos, 0.5f).setEaseInCubic();
    }

    IEnumerator AnimateFlier()
    {
        LeanTween.moveLocalY(gameObject, airPos, flierAnimTime).setEaseOutCubic();
        // The wait has the same length as the rise tween, so Spawned runs as the flier reaches
        // airPos.
        yield return flierAnimWait;
        Spawned();
    }

    public void Spawned()
    {
        movementScript.StartMovement();
        onSpawned?.Invoke();
    }

    private void OnEnable()
    {
        // Awake runs before the first OnEnable, so defaultPos is already set here.
        transform.localPosition = defaultPos;
        if (animateFlierRise) StartCoroutine(AnimateFlier());
    }
}
