/// <summary>
/// Text for one stat row; hasDescription decides whether the row's description hover is shown.
/// </summary>
public class StatItemData 
{
    public string statName;
    public string statValue;
    public bool hasDescription = false;
    public string descValue = null;
}
