/*
 * Draws its EnemyPath's route with a LineRenderer and redraws whenever the path raises onSetPath;
 * flier routes are shifted by -0.75 in X and 0.75 in Z. During a wave the line is hidden only if
 * the hide-paths setting is on. It shows again when the wave ends or when the setting is turned
 * off.
 */
using System.Collections.Generic;
using UnityEngine;

public class PathDrawer : MonoBehaviour
{
    public EnemyPath parentPath;

    private LineRenderer ren;
    private Vector3 offset = new Vector3(-0.75f, 0, 0.75f);

    private void Awake()
    {
        ren = GetComponent<LineRenderer>();
        // Subscribing in Awake requires parentPath to be assigned in the inspector.
        parentPath.onSetPath += ResetPath;
    }

    private void Start()
    {
        WaveManager.I.onStartWave += HidePath;
        WaveManager.I.onEndWave += ShowPath;

        CanvasPanelManager.I.settingsManager.onHidePathsToggled += HandlePathToggle;
    }

    private void HandlePathToggle()
    {
        // Turning the setting off shows the line at once; turning it on leaves the line visible
        // until the next wave start hides it.
        if (!SettingsManager.hideEnemyPaths)
        {
            ShowPath();
        }
    }

    private void HidePath()
    {
        if (!SettingsManager.hideEnemyPaths)
        {
            return;
        }

        ren.enabled = false;
    }

    private void ShowPath()
    {
        ren.enabled = true;
    }

    public void ResetPath()
    {
        DrawPath(parentPath.path);
    }

    public void DrawPath(List<HexTile> newPath)
    {
        // In building mode nothing is drawn, and the previous line stays in place.
        if (TerrainBuilder.I.inBuildingMode)
        {
            return;
        }

        Vector3[] pathArr = Pathfinder.ToVectorArr(newPath);

        if (parentPath.isFlierPath)
        {
            for (int i = 0; i < pathArr.Length; i++)
            {
                // A point at (3, 0, 2) becomes (2.25, 0, 2.75).
                pathArr[i] += offset;
            }
        }

        // Setting positionCount first makes SetPositions write exactly the new route's points,
        // with no points left over from a longer route.
        ren.positionCount = pathArr.Length;
        ren.SetPositions(pathArr);
    }

    private void OnDestroy()
    {
        parentPath.onSetPath -= ResetPath;

        WaveManager.I.onStartWave -= HidePath;
        WaveManager.I.onEndWave -= ShowPath;

        CanvasPanelManager.I.settingsManager.onHidePathsToggled -= HandlePathToggle;
    }
}
