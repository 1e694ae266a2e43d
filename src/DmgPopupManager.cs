/*
 * Shows damage numbers by cycling through four fixed popup lists, one per damage kind. ShowDmg
 * chooses a list. PopDmg plays the popup at that list's index, writes the number from a static
 * cache of "0" to "9999", and advances the index, wrapping at listCt. The cache is filled by
 * FillStrings, which DmgPopupHandler calls on Awake.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class DmgPopupManager : MonoBehaviour
{
    private static string[] intStrings = new string[10000];

    [Serializable]
    public class PopupList
    {
        public List<DmgPopup> popups;

        public int index;

        public int listCt;

        public void InitializeAnimators()
        {
            for (int i = 0; i < popups.Count; i++)
            {
                // Popup i gets animator mode (i + 1) * 2, giving 2, 4, 6 and so on.
                popups[i].myMode = (i + 1) * 2;
            }
        }
    }

    public PopupList standardList;
    public PopupList burnList;
    public PopupList shockList;
    public PopupList armorList;

    void Start()
    {
        standardList.InitializeAnimators();
        burnList.InitializeAnimators();
        shockList.InitializeAnimators();
        armorList.InitializeAnimators();
    }

    public void ShowDmg(int dmg, bool isBurnDamage = false, bool isShockDamage = false, bool isArmoredDamage = false)
    {
        PopupList list;

        // Flags are checked in the order shock, burn, armored, so a hit that is both burn and
        // shock uses the shock list.
        if (isShockDamage)
        {
            list = shockList;
        }
        else if (isBurnDamage)
        {
            list = burnList;
        }
        else if (isArmoredDamage)
        {
            list = armorList;
        }
        else
        {
            list = standardList;
        }
        
        PopDmg(list, dmg);
    }
    
    private void PopDmg(PopupList list, int dmg)
    {
        var popup = list.popups[list.index];
       
        popup.SetMovementMode();

        // Values of 10000 or more show as 9999.
        if (dmg >= 10000)
        {
            popup.dmgTmp.text = intStrings[9999];
        }
        else
        {
            popup.dmgTmp.text = intStrings[dmg];
        }

        list.index++;
        // listCt sets the ring size: with listCt 3 the index runs 0, 1, 2, 0. It must not exceed
        // popups.Count.
        if (list.index == list.listCt)
        {
            list.index = 0;
        }
    }

    public static void FillStrings()
    {
        for (int i = 0; i < intStrings.Length; i++)
        {
            intStrings[i] = i.ToString();
        }
    }
}
