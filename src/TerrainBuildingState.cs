/// <summary>
/// Input state that passes each clicked tile to TerrainBuilder and highlights the hovered tile. It
/// clears the range highlight on hover exit and on state exit.
/// </summary>
public class TerrainBuildingState : IInputState
{
    public void ClickAction(HexTile tile)
    {
        TerrainBuilder.I.SetTile(tile);
    }

    public void ExitState()
    {
        RangeHighlighter.I.ClearRange();
    }

    public void HoverEnterAction(HexTile tile)
    {
        TileHighlighter.I.Highlight(tile);
    }

    public void HoverExitAction(HexTile tile)
    {
        RangeHighlighter.I.ClearRange();
    }

    public void EnterState()
    {
        
    }
}
