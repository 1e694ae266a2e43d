/*
 * Offers event mod choices as cards and applies the one the player picks. ShowEventMods gives each
 * card one pair of player and enemy mod lists. It either reuses the pairs saved on the checkpoint
 * loader or draws new ones and saves them. ApplyEventMods acts only while waitingForSelection is
 * set, so only one pick counts per offer. It runs each mod, hides the cards and raises
 * onModApplied, and keeps the enemy mods for ApplyPermanentEnemyMods and ClearEventMod.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using HeathenEngineering.SteamworksIntegration;

public class EventModHandler : MonoBehaviour, IResettable
{
    public static EventModHandler I;

    public List<MoveablePanel> otherPanels;

    [Space]
    public List<EventModItem> modItems;
    EventModSelector modSelector;

    public event System.Action onModApplied;
    /// <summary>
    /// Set when cards are shown, and cleared by the first pick or a quick restart; selections that
    /// arrive while it is false are ignored.
    /// </summary>
    bool waitingForSelection;

    public GameObject eventModPf;
    public Transform modTransform;
    public int modCount;

    List<PlayerEventMod> playerMods;
    List<EnemyEventMod> enemyMods;

    public TextMeshProUGUI eModTmp;

    [Space]
    public EventModPreviewer modPreviewer; 

    EventCanvasHandler eventCanvasHandler;

    void Awake()
    {
        if (I != null)
        {
            Debug.LogError("Error: destroying singleton instance");
            Destroy(gameObject);
            return;
        }

        I = this;

        modSelector = GetComponent<EventModSelector>();
    }

    void Start()
    {
        InitializeModItems();
        eventCanvasHandler = GetComponent<EventCanvasHandler>();
        CheckpointLoader.I.onQuickRestart += HandleRestart;
    }

    public void ShowEventMods()
    {
        waitingForSelection = true;

        Dictionary<List<PlayerEventMod>, List<EnemyEventMod>> MODS;

        if (CheckpointLoader.I.savedModDict != null)
        {
            // Enemy mods still applied from an earlier pick are undone before the saved offer is
            // shown again.
            ClearEventMod();
            // load stuff
            MODS = CheckpointLoader.I.savedModDict;
        }

        else
        {
            MODS = modSelector.ChooseMods();
            // Saving the draw lets a quick restart show the same three choices instead of rolling
            // new ones.
            CheckpointLoader.I.SetEventModDict(MODS);
        }

        int index = 0;
        foreach (var kvp in MODS)
        {
            // Pairs fill cards in the dictionary's enumeration order, so modItems needs at least
            // as many cards as there are pairs.
            modItems[index++].SetEventMods(kvp.Key, kvp.Value);
        }

        eventCanvasHandler.ShowModCards();
        eventCanvasHandler.HandleEventStart();
    }

    public void ShowTestMods()
    {
        waitingForSelection = true;

        Dictionary<List<PlayerEventMod>, List<EnemyEventMod>> MODS;
        MODS = modSelector.ChooseMods();
        
        int index = 0;
        foreach (var kvp in MODS)
        {
            modItems[index++].SetEventMods(kvp.Key, kvp.Value);
        }

        eventCanvasHandler.ShowModCards();
        eventCanvasHandler.HandleEventStart();
    }

    public void ApplyEventMods(List<PlayerEventMod> pMods, List<EnemyEventMod> eMods)
    {
        if (!waitingForSelection)
            return;

        waitingForSelection = false;

        playerMods = pMods;
        enemyMods = eMods;

        for (int i = 0; i < playerMods.Count; i++)
            playerMods[i].ApplyPlayerMod();

        for (int i = 0; i < enemyMods.Count; i++)
            enemyMods[i].ApplyEnemyMod();

        eventCanvasHandler.HideModCards();

        // The text shows only the first enemy mod's description, so eMods must hold at least one
        // mod.
        eModTmp.text = eMods[0].ModDesc;
      
        eventCanvasHandler.HandleModSelected();

        modPreviewer.SetPreview(pMods, eMods);

        onModApplied?.Invoke();
    }

    public void ClearEventMod()
    {
        // There is nothing to undo if no pick was applied or it was already cleared; nulling both
        // lists below makes a second call a no-op.
        if (enemyMods == null || enemyMods.Count == 0 || enemyMods[0] == null)
            return;

        for (int i = 0; i < enemyMods.Count; i++)
            enemyMods[i].ClearEnemyMod();

        playerMods = null;
        enemyMods = null;
    }

    /// <summary>
    /// Makes the enemy mods that implement IPermanentEnemyMod outlast the event. It reads
    /// enemyMods, so it has to run before ClearEventMod nulls that list.
    /// </summary>
    public void ApplyPermanentEnemyMods()
    {
        for (int i = 0; i < enemyMods.Count; i++)
            if (enemyMods[i] is IPermanentEnemyMod permmod)
                permmod.ApplyPermanently();
    }




    void InitializeModItems()
    {
        for (int i = 0; i < modCount; i++)
        {
            EventModItem modItem = Instantiate(eventModPf, modTransform).GetComponent<EventModItem>();
            modItem.onModSelected += ApplyEventMods;
            modItems.Add(modItem);
        }
    }

    void HandleRestart()
    {
        waitingForSelection = false;
        eventCanvasHandler.HideModCards();
        eventCanvasHandler.HandleModSelected();

    }

    public void Reset()
    {
        ClearEventMod();

        eModTmp.text = "";
    }

    void OnDestroy()
    {
        CheckpointLoader.I.onQuickRestart -= HandleRestart;
    }
}
