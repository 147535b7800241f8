using UnityEngine;

public class Cell : MonoBehaviour
{
    /// <summary>
    /// Places the cube in the middle of grid cell (x, y, z), on the floor's spacing, and scales it
    /// to one cell. Layer 0 rests on the floor's top face at local y = 0.
    /// </summary>
    public void SetPosInfo(int x, int y, int z)
    {
        float size = ProjektMetrics.GetGridSize();
        float offset = size * 0.5f;
        transform.localPosition = new Vector3(x * size + offset, y * size + offset, z * size + offset);
        transform.localScale = new Vector3(size, size, size);
    }
}
