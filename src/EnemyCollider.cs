/*
 * Visual and hit model of an enemy, pooled on its own and parented under an enemy at spawn. It
 * registers its collider with EnemyColliderManager once, so physics hits can be mapped back to
 * this model, and it restores its original local position on every enable.
 */
using UnityEngine;

public class EnemyCollider : PooledMonoBehaviour
{
    public Enemy enemy;
    [HideInInspector] public VFXHandler vfxHandler;
    public HellementVfxHandler hellementVfx;
    public Collider myCollider;
    //Effect positions
    public Transform center;
    public Transform healthBarTransform;
    [SerializeField] private Vector3 resetPos;

    private void Awake()
    {
        vfxHandler = GetComponent<VFXHandler>();
        hellementVfx = GetComponentInChildren<HellementVfxHandler>();
        myCollider = GetComponent<Collider>();
        // Captured once, so sideways offsets from EnemyOffsetter are undone when the model is
        // reused.
        resetPos = transform.localPosition;

    }

    private void Start()
    {
       EnemyColliderManager.I.AddCollider(this, GetComponent<Collider>());
    }

    private void OnEnable()
    {
        ResetPosition();
    }

    private void ResetPosition()
    {
        transform.localPosition = resetPos;
    }



}
