/*
 * Drives the example scene end to end with taps, drags and button presses, then checks panels,
 * grid marks, cubes and stored settings. Each test gets its own temp file: the constructor names
 * it in PLAYERPREFS_FILE and Dispose deletes it. Play loads the scene, presses begin and then a
 * level button. Tap turns a cell into a one-point drag at its position, and Solve marks exactly
 * the front and side view cells of the cubes shown. Tests change settings mid-run with
 * PlayerPrefs.SetInt and then press back and begin so the level list shows the change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test plays the example's scene with taps and presses, from a fresh settings file.
/// </summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// xUnit builds one instance per test, so each test gets a new empty temp file and sees no
    /// saved levels or vibration setting from another test.
    /// </summary>
    readonly string prefsFile = Path.GetTempFileName();

    public GameTests()
    {
        // The constructor runs before the test body, so the variable is set before any scene
        // loads.
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
    }

    public void Dispose()
    {
        File.Delete(prefsFile);
    }

    /// <summary>
    /// The scene stays on whatever the level button leads to, so a locked level leaves the level
    /// list up.
    /// </summary>
    static ExampleScene Play(string level)
    {
        var scene = ExampleScene.Load();
        scene.Press("begin");
        scene.PressLevel(level);
        return scene;
    }

    static void Tap(TouchCell cell, ExampleScene scene)
    {
        // A drag with a single position is a tap: one touch at the cell's position, which toggles
        // that cell.
        scene.Drag(cell.transform.position);
    }

    static List<string> OpenLevels(ExampleScene scene)
    {
        // Each open cell's label is read from its child named Text, in the order the level list
        // returns.
        return scene.LevelCells().FindAll(c => c.GetComponent<UnityEngine.UI.Button>().interactable)
            .ConvertAll(c => c.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text);
    }

    static int Marks(ExampleScene scene)
    {
        int marks = 0;
        foreach (string side in new[] { "left", "right" })
        {
            foreach (TouchCell cell in scene.Grid(side))
            {
                marks += cell.IsSelected ? 1 : 0;
            }
        }
        return marks;
    }

    /// <summary>
    /// Marks the front view (row 5 - y, column x) and the side view (row 5 - y, column 5 - z) of
    /// the cubes shown.
    /// </summary>
    static void Solve(ExampleScene scene)
    {
        // A set is used because two cubes can share a view cell, and a second tap would toggle it
        // off again; cubes (0,0,0) and (0,0,3) both need left[5,0].
        var cells = new HashSet<TouchCell>();
        foreach (Vector3 cube in scene.Cubes())
        {
            cells.Add(scene.Grid("left")[5 - (int)cube.y, (int)cube.x]);
            // For example, cube (0,0,0) maps to left[5,0] and right[5,5].
            cells.Add(scene.Grid("right")[5 - (int)cube.y, 5 - (int)cube.z]);
        }
        foreach (TouchCell cell in cells)
        {
            Tap(cell, scene);
        }
    }

    [Fact]
    public void StartShowsTheMainPanelOnly()
    {
        var scene = ExampleScene.Load();
        Assert.True(scene.Panel("Panel_main").activeSelf);
        Assert.False(scene.Panel("Panel_pass").activeSelf);
        Assert.False(scene.Panel("Panel_paly").activeSelf);
        Assert.False(scene.Panel("Panel_result").activeSelf);
        Assert.False(scene.uiControl.gridCells.gameObject.activeSelf);
    }

    [Fact]
    public void LevelListOpensUpToOneAfterTheHighestSolved()
    {
        var scene = ExampleScene.Load();
        scene.Press("begin");
        // There are 92 level buttons, but with no stored CompletePoints only level 1 accepts
        // clicks.
        Assert.Equal(92, scene.LevelCells().Count);
        Assert.Equal(new[] { "1" }, OpenLevels(scene));
        // The stored 4 opens six levels, and the win test stores 0 for level 1 and then finds two
        // open, so the value acts as the zero-based index of the highest solved level.
        PlayerPrefs.SetInt("CompletePoints", 4);
        scene.Press("back");
        scene.Press("begin");
        Assert.Equal(new[] { "1", "2", "3", "4", "5", "6" }, OpenLevels(scene));
    }

    [Fact]
    public void PlayingALevelShowsItsCubesOnClearedGridsAndALockedLevelStaysShut()
    {
        // Level 2 is still locked, so pressing it leaves the level list up.
        var scene = Play("2");
        Assert.True(scene.Panel("Panel_pass").activeSelf);
        Assert.False(scene.Panel("Panel_paly").activeSelf);

        scene.PressLevel("1");
        // This mark must not survive leaving and re-entering the level; the asserts below expect
        // zero marks.
        Tap(scene.Grid("left")[0, 0], scene);
        scene.Press("back");
        scene.PressLevel("1");
        Assert.True(scene.Panel("Panel_paly").activeSelf);
        Assert.Equal("1/92", scene.uiControl.passIdText.text);
        Assert.Equal(new[] { new Vector3(0, 0, 0) }, scene.Cubes());
        Assert.Equal(0, Marks(scene));
    }

    [Fact]
    public void ATapTogglesTheCellUnderItAndADragTogglesEachCellOnce()
    {
        var scene = Play("1");
        TouchCell[,] left = scene.Grid("left");
        TouchCell[,] right = scene.Grid("right");
        Tap(right[2, 3], scene);
        Assert.True(right[2, 3].IsSelected);
        Assert.Equal(1, Marks(scene));
        Tap(right[2, 3], scene);
        Assert.Equal(0, Marks(scene));

        // A touch at (700, 100), then a frame with two fingers down on two cells, then an empty
        // frame: none of this marks a cell.
        scene.Drag(new Vector2(700, 100));
        Engine.RunFrame(new Touch { position = left[0, 0].transform.position, phase = TouchPhase.Began },
            new Touch { position = left[0, 1].transform.position, phase = TouchPhase.Began });
        Engine.RunFrame();
        Assert.Equal(0, Marks(scene));

        // The second point stays inside left[3,1], so that cell toggles once, not twice; the drag
        // then reaches two more cells, for three marks.
        scene.Drag(left[3, 1].transform.position, left[3, 1].transform.position + new Vector3(5, 5, 0),
            left[3, 2].transform.position, left[4, 2].transform.position);
        Assert.True(left[3, 1].IsSelected && left[3, 2].IsSelected && left[4, 2].IsSelected);
        Assert.Equal(3, Marks(scene));
    }

    [Fact]
    public void MatchingBothViewsExactlyWinsAndStoresTheHighestLevel()
    {
        var scene = Play("1");
        TouchCell[,] left = scene.Grid("left");
        // left[5,1] is not in level 1's views (its one cube gives left[5,0] and right[5,5]), so
        // while it is marked, Solve alone must not win.
        Tap(left[5, 1], scene);
        Solve(scene);
        Assert.False(scene.Panel("Panel_result").activeSelf);
        Tap(left[5, 1], scene);
        Assert.True(scene.Panel("Panel_result").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("CompletePoints", -1));

        // The next button lies over this cell.
        Tap(left[1, 5], scene);
        // A touch over an active button does not reach the grid, so the cell stays unmarked.
        Assert.False(left[1, 5].IsSelected);

        scene.Press("back");
        Assert.Equal(new[] { "1", "2" }, OpenLevels(scene));

        // Winning a lower level later must not lower the stored 5.
        PlayerPrefs.SetInt("CompletePoints", 5);
        scene.PressLevel("1");
        Solve(scene);
        Assert.True(scene.Panel("Panel_result").activeSelf);
        Assert.Equal(5, PlayerPrefs.GetInt("CompletePoints", -1));
    }

    [Fact]
    public void ResultPanelButtons()
    {
        var scene = Play("1");
        Solve(scene);
        scene.Press("retry");
        Assert.False(scene.Panel("Panel_result").activeSelf);
        Assert.Equal(0, Marks(scene));

        Solve(scene);
        Assert.False(scene.uiControl.helpText.activeSelf);
        // Next moves on to level 2, whose one cube is (5,0,0).
        scene.Press("next");
        Assert.Equal("2/92", scene.uiControl.passIdText.text);
        Assert.Equal(new[] { new Vector3(5, 0, 0) }, scene.Cubes());

        Solve(scene);
        // By the rule above, 90 is level 91, so levels up to 92 open.
        PlayerPrefs.SetInt("CompletePoints", 90);
        scene.Press("back");
        Assert.True(scene.Panel("Panel_pass").activeSelf);

        scene.PressLevel("31");
        Solve(scene);
        Assert.True(scene.Panel("Panel_result").activeSelf);
        // wiexin stays hidden after level 31, but helpText, wiexin and zhifubao all show after
        // winning level 32.
        Assert.False(scene.uiControl.wiexin.activeSelf);
        scene.Press("back");
        scene.PressLevel("32");
        Solve(scene);
        Assert.True(scene.uiControl.helpText.activeSelf && scene.uiControl.wiexin.activeSelf && scene.uiControl.zhifubao.activeSelf);

        scene.Press("back");
        scene.PressLevel("92");
        Solve(scene);
        // On the last level, next is not interactable, so pressing it changes nothing and the
        // counter stays at 92/92.
        Assert.False(scene.uiControl.nextButton.interactable);
        scene.Press("next");
        Assert.True(scene.Panel("Panel_result").activeSelf);
        Assert.Equal("92/92", scene.uiControl.passIdText.text);
    }

    [Fact]
    public void TheVibrationSettingFlipsAndSurvivesARestart()
    {
        var scene = ExampleScene.Load();
        Assert.False(scene.uiControl.notVibrateImg.gameObject.activeSelf);
        // IsVibrate counts as 1 when it was never set; one press stores 0 and shows the off image.
        scene.Press("vibrate");
        Assert.Equal(0, PlayerPrefs.GetInt("IsVibrate", 1));
        Assert.True(scene.uiControl.notVibrateImg.gameObject.activeSelf);

        // A fresh scene load reads the stored 0 and starts with the off image showing.
        scene = ExampleScene.Load();
        Assert.True(scene.uiControl.notVibrateImg.gameObject.activeSelf);
        scene.Press("vibrate");
        Assert.Equal(1, PlayerPrefs.GetInt("IsVibrate", 1));
        Assert.False(scene.uiControl.notVibrateImg.gameObject.activeSelf);
    }

    [Fact]
    public void ATapOnACellVibratesOnlyWhileVibrationIsOn()
    {
        var scene = Play("1");
        // The vibration count is a shared static, so it is reset before counting.
        Handheld.vibrations = 0;
        Tap(scene.Grid("left")[0, 0], scene);
        Assert.Equal(1, Handheld.vibrations);

        scene.Press("back");
        scene.Press("back");
        // Back twice leaves play and the level list before turning vibration off; the later tap
        // must then leave the count at 1.
        scene.Press("vibrate");
        scene.Press("begin");
        scene.PressLevel("1");
        Tap(scene.Grid("left")[0, 0], scene);
        Assert.Equal(1, Handheld.vibrations);
    }

    [Fact]
    public void GridCellsKeepsOneFloorReplacesTheCubesAndClampsToTheEdge()
    {
        var scene = Play("1");
        Solve(scene);
        scene.Press("next");
        Transform grid = scene.uiControl.gridCells.transform;
        Assert.Equal(new[] { new Vector3(5, 0, 0) }, scene.Cubes());
        // 36 floor children plus level 2's single cube: the floor was kept and level 1's cube was
        // removed.
        Assert.Equal(36 + 1, grid.childCount);

        // AddOneCell is private, so it is called by reflection; the out-of-range arguments (7, -1,
        // 9) come back as X 5, Y 5, Z 0.
        typeof(GridCells).GetMethod("AddOneCell", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(scene.uiControl.gridCells, new object[] { 7, -1, 9 });
        MapCellInfo added = scene.uiControl.gridCells.mapCellInfoList[1];
        Assert.Equal((5, 5, 0), (added.X, added.Y, added.Z));
        Assert.Equal(new Vector3(5, 5, 0), scene.Cubes()[1]);

        // Level 73 lays its floor layer once, then two walls on it and one cube more.
        PlayerPrefs.SetInt("CompletePoints", 71);
        // The stored 71 opens levels up to 73 (71 + 2), so level 73 can start.
        scene.Press("back");
        scene.PressLevel("73");
        Assert.Equal(36 + 18 + 30 + 1, scene.Cubes().Count);
    }
}
