/*
 * Builds one fire, one lightning and one wind effect on a mesh and toggles each of them by
 * element. HandleSetup must run before SetEffect, because SetEffect reads the instances it
 * creates. DisableAll turns every instance off when the parent EnemyHealth dies or when this
 * object is disabled.
 */
using UnityEngine;

public class HellementVfxHandler : MonoBehaviour
{
    [SerializeField] GameObject firePf;
    [SerializeField] GameObject lightningPf;
    [SerializeField] GameObject windPf;

    public GameObject meshObj;

    [Space]
    public GameObject fireVfx;
    public GameObject lightningVfx;
    public GameObject windVfx;

    EnemyHealth myEnemy;

    #region Core Delegates
    void Start()
    {
        myEnemy = GetComponentInParent<EnemyHealth>();

        // Without an EnemyHealth above this object, no death hook is set and only OnDisable turns
        // the effects off.
        if(myEnemy != null)
        {
            myEnemy.onDeath += DisableAll;
        }
    }
    #endregion
    public void SetEffect(ElementType e, bool val)
    {
        if(e == ElementType.Fire)
        {
            fireVfx.gameObject.SetActive(val);
        }
        else if(e == ElementType.Lightning)
        {
            lightningVfx.gameObject.SetActive(val);
        }
        else if(e == ElementType.Wind)
        {
            windVfx.gameObject.SetActive(val);
        }
    }

    #region Setup Logic
    public void HandleSetup()
    {
        fireVfx = SetVfx(firePf);
        lightningVfx = SetVfx(lightningPf);
        windVfx = SetVfx(windPf);
    }

    GameObject SetVfx(GameObject pf)
    {
        // Each instance is parented under meshObj at zero offset and fitted to the mesh by its
        // PSMeshRendererUpdater. The updater is then removed at once, and the instance stays
        // inactive until SetEffect turns it on.
        GameObject obj = Instantiate(pf, meshObj.transform);
        obj.transform.localPosition = Vector3.zero;

        PSMeshRendererUpdater psUpdater = obj.GetComponent<PSMeshRendererUpdater>();
        psUpdater.UpdateMeshEffect(meshObj);

        DestroyImmediate(psUpdater);

        obj.SetActive(false);

        return obj;
    }
    #endregion

    void DisableAll()
    {
        // The null checks cover calls made before HandleSetup has created the instances.
        if(fireVfx != null)
        {
            fireVfx.SetActive(false);
        }

        if(lightningVfx != null)
        {
            lightningVfx.SetActive(false);
        }

        if(windVfx != null)
        {
            windVfx.SetActive(false);
        }
    }
    void OnDisable()
    {
        DisableAll();
    }

    void OnDestroy()
    {
        if(myEnemy != null)
        {
            myEnemy.onDeath -= DisableAll;
        }
    }
}
