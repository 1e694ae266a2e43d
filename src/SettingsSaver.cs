/*
 * Copies the current video, audio and UI settings into the shared SettingsManager.settingsData,
 * then writes that object with ES3 under SettingsSaveData.saveKey. The three helpers only fill
 * fields, so they must run before the save call, as SaveSettings orders them.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.PlayerLoop;

public class SettingsSaver : MonoBehaviour
{
    public AudioMixer audioMixer;

    public void SaveSettings()
    {
        SaveVideoSettings();
        SaveAudioSettings();
        SaveUISettings();

        ES3.Save<SettingsSaveData>(SettingsSaveData.saveKey, SettingsManager.settingsData);
    }
    private void SaveVideoSettings()
    {
        SettingsManager.settingsData.showBreachVFX = SettingsManager.showBreachEffects;
        SettingsManager.settingsData.targetFrameRate = Application.targetFrameRate;
    }
    private void SaveAudioSettings()
    {
        // The mixer's exposed values are stored as they are, in decibels, the form
        // SettingsUiHandler's SetVolume setters write them in. The bool result of GetFloat is not
        // checked.
        audioMixer.GetFloat("masterVolume", out SettingsManager.settingsData.masterVol);
        audioMixer.GetFloat("musicVolume", out SettingsManager.settingsData.musicVol);
        audioMixer.GetFloat("sfxVolume", out SettingsManager.settingsData.sfxVol);
        audioMixer.GetFloat("sfxUIVolume", out SettingsManager.settingsData.sfxUIVol);
    }
    private void SaveUISettings()
    {
        SettingsManager.settingsData.showHpBars = SettingsManager.showHealthBars;
        SettingsManager.settingsData.showDmgNumbers = SettingsManager.showDamageNumbers;
        SettingsManager.settingsData.hideEnemyPaths = SettingsManager.hideEnemyPaths;
    }
}
