/*
 * Input state for removing blessings from tiles. Corrupted and unblessable tiles are refused, and
 * removing the first divine blessing needs confirmation: the tile is held in divineTileToConfirm
 * until the confirm window calls back. After that, hasRemovedDivineBlessing stays true, because
 * nothing here sets it back, so later divine tiles are unblessed without asking.
 */
using System;

public class UnblessState : IInputState
{
    public bool hasRemovedDivineBlessing;

    HexTile divineTileToConfirm;

    public void ClickAction(HexTile tile)
    {
        if(tile.terrainData.isCorrupted)
        {
            CanvasPanelManager.I.botCenPanel.FillPanelDesc("UI.TOOLTIPS.CORRUPTEDBLESSING", 5.0f);
            return;
        }

        if(!tile.terrainData.blessable)
        {
            return;
        }

        // This only asks while no divine blessing has been removed yet; ConfirmDivineUnbless is
        // passed in as the window's callback.
        if(tile.isBlessed && tile.blessingIsDivine && !hasRemovedDivineBlessing)
        {
            CanvasPanelManager.I.confirmWindow.EnableWindow(ConfirmDivineUnbless,
                I2.Loc.LocalizationManager.GetTranslation("UI.DIVINEBLESSINGREMOVEPANEL.TITLE"),
                I2.Loc.LocalizationManager.GetTranslation("UI.DIVINEBLESSINGREMOVEPANEL.QUESTION"),
                I2.Loc.LocalizationManager.GetTranslation("UI.DIVINEBLESSINGREMOVEPANEL.REMOVEBUTTON"),
                I2.Loc.LocalizationManager.GetTranslation("UI.DIVINEBLESSINGREMOVEPANEL.CANCELBUTTON"));

            divineTileToConfirm = tile;

            return;
        }

        TileBlesser.I.UnblessTile(tile, true);
        TileBlesser.I.unblessFollower.SetInvalid();
    }

    private void ConfirmDivineUnbless()
    {
        if(divineTileToConfirm == null)
        {
            return;
        }

        // The flag is set before ClickAction runs again, so the repeat skips the confirmation and
        // reaches UnblessTile.
        hasRemovedDivineBlessing = true;
        ClickAction(divineTileToConfirm);
        divineTileToConfirm = null;
    }

    public event Action onExitState;

    public void ExitState()
    {
        TileBlesser.I.unblessFollower.DisableFollower();

        // Dropping the pending tile means a confirmation that arrives after leaving the state does
        // nothing.
        divineTileToConfirm = null;

        onExitState?.Invoke();
    }

    public void HoverEnterAction(HexTile tile)
    {
        // Unblessed tiles show the follower as invalid, while a click on a blessable one still
        // reaches UnblessTile.
        if(!tile.isBlessed)
        {
            TileBlesser.I.unblessFollower.SetInvalid();
            return;
        }

        TileBlesser.I.unblessFollower.SetPosition(tile.transform.position);
    }

    public void HoverExitAction(HexTile tile)
    {
        
    }

    public void EnterState()
    {
        TileBlesser.I.unblessFollower.EnableFollower();
    }
}
