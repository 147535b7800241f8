/*
 * Shared constants: the 6x6x6 grid bounds, the 6x6 touch-grid size and the 92 levels.
 */
using UnityEngine;

public static class ProjektMetrics
{
    public const int GridMaxX = 6;
    public const int GridMaxY = 6;
    public const int GridMaxZ = 6;

    public const int GridMaxRow = 6;
    public const int GridMaxCol = 6;

    public const int TotalPassSize = 92;

    public static float GetGridSize()
    {
        return 0.5f;
    }
}
