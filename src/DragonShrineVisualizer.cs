/*
 * Shows one dragon egg: its soul count as text, hidden unless the egg's tile is blessed and empty,
 * and otherwise scaled, animated and given materials by the highest settings tier the count has
 * reached.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;


public class DragonShrineVisualizer : MonoBehaviour
{
    public TextMeshProUGUI tmp;
    public DragonShrineEgg myEggScript;
    public GameObject eggObj;
    public MeshRenderer myRen;
    public Animator myAnim;

    public List<VisualizerSettings> settings;

    public void UpdateVisuals()
    {
        int ct = myEggScript.dSoulCount;
        tmp.SetText(ct.ToString());
        SetEggState(DragonShrine.TileIsValid(myEggScript.myTile), ct);
    }


    private void SetEggState(bool active, int soulCount)
    {
        gameObject.SetActive(active);
        if (!active)
        {
            return;
        }

        // Starts at the first tier and moves to each later one whose soulCount is at most the
        // count, so tiers must ascend; thresholds 0, 5 and 10 with a count of 7 pick the second.
        VisualizerSettings myState = settings[0];

        for (int i = 0; i < settings.Count; i++)
        {
            if(soulCount < settings[i].soulCount)
            {
                break;
            }
            myState = settings[i];
        }

        myState.SetState(eggObj, myRen, myAnim);
    }

    [System.Serializable]
    public class VisualizerSettings
    {
        public int soulCount;
        public Vector3 scale;
        public float animationSpeed;
        public Material[] mats;

        public void SetState(GameObject obj, MeshRenderer ren, Animator anim)
        {
            anim.SetFloat("Speed", animationSpeed);
            LeanTween.scale(obj, scale, .75f).setEase(LeanTweenType.easeOutBounce);
            ren.materials = mats;
        }
    }
}
