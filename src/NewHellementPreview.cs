/*
 * Pooled marker shown over a tile during hellement creation, in one of two looks: a fixed element
 * icon, or an element picker the player opens on the tile. Its click and picker callbacks route
 * back to the handler singleton, which decides whether a choice is accepted and then calls
 * EnableSelection or DisableSelection. Every preview hides itself when the handler confirms the
 * selection.
 */
using DarkTonic.MasterAudio;
using System.Collections.Generic;
using UnityEngine;

public class NewHellementPreview : PooledMonoBehaviour
{
    [Header("Sets")]
    public GameObject specificObj;
    public GameObject anyObj;

    [Header("Hellement Picker")]
    public GameObject pickerObj;
    public GameObject openPickerObj;

    [Header("Element Icon G.O.s")]
    public GameObject fireGo;
    public GameObject lightningGo;
    public GameObject windGo;

    [Header("Element Outlines")]
    public List<GameObject> fireOutlines;
    public List<GameObject> lightningOutlines;
    public List<GameObject> windOutlines;

    private ElementType selectedElement;

    public HexTile myTile;
    public bool selected;

    private void Start()
    {
        GetComponent<Canvas>().worldCamera = Camera.main;
        // Subscribed in Start and unsubscribed only in OnDestroy, so the subscription spans every
        // reuse of this pooled object.
        HellementCreationHandler.I.onConfirmSelection += DisablePreview;
    }

    public void HandleTileClick()
    {
        HellementCreationHandler.I.HandleTileClick(myTile);
    }

    public void HandleSelection(int index)
    {
        // The int comes straight from the picker buttons, so their indices must follow the
        // ElementType order.
        ElementType type = (ElementType)index;
        HellementCreationHandler.I.HandleHellementSelection(myTile, type, this);
    }

    /// <summary>
    /// Picker look, used in per-tile element mode. Clearing the outlines and selected readies a
    /// reused pooled object.
    /// </summary>
    public void SetPreview(HexTile tile)
    {
        specificObj.SetActive(false);
        anyObj.SetActive(true);
        myTile = tile;
        transform.position = tile.transform.position;

        DisableAllOutlines();
        selected = false;
    }

    /// <summary>
    /// Fixed-element look: only the icon matching elementType is shown, and none for other values.
    /// </summary>
    public void SetPreview(HexTile tile, ElementType elementType)
    {
        specificObj.SetActive(true);
        anyObj.SetActive(false);
        myTile = tile;
        transform.position = tile.transform.position;

        fireGo.SetActive(false);
        lightningGo.SetActive(false);
        windGo.SetActive(false);

        selectedElement = elementType;

        switch (elementType)
        {
            case ElementType.Fire:
                fireGo.SetActive(true);
                break;
            case ElementType.Lightning:
                lightningGo.SetActive(true);
                break;
            case ElementType.Wind:
                windGo.SetActive(true);
                break;
        }

        DisableAllOutlines();
        selected = false;
    }

    public void EnableSelection(ElementType element)
    {
        MasterAudio.PlaySoundAndForget("UI Generic Click");

        EnableOutline(element);
        pickerObj.SetActive(false);

        selected = true;
        selectedElement = element;
    }

    /// <summary>
    /// Hides the preview entirely. In Any element mode it also resets the picker objects first.
    /// </summary>
    public void DisableSelection()
    {
        DisableAllOutlines();
        selected = false;

        if(HellementCreationHandler.I.eleSelectType == HellementSelectionType.Any)
        {
            DisablePicker();
        }

        gameObject.SetActive(false);
    }

    private void DisablePreview()
    {
        myTile = null;
        gameObject.SetActive(false);
    }

    private void DisableAllOutlines()
    {
        // lightningOutlines and windOutlines are indexed with the fire list's count, so they must
        // be at least as long as fireOutlines.
        for (int i = 0; i < fireOutlines.Count; i++)
        {
            fireOutlines[i].SetActive(false);
            lightningOutlines[i].SetActive(false);
            windOutlines[i].SetActive(false);
        }
    }

    private void EnableOutline(ElementType element)
    {
        List<GameObject> outlines = new List<GameObject>();
        switch (element)
        {
            case ElementType.Fire:
                outlines = fireOutlines;
                break;
            case ElementType.Lightning:
                outlines = lightningOutlines;
                break;
            case ElementType.Wind:
                outlines = windOutlines;
                break;
            // Unknown elements light no outline.
            default:
                return;
        }

        for (int i = 0; i < outlines.Count; i++)
        {
            outlines[i].SetActive(true);
        }
    }

    public void DisablePicker()
    {
        openPickerObj.SetActive(true);
        pickerObj.SetActive(false);
    }

    public void EnableHellementSelector()
    {
        openPickerObj.SetActive(false);
        pickerObj.SetActive(true);
    }

    /// <summary>
    /// Resetting the picker here means a reused preview starts with the picker closed.
    /// </summary>
    private void OnDisable()
    {
        base.OnDisable();
        DisablePicker();
    }

    private void OnDestroy()
    {
        HellementCreationHandler.I.onConfirmSelection -= DisablePreview;
    }
}
