/*
 * Animates the two halves to the zero position and the start and quit buttons to their out
 * positions, each pair with its own duration and ease. It then resets the camera position and the
 * blur.
 */
using UnityEngine;

public class UIAnimator : MonoBehaviour
{
    public RectTransform topHalf;
    public RectTransform bottomHalf;
    public RectTransform startBtn;
    public RectTransform quitBtn;

    public Vector3 startBtnOutPos;
    public Vector3 quitBtnOutPos;

    public float animTime;
    public float btnAnimTime;

    public LeanTweenType tweenType;
    public LeanTweenType btnTweenType;

    public VolumeBlur volumeBlur;
    public CameraController camController;

    public void AnimateIn()
    {
        LeanTween.move(topHalf, Vector3.zero, animTime).setEase(tweenType);
        LeanTween.move(bottomHalf, Vector3.zero, animTime).setEase(tweenType);

        // The buttons use btnAnimTime and btnTweenType, independent of the halves' timing.
        LeanTween.move(startBtn, startBtnOutPos, btnAnimTime).setEase(btnTweenType);
        LeanTween.move(quitBtn, quitBtnOutPos, btnAnimTime).setEase(btnTweenType);

        

        // The camera and blur reset immediately, without waiting for the tweens to finish.
        camController.InitializeCameraPosition();
        volumeBlur.ResetBlur();
    }

    public void AnimateOut()
    {

    }
}
