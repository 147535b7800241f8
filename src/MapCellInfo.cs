/// <summary>
/// The grid cell of one cube, as GridCells placed it.
/// </summary>
public class MapCellInfo
{
    public int X { get; private set; }
    public int Y { get; private set; }
    public int Z { get; private set; }

    public MapCellInfo(int x, int y, int z)
    {
        X = x;
        Y = y;
        Z = z;
    }
}
