/*
 * Destroys the tower's child object named objectName. It then destroys the same-named object under
 * each clone's "Clone Tower Modules" child.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Destroy Gameobject")]
public class DestroyGameobjectMod : TowerModifier
{
    public string objectName;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        // Transform.Find matches a direct child's name or a slash-separated path.
        Transform obj = mono.transform.Find(objectName);
        // If the tower lacks the object, the clones are not touched either.
        if (obj == null)
        {
            Debug.LogError("Error: No object with that name found on this Spirit");
            return;
        }
        
        Destroy(obj.gameObject);

        SpiritCloneHandler cloner = mono.GetComponent<SpiritCloneHandler>();
        if (cloner != null)
        {
            for (int i = 0; i < cloner.clones.Count; i++)
            {
                var cloneObj = cloner.clones[i].transform.Find("Clone Tower Modules").Find(objectName);
                // Clones that lack the object are skipped without an error.
                if (cloneObj != null)
                {
                    Destroy(cloneObj.gameObject);
                }
            }
        }
    }
}
