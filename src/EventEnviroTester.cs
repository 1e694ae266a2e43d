/*
 * Only exposes a stage and wave number in the inspector; its Start does nothing.
 */
using UnityEngine;

public class EventEnviroTester : MonoBehaviour
{

    public int stageNum;
    public int waveNum; 

    void Start()
    {
        
    }
}
