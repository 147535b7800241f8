/*
 * Builds the game's scene tree under an inactive Canvas and GridCells, wires UIControl's fields to
 * it, then activates both so that Awake runs on a finished scene, and runs the first frame. Press,
 * PressLevel and Drag act as the player, and each runs frames through Engine so the scripts' Start
 * and Update respond. Grid, Cubes and LevelCells read state back off the live objects, and Render
 * turns the panels that show into text. Each panel lookup goes through Panel, which finds panels
 * by name among the canvas's direct children.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the scene that the game's scripts look up, with no art, loads it
/// as the engine does, feeds taps and button presses, and reads the screen off the scene's objects.
/// Screen points are pixels from the bottom-left corner of a 720 by 1280 screen.
/// </summary>
public class ExampleScene
{
    /// <summary>
    /// Side in pixels of each touch cell's square; its collider corners sit at plus and minus half
    /// of it.
    /// </summary>
    public const float CellSize = 50;

    /// <summary>
    /// Sits on the Canvas object, so its transform is the canvas that Panel searches.
    /// </summary>
    public UIControl uiControl;

    /// <summary>
    /// Builds the scene, wakes it, and runs its first frame.
    /// </summary>
    public static ExampleScene Load()
    {
        // Drops the objects of any earlier Load, so a second scene doesn't leave the first one's
        // objects in Engine's list.
        Engine.Unload();
        // Children of this inactive root never wake; Instantiate copies them as active root
        // objects, and those copies wake.
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        var canvas = new GameObject("Canvas");
        // While the canvas is inactive, AddComponent's Awaken returns early, so UIControl's Awake
        // waits until its fields are set.
        canvas.SetActive(false);
        var ui = canvas.AddComponent<UIControl>();

        GameObject main = Ui("Panel_main", canvas, 0, 0, 720, 1280);
        NewButton("begin", main, 360, 640, ui.BeginGame);
        ui.vibrateButton = NewButton("vibrate", main, 360, 500, () => ui.VibratePhoneClick(0));
        // A child of the vibrate button; Render reads vibration as off while this image is active.
        ui.notVibrateImg = Ui("notVibrateImg", ui.vibrateButton.gameObject, 0, 0, 160, 60).AddComponent<Image>();

        GameObject pass = Ui("Panel_pass", canvas, 0, 0, 720, 1280);
        NewButton("back", pass, 100, 1200, ui.MainUI);
        var list = Ui("Scroll View_list", pass, 360, 600, 720, 1000).AddComponent<ScrollRect>();
        // The cast holds because Ui always adds a RectTransform, which replaces the plain
        // Transform.
        list.content = (RectTransform)Ui("Content", list.gameObject, 0, 0, 720, 1000).transform;

        GameObject play = Ui("Panel_paly", canvas, 0, 0, 720, 1280);
        NewButton("back", play, 100, 1200, ui.BackScroViewUI);
        NewButton("reset", play, 620, 1200, ui.ResetPlayUI);
        NewTouchCell("left", play, 60, 700);
        NewTouchCell("right", play, 660, 700);
        ui.passIdText = Ui("passIdText", play, 360, 1100, 200, 60).AddComponent<Text>();

        // The result panel pops up over the play panel; its next button lies over both grids.
        GameObject result = Ui("Panel_result", canvas, 0, 0, 720, 1280);
        ui.nextButton = NewButton("next", result, 360, 640, ui.NextPass);
        NewButton("retry", result, 360, 360, ui.ResetPlayUI);
        NewButton("back", result, 160, 360, ui.BackScroViewUI);
        NewButton("menu", result, 560, 360, ui.MainUI);
        ui.wiexin = Ui("wiexin", result, 160, 200, 100, 100);
        ui.zhifubao = Ui("zhifubao", result, 560, 200, 100, 100);
        ui.helpText = Ui("helpText", result, 360, 100, 600, 60);

        // Prefab touch cells sit at (0, 0) under the inactive root, so they neither wake nor show
        // among the play panel's children.
        ui.leftTouchCellPerfab = NewTouchCell("left", prefabs, 0, 0);
        ui.rightTouchCellPerfab = NewTouchCell("right", prefabs, 0, 0);
        GameObject scrollCell = Ui("scrollCell", prefabs, 0, 0, 60, 60);
        ui.scrollCellPerfab = scrollCell.AddComponent<Passcell>();
        // The listener's target is this prefab Passcell; Instantiate remaps that target, so each
        // copy's button calls its own copy's ClickEvent.
        scrollCell.AddComponent<Button>().onClick.AddListener(ui.scrollCellPerfab.ClickEvent);
        // PressLevel and Render read each level's label from this child named "Text".
        Ui("Text", scrollCell, 0, 0, 60, 60).AddComponent<Text>();

        var grid = new GameObject("GridCells");
        grid.SetActive(false);
        // GridCells stays asleep until cellPrefab and floorPerfab are set below.
        ui.gridCells = grid.AddComponent<GridCells>();
        var cube = new GameObject("Cell");
        cube.transform.SetParent(prefabs.transform, false);
        cube.AddComponent<Renderer>();
        ui.gridCells.cellPrefab = cube.AddComponent<Cell>();
        ui.gridCells.floorPerfab = new GameObject("floor");
        ui.gridCells.floorPerfab.transform.SetParent(prefabs.transform, false);
        ui.gridCells.floorPerfab.transform.localScale = new Vector3(1, 0.1f, 1);

        // The grid wakes before the canvas, so GridCells has had Awake by the time UIControl's
        // Awake runs.
        grid.SetActive(true);
        canvas.SetActive(true);
        Engine.RunFrame();
        return new ExampleScene { uiControl = ui };
    }

    static GameObject Ui(string name, GameObject parent, float x, float y, float width, float height)
    {
        var gameObject = new GameObject(name);
        var rectTransform = gameObject.AddComponent<RectTransform>();
        rectTransform.sizeDelta = new Vector2(width, height);
        rectTransform.localPosition = new Vector3(x, y, 0);
        // Parenting without keeping the world position leaves the given local position in place.
        // Panels sit at (0, 0), so a button at (360, 640) on a panel is at screen (360, 640).
        rectTransform.SetParent(parent.transform, false);
        return gameObject;
    }

    static Button NewButton(string name, GameObject parent, float x, float y, UnityAction click)
    {
        var button = Ui(name, parent, x, y, 160, 60).AddComponent<Button>();
        button.onClick.AddListener(click);
        return button;
    }

    static TouchCell NewTouchCell(string name, GameObject parent, float x, float y)
    {
        GameObject cell = Ui(name, parent, x, y, CellSize, CellSize);
        float half = CellSize / 2;
        // A square centred on the cell, so OverlapPoint hits for touches within 25 pixels of the
        // centre on each axis; the cell at (60, 700) covers x from 35 to 85.
        cell.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-half, -half), new Vector2(half, -half), new Vector2(half, half), new Vector2(-half, half) };
        Ui("Image", cell, 0, 0, CellSize, CellSize).AddComponent<Image>();
        return cell.AddComponent<TouchCell>();
    }

    public GameObject Panel(string name)
    {
        // Searches only the canvas's direct children, active or not, so panels hidden by the
        // scripts are still found.
        return uiControl.transform.Find(name).gameObject;
    }

    /// <summary>
    /// The result panel lies over the play panel, which lies over the list and the menu; Press
    /// relies on this order.
    /// </summary>
    static readonly string[] PanelsTopFirst = { "Panel_result", "Panel_paly", "Panel_pass", "Panel_main" };

    /// <summary>
    /// Presses the button of that name on the topmost panel that shows and has one, then runs a
    /// frame. False when no panel that shows has it.
    /// </summary>
    public bool Press(string name)
    {
        foreach (string panel in PanelsTopFirst)
        {
            // Find also looks in panels that are hidden; the activeSelf test decides whether the
            // button can be pressed.
            Transform button = Panel(panel).transform.Find(name);
            if (Panel(panel).activeSelf && button != null)
            {
                button.GetComponent<Button>().Click();
                Engine.RunFrame();
                // Only the first match is pressed, so a button named "back" on both the result and
                // play panels goes to the result panel.
                return true;
            }
        }
        return false;
    }

    public List<Passcell> LevelCells()
    {
        Transform content = Panel("Panel_pass").transform.Find("Scroll View_list").GetComponent<ScrollRect>().content;
        var cells = new List<Passcell>();
        for (int i = 0; i < content.childCount; i++)
        {
            // Child order is the order in which the scripts added the cells.
            cells.Add(content.GetChild(i).GetComponent<Passcell>());
        }
        return cells;
    }

    /// <summary>
    /// Presses the level list's cell with that label, then runs a frame.
    /// </summary>
    public void PressLevel(string label)
    {
        foreach (Passcell cell in LevelCells())
        {
            if (cell.transform.Find("Text").GetComponent<Text>().text == label)
            {
                // Each cell with that label is pressed, not only the first.
                cell.GetComponent<Button>().Click();
            }
        }
        // The frame runs whether or not any label matched.
        Engine.RunFrame();
    }

    /// <summary>
    /// One finger down at the first point, moved through the others a frame each, then lifted.
    /// </summary>
    public void Drag(params Vector2[] points)
    {
        for (int i = 0; i < points.Length; i++)
        {
            // The finger keeps fingerId 0. Drag(a, b) runs three frames: Began at a, Moved at b,
            // then Ended at b below; a single point gives Began and Ended.
            Engine.RunFrame(new Touch { position = points[i], phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved });
        }
        // Needs at least one point, or the index is -1.
        Engine.RunFrame(new Touch { position = points[points.Length - 1], phase = TouchPhase.Ended });
    }

    /// <summary>
    /// The touch cells of one grid ("left" or "right") by row and column.
    /// </summary>
    public TouchCell[,] Grid(string side)
    {
        var grid = new TouchCell[ProjektMetrics.GridMaxRow, ProjektMetrics.GridMaxCol];
        Transform play = Panel("Panel_paly").transform;
        for (int i = 0; i < play.childCount; i++)
        {
            TouchCell cell = play.GetChild(i).GetComponent<TouchCell>();
            // Name prefix match, so clones named "left(Clone)" count as well as the scene's own
            // "left" cell; any slot no cell claims stays null.
            if (cell != null && cell.gameObject.name.StartsWith(side))
            {
                // A later cell with the same Row and Col replaces an earlier one.
                grid[cell.Row, cell.Col] = cell;
            }
        }
        return grid;
    }

    /// <summary>
    /// The grid cells (x, y, z) of the cubes under GridCells, from their positions.
    /// </summary>
    public List<Vector3> Cubes()
    {
        var cubes = new List<Vector3>();
        Transform grid = uiControl.gridCells.transform;
        float size = ProjektMetrics.GetGridSize();
        for (int i = 0; i < grid.childCount; i++)
        {
            Vector3 p = grid.GetChild(i).localPosition;
            // Children without a Cell, such as the floor, are skipped.
            if (grid.GetChild(i).GetComponent<Cell>() != null)
            {
                // Undoes Cell.SetPosInfo, which puts the centre at index times size plus half a
                // size. With size 2, x = 3 gives 7, and 7 / 2 − 0.5 = 3; rounding absorbs float
                // error.
                cubes.Add(new Vector3(MathF.Round(p.x / size - 0.5f), MathF.Round(p.y / size - 0.5f), MathF.Round(p.z / size - 0.5f)));
            }
        }
        return cubes;
    }

    public string Render()
    {
        var screen = new StringBuilder();
        if (Panel("Panel_main").activeSelf)
        {
            screen.AppendLine("== Main menu ==");
            // The "not vibrate" image showing means vibration is off.
            screen.AppendLine("Vibration: " + (uiControl.notVibrateImg.gameObject.activeSelf ? "off" : "on"));
        }
        if (Panel("Panel_pass").activeSelf)
        {
            screen.AppendLine("== Levels (locked ones in brackets) ==");
            List<Passcell> cells = LevelCells();
            for (int i = 0; i < cells.Count; i++)
            {
                string label = cells[i].transform.Find("Text").GetComponent<Text>().text;
                // Each entry is padded to five characters: open level 7 prints "   7 " and locked
                // level 7 prints "  (7)".
                screen.Append((cells[i].GetComponent<Button>().interactable ? label + " " : "(" + label + ")").PadLeft(5));
                // Breaks after every twelfth cell and after the last one.
                screen.Append(i % 12 == 11 || i == cells.Count - 1 ? "\n" : "");
            }
        }
        if (Panel("Panel_paly").activeSelf)
        {
            screen.AppendLine("== Level " + uiControl.passIdText.text + " ==");
            screen.AppendLine("Cubes (x,y,z): " + string.Join("  ", Cubes().ConvertAll(c => c.x + "," + c.y + "," + c.z)));
            RenderGrids(screen);
        }
        if (Panel("Panel_result").activeSelf)
        {
            screen.AppendLine("== Solved ==");
            screen.AppendLine("Help: " + (uiControl.helpText.activeSelf ? "shown" : "hidden"));
        }
        foreach (string panel in PanelsTopFirst)
        {
            Transform children = Panel(panel).transform;
            // The activeSelf test makes a hidden panel list no buttons; only direct children are
            // checked, so nested buttons are skipped.
            for (int i = 0; i < children.childCount && Panel(panel).activeSelf; i++)
            {
                Button button = children.GetChild(i).GetComponent<Button>();
                if (button != null)
                {
                    Vector3 p = button.transform.position;
                    screen.Append("[" + button.gameObject.name + (button.interactable ? "" : ", disabled") + " at " + p.x + "," + p.y + "] ");
                }
            }
        }
        // The trailing blank line separates each printed screen from the next command.
        return screen.AppendLine().ToString();
    }

    /// <summary>
    /// Both grids row by row, # for a marked cell, with the screen x of each column and y of each
    /// row.
    /// </summary>
    void RenderGrids(StringBuilder screen)
    {
        TouchCell[,] left = Grid("left");
        TouchCell[,] right = Grid("right");
        // The header label " y \ x" is six characters wide, which lines it up with the row labels
        // padded to six.
        screen.Append("front view (left grid)".PadRight(34) + "side view (right grid)\n y \\ x");
        for (int col = 0; col < 2 * ProjektMetrics.GridMaxCol; col++)
        {
            // Column labels come from row 0; columns from GridMaxCol on come from the right grid,
            // after a "   |" separator.
            TouchCell cell = col < ProjektMetrics.GridMaxCol ? left[0, col] : right[0, col - ProjektMetrics.GridMaxCol];
            screen.Append((col == ProjektMetrics.GridMaxCol ? "   | " : "") + cell.transform.position.x.ToString().PadLeft(4));
        }
        screen.AppendLine();
        for (int row = 0; row < ProjektMetrics.GridMaxRow; row++)
        {
            // Each row is labelled with the screen y of its left grid's first cell.
            screen.Append(left[row, 0].transform.position.y.ToString().PadLeft(6));
            for (int col = 0; col < 2 * ProjektMetrics.GridMaxCol; col++)
            {
                TouchCell cell = col < ProjektMetrics.GridMaxCol ? left[row, col] : right[row, col - ProjektMetrics.GridMaxCol];
                // Marks are padded to four characters, the width of the x labels above them.
                screen.Append((col == ProjektMetrics.GridMaxCol ? "   | " : "") + (cell.IsSelected ? "#" : ".").PadLeft(4));
            }
            screen.AppendLine();
        }
    }
}
