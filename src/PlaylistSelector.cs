/*
 * Switches music playlists at wave ends, based on the selected level's wave position in its
 * current stage. Reaching the stage's last wave index starts "EVENT", and wave 0 starts
 * "Standard". Any other wave leaves the current playlist playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;

public class PlaylistSelector : MonoBehaviour
{
    private void Start()
    {
        WaveManager.I.onEndWave += SelectPlaylist;
    }

    public IEnumerator DelayedInitialize()
    {
        // Yields one frame before selecting, so a caller that starts this coroutine gets the
        // selection on the next frame.
        yield return null;
        SelectPlaylist();
    }

    public void SelectPlaylist()
    {
        int lvlTotalWaves = WaveManager.I.selectedLevel.waveNumber;
        int totalWaves = WaveManager.I.selectedLevel.stages[WaveManager.I.selectedLevel.stageNumber].waves.Count;

        // For a stage of 5 waves, waveNumber 4 starts EVENT. In a one-wave stage, wave 0 matches
        // here first, so it gets EVENT rather than Standard.
        if (lvlTotalWaves == totalWaves-1)
        {
            MasterAudio.StartPlaylist("EVENT");
        }
        else if (lvlTotalWaves == 0)
        {
            MasterAudio.StartPlaylist("Standard");
        }
    }

    void OnDestroy()
    {
        WaveManager.I.onEndWave -= SelectPlaylist;
    }
}
