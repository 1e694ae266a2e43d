/*
 * Each frame shows the armor fill while armor is above zero, and shows the elite icon to match the
 * enemy's stats once stats are assigned.
 */
using UnityEngine;

public class HealthBarTypeSetter : MonoBehaviour
{
    [SerializeField] Enemy enemy;
    [SerializeField] ArmorHandler armorHandler;
    [SerializeField] GameObject armorFillObj;
    [SerializeField] GameObject eliteIconObj;

    void Update()
    {
        armorFillObj.SetActive(armorHandler.armor > 0);
        if (enemy.stats != null)
        {
            eliteIconObj.SetActive(enemy.stats.isElite);
        }
    }
}
