/*
 * Keeps one beam from this object to each spirit clone, plus one beam linking the two newest
 * clones. It listens to the clone handler's added and moved events, creating a beam for each added
 * clone and re-aiming every beam on each change. Beam i follows clone i, so the lasers list must
 * stay at least as long as the clone list.
 */
using System.Collections.Generic;
using UnityEngine;

public class CloneLaserHandler : MonoBehaviour
{
    public GameObject cloneLaserPf;
    public List<CloneLaser> lasers;

    private SpiritCloneHandler cloneHandler;
    private Vector3 laserOffset = new Vector3(0f, 3f, 0f);

    void Start()
    {
        cloneHandler = GetComponent<SpiritCloneHandler>();
        cloneHandler.onCloneAdded += CreateNewLaser;
        cloneHandler.onCloneMoved += SetLasers;
    }

    private void CreateNewLaser()
    {
        CloneLaser newLaser = Instantiate(cloneLaserPf, transform).GetComponent<CloneLaser>();
        lasers.Add(newLaser);
        SetLasers();
    }

    private void SetLasers()
    {
        int cloneCt = cloneHandler.clones.Count;
        for (int i = 0; i < cloneCt; i++)
        {
            lasers[i].SetLaser(Vector3.zero + laserOffset, transform.position + laserOffset, cloneHandler.clones[i].transform.position + laserOffset);
        }
        // The link beam sits at index cloneCt. With two clones, lasers holds 3 and lasers[2] links
        // them. When a third clone arrives, its new beam is appended at index 3 and becomes the
        // link, while the old link at index 2 now points at the third clone.
        if (cloneCt > 1)
        {
            if (lasers.Count < cloneCt + 1)
            {
                CloneLaser linkLaser = Instantiate(cloneLaserPf, transform).GetComponent<CloneLaser>();
                lasers.Add(linkLaser);
            }
            Vector3 start = cloneHandler.clones[cloneCt - 2].transform.position + laserOffset;
            Vector3 end = cloneHandler.clones[cloneCt - 1].transform.position + laserOffset;
            lasers[cloneCt].SetLaser(start, start, end);
        }
    }

    private void OnDestroy()
    {
        // Skips unsubscribing when Start never found a clone handler.
        if (cloneHandler == null) return;
        cloneHandler.onCloneAdded -= CreateNewLaser;
        cloneHandler.onCloneMoved -= SetLasers;
    }
}
