using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using DG.Tweening;
using I2.Loc;

/// <summary>
/// Single-instance menu manager reachable through I.
/// </summary>
public class MainMenuManager : MonoBehaviour
{
    public MoveablePanel difficultyPanel;
    public MoveablePanel levelsPanel;
    public MenuCameraController camController;
    public static MainMenuManager I;

    void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
    }
}
