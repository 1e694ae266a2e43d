/*
 * Displays one stat row. FillStat writes the name and value. When spawnDescHover is set, it also
 * spawns a description panel from descPf under descTransform, hooks that panel to the hover
 * object's ActivateOnHover, and fills its text. Each frame the spawned panel is moved to the hover
 * object's position, and enabling or disabling this row does the same to the panel.
 */
using TMPro;
using UnityEngine;

public class StatItem : MonoBehaviour
{
    public TextMeshProUGUI nameTmp;
    public TextMeshProUGUI valueTmp;

    public GameObject descHoverObj;
    private TextMeshProUGUI descTmp;

    public GameObject descPf;
    public Transform descTransform;

    private GameObject myDescObj;

    public bool spawnDescHover;

    void Start()
    {
        if (spawnDescHover)
            GetReferences();
    }

    private void Update()
    {
        if (spawnDescHover)
        {
            myDescObj.transform.position = descHoverObj.transform.position;
        }
    }

    public void FillStat(StatItemData stat)
    {
        // FillStat can be called before Start, so the panel is created here on first use.
        if (spawnDescHover && descTmp == null)
        {
            GetReferences();
        }

        nameTmp.SetText(stat.statName);
        valueTmp.SetText(stat.statValue);

        if (!spawnDescHover) return;
        // hasDescription only toggles the hover object; the description text is written either
        // way.
        descHoverObj.gameObject.SetActive(stat.hasDescription);
        descTmp.SetText(stat.descValue);

    }

    void GetReferences()
    {
        // The null check stops the panel being spawned twice when both Start and FillStat call
        // this method.
        if (spawnDescHover && myDescObj == null)
        {
            myDescObj = Instantiate(descPf, descTransform);

            ActivateOnHover aoh = descHoverObj.GetComponent<ActivateOnHover>();
            MoveablePanel panel = myDescObj.GetComponentInChildren<MoveablePanel>(true);

            aoh.panel = panel;

            descTmp = myDescObj.GetComponentInChildren<TextMeshProUGUI>(true);
        }
    }

    void OnEnable()
    {
        // The panel sits under descTransform rather than under this object, so its active state is
        // mirrored here by hand.
        if (myDescObj != null)
        {
            myDescObj.gameObject.SetActive(true);
        }
    }

    void OnDisable()
    {
        if (myDescObj != null)
        {
            myDescObj.gameObject.SetActive(false);
        }
    }
}
