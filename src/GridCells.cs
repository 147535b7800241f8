/*
 * Builds and rebuilds a 3D puzzle board of cubes standing on a floor grid. Start lays out a fixed
 * 6 by 6 set of floor tiles once. Each CreateNewData call first destroys every cube from the
 * previous board, then MakeMapdata seeds UnityEngine.Random with the board id and uses the same id
 * to pick a hand-written layout. Every layout is built from the Push helpers, which expand rows,
 * columns, boxes and staircases into single AddOneCell calls. AddOneCell is the one place a cube
 * is created: it clamps the coordinates, instantiates the prefab, tags its material with a
 * position key and appends to cellList and mapCellInfoList, so both lists grow in the same order.
 */
using System.Collections.Generic;
using UnityEngine;

public class GridCells : MonoBehaviour
{
    /// <summary>
    /// Both prefabs start null and are only ever read, so they must be set (for example in the
    /// Inspector) before Start or CreateNewData runs. cellPrefab must also carry a Renderer,
    /// because AddOneCell and ClearCellList fetch one from every cube.
    /// </summary>
    public Cell cellPrefab = null;
    /// <summary>
    /// Only this prefab's y scale is kept; InitFloor replaces its x and z scale with the grid size.
    /// </summary>
    public GameObject floorPerfab = null;

    /// <summary>
    /// Holds every cube created since the last clear. It is null until Awake runs, so CreateNewData
    /// relies on Awake having already run on this component.
    /// </summary>
    private List<Cell> cellList = null;
    /// <summary>
    /// Gets one entry per AddOneCell call, holding the clamped coordinates, in the same order as
    /// cellList; ClearCellList empties it together with the cubes.
    /// </summary>
    public List<MapCellInfo> mapCellInfoList = new List<MapCellInfo>();

    /// <summary>
    /// Creating the list here lets ClearCellList iterate it on the very first CreateNewData call,
    /// when there is nothing to remove yet.
    /// </summary>
    void Awake()
    {
        cellList = new List<Cell>();
    }

    //盘面创建
    public void CreateNewData(int passId)
    {
        // Clearing comes first so the previous board's cubes and info entries are gone before the
        // new layout appends to the same lists; without it, boards would pile up on top of each
        // other.
        ClearCellList();
        MakeMapdata(passId);
    }

    /// <summary>
    /// Removes only the cubes tracked in cellList; floor tiles from InitFloor are never added to
    /// that list, so they stay.
    /// </summary>
    private void ClearCellList()
    {
        //リストをクリアする
        mapCellInfoList.Clear();
        //生成済みのオブジェクトをすべて削除
        foreach (Cell cell in cellList)
        {
            // Object.Destroy only takes effect after the current frame's update, so detaching
            // first takes the dying cubes out of this transform's children at once, for code that
            // counts or walks the children in the same frame.
            cell.transform.SetParent(null);
            // The cube's own material instance is not freed with its object, so it goes with it.
            Object.Destroy(cell.GetComponent<Renderer>().material);
            // Destroying the GameObject also removes its Cell and Renderer components along with
            // it.
            Object.Destroy(cell.gameObject);
        }
        // The list is emptied after the loop rather than inside it, because a List cannot be
        // changed while foreach is walking it; the references it held point to objects already
        // scheduled for destruction.
        cellList.Clear();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Floor tiles are made once per component lifetime; CreateNewData never touches them, so
        // only the cubes change between boards.
        InitFloor();
    }

    // Update is called once per frame
    void Update()
    {
    }

    //フロアの生成
    private void InitFloor()
    {
        // GetGridSize gives the world length of one grid cell; tiles are scaled to exactly that,
        // so neighbouring tiles meet edge to edge.
        float size = ProjektMetrics.GetGridSize();
        // Half a cell moves each tile's centre to the middle of its cell: with size 1, tile x = 0
        // spans 0 to 1 and sits at 0.5, and tile x = 5 sits at 5.5.
        float offset = size * 0.5f;
        Vector3 scale = new Vector3(size, floorPerfab.transform.localScale.y, size);
        // Both loops run 0 to 5 inclusive, so 36 tiles are made whatever value
        // ProjektMetrics.GridMaxX has.
        for (int x = 0; x <= 5; x++)
        {
            for (int z = 0; z <= 5; z++)
            {
                GameObject floor = Object.Instantiate(floorPerfab);
                // Passing false places the tile relative to this object rather than keeping a
                // world position, so the floor follows wherever this board sits.
                floor.transform.SetParent(this.transform, false);
                Vector3 pos = new Vector3();
                // Tile centres are at x * size + offset, and the same for z, so the tiles cover
                // local x and z from 0 to 6 * size.
                pos.x = x * size + offset;
                pos.z = z * size + offset;
                // Lowering the tile by half its height puts its top face at local y = 0, the level
                // the cubes stand on; a prefab y scale of 0.2 puts the centre at -0.1.
                pos.y = -scale.y * 0.5f;
                floor.transform.localScale = scale;
                floor.transform.localPosition = pos;
            }
        }
    }

    //キューブの生成
    private void AddOneCell(int x, int z, int y)
    {
        //配置可能範囲にクランプする
        int boardSize = ProjektMetrics.GridMaxX;
        // Each coordinate is forced into 0 to GridMaxX - 1, so out-of-range values move to the
        // nearest edge instead of being rejected. With GridMaxX 6, an x of 7 becomes 5 and a y of
        // -1 becomes 0, which may land on a cube that is already there.
        int clampSize = boardSize - 1;
        x = Mathf.Max(x, 0);
        z = Mathf.Max(z, 0);
        y = Mathf.Max(y, 0);
        x = Mathf.Min(x, clampSize);
        z = Mathf.Min(z, clampSize);
        y = Mathf.Min(y, clampSize);

        // Nothing checks whether a cube already occupies this spot, so pushing the same
        // coordinates twice adds a second cube and a second MapCellInfo entry.
        Cell cell = Object.Instantiate(cellPrefab);
        cell.transform.SetParent(this.transform, false);
        // This method takes (x, z, y), but SetPosInfo and MapCellInfo take (x, y, z); each Push
        // helper reorders its own arguments to match AddOneCell.
        cell.SetPosInfo(x, y, z);
        // cellList and mapCellInfoList are appended in the same call, so index i in one matches
        // index i in the other across the whole board.
        cellList.Add(cell);

        // The key packs the clamped position into one number, with x varying fastest, then z, then
        // y. With GridMaxX 6, x = 2, z = 3, y = 1 gives 1*36 + 3*6 + 2 = 56. Every coordinate is
        // below GridMaxX, so distinct positions always get distinct keys, from 0 to GridMaxX cubed
        // minus 1.
        int key = y * boardSize * boardSize + z * boardSize + x;
        // Reading Renderer.material gives this cube its own material instance, so the property set
        // here affects this cube alone. The int key is passed to the shader as a float.
        cell.GetComponent<Renderer>().material.SetFloat("_CellKeyX", key);

        // MapCellInfo receives the clamped values, so it matches the cube's real position even
        // when the caller passed out-of-range coordinates.
        MapCellInfo info = new MapCellInfo(x, y, z);
        mapCellInfoList.Add(info);
    }

    //配列シャッフル
    private bool[] ShuffleArray(bool[] numbers, int seed)
    {
        // Seeding Unity's shared generator makes the same seed give the same permutation. It also
        // fixes the sequence that any later UnityEngine.Random call continues from.
        Random.InitState(seed);
        // The input is cloned, so the caller's array is left as it was and the shuffled order
        // exists only in the returned copy.
        var array = numbers.Clone() as bool[];

        for (int i = 0; i < array.Length; i++)
        {
            var tmp = array[i];
            // Random.Range with int arguments excludes the upper bound, so randomIndex runs from i
            // to Length - 1. Allowing i itself lets an element stay put, which gives every
            // permutation an equal chance in this Fisher-Yates swap. An empty array skips the loop
            // and returns an empty copy.
            var randomIndex = Random.Range(i, array.Length);
            array[i] = array[randomIndex];
            array[randomIndex] = tmp;
        }
        return array;
    }

    //ブロックのデータ格納
    private void PushData(int x, int y, int z)
    {
        // PushData takes (x, y, z) and reorders to AddOneCell's (x, z, y): PushData(4, 2, 0) makes
        // a cube at x 4, height 2, z 0.
        AddOneCell(x, z, y);
    }

    //X方向のブロック一括格納
    private void PushDataX(int xBegin, int xEnd, int y, int z)
    {
        // Both ends are inclusive: PushDataX(0, 5, 0, 2) adds six cubes along x at height 0 and z
        // 2. An xBegin greater than xEnd adds none.
        for (int x = xBegin; x <= xEnd; x++)
        {
            AddOneCell(x, z, y);
        }
    }

    //Y方向のブロック一括格納
    private void PushDataY(int yBegin, int yEnd, int x, int z)
    {
        // Builds a vertical column at fixed x and z from yBegin up to yEnd inclusive; PushDataY(0,
        // 3, 2, 0) stacks four cubes at x 2, z 0.
        for (int y = yBegin; y <= yEnd; y++)
        {
            AddOneCell(x, z, y);
        }
    }

    //Z方向のブロック一括格納
    private void PushDataZ(int zBegin, int zEnd, int x, int y)
    {
        // Lays a row along z at fixed x and height y, with the last two arguments being x then y:
        // PushDataZ(0, 5, 5, 4) fills z 0 to 5 at x 5, height 4.
        for (int z = zBegin; z <= zEnd; z++)
        {
            AddOneCell(x, z, y);
        }
    }

    //XYZ方向のブロック一括格納
    private void PushDataXYZ(int xBegin, int xEnd, int yBegin, int yEnd, int zBegin, int zEnd)
    {
        // Fills a solid box with all bounds inclusive, adding (xEnd - xBegin + 1) * (yEnd - yBegin
        // + 1) * (zEnd - zBegin + 1) cubes; x 0 to 5 and y 0 to 5 at z 0 is a 36-cube wall. Equal
        // begin and end bounds flatten that axis to one layer.
        for (int x = xBegin; x <= xEnd; x++)
        {
            for (int y = yBegin; y <= yEnd; y++)
            {
                for (int z = zBegin; z <= zEnd; z++)
                {
                    AddOneCell(x, z, y);
                }
            }
        }
    }

    //VLadder1
    private void PushVLadder(int xBegin, int xEnd, int yBegin, int yEnd, int z)
    {
        for (int y = yBegin; y <= yEnd; y++)
        {
            // Each layer up starts one cell further along x, so the rows shrink from the low x
            // side. With x and y both 0 to 5, height 0 gets x 0 to 5 and height 5 only x 5, 21
            // cubes in all. Once xLoopBegin passes xEnd, that layer stays empty.
            int xLoopBegin = xBegin + (y - yBegin);
            for (int x = xLoopBegin; x <= xEnd; x++)
            {
                AddOneCell(x, z, y);
            }
        }
    }

    //VLadder2
    private void PushVLadder2(int xBegin, int xEnd, int yBegin, int yEnd, int z)
    {
        for (int y = yBegin; y <= yEnd; y++)
        {
            // Mirror of PushVLadder: the end of each row moves back one cell per layer, so with 0
            // to 5 on both axes height 5 keeps only x 0 and the stair peaks at the low x side.
            int xLoopEnd = xEnd - (y - yBegin);
            for (int x = xBegin; x <= xLoopEnd; x++)
            {
                AddOneCell(x, z, y);
            }
        }
    }

    /// <summary>
    /// Same stair shape as PushVLadder but laid flat at height y, stepping in z instead of y: row z
    /// 0 covers x 0 to 5, and row z 5 only x 5.
    /// </summary>
    private void PushHLadder(int xBegin, int xEnd, int zBegin, int zEnd, int y)
    {
        for (int z = zBegin; z <= zEnd; z++)
        {
            int xLoopBegin = xBegin + (z - zBegin);
            for (int x = xLoopBegin; x <= xEnd; x++)
            {
                AddOneCell(x, z, y);
            }
        }
    }

    private void PushHLadder2(int xBegin, int xEnd, int zBegin, int zEnd, int y)
    {
        for (int z = zBegin; z <= zEnd; z++)
        {
            // Flat counterpart of PushVLadder2: each step in z trims one cell from the high x end,
            // so with 0 to 5 bounds row z 5 holds only x 0.
            int xLoopEnd = xEnd - (z - zBegin);
            for (int x = xBegin; x <= xLoopEnd; x++)
            {
                AddOneCell(x, z, y);
            }
        }
    }

    //設置予定ブロック格納
    private void PushDataByMode(int mode)
    {
        // This local 5 is only used by cases 1 to 3. Every other case writes its coordinates as
        // literals, and AddOneCell clamps all of them to GridMaxX - 1.
        int boardMax = 5;
        // mode is the board id passed on by MakeMapdata. Each case appends its shapes in call
        // order, and any id without a case, including negative ones, falls to default.
        switch (mode)
        {
            case 0:
                AddOneCell(0, 0, 0);
                break;
            // AddOneCell takes (x, z, y), so case 1 is the floor corner at x 5, z 0, and case 2
            // below is x 0, z 5, both at height 0.
            case 1:
                AddOneCell(boardMax, 0, 0);
                break;
            case 2:
                AddOneCell(0, boardMax, 0);
                break;
            case 3:
                AddOneCell(boardMax, boardMax, 0);
                break;
            case 4:
                // PushDataX takes (xBegin, xEnd, y, z): this row is two cubes, x 0 and 1, on the
                // floor at z 0.
                PushDataX(0, 1, 0, 0);
                break;
            case 5:
                PushDataX(2, 4, 0, 0);
                break;
            case 6:
                PushDataX(0, 5, 0, 0);
                break;
            case 7:
                PushDataX(1, 4, 0, 3);
                break;
            case 8:
                PushDataX(0, 5, 0, 2);
                break;
            case 9:
                PushDataX(1, 4, 0, 4);
                PushDataX(2, 4, 0, 3);
                break;
            case 10:
                PushDataX(1, 4, 0, 4);
                PushDataX(2, 4, 0, 0);
                break;
            case 11:
                PushDataX(1, 5, 0, 5);
                PushDataX(2, 5, 0, 2);
                break;
            case 12:
                PushDataX(1, 3, 0, 5);
                PushDataX(2, 4, 0, 4);
                PushDataX(4, 5, 0, 0);
                break;
            case 13:
                // Two six-cube columns side by side at x 0 and x 1, both at z 0.
                PushDataY(0, 5, 0, 0);
                PushDataY(0, 5, 1, 0);
                break;
            case 14:
                PushDataY(0, 2, 0, 0);
                PushDataY(0, 3, 5, 0);
                break;
            case 15:
                PushDataY(0, 2, 0, 0);
                PushDataY(0, 5, 5, 0);
                break;
            case 16:
                PushDataY(0, 3, 2, 0);
                PushDataY(0, 4, 3, 0);
                PushDataY(0, 3, 4, 0);
                break;
            case 17:
                PushDataY(0, 3, 2, 1);
                PushDataY(0, 5, 3, 1);
                PushDataY(0, 3, 4, 1);
                
                break;
            case 18:
                PushDataY(0, 3, 2, 2);
                PushDataY(1, 5, 3, 2);
                PushDataY(2, 3, 4, 2);
                break;
            case 19:
                PushDataY(0, 3, 0, 3);
                PushDataY(0, 3, 3, 3);
                PushDataY(1, 5, 4, 3);
                // Unlike the columns above it, this row lies at height 4 and z 3. It passes over
                // the tops of the x 0 and x 3 columns, which stop at height 3, and through the x 4
                // column.
                PushDataX(0, 5, 4, 3);
                break;
            case 20:
                PushDataY(0, 4, 1, 4);
                PushDataY(0, 4, 3, 3);
                PushDataY(0, 2, 4, 2);
                break;
            case 21:
                // One solid wall: x and y both 0 to 5 at z 0, 36 cubes.
                PushDataXYZ(0, 5, 0, 5, 0, 0);
                break;
            case 22:
                // Two parallel walls, x 1 to 4 and heights 0 to 4, at z 4 and z 3, 20 cubes each.
                PushDataXYZ(1, 4, 0, 4, 4, 4);
                PushDataXYZ(1, 4, 0, 4, 3, 3);
                break;
            case 23:
                PushDataXYZ(1, 4, 0, 4, 4, 4);
                PushDataXYZ(1, 4, 0, 3, 3, 3);
                PushDataZ(0, 3, 4, 0);
                break;
            case 24:
                PushDataXYZ(1, 5, 0, 4, 4, 4);
                PushDataXYZ(1, 4, 0, 3, 3, 3);
                PushDataZ(1, 3, 1, 0);
                PushDataZ(0, 3, 4, 0);
                break;
            case 25:
                // A plane at x 5 covering heights 0 to 3 and z 0 to 5, 24 cubes.
                PushDataXYZ(5, 5, 0, 3, 0, 5);
                break;
            case 26:
                PushDataXYZ(5, 5, 0, 4, 0, 5);
                PushDataXYZ(4, 4, 0, 4, 0, 5);
                break;
            case 27:
                PushDataXYZ(5, 5, 0, 5, 3, 5);
                PushDataXYZ(0, 0, 0, 2, 0, 2);
                break;
            case 28:
                PushDataXYZ(5, 5, 0, 4, 0, 4);
                PushDataXYZ(0, 0, 0, 1, 2, 5);
                break;
            case 29:
                PushDataXYZ(5, 5, 0, 5, 3, 5);
                PushDataXYZ(0, 0, 0, 2, 0, 2);
                PushDataX(0, 5, 0, 0);
                break;
            case 30:
                PushDataXYZ(5, 5, 0, 5, 1, 4);
                PushDataXYZ(4, 4, 3, 5, 1, 4);
                PushDataXYZ(3, 3, 3, 5, 1, 4);
                break;
            case 31:
                PushDataXYZ(4, 4, 0, 5, 1, 4);
                PushDataXYZ(3, 3, 3, 5, 1, 4);
                PushDataXYZ(2, 2, 3, 5, 1, 4);
                PushDataZ(0, 5, 0, 0);
                PushData(1, 1, 0);
                break;
            case 32:
                PushDataXYZ(4, 4, 0, 5, 2, 4);
                PushDataXYZ(3, 3, 3, 5, 2, 4);
                PushDataXYZ(2, 2, 3, 5, 2, 4);
                PushDataZ(0, 5, 0, 0);
                PushData(0, 1, 0);
                PushData(0, 2, 0);
                PushData(2, 3, 0);
                break;
            case 33:
                // Two diagonal walls three cubes high cross in an X: one where x equals z, one
                // where x plus z is 5. The ends at (x 5, z 5), (x 5, z 0) and (x 0, z 5) rise to
                // five cubes. Many columns are pushed twice, and each repeat adds another cube and
                // entry at the same spots.
                PushDataY(0, 2, 0, 0);
                PushDataY(0, 2, 1, 1);
                PushDataY(0, 2, 2, 2);
                PushDataY(0, 2, 3, 3);
                PushDataY(0, 2, 4, 4);
                PushDataY(0, 2, 5, 5);
                PushDataY(0, 2, 1, 1);
                PushDataY(0, 2, 2, 2);
                PushDataY(0, 2, 3, 3);
                PushDataY(0, 2, 4, 4);
                PushDataY(0, 4, 5, 5);
                PushDataY(0, 2, 5, 0);
                PushDataY(0, 2, 4, 1);
                PushDataY(0, 2, 3, 2);
                PushDataY(0, 2, 2, 3);
                PushDataY(0, 2, 1, 4);
                PushDataY(0, 2, 0, 5);
                PushDataY(0, 4, 5, 0);
                PushDataY(0, 2, 4, 1);
                PushDataY(0, 2, 3, 2);
                PushDataY(0, 2, 2, 3);
                PushDataY(0, 2, 1, 4);
                PushDataY(0, 4, 0, 5);
                break;
            case 34:
                PushDataX(0, 1, 0, 4);
                PushDataX(4, 5, 0, 4);
                PushDataX(0, 5, 1, 4);
                PushDataX(2, 3, 2, 4);
                break;
            case 35:
                PushDataX(0, 1, 0, 4);
                PushDataX(4, 5, 0, 4);
                PushDataX(0, 5, 1, 4);
                PushDataX(2, 3, 2, 4);
                PushDataX(0, 5, 3, 4);
                break;
            case 36:
                PushDataX(0, 5, 0, 0);
                PushDataX(0, 5, 5, 0);
                PushDataY(0, 5, 0, 0);
                PushDataY(0, 5, 5, 0);
                break;
            case 37:
                PushDataX(0, 5, 0, 2);
                PushDataX(0, 5, 5, 2);
                PushDataY(0, 5, 0, 2);
                PushDataY(0, 5, 5, 2);
                PushDataX(0, 5, 3, 2);
                break;
            case 38:
                PushDataY(0, 1, 5, 0);
                PushDataY(0, 1, 4, 1);
                PushDataY(0, 1, 3, 2);
                PushDataY(0, 1, 2, 3);
                PushDataY(0, 1, 1, 4);
                PushDataY(0, 1, 0, 5);
                PushDataY(0, 4, 5, 0);
                PushDataY(3, 5, 4, 1);
                PushDataY(3, 5, 3, 2);
                PushDataY(3, 5, 2, 3);
                PushDataY(3, 5, 1, 4);
                PushDataY(0, 4, 0, 5);
                break;
            case 39:
                PushDataX(0, 5, 0, 5);
                PushDataX(0, 5, 5, 5);
                PushDataY(0, 5, 0, 5);
                PushDataY(0, 5, 5, 5);
                PushDataX(0, 5, 3, 5);
                PushDataY(0, 5, 3, 5);
                break;
            case 40:
                PushDataX(0, 2, 0, 5);
                PushDataZ(0, 5, 0, 0);
                PushDataY(0, 3, 0, 0);
                PushDataX(0, 5, 3, 0);
                break;
            case 41:
                PushDataX(0, 2, 0, 5);
                PushDataZ(0, 5, 0, 0);
                PushDataY(0, 3, 0, 0);
                PushDataX(0, 5, 3, 0);
                PushDataZ(0, 5, 5, 3);
                PushDataY(0, 3, 5, 0);
                break;
            case 42:
                PushDataX(0, 2, 0, 5);
                PushDataZ(0, 5, 0, 0);
                PushDataY(0, 3, 0, 0);
                PushDataX(0, 5, 3, 0);
                PushDataZ(0, 5, 5, 3);
                PushDataY(3, 5, 5, 5);
                PushDataX(2, 5, 5, 5);
                PushDataZ(2, 5, 5, 5);
                break;
            case 43:
                PushDataX(0, 2, 0, 5);
                PushDataZ(3, 5, 0, 0);
                PushDataY(0, 3, 0, 0);
                PushDataX(0, 5, 3, 0);
                PushDataZ(0, 5, 5, 3);
                PushDataY(3, 5, 5, 5);
                PushDataX(2, 5, 5, 5);
                PushDataZ(2, 5, 5, 5);
                PushDataY(1, 5, 5, 0);
                break;
            case 44:
                PushDataX(0, 2, 0, 5);
                PushDataX(0, 2, 1, 5);
                PushDataZ(4, 5, 0, 0);
                PushDataZ(3, 5, 0, 1);
                PushDataY(0, 3, 0, 0);
                PushDataX(0, 5, 3, 0);
                PushDataZ(0, 5, 5, 3);
                PushDataY(3, 5, 5, 5);
                PushDataX(2, 5, 5, 5);
                PushDataZ(2, 5, 5, 5);
                PushDataY(0, 2, 2, 0);
                PushDataY(0, 2, 3, 0);
                break;
            case 45:
                PushDataX(2, 5, 0, 5);
                PushDataZ(2, 5, 5, 0);
                PushDataX(3, 5, 1, 5);
                PushDataZ(3, 5, 5, 1);
                PushDataX(4, 5, 2, 5);
                PushDataZ(4, 5, 5, 2);
                PushDataX(5, 5, 3, 5);
                PushDataZ(5, 5, 5, 3);
                break;
            case 46:
                PushDataX(1, 5, 0, 5);
                PushDataZ(1, 5, 5, 0);
                PushDataX(3, 5, 1, 5);
                PushDataZ(3, 5, 5, 1);
                PushDataX(4, 5, 2, 5);
                PushDataZ(4, 5, 5, 2);
                PushDataX(5, 5, 3, 5);
                PushDataZ(5, 5, 5, 3);
                PushDataX(0, 5, 0, 0);
                break;
            case 47:
                PushDataX(1, 5, 0, 5);
                PushDataZ(1, 5, 5, 0);
                PushDataX(3, 5, 1, 5);
                PushDataZ(3, 5, 5, 1);
                PushDataX(4, 5, 2, 5);
                PushDataZ(4, 5, 5, 2);
                PushDataX(5, 5, 3, 5);
                PushDataZ(5, 5, 5, 3);
                PushDataZ(0, 5, 0, 0);
                PushData(0, 1, 0);
                break;
            case 48:
                PushDataX(1, 5, 0, 5);
                PushDataZ(3, 5, 5, 0);
                PushDataX(2, 5, 1, 5);
                PushDataZ(2, 5, 5, 1);
                PushDataX(5, 5, 3, 5);
                PushDataZ(5, 5, 5, 3);
                PushDataZ(0, 5, 0, 0);
                PushData(0, 1, 0);
                PushDataY(0, 1, 1, 0);
                break;
            case 49:
                // A stepped pyramid: a full 6 by 6 layer on the floor, a 4 by 4 layer at height 1
                // and a 2 by 2 layer at height 2, then single cubes at x 3, z 3 up to height 4.
                // The cube at height 3 is pushed twice, and the one at height 2 repeats a cube of
                // the 2 by 2 layer.
                PushDataXYZ(0, 5, 0, 0, 0, 5);
                PushDataXYZ(1, 4, 1, 1, 1, 4);
                PushDataXYZ(2, 3, 2, 2, 2, 3);
                PushDataXYZ(3, 3, 2, 2, 3, 3);
                PushDataXYZ(3, 3, 3, 3, 3, 3);
                PushDataXYZ(3, 3, 3, 3, 3, 3);
                PushDataXYZ(3, 3, 4, 4, 3, 3);
                break;
            case 50:
                PushDataZ(0, 5, 5, 0);
                PushDataZ(0, 5, 5, 5);
                PushDataY(0, 5, 5, 5);
                PushDataY(0, 5, 5, 0);
                PushDataZ(0, 5, 0, 0);
                PushDataZ(3, 5, 0, 5);
                PushDataY(0, 5, 0, 5);
                PushDataY(0, 2, 0, 0);
                PushDataX(0, 5, 0, 5);
                PushDataX(0, 5, 5, 5);
                break;
            case 51:
                PushDataZ(0, 5, 5, 0);
                PushDataZ(0, 5, 5, 5);
                PushDataY(0, 5, 5, 5);
                PushDataY(0, 5, 5, 0);
                PushDataZ(0, 5, 0, 0);
                PushDataZ(3, 5, 0, 5);
                PushDataY(0, 5, 0, 5);
                PushDataY(0, 2, 0, 0);
                PushDataX(0, 5, 0, 5);
                PushDataX(0, 5, 5, 5);
                PushDataX(0, 5, 0, 0);
                PushDataX(0, 5, 1, 5);
                PushDataZ(3, 4, 1, 5);
                break;
            case 52:
                PushDataZ(0, 5, 4, 0);
                PushDataZ(1, 5, 4, 1);
                PushDataZ(2, 5, 4, 2);
                PushDataZ(3, 5, 4, 3);
                PushDataZ(4, 5, 4, 4);
                PushDataZ(5, 5, 4, 5);
                break;
            case 53:
                // Two identical 21-cube staircases, one on the z 0 face and one on the z 5 face,
                // both with their top step at x 5.
                PushVLadder(0, 5, 0, 5, 0);
                PushVLadder(0, 5, 0, 5, 5);
                break;
            case 54:
                PushVLadder(0, 5, 0, 5, 0);
                // Staircases facing opposite ways: the z 0 one tops out at x 5, the z 5 one at x
                // 0.
                PushVLadder2(0, 5, 0, 5, 5);
                break;
            case 55:
                PushHLadder(0, 5, 0, 5, 0);
                PushVLadder2(0, 5, 0, 5, 5);
                break;
            case 56:
                PushHLadder2(0, 5, 0, 5, 0);
                PushVLadder(0, 5, 0, 5, 5);
                break;
            case 57:
                PushHLadder2(0, 5, 0, 5, 0);
                PushVLadder(0, 5, 0, 5, 5);
                PushDataZ(0, 5, 5, 5);
                PushDataY(0, 5, 0, 5);
                break;
            case 58:
                // Each call here has yBegin equal to yEnd or one below it, giving single cubes or
                // pairs. Cube height rises with z, from height 0 at z 0 to height 5 at z 5, so
                // most of these cubes have nothing under them; AddOneCell does not require
                // support.
                PushDataY(0, 0, 0, 0);
                PushDataY(0, 0, 5, 0);
                PushDataY(0, 1, 1, 1);
                PushDataY(0, 1, 4, 1);
                PushDataY(2, 2, 2, 2);
                PushDataY(2, 2, 3, 2);
                PushDataY(2, 2, 2, 2);
                PushDataY(2, 2, 3, 2);
                PushDataY(3, 3, 2, 3);
                PushDataY(3, 3, 3, 3);
                PushDataY(4, 4, 1, 4);
                PushDataY(4, 4, 4, 4);
                PushDataY(5, 5, 0, 5);
                PushDataY(5, 5, 5, 5);
                break;
            case 59:
                PushDataY(0, 4, 0, 4);
                PushDataY(4, 4, 1, 4);
                PushDataY(3, 3, 2, 4);
                PushDataY(2, 2, 3, 4);
                PushDataY(0, 1, 4, 4);
                PushDataY(0, 5, 5, 4);
                PushDataZ(0, 4, 5, 0);
                PushDataZ(0, 4, 5, 5);
                PushDataZ(0, 4, 5, 3);
                PushDataY(1, 5, 5, 0);
                break;
            case 60:
                // PushData takes (x, y, z), so this first cube sits at x 4, height 2, z 0. The
                // PushDataX and PushDataY calls below keep their own (range, y, z) and (range, x,
                // z) orders.
                PushData(4, 2, 0);
                PushDataX(0, 4, 0, 1);
                PushDataX(0, 4, 0, 4);
                PushDataY(0, 3, 0, 1);
                PushDataY(0, 3, 4, 1);
                PushDataY(0, 3, 0, 4);
                PushDataY(0, 4, 4, 4);
                PushDataZ(1, 4, 0, 3);
                PushDataZ(1, 4, 4, 3);
                PushData(0, 2, 2);
                PushData(4, 2, 3);
                break;
            case 61:
                // A full floor layer, a 2 by 2 block at heights 1 and 2, then single cubes given
                // as (x, y, z) that build upward from it.
                PushDataXYZ(0, 5, 0, 0, 0, 5);
                PushDataXYZ(2, 3, 1, 2, 2, 3);
                PushData(2, 3, 3);
                PushData(3, 4, 3);
                PushData(3, 3, 3);
                PushData(2, 5, 3);
                PushData(3, 5, 3);
                PushData(3, 5, 2);
                break;
            case 62:
                PushDataZ(2, 4, 2, 0);
                PushDataZ(3, 4, 2, 1);
                PushDataZ(4, 4, 2, 2);
                PushDataZ(3, 4, 3, 0);
                PushDataZ(4, 4, 3, 1);
                PushDataZ(4, 4, 4, 0);
                PushDataZ(4, 4, 4, 1);
                PushDataZ(4, 4, 4, 2);
                break;
            case 63:
                PushDataXYZ(0, 5, 0, 0, 0, 5);
                PushDataXYZ(0, 5, 5, 5, 0, 5);
                PushDataXYZ(2, 3, 1, 4, 2, 3);
                break;
            case 64:
                // The edges of the whole 6-cube frame: four vertical corner posts, four
                // x-direction edges at the bottom and top of z 0 and z 5, and two z-direction
                // edges (x 0 at height 0, x 5 at height 5). Three loose cubes follow. Corner cubes
                // are pushed by several calls each.
                PushDataXYZ(0, 0, 0, 5, 0, 0);
                PushDataXYZ(5, 5, 0, 5, 0, 0);
                PushDataXYZ(0, 0, 0, 5, 5, 5);
                PushDataXYZ(5, 5, 0, 5, 5, 5);
                PushDataXYZ(0, 5, 0, 0, 0, 0);
                PushDataXYZ(0, 5, 0, 0, 5, 5);
                PushDataXYZ(0, 5, 5, 5, 0, 0);
                PushDataXYZ(0, 5, 5, 5, 5, 5);
                PushDataZ(0, 5, 0, 0);
                PushDataZ(0, 5, 5, 5);
                PushData(1, 4, 5);
                PushData(4, 4, 0);
                PushData(0, 1, 4);
                break;
            case 65:
                PushDataXYZ(0, 5, 0, 0, 0, 5);
                PushDataXYZ(5, 5, 1, 4, 1, 1);
                PushDataXYZ(5, 5, 1, 4, 3, 3);
                PushDataXYZ(1, 1, 1, 1, 1, 5);
                PushDataY(0, 5, 1, 5);
                PushData(2, 2, 2);
                break;
            case 66:
                PushDataXYZ(0, 5, 0, 0, 0, 5);
                PushDataY(1, 5, 2, 3);
                PushData(1, 1, 2);
                PushData(3, 5, 3);
                break;
            case 67:
                PushVLadder2(0, 5, 0, 5, 5);
                PushDataY(0, 3, 4, 0);
                PushDataY(3, 5, 4, 1);
                PushDataZ(2, 3, 0, 0);
                PushDataZ(3, 4, 1, 0);
                PushDataZ(4, 4, 2, 0);
                PushDataZ(1, 1, 2, 0);
                PushDataZ(1, 4, 3, 0);
                PushDataZ(1, 4, 4, 0);
                PushDataZ(1, 5, 5, 0);
                break;
            case 68:
                PushDataY(0, 5, 3, 4);
                PushDataY(0, 5, 3, 3);
                PushDataX(0, 2, 1, 0);
                break;
            case 69:
                PushDataX(0, 5, 5, 5);
                PushDataX(0, 1, 4, 4);
                PushDataX(4, 5, 4, 4);
                PushDataX(0, 5, 3, 3);
                PushDataX(0, 5, 2, 2);
                PushDataX(0, 0, 1, 1);
                PushData(0, 1, 0);
                break;
            case 70:
                PushDataX(0, 5, 0, 4);
                PushDataX(0, 0, 1, 3);
                PushData(5, 0, 0);
                PushData(4, 0, 1);
                PushData(3, 0, 1);
                PushData(2, 0, 1);
                PushData(1, 0, 1);
                PushData(5, 1, 5);
                PushData(5, 2, 5);
                PushData(5, 2, 4);
                PushData(5, 2, 3);
                PushData(5, 3, 3);
                PushData(5, 3, 4);
                break;
            case 71:
                PushDataZ(1, 4, 1, 4);
                PushDataZ(0, 4, 5, 4);
                PushDataX(1, 5, 4, 4);
                PushDataXYZ(1, 3, 0, 5, 3, 3);
                break;
            case 72:
                PushDataXYZ(0, 5, 0, 0, 0, 5);
                PushDataXYZ(0, 0, 0, 2, 0, 5);
                PushDataXYZ(2, 2, 0, 4, 0, 5);
                PushData(2, 5, 5);
                break;
            case 73:
                PushDataXYZ(5, 5, 0, 4, 1, 3);
                PushDataXYZ(0, 0, 0, 3, 1, 4);
                PushDataX(0, 1, 0, 1);
                PushDataX(0, 5, 3, 1);
                PushDataX(0, 2, 3, 2);
                PushData(2, 3, 0);
                break;
            case 74:
                PushDataXYZ(0, 5, 0, 1, 0, 5);
                PushDataXYZ(0, 0, 0, 3, 2, 5);
                PushDataXYZ(5, 5, 0, 5, 3, 5);
                PushDataXYZ(0, 5, 0, 4, 2, 2);
                break;
            case 75:
                PushDataXYZ(0, 5, 0, 1, 0, 5);
                PushDataXYZ(0, 0, 0, 3, 2, 5);
                PushDataXYZ(5, 5, 0, 5, 3, 5);
                PushDataXYZ(0, 5, 0, 4, 2, 2);
                break;
            case 76:
                PushDataY(0, 5, 5, 5);
                PushDataZ(1, 5, 5, 4);
                PushDataY(0, 5, 2, 1);
                PushDataZ(0, 1, 2, 3);
                PushDataY(0, 2, 0, 2);
                PushDataZ(0, 3, 0, 1);
                break;
            case 77:
                PushDataY(0, 5, 5, 5);
                PushDataZ(0, 5, 5, 4);
                PushDataY(0, 4, 0, 3);
                PushDataZ(2, 5, 0, 4);
                PushDataY(0, 2, 3, 0);
                PushDataX(0, 4, 1, 0);
                break;
            case 78:
                PushDataY(0, 5, 5, 4);
                PushDataZ(0, 5, 5, 4);
                PushDataY(0, 4, 1, 3);
                PushDataZ(2, 5, 1, 3);
                PushDataY(0, 2, 3, 1);
                PushDataX(2, 4, 1, 1);
                PushDataY(0, 1, 0, 0);
                break;
            case 79:
                // A tiered wall along x at z 5 (x 0 to 5 on the floor, 1 to 4 at height 1, 2 to 3
                // at height 2), a matching tiered ridge along z at x 0, and two columns at z 0: x
                // 3 up to height 2 and x 5 up to height 3.
                PushDataX(0, 5, 0, 5);
                PushDataX(1, 4, 1, 5);
                PushDataX(2, 3, 2, 5);
                PushDataZ(0, 3, 0, 0);
                PushDataZ(1, 3, 0, 1);
                PushDataZ(2, 2, 0, 2);
                PushDataY(0, 2, 3, 0);
                PushDataY(0, 3, 5, 0);
                break;
            case 80:
                PushDataX(0, 5, 0, 3);
                PushDataX(0, 5, 5, 4);
                PushDataY(0, 4, 3, 3);
                PushDataY(0, 3, 0, 3);
                PushDataZ(0, 4, 0, 2);
                PushDataZ(1, 3, 3, 3);
                break;
            case 81:
                PushDataY(0, 4, 0, 3);
                PushDataZ(1, 5, 0, 2);
                PushDataY(1, 3, 0, 5);
                PushDataY(3, 5, 0, 5);
                PushDataY(0, 5, 0, 5);
                PushDataZ(0, 4, 5, 3);
                PushDataY(1, 3, 5, 4);
                PushDataY(1, 4, 5, 2);
                PushDataY(0, 4, 5, 0);
                PushData(1, 0, 0);
                break;
            case 82:
                PushDataZ(0, 5, 0, 0);
                PushDataZ(1, 5, 5, 0);
                PushDataZ(1, 5, 1, 5);
                PushDataZ(0, 3, 5, 4);
                PushDataX(0, 5, 0, 2);
                PushDataX(0, 5, 0, 5);
                PushDataY(0, 5, 1, 5);
                PushDataY(0, 5, 5, 1);
                break;
            case 83:
                PushDataZ(2, 2, 0, 0);
                PushDataZ(0, 4, 1, 0);
                PushDataZ(1, 4, 2, 0);
                PushDataZ(1, 4, 3, 0);
                PushDataZ(1, 2, 4, 0);
                PushDataZ(0, 2, 5, 0);
                PushDataY(0, 2, 5, 0);
                PushDataY(0, 1, 5, 2);
                PushDataY(3, 5, 1, 5);
                PushDataY(0, 4, 3, 5);
                PushDataY(2, 3, 5, 5);
                PushDataX(1, 5, 3, 5);
                break;
            case 84:
                PushDataZ(0, 5, 0, 1);
                PushDataZ(1, 5, 4, 0);
                PushDataZ(1, 5, 1, 5);
                PushDataZ(0, 3, 5, 4);
                PushDataX(0, 5, 0, 3);
                PushDataX(0, 5, 0, 5);
                PushDataY(0, 4, 1, 5);
                PushDataY(1, 5, 5, 1);
                break;
            case 85:
                PushDataZ(2, 2, 0, 1);
                PushDataZ(0, 3, 1, 0);
                PushDataZ(0, 3, 3, 0);
                PushDataZ(0, 2, 5, 0);
                PushDataY(0, 2, 5, 0);
                PushDataY(0, 1, 5, 2);
                PushDataY(3, 5, 1, 5);
                PushDataY(0, 4, 3, 5);
                PushDataY(2, 3, 5, 5);
                PushDataX(1, 5, 3, 5);
                break;
            case 86:
                PushDataY(0, 5, 0, 5);
                PushDataX(0, 5, 5, 5);
                PushDataY(0, 5, 5, 3);
                PushDataX(2, 5, 4, 3);
                PushDataZ(0, 2, 4, 4);
                PushDataY(2, 4, 4, 0);
                PushDataY(0, 3, 0, 1);
                PushDataX(0, 1, 2, 1);
                break;
            case 87:
                PushDataY(0, 4, 0, 2);
                PushDataZ(1, 3, 0, 2);
                PushDataY(1, 3, 0, 5);
                PushDataY(3, 5, 0, 5);
                PushDataY(1, 5, 0, 4);
                PushDataZ(0, 5, 5, 3);
                PushDataY(2, 4, 5, 5);
                PushDataY(1, 5, 5, 2);
                PushDataY(0, 4, 5, 0);
                PushData(1, 0, 0);
                PushData(0, 1, 0);
                PushData(2, 1, 0);
                break;
            case 88:
                PushDataZ(1, 5, 0, 0);
                PushDataZ(1, 5, 0, 1);
                PushDataY(0, 5, 0, 5);
                PushDataX(0, 4, 5, 5);
                PushData(2, 0, 1);
                PushDataX(1, 3, 1, 1);
                PushDataX(1, 4, 0, 5);
                PushDataZ(1, 5, 4, 0);
                PushDataZ(0, 1, 5, 0);
                PushDataZ(2, 5, 5, 1);
                PushDataY(1, 4, 5, 1);
                PushDataZ(3, 4, 5, 2);
                break;
            case 89:
                PushDataZ(0, 5, 0, 0);
                PushDataY(1, 3, 0, 5);
                PushDataY(1, 2, 5, 0);
                PushData(5, 1, 3);
                PushDataY(0, 5, 5, 5);
                PushDataZ(0, 5, 5, 0);
                PushDataZ(1, 5, 5, 5);
                PushDataX(2, 5, 5, 5);
                PushDataX(0, 5, 0, 5);
                PushDataX(0, 5, 0, 4);
                PushDataX(0, 5, 0, 0);
                break;
            case 90:
                PushDataZ(1, 5, 0, 0);
                PushDataY(0, 5, 0, 5);
                PushDataZ(3, 5, 3, 0);
                PushDataZ(0, 5, 4, 0);
                PushDataX(0, 4, 0, 5);
                PushDataY(0, 3, 4, 3);
                PushDataZ(3, 5, 4, 3);
                PushDataZ(1, 3, 5, 3);
                PushDataY(2, 4, 5, 1);
                break;
            case 91:
                PushDataY(0, 4, 0, 5);
                PushDataX(0, 2, 4, 5);
                PushDataX(0, 4, 0, 4);
                PushDataXYZ(3, 4, 0, 3, 4, 4);
                PushData(4, 4, 4);
                PushDataXYZ(1, 4, 0, 3, 3, 3);
                PushDataXYZ(1, 4, 0, 2, 2, 2);
                PushDataXYZ(1, 3, 2, 3, 1, 1);
                PushDataX(1, 5, 0, 1);
                PushDataY(0, 5, 5, 0);
                PushDataZ(0, 3, 5, 5);
                break;
            default:
                // Two six-cube columns, at x 5, z 5 and at x 4, z 3. At height 4 each is joined by
                // a row running along z from 0, reaching z 5 at x 5 and z 3 at x 4.
                PushDataY(0, 5, 5, 5);
                PushDataZ(0, 5, 5, 4);
                PushDataY(0, 5, 4, 3);
                PushDataZ(0, 3, 4, 4);
                break;
        }
    }
    //マップ生成
    private void MakeMapdata(int passId)
    {
        // Reads the board edge length, so the candidate pool below covers every cell of a GridMaxX
        // cube.
        int boardMax = ProjektMetrics.GridMaxX;

        //パズルの配置候補
        int all = boardMax * boardMax * boardMax;
        // With GridMaxX 6 this is 216 flags, one per cell; a GridMaxX of 0 gives an empty array.
        bool[] numbers = new bool[all];

        //配置する数
        int setNum = 30;
        // Caps the count at the pool size: GridMaxX 3 gives 27 cells, so setNum drops from 30 to
        // 27 and every flag becomes true.
        setNum = Mathf.Min(all, setNum);

        //bool配列を作る
        for (int i = 0; i < all; i++)
        {
            // The first setNum flags become true and the rest false, so numbers holds exactly
            // min(30, all) true values, all at the front.
            if (i < setNum)
            {
                numbers[i] = true;
            }
            else
            {
                numbers[i] = false;
            }
        }

        //シャッフルする
        ShuffleArray(numbers, passId);
        // ShuffleArray, just before this, reseeds UnityEngine.Random with passId, and the same
        // passId picks the layout, so a given id always yields the same cubes appended in the same
        // order.
        PushDataByMode(passId);
    }
}
