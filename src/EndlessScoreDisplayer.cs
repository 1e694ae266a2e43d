/*
 * Shows a saved endless-mode record as "stage-wave" text, either for a single dictionary key or
 * for the best record across a range of keys. It can also gray out an optional image when no
 * record exists. Both methods handle the empty case the same way: they either hide the text object
 * or show a placeholder, and then swap in the gray material.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EndlessScoreDisplayer : MonoBehaviour
{
    public TextMeshProUGUI tmp;
    public Image setToGray;
    public Material grayMat;
    public Material normalMat;
    /// <summary>
    /// Placeholder text used when no record exists and the text is not hidden.
    /// </summary>
    string noKeyStr = "0-0";

    public void DisplayScore(Dictionary<int, EndlessScore> scoreDict, int key, bool disableIfNoKey)
    {
        if (scoreDict.ContainsKey(key))
        {
            EndlessScore score = scoreDict[key];
            // Stored stage and wave are zero-based, so stage 2, wave 4 is shown as "3-5".
            tmp.SetText($"{score.stage + 1}-{score.wave + 1}");
            // A null material makes the image use its default look, undoing any earlier gray.
            if (setToGray != null)
                setToGray.material = null;
        }
        else
        {
            if (disableIfNoKey)
            {
                tmp.gameObject.SetActive(false);
            }
            else
            {
                tmp.SetText(noKeyStr);
            }
            if (setToGray != null)
                setToGray.material = grayMat;
        }
    }

    public void FindHighestScore(Dictionary<int, EndlessScore> scoreDict, Vector2 minMaxVector, bool disableIfNoKey)
    {
        EndlessScore highestScore = null;
        int level = 0;
        // Keys run from round(x) inclusive to round(y) exclusive, so (1, 4) checks keys 1, 2 and
        // 3.
        for (int i = Mathf.RoundToInt(minMaxVector.x); i < Mathf.RoundToInt(minMaxVector.y); i++)
        {
            if (scoreDict.ContainsKey(i))
            {
                // A record wins on a higher stage, or on the same stage with a higher wave. &&
                // binds tighter than ||, so the wave test applies only to equal stages. Exact ties
                // keep the lower key.
                if (highestScore == null || highestScore.stage < scoreDict[i].stage || scoreDict[i].stage == highestScore.stage && highestScore.wave < scoreDict[i].wave)
                {
                    level = i;
                    highestScore = scoreDict[i];
                }
            }
        }

        if (highestScore != null)
        {
            // The winning key is prefixed, so key 3 with stage 1, wave 6 shows "A3 2-7".
            tmp.SetText($"A{level} {highestScore.stage + 1}-{highestScore.wave + 1}");
            if (setToGray != null)
                setToGray.material = null;
        }
        else
        {
            if (disableIfNoKey)
            {
                tmp.gameObject.SetActive(false);
            }
            else
            {
                tmp.SetText(noKeyStr);
            }
            if (setToGray != null)
                setToGray.material = grayMat;
        }
    }
}
