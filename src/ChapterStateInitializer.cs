/*
 * Shows the locked-state objects while the chapter's loaded progress data says it is not unlocked,
 * and hides them when this component is disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChapterStateInitializer : MonoBehaviour
{
    public List<GameObject> lockedObjs;
    [SerializeField]
    ChapterProgData myProgData;

    // Start is called before the first frame update
    void Start()
    {
        // Replaces the inspector-assigned data with the loaded copy; OnEnable has already run one
        // check against the serialized value by now.
        myProgData = ChapterProgLoader.LoadData(myProgData);

        SetLockState();
    }

    public void SetLockState()
    {
        // With no data the objects keep whatever state they already have.
        if (myProgData == null)
        {
            return;
        }
        SetObjs(lockedObjs, !myProgData.isUnlocked);
    }

    void SetObjs(List<GameObject> objs, bool val)
    {
        for (int i = 0; i < objs.Count; i++)
        {
            objs[i].SetActive(val);
        }
    }

    private void OnEnable()
    {
        SetLockState();
    }

    private void OnDisable()
    {
        SetObjs(lockedObjs, false);
    }


}
