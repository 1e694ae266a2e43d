/*
 * Spawns difficulty modifier icons at two sets of locations, each set with its own prefab. Every
 * location gets one icon per modifier, showing the modifier's sprite and translated description.
 * For example, three modifiers and two left locations give six left icons.
 */
using System.Collections.Generic;
using UnityEngine;

public class DiffModIconManager : MonoBehaviour
{
    public List<Transform> iconLocations;
    public GameObject iconPf;

    public List<Transform> iconLocationsRight;
    public GameObject iconPfRight;

    public void SetIcons(List<DifficultyModifier> mods)
    {
        for (int i = 0; i < iconLocations.Count; i++)
        {
            SpawnIconsAt(iconLocations[i], mods, iconPf);
        }

        for (int i = 0; i < iconLocationsRight.Count; i++)
        {
            SpawnIconsAt(iconLocationsRight[i], mods, iconPfRight);
        }
    }

    private void SpawnIconsAt(Transform t, List<DifficultyModifier> mods, GameObject iconType)
    {
        for (int i = 0; i < mods.Count; i++)
        {
            var img = Instantiate(iconType, t).GetComponent<BorderedIcon>();
            
            img.SetSprite(mods[i].modSprite);

            img.SetText( I2.Loc.LocalizationManager.GetTranslation( mods[i].modDescLoc) );
        }
    }
}
