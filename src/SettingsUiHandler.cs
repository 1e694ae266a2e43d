/*
 * Drives the settings menu. On enable it fills the dropdowns, toggles and sliders from the current
 * screen, quality, mixer and SettingsManager state, and its public setters apply each change.
 * Dropdown indices map to fixed values: window modes 0..2 and frame limits 0..6. Resolutions are
 * listed once per size, and SetResolution picks from the same list by dropdown index, so the fill
 * must run before it. Volume sliders hold linear gain, which is turned into decibels for the mixer
 * and back.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using System.Collections.Generic;
using TMPro;
using System;
using System.Collections;

public class SettingsUiHandler : MonoBehaviour
{
    #region Video
    /// <summary>
    /// Built by InitResolutionOptions in dropdown order; SetResolution indexes into it.
    /// </summary>
    Resolution[] resolutions;

    [Header("Video")]
    public TMP_Dropdown qualityDropdown;
    public TMP_Dropdown resolutionDropdown;
    public TMP_Dropdown windowDropdown;
    public TMP_Dropdown fpsLimitDropdown;
    public Toggle showBreachEffectsToggle;
    public Toggle vsyncToggle;
    
    /// <summary>
    /// Raised after the breach-effects flag changes. The null-conditional call means no subscriber
    /// is needed.
    /// </summary>
    public event Action onShowBreachEffectsToggled;
    
    private IEnumerator DelayedFill()
    {
        // With delayInitialization set, the fill waits half a second of scaled time after the menu
        // is enabled.
        yield return new WaitForSeconds(0.5f);

        FillSelectedSettings();
    }

    public void FillSelectedSettings()
    {        
        // The other controls are filled with the WithoutNotify calls so their setters don't run.
        // Assigning slider.value does fire onValueChanged, so a wired SetVolume setter writes back
        // about the same decibels.
        FixVolumeSlider(masterSlider, "masterVolume");
        FixVolumeSlider(musicSlider, "musicVolume");
        FixVolumeSlider(sfxSlider, "sfxVolume");
        FixVolumeSlider(sfxUISlider, "sfxUIVolume");

        InitResolutionOptions();
        FillSelectedFrameRate();

        // Index 0 is exclusive full screen, 1 is windowed and 2 is full-screen window, matching
        // SetFullscreen. Any other mode leaves the dropdown as it was.
        switch (Screen.fullScreenMode)
        {
            case FullScreenMode.ExclusiveFullScreen:
                windowDropdown.SetValueWithoutNotify(0);
                break;
            case FullScreenMode.FullScreenWindow:
                windowDropdown.SetValueWithoutNotify(2);
                break;
            case FullScreenMode.Windowed:
                windowDropdown.SetValueWithoutNotify(1);
                break;
        }

        qualityDropdown.SetValueWithoutNotify(SettingsManager.settingsData.qualityIndex);

        showHealthBarsToggle.SetIsOnWithoutNotify(SettingsManager.showHealthBars);
        showDmgToggle.SetIsOnWithoutNotify(SettingsManager.showDamageNumbers);
        hidePathsToggle.SetIsOnWithoutNotify(SettingsManager.hideEnemyPaths);
        showBreachEffectsToggle.SetIsOnWithoutNotify(SettingsManager.showBreachEffects);
        vsyncToggle.SetIsOnWithoutNotify(SettingsManager.settingsData.vsync);
    }
    private void InitResolutionOptions()
    {
        //Fetch and empty resolution index
        resolutions = GetResolutions().ToArray();
        resolutionDropdown.ClearOptions();

        //Generate all dropdown options
        List<string> options = new List<string>();
        // Stays 0 when no listed size equals the current screen resolution, so the first option is
        // shown.
        int currentResIndex = 0;

        for (int i = 0; i < resolutions.Length; i++)
        {
            string option = resolutions[i].width + " x " + resolutions[i].height;
            options.Add(option);

            //Pick resolution which matches current resolution
            if (resolutions[i].width == Screen.currentResolution.width)
            {
                if (resolutions[i].height == Screen.currentResolution.height)
                {
                    currentResIndex = i;
                }
            }
        }

        resolutionDropdown.AddOptions(options);

        resolutionDropdown.SetValueWithoutNotify(currentResIndex);
        resolutionDropdown.RefreshShownValue();
    }
    private void FillSelectedFrameRate()
    {
        int fpsLimit = Application.targetFrameRate;
        // Mirrors SetFpsLimit's table. Both -1 and any value not in the table select index 6.
        if (fpsLimit == 30)
        {
            fpsLimitDropdown.SetValueWithoutNotify(0);
        }
        else if (fpsLimit == 60)
        {
            fpsLimitDropdown.SetValueWithoutNotify(1);
        }
        else if (fpsLimit == 75)
        {
            fpsLimitDropdown.SetValueWithoutNotify(2);
        }
        else if (fpsLimit == 120)
        {
            fpsLimitDropdown.SetValueWithoutNotify(3);
        }
        else if (fpsLimit == 144)
        {
            fpsLimitDropdown.SetValueWithoutNotify(4);
        }
        else if (fpsLimit == 165)
        {
            fpsLimitDropdown.SetValueWithoutNotify(5);
        }
        else if (fpsLimit == -1)
        {
            fpsLimitDropdown.SetValueWithoutNotify(6);
        }
        else
        {
            fpsLimitDropdown.SetValueWithoutNotify(6);
        }
    }
    public static List<Resolution> GetResolutions()
    {
        Resolution[] resolutions = Screen.resolutions;
        // Tuple<int,int> compares by value, so the set keeps one entry per width and height pair.
        HashSet<Tuple<int, int>> resolutionSet = new HashSet<Tuple<int, int>>();
        Dictionary<Tuple<int, int>, int> resolutionDictRate =  new Dictionary<Tuple<int, int>, int>();
        for (int i = 0; i < resolutions.GetLength(0); i++)
        {
            var newTuple = new Tuple<int, int>(resolutions[i].width, resolutions[i].height);
            resolutionSet.Add(newTuple);
            
            // For each size, the refresh rate of the last matching entry wins. For example,
            // 1920x1080 at 60 followed by 1920x1080 at 144 yields one 1920x1080 entry at 144.
            if(resolutionDictRate.ContainsKey(newTuple) == false)
                resolutionDictRate.Add(newTuple, resolutions[i].refreshRate);
            else
                resolutionDictRate[newTuple] = resolutions[i].refreshRate;
        }

        List<Resolution> resolutionsList = new List<Resolution>(resolutionSet.Count);
        foreach (var newTuple in resolutionSet)
        {
            Resolution resolution = new Resolution();
            resolution.width = newTuple.Item1;
            resolution.height = newTuple.Item2;

            int valueForKey;
            // This lookup always succeeds, since every key in the set was also added to the
            // dictionary.
            if(resolutionDictRate.TryGetValue(newTuple, out valueForKey))
                resolution.refreshRate = valueForKey;
            
            resolutionsList.Add(resolution);
        }

        return resolutionsList;
    }
    public void SetResolution(int index)
    {
        // Takes a dropdown index into resolutions and keeps the current full-screen flag.
        Resolution resolution = resolutions[index];
        Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
    }
    public void SetFullscreen(int index)
    {
        // Indices outside 0..2 change nothing.
        if(index == 0)
        {
            Screen.fullScreen = true;
            Screen.fullScreenMode = FullScreenMode.ExclusiveFullScreen;
        }
        else if (index == 1)
        {
            Screen.fullScreen = false;
            Screen.fullScreenMode = FullScreenMode.Windowed;
        }
        else if(index == 2)
        {
            Screen.fullScreen = true;
            Screen.fullScreenMode = FullScreenMode.FullScreenWindow;
        }
    }
    public void SetShowBreachEffects(bool val)
    {
        // Only the runtime flag changes here; SettingsSaver copies it into settingsData when
        // saving.
        SettingsManager.showBreachEffects = val;
        onShowBreachEffectsToggled?.Invoke();
    }
    public void SetVsync(bool val)
    {
        // Unlike the breach flag, vsync goes straight into settingsData. A vSyncCount of 1 waits
        // for every vertical blank, and 0 turns syncing off.
        SettingsManager.settingsData.vsync = val;
        
        if (val)
        {
            QualitySettings.vSyncCount = 1;
        }
        else
        {
            QualitySettings.vSyncCount = 0;
        }
    }
    public void SetQuality(int index)
    {
        QualitySettings.SetQualityLevel(index);
        // The quality index is stored straight away, and FillSelectedSettings reads it back for
        // the dropdown.
        SettingsManager.settingsData.qualityIndex = index;
    }
    public void SetFpsLimit(int index)
    {
        int framerateLimit;
        
        // For example, index 3 sets 120 fps. Index 6 and any unknown index set -1, which leaves
        // the platform default.
        switch (index)
        {
            case 0:
                framerateLimit = 30;
                break;
            case 1:
                framerateLimit = 60;
                break;
            case 2:
                framerateLimit = 75;
                break;
            case 3:
                framerateLimit = 120;
                break;
            case 4:
                framerateLimit = 144;
                break;
            case 5:
                framerateLimit = 165;
                break;
            case 6:
                framerateLimit = -1;
                break;
            default:
                framerateLimit = -1;
                break;
        }
        
        Application.targetFrameRate = framerateLimit;
    }
    #endregion

    #region Volume
    [Header("Volume")]
    public AudioMixer audioMixer;
    public Slider masterSlider;
    public Slider musicSlider;
    public Slider sfxSlider;
    public Slider sfxUISlider;

    
    public void SetVolumeMaster(float volume)
    {
        // The slider gives linear gain, and 20·log10 turns it into decibels. For example, 1 gives
        // 0 dB, 0.5 gives about -6 dB and 0.1 gives -20 dB.
        volume = Mathf.Log10(volume) * 20f;
        audioMixer.SetFloat("masterVolume", volume);
    }

    public void SetVolumeMusic(float volume)
    {
        volume = Mathf.Log10(volume) * 20f;
        audioMixer.SetFloat("musicVolume", volume);
    }

    public void SetVolumeSfx(float volume)
    {
        volume = Mathf.Log10(volume) * 20;
        audioMixer.SetFloat("sfxVolume", volume);
    }
    public void SetVolumeSfxUI(float volume)
    {
        volume = Mathf.Log10(volume) * 20;
        audioMixer.SetFloat("sfxUIVolume", volume);
    }
    /// <summary>
    /// The inverse of the SetVolume setters turns decibels back into linear gain. For example,
    /// -6.02 dB / 20 = -0.301, and 10^-0.301 is about 0.5. If the mixer reports no such parameter,
    /// 0 dB is used and the slider is set to 1.
    /// </summary>
    private void FixVolumeSlider(Slider slider, string valueStr)
    {
        if (!audioMixer.GetFloat(valueStr, out var volume))
            volume = 0f;

        volume /= 20f;

        var linearVolume = Mathf.Pow(10f, volume);

        slider.value = linearVolume;
    }

    #endregion

    #region UI
    [Header("UI")]
    public Toggle showHealthBarsToggle;
    public Toggle showDmgToggle;
    public Toggle hidePathsToggle;
    /// <summary>
    /// When set, OnEnable waits half a second before filling the controls.
    /// </summary>
    public bool delayInitialization = false;

    public event Action onShowHpBarToggled;
    public event Action onHidePathsToggled;


    public void SetShowHealthBars(bool val)
    {
        SettingsManager.showHealthBars = val;
        // Listeners redraw health bars from the flag that has just been set.
        onShowHpBarToggled?.Invoke();
    }
    public void SetShowDamageNumbers(bool val)
    {
        // No event is raised for damage numbers; only the flag changes.
        SettingsManager.showDamageNumbers = val;
    }
    public void SetHidePaths(bool val)
    {
        SettingsManager.hideEnemyPaths = val;
        // Listeners update path display from the flag that has just been set.
        onHidePathsToggled?.Invoke();
    }
    #endregion

    #region Boilerplate
    private void OnEnable()
    {
        // The controls are refreshed every time the menu is enabled, so they show values changed
        // elsewhere in the meantime.
        if (delayInitialization)
        {
            StartCoroutine(DelayedFill());
        }
        else
        {
            FillSelectedSettings();
        }
    }
    #endregion
}
