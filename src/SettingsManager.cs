/*
 * Loads player settings once and applies them across scenes. The first instance survives scene
 * loads and becomes I, and later ones destroy themselves. It loads the stored SettingsSaveData, or
 * saves a copy of the blank template when none exists. It then applies UI flags and video settings
 * at once and mixer volumes one frame later. The applied values are mirrored into static fields
 * and the static settingsData for other code to read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class SettingsManager : MonoBehaviour
{
    public static SettingsManager I;
    public static SettingsSaveData settingsData;
    public SettingsSaveData blankSettingsData;

    [Header("Volume")]
    public AudioMixer audioMixer;

    [Header("UI")]
    public static bool showHealthBars;
    public static bool showDamageNumbers;
    public static bool hideEnemyPaths;

    [Header("Other")]
    public static bool showBreachEffects;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }

        I = this;
        DontDestroyOnLoad(gameObject);

        InitializeSettings();
    }

    public void InitializeSettings()
    {
        if (ES3.KeyExists(SettingsSaveData.saveKey))
        {
            settingsData = ES3.Load<SettingsSaveData>(SettingsSaveData.saveKey);
        }
        else
        {
            CreateSettingsData();
        }

        StartCoroutine(DelayedInitialization());
        InitializeUI();
        InitializeVideo();
    }

    void CreateSettingsData()
    {
        // Instantiate copies the template, so the blank asset itself is not changed by later edits
        // to settingsData.
        settingsData = Instantiate(blankSettingsData);
        ES3.Save(SettingsSaveData.saveKey, settingsData);
    }

    void InitializeAudio()
    {
        audioMixer.SetFloat("masterVolume", settingsData.masterVol);
        audioMixer.SetFloat("musicVolume", settingsData.musicVol);
        audioMixer.SetFloat("sfxVolume", settingsData.sfxVol);
        audioMixer.SetFloat("sfxUIVolume", settingsData.sfxUIVol);
    }

    void InitializeUI()
    {
        showHealthBars = settingsData.showHpBars;
        showDamageNumbers = settingsData.showDmgNumbers;
        hideEnemyPaths = settingsData.hideEnemyPaths;
    }

    void InitializeVideo()
    {
        // The quality level goes first, as setting it also resets the level's vsync.
        QualitySettings.SetQualityLevel(settingsData.qualityIndex);
        showBreachEffects = settingsData.showBreachVFX;
        if (settingsData.vsync)
        {
            // One means one sync per vertical blank, and zero turns vsync off.
            QualitySettings.vSyncCount = 1;
        }
        else
        {
            QualitySettings.vSyncCount = 0;
        }

        // A value of -1 asks for the platform's default frame rate.
        Application.targetFrameRate = settingsData.targetFrameRate;
    }

    IEnumerator DelayedInitialization()
    {
        yield return null;
        InitializeAudio();
    }
}
