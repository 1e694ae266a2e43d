/*
 * Debug display that rebuilds, every frame, a list of the shrine's adjacentSpirits, one entry per
 * line, into a TextMeshPro label.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class GluttonyTestLogger : MonoBehaviour
{
    public TextMeshProUGUI tmp;

    public GluttonyShrine so;

    private void Update()
    {
        List<BuildingTile> tiles = so.adjacentSpirits;

        string text = "";

        for(int i = 0; i < tiles.Count; i++)
        {
            text += tiles[i] + "\n";
        }

        tmp.text = text;
    }
}
