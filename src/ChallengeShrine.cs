/*
 * Places and drives the shrine of the active challenge. InitializeShrine puts it on the
 * challenge's tile, makes that tile air space, marks it as a shrine, spawns the model and fills
 * the challenge panel. The shrine type then initializes at the end of the frame. On a checkpoint
 * load the shrine re-marks the tile. A frame later it either treats stage 0 wave 0 as a restart or
 * has the shrine type restore its saved state. Handlers added in Start are removed in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

public class ChallengeShrine : MonoBehaviour
{
    public HexTile myTile;

    public ChallengeData myChallenge;
    public ShrineScriptable myShrine;

    private void Start()
    {


        CheckpointLoader.I.onLoadCheckpoint += LoadSavedState;
        LocalizationManager.OnLocalizeEvent += SetShrinePanel;
    }
    public void InitializeShrine(ChallengeData challenge)
    {
        myChallenge = challenge;
        myShrine = challenge.shrineType;

        myTile = HexGrid.inst.TileAt(myChallenge.shrineIndex);
        transform.position = myTile.transform.position;
        TerrainBuilder.I.SetTile(myTile, TerrainBuilder.BuildAction.SetAirSpace);
        CreateShrineModel();
        myTile.terrainData.isShrine = true;
        SetShrinePanel();
        StartCoroutine(DelayedShrineInitialization());
    }

    void SetShrinePanel()
    {
        if(myShrine == null)
        {
            return;
        }
        var panelManager = CanvasPanelManager.I;
        panelManager.challengePanel.SetShrine(myShrine);

    }
    void HandleGameRestart()
    {
        TerrainBuilder.I.SetTile(myTile, TerrainBuilder.BuildAction.SetAirSpace);
        myTile.terrainData.isShrine = true;

        StartCoroutine(DelayedGameRestart());
    }

    IEnumerator DelayedShrineInitialization()
    {
        yield return new WaitForEndOfFrame();
        myShrine.HandleInitialization(this);
    }

    IEnumerator DelayedGameRestart()
    {
        // The shrine restart and path repaint run one frame after the tile has been reset.
        yield return null;
        myShrine.HandleGameRestart();
        TileBlesser.I.InvokePathPaint();
    }

    public void LoadSavedState()
    {
        myTile = HexGrid.inst.TileAt(myChallenge.shrineIndex);
        myTile.terrainData.isShrine = true;
        StartCoroutine(DelayedLoadSave());
    }

    IEnumerator DelayedLoadSave()
    {
        yield return null;
        // With stage and wave both 0, the shrine takes the restart path instead of loading saved
        // state.
        if(WaveManager.I.selectedLevel.stageNumber == 0 && WaveManager.I.selectedLevel.waveNumber == 0)
        {
            HandleGameRestart();
            yield break;
        }
        myShrine.LoadSavedState();
    }

    void CreateShrineModel()
    {
        Instantiate(myShrine.shrineModel, transform);
    }

    private void OnDestroy()
    {
        CheckpointLoader.I.onLoadCheckpoint -= LoadSavedState;
        LocalizationManager.OnLocalizeEvent -= SetShrinePanel;
    }
}
