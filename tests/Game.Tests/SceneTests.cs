/*
 * Runs the scene system end to end through GameMain and a recording Lua script. Each test copies
 * the sample assets into a fresh data folder, starts the game, creates and builds the scene, and
 * then acts on it: grid queries, paths, detector moves, units, triggers, touches and player
 * movement. It asserts on scene state and on the callback log, which Take drains. ResourceCache,
 * AoSceneManager and EngineLoop are shared singletons, so Start evicts the cached config and the
 * scene tests end with DestroyScene. Calls go in order: Start, then Create or Build, then frames
 * before any assertion on loaded content.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Framework;
using LuaInterface;
using UnityEngine;
using Xunit;

/// <summary>
/// The shipped sample scene (data/StreamingAssets/scene/configs/demo): an 8x8 diamond grid of
/// 1 x 0.5 cells whose top vertex is at (4, 4), so cell (r, c) is centred at
/// (4 + (r - c) / 2, 3.75 - (r + c) / 4). Row 3 is a wall but for its gap at (3, 7), which barrier
/// group 1 closes. A test's Main.lua loads the config through ResourceCache and records every
/// callback; C# hands the callbacks to the scene as a wrap would.
/// </summary>
public class SceneTests
{
    /// <summary>
    /// Relative to StreamingAssets, and also the key under which the cache and the scene manager
    /// know the config.
    /// </summary>
    private const string Config = "scene/configs/demo/demo.json";

    /// <summary>
    /// rec returns a closure that adds one space-joined entry per call. A table with x becomes
    /// "(x,y)", a number is printed with %g to six significant digits (so 0.894427, -34.3744), and
    /// the " (UnityEngine.GameObject)" suffix that tostring adds is cut, leaving names such as
    /// guard(Clone).
    /// </summary>
    private const string Recorder = @"
        log = {}
        local function rec(name)
            return function(...)
                local t = {name}
                for i = 1, select('#', ...) do
                    local v = select(i, ...)
                    if type(v) == 'table' and v.x then v = string.format('(%g,%g)', v.x, v.y) end
                    if type(v) == 'number' then v = string.format('%g', v) end
                    t[#t + 1] = (tostring(v):gsub(' %(UnityEngine%.GameObject%)', ''))
                end
                log[#log + 1] = table.concat(t, ' ')
            end
        end
        for _, name in ipairs({'NpcVisible', 'NpcCreate', 'NpcDestroy', 'MstVisible', 'MstCreate', 'MstDestroy',
                'ObjVisible', 'ObjCreate', 'ObjDestroy', 'PlayerVisible', 'PlayerCreate', 'PlayerDestroy',
                'Trigger', 'Point', 'Group', 'Select', 'FindWay', 'None', 'Moved'}) do
            _G['On' .. name] = rec(name)
        end
        function Take() local s = table.concat(log, '|'); log = {}; return s end
        function Main()
            Framework.ResourceCache.Instance:GetResource('" + Config + @"', function(res) end)
        end";

    /// <summary>
    /// CallerFilePath gives this source file's compile-time path, so the assets are found two
    /// folders up from tests/Game.Tests whatever the working directory is.
    /// </summary>
    private static string SampleAssets([CallerFilePath] string file = "")
    {
        return Path.Combine(Path.GetDirectoryName(file), "..", "..", "data", "StreamingAssets");
    }

    /// <summary>
    /// Starts with the sample assets, the config's text first replaced where one is given.
    /// </summary>
    private static GameMain Start(string configText = null, string replacement = null)
    {
        string dir = TestGame.Data("Lua/Main.lua", Recorder);
        string assets = SampleAssets();
        // Every sample file is copied under StreamingAssets with its relative path kept; the
        // folder from TestGame.Data is new each time, so File.Copy never meets an existing file.
        foreach (string file in Directory.GetFiles(assets, "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(dir, "StreamingAssets", Path.GetRelativePath(assets, file));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(file, to);
        }
        // string.Replace changes every occurrence, and a text that isn't found leaves the config
        // as it was without any error.
        if (configText != null)
        {
            string config = Path.Combine(dir, "StreamingAssets", Config);
            File.WriteAllText(config, File.ReadAllText(config).Replace(configText, replacement));
        }
        // The config that an earlier start loaded stays cached.
        ResourceCache.Instance.DestroyResource(Config);
        GameMain main = TestGame.Start(dir);
        // Three 0.1 s frames run before any test calls the recorder's Lua functions.
        Frames(3);
        return main;
    }

    private static void Frames(int count)
    {
        // Each frame is 0.1 s, so ten frames make one second of game time, which the walking test
        // relies on.
        TestGame.Frames(count, 0.1f);
    }

    private static LuaFunction F(GameMain main, string name)
    {
        return main.luaState.GetFunction(name);
    }

    private static string Take(GameMain main)
    {
        // Invoke<int, string> needs one argument, so 0 is passed; the Lua Take ignores it.
        return F(main, "Take").Invoke<int, string>(0);
    }

    /// <summary>
    /// Creates the sample scene the way Lua does, with the NPC callbacks, for a camera at z -50.
    /// </summary>
    private static WholeSceneEx Create(GameMain main)
    {
        DepthFilter.Initialize(-50f);
        AoSceneManager.CreateSceneManager();
        // Only the NPC handlers go in here; tests that need monster, object or player callbacks
        // register them after the build. The cast expects this config to give a WholeSceneEx.
        return (WholeSceneEx)AoSceneManager.Instance.CreateSceneNoLoadIfNotExists(new[] { Config },
            F(main, "OnNpcVisible"), F(main, "OnNpcCreate"), F(main, "OnNpcDestroy"), null, null);
    }

    /// <summary>
    /// The scene created and built, with the build's callbacks taken from the log.
    /// </summary>
    private static WholeSceneEx Build(GameMain main)
    {
        WholeSceneEx scene = Create(main);
        scene.BuildScene();
        // The build reports NpcCreate for the config's NPC 1001, and draining it here leaves each
        // test's log empty.
        Take(main);
        return scene;
    }

    /// <summary>
    /// A detector as tall as the map (it also reaches the object tree's box above it), at x.
    /// </summary>
    private static GameObject Detector(WholeScene scene, float x, float width)
    {
        GameObject detector = new GameObject("detector");
        detector.transform.position = new Vector3(x, 2.5f);
        // The three frames let the scene load or hide whatever the detector now reaches before the
        // caller asserts.
        scene.SetDetector(detector, width, 4f);
        Frames(3);
        return detector;
    }

    private static Vector2 Cell(int row, int col)
    {
        // For example, Cell(3, 7) = (4 + (-4) * 0.5, 3.75 - 10 * 0.25) = (2, 1.25), and Cell(0, 0)
        // = (4, 3.75).
        return new Vector2(4f + (row - col) * 0.5f, 3.75f - (row + col) * 0.25f);
    }

    [Fact]
    public void AoSceneManagerBuildsTheSampleSceneFromItsConfig()
    {
        GameMain main = Start();
        WholeSceneEx scene = Create(main);
        Assert.Equal(new[] { "scene/configs/demo/tiles/tile_0_0_p.prefab" }, scene.GetTerrainResources());
        Assert.Equal(new[] { "scene/elements/prefabs/stone_p.prefab" }, scene.GetTerrainElementsResources());
        Assert.Equal(new[] { "npc/guard.prefab", "npc/trader.prefab" }, scene.GetNpcsResources(true));
        scene.BuildScene();
        // (4, 0.75) is Cell(6, 6). The trader 1002 isn't created by the build; it appears only
        // after CreateNpc.
        Assert.Equal("NpcCreate 1001 (4,0.75) (0,1.5) SceneNpcPath[] 0 false", Take(main));
        BoxCollider ground = GameObject.Find("SceneObjectsRoot").GetComponent<BoxCollider>();
        Assert.Equal(new Vector3(4, 4, 0.5f), ground.center);
        Assert.Equal(LayerMask.NameToLayer("FindWay"), ground.gameObject.layer);
        // The manager outlives the test, so destroying the scene keeps the next test's create from
        // finding this one.
        AoSceneManager.Instance.DestroyScene();
    }

    [Fact]
    public void GridQueriesMapCellsAndPositionsBothWaysOnTheRowMajorGrid()
    {
        WholeSceneEx scene = Build(Start());
        Assert.True(scene.IsPositionReachable(Cell(0, 0).x, Cell(0, 0).y));
        // Row 3 is wall, (3, 7) is its open gap, and (-1, 2) lies left of the map's leftmost
        // vertex at x 0.
        Assert.False(scene.IsPositionReachable(Cell(3, 0).x, Cell(3, 0).y));
        Assert.True(scene.IsPositionReachable(Cell(3, 7).x, Cell(3, 7).y));
        Assert.False(scene.IsPositionReachable(-1f, 2f));
        Assert.Equal(TerrainCellType.BARRIER, scene.GetCellTypeAtPosition(Cell(3, 2).x, Cell(3, 2).y));
        Assert.Equal((TerrainCellType)0, scene.GetCellTypeAtPosition(Cell(2, 3).x, Cell(2, 3).y));

        int row, col;
        float x, y;
        scene.GetCellIndexByPositionForLua(Cell(3, 7).x, Cell(3, 7).y, out row, out col);
        Assert.Equal((3, 7), (row, col));
        scene.GetCellPositionByIndex(3, 7, out x, out y);
        Assert.Equal(Cell(3, 7), new Vector2(x, y));
        Assert.Equal(Cell(3, 7), scene.GetCellPositionByIndex(3, 7));

        // Around the wall cell (3, 3): the first free neighbour, and the free one nearest (0, 0).
        Assert.True(scene.FindNotBerrierAround(Cell(3, 3).x, Cell(3, 3).y, out x, out y));
        Assert.Equal(Cell(2, 3), new Vector2(x, y));
        Assert.True(scene.FindNotBerrierAroundNearest(Cell(0, 0).x, Cell(0, 0).y, Cell(3, 3).x, Cell(3, 3).y, out x, out y));
        Assert.Equal(Cell(2, 2), new Vector2(x, y));
        // A step off the map's left edge ends on it.
        scene.MovePosDiff(1f, 2f, -1f, 2f, 0.1f, out x, out y);
        Assert.Equal(new Vector2(0f, 2f), new Vector2(x, y));

        float w, h, maxX, maxY;
        Assert.True(scene.GetMonsterZone(1, out x, out y, out w, out h));
        // Zone 1 is (x, y, w, h) with (x, y) its centre: the random point below must lie within w
        // / 2 = 0.5 and h / 2 = 0.25 of (5.5, 2).
        Assert.Equal(new[] { 5.5f, 2f, 1f, 0.5f }, new[] { x, y, w, h });
        scene.GetRandomWalkablePosInZone(1, out x, out y);
        Assert.True(Math.Abs(x - 5.5f) <= 0.5f && Math.Abs(y - 2f) <= 0.25f && scene.IsPositionReachable(x, y));
        Assert.True(scene.GetTriggerPos(1, out x, out y) && new Vector2(x, y) == Cell(2, 2));
        Assert.True(scene.GetTransmitPointPos(2, out x, out y) && new Vector2(x, y) == Cell(7, 7));
        // (4, 2) is no cell centre: x 4 needs r = c, and y 2 needs r + c = 7.
        Assert.True(scene.GetPositionNodePos(1, out x, out y) && new Vector2(x, y) == new Vector2(4, 2));
        scene.GetCameraRange(out x, out y, out maxX, out maxY);
        // The grid's bounding box runs from the left vertex at x 0 to the right one at x 8, and
        // from the bottom vertex at y 0 to the top one at y 4.
        Assert.Equal(new[] { 0f, 0f, 8f, 4f }, new[] { x, y, maxX, maxY });
        AoSceneManager.Instance.DestroyScene();
    }

    /// <summary>
    /// The cells of a path as (row, col), checking that each is one 4-direction step from the last
    /// and free.
    /// </summary>
    private static string Steps(WholeScene scene, UnitPath path)
    {
        string cells = "";
        int lastRow = 0, lastCol = 0;
        for (int i = 0; i < path.Length; i++)
        {
            float x, y;
            int row, col;
            path.GetPathPoint(i, out x, out y);
            scene.GetCellIndexByPositionForLua(x, y, out row, out col);
            Assert.Equal(new Vector2(x, y), Cell(row, col));
            Assert.True(scene.IsPositionReachable(row, col));
            Assert.True(i == 0 || Math.Abs(row - lastRow) + Math.Abs(col - lastCol) == 1);
            cells += "(" + row + "," + col + ")";
            lastRow = row;
            lastCol = col;
        }
        return cells;
    }

    [Fact]
    public void APathGoesRoundTheWallThroughItsGapUnlessTheBarrierGroupClosesIt()
    {
        WholeSceneEx scene = Build(Start());
        Vector2 from = Cell(0, 0), to = Cell(6, 0);
        UnitPath path = scene.GetPathAgent(from.x, from.y, to.x, to.y, null).MoveNext();
        // 20 is the shortest 4-direction route: 10 steps from (0, 0) to the gap at (3, 7), then 10
        // more to (6, 0), one point per cell after the start.
        Assert.Equal(20, path.Length);
        string cells = Steps(scene, path);
        Assert.Contains("(2,7)(3,7)(4,7)", cells);
        Assert.EndsWith("(6,0)", cells);
        // Same column, no wall between: straight to the end.
        Assert.Equal("(6,0)", Steps(scene, scene.GetPathAgent(Cell(4, 0).x, Cell(4, 0).y, to.x, to.y, null).MoveNext()));
        // A point off its cell's centre is where the path ends.
        Vector2 near = to + new Vector2(0.1f, 0.05f);
        UnitPath exact = scene.GetPathAgent(Cell(4, 0).x, Cell(4, 0).y, near.x, near.y, null).MoveNext();
        float endX, endY;
        exact.GetPathPoint(exact.Length - 1, out endX, out endY);
        Assert.Equal(near, new Vector2(endX, endY));

        // With group 1 closed, the gap cell is a barrier, its neighbour (2, 7) is flagged as
        // ignored by path finding, and a Length of 0 means no path was found.
        scene.TriggerBarrierGroup(1, true);
        Assert.False(scene.IsPositionReachable(Cell(3, 7).x, Cell(3, 7).y));
        Assert.True(scene.IsIgnorePathFinding(Cell(2, 7).x, Cell(2, 7).y));
        Assert.Equal(0, scene.GetPathAgent(from.x, from.y, to.x, to.y, null).MoveNext().Length);
        // The player reaches the far side through the transmit group whose near end is at (1, 0).
        Assert.False(scene.HasPathTo(to.x, to.y));
        GameObject player = new GameObject("player");
        player.transform.position = from;
        // HasPathTo takes only the target; it turns true here once a main player standing at the
        // start has been added.
        scene.AddMainPlayerUnit(player);
        Assert.True(scene.HasPathTo(to.x, to.y));

        scene.TriggerBarrierGroup(1, false);
        Assert.False(scene.IsIgnorePathFinding(Cell(2, 7).x, Cell(2, 7).y));
        // Opening the group again brings back the same 20-point route.
        Assert.Equal(20, scene.GetPathAgent(from.x, from.y, to.x, to.y, null).MoveNext().Length);
        AoSceneManager.Instance.DestroyScene();
    }

    private static Transform Child(string name)
    {
        // Transform.Find searches only the direct children of SceneObjectsRoot, which is where the
        // loaded instances are parented.
        return GameObject.Find("SceneObjectsRoot").transform.Find(name);
    }

    [Fact]
    public void TheDetectorLoadsWhatItReachesAndHidesWhatItLeavesInDepthOrder()
    {
        GameMain main = Start();
        WholeSceneEx scene = Build(main);
        // Two cells wide: at x 7 it reaches the stone at cell (7, 0), at x 4 the guard at cell (6, 6).
        GameObject detector = Detector(scene, 7f, 2f);
        // demo(Clone) is the terrain tile. The stone sits at Cell(7, 0) = (7.5, 2), inside x 6 to
        // 8, while the guard at x 4 lies outside that range.
        Assert.True(Child("demo(Clone)").gameObject.activeSelf);
        Transform stone = Child("stone_p(Clone)");
        Assert.True(stone.gameObject.activeSelf);
        Assert.Null(GameObject.Find("NPC_1001"));

        detector.transform.position = new Vector3(4f, 2.5f);
        Frames(3);
        Assert.False(stone.gameObject.activeSelf);
        Transform guard = GameObject.Find("NPC_1001").transform;
        Assert.Equal("NpcVisible 1001 guard(Clone) true", Take(main));
        Assert.Equal(new Vector2(4f, 0.75f), (Vector2)guard.position);
        // Lower on the map is nearer the camera (at z -50): the guard is drawn over the stone.
        Assert.True(guard.position.z < stone.position.z && stone.position.z < 0f);

        detector.transform.position = new Vector3(7f, 2.5f);
        Frames(3);
        // Leaving the detector deactivates the guard without destroying it, so the kept Transform
        // is still usable.
        Assert.False(guard.gameObject.activeSelf);
        Assert.True(stone.gameObject.activeSelf);
        Assert.Equal("NpcVisible 1001 NPC_1001 false", Take(main));

        // An NPC requested where the detector reaches is shown at once.
        detector.transform.position = new Vector3(2.5f, 2.5f);
        Frames(3);
        scene.CreateNpc(1002);
        Frames(3);
        // The trader at (2.5, 2) is Cell(2, 5), inside the detector's x 1.5 to 3.5, so the same
        // frames create it and show it.
        Assert.Equal("NpcCreate 1002 (2.5,2) (0,1.5) SceneNpcPath[] 0 false|NpcVisible 1002 trader(Clone) true", Take(main));
        AoSceneManager.Instance.DestroyScene();
    }

    [Fact]
    public void NpcsMonstersObjectsAndPlayersReportCreationSightAndDestructionToLuaInOrder()
    {
        // A second trader is recorded whose trans ends after its offset (index 9), before the HUD
        // offset.
        const string trader = "[2, 5, 0, 0, 0, 1, 1, 1, 1, 1, 0, 1.5, 0]}";
        // The replacement puts the 1003 entry straight after the trader's entry, in the same list.
        // 1003 is never created here; only its HUD offset is read, and it comes back zero because
        // its trans stops before the offset.
        GameMain main = Start(trader, trader + ", {\"npcId\": 1003, \"func\": 1, \"trans\": [2, 5, 0, 0, 0, 1, 1, 1, 1, 1]}");
        WholeSceneEx scene = Build(main);
        scene.RegisterMonsterHandler(F(main, "OnMstVisible"), F(main, "OnMstCreate"), F(main, "OnMstDestroy"), null);
        scene.RegisterObjectHandler(F(main, "OnObjVisible"), F(main, "OnObjCreate"), F(main, "OnObjDestroy"), null);
        scene.RegisterOnPlayerHandler(F(main, "OnPlayerVisible"), F(main, "OnPlayerCreate"), F(main, "OnPlayerDestroy"), null);
        // One unit wide at x 5.5: it reaches x 5 to 6, which covers monster zone 1.
        Detector(scene, 5.5f, 1f);

        scene.CreateMonster(1, 7, 30, "npc/guard.prefab", 1f, 1f, 1f, true);
        Frames(3);
        // The monster is placed at a random point in zone 1 (x 5 to 6, y 1.75 to 2.25), so the
        // position is matched loosely; its z falls between -30 and -40.
        Assert.Matches(@"^MstCreate 7 30 1 [56]\.?\d* [12]\.?\d* -3\d\.\d+ true\|MstVisible 7 guard\(Clone\) true$", Take(main));
        scene.UpdateMstUnitPosition(7, 2f, 2f);
        scene.UpdateMstUnitPosition(7, 5.5f, 2f);
        Frames(3);
        scene.DestroyMonster(7);
        // Both moves come before a single batch of frames, yet both the hide and the show are
        // logged, so each position update reports visibility at once. The instance is renamed
        // Monster_7 after its first show.
        Assert.Equal("MstVisible 7 Monster_7 false|MstVisible 7 Monster_7 true|MstVisible 7 Monster_7 false|MstDestroy 7", Take(main));

        // Requested at (2.5, 2), outside the detector: created, not shown until it walks in.
        scene.CreateNpc(1002);
        Frames(3);
        Assert.Equal("NpcCreate 1002 (2.5,2) (0,1.5) SceneNpcPath[] 0 false", Take(main));
        // (5.5, 2.5) is inside the detector, so the next frames show the trader.
        scene.UpdateNpcUnitPosition(1002, 5.5f, 2.5f);
        Frames(3);
        float x, y, z;
        scene.GetNpcUnitPosition(1002, out x, out y, out z);
        Assert.Equal(new Vector2(5.5f, 2.5f), new Vector2(x, y));
        scene.GetNpcHudOffset(1002, out x, out y, out z);
        Assert.Equal(new Vector3(0f, 1.5f, 0f), new Vector3(x, y, z));
        scene.GetNpcHudOffset(1003, out x, out y, out z);
        Assert.Equal(Vector3.zero, new Vector3(x, y, z));
        Assert.Equal("npc/trader.prefab", scene.GetNpcModel(1002));
        scene.DestroyNpc(1002);
        Assert.Equal("NpcVisible 1002 trader(Clone) true|NpcVisible 1002 NPC_1002 false|NpcDestroy 1002", Take(main));

        scene.CreateCommonObject("box", 5, 77, "npc/trader.prefab", 5.5f, 1.5f, 1f, 1f, 1f, false, "gift");
        scene.CreatePlayer("p1", "npc/guard.prefab", 5.5f, 3f, 1f, 1f, 1f);
        Frames(3);
        // Each pooled instance's first visibility call still carries the name from its previous
        // owner; it is renamed box_5 or Player_p1 afterwards. Destroying hides a unit before
        // reporting the destruction.
        scene.DestroyCommonObject("box", 5);
        scene.DestroyPlayer("p1");
        // Instances are pooled by asset, so the box and the player reuse the NPC's and the monster's.
        Assert.Equal("ObjCreate box 5 77 gift 5.5 1.5 -34.3744 false|ObjVisible box 5 NPC_1002 true|PlayerCreate p1 5.5 3"
            + "|PlayerVisible p1 Monster_7 true|ObjVisible box 5 box_5 false|ObjDestroy box 5|PlayerVisible p1 Player_p1 false|PlayerDestroy p1", Take(main));
        AoSceneManager.Instance.DestroyScene();
    }

    [Fact]
    public void TriggersTransmitPointsAndGroupsCallLuaAsATargetWalksInAndOut()
    {
        GameMain main = Start();
        WholeSceneEx scene = Build(main);
        Transform hero = new GameObject("hero").transform;
        // One plain transform is the target of the triggers, the transmit points and the transmit
        // groups alike.
        scene.SetTriggerTarget(hero);
        scene.SetTransmitPointsTarget(hero);
        scene.SetTransmiGroupsTarget(hero);
        scene.RegisterTriggerListener(F(main, "OnTrigger"), null);
        scene.RegisterTransmitPointsListener(F(main, "OnPoint"), null);
        scene.RegisterTransmitGroupsListener(F(main, "OnGroup"), null);
        scene.AddTrigger(5, 1);
        Frames(1);
        // The stops are, in order: trigger 1 at Cell(2, 2); transmit point 2 at Cell(7, 7), which
        // also leaves the trigger; the group's near end at Cell(1, 0) = (4.5, 3.5), whose far end
        // (6.5, 2.5) is Cell(5, 0); then Cell(0, 7) = (0.5, 2), away from them all.
        foreach (Vector2 at in new[] { Cell(2, 2), Cell(7, 7), new Vector2(4.5f, 3.5f), Cell(0, 7) })
        {
            hero.position = at;
            Frames(1);
        }
        // The final Point and Group entries have no arguments: they are the leave calls.
        Assert.Equal("Trigger 5 1 true|Trigger 5 1 false|Point true 2|Group true 1 4.5 3.5 6.5 2.5|Point|Group", Take(main));

        scene.RemoveTrigger(5, 1);
        hero.position = Cell(2, 2);
        Frames(1);
        // Once removed, the trigger stays silent even when its cell is entered again.
        Assert.Equal("", Take(main));
        AoSceneManager.Instance.DestroyScene();
    }

    private static void Touch(Camera cam, Vector3 world)
    {
        // One frame with the button down and one with it up make a complete touch.
        Vector3 screen = cam.WorldToScreenPoint(world);
        Input.SimulateMouse(screen, true);
        Frames(1);
        Input.SimulateMouse(screen, false);
        Frames(1);
    }

    [Fact]
    public void ATouchFindsTheWayOnTheGroundSelectsAnObjectOrReportsNone()
    {
        GameMain main = Start();
        WholeSceneEx scene = Build(main);
        GameObject player = new GameObject("player");
        player.transform.position = Cell(0, 0);
        scene.AddMainPlayerUnit(player);
        GameObject eye = new GameObject("camera");
        eye.tag = "MainCamera";
        // An orthographic camera at (4, 4) puts world (4, 4) at the screen centre (640, 360), at
        // 72 pixels per world unit.
        eye.transform.position = new Vector3(4f, 4f, -10f);
        Camera cam = eye.AddComponent<Camera>();
        cam.orthographic = true;
        GameObject chest = new GameObject("chest");
        chest.transform.position = new Vector3(6f, 2f, -1f);
        chest.AddComponent<BoxCollider>();
        chest.layer = LayerMask.NameToLayer("InteractiveObject");
        AoSceneManager.Instance.AddSceneQueryListener(F(main, "OnSelect"), F(main, "OnFindWay"), F(main, "OnNone"), null);

        // Cell (4, 3), behind the wall, has a path while barrier group 1 leaves the gap open.
        Touch(cam, Cell(4, 3));
        // The touch lands on Cell(4, 3) = (4.5, 2), and FindWay reports that cell centre.
        Assert.Equal("FindWay 4.5 2", Take(main));
        // A touch on a UI panel at the centre of the screen is no touch on the ground.
        GameObject ui = new GameObject("ui");
        ui.AddComponent<Canvas>();
        new GameObject("events").AddComponent<UnityEngine.EventSystems.EventSystem>();
        new GameObject("panel").AddComponent<UnityEngine.UI.Image>().transform.SetParent(ui.transform, false);
        Touch(cam, new Vector3(4f, 4f));
        Assert.Equal("None (640,360)", Take(main));
        ui.SetActive(false);
        Touch(cam, chest.transform.position);
        // The chest is 2 to the right of and 2 below the camera's (4, 4), which gives (640 + 144,
        // 360 - 144). None is logged before Select for the same touch.
        Assert.Equal("None (784,216)|Select chest", Take(main));
        Touch(cam, new Vector3(-3f, 4f));
        // 7 units left of the centre gives 640 - 504 = 136; nothing there is ground.
        Assert.Equal("None (136,360)", Take(main));
        scene.TriggerBarrierGroup(1, true);
        Touch(cam, Cell(4, 3));
        // Cell(4, 3) maps to (640 + 36, 360 - 144). With the gap closed it has no path, so the
        // touch reports None instead of FindWay.
        Assert.Equal("None (676,216)", Take(main));
        // The listener lives on the shared manager, so it is removed before the next test.
        AoSceneManager.Instance.RemoveSceneQueryListener();
        AoSceneManager.Instance.DestroyScene();
    }

    [Fact]
    public void TheMainPlayerWalksUntilTheWallAndReportsEachStep()
    {
        GameMain main = Start();
        WholeSceneEx scene = Build(main);
        GameObject hero = new GameObject("hero");
        // Cell(2, 0) = (5, 3.25).
        hero.transform.position = Cell(2, 0);
        SceneUnitMainPlayer player = scene.AddMainPlayerUnit(hero);
        player.AddPosChangedListener(F(main, "OnMoved"), null);
        player.SetSpeed(2f);
        // Towards the wall cell (3, 0), 0.56 away.
        player.SetMoveDir(0.5f, -0.25f);
        Frames(10);
        string[] moves = Take(main).Split('|');
        // Each of the 50 fixed steps reports where the body stood before its move was applied.
        Assert.Equal(50, moves.Length);
        // The direction (0.5, -0.25) is normalised by its length of about 0.559 to (0.894427,
        // -0.447214); the position is still the start.
        Assert.Equal("Moved 0.894427 -0.447214 5 3.25", moves[0]);
        Vector3 at = hero.transform.position;
        int row, col;
        scene.GetCellIndexByPositionForLua(at.x, at.y, out row, out col);
        // After one second at speed 2 the body is still in cell (2, 0): the wall has stopped it.
        Assert.Equal((2, 0), (row, col));
        Assert.True(at.x > 5.2f && at.z < 0f);
        AoSceneManager.Instance.DestroyScene();
    }

    [Fact]
    public void SceneResolutionRendersTheSceneCamerasIntoAScaledTextureOverTheMap()
    {
        // Resetting the engine clears the objects left by earlier tests, so the name lookups find
        // only the ones made here.
        EngineLoop.Reset();
        Camera cam = new GameObject("MainCamera").AddComponent<Camera>();
        GameObject clear = new GameObject("ClearCamera");
        RectTransform map = new GameObject("MAP").AddComponent<RectTransform>();
        map.SetParent(new GameObject("SCENEROOT2D").transform);
        SceneResolution resolution = SceneResolution.Get(new GameObject("resolution"));
        Assert.False(clear.activeSelf);

        resolution.SetResolution(0.5f, 2);
        // SetResolution has no effect until adjusting is enabled.
        Assert.Null(cam.targetTexture);
        resolution.EnableAdjustResolution(true);
        resolution.SetResolution(0.5f, 2);
        Assert.True(clear.activeSelf);
        // A scale of 0.5 on the 1280x720 screen gives 640x360, and the second argument becomes the
        // anti-aliasing.
        Assert.Equal(new[] { 640, 360, 2 }, new[] { cam.targetTexture.width, cam.targetTexture.height, cam.targetTexture.antiAliasing });
        UnityEngine.UI.RawImage image = map.GetComponentInChildren<UnityEngine.UI.RawImage>();
        Assert.Same(cam.targetTexture, image.texture);
        Assert.Equal(new Vector2(1f, 1f), ((RectTransform)image.transform).anchorMax);

        resolution.EnableAdjustResolution(false);
        Assert.Null(cam.targetTexture);
        Assert.False(image.gameObject.activeSelf || clear.activeSelf);
        // SetDirectResolution changes the screen size itself instead of rendering to a texture.
        resolution.SetDirectResolution(0.5f);
        Assert.Equal(new[] { 640, 360 }, new[] { Screen.width, Screen.height });
    }

    [Fact]
    public void HelpersSelectTaggedObjectsRotateRoundACentreAndReadTheEulerAnglesAsSet()
    {
        EngineLoop.Reset();
        GameObject guard = new GameObject("npc_guard");
        GameObject box = new GameObject("box");
        guard.tag = box.tag = "Npc";
        Assert.Equal(new[] { guard }, TagObjectSelecter.SelectTagObjByPrefix("Npc", "npc_"));
        Assert.Equal(new[] { box }, TagObjectSelecter.SelectTagObjExcludePrefix("Npc", "npc_", "tree"));
        Assert.Same(box, TagObjectSelecter.SelectTagObjByName("Npc", "box"));
        // The offset (1, 0, 0) from the centre, turned 90° about Y, becomes (0, 0, -1). Unity's
        // Vector3 == compares with a tolerance.
        Assert.True(RotationAround.RotateRoundY(new Vector3(2f, 5f, 0f), new Vector3(1f, 5f, 0f), 90f) == new Vector3(1f, 5f, -1f));

        guard.transform.localEulerAngles = new Vector3(0f, 0f, 370f);
        // 370 comes back as it was set, not reduced to 10.
        Assert.Equal(new Vector3(0f, 0f, 370f), OriginEulerAngles.GetOriginEulerAngles(guard.transform));
        guard.transform.localRotation = Quaternion.Euler(0f, 0f, 20f);
        Assert.Equal(20f, OriginEulerAngles.GetOriginEulerAngles(guard.transform).z, 3);
        // Each call gives the smallest power of 4 not below the input: 4 stays 4, 5 becomes 16 and
        // 20 becomes 64.
        Assert.Equal(new[] { 4, 16, 64 }, new[] { SceneUtils.GetNearestCeilToPowOf4(4), SceneUtils.GetNearestCeilToPowOf4(5), SceneUtils.GetNearestCeilToPowOf4(20) });
    }
}
