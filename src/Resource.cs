/*
 * A ScriptableObject counter with a label and a sprite. It raises OnChange after every change so
 * that trackers such as TextUpdater can refresh.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Resource", menuName = "Resource")]
public class Resource : ScriptableObject, ITracked
{
    public string label;
    [SerializeField]
    private int count;
    public int Count { get => count; set => count = value; }
    public event System.Action OnChange;
    public Sprite sprite;

    public void Add(int amt)
    {
        // Add does not check its amount, so a negative value lowers the count.
        Count += amt;
        OnChange?.Invoke();
    }

    public bool Remove(int amt)
    {
        // When there is not enough, nothing changes, no event fires and false is returned. For
        // example, Remove(5) with a count of 3 fails.
        if(Count < amt)
        {
            return false;
        }

        Count -= amt;
        OnChange?.Invoke();
        return true;
    }

    public void SetTo(string amt)
    {
        // int.Parse throws on text that is not a number or is out of int range, and in that case
        // the count and listeners stay untouched.
        Count = int.Parse(amt);
        OnChange?.Invoke();
    }

    public void SetTo(int amt)
    {
        Count = amt;
        OnChange?.Invoke();
    }
}
