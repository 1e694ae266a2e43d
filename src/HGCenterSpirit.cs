/*
 * Shows one spirit model chosen by index, hiding the rune count and player stats while it is
 * shown, and lets its matching group of material switchers change material. DisableSpirit hides
 * every spirit, restores the hidden objects and resets the selected group's materials.
 */
using System.Collections.Generic;
using UnityEngine;

public class HGCenterSpirit : MonoBehaviour
{
    [SerializeField]
    List<GameObject> spiritObjs;

    [System.Serializable]
    class SwitcherList
    {
        public List<MaterialSwitcher> switchers;
        public void SwitchMats(int index)
        {
            for (int i = 0; i < switchers.Count; i++)
            {
                switchers[i].SwitchMaterial(index);
            }
        }
        public void ResetMats()
        {
            for (int i = 0; i < switchers.Count; i++)
            {
                switchers[i].ResetMaterial();
            }
        }
    }
    [SerializeField]
    List<SwitcherList> materialSwitchers;

    [SerializeField]
    ParticleSystem ps;

    [SerializeField]
    GameObject runeCtObj, playerStatsObj;

    SwitcherList selectedMatSwitcher;
    /// <summary>
    /// Static, so shared by every instance; Start clears it and the enable and disable calls set
    /// it.
    /// </summary>
    public static bool isSelected;

    private void Start()
    {
        isSelected = false;
    }

    public void EnableSpirit(int index)
    {
        spiritObjs[index].SetActive(true);
        selectedMatSwitcher = materialSwitchers[index];
        ps.Play();
        runeCtObj.SetActive(false);
        playerStatsObj.SetActive(false);
        isSelected = true;
    }

    /// <summary>
    /// Requires EnableSpirit first, since it uses the group that call selected.
    /// </summary>
    public void SwitchMaterial(int index)
    {
        selectedMatSwitcher.SwitchMats(index);
    }
    
    public void DisableSpirit()
    {
        for (int i = 0; i < spiritObjs.Count; i++)
        {
            spiritObjs[i].SetActive(false);
        }
        runeCtObj.SetActive(true);
        playerStatsObj.SetActive(true);
        isSelected = false;

        // Skips the material reset when no spirit was enabled.
        if (selectedMatSwitcher == null)
            return;
        
        selectedMatSwitcher.ResetMats();
        selectedMatSwitcher = null;
    }
}
