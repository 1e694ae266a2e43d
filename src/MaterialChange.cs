/*
 * Draws an on-screen IMGUI panel whose two buttons step a renderer's material through mats,
 * wrapping at both ends. The shared index picks the material and drives the one-based label.
 */
using UnityEngine;

public class MaterialChange : MonoBehaviour
{
    //================
    // Debug Texture
    //================
    public Material[] mats; //マテリアル格納
    public GameObject frog; //2種ある表情

    /// <summary>
    /// Kept within 0 to mats.Length - 1; Start reads mats[0], so mats needs at least one entry.
    /// </summary>
    private int index = 0;
    public GUISkin customSkin;

    void Start()
    {
        frog.GetComponent<Renderer>().material = mats[index];
    }

    //================
    // GUIボタン
    //================
    public void OnGUI()
    {
        GUI.skin = customSkin;

        // A 200 by 50 area centred across the screen, 70 pixels above the bottom; the Rect values
        // below are relative to it.
        GUILayout.BeginArea(new Rect((Screen.width / 2) - 100, Screen.height - 70, 200, 50));
        GUI.Box(new Rect(10, 10, 190, 40), "");
        GUI.Label(new Rect(62, 20, 100, 20), "Expression" + (index + 1));


        //----------
        // 戻る
        //----------
        if (GUI.Button(new Rect(15, 15, 30, 30), "<<"))
        {
            index--;
            if (index < 0)
            {
                // With 3 materials, pressing back from 0 gives -1, which wraps to 2.
                index = mats.Length - 1;
            }
            frog.GetComponent<Renderer>().material = mats[index];
        }

        //----------
        // 進む
        //----------
        if (GUI.Button(new Rect(165, 15, 30, 30), ">>"))
        {
            index++;
            if (index > mats.Length - 1)
            {
                // With 3 materials, pressing forward from 2 gives 3, which wraps to 0.
                index = 0;
            }
            frog.GetComponent<Renderer>().material = mats[index];
        }

        GUILayout.EndArea();
    }
}
