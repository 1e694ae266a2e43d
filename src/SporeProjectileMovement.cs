/*
 * Component with empty Start and Update. It does nothing at runtime.
 */
using UnityEngine;



public class SporeProjectileMovement : MonoBehaviour

{

    void Start()

    {

        

    }



    void Update()

    {

        

    }

}
