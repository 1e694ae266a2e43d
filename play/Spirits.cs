using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>The spirits (towers): their assets and prefabs, and the Game Scene's building and blessing parts.</summary>
public static partial class Scenes
{
    static void CreateSpiritAssets()
    {
    }

    static void BuildSpirits(Transform hud)
    {
    }
}
