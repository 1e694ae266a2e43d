/*
 * Plays the muzzle particle system on every attack of the linked AttackHandler. ReplaceMuzzle
 * destroys the current effect and uses a ParticleSystem instantiated under psTransform instead.
 */
using UnityEngine;

public class GatlingMuzzlePlayer : MonoBehaviour
{
    [SerializeField] AttackHandler atk;
    public Transform psTransform;
    public ParticleSystem ps;
    
    void Start()
    {
        atk.onAttack += PlayMuzzle;
    }

    void PlayMuzzle(Enemy e)
    {
        ps.Play();
    }

    public void ReplaceMuzzle(GameObject newObj)
    {
        Destroy(ps.gameObject);

        ps = Instantiate(newObj, psTransform).GetComponent<ParticleSystem>();
    }

    void OnDestroy()
    {
        atk.onAttack -= PlayMuzzle;
    }
}
