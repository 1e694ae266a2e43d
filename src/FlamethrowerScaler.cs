/*
 * Sizes a flamethrower's particle cone and its three capsule hit colliders from the tower's AoE
 * radius and range, and plays the particles only during waves. The parent AoE and range groups are
 * looked up at the end of the first frame. After that, any change to either group rescales
 * everything.
 */
using System.Collections;
using UnityEngine;

public class FlamethrowerScaler : MonoBehaviour
{
    public float anglePerBonusRadius;
    public float speedPerRange;
    public float sizePerBonusRadius;

    public float colRadiusPerBonusRadius;
    public float colRadiusPerBonusRange;

    public ParticleSystem ps;
    public CapsuleCollider leftCol;
    public CapsuleCollider midCol;
    public CapsuleCollider rightCol;

    private RangeGroup rangeGroup;
    private AoEGroup aoeGroup;

    public int testRadius;
    public int testRange;

    private void Start()
    {
        WaveManager.I.onStartWave += PlayPs;
        WaveManager.I.onEndWave += StopPs;

        GetReferences();
    }

    private void PlayPs()
    {
        ps.Play();
    }

    private void StopPs()
    {
        ps.Stop();
    }

    public void ScaleFlamethrower()
    {
        // The radius comes from the AoE group's unconditional value and the range from the range
        // group's final value.
        float rad = aoeGroup.unconditionalValue;
        int range = rangeGroup.finalValue;

        SetFlamethrowerVfx(rad, range);
        SetColliders(rad, range);
    }

    private void SetFlamethrowerVfx(float radius, int range)
    {
        // The cone and the colliders both grow from a base at radius 8. For example, radius 10
        // with anglePerBonusRadius 2 gives decR 2 and an angle of 16 degrees.
        float decR = radius - 8;

        float angle = 12 + decR * anglePerBonusRadius;
        float size = 1.75f + decR * sizePerBonusRadius;

        var shape = ps.shape;
        shape.angle = angle;

        var main = ps.main;
        main.startSpeed = range * speedPerRange;
        main.startSize = size;
    }

    private void SetColliders(float radius, int range)
    {
        float decR = radius - 8;

        float angle = 12 + decR * anglePerBonusRadius;

        // The side colliders are turned by the same angle as the particle cone, mirrored left and
        // right.
        leftCol.transform.localRotation = Quaternion.Euler(new Vector3(0, -angle, 0));
        rightCol.transform.localRotation = Quaternion.Euler(new Vector3(0, angle, 0));

        float size = 3 + decR * colRadiusPerBonusRadius;
        // Range adds width only past range 3, and only when the radius is above 8.
        if (range > 3 && decR > 0)
            size += (range - 3) * colRadiusPerBonusRange;

        leftCol.radius = size;
        midCol.radius = size;
        rightCol.radius = size;

        // Length grows by 8.66 per range step: range 2 gives 4.33 + 17.32 = 21.65.
        float len = 4.33f + 8.66f * range;
        leftCol.height = len;
        midCol.height = len;
        rightCol.height = len;

        float offset = size / 2;
        // The side colliders spread further only past range 2 with a radius above 11; for example,
        // range 4 adds 2 to the offset.
        if (range > 2 && decR > 3)
            offset += (range - 2);

        float p3 = len / 2;

        leftCol.center = new Vector3(offset, 0, p3);
        midCol.center = new Vector3(0, 0, p3);
        rightCol.center = new Vector3(-offset, 0, p3);
    }

    private void GetReferences()
    {
        StartCoroutine(DelayedGetReferences());
    }

    private IEnumerator DelayedGetReferences()
    {
        // OnDestroy unsubscribes from both groups, so it depends on this coroutine having finished
        // the lookups.
        yield return new WaitForEndOfFrame();

        aoeGroup = GetComponentInParent<AoEGroup>();
        rangeGroup = GetComponentInParent<RangeGroup>();

        aoeGroup.onModifierChange += ScaleFlamethrower;
        rangeGroup.onModifierChange += ScaleFlamethrower;

        ScaleFlamethrower();
    }

    public void SetTier1()
    {

    }

    public void SetTier2()
    {

    }

    private void OnDestroy()
    {
        WaveManager.I.onStartWave -= PlayPs;
        WaveManager.I.onEndWave -= StopPs;
        aoeGroup.onModifierChange -= ScaleFlamethrower;
        rangeGroup.onModifierChange -= ScaleFlamethrower;
    }
}
