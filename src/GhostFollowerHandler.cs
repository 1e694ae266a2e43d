/*
 * Shows a ghost follower for the building being placed. When the building state reports a
 * selection, it hides the previous follower and enables the one matching the building's spirit ID;
 * leaving the state hides the current one. The subscriptions made in Start are removed in
 * OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

public class GhostFollowerHandler : MonoBehaviour
{
    public MouseFollower selectedFollower;
    [Space]
    public List<MouseFollower> followers;
    
    BuildingState buildingState;

    void Start()
    {
        buildingState = InputStateManager.buildingState;

        buildingState.onBuildingSelected += SetGhost;
        buildingState.onExitState += DisableGhost;
    }

    public void SetGhost()
    {
        if (selectedFollower != null)
        {
            selectedFollower.DisableFollower();
        }

        // Spirit IDs are 1-based: ID 1 maps to followers[0] and ID 3 to followers[2]; an ID of 0
        // or one above the list size throws.
        selectedFollower = followers[buildingState.selectedBuilding.spiritID - 1];

        EnableGhost();
    }

    public void SetGhost(int spiritID)
    {
        if (selectedFollower != null)
        {
            selectedFollower.DisableFollower();
        }

        selectedFollower = followers[spiritID - 1];

        EnableGhost();
    }

    void EnableGhost()
    {
        selectedFollower.EnableFollower();
    }

    public void DisableGhost()
    {
        if (selectedFollower != null)
        {
            selectedFollower.DisableFollower();
        }
    }

    void OnDestroy()
    {
        buildingState.onBuildingSelected -= SetGhost;
        buildingState.onExitState -= DisableGhost;
    }
}
