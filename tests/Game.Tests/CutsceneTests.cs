using System;
using System.Collections.Generic;
using System.IO;
using Framework;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Cut-scene takes played under the frame loop: hand-written take files in the test's data folder,
/// loaded through ResourceCache, started with the program's provider and event handler, whose
/// game-side events reach a Lua function of the test's Main.lua. Also the eases and Bezier paths.
/// </summary>
public class CutsceneTests
{
    private const float Frame = 0.25f;

    private const string Skill = @"{""modelNames"": [""fx/slash.prefab""], ""actions"": [
        {""method"": ""position"", ""go"": ""Player"", ""time"": 2, ""easeType"": 0, ""path"": [{""x"": 0}, {""x"": 4}]},
        {""method"": ""playSpinAnimation"", ""go"": ""Player"", ""delay"": 0.5, ""floats"": [1], ""bools"": [false, true], ""strings"": [""attack""]},
        {""method"": ""invokemethod"", ""go"": ""Player"", ""delay"": 0.25, ""strings"": [""X"", ""PlaySound""],
            ""eventParams"": [{""val_string"": ""snd/slash.wav""}, {""val_float"": 0.5}]},
        {""method"": ""invokemethod"", ""go"": ""fx/slash.prefab"", ""delay"": 0.5, ""strings"": [""X"", ""PlayEffect""],
            ""eventParams"": [{""val_string"": ""fx/hit.prefab""}, {""val_vect3"": {""x"": 1, ""y"": 2}}, {""val_bool"": true}]},
        {""method"": ""FadeColorCamera"", ""go"": ""FadeUI"", ""delay"": 1, ""strings"": ["""", ""UICamera""], ""floats"": [0.5, 0.5, 0.5],
            ""ints"": [100, 3, 1], ""colors"": [{""a"": 0}, {""a"": 1}], ""easeType"": 21},
        {""method"": ""hurt"", ""go"": ""Target"", ""delay"": 1.5, ""strings"": [""Target"", ""fx/hit.prefab"", ""hp_chest"", ""snd/hit.wav""],
            ""bools"": [true], ""floats"": [120, 0.5, 3, 0], ""ints"": [2]},
        {""method"": ""invokemethod"", ""go"": ""Target"", ""delay"": 1.5, ""strings"": [""X"", ""SendMsg""],
            ""eventParams"": [{""val_string"": ""a""}, {""val_string"": ""b""}, {""val_string"": ""c""}, {""val_string"": ""d""}]}]}";

    private static void Frames(int count)
    {
        TestGame.Frames(count, Frame);
    }

    /// <summary>
    /// Starts the program on a data folder holding the takes (name, then JSON, under
    /// StreamingAssets/takes/) and two effect prefabs, with a Main.lua whose OnTakeEvent notes each
    /// event (vectors as x y z, objects by name); Heard() gives the notes so far and clears them.
    /// </summary>
    private static GameMain Start(params string[] takes)
    {
        var files = new List<string> { "StreamingAssets/fx/slash.prefab", "", "StreamingAssets/fx/hit.prefab", "", "Lua/Main.lua", @"
            function Main() end
            local heard = {}
            function OnTakeEvent(...)
                local args = {}
                for i = 1, select('#', ...) do
                    local a = select(i, ...)
                    if type(a) == 'table' then a = a.x .. ' ' .. a.y .. ' ' .. a.z
                    elseif type(a) == 'userdata' then a = tostring(a):gsub(' %(.*', '') end
                    args[i] = tostring(a)
                end
                heard[#heard + 1] = table.concat(args, ',')
                if ... == 'hurt' then hurt = select(2, ...) end
            end
            function Heard() local s = table.concat(heard, ' ') heard = {} return s end
            function Hurt() return hurt end" };
        for (int i = 0; i < takes.Length; i += 2)
        {
            files.Add("StreamingAssets/takes/" + takes[i]);
            files.Add(takes[i + 1]);
        }
        AMJsonTakeCache.Clear();
        GameMain main = TestGame.Start(TestGame.Data(files.ToArray()));
        Frames(1);
        return main;
    }

    private static string Heard(GameMain main)
    {
        return main.luaState.GetFunction("Heard").Invoke<int, string>(0);
    }

    /// <summary>
    /// Loads the take and the prefabs it lists through ResourceCache, then plays it with the player.
    /// </summary>
    private static AMAnimatorController Play(GameMain main, string take, GameObject player)
    {
        ResourceCache.Instance.GetResource(take, (ResourceListener.CompleteHandler)null);
        Frames(2);
        AMJsonTakeCache.AddTakeResources(take);
        AMJsonTakeCache.GetTakeResources(take, out List<string> prefabs, out List<string> sounds);
        foreach (string prefab in prefabs ?? new List<string>())
        {
            ResourceCache.Instance.GetResource(prefab, (ResourceListener.CompleteHandler)null);
        }
        Frames(prefabs == null ? 0 : 2 * prefabs.Count);
        var controller = new GameObject("Cutscene").AddComponent<AMAnimatorController>();
        controller.resPrivider = new AMResourceCacheProvider();
        controller.evtHandler = new AMEventHandler(main.luaState.GetFunction("OnTakeEvent"));
        controller.player = player;
        Assert.True(controller.Play(take));
        return controller;
    }

    /// <summary>
    /// The player (Hero, at (10, 0, 5), with a skeleton that has a 3 s attack and a bone hand at
    /// x 1), a target, a UI camera and a fade overlay.
    /// </summary>
    private static GameObject Scene()
    {
        var data = new SkeletonData { Name = "hero" };
        var root = new BoneData("root", null);
        data.Bones.AddRange(new[] { root, new BoneData("hand", root) { X = 1f } });
        data.Animations.Add(new Spine.Animation("attack", 3f));
        var hero = new GameObject("Hero");
        hero.transform.position = new Vector3(10, 0, 5);
        var body = new GameObject("Body");
        body.transform.SetParent(hero.transform, false);
        body.AddComponent<SkeletonAnimation>().skeletonDataAsset = new SkeletonDataAsset(data);
        new GameObject("Target");
        new GameObject("UICamera").AddComponent<Camera>();
        var canvas = new GameObject("Canvas");
        canvas.transform.SetParent(new GameObject("FadeUI").transform, false);
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<Image>();
        return hero;
    }

    [Fact]
    public void ATakeMovesItsObjectsAndFiresItsEventsOnceEachAtTheirTimes()
    {
        GameMain main = Start("skill.json", Skill);
        GameObject hero = Scene();
        AMAnimatorController take = Play(main, "takes/skill.json", hero);
        AMJsonTakeCache.GetTakeResources("takes/skill.json", out List<string> prefabs, out List<string> sounds);
        Assert.Equal(new[] { "fx/slash.prefab", "fx/hit.prefab" }, prefabs);
        Assert.Equal(new[] { "snd/slash.wav", "snd/hit.wav" }, sounds);
        GameObject slash = GameObject.Find("slash(Clone)");
        Assert.NotNull(slash);

        // Positions are offsets from where the player stood, eased in (quadratic) over 2 s.
        Assert.Equal(new Vector3(10, 0, 5), hero.transform.position);
        Assert.Equal("", Heard(main));
        Frames(1);
        Assert.Equal("PlaySound,Hero,snd/slash.wav,0.5", Heard(main));
        Assert.Equal(new Vector3(10.0625f, 0, 5), hero.transform.position);
        Frames(1);
        // The effect's position is given from the player's start.
        Assert.Equal("PlayEffect,slash(Clone),fx/hit.prefab,11.0 2.0 5.0,true", Heard(main));
        TrackEntry attack = hero.GetComponentInChildren<SkeletonAnimation>().AnimationState.GetCurrent(0);
        Assert.Equal("attack", attack.Animation.Name);
        Assert.True(attack.Loop);

        Frames(2);
        Assert.Equal(new Vector3(11, 0, 5), hero.transform.position);
        AMCameraColorFade fade = GameObject.Find("FadeUI").GetComponent<AMCameraColorFade>();
        Assert.Equal(100, fade.sortingLayer);
        Assert.Equal(AMTween.EaseType.easeInCubic, fade.easeTypeFadeOut);
        Assert.Equal(1, fade.loopCount);
        Frames(1);
        Canvas canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        Assert.Same(GameObject.Find("UICamera").GetComponent<Camera>(), canvas.worldCamera);
        Assert.Equal(100, canvas.sortingOrder);
        Assert.Equal(0.5f, canvas.GetComponent<Image>().color.a);
        Assert.Equal("", Heard(main));

        Frames(1);
        Assert.Equal("hurt,AMCollisionData SendMsg,Target,a,b,c,d", Heard(main));
        AMCollisionData hurt = main.luaState.GetFunction("Hurt").Invoke<int, AMCollisionData>(0);
        Assert.Equal(("fx/hit.prefab", "hp_chest", "snd/hit.wav"), (hurt.prefabsPathHit, hurt.hagPoint, hurt.prefabsPathSound));
        Assert.Equal((true, 120f, 0.5f, 3f, 0f), (hurt.isHard, hurt.damage, hurt.repel, hurt.repalSpeed, hurt.hitFly));
        Assert.Equal((2, 1, false), (hurt.targetType, hurt.count, hurt.rotateValid));
        Assert.Equal(new Vector3(12.25f, 0, 5), hero.transform.position);

        // At 2 s the track ends on its last point and the take ends, destroying the copy it made.
        Frames(2);
        Assert.Equal(new Vector3(14, 0, 5), hero.transform.position);
        Assert.False(take.isPlaying);
        Assert.True(slash == null);
        Frames(2);
        Assert.Equal("", Heard(main));
    }

    [Fact]
    public void SkipToJumpsAheadAndLockTimeHoldsTheTake()
    {
        const string Story = @"{""actions"": [
            {""method"": ""position"", ""go"": ""Player"", ""time"": 2, ""easeType"": 21, ""path"": [{""x"": 0}, {""x"": 4}]},
            {""method"": ""sendmessage"", ""go"": ""Player"", ""delay"": 0.5, ""strings"": [""PlayStory""],
                ""eventParams"": [{}, {""val_int"": 7}]},
            {""method"": ""invokemethod"", ""go"": ""Player"", ""delay"": 1, ""strings"": [""X"", ""PlaySound""],
                ""eventParams"": [{""val_string"": ""snd/a.wav""}, {""val_float"": 1}]}]}";
        GameMain main = Start("skill.json", Skill, "story.json", Story);
        GameObject hero = Scene();
        AMAnimatorController take = Play(main, "takes/skill.json", hero);
        take.SkipTo(1.5f);
        Assert.Equal("PlaySound,Hero,snd/slash.wav,0.5 PlayEffect,slash(Clone),fx/hit.prefab,11.0 2.0 5.0,true "
            + "hurt,AMCollisionData SendMsg,Target,a,b,c,d", Heard(main));
        Assert.Equal(new Vector3(12.25f, 0, 5), hero.transform.position);
        // The attack that started at 0.5 s is brought forward by the 1 s since.
        Assert.Equal(1f, hero.GetComponentInChildren<SkeletonAnimation>().AnimationState.GetCurrent(0).TrackTime, 3);
        Frames(1);
        Assert.Equal("", Heard(main));
        Assert.Equal(new Vector3(13.0625f, 0, 5), hero.transform.position);

        // The story holds the time at its own delay until the game lets it run again.
        take = Play(main, "takes/story.json", hero);
        Frames(4);
        Assert.Equal("PlayStory,Hero,7", Heard(main));
        Assert.Equal((0.5f, 0.5f), (take.lockTime, take.currTime));
        Assert.Equal(15f, hero.transform.position.x);
        take.lockTime = -1;
        Frames(2);
        Assert.Equal("PlaySound,Hero,snd/a.wav,1.0", Heard(main));
        Assert.Equal(1f, take.currTime);
    }

    [Fact]
    public void EventsTheProgramHandlesAndThoseItHandsToLua()
    {
        const string Events = @"{""actions"": [
            {""method"": ""linkingTarget"", ""go"": ""Target"", ""strings"": [""Hero"", ""hand"", ""Target"", """"],
                ""path"": [{""x"": 1}, {""y"": 2}], ""floats"": [0.5, 0.25, 0.75, 21], ""bools"": [true], ""ints"": [1, 2]},
            {""method"": ""invokemethod"", ""go"": ""Target"", ""strings"": [""X"", ""PauseEffect""]},
            {""method"": ""sendmessage"", ""go"": ""Target"", ""delay"": 0.25, ""strings"": [""ResumeEffect""]},
            {""method"": ""setTargetPos"", ""go"": ""Target"", ""strings"": ["""", ""UICamera""], ""floats"": [1, 0, 60, 40, 21]},
            {""method"": ""setTargetPos"", ""go"": ""Target"", ""delay"": 1.5, ""strings"": ["""", ""UICamera""], ""floats"": [1, 0, 60, 40, 1]},
            {""method"": ""follow"", ""go"": ""UICamera"", ""strings"": [""Hero"", """"], ""path"": [{""x"": 1}],
                ""bools"": [true, false, true, false, false, false], ""floats"": [0, 0]},
            {""method"": ""follow"", ""go"": ""Effect"", ""strings"": [""Hero"", ""hand""], ""path"": [{""x"": 0}],
                ""bools"": [true, false, false, false, false, false], ""floats"": [0, 0]},
            {""method"": ""invokemethod"", ""go"": ""Target"", ""strings"": [""X"", ""CameraSharkBounce""],
                ""eventParams"": [{""val_int"": 2}, {}, {""val_vect3"": {""x"": 1}}, {""val_float"": 0.25}, {}, {}, {""val_bool"": true}]}]}";
        GameMain main = Start("events.json", Events);
        GameObject hero = Scene();
        GameObject target = GameObject.Find("Target");
        GameObject effect = new GameObject("Effect");
        AMAnimatorController take = Play(main, "takes/events.json", hero);
        // Each end of a link keeps its own node mode.
        Assert.Equal("linkingTarget,Target,Hero,1,hand,1.0 0.0 0.0,Target,2,,0.0 2.0 0.0,0.5,0.25,0.75,21,true PauseEffect,Target", Heard(main));
        Camera camera = GameObject.Find("UICamera").GetComponent<Camera>();
        // The camera follows the player, 1 to the right in world space, from the follow on.
        Assert.Equal(new Vector3(11, 0, 5), camera.transform.position);
        // The effect is kept on the hand bone.
        Assert.Equal(new Vector3(11, 0, 5), effect.transform.position);
        hero.transform.position = new Vector3(20, 1, 2);
        // A bounce shake goes to +range and -range in turn, then back where it began.
        Frames(1);
        Assert.Equal("ResumeEffect,Target", Heard(main));
        Assert.Equal(new Vector3(21, 1, 2), camera.transform.position);
        Assert.Equal(new Vector3(1, 0, 0), target.transform.position);
        Frames(1);
        Assert.Equal(new Vector3(-1, 0, 0), target.transform.position);
        Assert.Equal(50f, camera.fieldOfView, 3);
        Frames(1);
        Assert.Equal(Vector3.zero, target.transform.position);

        // setTargetPos eases the camera's field of view from 60 to 40 over 1 s, with the ease its
        // fifth float gives: linear the first time, easeOutQuad on the reused fade.
        Frames(2);
        Assert.Equal(40f, camera.fieldOfView, 3);
        Frames(2);
        Assert.Equal(45f, camera.fieldOfView, 3);

        // The hand, and the effect on it, go to the side a flipped skeleton faces, as in Spine.
        Assert.Equal(new Vector3(21, 1, 2), effect.transform.position);
        hero.GetComponentInChildren<SkeletonAnimation>().Skeleton.FlipX = true;
        Frames(1);
        Assert.Equal(new Vector3(19, 1, 2), effect.transform.position);
    }

    [Fact]
    public void EasingFunctionsGoFromStartToEndWithTheirMiddles()
    {
        var middles = new Dictionary<AMTween.EaseType, float>
        {
            { AMTween.EaseType.linear, 0.5f }, { AMTween.EaseType.easeInQuad, 0.25f }, { AMTween.EaseType.easeOutQuad, 0.75f },
            { AMTween.EaseType.easeInOutCubic, 0.5f }, { AMTween.EaseType.easeInQuint, 1f / 32f }, { AMTween.EaseType.easeInSine, 1f - Mathf.Cos(Mathf.PI / 4f) },
            { AMTween.EaseType.easeOutExpo, 1f - 1f / 32f }, { AMTween.EaseType.easeInCirc, 1f - Mathf.Sqrt(0.75f) },
            { AMTween.EaseType.easeOutBounce, 0.765625f }, { AMTween.EaseType.easeInBack, -0.0876975f }, { AMTween.EaseType.easeInOutElastic, 0.5f },
            { (AMTween.EaseType)22, 0.5f },
        };
        foreach (AMTween.EaseType ease in Enum.GetValues(typeof(AMTween.EaseType)))
        {
            if (ease == AMTween.EaseType.Custom)
            {
                continue;
            }
            AMTween.EasingFunction f = AMTween.GetEasingFunction(ease);
            Assert.True(Math.Abs(f(2, 6, 0, null) - 2) < 1e-4 && Math.Abs(f(2, 6, 1, null) - 6) < 1e-4, ease + " ends");
        }
        foreach (var middle in middles)
        {
            Assert.True(Math.Abs(AMTween.GetEasingFunction(middle.Key)(2, 6, 0.5f, null) - (2 + 4 * middle.Value)) < 1e-4, middle.Key + " middle");
        }

        // Custom follows the take's curve: keys (0, 0) and (1, 1), flat at both ends.
        AnimationCurve curve = AMEventNode.GetCustomEaseCurve(new float[] { 0, 0, 0, 0, 1, 1, 0, 0 });
        AMTween.EasingFunction custom = AMTween.GetEasingFunction(AMTween.EaseType.Custom);
        Assert.Equal((2f, 4f, 6f), (custom(2, 6, 0, curve), custom(2, 6, 0.5f, curve), custom(2, 6, 1, curve)));
        Assert.Null(AMEventNode.GetCustomEaseCurve(new float[] { 0, 0, 0 }));
    }

    [Fact]
    public void ABezierSplineSharesItsTimeByLengthAndPassesThroughItsCurves()
    {
        AMBezierPoint Point(float x, float y)
        {
            return new AMBezierPoint { position = new Vector3(x, y, 0) };
        }
        var spline = new BezierSpline();
        spline.SetSpeed(2);
        spline.AddBezier(new[] { Point(10, 0), Point(11, 0), Point(12, 0) }, AMTween.EaseType.linear, false);
        spline.AddBezier(new[] { Point(12, 0), Point(12, 1), Point(12, 3), Point(12, 4) }, AMTween.EaseType.linear, false);
        // A straight quadratic of length 2 and a straight cubic of length 4, at speed 2.
        Assert.Equal(3f, spline.GetTimeCount(), 3);
        spline.Simulate(0.5f, out float x, out float y, out float z);
        Assert.Equal((11f, 0f), ((float)Math.Round(x, 3), y));
        spline.Simulate(2f, out x, out y, out z);
        Assert.Equal((12f, 2f), (x, (float)Math.Round(y, 3)));
        spline.Simulate(5f, out x, out y, out z);
        Assert.Equal((12f, 4f), (x, y));
    }
}
