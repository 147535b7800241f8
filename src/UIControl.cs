/*
 * Runs the game UI. SetGameState switches between the main, level-list, play and result panels. At
 * Start it builds two 6x6 TouchCell grids and 92 level buttons. Touches toggle cells, and then
 * CheckIsWin compares the selections with projections of gridCells.mapCellInfoList: X-Y onto the
 * left grid and Z-Y onto the right. The highest completed level and the vibrate setting persist in
 * PlayerPrefs. Awake finds the panels and allocates the arrays before Start fills them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIControl : MonoBehaviour
{
    /// <summary>
    /// These prefabs are cloned by InitTouchCell and InitScrollUI.
    /// </summary>
    public TouchCell leftTouchCellPerfab;
    public TouchCell rightTouchCellPerfab;
    public Passcell scrollCellPerfab;

    public GridCells gridCells;
    public Button nextButton;
    public Text passIdText;
    public Button vibrateButton;
    public Image notVibrateImg;

    /// <summary>
    /// The scene cells serve as layout anchors: the left one becomes grid slot [0,0] and the right
    /// one slot [0,5].
    /// </summary>
    private TouchCell leftTouchCell;
    private TouchCell rightTouchCell;
    /// <summary>
    /// Indexed [row, col] and filled by InitTouchCell. The hit-test, reset and win loops assume
    /// that every slot is non-null.
    /// </summary>
    private TouchCell[,] leftTouchCellArr;
    private TouchCell[,] rightTouchCellArr;

    public GameObject wiexin;
    public GameObject zhifubao;
    public GameObject helpText;

    enum GameState
    {
        GameState_mainUI,
        GameState_scrollUI,
        GameState_playUI,
        GameState_resultUI
    }

    GameObject mainUI;
    GameObject passUI;
    ScrollRect passScroll;

    GameObject playUI;

    GameObject gameResultUI;
    /// <summary>
    /// Zero-based id of the level being played; the UI shows it plus one.
    /// </summary>
    int curPassId;

    List<Passcell> passCellList;

    bool adsIsReady = false;

    private int havePalyPassNum;

    void UpdateHelpState()
    {
        // The help objects appear on the result screen only for level ids 31 and up.
        if (curPassId < 31)
        {
            wiexin.SetActive(false);
            zhifubao.SetActive(false);
            helpText.SetActive(false);
        }
        else
        {
            wiexin.SetActive(true);
            zhifubao.SetActive(true);
            helpText.SetActive(true);
        }
    }

    void Awake()
    {
        // Each child name must match exactly. Find returns null otherwise, and reading .gameObject
        // then throws.
        mainUI = transform.Find("Panel_main").gameObject;

        passUI = transform.Find("Panel_pass").gameObject;
        passScroll = passUI.transform.Find("Scroll View_list").GetComponent<ScrollRect>();

        playUI = transform.Find("Panel_paly").gameObject;

        gameResultUI = transform.Find("Panel_result").gameObject;

        leftTouchCell = playUI.transform.Find("left").GetComponent<TouchCell>();
        rightTouchCell = playUI.transform.Find("right").GetComponent<TouchCell>();

        leftTouchCellArr = new TouchCell[ProjektMetrics.GridMaxRow, ProjektMetrics.GridMaxCol];
        rightTouchCellArr = new TouchCell[ProjektMetrics.GridMaxRow, ProjektMetrics.GridMaxCol];

        passCellList = new List<Passcell>();

        curPassId = 0;
    }

    void Update()
    {
        if (playUI.activeSelf)
        {
            // Only single-finger input is handled. With two or more fingers nothing happens, not
            // even the reset of curTouchCell.
            if (Input.touchCount == 1)
            {
                var touch = Input.touches[0];
                if (touch.phase == TouchPhase.Began)
                {
                    // Began and Moved both hit-test, so dragging a finger across the grid toggles
                    // each cell it enters.
                    HandleInput(touch.position);
                    Debug.Log("begin");

                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    HandleInput(touch.position);
                    Debug.Log("mkove");
                }
                else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    Debug.Log("end");

                    // Clearing this lets the next touch toggle the same cell again.
                    curTouchCell = null;
                }
            }
        }
    }

    /// <summary>
    /// Tests the point against each cell's PolygonCollider2D, left grid first, and returns the
    /// first hit or null. Every cell must have that collider.
    /// </summary>
    TouchCell GetTouchCell(Vector3 touchPos)
    {
        for (int i = 0; i < leftTouchCellArr.GetLength(0); i++)
        {
            for (int j = 0; j < leftTouchCellArr.GetLength(1); j++)
            {
                TouchCell cell = leftTouchCellArr[i, j];

                PolygonCollider2D cellCollider = cell.GetComponent<PolygonCollider2D>();

                if (cellCollider.OverlapPoint(touchPos))
                {
                    return cell;
                }
            }
        }

        for (int i = 0; i < rightTouchCellArr.GetLength(0); i++)
        {
            for (int j = 0; j < rightTouchCellArr.GetLength(1); j++)
            {
                TouchCell cell = rightTouchCellArr[i, j];

                PolygonCollider2D cellCollider = cell.GetComponent<PolygonCollider2D>();

                if (cellCollider.OverlapPoint(touchPos))
                {
                    return cell;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// The last cell hit during the current touch. It stops a resting or moving finger from
    /// toggling the same cell on every frame.
    /// </summary>
    TouchCell curTouchCell = null;


    void HandleInput(Vector3 touchPos)
    {
        TouchCell hitCell = GetTouchCell(touchPos);

        // Unity's bool conversion of hitCell is false for null or destroyed objects.
        if (hitCell && curTouchCell != hitCell)
        {
            curTouchCell = hitCell;
            TouchCellCallBack(hitCell);
            Debug.Log("hitCell index = " + hitCell.Row + "," + hitCell.Col);
        }
    }

    void TouchCellCallBack(TouchCell hitCell)
    {
        // When EventSystem reports the finger over a UI element, the toggle is skipped.
        // curTouchCell was already set, though, so that cell is not retried until the finger
        // reaches another cell or lifts.
        if (EventSystem.current.IsPointerOverGameObject(Input.touches[0].fingerId))
        {
            Debug.Log("hitCell 0 ");

        }
        else
        {
            // HandleInput passes only non-null cells, so the else branch just logs.
            if (hitCell != null)
            {
                hitCell.TouchCellEvent();
                VibratePhoneEvent();
                Debug.Log("hitCell 1 ");
            }
            else
            {
                Debug.Log("hitCell 2 ");
            }
        }
    }

    void ShowAdds()
    {

    }

    private bool isHavePopScore = true;

    /// <summary>
    /// Clears the selection of every cell in one grid.
    /// </summary>
    void ResetTouchCellArr(TouchCell[,] touchArr)
    {
        int row = touchArr.GetLength(0);
        int col = touchArr.GetLength(1);
        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < col; j++)
            {
                TouchCell cell = touchArr[i, j];
                cell.IsSelected = false;
            }
        }
    }

    void ResetTouchCellList()
    {
        ResetTouchCellArr(leftTouchCellArr);
        ResetTouchCellArr(rightTouchCellArr);
    }

    bool IsVibrate()
    {
        // A missing key defaults to 1, so vibration is on until it is turned off. Any nonzero
        // stored value counts as on.
        int vaule = PlayerPrefs.GetInt("IsVibrate", 1);
        bool retValue = true;
        if (vaule == 0)
        {
            retValue = false;
        }
        return retValue;
    }

    void SetIsVibrate(bool value)
    {
        if (value)
        {
            PlayerPrefs.SetInt("IsVibrate", 1);
        }
        else
        {
            PlayerPrefs.SetInt("IsVibrate", 0);
        }
        // Refreshes the icon at once so it matches the stored flag.
        UpdateVibrateState();
    }

    void UpdateVibrateState()
    {
        // The "no vibrate" image is shown while vibration is off.
        notVibrateImg.gameObject.SetActive(!IsVibrate());
    }

    public int GetCompletePoints()
    {
        // -1 means no level has been completed. SetPassCellState then gets an unlockId of 0, so
        // only the first level is open.
        return PlayerPrefs.GetInt("CompletePoints", -1);
    }

    public void CompletePoints()
    {
        // Progress only ever rises. With 5 stored, finishing level 3 leaves 5, so replaying an
        // earlier level never relocks later ones.
        if (GetCompletePoints() < curPassId)
        {
            PlayerPrefs.SetInt("CompletePoints", curPassId);
        }
    }

    void SetGameState(GameState state)
    {
        // Every state sets the active flags of all four panels and the grid object explicitly, so
        // nothing shown in an earlier state lingers.
        switch (state)
        {
            case GameState.GameState_mainUI:
                {
                    mainUI.SetActive(true);
                    passUI.SetActive(false);
                    playUI.SetActive(false);
                    gameResultUI.SetActive(false);
                    gridCells.gameObject.SetActive(false);
                }
                break;
            case GameState.GameState_scrollUI:
                {
                    mainUI.SetActive(false);
                    passUI.SetActive(true);
                    playUI.SetActive(false);
                    gameResultUI.SetActive(false);
                    gridCells.gameObject.SetActive(false);
                    // Lock states are recomputed on each visit because progress may have changed
                    // since the last one.
                    UpdateScrollCells();
                }
                break;
            case GameState.GameState_playUI:
                {
                    Debug.Log("GameState.GameState_playUI: " + curPassId);
                    mainUI.SetActive(false);
                    passUI.SetActive(false);
                    playUI.SetActive(true);
                    gameResultUI.SetActive(false);
                    // Selections are cleared before CreateNewData loads the level, so the previous
                    // level's picks do not carry over.
                    ResetTouchCellList();
                    gridCells.gameObject.SetActive(true);
                    gridCells.CreateNewData(curPassId);
                }
                break;
            case GameState.GameState_resultUI:
                {
                    mainUI.SetActive(false);
                    passUI.SetActive(false);
                    // playUI stays active so the solved grid remains visible behind the result
                    // panel.
                    playUI.SetActive(true);
                    gameResultUI.SetActive(true);
                    gridCells.gameObject.SetActive(true);
                    // The next button is disabled on the last level, id 91.
                    if (IsHaveNextPass())
                    {
                        nextButton.interactable = true;
                    }
                    else
                    {
                        nextButton.interactable = false;
                    }

                    UpdateHelpState();
                }
                break;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Order matters. The cell arrays and pass buttons must exist before MainUI and any later
        // state change or hit-test uses them.
        InitTouchCell();
        InitScrollUI();
        MainUI();
        UpdateVibrateState();
    }


    Passcell GetCell(int index)
    {
        // Clones a level button into the scroll content.
        Passcell cell = GameObject.Instantiate(scrollCellPerfab);
        cell.transform.SetParent(passScroll.content.transform);
        // SetParent keeps the world transform by default, which can change the local scale under a
        // scaled canvas, so the scale is reset to 1 here.
        cell.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        cell.uiControl = this;

        return cell;
    }

    void SetPassCellState(Passcell cell, int passId)
    {
        int curPoints = GetCompletePoints();

        bool isUnLock = false;

        // Every level up to one past the highest completed id is unlocked. The first two branches
        // together mean passId <= unlockId. For example, stored progress 4 gives unlockId 5, so
        // ids 0..5 are open and 6 onward are locked.
        int unlockId = curPoints + 1;

        if (passId < unlockId)
        {
            isUnLock = true;
        }
        else if (passId == unlockId)
        {
            isUnLock = true;
        }
        else
        {
            isUnLock = false;
        }

        cell.SetPassCellInfo(passId, isUnLock);
    }

    void InitScrollUI()
    {
        for (int i = 0; i < ProjektMetrics.TotalPassSize; i++)
        {
            Passcell cell = GetCell(i);
            SetPassCellState(cell, i);
            passCellList.Add(cell);
        }
    }

    void UpdateScrollCells()
    {
        int index = 0;
        // This relies on passCellList order matching the level ids, which holds because
        // InitScrollUI added the buttons in id order.
        foreach (var cell in passCellList)
        {
            SetPassCellState(cell, index);
            index += 1;
        }
    }
    public void MainUI()
    {
        SetGameState(GameState.GameState_mainUI);
    }

    public void BeginGame()
    {
        SetGameState(GameState.GameState_scrollUI);
    }

    public void ShowPass()
    {
        SetGameState(GameState.GameState_scrollUI);
    }

    public void SelPass()
    {
    }

    public void PlayGame(int pass)
    {
        curPassId = pass;

        // For example, pass 0 shows "1/92".
        string passStr = (curPassId + 1).ToString() + "/" + ProjektMetrics.TotalPassSize.ToString();
        passIdText.text = passStr;

        // The play state resets the grids and loads this level's data.
        SetGameState(GameState.GameState_playUI);
    }

    public void ShowGameResultUI()
    {
        SetGameState(GameState.GameState_resultUI);
        // The counter is incremented after the state switch and is only written here.
        havePalyPassNum += 1;
    }

    public void BackScroViewUI()
    {
        ShowPass();
    }

    public void ResetPlayUI()
    {
        // Restarts the same level by reloading it through PlayGame.
        PlayGame(curPassId);
    }

    public void NextPass()
    {
        if (IsHaveNextPass())
        {
            PlayGame(curPassId + 1);
        }
    }

    bool IsHaveNextPass()
    {
        int nextPass = curPassId + 1;
        // True while curPassId + 1 < 92, so level 91 has no next level.
        if (ProjektMetrics.TotalPassSize <= nextPass)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// TouchCell calls this after each toggle. On a win, progress is stored before the result panel
    /// opens, so the level list reflects the new unlock.
    /// </summary>
    public void TouchCellTouchEvent()
    {
        if (CheckIsWin())
        {
            CompletePoints();
            ShowGameResultUI();
        }
    }

    void ShowProjekt()
    {
        // Writes the solution projections straight into the cell selections, using the same
        // mapping as CheckIsWin.
        var cellInfos = gridCells.mapCellInfoList;

        bool[,] leftPos = new bool[ProjektMetrics.GridMaxRow, ProjektMetrics.GridMaxCol];
        bool[,] rightPos = new bool[ProjektMetrics.GridMaxRow, ProjektMetrics.GridMaxCol];

        for (int i = 0; i < leftPos.GetLength(0); i++)
        {
            for (int j = 0; j < leftPos.GetLength(1); j++)
            {
                leftPos[i, j] = false;
            }
        }

        for (int i = 0; i < rightPos.GetLength(0); i++)
        {
            for (int j = 0; j < rightPos.GetLength(1); j++)
            {
                rightPos[i, j] = false;
            }
        }

        // Row = 5 - Y, so Y = 0 lands on the bottom row. The left column is X and the right column
        // is 5 - Z. For example, X=2, Y=0, Z=1 marks left [5,2] and right [5,4]. Cells that share
        // a projection set the same flag, and a coordinate outside 0..5 throws
        // IndexOutOfRangeException.
        foreach (var cellInfo in cellInfos)
        {
            // x y z
            int row_left = (ProjektMetrics.GridMaxY - 1) - cellInfo.Y;
            int col_left = cellInfo.X;
            int row_right = (ProjektMetrics.GridMaxY - 1) - cellInfo.Y;
            int col_right = (ProjektMetrics.GridMaxZ - 1) - cellInfo.Z;
            leftPos[row_left, col_left] = true;
            rightPos[row_right, col_right] = true;
        }

        for (int i = 0; i < leftPos.GetLength(0); i++)
        {
            for (int j = 0; j < leftPos.GetLength(1); j++)
            {
                TouchCell cell = leftTouchCellArr[i, j];
                cell.IsSelected = leftPos[i, j];
            }
        }

        for (int i = 0; i < rightPos.GetLength(0); i++)
        {
            for (int j = 0; j < rightPos.GetLength(1); j++)
            {
                TouchCell cell = rightTouchCellArr[i, j];
                cell.IsSelected = rightPos[i, j];
            }
        }
    }

    bool CheckIsWin()
    {
        // A win requires every cell on both grids to match exactly, so a missing or an extra
        // selection fails. The projections are rebuilt on every call.
        var cellInfos = gridCells.mapCellInfoList;

        bool[,] leftPos = new bool[ProjektMetrics.GridMaxRow, ProjektMetrics.GridMaxCol];
        bool[,] rightPos = new bool[ProjektMetrics.GridMaxRow, ProjektMetrics.GridMaxCol];

        for (int i = 0; i < leftPos.GetLength(0); i++)
        {
            for (int j = 0; j < leftPos.GetLength(1); j++)
            {
                leftPos[i, j] = false;
            }
        }

        for (int i = 0; i < rightPos.GetLength(0); i++)
        {
            for (int j = 0; j < rightPos.GetLength(1); j++)
            {
                rightPos[i, j] = false;
            }
        }

        foreach (var cellInfo in cellInfos)
        {
            // x y z
            int row_left = (ProjektMetrics.GridMaxY - 1) - cellInfo.Y;
            // Uses the same mapping as ShowProjekt: row 5 - Y, left column X, right column 5 - Z.
            int col_left = cellInfo.X;
            int row_right = (ProjektMetrics.GridMaxY - 1) - cellInfo.Y;
            int col_right = (ProjektMetrics.GridMaxZ - 1) - cellInfo.Z;
            leftPos[row_left, col_left] = true;
            rightPos[row_right, col_right] = true;
        }

        for (int i = 0; i < leftPos.GetLength(0); i++)
        {
            for (int j = 0; j < leftPos.GetLength(1); j++)
            {
                TouchCell cell = leftTouchCellArr[i, j];
                if (cell.IsSelected != leftPos[i, j])
                {
                    // The first mismatch ends the check early.
                    return false;
                }
            }
        }

        for (int i = 0; i < rightPos.GetLength(0); i++)
        {
            for (int j = 0; j < rightPos.GetLength(1); j++)
            {
                TouchCell cell = rightTouchCellArr[i, j];
                if (cell.IsSelected != rightPos[i, j])
                {
                    return false;
                }
            }
        }

        return true;
    }

    //初始化两个touchCell
    void InitTouchCell()
    {
        // The layout comes from the scene left cell's local position and rect size. That cell is
        // reused for slot [0,0], and clones extend right and down from it.
        Vector3 leftPos = leftTouchCell.transform.localPosition;
        Rect cellRect = leftTouchCell.GetComponent<RectTransform>().rect;
        float width = cellRect.width;
        float height = cellRect.height;

        TouchCell cell = null;

        //init Left
        for (int i = 0; i < ProjektMetrics.GridMaxY; i++)
        {
            for (int j = 0; j < ProjektMetrics.GridMaxX; j++)
            {
                // The scene cell fills [0,0]; every other slot is a new clone.
                if (i == 0 && j == 0)
                {
                    leftTouchCell.SetPosInfo(i, j);
                    leftTouchCell.IsSelected = false;
                    cell = leftTouchCell;
                }
                else
                {
                    // For example, i=1 and j=2 place the clone at leftPos plus (2*width, -height).
                    float offX = j * width;
                    float offY = -i * height;
                    Vector3 newPos = leftPos;
                    newPos.x += offX;
                    newPos.y += offY;
                    {
                        //通过预设对象创建
                        TouchCell newCell = GameObject.Instantiate(leftTouchCellPerfab);
                        //设置父对象
                        newCell.transform.SetParent(leftTouchCell.transform.parent, false);
                        // SetParent with false keeps the local values, so the local position set
                        // next is relative to the scene cell's parent.
                        newCell.transform.localPosition = newPos;

                        newCell.SetPosInfo(i, j);
                        newCell.IsSelected = false;

                        cell = newCell;
                    }
                }
                // Every cell, the scene one included, gets this reference so TouchCellEvent can
                // call back.
                cell.uiControl = this;
                leftTouchCellArr[i, j] = cell;
            }
        }

        cell = null;

        Vector3 rightPos = rightTouchCell.transform.localPosition;
        // Shifting the origin left by 5 widths makes j=5 land exactly on the scene right cell, so
        // the right grid extends leftward from it.
        rightPos.x -= 5 * width;


        //init Right
        for (int i = 0; i < ProjektMetrics.GridMaxY; i++)
        {
            for (int j = 0; j < ProjektMetrics.GridMaxX; j++)
            {
                // The scene cell fills [0,5]; every other slot is a new clone.
                if (i == 0 && j == 5)
                {
                    rightTouchCell.SetPosInfo(i, j);
                    rightTouchCell.IsSelected = false;
                    cell = rightTouchCell;
                }
                else
                {
                    float offX = j * width;
                    float offY = -i * height;
                    Vector3 newPos = rightPos;
                    newPos.x += offX;
                    newPos.y += offY;
                    {
                        //通过预设对象创建
                        TouchCell newCell = GameObject.Instantiate(rightTouchCellPerfab);
                        //设置父对象
                        newCell.transform.SetParent(rightTouchCell.transform.parent, false);
                        newCell.transform.localPosition = newPos;

                        newCell.SetPosInfo(i, j);
                        newCell.IsSelected = false;

                        cell = newCell;
                    }
                }
                cell.uiControl = this;
                rightTouchCellArr[i, j] = cell;
            }
        }
    }

    public void ScoreToAppEvent()
    {
        
    }

    public void VibratePhoneClick(int type)
    {
        // Flips the stored vibrate flag and refreshes the icon.
        SetIsVibrate(!IsVibrate());
    }

    public void VibratePhoneEvent()
    {
        // Each toggled cell calls this. It vibrates only while the stored setting is on.
        if (!IsVibrate())
        {
            return;
        }
        Handheld.Vibrate();
    }
}
