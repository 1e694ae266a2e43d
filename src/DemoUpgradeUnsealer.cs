/*
 * Removes the seal from every upgrade in one tier chosen in the inspector.
 */
using UnityEngine;

public class DemoUpgradeUnsealer : MonoBehaviour
{
    public UpgradeTier tierToUnseal;

    public void UnsealUpgrades()
    {
        for(int i = 0; i < tierToUnseal.upgrades.Count; i++)
        {
            tierToUnseal.upgrades[i].isSealed = false;
        }
    }
}
