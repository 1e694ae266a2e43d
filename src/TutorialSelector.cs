/*
 * A component exposing a LoadTutorialScene method that takes a scene name.
 */
using UnityEngine;

public class TutorialSelector : MonoBehaviour
{
    public void LoadTutorialScene(string sceneStr){
    }
}
