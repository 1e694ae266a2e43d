/*
 * Singleton that turns a flying enemy into a ground enemy: it clears the flier flags, stuns the
 * enemy for the animation time, gives it a ground path to the home base from the nearest tile that
 * has one, then tweens it onto that path's first point before resuming movement. Later instances
 * destroy their own GameObject in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Grounder : MonoBehaviour
{
    public static Grounder I;

    public float animationTime;
    public LeanTweenType tweenType;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(this.gameObject);
            return;
        }

        I = this;
    }

    public void GroundFlier(Enemy enemy)
    {
        // Ground enemies are left untouched, so calls after the first on the same enemy do
        // nothing.
        if (!enemy.stats.isFlier)
        {
            return;
        }

        Debug.Log("grounding");

        enemy.stats.isFlier = false;
        enemy.movement.isFlier = false;
        // The stun lasts exactly as long as the drop tween, keeping the enemy still while it
        // descends.
        enemy.movement.crowdControl.AddStun(animationTime);

        FindGroundedTile(enemy);

        StartCoroutine(AnimateEnemyDown(enemy));
    }
    
    private void FindGroundedTile(Enemy enemy)
    {
        HexTile tile = enemy.containers[0].hexTile;

        // Widens the search ring from radius 0 up to 99 and stops at the first radius that yields
        // any path; if none is found, the enemy keeps its old movement path.
        for (int i = 0; i < 100; i++)
        {
            List<HexTile> tiles = HexGrid.inst.TilesInRange(tile, i);
            
            List<HexTile> path = FindValidPath(tiles);

            if (path != null)
            {
                List<Vector3> vectorPath = Pathfinder.ToVector(path);
                enemy.movement.path = vectorPath;
                break;
            }
        }
    }

    /// <summary>
    /// Runs the pathfinder for every walkable tile in the list but returns only the first path
    /// found, so the choice follows the order HexGrid returns; null when none reaches the base.
    /// </summary>
    private List<HexTile> FindValidPath(List<HexTile> tiles)
    {
        List<List<HexTile>> paths = new List<List<HexTile>>();

        HexTile target = HexGrid.inst.homeBaseTile;

        for (int i = 0; i < tiles.Count; i++)
        {
            if (tiles[i].terrainData.walkable)
            {
                List<HexTile> path = Pathfinder.FindPathFrom(tiles[i], target);

                if (path != null)
                {
                    paths.Add(path);
                }
            }
        }

        if (paths.Count == 0)
        {
            return null;
        }

        return paths[0];
    }

    private IEnumerator AnimateEnemyDown(Enemy enemy)
    {
        // Moves the enemy to the path's first point while the collider model's local offset tweens
        // back to zero over the same time.
        LeanTween.move(enemy.gameObject, enemy.movement.path[0], animationTime).setEase(tweenType);
        LeanTween.moveLocal(enemy.colliderModel.gameObject, Vector3.zero, animationTime).setEase(tweenType);
        yield return new WaitForSeconds(animationTime);
        // Runs once the tween time has passed, handing control back to the movement component.
        enemy.movement.GetTargetPosition();
    }
}
