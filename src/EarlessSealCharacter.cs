/*
 * Drives a seal character through its Animator and Rigidbody, in a land mode and a swim mode.
 * Public fields are set from outside, and FixedUpdate turns them into motion. On land, Move only
 * copies forwardSpeed and turnSpeed into Animator floats, and root motion moves the body. In swim
 * mode, SwimStart turns off gravity and root motion, and Move pushes the Rigidbody with forces and
 * torques taken from the four acceleration fields. Death and Rebirth set isLived, which gates all
 * of Move. Start caches both components, so the public methods depend on it having run.
 */
using UnityEngine;




public class EarlessSealCharacter : MonoBehaviour

{

    //================
    // Debug Code
    //================

    //MecanimのAnimator情報
    private Animator earlessSealAnimator;
    private Rigidbody earlessSealRigid;

    /// <summary>
    /// Land-mode input, copied each physics step into the Animator's Forward float; it never
    /// applies force directly.
    /// </summary>
    public float forwardSpeed;
    public float turnSpeed;

    public bool isSwimming;



    /// <summary>
    /// Swim-mode input, written from outside every frame; besides pushing the body it also sets the
    /// Animator's playback speed.
    /// </summary>
    public float forwardAccerelation;
    public float turnAccerelation;

    public float upDownAccerelation;
    public float rollAccerelation;

    // キャラクターが生きている確認するフラグ
    public bool isLived = true;



    void Start()

    {

        // Animatorの情報を取得する

        earlessSealAnimator = GetComponent<Animator>();
        earlessSealRigid = GetComponent<Rigidbody>();



    }



    /// <summary>
    /// Move runs here rather than in Update because it applies Rigidbody forces, which belong to
    /// the physics step.
    /// </summary>
    void FixedUpdate()

    {
        // プレイヤー操作用の関数

        Move();
    }

    //攻撃
    public void Attack()
    {
        earlessSealAnimator.SetTrigger("Attack");
    }

    //ダメージ
    public void Hit()

    {

        earlessSealAnimator.SetTrigger("Hit");

    }

    //死亡時を調べるフラグ
    public void Death()
    {
        // The Animator bool and isLived are kept in step; with isLived false, Move leaves every
        // parameter at its last value.
        earlessSealAnimator.SetBool("IsLived", false);
        isLived = false;
    }

    //生存時を調べるフラグ
    public void Rebirth()
    {
        earlessSealAnimator.SetBool("IsLived", true);
        isLived = true;

    }

    //Idle から Sleep へする
    public void LieDown()
    {
        // The bool stays true until WakeUp clears it, so the Animator can hold the lying state.
        earlessSealAnimator.SetBool("LieDown", true);
    }

    //Sleep から Idle へする
    public void WakeUp()
    {
        earlessSealAnimator.SetBool("LieDown", false);
    }

    /// <summary>
    /// Gravity and root motion are switched off so that only the forces from Move move the body;
    /// angular drag 10 damps those torques quickly.
    /// </summary>
    public void SwimStart()
    {
        earlessSealAnimator.SetBool("IsSwimming", true);
        isSwimming = true;
        earlessSealRigid.useGravity = false;

        earlessSealAnimator.applyRootMotion = false;
        earlessSealRigid.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
        earlessSealRigid.constraints = RigidbodyConstraints.None;
        earlessSealRigid.angularDrag = 10;
    }

    public void SwimEnd()
    {
        earlessSealAnimator.SetBool("IsSwimming", false);
        isSwimming = false;
        earlessSealRigid.useGravity = true;

        earlessSealRigid.angularDrag = 0.1f;
        // Rotation is reset to upright before all rotation axes are frozen, so a pitch or roll
        // built up while swimming does not carry back onto land.
        transform.rotation = Quaternion.identity;
        earlessSealAnimator.applyRootMotion = true;

        earlessSealRigid.constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX;

    }

    public void Move()
    {

        if (isLived && isSwimming == false)
            {
                earlessSealAnimator.SetFloat("Forward", forwardSpeed);
                earlessSealAnimator.SetFloat("Turn", turnSpeed);

            }
        // This check and the one above cannot both pass, and neither passes when dead.
        if (isLived && isSwimming == true)
            {
                // Steering torques apply only while moving forward; at zero or below, only a
                // half-strength push is used, so -1 gives a force of 2000 backward.
                if (forwardAccerelation > 0)
                {
                    // For example, forwardAccerelation 2 gives a force of 8000 along the seal's
                    // forward axis.
                    earlessSealRigid.AddForce(transform.forward * forwardAccerelation * 4000);
                    earlessSealRigid.AddTorque(-transform.right * upDownAccerelation * 800);
                    earlessSealRigid.AddTorque(transform.up * turnAccerelation * 600);
                    earlessSealRigid.AddTorque(transform.forward * rollAccerelation * 100);
                }
                else
                {
                    earlessSealRigid.AddForce(transform.forward * forwardAccerelation * 2000);
                }
                earlessSealAnimator.SetFloat("Forward", forwardAccerelation);
                earlessSealAnimator.SetFloat("Turn", turnAccerelation);
                earlessSealAnimator.SetFloat("UpDown", upDownAccerelation);
                earlessSealAnimator.SetFloat("Roll", rollAccerelation);
                // Playback rate follows the size of the forward value: 1 plays at normal speed, 2
                // at double speed, and -1 also plays at normal speed.
                earlessSealAnimator.speed = Mathf.Abs(forwardAccerelation);
            }

    }
}
