/*
 * Checks GameObjectUtil and GoUtil both from Lua and directly from C#. Start boots GameMain with a
 * Main.lua that defines the test's Lua functions after an empty Main, and runs one frame. Lua
 * tests build a hierarchy in C#, call a Lua function with it, capture what print wrote through
 * Printed, and then inspect the objects. The direct tests begin with EngineLoop.Reset and drive
 * time with Frames in steps of 1/30 s. This lets tweens, Spine tracks, destruction at frame end
 * and delayed activation be observed at known moments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DG.Tweening;
using Framework;
using LuaInterface;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// GameObjectUtil and GoUtil as Lua scripts use them through the start, their rules, and the DOTween
/// and Spine stand-ins beneath them.
/// </summary>
public class GameObjectUtilTests
{
    /// <summary>
    /// At this step 15 frames make 0.5 s; later tests use 14 and 16 frames to land just before and
    /// just after half-second marks.
    /// </summary>
    private const float Frame = 1f / 30f;

    internal static GameMain Start(string mainLua)
    {
        // The empty Main lets mainLua hold only function definitions; the extra frame runs before
        // any test calls them.
        GameMain main = TestGame.Start(TestGame.Data("Lua/Main.lua", "function Main() end\n" + mainLua));
        EngineLoop.RunFrame(Frame);
        return main;
    }

    /// <summary>
    /// Runs the action with the console captured and returns what was printed.
    /// </summary>
    private static string Printed(Action action)
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        // Output is swapped only for the action and restored in finally, so a failure inside the
        // action still leaves the console as it was.
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    private static void Frames(int count)
    {
        TestGame.Frames(count, Frame);
    }

    private static void AssertNear(Vector3 expected, Vector3 actual)
    {
        // Unity's Vector3 equality is approximate, so this tolerates float error from bone
        // rotation while printing both vectors on failure.
        Assert.True(expected == actual, "expected " + expected + ", got " + actual);
    }

    private static SkeletonDataAsset HeroSkeleton()
    {
        var data = new SkeletonData { Name = "hero" };
        var root = new BoneData("root", null);
        var head = new BoneData("head", root) { Y = 2f };
        // The hand sits at (1, 0) turned 90 degrees, so its child finger, 0.5 along the hand's x
        // axis, lands at (1, 0.5) in skeleton space.
        var hand = new BoneData("hand", root) { X = 1f, Rotation = 90f };
        var finger = new BoneData("finger", hand) { X = 0.5f };
        data.Bones.AddRange(new[] { root, head, hand, finger });
        data.Animations.Add(new Spine.Animation("idle", 1f));
        var attack = new Spine.Animation("attack", 0.5f);
        // The attack lasts 0.5 s and fires hit with the string sword at its midpoint, which the
        // Spine test sees in its event log.
        var hit = new Spine.Event(0.25f, new EventData("hit")) { String = "sword" };
        attack.Events.Add(hit);
        data.Animations.Add(attack);
        return new SkeletonDataAsset(data);
    }

    [Fact]
    public void ALuaScriptBuildsFindsClonesAndChangesAHierarchyHandedToIt()
    {
        // c is made without a name. FindChild looks only at direct children, and
        // FindChildRecursively skips the object it starts from, so asking for root itself gives
        // nil.
        GameMain main = Start(@"
            function Build(root, rootTransform)
                local a = GameObjectUtil.AddNewChildToParent(root, 'a')
                local b = GameObjectUtil.AddNewChildToParent(a, 'b')
                local c = GameObjectUtil.AddNewChildToParent(root)
                assert(GameObjectUtil.FindOffspring(root, 'a/b') == b)
                assert(GameObjectUtil.FindOffspring(root, 'a/missing') == nil)
                assert(GameObjectUtil.FindOffspring(root, 'missing/b') == nil)
                assert(GameObjectUtil.FindChild(root, 'a') == a)
                assert(GameObjectUtil.FindChild(root, 'b') == nil)
                assert(GoUtil.FindChildRecursively(root, 'b') == b)
                assert(GoUtil.FindChildRecursively(root, 'root') == nil)

                local box = GameObjectUtil.AddComponentOnce(b, typeof('UnityEngine.BoxCollider'))
                assert(GameObjectUtil.AddComponentOnce(b, typeof('UnityEngine.BoxCollider')) == box)
                assert(GameObjectUtil.FindOffspringComponent(root, typeof('UnityEngine.BoxCollider'), 'a/b') == box)
                assert(GameObjectUtil.FindOffspringComponent(root, typeof('UnityEngine.BoxCollider'), 'a') == nil)
                GoUtil.SetCollider(root, false)

                local copy = GameObjectUtil.Clone(a, 'a2')
                GameObjectUtil.AddChildToParent(c, copy)
                local under = GameObjectUtil.CloneAndSetParent(b, rootTransform, 'b2')
                GameObjectUtil.SetLayerRecursively(a, 5)
                GameObjectUtil.SetTagRecursively(root, 'Player')
                GameObjectUtil.SetVisible(c, false)
                GameObjectUtil.ClearChildren(a)

                local kids = GameObjectUtil.GetChildren(root)
                print('children', kids.Length, tostring(kids[0]), tostring(kids[1]), tostring(kids[2]))
                print('a children', GameObjectUtil.GetChildren(a).Length)
                return b
            end");

        var root = new GameObject("root");
        GameObject b = null;
        // Build takes root and its transform and returns b, the object that is later cleared from
        // a.
        string printed = Printed(() => b = main.luaState.GetFunction("Build").Invoke<GameObject, Transform, GameObject>(root, root.transform));

        // Children stay in creation order: a, the unnamed c, then b2; the copy a2 went under c,
        // not under root.
        Assert.Contains("children\t3\ta (UnityEngine.GameObject)\tNew Game Object (UnityEngine.GameObject)\tb2 (UnityEngine.GameObject)", printed);
        Assert.Contains("a children\t0", printed);
        GameObject a = root.transform.GetChild(0).gameObject;
        GameObject c = root.transform.GetChild(1).gameObject;
        GameObject b2 = root.transform.GetChild(2).gameObject;
        // Only a's subtree got layer 5, while the tag ran over the whole of root and only c was
        // hidden.
        Assert.Equal(5, a.layer);
        Assert.Equal("Player", a.tag);
        Assert.False(c.activeSelf);
        Assert.True(a.activeSelf);

        // The copy of a was made before ClearChildren and the layer change, and keeps its child b
        // with b's collider, disabled with the original.
        GameObject copy = c.transform.GetChild(0).gameObject;
        // The copy's tag is Player because SetTagRecursively ran after the copy was put under c,
        // which is under root.
        Assert.Equal("a2", copy.name);
        Assert.Equal(0, copy.layer);
        Assert.Equal("Player", copy.tag);
        BoxCollider copiedBox = copy.transform.Find("b").GetComponent<BoxCollider>();
        Assert.NotNull(copiedBox);
        Assert.False(copiedBox.enabled);
        // b2, cloned from b, carries exactly one BoxCollider, since the second AddComponentOnce
        // call added none.
        Assert.Single(b2.GetComponents<BoxCollider>());
        Assert.Equal("Player", b2.tag);

        // The cleared child is detached at once and destroyed at the end of the frame.
        Assert.Equal("b", b.name);
        Assert.False(b.activeSelf);
        Assert.Null(b.transform.parent);
        EngineLoop.RunFrame(Frame);
        // b is a destroyed object, not a null reference; this check relies on Unity's equality for
        // destroyed objects.
        Assert.True(b == null);
    }

    [Fact]
    public void NamesThatAreNotAsciiCrossBothWaysUnchanged()
    {
        // The parent is created at root level from a nil parent, with its name coming in from C#;
        // the child's name is written in the Lua source. Both must come back unchanged through
        // tostring and FindOffspring.
        GameMain main = Start(@"
            function Name(parentName)
                local parent = GameObjectUtil.AddNewChildToParent(nil, parentName)
                local child = GameObjectUtil.AddNewChildToParent(parent, '角色')
                assert(GameObjectUtil.FindOffspring(parent, '角色') == child)
                return tostring(child) .. ' under ' .. tostring(parent)
            end");

        string name = main.luaState.GetFunction("Name").Invoke<string, string>("héros");

        Assert.Equal("角色 (UnityEngine.GameObject) under héros (UnityEngine.GameObject)", name);
    }

    [Fact]
    public void ALuaScriptSetsSortingOrdersWithAndWithoutChildren()
    {
        GameMain main = Start(@"
            function Sort(root, step)
                if step == 1 then
                    GoUtil.SetSortingOrder(root, 10)
                    print('own', GoUtil.GetSortingOrder(root), 'all', GoUtil.GetSortingOrder(root, true))
                elseif step == 2 then
                    GoUtil.SetSortingOrder(root, 20, true)
                    print('own', GoUtil.GetSortingOrder(root), 'all', GoUtil.GetSortingOrder(root, true))
                elseif step == 3 then
                    GoUtil.SetSortingOrderConstraint(root, 100, true)
                elseif step == 4 then
                    GoUtil.SetSortingOrderGreatZero(root, 7, true)
                end
            end");

        // root's own SpriteRenderer starts at 0, the particles at 2, an inactive mesh at 5 and a
        // canvas at -3, so each step shows which of them it touches.
        var root = new GameObject("root");
        SpriteRenderer own = root.AddComponent<SpriteRenderer>();
        var effect = new GameObject("effect");
        effect.transform.SetParent(root.transform);
        ParticleSystemRenderer particles = effect.AddComponent<ParticleSystem>().GetComponent<ParticleSystemRenderer>();
        particles.sortingOrder = 2;
        var hidden = new GameObject("hidden");
        hidden.transform.SetParent(effect.transform);
        hidden.SetActive(false);
        MeshRenderer mesh = hidden.AddComponent<MeshRenderer>();
        mesh.sortingOrder = 5;
        Canvas canvas = new GameObject("canvas").AddComponent<Canvas>();
        canvas.transform.SetParent(root.transform);
        canvas.sortingOrder = -3;

        LuaFunction sort = main.luaState.GetFunction("Sort");
        string printed = Printed(() => sort.Call(root, 1));
        Assert.Contains("own\t10\tall\t10", printed);
        // Without the children flag, only root's own renderer moves to 10; both reads report 10.
        Assert.Equal(new[] { 10, 2, 5, -3 }, new[] { own.sortingOrder, particles.sortingOrder, mesh.sortingOrder, canvas.sortingOrder });
        Assert.False(canvas.overrideSorting);

        printed = Printed(() => sort.Call(root, 2));
        Assert.Contains("own\t20\tall\t20", printed);
        // With the flag, every renderer and the canvas go to 20, the inactive mesh included, and
        // the canvas gets overrideSorting.
        Assert.Equal(new[] { 20, 20, 20, 20 }, new[] { own.sortingOrder, particles.sortingOrder, mesh.sortingOrder, canvas.sortingOrder });
        Assert.True(canvas.overrideSorting);

        own.sortingOrder = 0;
        particles.sortingOrder = 2;
        mesh.sortingOrder = 5;
        canvas.sortingOrder = -3;
        sort.Call(root, 3);
        // Trace: the lowest order, -3, is raised to 100, and every other order rises by the same
        // 103: 0 to 103, 2 to 105, 5 to 108.
        Assert.Equal(new[] { 103, 105, 108, 100 }, new[] { own.sortingOrder, particles.sortingOrder, mesh.sortingOrder, canvas.sortingOrder });

        own.sortingOrder = 0;
        particles.sortingOrder = 2;
        mesh.sortingOrder = 5;
        canvas.sortingOrder = -3;
        sort.Call(root, 4);
        // Only the orders above zero, the particles' 2 and the mesh's 5, become 7; the 0 and the
        // -3 stay.
        Assert.Equal(new[] { 0, 7, 7, -3 }, new[] { own.sortingOrder, particles.sortingOrder, mesh.sortingOrder, canvas.sortingOrder });

        // The scene code's call: the whole object goes to one order.
        GoUtil.SetSortingOrder(root, -2000, true);
        Assert.Equal(-2000, GoUtil.GetSortingOrder(effect));
        // An object with no renderers reads 0.
        Assert.Equal(0, GoUtil.GetSortingOrder(new GameObject("bare"), true));
    }

    [Fact]
    public void ALuaScriptPlaysSpineAnimationsAndFollowsBones()
    {
        // hero is the parent and the skeleton lives on its child body, so these calls find it
        // below the object given. The second PlaySpineAnim call queues idle behind attack, as the
        // later frames show.
        GameMain main = Start(@"
            function Spine(hero, follower, ui)
                local names = GoUtil.GetAllSpineAnimNames(hero)
                print('anims', names.Length, names[0], names[1])
                print('attack', GoUtil.GetSpineAnimTime(hero, 'attack'), 'none', GoUtil.GetSpineAnimTime(hero, 'none'))
                print('bones', GoUtil.IsBoneExist(hero, 'head'), GoUtil.IsBoneExist(hero, 'tail'))
                GoUtil.PlaySpineAnim(hero, 'attack', false)
                GoUtil.PlaySpineAnim(hero, 'idle', true, true, true)
                GoUtil.StartFollowBone(follower, hero, 'finger')
                GoUtil.PlayUiSpienAnim(ui, 'idle', true)
            end
            function Again(hero, follower)
                GoUtil.PlaySpineAnim(hero, 'idle', false, false)
                GoUtil.StopFollowBone(follower)
            end");

        var heroParent = new GameObject("hero");
        heroParent.transform.position = new Vector3(10f, 0f, 0f);
        var body = new GameObject("body");
        body.transform.SetParent(heroParent.transform, false);
        SkeletonAnimation anim = body.AddComponent<SkeletonAnimation>();
        anim.skeletonDataAsset = HeroSkeleton();
        var events = new List<string>();
        anim.AnimationState.Start += e => events.Add("start " + e.Animation.Name);
        anim.AnimationState.Complete += e => events.Add("complete " + e.Animation.Name);
        anim.AnimationState.End += e => events.Add("end " + e.Animation.Name);
        anim.AnimationState.Event += (e, ev) => events.Add("event " + ev.Data.Name + " " + ev.String);
        var follower = new GameObject("follower");
        var ui = new GameObject("ui");
        SkeletonGraphic graphic = ui.AddComponent<SkeletonGraphic>();
        graphic.skeletonDataAsset = anim.skeletonDataAsset;

        string printed = Printed(() => main.luaState.GetFunction("Spine").Call(heroParent, follower, ui));
        Assert.Contains("anims\t2\tidle\tattack", printed);
        // An unknown animation's length reads 0.
        Assert.Contains("attack\t0.5\tnone\t0.0", printed);
        Assert.Contains("bones\ttrue\tfalse", printed);
        Assert.Equal("attack", anim.AnimationName);
        // PlayUiSpienAnim starts the SkeletonGraphic on track 0, looping.
        Assert.Equal("idle", graphic.AnimationState.GetCurrent(0).Animation.Name);
        Assert.True(graphic.AnimationState.GetCurrent(0).Loop);
        // finger: hand at (1, 0) turned 90 degrees, then 0.5 along the turned x axis.
        AssertNear(new Vector3(11f, 0.5f, 0f), follower.transform.position);

        // 0.5 s of attack, then the queued idle.
        Frames(16);
        Assert.Equal("idle", anim.AnimationName);
        // Event log: the attack fires hit at 0.25 s, then completes and ends, and idle starts, all
        // within 16 frames (about 0.53 s).
        Assert.Equal(new[] { "start attack", "event hit sword", "complete attack", "end attack", "start idle" }, events);

        // The follower moves with the skeleton, and no longer once stopped.
        heroParent.transform.position = new Vector3(0f, 3f, 0f);
        Frames(1);
        // After one frame the follower is back on the finger: (0, 3, 0) plus (1, 0.5, 0).
        AssertNear(new Vector3(1f, 3.5f, 0f), follower.transform.position);
        main.luaState.GetFunction("Again").Call(heroParent, follower);
        heroParent.transform.position = Vector3.zero;
        Frames(1);
        // After StopFollowBone the follower keeps its last position even though the hero moved to
        // the origin.
        AssertNear(new Vector3(1f, 3.5f, 0f), follower.transform.position);

        // Not restarted: the running idle only stops looping.
        Assert.Equal("idle", anim.AnimationName);
        // No new start event was logged, so the count is still five.
        Assert.False(anim.AnimationState.GetCurrent(0).Loop);
        Assert.Equal(5, events.Count);

        // On a flipped skeleton the bone is on the side the skeleton faces, as in Spine.
        anim.Skeleton.FlipX = true;
        heroParent.transform.position = new Vector3(47.5f, 0f, 0f);
        GoUtil.StartFollowBone(follower, heroParent, "hand");
        // Flipped, the hand's x of 1 becomes -1, giving 47.5 - 1 = 46.5; StartFollowBone places
        // the follower at once, before any frame runs.
        AssertNear(new Vector3(46.5f, 0f, 0f), follower.transform.position);
        GoUtil.StartFollowBone(follower, heroParent, "finger");
        // The finger, 0.5 along the hand turned 90 degrees, still adds 0.5 in y on the flipped
        // side.
        AssertNear(new Vector3(46.5f, 0.5f, 0f), follower.transform.position);
    }

    [Fact]
    public void AWrongCallGivesTheWrapsError()
    {
        // Clone with no arguments and SetSortingOrder without its order give the wrap's message,
        // which names Framework.GameObjectUtil with its namespace and GoUtil without. A number
        // where a boolean is expected is refused, and so is a type name string in place of a type.
        // MirrorFlipCamera fails on a GameObject without a Camera but succeeds with nil and 5.
        GameMain main = Start(@"
            function Wrong(go)
                local ok, err = pcall(GameObjectUtil.Clone)
                assert(err == 'invalid arguments to method: Framework.GameObjectUtil.Clone', err)
                ok, err = pcall(GoUtil.SetSortingOrder, go)
                assert(err == 'invalid arguments to method: GoUtil.SetSortingOrder', err)
                ok, err = pcall(GameObjectUtil.FindChild, go)
                assert(not ok and err:find('arguments'), err)
                ok, err = pcall(GoUtil.PlaySpineAnim, go, 'idle', 1)
                assert(not ok and err:find('boolean expected'), err)
                ok, err = pcall(GameObjectUtil.AddComponentOnce, go, 'UnityEngine.BoxCollider')
                assert(not ok, 'a type name is not a type')
                ok, err = pcall(GoUtil.MirrorFlipCamera, go)
                assert(not ok and err:find('Camera'), err)
                ok, err = pcall(GoUtil.MirrorFlipCamera, nil, 5)
                assert(ok, err)
                print('wrong calls refused')
            end");
        string printed = Printed(() => main.luaState.GetFunction("Wrong").Call(new GameObject("go")));
        // The line is printed only if every assert in Wrong passed.
        Assert.Contains("wrong calls refused", printed);
    }

    [Fact]
    public void ClearAllTweenKillsTheTweensOfTheObjectAndItsChildren()
    {
        // complete is passed on only when given, so both the one-argument and the two-argument
        // calls are exercised.
        GameMain main = Start(@"
            function Clear(root, complete)
                if complete == nil then
                    GameObjectUtil.ClearAllTween(root)
                else
                    GameObjectUtil.ClearAllTween(root, complete)
                end
            end");
        LuaFunction clear = main.luaState.GetFunction("Clear");
        var root = new GameObject("root");
        var child = new GameObject("child");
        child.transform.SetParent(root.transform);
        var other = new GameObject("other");

        float onRoot = 0f, onChild = 0f, onOther = 0f;
        int completed = 0;
        // Each tween goes from 0 to 10 over 1 s. Root's tween is targeted by its GameObject and
        // child's by its Transform, while other lies outside root.
        DOTween.To(x => onRoot = x, 0f, 10f, 1f).SetTarget(root).OnComplete(() => completed++);
        DOTween.To(x => onChild = x, 0f, 10f, 1f).SetTarget(child.transform).OnComplete(() => completed++);
        DOTween.To(x => onOther = x, 0f, 10f, 1f).SetTarget(other);
        Frames(3);
        // Three frames are 0.1 s, so root's tween is only part way.
        Assert.InRange(onRoot, 0.1f, 9f);
        float rootAt = onRoot, childAt = onChild;

        clear.Call(root);
        // Forty frames, about 1.33 s, outlast every tween. Root and child stay where they were
        // killed, without completing, while other reaches its end.
        Frames(40);
        Assert.Equal(rootAt, onRoot);
        Assert.Equal(childAt, onChild);
        Assert.Equal(0, completed);
        Assert.Equal(10f, onOther);

        DOTween.To(x => onRoot = x, 0f, 10f, 1f).SetTarget(root).OnComplete(() => completed++);
        DOTween.To(x => onChild = x, 0f, 10f, 1f).SetTarget(child.GetComponent<Transform>()).OnComplete(() => completed++);
        Frames(3);
        clear.Call(root, false);
        // With false, the tweens are killed where they stand: no OnComplete runs and root does not
        // reach 10.
        Assert.Equal(0, completed);
        Assert.NotEqual(10f, onRoot);

        DOTween.To(x => onRoot = x, 0f, 10f, 1f).SetTarget(root).OnComplete(() => completed++);
        DOTween.To(x => onChild = x, 0f, 10f, 1f).SetTarget(child.transform).OnComplete(() => completed++);
        Frames(3);
        clear.Call(root, true);
        Assert.Equal(10f, onRoot);
        Assert.Equal(10f, onChild);
        // With true, both tweens jump to 10 and complete once each, and later frames add no
        // further completions.
        Assert.Equal(2, completed);
        Frames(40);
        Assert.Equal(2, completed);
    }

    [Fact]
    public void GameObjectUtilRules()
    {
        EngineLoop.Reset();
        var root = new GameObject("root");
        GameObject panel = GameObjectUtil.AddNewChildToParent(root, "Panel");
        GameObject ok = GameObjectUtil.AddNewChildToParent(panel, "Ok");
        ok.SetActive(false);

        // FindOffspring walks a path of names, inactive objects included; any missing step is null.
        Assert.Same(ok, GameObjectUtil.FindOffspring(root, "Panel/Ok"));
        Assert.Null(GameObjectUtil.FindOffspring(root, "Panel/Cancel"));
        // A path starts at root's direct children, so Ok, which is one level deeper, is not found
        // on its own.
        Assert.Null(GameObjectUtil.FindOffspring(root, "Ok"));
        Assert.Null(GameObjectUtil.FindOffspring(null, "Panel"));

        // AddComponentOnce twice gives the one component, generic, by type or as an extension.
        BoxCollider box = GameObjectUtil.AddComponentOnce<BoxCollider>(ok);
        Assert.Same(box, ok.AddComponentOnce<BoxCollider>());
        // Asking by the base type Collider returns the BoxCollider already there rather than
        // adding another.
        Assert.Same(box, GameObjectUtil.AddComponentOnce(ok, typeof(Collider)));
        Assert.Single(ok.GetComponents<Collider>());
        RectTransform rect = GameObjectUtil.AddComponentOnce<RectTransform>(panel);
        // Adding a RectTransform replaces panel's Transform, and Ok stays parented to it.
        Assert.Same(rect, panel.transform);
        Assert.Same(panel.transform, ok.transform.parent);

        // A child of a UI object is a UI object on its layer.
        panel.layer = 5;
        GameObject label = GameObjectUtil.AddNewChildToParent(panel, "Label");
        Assert.IsType<RectTransform>(label.transform);
        // label gets a RectTransform and layer 5 because its parent is on layer 5.
        Assert.Equal(5, label.layer);

        // Copies of a prefab keep its name and local pose; Reset puts an object at its parent's origin.
        var prefab = new GameObject("Item");
        prefab.transform.localPosition = new Vector3(1f, 2f, 3f);
        GameObject item = GameObjectUtil.AddPrefabChildToParent(panel, prefab);
        Assert.Equal("Item", item.name);
        Assert.Equal(new Vector3(1f, 2f, 3f), item.transform.localPosition);
        // A third argument names the copy.
        Assert.Equal("Second", GameObjectUtil.AddPrefabChildToParent(panel, prefab, "Second").name);
        GameObjectUtil.Reset(item);
        Assert.Equal(Vector3.zero, item.transform.localPosition);
        // AddChildToParent reparents the object itself, renames it and returns it.
        Assert.Same(prefab, GameObjectUtil.AddChildToParent(panel, prefab, "Moved"));
        Assert.Equal(new[] { "Ok", "Label", "Item", "Second", "Moved" },
            Array.ConvertAll(GameObjectUtil.GetChildren(panel), g => g.name));

        // SetVisible (de)activates; Destroy takes any engine object and ignores null.
        GameObjectUtil.SetVisible(ok, true);
        Assert.True(ok.activeSelf);
        // Destroy is called here as an extension on the component; the removal happens at frame
        // end, hence the frame before the check.
        box.Destroy();
        GameObjectUtil.Destroy(null);
        EngineLoop.RunFrame(Frame);
        Assert.Null(ok.GetComponent<Collider>());

        // Renderer colours: each renderer gets its own material, the shared one is left as it was.
        var shared = new Material(Shader.Find("Standard"));
        MeshRenderer first = GameObjectUtil.AddNewChildToParent(root, "First").AddComponent<MeshRenderer>();
        MeshRenderer second = GameObjectUtil.AddNewChildToParent(root, "Second").AddComponent<MeshRenderer>();
        first.sharedMaterial = shared;
        second.sharedMaterial = shared;
        GameObjectUtil.SetRendererMaterialColor(first.gameObject, new Color(1f, 0f, 0f, 1f));
        // first now has its own red material, while shared stays white and second still uses
        // shared.
        Assert.Equal(new Color(1f, 0f, 0f, 1f), first.sharedMaterial.color);
        Assert.Equal(new Color(1f, 1f, 1f, 1f), shared.color);
        Assert.Same(shared, second.sharedMaterial);
    }

    [Fact]
    public void GoUtilUiCameraColourAndCopyRules()
    {
        EngineLoop.Reset();
        var go = new GameObject("go");
        Image image = go.AddComponent<Image>();
        Assert.IsType<RectTransform>(go.transform);
        GoUtil.SetImageAlpha(image, 0.25f);
        // Only alpha changes; the colour channels stay at 1.
        Assert.Equal(0.25f, GoUtil.GetImageAlpha(image));
        Assert.Equal(1f, image.color.r);

        GoUtil.SetUIVisible(go, false);
        CanvasGroup group = go.GetComponent<CanvasGroup>();
        // Hiding adds a CanvasGroup with alpha 0 and raycasts off, but leaves the object active;
        // showing again reuses that one group.
        Assert.Equal(0f, group.alpha);
        Assert.False(group.blocksRaycasts);
        Assert.True(go.activeSelf);
        GoUtil.SetUIVisible(go, true);
        Assert.Equal(1f, group.alpha);
        Assert.Single(go.GetComponents<CanvasGroup>());
        GoUtil.ForceRebuildLayoutImmediate(go);

        GoUtil.SetColorRGB(go, 0, 0f, 0.5f, 1f);
        // The index picks the material or graphic. SetColorRGB keeps the 0.25 alpha set above,
        // while SetColorRGBA sets all four channels.
        Assert.Equal(new Color(0f, 0.5f, 1f, 0.25f), image.color);
        GoUtil.SetColorRGBA(go, 0, 1f, 1f, 1f, 1f);
        Assert.Equal(new Color(1f, 1f, 1f, 1f), image.color);
        var mesh = new GameObject("mesh");
        MeshRenderer renderer = mesh.AddComponent<MeshRenderer>();
        renderer.sharedMaterials = new[] { new Material(Shader.Find("A")), new Material(Shader.Find("B")) };
        GoUtil.SetColorRGB(mesh, 1, 0f, 0f, 0f);
        // Index 1 colours only the second material; index 2 of two materials throws.
        Assert.Equal(new Color(0f, 0f, 0f, 1f), renderer.sharedMaterials[1].color);
        Assert.Equal(new Color(1f, 1f, 1f, 1f), renderer.sharedMaterials[0].color);
        Assert.Throws<ArgumentOutOfRangeException>(() => GoUtil.SetColorRGB(mesh, 2, 0f, 0f, 0f));

        GoUtil.SetCastShadow(mesh, false);
        Assert.Equal(UnityEngine.Rendering.ShadowCastingMode.Off, renderer.shadowCastingMode);
        GoUtil.SetVisible(mesh, false);
        // GoUtil.SetVisible disables the renderer or Image but, unlike GameObjectUtil.SetVisible,
        // keeps the object active.
        Assert.False(renderer.enabled);
        Assert.True(mesh.activeSelf);
        GoUtil.SetVisible(go, false);
        Assert.False(image.enabled);

        Camera cam = new GameObject("cam").AddComponent<Camera>();
        cam.cullingMask = 1 << 5;
        // The culling mask 1 << 5 is read back as 32.
        Assert.Equal(32, GoUtil.GetCameraCullingLayer(cam));
        float m00 = cam.projectionMatrix.m00;
        Assert.True(GoUtil.TryMirrorFlipCamera(cam.gameObject, true));
        // Flipping with true negates m00, and a second flip with true leaves it negated;
        // MirrorFlipCamera without an axis flips it back.
        Assert.Equal(-m00, cam.projectionMatrix.m00);
        Assert.True(GoUtil.TryMirrorFlipCamera(cam.gameObject, true));
        Assert.Equal(-m00, cam.projectionMatrix.m00);
        GoUtil.MirrorFlipCamera(cam);
        Assert.Equal(m00, cam.projectionMatrix.m00);
        float m11 = cam.projectionMatrix.m11;
        GoUtil.MirrorFlipCamera(cam, 1);
        // Axis 1 flips m11 instead; an object without a Camera gives false.
        Assert.Equal(-m11, cam.projectionMatrix.m11);
        Assert.False(GoUtil.TryMirrorFlipCamera(go, true));

        // The vectors (1, 0, 0) and (0, 2, 0) are at right angles whatever their lengths.
        Assert.Equal(90f, GoUtil.Angle(1f, 0f, 0f, 0f, 2f, 0f), 3);

        var prefab = new GameObject("Effect");
        prefab.transform.rotation = Quaternion.Euler(0f, 0f, 45f);
        new GameObject("Spark").transform.SetParent(prefab.transform);
        GameObject copy = GoUtil.Instantiate(prefab.transform, 1f, 2f, 3f);
        // The copy sits at the given position while keeping the prefab's 45 degree turn and its
        // child; passing a Material throws ArgumentException.
        AssertNear(new Vector3(1f, 2f, 3f), copy.transform.position);
        Assert.Equal(45f, copy.transform.eulerAngles.z, 3);
        Assert.NotNull(copy.transform.Find("Spark"));
        Assert.Throws<ArgumentException>(() => GoUtil.Instantiate(new Material(Shader.Find("A")), 0f, 0f, 0f));
    }

    [Fact]
    public void DelayedActivationAndEffectLifeTime()
    {
        EngineLoop.Reset();
        var effect = new GameObject("effect");
        ParticleSystem burst = effect.AddComponent<ParticleSystem>();
        ParticleSystem.MainModule main = burst.main;
        main.loop = false;
        main.duration = 1f;
        main.startLifetime = 0.5f;
        var delayed = new GameObject("delayed");
        delayed.transform.SetParent(effect.transform);
        var spark = new GameObject("spark");
        spark.transform.SetParent(delayed.transform);
        ParticleSystem sparks = spark.AddComponent<ParticleSystem>();
        ParticleSystem.MainModule sparkMain = sparks.main;
        sparkMain.loop = false;
        sparkMain.duration = 1f;
        sparkMain.startLifetime = new ParticleSystem.MinMaxCurve(0.2f, 0.8f);
        // The sparks last 1 s, start 0.2 s late and live up to 0.8 s.
        sparkMain.startDelay = 0.2f;

        delayed.SetActive(false);
        AMDelayActive da = delayed.AddComponent<AMDelayActive>();
        da.delayTime = 0.5f;
        // As in a prefab: the delay hides what it holds as soon as it wakes.
        delayed.SetActive(true);
        Assert.False(spark.activeSelf);
        // GetDelayActive finds the component only on the object that holds it, not on its parent.
        Assert.Same(da, GoUtil.GetDelayActive(delayed));
        Assert.Null(GoUtil.GetDelayActive(effect));
        // Lifetime trace: the delay of 0.5, the start delay of 0.2, the duration of 1 and the
        // longest lifetime of 0.8 give 2.5 s. This is longer than the root burst's 1 + 0.5.
        Assert.Equal(0.5f + 0.2f + 1f + 0.8f, GoUtil.ComputeEffectLifeTime(effect), 4);

        Frames(14);
        // Fourteen frames, about 0.467 s, fall short of the 0.5 s delay. Sixteen, about 0.533 s,
        // pass it: the spark shows and the delay switches itself off.
        Assert.False(spark.activeSelf);
        Assert.True(da.enabled);
        Frames(2);
        Assert.True(spark.activeSelf);
        Assert.False(da.enabled);

        GoUtil.EnabledAMDelay(effect);
        // EnabledAMDelay turns the delay on again and hides the spark; SkipToCurrTime past 0.5 s
        // shows the spark at once.
        Assert.True(da.enabled);
        Assert.False(spark.activeSelf);
        da.SkipToCurrTime(0.6f);
        Assert.True(spark.activeSelf);
        Assert.False(da.enabled);

        main.loop = true;
        // A looping system gives -1, and an object with no particle systems gives 0.
        Assert.Equal(-1f, GoUtil.ComputeEffectLifeTime(effect));
        Assert.Equal(0f, GoUtil.ComputeEffectLifeTime(new GameObject("empty")));
    }
}
