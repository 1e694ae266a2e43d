/*
 * Scriptable tower modifier that forwards its list of modifiers to parts of the divine tower.
 * modType picks beam upgrades or support values. modSplit picks the tower-wide target or a
 * beam-specific one, and beamTarget picks main or secondary in the specific case. Beam mods go
 * through an IUpgradeHandler's ApplyModifier, and support mods go through a DivineSupportGroup's
 * AddModifier.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Divine Modifier", menuName = "Upgrades/Divine/Mod Handler")]
public class DivineModifier : TowerModifier
{
    public enum ModType { Beam, Support }
    public enum ModSplit { Shared, Unique }
    public enum BeamTarget { Main, Secondary }

    public ModType modType;
    public ModSplit modSplit;
    public BeamTarget beamTarget;
    public List<Modifier> modifiers;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        DivineBeamHandler handler = mono.GetComponent<DivineBeamHandler>();
        if(handler == null)
        {
            Debug.LogError("Error! Attempting to add a divine modifier to a tower other than the divine tower");
        }

        // Chooses between the beam path and the support path; a value outside both cases applies
        // nothing.
        switch (modType)
        {
            case ModType.Beam:
                HandleBeam(handler);
                break;
            case ModType.Support:
                HandleSupport(handler);
                break;
        }
    }

    void HandleBeam(DivineBeamHandler beamHandler) 
    {
        //assign upgrade handler
        IUpgradeHandler handler;
        // Shared uses the UpgradeHandler on the tower object itself. Unique uses a handler on
        // beams[0], so only the first beam is reached.
        switch (modSplit)
        {
            case ModSplit.Shared: //mod all beams
                handler = beamHandler.GetComponent<UpgradeHandler>();
                break;
            case ModSplit.Unique:
                switch (beamTarget)
                {
                    case BeamTarget.Main:
                        handler = beamHandler.beams[0].mainUpgradeHandler;
                        break;
                    case BeamTarget.Secondary:
                        handler = beamHandler.beams[0].secUpgradeHandler;
                        break;
                    default:
                        return;
                }
                break;
            default:
                return;
        }

        //apply mods
        for(int i = 0; i < modifiers.Count; i++)
        {
            // Modifiers are passed in list order, and how duplicates are treated depends on the
            // receiving handler.
            handler.ApplyModifier(modifiers[i]);
        }
    }

    void HandleSupport(DivineBeamHandler beamHandler)
    {
        //assign upgrade handler
        DivineSupportGroup supportGroup;
        switch (modSplit)
        {
            case ModSplit.Shared:
                // Shared uses the DivineSupportGroup on the tower object. With Unique, Main uses
                // the handler's centre group and Secondary uses the first beam's group.
                supportGroup = beamHandler.GetComponent<DivineSupportGroup>();
                break;
            case ModSplit.Unique:
                switch (beamTarget)
                {
                    case BeamTarget.Main:
                        supportGroup = beamHandler.centerSupportGroup;
                        break;
                    case BeamTarget.Secondary:
                        supportGroup = beamHandler.beams[0].secSupportGroup;
                        break;
                    default:
                        return;
                }
                break;
            default:
                return;
        }

        //apply mods
        for (int i = 0; i < modifiers.Count; i++)
        {
            supportGroup.AddModifier(modifiers[i]);
        }
    }
}
