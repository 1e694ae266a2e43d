/*
 * Returns the spirit progress saved under the asset's key, or a copy of the asset when no save
 * exists.
 */
using UnityEngine;

public class SpiritProgLoader : MonoBehaviour
{
    public static SpiritProgData LoadData(SpiritProgData refData)
    {
        if (!ES3.KeyExists(refData.saveFileKey))
        {
            return Instantiate(refData);
        }

        return ES3.Load<SpiritProgData>(refData.saveFileKey);
    }
}
