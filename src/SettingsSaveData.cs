/*
 * Stores player settings under one fixed key. The defaults keep breach effects and vsync on and
 * leave the frame rate at -1, the platform default.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Settings Save Data", menuName = "Settings Save Data")]
public class SettingsSaveData : ScriptableObject
{
    public static string saveKey = "settingsSaveData";

    public int qualityIndex;

    public float masterVol;
    public float musicVol;
    public float sfxVol;
    public float sfxUIVol;

    public bool showHpBars;
    public bool showDmgNumbers;
    public bool hideEnemyPaths;

    public bool showBreachVFX = true;

    public int targetFrameRate = -1;
    public bool vsync = true; 
}
