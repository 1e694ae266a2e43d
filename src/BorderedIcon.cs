/*
 * An icon image with optional text fields that become visible when text is set on them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BorderedIcon : MonoBehaviour
{
    public Image image;
    public TextMeshProUGUI tmp;
    public List<TextMeshProUGUI> tmpList;

    public void SetSprite(Sprite sprite)
    {
        image.sprite = sprite;
    }

    public void SetText(string str)
    {
        // Does nothing when no main text field is assigned.
        if (tmp == null)
            return;
        
        tmp.gameObject.SetActive(true);
        tmp.SetText(str);
    }

    public void SetText(int tmpIndex, string str)
    {
        // An index past the end of tmpList is ignored.
        if (tmpIndex >= tmpList.Count)
            return;
        
        var curTmp = tmpList[tmpIndex];
        
        curTmp.gameObject.SetActive(true);
        curTmp.SetText(str);
    }
}
