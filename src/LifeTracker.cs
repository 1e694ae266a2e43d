/*
 * A scene singleton that counts the player's remaining lives and plays the feedback when the base
 * crystal is hit. RemoveLife and SetTo change the count and raise OnChange, and RemoveLife also
 * triggers defeat through GameEndHandler once the count reaches zero or below. The base crystal's
 * transform and animator are found by tag the first time a hit is played.
 */
using DarkTonic.MasterAudio;
using System;
using UnityEngine;

public class LifeTracker : MonoBehaviour, ITracked
{
    public static LifeTracker I;

    [SerializeField] int livesLeft;

    /// <summary>
    /// The Count setter writes livesLeft directly and does not raise OnChange, unlike SetTo.
    /// </summary>
    public int Count
    {
        get { return livesLeft; }
        set { livesLeft = value; }
    }

    Transform baseTransform;
    Animator crystalAnimator;
    /// <summary>
    /// The trigger name is hashed once, so each hit passes an int instead of a string to the
    /// animator.
    /// </summary>
    int crystalDamageHash = Animator.StringToHash("Crystal Damage");

    public VFX enemyPosVfx;
    public VFX crystalHitVfx;
    public VFX crystalHitEliteVfx;

    private void Awake(){
        if (I != null){
            Destroy(gameObject);
            return;
        }
        I = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public event Action OnChange;

    /// <summary>
    /// Defeat fires whenever the result is at or below zero; for example, 1 life minus an amount of
    /// 3 gives -2, and HandleDefeat is called after OnChange.
    /// </summary>
    public void RemoveLife(int amt = 1){
        livesLeft -= amt;

        OnChange?.Invoke();
        if(livesLeft <= 0){
            GameEndHandler.I.HandleDefeat();
        }
    }

    public void SetTo(int ct){
        livesLeft = ct;

        OnChange?.Invoke();
    }

    public void PlayHitAt(Vector3 pos, bool isElite){
        // The tag search is repeated on each hit until a base crystal has been found.
        if(baseTransform == null){
            GetBaseTransform();
        }

        enemyPosVfx.Play(pos);

        if (isElite){
            crystalHitEliteVfx.Play(baseTransform);
        }
        else{
            crystalHitVfx.Play(baseTransform);
        }

        crystalAnimator.SetTrigger(crystalDamageHash);

        MasterAudio.PlaySoundAndForget("Crystal Hit");
    }

    void GetBaseTransform(){
        GameObject baseObj = GameObject.FindWithTag("Base Crystal");

        // With no tagged object, both fields stay null and the next hit searches again.
        if (baseObj == null) return;

        baseTransform = baseObj.transform;
        crystalAnimator = baseObj.GetComponent<Animator>();
    }
}
