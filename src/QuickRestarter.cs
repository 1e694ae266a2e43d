/*
 * Empty component that declares no members.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class QuickRestarter : MonoBehaviour
{
}
