/*
 * Asset describing one playable level: the map and its disarray variant with their terrain
 * prefabs, stage data, tutorial steps, save data, progression records and shrine positions.
 * LevelLoader reads these fields when it starts or restores a game.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Level Data", menuName = "Level Data/New Level Data")]
public class LevelData : ScriptableObject
{
    // references
    public StageData stageData;
    public MapScriptable map;
    public MapScriptable disarrayMap;
    public Sprite mapSprite;
    public List<GameObject> terrainObjs;
    public List<GameObject> disarrayObjs;

    // map info
    public string mapName;

    // tutorial
    public bool isTutorial;
    public List<TutorialAction> setupActions;
    public List<TutorialSegment> tutorialSegments;

    // saved data
    public SaveData saveData;

    // progression
    public MapProgData myMapProgData;
    public ChapterProgData myChapterProgData;

    // terrain data for terraforming
    public List<CubeIndex> shrineLocations;
}
