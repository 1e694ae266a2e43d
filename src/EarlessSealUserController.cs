/*
 * Reads keyboard and button input every frame and writes it into the EarlessSealCharacter on the
 * same GameObject. One-shot keys call attack, hit, death, rebirth and the swim start and end
 * methods. While swimming, forward and roll values ease toward targets, and the arrow axes go
 * straight into the turn and pitch fields. On land, the axes fill the speed fields instead, and U
 * and N lie the seal down or wake it. The character's FixedUpdate then uses these fields.
 */
using UnityEngine;

//プレイヤー管理マネージャー
public class EarlessSealUserController : MonoBehaviour
{

    //EarlessSealCharacterからのコールバック受け取り
    EarlessSealCharacter earlessSealCharacter;

    // Use this for initialization
    void Start()
    {
        //アタッチしたオブジェクトからコンポーネントを受け取る
        earlessSealCharacter = GetComponent<EarlessSealCharacter>();
    }

    //================
    // Debug Code
    //================

    // Update is called once per frame
    void Update()
    {
        {
            // Attack
            if (Input.GetButtonDown("Fire1"))
            {
                earlessSealCharacter.Attack();
            }

            // Hit
            if (Input.GetKeyDown(KeyCode.H))
            {
                earlessSealCharacter.Hit();
            }

        }

        // Death
        if (Input.GetKeyDown(KeyCode.K))
        {
            earlessSealCharacter.Death();
        }

        //Rebirth
        if (Input.GetKeyDown(KeyCode.L))
        {
            earlessSealCharacter.Rebirth();
        }

        if (Input.GetKeyDown(KeyCode.I))
        {
            earlessSealCharacter.SwimStart();
        }

        if (Input.GetKeyDown(KeyCode.M))
        {
            earlessSealCharacter.SwimEnd();
        }

        if (earlessSealCharacter.isSwimming == true)
        {
            // 泳いでいるときのキー


            if (Input.GetKey(KeyCode.U))
            {
                // A Lerp with t equal to deltaTime moves a small fraction of the gap each frame:
                // at 60 fps, going from 1 toward 2 gives about 1.0167; Lerp clamps t, so a frame
                // of a second or longer jumps straight to the target.
                earlessSealCharacter.forwardAccerelation = Mathf.Lerp(earlessSealCharacter.forwardAccerelation, 2f, Time.deltaTime);

            }
            else if (Input.GetKey(KeyCode.N))
            {
                earlessSealCharacter.forwardAccerelation = Mathf.Lerp(earlessSealCharacter.forwardAccerelation, -1f, Time.deltaTime);
            }
            else
            {
                // With no key held, the value drifts back to 1, so the seal keeps cruising
                // forward.
                earlessSealCharacter.forwardAccerelation = Mathf.Lerp(earlessSealCharacter.forwardAccerelation, 1f, Time.deltaTime);
            }

            if (Input.GetKey(KeyCode.Z))
            {
                earlessSealCharacter.rollAccerelation = Mathf.Lerp(earlessSealCharacter.rollAccerelation, 1, Time.deltaTime);
            }
            else if (Input.GetKey(KeyCode.X))
            {
                earlessSealCharacter.rollAccerelation = Mathf.Lerp(earlessSealCharacter.rollAccerelation, -1, Time.deltaTime);
            }
            else
            {
                // Roll eases toward 1 or -1 while Z or X is held and back to 0 otherwise.
                earlessSealCharacter.rollAccerelation = Mathf.Lerp(earlessSealCharacter.rollAccerelation, 0, Time.deltaTime);
            }

            // The axes are used directly with no extra easing, so turning and pitch react at once.
            earlessSealCharacter.upDownAccerelation = Input.GetAxis("Vertical");
            earlessSealCharacter.turnAccerelation = Input.GetAxis("Horizontal");

        }
        else
        {
            // The swim fields are left alone here and keep their last values until swimming starts
            // again.
            earlessSealCharacter.forwardSpeed = Input.GetAxis("Vertical");
            earlessSealCharacter.turnSpeed = Input.GetAxis("Horizontal");

            // WakeUp
            if (Input.GetKeyDown(KeyCode.U))
            {
                // U and N are also the swim throttle keys; on land only a fresh press counts, not
                // a held key.
                earlessSealCharacter.WakeUp();
            }

            // LieDown
            if (Input.GetKeyDown(KeyCode.N))
            {
                earlessSealCharacter.LieDown();
            }
        }
    }
}
