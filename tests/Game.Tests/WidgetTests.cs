/*
 * Drives the UI adapters, pointer triggers, sprite and UV animators, render-queue sorter and Lua
 * component container through a test game whose Lua script records each call to its On function.
 * Each test calls Start first, wires a widget to On, fires events directly or by running
 * fixed-length engine frames, and compares the text Log returns. Log empties the Lua log on each
 * read, so an assertion sees only the calls made since the previous one.
 */
using System;
using Framework;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The UI widgets, pointer triggers, sprite and UV animation, render-queue sort and Lua components,
/// wired to Lua functions through the start as a wrap would wire them.
/// </summary>
public class WidgetTests
{
    /// <summary>
    /// On stores one comma-joined entry per call, naming tables by name or as x:y; class makes
    /// tables whose lookups fall back to super; Base logs Class.Method per lifecycle call; Adder
    /// calls Test.AddSub from Awake, and Hider hides the object passed to Hide from its Update.
    /// </summary>
    private const string MainLua = @"
        function Main() end
        log = {}
        target = { name = 'T' }
        function Target() return target end
        function On(...)
            local t = {}
            for i = 1, select('#', ...) do
                local v = select(i, ...)
                t[i] = type(v) == 'table' and (v.name or v.x .. ':' .. v.y) or tostring(v)
            end
            log[#log + 1] = table.concat(t, ',')
        end
        function Log() local s = table.concat(log, ' ') log = {} return s end

        local function class(name, super)
            local c = { __cname = name, super = super }
            c.__index = c
            setmetatable(c, { __index = super })
            function c.New(container) return setmetatable({}, c) end
            return c
        end
        Base = class('Base')
        for _, m in ipairs({ 'Awake', 'OnEnable', 'Update', 'OnDisable', 'OnDestroy' }) do
            Base[m] = function(self) On(self.__cname .. '.' .. m) end
        end
        Sub = class('Sub', Base)
        Other = class('Other')
        Hider = class('Hider', Base)
        Adder = class('Adder', Base)
        function Adder:Awake() Base.Awake(self) Test.AddSub() end
        function Hider:Update() if hide then GameObjectUtil.SetVisible(hide, false) end end
        function Hide(go) hide = go end
        function Class(name) return _G[name] end";

    private GameMain main;

    /// <summary>
    /// Boots the game with the script above served as Lua/Main.lua, then runs one 1/30 s frame
    /// before the test touches the Lua state.
    /// </summary>
    private void Start()
    {
        main = TestGame.Start(TestGame.Data("Lua/Main.lua", MainLua));
        EngineLoop.RunFrame(1f / 30f);
    }

    /// <summary>
    /// A new handle on the Lua function On, for each listener (a listener may dispose its own).
    /// </summary>
    private LuaFunction On { get { return main.luaState.GetFunction("On"); } }

    /// <summary>
    /// Handlers log this table as T, so a leading T shows the listener got its target.
    /// </summary>
    private LuaTable Target { get { return Lua<LuaTable>("Target", 0); } }

    /// <summary>
    /// Calls a global Lua function with one argument and returns its single result as R.
    /// </summary>
    private R Lua<R>(string function, object arg)
    {
        return main.luaState.GetFunction(function).Invoke<object, R>(arg);
    }

    /// <summary>
    /// What the Lua handlers received since the last call: one entry per call, arguments joined by
    /// commas (the target as T, vectors as x:y, C# objects by their ToString).
    /// </summary>
    private string Log()
    {
        return Lua<string>("Log", null);
    }

    [Fact]
    public void AButtonClickReachesLuaWithItsTargetAndTheIntervalHoldsBackLaterClicks()
    {
        Start();
        var go = new GameObject("Button");
        Assert.Null(ButtonAdapter.Get(go));
        Button button = go.AddComponent<Button>();
        ButtonAdapter adapter = ButtonAdapter.Get(go);
        adapter.AddClickListener(On, Target);

        // Clicks land at 0, 0, 0.45 and 0.55 s: the first passes, the 0.5 s interval holds back
        // the second and third, and the fourth passes, so the gap counts from the last accepted
        // click, not the last attempt.
        button.onClick.Invoke();
        adapter.SetClickInterval(0.5f);
        button.onClick.Invoke();
        TestGame.Frames(9, 0.05f);
        button.onClick.Invoke();
        TestGame.Frames(2, 0.05f);
        button.onClick.Invoke();
        Assert.Equal("T T", Log());

        // Once removed, a click long past the interval logs nothing.
        adapter.RemoveClickListener();
        TestGame.Frames(20, 0.05f);
        button.onClick.Invoke();
        Assert.Equal("", Log());
    }

    [Fact]
    public void InputSliderToggleAndScrollChangesReachLuaWithTheirValues()
    {
        Start();
        var root = new GameObject("Panel");
        var field = new GameObject("Input");
        field.transform.SetParent(root.transform, false);
        field.AddComponent<InputField>();
        InputFieldAdapter input = InputFieldAdapter.GetFrom(root, "Input");
        Assert.Null(InputFieldAdapter.GetFrom(root, "Missing"));
        input.AddOnValueChanged(On, Target);
        input.AddOnEndEdit(On);
        // With a limit of 3 the two SetText calls leave abc and the value-changed listener logs
        // one entry, T,abc; the end-edit listener, added without a target, logs only the text.
        input.SetCharacterLimit(3);
        input.SetText("abcd");
        input.SetText("abc");
        input.input.onEndEdit.Invoke(input.GetText());
        Assert.Equal("T,abc abc", Log());

        var go = new GameObject("Controls");
        SliderAdapter slider = SliderAdapter.Get(go.AddComponent<Slider>().gameObject);
        slider.AddOnValueChanged(On);
        // SetValue hands back its argument, but the slider clamps to its range, so GetValue and
        // the listener see 1; the value set after removal goes unlogged.
        Assert.Equal(2f, slider.SetValue(2f));
        Assert.Equal(1f, slider.GetValue());
        slider.SetValue(0.25f);
        slider.RemoveOnValueChanged();
        slider.SetValue(0.5f);
        Assert.Equal("1.0 0.25", Log());

        go.AddComponent<Toggle>();
        ToggleAdapter toggle = ToggleAdapter.Get(go);
        toggle.AddOnValueChanged(On, Target);
        // The repeated true is no change and logs nothing; the listener gets the GameObject and
        // the new value, and the second Add replaces the first, since the false entry lacks T.
        toggle.isOn = true;
        toggle.isOn = true;
        toggle.AddOnValueChanged(On);
        toggle.isOn = false;
        Assert.Equal("T," + go + ",true " + go + ",false", Log());

        var hidden = new GameObject("Hidden");
        hidden.SetActive(false);
        hidden.AddComponent<Toggle>();
        // An inactive object still takes and keeps the toggle's value.
        ToggleAdapter.Get(hidden).isOn = true;
        Assert.True(ToggleAdapter.Get(hidden).isOn);

        ScrollRect scroll = go.AddComponent<ScrollRect>();
        ScrollRectAdapter.Get(go).AddOnValueChanged(On, Target);
        scroll.onValueChanged.Invoke(new Vector2(0f, 0.5f));
        Assert.Equal("T,0.0:0.5", Log());
    }

    [Fact]
    public void PointerEventsReachLuaAsClicksAndDragsWithTheirParamsAndClickInterval()
    {
        Start();
        var go = new GameObject("Target");
        UIClickTrigger click = UIClickTrigger.Get(go);
        Assert.Same(click, UIClickTrigger.Get(go));
        var data = new PointerEventData();
        string cSharp = null;
        click.AddClickListener(On, Target, "p");
        click.AddClickDownListener(On, null, 7);
        // A C# callback gets the event data and its param; with none given the param is null,
        // hence the leading space in " True".
        click.AddClickUpListener((e, p) => cSharp = p + " " + (e == data));
        click.OnPointerDown(data);
        click.OnPointerUp(data);
        click.OnPointerClick(data);
        // A null target is left out of the Lua call, so the down entry starts with the data; the
        // up listener is C# and adds no entry.
        Assert.Equal(data + ",7 T," + data + ",p", Log());
        Assert.Equal(" True", cSharp);

        // Down and click 0.25 s after the last click are both held back by the 0.5 s interval; at
        // 0.55 s, with the down listener gone, only the click logs.
        click.SetClickInterval(0.5f);
        TestGame.Frames(1, 0.25f);
        click.OnPointerDown(data);
        click.OnPointerClick(data);
        TestGame.Frames(1, 0.3f);
        click.RemoveClickDownListener();
        click.OnPointerDown(data);
        click.OnPointerClick(data);
        Assert.Equal("T," + data + ",p", Log());

        UIDragTrigger drag = UIDragTrigger.Get(go);
        drag.AddBeginDragListener(On, Target, "b");
        drag.AddDragListener(On, null, "d");
        drag.AddEndDragListener(On, Target);
        drag.OnBeginDrag(data);
        drag.OnDrag(data);
        drag.OnDrag(data);
        drag.RemoveDragListener();
        drag.OnDrag(data);
        drag.OnEndDrag(data);
        // The end listener, given no param, logs nil last, while a null target is omitted; the
        // drag after removal logs nothing.
        Assert.Equal("T," + data + ",b " + data + ",d " + data + ",d T," + data + ",nil", Log());
    }

    [Fact]
    public void ALongPressFiresAtItsTriggerTimesAndOnceMoreOnRelease()
    {
        Start();
        var go = new GameObject("Press");
        UILongPressTrigger press = UILongPressTrigger.Get(go);
        press.SetTriggerTime(new[] { 0.45f, 0.2f });
        press.AddLongPressListener(On, Target, "p");
        var data = new PointerEventData();

        press.OnPointerDown(data);
        // The first trigger time, 0.45 s, is not reached in one 0.25 s frame.
        TestGame.Frames(1, 0.25f);
        Assert.Equal("", Log());
        // Three more 0.25 s frames while held give indices 0 to 2, the release adds index 3, and
        // frames after release add nothing.
        TestGame.Frames(3, 0.25f);
        press.OnPointerUp(data);
        TestGame.Frames(4, 0.25f);
        Assert.Equal("T,0,p T,1,p T,2,p T,3,p", Log());

        press.OnPointerDown(data);
        // A press released before any trigger time still gives one call, with index 0.
        press.OnPointerUp(data);
        Assert.Equal("T,0,p", Log());

        press.OnPointerDown(data);
        // Deactivating while held ends the press with no call, not even a release entry.
        go.SetActive(false);
        TestGame.Frames(4, 0.25f);
        Assert.Equal("", Log());
    }

    [Fact]
    public void GlobalTouchReportsEveryReleaseAndReleasesOutsideItsRect()
    {
        Start();
        var go = new GameObject("Popup", typeof(RectTransform));
        UIGlobalTouchTrigger touch = UIGlobalTouchTrigger.Get(go);
        touch.AddGlobalListener(On);
        touch.AddIgnoreTargetListener(On, Target);

        // The mouse press at (10, 20) and the touch ending at (70, 0) each give the global
        // listener one entry led by nil; the Moved phase gives none, and only the touch end,
        // outside the popup's rect, also reaches the ignore-target listener.
        Input.SetFrameInputInternal(new Vector3(10f, 20f, 0f), 0);
        TestGame.Frames(2, 0.1f);
        Input.SetFrameInputInternal(Vector3.zero, -1, new Touch { phase = TouchPhase.Moved, position = new Vector2(70f, 0f) });
        TestGame.Frames(1, 0.1f);
        Input.SetFrameInputInternal(Vector3.zero, -1, new Touch { phase = TouchPhase.Ended, position = new Vector2(70f, 0f) });
        TestGame.Frames(1, 0.1f);
        Assert.Equal("nil,10.0,20.0 nil,70.0,0.0 T,70.0,0.0", Log());

        // The trigger stays enabled while either listener remains and disables itself once both
        // are gone.
        touch.RemoveGlobalListener();
        Assert.True(touch.enabled);
        touch.RemoveIgnoreTargetListener();
        Assert.False(touch.enabled);
    }

    [Fact]
    public void SpritesFromAnAssetAnimateFromTheStartFrameToTheEndFrame()
    {
        Start();
        var asset = new UISpriteAsset();
        for (int i = 0; i < 4; i++)
        {
            asset.Set("", new Sprite { name = "s" + i });
        }
        asset.Set("", new Sprite { name = "s1" });
        var go = new GameObject("Icon");
        Image image = go.AddComponent<Image>();
        UISpriteAnimation anim = UISpriteAnimation.Get(go);
        anim.fps = 10;
        // The list takes s0 to s3; Get finds the object the list holds at index 1, and an unknown
        // name gives null.
        anim.spriteList.AddRange(asset.sprites.GetRange(0, 4));
        Assert.Same(anim.spriteList[1], asset.Get("s1"));
        Assert.Null(asset.Get("none"));

        string shown = "";
        // At fps 10 each 0.15 s frame shows the next sprite, starting with the start frame:
        // Play(1, 2) loops s1 s2, and Play(2) without looping runs s2, s3, then holds s3.
        anim.Play(1, 2);
        for (int i = 0; i < 5; i++)
        {
            EngineLoop.RunFrame(0.15f);
            shown += image.sprite.name + " ";
        }
        anim.isLoop = false;
        anim.Play(2);
        for (int i = 0; i < 4; i++)
        {
            EngineLoop.RunFrame(0.15f);
            shown += image.sprite.name + " ";
        }
        Assert.Equal("s1 s2 s1 s2 s1 s2 s3 s3 s3 ", shown);
    }

    [Fact]
    public void APolygonImageTakesHitsOnlyInsideItsColliderPolygon()
    {
        Start();
        var go = new GameObject("Map");
        // The long side is x + y = 100 in local space; moved to x 200, the point (249, 50) is
        // local (49, 50), sum 99, inside, and (251, 50) sums to 101, outside.
        go.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(0f, 0f), new Vector2(100f, 0f), new Vector2(0f, 100f) };
        ImagePolygon image = ImagePolygon.Get(go);
        image.rectTransform.position = new Vector3(200f, 0f, 0f);

        Assert.True(image.IsRaycastLocationValid(new Vector2(210f, 10f), null));
        Assert.True(image.IsRaycastLocationValid(new Vector2(249f, 50f), null));
        Assert.False(image.IsRaycastLocationValid(new Vector2(251f, 50f), null));
        Assert.False(image.IsRaycastLocationValid(new Vector2(10f, 10f), null));
    }

    [Fact]
    public void UVFramesStepTheTextureOffsetThroughTheGridAndEndOrLoop()
    {
        Start();
        var go = new GameObject("Effect");
        var mesh = new GameObject("Mesh");
        mesh.transform.SetParent(go.transform, false);
        MeshRenderer renderer = mesh.AddComponent<MeshRenderer>();
        renderer.sharedMaterial = new Material((Shader)null);
        UVEffectSequenceFrames uv = go.AddComponent<UVEffectSequenceFrames>();
        // A 2 by 2 grid gives a texture scale of 1/2 per axis; at 10 FPS each 0.1 s frame steps
        // one of the 3 frames, so the offsets repeat every three frames.
        uv.row = 2;
        uv.col = 2;
        uv.numFrames = 3;
        uv.FPS = 10;
        uv.loop = true;

        string offsets = "";
        for (int i = 0; i < 4; i++)
        {
            EngineLoop.RunFrame(0.1f);
            offsets += renderer.material.mainTextureOffset.x + ":" + renderer.material.mainTextureOffset.y + " ";
        }
        Assert.Equal("0.5:0.5 0:0 0:0.5 0.5:0.5 ", offsets);
        Assert.Equal(new Vector2(0.5f, 0.5f), renderer.material.mainTextureScale);

        // Without looping the sequence ends within two frames by deactivating its object; Restart
        // and one frame bring it back active at the first offset.
        uv.loop = false;
        TestGame.Frames(2, 0.1f);
        Assert.False(go.activeSelf);
        uv.Restart();
        EngineLoop.RunFrame(0.1f);
        Assert.True(go.activeSelf);
        Assert.Equal(new Vector2(0.5f, 0.5f), renderer.material.mainTextureOffset);
    }

    [Fact]
    public void RenderQueuesAreSortedByDistanceFromTheCamera()
    {
        Start();
        var camera = new GameObject("Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0f, 0f, -10f);
        var root = new GameObject("Scene");
        RenderQueueAutoSort sort = root.AddComponent<RenderQueueAutoSort>();
        var renderers = new MeshRenderer[4];
        float[] depths = { 5f, 1f, 5f, 3f };
        for (int i = 0; i < 4; i++)
        {
            var child = new GameObject("Prop" + i);
            child.transform.SetParent(root.transform, false);
            // Props sit 15, 11, 15 and 13 units in front of the camera along z.
            child.transform.position = new Vector3(i, 0f, depths[i]);
            renderers[i] = child.AddComponent<MeshRenderer>();
            renderers[i].sharedMaterial = new Material((Shader)null);
            child.AddComponent<RenderQueueModifier_ForArtist>();
        }
        EngineLoop.RunFrame(0.1f);
        Assert.Equal(3000, renderers[3].material.renderQueue);

        sort.startQueue = 3000;
        sort.gap = 10;
        sort.ScanChild();
        sort.AdjustQueueGap();
        sort.UpdateRenderQueue();
        // Equal depths share startQueue at the far end, and each nearer depth adds one gap: 15
        // gives 3000, 13 gives 3010, 11 gives 3020.
        Assert.Equal(new[] { 3000, 3020, 3000, 3010 }, Array.ConvertAll(renderers, r => r.material.renderQueue));

        sort.autoGapOder = 2;
        sort.AdjustQueueGap();
        sort.UpdateRenderQueue();
        // With autoGapOder 2 every queue drops by 20, twice the gap of 10.
        Assert.Equal(new[] { 2980, 3000, 2980, 2990 }, Array.ConvertAll(renderers, r => r.material.renderQueue));
    }

    [Fact]
    public void ALuaComponentLivesOnAGameObjectThroughItsLifecycle()
    {
        Start();
        LuaTable sub = Lua<LuaTable>("Class", "Sub");
        LuaTable baseClass = Lua<LuaTable>("Class", "Base");
        var go = new GameObject("Holder");

        LuaTable component = LuaComponentContainer.Add(go, sub);
        // Adding the same class again returns the existing instance, and Get by the base class
        // finds the Sub instance; a class outside that chain gives null.
        Assert.Same(component, LuaComponentContainer.Add(go, sub));
        Assert.Same(component, LuaComponentContainer.Get(go, baseClass));
        Assert.Null(LuaComponentContainer.Get(go, Lua<LuaTable>("Class", "Other")));
        EngineLoop.RunFrame(0.1f);
        // With no frame between them, deactivating and reactivating log OnDisable then OnEnable.
        go.SetActive(false);
        go.SetActive(true);
        Assert.Equal("Sub.Awake Sub.OnEnable Sub.Update Sub.OnDisable Sub.OnEnable", Log());

        // Removing by the base class removes the Sub instance; Get stops finding it at once, and
        // by the end of the next frame it has logged OnDisable and OnDestroy.
        LuaComponentContainer.Remove(go, baseClass);
        Assert.Null(LuaComponentContainer.Get(go, sub));
        EngineLoop.RunFrame(0.1f);
        Assert.Equal("Sub.OnDisable Sub.OnDestroy", Log());

        // Added to an inactive object, Adder adds Sub from its Awake: each is enabled once.
        var later = new GameObject("Later");
        later.SetActive(false);
        // Registers Test.AddSub as a C# function adding Sub to the inactive object, for Adder's
        // Awake to call.
        main.luaState.BeginModule(null);
        main.luaState.BeginStaticLibs("Test");
        main.luaState.RegFunction("AddSub", L => { LuaComponentContainer.Add(later, sub); return 0; });
        main.luaState.EndStaticLibs();
        main.luaState.EndModule();
        LuaComponentContainer.Add(later, Lua<LuaTable>("Class", "Adder"));
        later.SetActive(true);
        UnityEngine.Object.DestroyImmediate(later);
        // Each lifecycle step runs Adder then Sub, and each component gets OnEnable, OnDisable and
        // OnDestroy once.
        Assert.Equal("Adder.Awake Sub.Awake Adder.OnEnable Sub.OnEnable Adder.OnDisable Sub.OnDisable Adder.OnDestroy Sub.OnDestroy", Log());
    }

    [Fact]
    public void ALuaComponentHidingItsObjectInUpdateDisablesEachComponentOnce()
    {
        Start();
        var go = new GameObject("Holder");
        LuaComponentContainer.Add(go, Lua<LuaTable>("Class", "Hider"));
        LuaComponentContainer.Add(go, Lua<LuaTable>("Class", "Sub"));
        // Drops whatever the two Adds logged, so only the hide shows.
        Log();
        main.luaState.GetFunction("Hide").Call(go);
        // In this frame Hider's Update deactivates the object; Sub logs no Update, and each
        // component logs OnDisable once.
        EngineLoop.RunFrame(0.1f);
        Assert.False(go.activeSelf);
        Assert.Equal("Hider.OnDisable Sub.OnDisable", Log());

        // The cast passes null as one argument, so hide becomes nil and Hider stops hiding;
        // reactivating then enables each component once, without a frame.
        main.luaState.GetFunction("Hide").Call((object)null);
        go.SetActive(true);
        Assert.Equal("Hider.OnEnable Sub.OnEnable", Log());
    }
}
