/*
 * This replaces the head's hair: every child of headTransform is destroyed and the given prefab is
 * instantiated under it, and the default hair goes on at start.
 */
using UnityEngine;

public class HairSwitcher : MonoBehaviour
{
    public Transform headTransform;
    public GameObject defaultHair;

    void Start()
    {
        SetDefault();
    }

    public void SwitchHair(GameObject hair)
    {
        foreach (Transform child in headTransform)
        {
            Destroy(child.gameObject);
        }

        Instantiate(hair, headTransform);
    }

    public void SetDefault()
    {
        SwitchHair(defaultHair);
    }
}
