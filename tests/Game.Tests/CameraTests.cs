using System;
using Framework;
using LuaInterface;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Animation = UnityEngine.Animation;
using Object = UnityEngine.Object;

/// <summary>
/// Follow cameras, shakes, photos, animation and Spine events, timed destroys and the artist
/// components, under the frame loop.
/// </summary>
public class CameraTests
{
    /// <summary>
    /// With a quarter-second step, 4 frames make one second of scaled time; the durations in the
    /// tests below are counted in these steps.
    /// </summary>
    private const float Frame = 0.25f;

    private static void Frames(int count, float dt = Frame)
    {
        TestGame.Frames(count, dt);
    }

    /// <summary>
    /// Compares by straight-line distance, so the tolerance bounds the whole error and not each
    /// axis; the failure message prints the vectors to two decimals.
    /// </summary>
    private static void AssertNear(Vector3 expected, Vector3 actual, float tolerance = 1e-2f)
    {
        Assert.True(Vector3.Distance(expected, actual) < tolerance, "expected " + expected + ", got " + actual);
    }

    /// <summary>
    /// Starts the program with a Main.lua whose Hear(...) notes every call (a table as its name);
    /// Heard() gives the notes so far and clears them, Last() the last argument heard.
    /// </summary>
    private static GameMain StartLua()
    {
        // select('#', ...) also counts trailing nils, so a nil parameter still shows up as "nil".
        // That is why the Spine log below ends its entries with ",nil".
        return GameObjectUtilTests.Start(@"
            local heard, last = {}, nil
            function Hear(...)
                local args = {}
                for i = 1, select('#', ...) do
                    local a = select(i, ...)
                    args[i] = type(a) == 'table' and a.name or tostring(a)
                    last = a
                end
                heard[#heard + 1] = table.concat(args, ',')
            end
            function Heard() local s = table.concat(heard, ' ') heard = {} return s end
            function Last() return last end
            target = { name = 'target' }
            function Target() return target end");
    }

    /// <summary>
    /// The Lua function ignores the 0. The result joins the calls with spaces and each call's
    /// arguments with commas.
    /// </summary>
    private static string Heard(GameMain main)
    {
        return main.luaState.GetFunction("Heard").Invoke<int, string>(0);
    }

    /// <summary>
    /// An aspect of 1.6 sets how wide an orthographic view is: at size 5 the half-width is 5 × 1.6
    /// = 8, which the follow test's x range depends on.
    /// </summary>
    private static Camera NewCamera(bool orthographic)
    {
        Camera camera = new GameObject("Camera").AddComponent<Camera>();
        camera.orthographic = orthographic;
        camera.aspect = 1.6f;
        return camera;
    }

    [Fact]
    public void CameraBoundsClampsTheCameraUntilUnbound()
    {
        EngineLoop.Reset();
        Camera camera = NewCamera(true);
        CameraBounds.BoundCamera(camera.gameObject, 0, 0, 10, 5);
        camera.transform.position = new Vector3(20, -3, 7);
        Frames(1);
        // Assert.Equal compares through Equals, exactly per component, not with the 1e-5 tolerance
        // of ==. Here x 20 clamps to 10 and y -3 clamps to 0, which matches limits of 0 to 10 in x
        // and 0 to 5 in y; z 7 is left untouched.
        Assert.Equal(new Vector3(10, 0, 7), camera.transform.position);

        // Once unbound, the same out-of-range position survives a frame unchanged.
        CameraBounds.UnBoundCamera(camera.gameObject);
        camera.transform.position = new Vector3(20, -3, 7);
        Frames(1);
        Assert.Equal(new Vector3(20, -3, 7), camera.transform.position);
    }

    [Fact]
    public void CameraFollowTargetKeepsItsOffsetAndTheViewInsideTheMap()
    {
        EngineLoop.Reset();
        Camera camera = NewCamera(true);
        var follow = camera.gameObject.AddComponent<CameraFollowTarget>();
        var target = new GameObject("Target");
        target.transform.position = new Vector3(1, 0, 50);
        follow.SetCameraBound(0, 0, 100, 100);
        follow.SetTarget(target);

        // Size 5 and aspect 1.6: x stays within [8, 92] and z within [5, 95].
        Frames(1);
        // Target x 1 is below the lowest allowed x of 8, so the camera goes to 8. Its y is the
        // target's y plus 3.2, and z 50 already lies inside [5, 95].
        Assert.Equal(new Vector3(8, 3.2f, 50), camera.transform.position);
        target.transform.position = new Vector3(40, 1, 60);
        Frames(1);
        Assert.Equal(new Vector3(40, 4.2f, 60), camera.transform.position);
        target.transform.position = new Vector3(99, 0, 99);
        Frames(1);
        // 99 clamps to 92 in x and to 95 in z, while y falls back to 0 + 3.2 because the target's
        // y went back to 0.
        Assert.Equal(new Vector3(92, 3.2f, 95), camera.transform.position);
    }

    [Fact]
    public void SFollowTargetFollowsOnceWhenNotAlwaysUseableAndStopsWithoutATarget()
    {
        EngineLoop.Reset();
        var target = new GameObject("Target");
        target.transform.position = new Vector3(1, 2, 3);
        var camera = new GameObject("Camera");
        var follow = camera.AddComponent<SFollowTarget>();
        follow.target = target.transform;
        follow.alwayUseable = false;
        Frames(1);
        // One frame puts the camera at the target's x and z, 3.2 above it.
        Assert.Equal(new Vector3(1, 5.2f, 3), camera.transform.position);
        // The == null check uses Unity object equality, so it is true once the component has been
        // destroyed. With alwayUseable false, that happens after its single follow.
        Assert.True(follow == null);
        target.transform.position = new Vector3(9, 9, 9);
        Frames(1);
        // The camera stays where it was left, since nothing is following any more.
        Assert.Equal(new Vector3(1, 5.2f, 3), camera.transform.position);

        var idle = new GameObject("Idle").AddComponent<SFollowTarget>();
        Frames(1);
        // A follower with no target ends up disabled after one frame.
        Assert.False(idle.enabled);
    }

    [Fact]
    public void CameraMmoFollowEasesOntoAMovingTargetAndAShakeEndsWhereItBegan()
    {
        EngineLoop.Reset();
        Camera camera = NewCamera(false);
        camera.fieldOfView = 40;
        var target = new GameObject("Target");
        var editor = camera.gameObject.AddComponent<CameraMmoFollowForEditor>();
        editor.focusTransform = target.transform;
        editor.focusYOffset = 1;
        CameraMmoFollow follow = CameraMmoFollow.Get(camera.gameObject);
        Assert.Same(camera.GetComponent<CameraMmoFollow>(), follow);
        // 40 frames (10 s) give the easing time to settle within AssertNear's tolerance. Offset
        // (0, 5, -8.66) is (0, 10·cos 60°, -10·sin 60°), and it is added to the focus (0, 1, 0)
        // that lies 1 above the target.
        Frames(40);
        // Pitch 60, yaw 0, dist 10 from the focus 1 above the target: offset (0, 5, -8.66).
        Vector3 rest = new Vector3(0, 6, -8.660254f);
        AssertNear(rest, camera.transform.position);
        // With precision 2 both values are rounded to two decimals; the follow keeps the 40° field
        // of view as it was set.
        Assert.Equal(40f, camera.fieldOfView, 2);

        // The target moves; the focus follows it by SmoothDamp with PosSmoothLag.
        target.transform.position = new Vector3(10, 0, 0);
        Vector3 velocity = Vector3.zero;
        // This must run before Frames(1) so it starts from the focus as it was before the step. It
        // repeats one SmoothDamp step with the follower's own lag and the 0.25 s frame, starting
        // from zero velocity, which assumes the settled focus has practically stopped moving.
        Vector3 focus = Vector3.SmoothDamp(follow.curArg.focusPos, new Vector3(10, 1, 0), ref velocity, follow.PosSmoothLag, Mathf.Infinity, Frame);
        Frames(1);
        AssertNear(focus + new Vector3(0, 5, -8.660254f), camera.transform.position);
        Frames(40);
        rest = new Vector3(10, 6, -8.660254f);
        AssertNear(rest, camera.transform.position);

        // Horizonal: along the camera's right, side to side, decaying by 0.1 a step.
        follow.shaker.Shake(0.6f, 1f, ShakeMode.Horizonal);
        Frames(1);
        // Yaw is 0, so the camera's right is world x, and the shake appears as a signed x offset
        // from rest.
        float first = camera.transform.position.x - rest.x;
        Assert.Equal(1f, Math.Abs(first), 2);
        Frames(1);
        // With an amplitude of 1, for example, an offset of +1 is followed by -0.9 on the other
        // side.
        Assert.Equal(-0.9f * first, camera.transform.position.x - rest.x, 2);
        Frames(1);
        Assert.True(follow.shaker.isShaking());
        Frames(1);
        // By the fourth frame the shake is over and the camera is back exactly at rest.
        AssertNear(rest, camera.transform.position);
        Assert.False(follow.shaker.isShaking());

        // Once settled, another writer's move of the camera stands.
        camera.transform.position = new Vector3(0, 50, 0);
        // A settled follower does not rewrite the position, even though (0, 50, 0) is far from the
        // focus.
        Frames(1);
        Assert.Equal(new Vector3(0, 50, 0), camera.transform.position);
    }

    [Fact]
    public void CameraCurveFollowLooksAtTheTargetFromAlongThePivotLine()
    {
        EngineLoop.Reset();
        Camera camera = NewCamera(false);
        var target = new GameObject("Target");
        var pivot = new GameObject("Pivot");
        pivot.transform.position = new Vector3(0, -1, 1);
        var editor = camera.gameObject.AddComponent<CameraCurveFollowForEditor>();
        editor.focusTransform = target.transform;
        editor.pivotTransform = pivot.transform;
        editor.pitchAngle = 0;
        CameraCurveFollow follow = CameraCurveFollow.Get(camera.gameObject);
        follow.SmoothLag = 0.2f;
        follow.PosSmoothLag = 0.2f;
        // With both lags at 0.2, 20 frames (5 s) are enough for it to settle.
        Frames(20);
        // The camera stands 10 from the focus at the origin, on the line from the pivot (0, -1, 1)
        // through the focus, whose direction is (0, 1, -1)/√2. That gives 10 × 0.7071 = 7.071 up
        // and 7.071 back.
        AssertNear(new Vector3(0, 7.071068f, -7.071068f), camera.transform.position);
        // Forward is the reverse of that direction, so the camera looks at the focus.
        AssertNear(new Vector3(0, -0.7071068f, 0.7071068f), camera.transform.forward);

        // The pivot's x follows the focus, so a sideways move carries the camera along.
        target.transform.position = new Vector3(5, 0, 0);
        Frames(20);
        // The whole view shifts by exactly the target's 5 in x, so the pivot keeps its y and z
        // offset from the focus.
        AssertNear(new Vector3(5, 7.071068f, -7.071068f), camera.transform.position);
    }

    [Fact]
    public void APhotoShowsAPooledRenderTextureAndGivesItBack()
    {
        EngineLoop.Reset();
        PhotoProducerCache cache = PhotoProducerCache.Instance;
        var material = new Material((Shader)null);
        cache.SetPhotoMaterial(material);
        cache.SetCullingLayer(8);
        // The size is 131 by 64 with a pool of one, as the drop below shows.
        cache.SetCapacity(131, 64, 1);
        PhotoBase photo = PhotoBase.Add(new GameObject("Photo"));
        ((RectTransform)photo.transform).sizeDelta = new Vector2(130.2f, 64);
        RawImage image = photo.GetComponent<RawImage>();
        Assert.Same(material, image.material);

        photo.TurnOn();
        PhotoProducer producer = photo.producer;
        RenderTexture rt = producer.renderTexture;
        Assert.Same(rt, image.texture);
        // Width 131 comes from a sizeDelta width of 130.2, so fractional sizes go up to the next
        // whole pixel.
        Assert.Equal((131, 64, 32, 2), (rt.width, rt.height, rt.depth, rt.antiAliasing));
        Assert.Same(rt, producer.rtCamera.targetTexture);
        // Culling layer 8 becomes the mask bit 1 << 8 = 256.
        Assert.Equal(256, producer.rtCamera.cullingMask);
        Assert.True(producer.producerContainer.activeSelf);

        var model = new GameObject("Model");
        new GameObject("Part").transform.SetParent(model.transform);
        photo.ShowTarget(model, true);
        Assert.Same(producer.targetContainer.transform, model.transform.parent);
        // With true, the model's child Part is moved to layer 8 as well.
        Assert.Equal(8, model.transform.GetChild(0).gameObject.layer);
        photo.SetCameraPosition(0, 1, -5);
        Assert.Equal(new Vector3(0, 1, -5), producer.rtCamera.transform.localPosition);
        photo.enabled = false;
        // Disabling the photo deactivates its producer's container.
        Assert.False(producer.producerContainer.activeSelf);

        // Back in the pool, the same producer goes to the next photo of that size; one past the
        // capacity is dropped.
        photo.TurnOff();
        Assert.False(photo.IsOn);
        PhotoBase other = PhotoBase.Add(new GameObject("Other"));
        other.TurnOn(130.5f, 64);
        // 130.5 also maps to the 131-wide producer, so the pooled one is reused.
        Assert.Same(producer, other.producer);
        photo.TurnOn(131, 64);
        // The pool is now empty, so photo gets a fresh producer.
        Assert.NotSame(producer, photo.producer);
        GameObject dropped = photo.producer.producerContainer;
        // other's producer refills the pool of one. When the destroyed photo's producer comes back
        // there is no room, and its container is destroyed.
        other.TurnOff();
        Object.Destroy(photo.gameObject);
        // Object.Destroy is deferred, so frames have to run before == null is true.
        Frames(2);
        Assert.True(dropped == null);
        Assert.True(producer.producerContainer != null);
    }

    [Fact]
    public void AnimationEventsReachLuaFromAnAnimatorAndFromAnAnimationBelowAListener()
    {
        GameMain main = StartLua();
        var clip = new AnimationClip { name = "wave", length = 1 };
        var evt = new AnimationEvent { time = 0.6f, functionName = "OnAnimationEvent" };
        clip.AddEvent(evt);
        var go = new GameObject("Waver");
        go.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController(clip);
        AnimationEventListener.Get(go).AddListener(main.luaState.GetFunction("Hear"), null);
        // Two frames reach 0.5 s, still short of the event at 0.6.
        Frames(2);
        Assert.Equal("", Heard(main));
        Frames(1);
        // The third frame reaches 0.75 s, past 0.6. With a null table the event is the only
        // argument Hear gets, and Last shows it is the same AnimationEvent object.
        Assert.Equal(evt.ToString(), Heard(main));
        Assert.Same(evt, main.luaState.GetFunction("Last").Invoke<int, object>(0));

        // A parent's listener reaches the Animations below it, inactive ones too, with its table.
        var parent = new GameObject("Parent");
        var child = new GameObject("Child");
        child.transform.SetParent(parent.transform);
        child.SetActive(false);
        child.AddComponent<Animation>().clip = clip;
        LuaTable target = main.luaState.GetFunction("Target").Invoke<int, LuaTable>(0);
        AnimationEventListenerIncludingChildren.Get(parent).AddListener(main.luaState.GetFunction("Hear"), target);
        Frames(1);
        child.SetActive(true);
        // Three frames after activation make 0.75 s of the clip, past the event, and the
        // listener's table comes first.
        Frames(3);
        Assert.Equal("target," + evt, Heard(main));

        // After RemoveListener, even an explicit Play with time past the event reaches no one.
        AnimationEventListenerIncludingChildren.Get(parent).RemoveListener();
        child.GetComponent<Animation>().Play();
        Frames(3);
        Assert.Equal("", Heard(main));
    }

    [Fact]
    public void SpineEventsReachLuaWithTheirKeysAndCompleteOnlyWhenNotLooping()
    {
        GameMain main = StartLua();
        var data = new SkeletonData { Name = "hero" };
        var attack = new Spine.Animation("attack", 1);
        attack.Events.Add(new Spine.Event(0.5f, new EventData("hit")) { String = "left" });
        data.Animations.Add(attack);
        data.Animations.Add(new Spine.Animation("idle", 1));
        var go = new GameObject("Hero");
        SkeletonAnimation skeleton = go.AddComponent<SkeletonAnimation>();
        skeleton.skeletonDataAsset = new SkeletonDataAsset(data);
        var handler = go.AddComponent<SpineActionEventHandler>();
        handler.AddActionEventListener(main.luaState.GetFunction("Hear"), main.luaState.GetFunction("Target").Invoke<int, LuaTable>(0));
        Frames(1);

        skeleton.AnimationState.SetAnimation(0, "attack", false);
        Frames(4);
        // Four frames cover attack's 1 s. The log holds an entry before the hit, the hit event
        // with its String "left", and an entry at the end, each led by the target table.
        Assert.Equal("target,attack,0,nil target,attack,hit,left target,attack,1,nil", Heard(main));
        skeleton.AnimationState.SetAnimation(0, "idle", true);
        Frames(8);
        // idle loops through two of its 1-second cycles here, yet after idle's opening entry
        // nothing more is logged for it.
        Assert.Equal("target,attack,3,nil target,attack,2,nil target,idle,0,nil", Heard(main));

        // A C# callback takes the place of the Lua handler.
        string heard = null;
        handler.AddActionEventListener((anim, key, param) => heard = anim + "," + key);
        skeleton.AnimationState.SetAnimation(0, "attack", false);
        // The callback fires inside SetAnimation with no frame stepped, its key reads as
        // actionStart, and the Lua log stays empty.
        Assert.Equal("attack,actionStart", heard);
        Assert.Equal("", Heard(main));
    }

    [Fact]
    public void AutoDestroyDurationDestroysItsObjectAfterItsTime()
    {
        EngineLoop.Reset();
        var go = new GameObject("Effect");
        AutoDestroyDuration.Get(go).Duration = 0.5f;
        // After two frames, exactly the 0.5 s duration has passed and the object still exists.
        Frames(2);
        Assert.False(go == null);
        // At 0.75 s it is gone.
        Frames(1);
        Assert.True(go == null);
    }

    [Fact]
    public void EnableRestartAnimationRestartsTheClipOnReEnable()
    {
        EngineLoop.Reset();
        var clip = new AnimationClip { name = "run", length = 2 };
        clip.AddEvent(new AnimationEvent { time = 0.1f, functionName = "OnAnimationEvent" });
        var go = new GameObject("Runner");
        var animator = go.AddComponent<Animator>();
        animator.runtimeAnimatorController = new RuntimeAnimatorController(new AnimationClip { name = "other" }, clip);
        int events = 0;
        AnimationEventListener.Get(go).AddListener(e => events++);
        go.AddComponent<EnableRestartAnimation_ForArtist>().animators = animator;
        animator.Play("run", 0, 0);
        Frames(4);
        go.SetActive(false);
        go.SetActive(true);
        Frames(4);
        // Without the restart, run would be at 1 s to 2 s after re-enabling and would never cross
        // the event at 0.1 again, giving 1. The restart replays run from 0, so 4 frames (1 s) fire
        // it a second time. The clip stays run even though the controller lists "other" first.
        Assert.Equal(2, events);
        Assert.Equal("run", animator.GetCurrentAnimatorClipInfo(0)[0].clip.name);
    }

    [Fact]
    public void AnimationRandomDelayHoldsTheAnimationAndParticlesUpToASecond()
    {
        EngineLoop.Reset();
        var go = new GameObject("Flag");
        var animation = go.AddComponent<Animation>();
        animation.clip = new AnimationClip { name = "flap", length = 5 };
        var particles = new GameObject("Sparks").AddComponent<ParticleSystem>();
        particles.transform.SetParent(go.transform);
        go.AddComponent<AnimationRandomDelay_ForArtist>();
        Frames(1, 0.01f);
        Assert.False(animation.isPlaying);
        Assert.True(particles.isPaused);
        // 101 frames of 0.01 s pass the longest possible delay of one second, whatever random
        // value was drawn.
        Frames(101, 0.01f);
        Assert.True(animation.isPlaying);
        Assert.True(particles.isPlaying);
    }

    [Fact]
    public void FrameAnimatorStepsThroughTheSheetThenHides()
    {
        EngineLoop.Reset();
        var go = new GameObject("Sheet");
        var renderer = go.AddComponent<MeshRenderer>();
        renderer.sharedMaterial = new Material((Shader)null);
        var sheet = go.AddComponent<FrameAnimator_ForArtist>();
        sheet.column = 4;
        sheet.row = 2;
        sheet.fps = 4;
        Frames(1);
        // Cells are 1/4 wide and 1/2 high. At 0.25 s and 4 fps the sheet is on cell 1, which is
        // column 1 of the top row: offset (0.25, 0.5).
        Assert.Equal(new Vector2(0.25f, 0.5f), renderer.material.mainTextureOffset);
        Frames(4);
        // At 1.25 s it is on cell 5, column 1 of the second row: offset (0.25, 0).
        Assert.Equal(new Vector2(0.25f, 0f), renderer.material.mainTextureOffset);
        Frames(2);
        Assert.True(go.activeSelf);
        Frames(1);
        // The 4 × 2 cells at 4 fps last 2 s. At 1.75 s the object is still shown, and at 2 s it
        // hides.
        Assert.False(go.activeSelf);

        // With a delay it stays hidden until the delay is over.
        var late = new GameObject("Late");
        late.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
        late.AddComponent<FrameAnimator_ForArtist>().delayTime = 0.5f;
        // At 0.5 s, equal to the delay, it is still hidden; at 0.75 s it appears.
        Frames(2);
        Assert.False(late.activeSelf);
        Frames(1);
        Assert.True(late.activeSelf);
    }

    [Fact]
    public void LightToolScalesIntensityAndSaturationAndRevertsThem()
    {
        EngineLoop.Reset();
        var light = new GameObject("Sun").AddComponent<Light>();
        light.intensity = 2;
        light.color = new Color(1, 0, 0, 1);
        var gone = new GameObject("Gone").AddComponent<Light>();
        var tool = new GameObject("Tool").AddComponent<LightTool_ForArtist>();
        tool.lights.Add(light);
        tool.lights.Add(gone);
        Object.DestroyImmediate(gone.gameObject);
        tool.IntensityPercent = 1.5f;
        tool.ColorSPercent = 0.5f;
        tool.Go();
        // Go removes the destroyed light from the list.
        Assert.Single(tool.lights);
        Assert.Equal(3f, light.intensity, 4);
        // Intensity goes 2 × 1.5 = 3. Halving the saturation of pure red at full value gives (1,
        // 0.5, 0.5).
        Assert.Equal(new Color(1, 0.5f, 0.5f, 1), light.color);
        tool.Revert();
        Assert.Equal(2f, light.intensity, 4);
        Assert.Equal(new Color(1, 0, 0, 1), light.color);
    }

    [Fact]
    public void SceneObjectGeneratorCopiesInRingsByLayer()
    {
        EngineLoop.Reset();
        var generator = new GameObject("Generator").AddComponent<SceneObjectGenerateor_ForArtist>();
        generator.toCopy = new GameObject("Tree");
        generator.side = 4;
        generator.clip = 2;
        generator.radius = 2;
        generator.height = 4;
        generator.Genarate();
        generator.Modify();
        Assert.Equal(1, generator.transform.childCount);
        Transform group = generator.transform.GetChild(0);
        Assert.Equal("New0", group.name);
        Assert.Equal(8, group.childCount);
        // Each ring has 4 copies 90° apart at radius 2. Child 1 is the second copy of the first
        // ring, at y 0.
        AssertNear(new Vector3(0, 0, 2), group.GetChild(1).localPosition);
        // Child 6 is the third copy of the second ring: 180° puts it at x -2, and 4 / 2 puts that
        // ring at y 2. The ring index becomes the name suffix.
        AssertNear(new Vector3(-2, 2, 0), group.GetChild(6).localPosition);
        Assert.Equal("Tree1", group.GetChild(6).name);

        generator.side = 0;
        generator.Genarate();
        // Generating with side 0 still leaves a single child.
        Assert.Equal(1, generator.transform.childCount);
    }

    [Fact]
    public void ScrollMaterialUVScrollsWithTimeAndStopsWithoutARenderer()
    {
        EngineLoop.Reset();
        var go = new GameObject("River");
        var renderer = go.AddComponent<MeshRenderer>();
        renderer.sharedMaterial = new Material((Shader)null);
        var scroll = go.AddComponent<ScrollMaterialUV_ForArtist>();
        scroll.scrollSpeed_X = 1;
        Frames(3);
        // Offsets grow with time: 0.75 in x after 0.75 s, with y moving half as fast.
        Assert.Equal(new Vector2(0.75f, 0.375f), renderer.material.mainTextureOffset);
        Frames(2);
        // At 1.25 s, x wraps from 1.25 to 0.25 and y reaches 0.625.
        Assert.Equal(new Vector2(0.25f, 0.625f), renderer.material.mainTextureOffset);

        var bare = new GameObject("Bare").AddComponent<ScrollMaterialUV_ForArtist>();
        Frames(1);
        // A scroller with no renderer ends up disabled after one frame.
        Assert.False(bare.enabled);
    }

    [Fact]
    public void VibrateThisSwingsBetweenItsLengthsByPingPongOrByItsCurve()
    {
        EngineLoop.Reset();
        var go = new GameObject("Buoy");
        go.transform.localPosition = new Vector3(0, 1, 0);
        var vibrate = go.AddComponent<VibrateThis_ForArtist>();
        vibrate.direction = VibrateThis_ForArtist.Direction.y;
        vibrate.isOffsetRandom = false;
        vibrate.LeftLength = -2;
        vibrate.RightLength = 2;
        vibrate.speed = 2;
        // It starts at its origin heading right; at 1 s it turns at the right end.
        float[] expected = { 1.5f, 2f, 2.5f, 3f, 2.5f, 2f };
        // Each frame moves speed 2 × 0.25 s = 0.5, and the right end is origin 1 + RightLength 2 =
        // 3.
        foreach (float y in expected)
        {
            Frames(1);
            Assert.Equal(y, go.transform.localPosition.y, 4);
        }

        var curved = new GameObject("Curved").AddComponent<VibrateThis_ForArtist>();
        curved.direction = VibrateThis_ForArtist.Direction.x;
        curved.isOffsetRandom = false;
        curved.useCurve = true;
        curved.offset = -1.625f;
        curved.LeftLength = -2;
        curved.RightLength = 2;
        curved.speed = 2;
        curved.curve = new AnimationCurve();
        // Both keys have zero tangents, so between them the curve is the smoothstep 3t² − 2t³.
        curved.curve.AddKey(new Keyframe(0, 0, 0, 0));
        curved.curve.AddKey(new Keyframe(1, 1, 0, 0));
        // At t = 0.25 the smoothstep gives 0.1875 − 0.03125 = 0.15625, which maps from -2 across
        // the span of 4 to x = -1.375.
        Frames(1);
        // Curve time (1.75 - 1.625) * 2 = 0.25 on a flat-ended curve gives 0.15625.
        Assert.Equal(-2f + 4f * 0.15625f, curved.transform.localPosition.x, 4);
    }
}
