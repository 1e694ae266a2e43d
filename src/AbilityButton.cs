/*
 * A UI button that fires one AbilityCaster's ability and shows its cooldown as an image fill. It
 * fires on a left click or automatically. SetCaster binds the caster and turns autocast on. A
 * coroutine started in Start tries an autocast about once every 50 fixed steps. Clicks and
 * autocasts both go through Cast, which fires only during a wave. A tween drains cooldownImage
 * from 1 to 0, and each wave end cancels that tween.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AbilityButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public Image icon, cooldownImage;
    public GameObject autoCastGo;
    [HideInInspector] public AbilityCaster myCaster;

    /// <summary>
    /// True while autocast is on. SetCaster sets it, right clicks toggle it, and autoCastGo is kept
    /// visible to match it.
    /// </summary>
    bool autocasting;

    void Start()
    {
        StartCoroutine(AutoCast());
        // The handler is removed again in OnDestroy, so the wave event does not keep calling a
        // destroyed button.
        WaveManager.I.onEndWave += ResetCooldown;
    }

    public void SetCaster(AbilityCaster caster)
    {
        myCaster = caster;
        icon.sprite = caster.ability.abilityIcon;
        icon.gameObject.SetActive(true);
        autocasting = true;
        autoCastGo.SetActive(true);

        // Binding while a wave runs plays the cooldown fill once, whether or not the caster is
        // ready.
        if (WaveManager.I.waveHasStarted) 
        {
            AnimateCooldown();
        }
    }

    public void Cast()
    {
        // A cast needs a bound caster, a ready ability and a running wave; if any is missing,
        // clicks and autocasts do nothing.
        if (myCaster == null || !myCaster.abilityIsReady || !WaveManager.I.waveHasStarted) return;

        myCaster.CastAbility();

        // The fill animates only if the cast actually put the ability on cooldown.
        if (!myCaster.abilityIsReady) 
        {
            AnimateCooldown();
        }

    }

    public void AnimateCooldown()
    {
        // Tweens from 1 to 0 over cooldownSeconds and feeds each value to TweenIndicator. The
        // tween is tied to this gameObject, so ResetCooldown can cancel it.
        LeanTween.value(this.gameObject, TweenIndicator, 1, 0, myCaster.cooldownSeconds);
    }

    private void TweenIndicator(float f)
    {
        cooldownImage.fillAmount = f;
    }

    /// <summary>
    /// One WaitForFixedUpdate instance is yielded on every step instead of a new one each time.
    /// </summary>
    WaitForFixedUpdate fixedWait = new WaitForFixedUpdate();
    IEnumerator AutoCast()
    {
        while (true) 
        {
            // Counts fixed steps, not real seconds. At 0.02 per step, timer reaches 1 after about
            // 50 steps, which is one second at Unity's default fixed timestep. The count stalls
            // while fixed updates are not running.
            float timer = 0;
            while(timer < 1)
            {
                timer += 0.02f;
                yield return fixedWait;
            }
            AttemptAutoCast();
        }
    }

    public void ToggleAutoCast()
    {
        autocasting = !autocasting;
        autoCastGo.SetActive(autocasting);
    }

    void AttemptAutoCast()
    {
        // Needs a bound caster with autocast on. It then also needs the caster's own CanAutoCast
        // check to pass before Cast applies its guards.
        if (myCaster == null || !autocasting)
        {
            return;
        }

        if (myCaster.CanAutoCast())
        {
            Cast();
        }
    }

	public void OnPointerEnter(PointerEventData eventData)
	{
        if (myCaster == null) return;
        // Hovering moves the world highlighter to the caster's position; leaving the button turns
        // the highlight off.
        SuperHighlighter.I.MoveTo(myCaster.transform.position);
	}

	public void OnPointerExit(PointerEventData eventData)
	{
        if (myCaster == null) return;
        SuperHighlighter.I.DisableHighlight();
	}

	public void OnPointerClick(PointerEventData eventData)
	{
        // A left click casts and a right click toggles autocast; other buttons are ignored.
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            Cast();
        }
        else if(eventData.button == PointerEventData.InputButton.Right)
		{
            ToggleAutoCast();
		}
	}

    /// <summary>
    /// Runs at each wave end. It stops any cooldown tween on this object and empties the fill.
    /// </summary>
    void ResetCooldown()
    {
        LeanTween.cancel(this.gameObject);
        cooldownImage.fillAmount = 0;
    }

    void OnDestroy()
    {
        WaveManager.I.onEndWave -= ResetCooldown;
    }
}
