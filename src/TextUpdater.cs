/*
 * Mirrors a tracked count into a list of TextMeshPro labels. The source is the assigned Resource,
 * or otherwise an ITracked on the same GameObject. When neither exists, nothing is subscribed and
 * the labels are left alone. After subscribing, Start writes the text once, and every OnChange
 * rewrites it.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class TextUpdater : MonoBehaviour
{
    public List<TextMeshProUGUI> tmps;
    public Resource resourceToTrack;
    private ITracked toTrack;

    private void Start()
    {
        if(resourceToTrack != null)
        {
            toTrack = resourceToTrack;
        }
        else
        {
            toTrack = GetComponent<ITracked>();
        }

        if(toTrack == null) { return; }

        // The handler is removed in OnDestroy. A Resource asset can outlive this object, so a
        // handler left attached would still run after the object is gone.
        toTrack.OnChange += UpdateText;

        UpdateText();
    }

    private void UpdateText()
    {
        for(int i = 0; i < tmps.Count; i++)
        {
            tmps[i].text = toTrack.Count.ToString();
        }
    }

    /// <summary>
    /// This overload writes arbitrary text and is not tied to the tracker. The next OnChange
    /// overwrites it with the count.
    /// </summary>
    public void UpdateText(string str)
    {
        for(int i = 0;i < tmps.Count; i++)
        {
            tmps[i].text = str;
        }
    }

    private void OnDestroy()
    {
        if(toTrack != null)
        {
            toTrack.OnChange -= UpdateText;
        }
    }
}
