using UnityEngine;


/// <summary>
/// This attaches to the collider attached to the bomb and pulls enemies into the puller
/// </summary>
public class GravityBombPuller : MonoBehaviour
{
    public GravityBomb parentBomb;
    public bool bombIsActive;
    #region Bomb Collider Logic
    private void OnTriggerEnter(Collider other)
    {
        // Ignores triggers while the bomb is inactive.
        if (!bombIsActive) return;
        var enemy = other.GetComponent<EnemyCollider>();
        // Only colliders with an EnemyCollider are pulled.
        if(enemy == null) return;
        parentBomb.PullEnemy(enemy.enemy);
    }
    #endregion
}
