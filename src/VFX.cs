/*
 * Pooled particle effect that can sit at a point or follow a transform, and that switches its own
 * GameObject off after a set time. Play takes an instance through Get, positions it and gives it a
 * duration. Update then moves the instance along with its target and counts the time. OnDisable
 * clears the followed transform.
 */
using UnityEngine;

public class VFX : PooledMonoBehaviour
{
    ParticleSystem ps;

    public bool followsTransform;
    Transform toFollow;

    public Transform expansiveTransform;

    float elapsed;
    float playLength;
    bool isTimed;

    /// <summary>
    /// Holds the instance most recently returned by Play.
    /// </summary>
    VFX vfx;

    void Awake()
    {
        ps = GetComponent<ParticleSystem>();
    }

    void Update()
    {
        // When the followed object becomes inactive, this effect shuts off too, so it ends
        // together with its target.
        if(toFollow != null && !toFollow.gameObject.activeInHierarchy)
        {
            toFollow = null;
            gameObject.SetActive(false);
            return;
        }

        if(followsTransform && toFollow != null)
        {
            transform.position = toFollow.position;
        }

        if(!isTimed)
        {
            return;
        }

        elapsed += Time.deltaTime;

        // Example: with a duration of 1.5, the object is disabled on the first frame on which
        // elapsed exceeds 1.5 seconds.
        if(elapsed > playLength)
        {
            gameObject.SetActive(false);
        }
    }

    //Time -1 = forever
    void SetDuration(float time)
    {
        if(time < 0)
        {
            isTimed = false;
            return;
        }
        isTimed = true;
        playLength = time;
        elapsed = 0;
    }

    public VFX Play(Vector3 pos, float time = 0)
    {
        vfx = Get<VFX>(true);

        float t = 0;
        // A time of 0 means the particle system's main duration is used. A negative time makes the
        // effect untimed, so it stays until something else disables it.
        if(time == 0)
        {
            t = vfx.ps.main.duration;
        }
        else
        {
            t = time;
        }
        vfx.transform.position = pos;
        vfx.SetDuration(t);

        return vfx;
    }

    public VFX Play(Transform follow, float time = 0)
    {
        vfx = Get<VFX>(true);

        float t = 0;
        if(time == 0)
        {
            t = vfx.ps.main.duration;
        }
        else
        {
            t = time;
        }
        
        vfx.toFollow = follow;

        vfx.transform.position = follow.position;
        vfx.SetDuration(t);
        
        return vfx;
    }

    public void ExpandEffect(float scale)
    {
        if(expansiveTransform == null)
        {
            return;
        }

        expansiveTransform.localScale = new Vector3(scale, scale, scale);
    }

    public void EndVfx()
    {
        toFollow = null;

        if(gameObject != null)
        {
            gameObject.SetActive(false);
        }
    }

    public void StopAndDisable(float duration)
    {
        // Stopping emission and then timing the disable lets the existing particles play out for
        // the given duration. A negative duration leaves the effect running untimed.
        ps.Stop();
        SetDuration(duration);
    }

    void OnDisable()
    {    
        base.OnDisable();

        toFollow = null;

        if(gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }
}
