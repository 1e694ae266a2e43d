/*
 * Animate uses LeanTween to call Anim with values eased from 1 down to -0.1 over tweenTime,
 * setting the material's _FadeAmount.
 */
using UnityEngine;

public class SpriteShaderAnimator : MonoBehaviour
{
    public Material mat;

    public LeanTweenType tweenType;

    public float tweenTime;

    public void Animate()
    {
        LeanTween.value(this.gameObject, Anim, 1, -0.1f, tweenTime).setEase(tweenType);
    }

    void Anim(float f)
    {
        mat.SetFloat("_FadeAmount", f);
    }
}
