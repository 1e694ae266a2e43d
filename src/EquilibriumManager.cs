/*
 * Singleton that, once equilibrium mode is on, allows each tower type at most once per element. It
 * checks a placement against one set per element and adds or removes tower types as they are
 * placed or taken away. Outside the mode every placement is valid, though additions and removals
 * are still recorded.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquilibriumManager : MonoBehaviour
{
  public static EquilibriumManager I;
  public bool isInEquilibrium;

  private HashSet<TowerType> fireHash = new HashSet<TowerType>();
  private HashSet<TowerType> lightningHash = new HashSet<TowerType>();
  private HashSet<TowerType> windHash = new HashSet<TowerType>();

  private void Awake()
  {
    if (I != null)
    {
      Destroy(gameObject);
      return;
    }
    I = this;
  }

  public void BeginEquilibriumMode()
  {
    isInEquilibrium = true;
  }

  public bool IsValidPlacement(TowerType spirit, ElementType hellementType)
  {
    // Until BeginEquilibriumMode runs, every placement passes.
    if (!isInEquilibrium)
      return true;

    switch (hellementType)
    {
      case ElementType.Fire:
        return !fireHash.Contains(spirit);
      case ElementType.Lightning:
        return !lightningHash.Contains(spirit);
      case ElementType.Wind:
        return !windHash.Contains(spirit);
      default:
        // Inside the mode, any element other than the three is rejected.
        return false;
    }
  }

  public void AddSpirit(TowerType spirit, ElementType hellementType)
  {
    // A repeated pair leaves the set unchanged, and other elements are ignored.
    switch (hellementType)
    {
      case ElementType.Fire:
        fireHash.Add(spirit);
        break;
      case ElementType.Lightning:
        lightningHash.Add(spirit);
        break;
      case ElementType.Wind:
        windHash.Add(spirit);
        break;
    } 
  }

  public void RemoveSpirit(TowerType spirit, ElementType hellementType)
  {
    switch (hellementType)
    {
      case ElementType.Fire:
        fireHash.Remove(spirit);
        break;
      case ElementType.Lightning:
        lightningHash.Remove(spirit);
        break;
      case ElementType.Wind:
        windHash.Remove(spirit);
        break;
    }
  }
}
