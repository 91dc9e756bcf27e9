/*
 * Turns timeline actions read from JSON into event nodes and fires them. FromJsonAction runs once
 * per action. It picks a case by the action's method name, or by the message name for
 * "sendmessage" and "invokemethod", and packs the arguments into float and string arrays using a
 * slot layout that depends on the type. Bools become 1/-1 or 1/0 floats, and ints are nudged so
 * that a later cast gives them back. OnTriger marks the node finished and sends it by type to a
 * handler, which unpacks the same slots and passes them on to the controller's event handler.
 * SkipTo seeks spine, particle, animator, follow and shake effects to a given time, measured from
 * the node's delay. One static collision data object is shared by all nodes and refilled on each
 * hurt or bullet trigger.
 */
using System;
using UnityEngine;
using Spine.Unity;
using UnityEngine.Playables;

/// <summary>
/// One timed event on a timeline object. Its meaning lives entirely in the type string plus the
/// slot layout of fParam and strParam that FromJsonAction wrote for that type. Any change to a
/// layout must be made in both the packing branch and the matching On... handler.
/// </summary>
public class AMEventNode
{
    /// <summary>
    /// A single instance shared by every node and every trigger. OnHurtEx clears it with Reset
    /// before filling it. OnCollision overwrites its fields without calling Reset, so any field it
    /// does not assign keeps whatever the previous use left. Handlers receive this same object each
    /// time, so a handler that keeps a reference to it will see later triggers change it.
    /// </summary>
    private static AMCollisionData cData = new AMCollisionData();

    /// <summary>
    /// The timeline object that owns the event. Almost every handler goes through obj.obj (the
    /// scene GameObject) and obj.controller (which provides the event handler, name lookup and
    /// shared counters).
    /// </summary>
    public AMObject obj;
    /// <summary>
    /// Time offset of the event within the timeline. SkipTo subtracts it from the seek time to get
    /// how long the effect has been running, and OnPlayStory and OnWaitingBulletHit copy it into
    /// the controller's lockTime.
    /// </summary>
    public float delay;
    /// <summary>
    /// Set to true at the start of OnTriger, before the dispatch, so it stays true even when the
    /// type matches no branch or the handler throws.
    /// </summary>
    public bool isFinish;

    /// <summary>
    /// Packed arguments. Their length and slot meaning depend on type. Types that need no arguments
    /// leave them null, and reading them in that case would throw.
    /// </summary>
    public string[] strParam;
    /// <summary>
    /// Values that are really bools use 1 for true and either -1 or 0 for false, and handlers test
    /// them with &gt; 0, so both encodings read the same way. Values that are really ints or enums
    /// are stored with a small offset, so that a later (int) cast truncates back to the intended
    /// number.
    /// </summary>
    public float[] fParam;
    /// <summary>
    /// Raw custom easing data in groups of four floats. Only FADECOLORCAMERA and SKILLCAMERA set
    /// it, and it is read only when their ease type is Custom.
    /// </summary>
    public float[] customEase;
    /// <summary>
    /// Bezier path data copied by reference from a bullet action. OnCollision turns it into a
    /// BezierSpline each time the node triggers.
    /// </summary>
    public JSONBezierSpline spline;

    /// <summary>
    /// Positions from the action path, flattened as x,y,z triples, for STARTFAKEFMT. OnStartFakeFmt
    /// hands both arrays over and then sets them to null.
    /// </summary>
    public float[] fakeFmtPositions;
    /// <summary>
    /// Holds the action's floats array itself (the same reference, not a copy).
    /// </summary>
    public float[] fakeFmtScales;

    /// <summary>
    /// Camera shake settings attached to hurt and bullet actions. They are copied into cData only
    /// when their shakeMode is non-zero.
    /// </summary>
    public JSONCameraShake cameraShake;
    /// <summary>
    /// The dispatch key compared by OnTriger and SkipTo. It starts empty, and stays empty if
    /// FromJsonAction matches no branch. An empty type matches no branch, so the node does nothing
    /// when triggered.
    /// </summary>
    public string type = string.Empty;

    /// <summary>
    /// Both PLAYANIMATION and PlayAnimation exist because action methods and invoked method names
    /// use different spellings. The invokemethod PlayAnimation case rewrites type to PLAYANIMATION,
    /// so only the lower-case form reaches OnTriger. PlaySpineAnimation is rewritten to
    /// PLAYSPINEANIMATION in the same way.
    /// </summary>
    public static string PLAYANIMATION = "playanimation";
    public static string PlayAnimation = "PlayAnimation";
    public static string PLAYSPINEANIMATION = "playSpinAnimation";
    public static string PlaySpineAnimation = "PlaySpineAnimation";

    public static string PLAYEFFECT = "PlayEffect";
    public static string ACTIVEEFFECT = "ActiveEffect";
    public static string DEACTIVEEFFECT = "DeActiveEffect";
    public static string PAUSEEFFECT = "PauseEffect";
    public static string RESUMEEFFECT = "ResumeEffect";

    public static string DESTROYSELF = "DestroySelf";

    /// <summary>
    /// Method name for a direct-hit action. Its packing branch increments the controller's
    /// collisionCount, exactly like the bullet action does.
    /// </summary>
    public static string HURTEX = "hurt";

    public static string PLAYSOUND = "PlaySound";
    /// <summary>
    /// A "playaudio" action is stored under the PLAYSOUND type with fParam[0] fixed at 1. From then
    /// on it takes the same OnPlaySound path as an invoked PlaySound.
    /// </summary>
    public static string PLAYAUDIO = "playaudio";
    public static string PLAYFMODAUDIO = "playfmodaudio";

    /// <summary>
    /// Names of the five shake variants. Random and Bounce share one packing layout, Dir and
    /// DirBounce share another, and Sphere has its own. SkipTo disables AMCameraShake for all five.
    /// </summary>
    public static string CAMERASHAKERANDOM = "CameraSharkRandom";
    public static string CAMERASHAKESPHERE = "CameraSharkSphere";
    public static string CAMERASHAKEBOUNCE = "CameraSharkBounce";
    public static string CAMERASHAKEDIR = "CameraSharkDir";
    public static string CAMERASHAKEDIRBOUNCE = "CameraSharkDirBounce";

    public static string BULLETSTART = "BulletStart";

    public static string SENDMSG = "SendMsg";

    public static string TALK = "Talk";

    public static string STORY = "PlayStory";

    public static string RESETTRANSFORM = "ResetTransform";

    public static string SHOWUI = "ShowUI";

    public static string SHOWNOTTARGETS = "ShowNotTargets";

    /// <summary>
    /// The action method "bullet" is handled by OnCollision.
    /// </summary>
    public static string ONCOLLISION = "bullet";

    public static string FADECOLORCAMERA = "FadeColorCamera";

    public static string SKILLCAMERA = "SkillCamera";

    /// <summary>
    /// Both close-up constants dispatch to handlers with empty bodies, so triggering them has no
    /// effect beyond setting isFinish.
    /// </summary>
    public static string CAMERAClOSEUP = "CameraCloseUp";
    public static string CAMERAREVERT = "CameraRevert";

    public static string SETMAINPLAYERPOSITION = "SetMainPlayerPosition";

    public static string FOLLOW = "follow";
    public static string STOPFOLLOW = "stopfollow";

    public static string LINERENDERER = "lineRenderer";

    public static string LINKINGTARGET = "linkingTarget";

    public static string SKILLWITHDRAW = "SkillWithDraw";
    public static string DESTROYNPC = "DestroyNpc";

    public static string UIFOLLOWBONE = "UIFollowBone";
    /// <summary>
    /// Never given as a method name directly. FromJsonAction switches a UIFOLLOWBONE message to
    /// this type when its bone string is null or empty.
    /// </summary>
    public static string UISTOPFOLLOWBONE = "UIStopFollowBone";

    public static string STOPANIMATOR = "StopAnimator";

    public static string ONHIDESELF = "HideSelf";
    public static string ONHIDEBUFFEFFECTS = "HideBuffEffects";

    public static string STARTFAKEFMT = "startFakeFmt";
    public static string STOPFAKEFMT = "stopFakeFmt";

    public static string SETTARGETPOSITION = "setTargetPos";
    public static string RESUMETARGETPOSITION = "resumeTargetPos";

    public static string CHANGELAYER = "changeLayer";
    public static string CHANGESORTINGLAYER = "changeSortingLayer";

    /// <summary>
    /// These two types also write the controller's lockTime. WAITINGBULLETHIT sets it to this
    /// node's delay and SKIPTOFRAME sets it to -1, before each calls its handler.
    /// </summary>
    public static string WAITINGBULLETHIT = "WaitingBulletHit";
    public static string SKIPTOFRAME = "SkipToFrame";

    public static string HAGPOINTFOLLOWBONE = "HagPointFollowBone";

    public AMEventNode()
    {
    }

    /// <summary>
    /// Shallow copy of the fields that drive dispatch. fParam and strParam are arrays, so the clone
    /// shares them with the original. The clone does not copy customEase, spline, cameraShake, the
    /// fake-format arrays or isFinish, so types that need those will see null or false in the copy.
    /// </summary>
    public AMEventNode CloneEventNode()
    {
        AMEventNode node = new AMEventNode();
        node.obj = this.obj;
        node.delay = this.delay;
        node.type = this.type;
        node.fParam = this.fParam;
        node.strParam = this.strParam;
        return node;
    }

    /// <summary>
    /// Builds an AnimationCurve with one key per group of four floats, in the order time, value,
    /// in-tangent, out-tangent. For example, [0,0,0,2, 1,1,0,0] gives two keys: (t=0, v=0,
    /// out-tangent 2) and (t=1, v=1). It returns null for a null array or when the length is not a
    /// multiple of four. An empty array gives a curve with no keys.
    /// </summary>
    public static AnimationCurve GetCustomEaseCurve(float[] customEase)
    {
        if (customEase == null || customEase.Length < 0)
        {
            return null;
        }

        if (customEase.Length % 4 != 0)
        {
            return null;
        }

        AnimationCurve curve = new AnimationCurve();
        for (int i = 0; i < customEase.Length; i += 4)
        {
            curve.AddKey(new Keyframe(customEase[i], customEase[i + 1], customEase[i + 2], customEase[i + 3]));
        }

        return curve;
    }

    /// <summary>
    /// Reads one JSONAction and fills this node's fields. The branch is chosen by exact,
    /// case-sensitive comparison of action.method. Each branch indexes the action's arrays
    /// directly, up to a fixed count, so an action shorter than its branch expects throws. Some
    /// branches also change other state as a side effect: the collision counter, and immediate
    /// deactivation.
    /// </summary>
    public void FromJsonAction(AMObject obj, JSONAction action)
    {
        delay = action.delay;
        this.obj = obj;
        if (action.method == PLAYANIMATION)
        {
            // Slot layout: [0] goes to OnPlayAnimation as a WrapMode, [1] comes from floats[1],
            // and [2] is fixed at 1. The invokemethod form fills [2] from its own parameter
            // instead.
            fParam = new float[3];
            strParam = new string[1];
            fParam[0] = action.floats[0];
            fParam[1] = action.floats[1];
            fParam[2] = 1.0f;
            strParam[0] = action.strings[0];
            type = action.method;
        }
        else if (action.method == HURTEX)
        {
            // Hurt layout: [0] hard-hit flag, [1] damage, [2..4] first path point or zeros, [5..7]
            // repel, repel speed and hit-fly, [8] rotate flag, [9] target type, [10]
            // flip-with-rotate flag. strParam[0..3] are copied, but OnHurtEx reads only [1..3].
            fParam = new float[11];
            strParam = new string[4];
            strParam[0] = action.strings[0];
            strParam[1] = action.strings[1];
            strParam[2] = action.strings[2];
            strParam[3] = action.strings[3];
            fParam[0] = action.bools[0] == true ? 1.0f : -1.0f;
            fParam[1] = action.floats[0];
            if (action.path != null && action.path.Length > 0)
            {
                fParam[2] = action.path[0].x;
                fParam[3] = action.path[0].y;
                fParam[4] = action.path[0].z;
            }
            else
            {
                fParam[2] = 0;
                fParam[3] = 0;
                fParam[4] = 0;
            }

            // When floats has more than one entry, floats[1..3] are all read, so such an action
            // must carry at least four floats.
            if (action.floats.Length > 1)
            {
                fParam[5] = action.floats[1];
                fParam[6] = action.floats[2];
                fParam[7] = action.floats[3];
            }
            else
            {
                fParam[5] = 0;
                fParam[6] = 0;
                fParam[7] = 0;
            }

            if (action.bools.Length > 1)
            {
                fParam[8] = action.bools[1] == true ? 1.0f : -1.0f;
            }
            else
            {
                fParam[8] = -1;
            }

            if (action.ints != null && action.ints.Length > 0)
            {
                // The small offset protects the later (int) cast from a value stored as slightly
                // below a whole number. For example, ints[0]=2 is stored as 2.001, and OnHurtEx's
                // cast gives 2.
                fParam[9] = action.ints[0] + 0.001f;
            }
            else
            {
                fParam[9] = 0;
            }

            if(action.bools.Length > 2)
            {
                fParam[10] = action.bools[2] == true ? 1.0f : -1.0f;
            }
            else
            {
                fParam[10] = -1;
            }

            // The count goes up when the action is loaded, not when it triggers. OnHurtEx and
            // OnCollision read collisionCount at trigger time, so they see the total counted by
            // then across hurt and bullet actions.
            obj.controller.collisionCount++;
            this.cameraShake = action.shake;
            type = action.method;
        }
        else if (action.method == PLAYSPINEANIMATION)
        {
            fParam = new float[3];
            strParam = new string[1];
            fParam[0] = action.floats[0];
            // fParam[1] comes from bools[0] and fParam[2] from bools[1]. OnPlaySpineAnimation
            // passes fParam[2] first and fParam[1] second, so both packing branches must keep
            // these slots in step with that call.
            fParam[1] = (action.bools[0] == true) ? 1.0f : 0.0f;
            fParam[2] = (action.bools[1] == true) ? 1.0f : 0.0f;
            strParam[0] = action.strings[0];
            type = action.method;

        }
        else if (action.method == CHANGELAYER)
        {
            fParam = new float[1];
            strParam = new string[1];
            // Pushes the int away from zero by 0.01 so that the (int) cast in OnChangeLayer, which
            // truncates toward zero, gives the original value back. For example, 5 is stored as
            // 5.01 and read as 5, -3 as -3.01 and read as -3, and 0 goes to the else branch as
            // -0.01 and is read as 0.
            fParam[0] = action.ints[0] > 0 ? action.ints[0] + 0.01f : action.ints[0] - 0.01f;
            // A null or missing string means OnChangeLayer acts on obj.obj itself. Otherwise the
            // string is a child path passed to transform.Find.
            if(action.strings != null && action.strings.Length > 0)
            {
                strParam[0] = action.strings[0];
            }
            else
            {
                strParam[0] = null;
            }
            type = action.method;
        }
        else if (action.method == CHANGESORTINGLAYER)
        {
            fParam = new float[1];
            strParam = new string[1];
            // Same int offset and optional child path as CHANGELAYER. This one is read by
            // OnChangeSortingLayer.
            fParam[0] = action.ints[0] > 0 ? action.ints[0] + 0.01f : action.ints[0] - 0.01f;
            if (action.strings != null && action.strings.Length > 0)
            {
                strParam[0] = action.strings[0];
            }
            else
            {
                strParam[0] = null;
            }
            type = action.method;
        }
        else if (action.method == PLAYAUDIO)
        {
            fParam = new float[1];
            strParam = new string[1];
            fParam[0] = 1.0f;
            strParam[0] = action.strings[0];
            type = PLAYSOUND;
        }
        else if (action.method == PLAYFMODAUDIO)
        {
            // Only the event name is stored. fParam stays null, and OnPlayFmodAudio reads nothing
            // else.
            strParam = new string[1];
            strParam[0] = action.strings[0];
            type = PLAYFMODAUDIO;
        }
        else if (action.method == STOPFOLLOW)
        {
            type = action.method;
        }
        else if (action.method == FADECOLORCAMERA)
        {
            // Fade layout: [0..2] three floats passed straight through, [3] an int, [4] a second
            // ease type, [5..8] and [9..12] two RGBA colours, [13] the main ease type, [14] a
            // trailing int. strParam holds the target name, the camera name and an optional
            // texture path.
            fParam = new float[15];
            strParam = new string[3];

            type = action.method;
            strParam[0] = action.strings[0];
            strParam[1] = action.strings[1];
            // With only two strings, strParam[2] stays null, and OnFadeColorCamera then skips the
            // texture load.
            if(action.strings.Length > 2)
            {
                strParam[2] = action.strings[2];
            }
            fParam[0] = action.floats[0];
            fParam[1] = action.floats[1];
            fParam[2] = action.floats[2];
            // Positive ints get +0.001 and the rest get -0.01. Both offsets are smaller than 1, so
            // the (int) cast in OnFadeColorCamera returns the original int. For example, 4 is
            // stored as 4.001 and read as 4.
            fParam[3] = action.ints[0] > 0 ? action.ints[0] + 0.001f : action.ints[0] - 0.01f;
            fParam[4] = action.ints[1] > 0 ? action.ints[1] + 0.001f : action.ints[1] - 0.01f;
            fParam[5] = action.colors[0].r;
            fParam[6] = action.colors[0].g;
            fParam[7] = action.colors[0].b;
            fParam[8] = action.colors[0].a;
            fParam[9] = action.colors[1].r;
            fParam[10] = action.colors[1].g;
            fParam[11] = action.colors[1].b;
            fParam[12] = action.colors[1].a;
            // The ease type is stored as its number plus 0.01, so that the later cast back to
            // AMTween.EaseType truncates to the same enum value.
            fParam[13] = action.easeType + 0.01f;
            fParam[14] = action.ints[2] > 0 ? action.ints[2] + 0.001f : action.ints[2] - 0.01f;
            customEase = action.customEase;
        }
        else if (action.method == SKILLCAMERA)
        {
            // Skill camera layout: [0] hide delay, [1] sorting order, [2] destroy flag, [3]
            // persist flag, [4..11] two colours, [12] ease type, [13] UI-effect flag, [14..22]
            // position, scale and rotation from path[0..2], [23] a final flag. strParam[0] is the
            // resource path.
            fParam = new float[24];
            strParam = new string[1];

            type = action.method;
            strParam[0] = action.strings[0];
            fParam[0] = action.floats[0];
            fParam[1] = action.ints[0] > 0 ? action.ints[0] + 0.001f : action.ints[0] - 0.01f;
            fParam[2] = action.bools[0] ? 1.0f : -1.0f;
            fParam[3] = action.bools[1] ? 1.0f : -1.0f;
            fParam[4] = action.colors[0].r;
            fParam[5] = action.colors[0].g;
            fParam[6] = action.colors[0].b;
            fParam[7] = action.colors[0].a;
            fParam[8] = action.colors[1].r;
            fParam[9] = action.colors[1].g;
            fParam[10] = action.colors[1].b;
            fParam[11] = action.colors[1].a;
            fParam[12] = action.easeType + 0.01f;
            fParam[13] = action.bools[2] ? 1.0f : -1.0f;
            // A non-empty path is read at indices 0, 1 and 2, so it needs three entries. With no
            // path, slots 14 to 22 stay 0, because a new float array starts zero-filled. The
            // effect then gets position (0,0,0), scale (0,0,0) and rotation (0,0,0).
            if (action.path != null && action.path.Length > 0)
            {
                fParam[14] = action.path[0].x;
                fParam[15] = action.path[0].y;
                fParam[16] = action.path[0].z;
                fParam[17] = action.path[1].x;
                fParam[18] = action.path[1].y;
                fParam[19] = action.path[1].z;
                fParam[20] = action.path[2].x;
                fParam[21] = action.path[2].y;
                fParam[22] = action.path[2].z;
            }

            fParam[23] = action.bools[3] ? 1.0f : -1.0f;
            customEase = action.customEase;
        }
        else if (action.method == ONCOLLISION)
        {
            // Bullet layout. strParam[0..7] hold two object names, a bone, three prefab paths, a
            // hang point and a flight sound. fParam[0..9] hold offset, speed, radius, repel, repel
            // speed, hit-fly, delay and damage. [10..12] hold three flags, [13] height or -1,
            // [14..16] axis locks, [17..19] path[0], [20] rotate flag, [21..23] position locks,
            // [24] target type and [25] flip flag.
            fParam = new float[26];
            strParam = new string[8];
            strParam[0] = action.strings[0];
            strParam[1] = action.strings[1];
            strParam[2] = action.strings[2];
            strParam[3] = action.strings[3];
            strParam[4] = action.strings[4];
            strParam[5] = action.strings[5];
            strParam[6] = action.strings[6];
            strParam[7] = action.strings[7];

            fParam[0] = action.floats[0];
            fParam[1] = action.floats[1];
            fParam[2] = action.floats[2];
            fParam[3] = action.floats[3];
            fParam[4] = action.floats[4];
            fParam[5] = action.floats[5];
            fParam[6] = action.floats[6];
            fParam[7] = action.floats[7];
            fParam[8] = action.floats[8];
            fParam[9] = action.floats[9];
            fParam[10] = (action.bools[0] == true) ? 1.0f : -1.0f;
            fParam[11] = (action.bools[1] == true) ? 1.0f : -1.0f;
            fParam[12] = (action.bools[2] == true) ? 1.0f : -1.0f;
            // Optional trailing values are checked one group at a time. Older actions with fewer
            // entries get -1 (false or absent) for the flags and 0 for the path point and target
            // type.
            if (action.floats.Length > 10)
            {
                fParam[13] = action.floats[10];
            }
            else
            {
                fParam[13] = -1.0f;
            }
            // When bools has more than three entries, indices 3 to 5 are all read, and likewise 7
            // to 9 further down. Flags are therefore added in groups.
            if (action.bools.Length > 3)
            {
                fParam[14] = (action.bools[3] == true) ? 1.0f : -1.0f;
                fParam[15] = (action.bools[4] == true) ? 1.0f : -1.0f;
                fParam[16] = (action.bools[5] == true) ? 1.0f : -1.0f;
            }
            else
            {
                fParam[14] = -1.0f;
                fParam[15] = -1.0f;
                fParam[16] = -1.0f;
            }

            if (action.path != null && action.path.Length > 0)
            {
                fParam[17] = action.path[0].x;
                fParam[18] = action.path[0].y;
                fParam[19] = action.path[0].z;
            }
            else
            {
                fParam[17] = 0f;
                fParam[18] = 0f;
                fParam[19] = 0f;
            }

            if (action.bools.Length > 6)
            {
                fParam[20] = (action.bools[6] == true) ? 1.0f : -1.0f;
            }
            else
            {
                fParam[20] = -1.0f;
            }

            if(action.bools.Length > 7)
            {
                fParam[21] = action.bools[7] ? 1.0f : -1.0f;
                fParam[22] = action.bools[8] ? 1.0f : -1.0f;
                fParam[23] = action.bools[9] ? 1.0f : -1.0f;
                
            }else
            {
                fParam[21] = -1.0f;
                fParam[22] = -1.0f;
                fParam[23] = -1.0f;
            }
            if(action.ints != null && action.ints.Length > 0)
            {
                fParam[24] = action.ints[0] + 0.001f;
            }
            else
            {
                fParam[24] = 0;
            }

            if(action.bools.Length > 10)
            {
                fParam[25] = action.bools[10] ? 1.0f : -1.0f;
            }
            else
            {
                fParam[25] = -1.0f;
            }

            obj.controller.collisionCount++;

            // Only the reference to the JSON spline is kept here. OnCollision turns it into
            // world-space points when the node triggers.
            this.spline = action.beziers;

            this.cameraShake = action.shake;
            type = action.method;
        }
        else if (action.method == FOLLOW)
        {
            // Follow layout: [0..2] offset, [3..6] four flags, [7] the action's time, [8..9] two
            // floats, [10..12] three more flags. strParam holds the target name and a second
            // string that is passed through.
            fParam = new float[13];
            strParam = new string[2];
            type = action.method;
            strParam[0] = action.strings[0];
            strParam[1] = action.strings[1];
            fParam[0] = action.path[0].x;
            fParam[1] = action.path[0].y;
            fParam[2] = action.path[0].z;
            fParam[3] = action.bools[0] ? 1.0f : 0.0f;
            fParam[4] = action.bools[1] ? 1.0f : 0.0f;
            fParam[5] = action.bools[2] ? 1.0f : 0.0f;
            fParam[6] = action.bools[3] ? 1.0f : 0.0f;
            fParam[7] = action.time;
            fParam[8] = action.floats[0];
            fParam[9] = action.floats[1];
            fParam[10] = action.bools[4] ? 1.0f : 0.0f;
            fParam[11] = action.bools[5] ? 1.0f : 0.0f;
            // With six or fewer bools, fParam[12] keeps its initial 0, which OnFollowTarget reads
            // as false.
            if(action.bools.Length > 6)
            {
                fParam[12] = action.bools[6] ? 1.0f : 0.0f;
            }
        }
        else if (action.method == LINERENDERER)
        {

            // Line layout: [0..2] and [3..5] two offsets taken from path[0] and path[1], [6..10]
            // five floats, [11] a flag. strParam holds two object names, each followed by a string
            // that is passed through.
            fParam = new float[12];
            strParam = new string[4];
            type = action.method;
            strParam[0] = action.strings[0];
            strParam[1] = action.strings[1];
            strParam[2] = action.strings[2];
            strParam[3] = action.strings[3];
            fParam[0] = action.path[0].x;
            fParam[1] = action.path[0].y;
            fParam[2] = action.path[0].z;
            fParam[3] = action.path[1].x;
            fParam[4] = action.path[1].y;
            fParam[5] = action.path[1].z;
            fParam[6] = action.floats[0];
            fParam[7] = action.floats[1];
            fParam[8] = action.floats[2];
            fParam[9] = action.floats[3];
            fParam[10] = action.floats[4];
            fParam[11] = action.bools[0] ? 1.0f : -1.0f;
        }
        else if (action.method == LINKINGTARGET)
        {
            this.type = action.method;
            this.fParam = new float[13];
            this.strParam = new string[4];
            this.strParam[0] = action.strings[0];
            this.strParam[1] = action.strings[1];
            this.strParam[2] = action.strings[2];
            this.strParam[3] = action.strings[3];
            this.fParam[0] = action.path[0].x;
            this.fParam[1] = action.path[0].y;
            this.fParam[2] = action.path[0].z;
            this.fParam[3] = action.path[1].x;
            this.fParam[4] = action.path[1].y;
            this.fParam[5] = action.path[1].z;
            this.fParam[6] = action.floats[0];
            this.fParam[7] = action.floats[1];
            this.fParam[8] = action.floats[2];
            this.fParam[9] = action.floats[3];
            this.fParam[10] = action.bools[0] ? 1.0f : -1.0f;
            // The two ints get +0.1, which the (int) casts in OnLinkingTarget truncate away before
            // the values are turned into TargetNodeMode.
            this.fParam[11] = action.ints[0] + 0.1f;
            this.fParam[12] = action.ints[1] + 0.1f;
        }
        else if (action.method == STARTFAKEFMT)
        {
            this.type = action.method;
            this.fParam = new float[1];
            this.strParam = new string[2];
            this.strParam[0] = action.strings[0];
            this.strParam[1] = action.strings[1];
            // fParam holds only the int at [0]. The variable-length data goes into two dedicated
            // arrays.
            this.fakeFmtScales = action.floats;
            // Flattens N path points into 3N floats. For example, two points (1,2,3) and (4,5,6)
            // become [1,2,3,4,5,6], with point i starting at index i*3.
            this.fakeFmtPositions = new float[action.path.Length * 3];
            for (int i = 0; i<action.path.Length; i++)
            {
                int index = i * 3;
                this.fakeFmtPositions[index] = action.path[i].x;
                this.fakeFmtPositions[index + 1] = action.path[i].y;
                this.fakeFmtPositions[index + 2] = action.path[i].z;
            }
            this.fParam[0] = action.ints[0] > 0 ? action.ints[0] + 0.1f : action.ints[0] - 0.1f;

        }
        else if (action.method == STOPFAKEFMT)
        {
            this.type = action.method;
        }
        else if (action.method == SETTARGETPOSITION)
        {
            this.type = action.method;
            this.fParam = new float[5];
            this.strParam = new string[2];
            this.strParam[0] = action.strings[0];
            this.strParam[1] = action.strings[1];
            this.fParam[0] = action.floats[0];
            this.fParam[1] = action.floats[1];
            this.fParam[2] = action.floats[2];
            this.fParam[3] = action.floats[3];
            this.fParam[4] = action.floats[4];

        }
        else if (action.method == RESUMETARGETPOSITION)
        {
            this.type = action.method;
        }
        else if (action.method == "sendmessage")
        {
            if (action.strings != null && action.strings.Length == 1)
            {
                this.type = action.strings[0];
                if (action.strings[0] == ACTIVEEFFECT)
                {
                    this.fParam = new float[1];
                    this.fParam[0] = (action.eventParams[1].val_bool == true) ? 1.0f : 0.0f;
                }
                else if (action.strings[0] == STORY)
                {
                    this.fParam = new float[1];
                    this.fParam[0] = action.eventParams[1].val_int + 0.1f;
                }
                else if (action.strings[0] == SHOWUI)
                {
                    this.fParam = new float[1];
                    this.strParam = new string[1];
                    this.strParam[0] = action.eventParams[1].val_string;
                    this.fParam[0] = action.eventParams[2].val_bool ? 1.0f : 0;
                }
                else if (action.strings[0] == DEACTIVEEFFECT)
                {
                    // With no delay, the object is deactivated right away while the action is
                    // being read. type remains DEACTIVEEFFECT, so OnDeActiveEffect still runs when
                    // the node triggers.
                    if (action.delay <= 0)
                    {
                        this.obj.obj.SetActive(false);
                    }
                }
                else if (action.strings[0] == SKILLWITHDRAW)
                {
                }
                else if (action.strings[0] == SHOWNOTTARGETS)
                {
                    this.fParam = new float[1];
                    this.fParam[0] = action.eventParams[1].val_bool ? 1.0f : 0;
                }
                else if (action.strings[0] == SETMAINPLAYERPOSITION)
                {
                    this.fParam = new float[3];
                    Vector3 pos = action.eventParams[1].val_vect3.toVector3();
                    this.fParam[0] = pos.x;
                    this.fParam[1] = pos.y;
                    this.fParam[2] = pos.z;
                }
                else if (action.strings[0] == DESTROYNPC)
                {
                    this.fParam = new float[1];
                    this.fParam[0] = action.eventParams[1].val_int + 0.1f;
                }
                else if (action.strings[0] == ONHIDESELF)
                {
                    this.fParam = new float[1];
                    this.fParam[0] = action.eventParams[1].val_bool ? 1.0f : -1.0f;
                }
                else if (action.strings[0] == ONHIDEBUFFEFFECTS)
                {
                    this.fParam = new float[1];
                    this.fParam[0] = action.eventParams[1].val_bool ? 1.0f : -1.0f; ;
                }
                else if (action.strings[0] == UIFOLLOWBONE)
                {
                    // An empty bone name switches the node to the stop type. Only a non-empty name
                    // allocates strParam for OnUIFollowBone.
                    if (string.IsNullOrEmpty(action.eventParams[1].val_string))
                    {
                        this.type = UISTOPFOLLOWBONE;
                    }
                    else
                    {
                        this.strParam = new string[1];
                        this.strParam[0] = action.eventParams[1].val_string;
                    }
                }
                else if (action.strings[0] == WAITINGBULLETHIT)
                {
                    this.fParam = new float[1];
                    this.fParam[0] = action.eventParams[1].val_bool ? 1.0f : -1.0f;
                }
                else if (action.strings[0] == SKIPTOFRAME)
                {
                    this.fParam = new float[1];
                    this.fParam[0] = action.eventParams[1].val_int + 0.001f;
                }else if (action.strings[0] == HAGPOINTFOLLOWBONE)
                {
                    this.fParam = new float[1];
                    this.fParam[0] = action.eventParams[1].val_bool ? 1.0f : -1.0f;
                }
            }
        }
        else if (action.method == "invokemethod")
        {
            // An invokemethod action carries two strings. The second is the method name and
            // becomes type. Message names with no branch here still become the type, with fParam
            // and strParam left as they were.
            if (action.strings != null && action.strings.Length == 2)
            {
                this.type = action.strings[1];
                if (action.strings[1] == PLAYEFFECT)
                {
                    this.fParam = new float[4];
                    this.strParam = new string[1];
                    this.strParam[0] = action.eventParams[0].val_string;
                    Vector3 pos = action.eventParams[1].val_vect3.toVector3();
                    this.fParam[0] = pos.x;
                    this.fParam[1] = pos.y;
                    this.fParam[2] = pos.z;
                    this.fParam[3] = action.eventParams[2].val_bool ? 1.0f : 0;
                }
                else if (action.strings[1] == PLAYSOUND)
                {
                    this.fParam = new float[1];
                    this.strParam = new string[1];
                    this.strParam[0] = action.eventParams[0].val_string;
                    this.fParam[0] = action.eventParams[1].val_float;
                }
                else if (action.strings[1] == CAMERASHAKERANDOM || action.strings[1] == CAMERASHAKEBOUNCE)
                {
                    this.fParam = new float[9];
                    this.fParam[0] = action.eventParams[0].val_int + 0.1f;
                    this.fParam[1] = action.eventParams[1].val_float;
                    Vector3 vect = action.eventParams[2].val_vect3.toVector3();
                    this.fParam[2] = vect.x;
                    this.fParam[3] = vect.y;
                    this.fParam[4] = vect.z;
                    this.fParam[5] = action.eventParams[3].val_float;
                    this.fParam[6] = action.eventParams[4].val_bool ? 1.0f : 0;
                    this.fParam[7] = action.eventParams[5].val_bool ? 1.0f : 0;
                    // The seventh parameter is optional. Without it fParam[8] defaults to 1, which
                    // OnCameraShark receives as true.
                    if (action.eventParams.Length > 6)
                    {
                        this.fParam[8] = action.eventParams[6].val_bool ? 1.0f : 0;
                    }
                    else
                    {
                        this.fParam[8] = 1.0f;
                    }
                }
                else if (action.strings[1] == CAMERASHAKESPHERE)
                {
                    this.fParam = new float[6];
                    this.fParam[0] = action.eventParams[0].val_int + 0.1f;
                    this.fParam[1] = action.eventParams[1].val_float;
                    this.fParam[2] = action.eventParams[2].val_float;
                    this.fParam[3] = action.eventParams[3].val_bool ? 1.0f : 0;
                    this.fParam[4] = action.eventParams[4].val_bool ? 1.0f : 0;
                    this.fParam[5] = action.eventParams[5].val_bool ? 1.0f : 0;
                }
                else if (action.strings[1] == CAMERASHAKEDIR || action.strings[1] == CAMERASHAKEDIRBOUNCE)
                {
                    this.fParam = new float[8];
                    // The int count gets +0.1, so the (int) cast in the shake handler gives it
                    // back. Here the direction vector sits at [1..3], and the float that the
                    // Random/Bounce layout keeps at [1] is left out.
                    this.fParam[0] = action.eventParams[0].val_int + 0.1f;
                    Vector3 vect = action.eventParams[1].val_vect3.toVector3();
                    this.fParam[1] = vect.x;
                    this.fParam[2] = vect.y;
                    this.fParam[3] = vect.z;
                    this.fParam[4] = action.eventParams[2].val_float;
                    this.fParam[5] = action.eventParams[3].val_bool ? 1.0f : 0;
                    this.fParam[6] = action.eventParams[4].val_bool ? 1.0f : 0;
                    this.fParam[7] = action.eventParams[5].val_bool ? 1.0f : 0;
                }
                else if (action.strings[1] == BULLETSTART)
                {
                    this.fParam = new float[2];
                    this.fParam[0] = action.eventParams[0].val_int + 0.1f;
                    this.fParam[1] = action.eventParams[1].val_float;
                }
                else if (action.strings[1] == SENDMSG)
                {
                    this.strParam = new string[4];
                    this.strParam[0] = action.eventParams[0].val_string;
                    this.strParam[1] = action.eventParams[1].val_string;
                    this.strParam[2] = action.eventParams[2].val_string;
                    this.strParam[3] = action.eventParams[3].val_string;
                }
                else if (action.strings[1] == TALK)
                {
                    this.fParam = new float[2];
                    this.fParam[0] = action.eventParams[0].val_int + 0.1f;
                    this.fParam[1] = action.eventParams[1].val_float;
                }
                else if (action.strings[1] == ACTIVEEFFECT)
                {
                    this.fParam = new float[1];
                    this.fParam[0] = (action.eventParams[0].val_bool == true) ? 1.0f : 0.0f;
                }
                else if (action.strings[1] == STORY)
                {
                    this.fParam = new float[1];
                    this.fParam[0] = action.eventParams[0].val_int + 0.1f;
                }
                else if (action.strings[1] == PlayAnimation)
                {
                    this.fParam = new float[3];
                    this.strParam = new string[1];
                    // The same parameter gives both the wrap mode (its float plus 0.1) and the
                    // clip name (its string). For example, a value of 2 becomes 2.1, which
                    // OnPlayAnimation casts to WrapMode 2.
                    this.fParam[0] = action.eventParams[0].val_float + 0.1f;
                    this.fParam[1] = action.eventParams[1].val_float;
                    this.fParam[2] = action.eventParams[2].val_float;
                    this.strParam[0] = action.eventParams[0].val_string;
                    this.type = PLAYANIMATION;
                }
                else if (action.strings[1] == PlaySpineAnimation)
                {
                    this.fParam = new float[3];
                    this.strParam = new string[1];
                    // The parameter order differs from the direct form. The float is the fourth
                    // parameter, fParam[1] comes from the third and fParam[2] from the second, in
                    // the slot order OnPlaySpineAnimation expects.
                    this.fParam[0] = (action.eventParams[3].val_float);
                    this.fParam[1] = (action.eventParams[2].val_bool) ? 1.0f : 0.0f;
                    this.fParam[2] = action.eventParams[1].val_bool ? 1.0f : 0.0f;
                    this.strParam[0] = action.eventParams[0].val_string;
                    this.type = PLAYSPINEANIMATION;
                }
                else if (action.strings[1] == SHOWUI)
                {
                    this.fParam = new float[1];
                    this.strParam = new string[1];
                    this.strParam[0] = action.eventParams[0].val_string;
                    this.fParam[0] = action.eventParams[1].val_bool ? 1.0f : 0;
                }
                else if (action.strings[1] == DEACTIVEEFFECT)
                {
                    if (action.delay <= 0)
                    {
                        this.obj.obj.SetActive(false);
                    }
                }
                else if (action.strings[1] == SHOWNOTTARGETS)
                {
                    this.fParam = new float[1];
                    this.fParam[0] = action.eventParams[0].val_bool ? 1.0f : 0;
                }
                else if (action.strings[1] == CAMERAClOSEUP)
                {
                    this.fParam = new float[3];
                    this.fParam[0] = action.eventParams[0].val_float;
                    this.fParam[1] = action.eventParams[1].val_float;
                    // Stored without an offset. Both camera close-up handlers have empty bodies
                    // and never read these slots.
                    this.fParam[2] = action.eventParams[2].val_int;
                }
                else if (action.strings[1] == SETMAINPLAYERPOSITION)
                {
                    this.fParam = new float[3];
                    Vector3 pos = action.eventParams[0].val_vect3.toVector3();
                    this.fParam[0] = pos.x;
                    this.fParam[1] = pos.y;
                    this.fParam[2] = pos.z;
                }
                else if (action.strings[1] == DESTROYNPC)
                {
                    this.fParam = new float[1];
                    this.fParam[0] = action.eventParams[0].val_int + 0.1f;
                }
                else if (action.strings[1] == SKILLWITHDRAW)
                {
                }
                else if (action.strings[1] == ONHIDESELF)
                {
                    this.fParam = new float[1];
                    this.fParam[0] = action.eventParams[0].val_bool ? 1.0f : -1.0f;
                }
                else if (action.strings[1] == ONHIDEBUFFEFFECTS)
                {
                    this.fParam = new float[1];
                    this.fParam[0] = action.eventParams[0].val_bool ? 1.0f : -1.0f;
                }
                else if (action.strings[1] == UIFOLLOWBONE)
                {
                    if (string.IsNullOrEmpty(action.eventParams[0].val_string))
                    {
                        this.type = UISTOPFOLLOWBONE;
                    }
                    else
                    {
                        this.strParam = new string[1];
                        this.strParam[0] = action.eventParams[0].val_string;
                    }
                }
                else if (action.strings[1] == WAITINGBULLETHIT)
                {
                    this.fParam = new float[1];
                    this.fParam[0] = action.eventParams[0].val_bool ? 1.0f : -1.0f;
                }
                else if (action.strings[1] == SKIPTOFRAME)
                {
                    this.fParam = new float[1];
                    this.fParam[0] = action.eventParams[0].val_int + 0.001f;
                }else if(action.strings[1] == HAGPOINTFOLLOWBONE)
                {
                    this.fParam = new float[1];
                    this.fParam[0] = action.eventParams[0].val_bool ? 1.0f : -1.0f;
                }
            }
        }
    }

    /// <summary>
    /// Runs the event. It sets isFinish first, then compares type against each known constant in
    /// turn and calls the first handler that matches. Each handler reads only the slots its packing
    /// branch wrote. A type that matches nothing (such as an empty one, or a message name with no
    /// handler) does nothing else.
    /// </summary>
    public void OnTriger()
    {
        isFinish = true;
        if (type == PLAYANIMATION)
        {
            OnPlayAnimation();
        }
        else if (type == PLAYSPINEANIMATION)
        {
            OnPlaySpineAnimation();
        }
        else if (type == PLAYEFFECT)
        {
            OnPlayeEffect();
        }
        else if (type == ACTIVEEFFECT)
        {
            OnActiveEffect();
        }
        else if (type == DEACTIVEEFFECT)
        {
            OnDeActiveEffect();
        }
        else if (type == PAUSEEFFECT)
        {
            OnPauseEffect();
        }
        else if (type == RESUMEEFFECT)
        {
            OnResumeEffect();
        }
        else if (type == HURTEX)
        {
            OnHurtEx();
        }
        else if (type == ONCOLLISION)
        {
            OnCollision();
        }
        else if (type == PLAYSOUND)
        {
            OnPlaySound();
        }
        else if (type == PLAYFMODAUDIO)
        {
            OnPlayFmodAudio();
        }
        else if (type == CAMERASHAKERANDOM)
        {
            OnCameraSharkRandom();
        }
        else if (type == CAMERASHAKEBOUNCE)
        {
            OnCameraSharkBounce();
        }
        else if (type == CAMERASHAKEDIR)
        {
            OnCameraSharkDir();
        }
        else if (type == CAMERASHAKEDIRBOUNCE)
        {
            OnCameraSharkDirBounce();
        }
        else if (type == CAMERASHAKESPHERE)
        {
            OnCameraSharkSphere();
        }
        else if (type == DESTROYSELF)
        {
            OnDestorySelf();
        }
        else if (type == BULLETSTART)
        {
            OnBulletStart();
        }
        else if (type == SENDMSG)
        {
            OnSendMsg();
        }
        else if (type == TALK)
        {
            OnTalk();
        }
        else if (type == STORY)
        {
            OnPlayStory();
        }
        else if (type == RESETTRANSFORM)
        {
            OnResetTransform();
        }
        else if (type == SHOWUI)
        {
            OnShowUI();
        }
        else if (type == FADECOLORCAMERA)
        {
            OnFadeColorCamera();
        }
        else if (type == SKILLCAMERA)
        {
            OnSkillCamera();
        }
        else if (type == SHOWNOTTARGETS)
        {
            OnShowNoTargets();
        }
        else if (type == CAMERAClOSEUP)
        {
            OnCameraCloseUp();
        }
        else if (type == CAMERAREVERT)
        {
            OnCameraRevert();
        }
        else if (type == SETMAINPLAYERPOSITION)
        {
            OnSetMainPlayerPosition();
        }
        else if (type == FOLLOW)
        {
            OnFollowTarget();
        }
        else if (type == STOPFOLLOW)
        {
            OnStopFollowTarget();
        }
        else if (type == LINERENDERER)
        {
            OnLineRenderer();
        }
        else if (type == LINKINGTARGET)
        {
            OnLinkingTarget();
        }
        else if (type == SKILLWITHDRAW)
        {
            OnSkillWithDraw();
        }
        else if (type == DESTROYNPC)
        {
            OnDestroyNpc();
        }
        else if (type == UIFOLLOWBONE)
        {
            OnUIFollowBone();
        }
        else if (type == UISTOPFOLLOWBONE)
        {
            OnUIStopFollowBone();
        }
        else if (type == STOPANIMATOR)
        {
            OnStopAnimator();
        }
        else if (type == ONHIDESELF)
        {
            OnHideSelf();
        }
        else if (type == ONHIDEBUFFEFFECTS)
        {
            OnHideBuffEffects();
        }
        else if (type == STARTFAKEFMT)
        {
            OnStartFakeFmt();
        }
        else if (type == STOPFAKEFMT)
        {
            OnStopFakeFmt();
        }
        else if (type == SETTARGETPOSITION)
        {
            OnSetTargetPosition();
        }
        else if (type == RESUMETARGETPOSITION)
        {
            OnResumeTargetPosition();
        }
        else if (type == CHANGELAYER)
        {
            OnChangeLayer();
        }
        else if (type == CHANGESORTINGLAYER)
        {
            OnChangeSortingLayer();
        }
        else if (type == WAITINGBULLETHIT)
        {
            OnWaitingBulletHit();
        }
        else if (type == SKIPTOFRAME)
        {
            OnSkipToFrame();
        }
        else if (type == HAGPOINTFOLLOWBONE)
        {
            OnHagPointFollowBone();
        }
    }

    /// <summary>
    /// Returns quietly when the scene object is gone. Otherwise it passes the clip name, fParam[0]
    /// as a WrapMode (the cast truncates the +0.1 offset away), and the two remaining floats.
    /// </summary>
    void OnPlayAnimation()
    {
        if (obj.obj == null)
        {
            return;
        }

        obj.controller.evtHandler.OnPlayAnimation(
            obj.obj,
            strParam[0],
            (WrapMode)fParam[0],
            fParam[1],
            fParam[2]
            );
    }

    /// <summary>
    /// The two bools are passed as fParam[2] then fParam[1], and the float from fParam[0] goes
    /// last.
    /// </summary>
    void OnPlaySpineAnimation()
    {

        if (obj.obj == null)
        {
            return;
        }

        obj.controller.evtHandler.OnPlaySpineAnimation(
            obj.obj,
            strParam[0],
            fParam[2] > 0 ? true : false,
            fParam[1] > 0 ? true : false,
            fParam[0]);
    }

    /// <summary>
    /// Activates the effect object. Unless it is a camera or has been marked dontSetPosionOnActive,
    /// it is first moved to the position the timeline expects. Then the transform is recorded
    /// before the handler runs and compared afterwards: each of scale, rotation and position that
    /// the handler changed gets its dirty entry set to false.
    /// </summary>
    void OnActiveEffect()
    {
        if(obj == null)
        {
            return;
        }

        if (obj.obj == null)
        {
            return;
        }

        if(!obj.dontSetPosionOnActive && obj.obj.GetComponent<Camera>() == null)
        {
            Vector3 position;
            // When the controller's player object has the special player name, the stored origin
            // position is made relative to the coordinate object and turned into a world position
            // by GetFinalPosition, which also receives the coordinate object's flip flag. In any
            // other case, the animated position value is used as it is.
            if (obj.controller.playerObject.name == AMAnimatorController.AMPlayerName)
            {
                AMObject coordObject = obj.GetCoordObject();
                Vector3 localPos = obj.valueOrigin[AMTransformNode.POS] - coordObject.valueOrigin[AMTransformNode.POS];
                position = obj.controller.GetFinalPosition(obj.obj, coordObject.obj, localPos, coordObject.coordNeedFlipX);
            }
            else
            {
                position = obj.value[AMTransformNode.POS];
            }

            obj.obj.transform.position = position;
        }

        Vector3 scale = obj.obj.transform.localScale;
        Vector3 rotation = obj.obj.transform.eulerAngles;
        Vector3 position2 = obj.obj.transform.position;
        obj.controller.evtHandler.OnActiveEffect(
            obj.obj,
            fParam[0] > 0 ? true : false
            );
        if (scale != obj.obj.transform.localScale)
        {
            obj.dirty[AMTransformNode.SCALE] = false;
        }

        if (rotation != obj.obj.transform.eulerAngles)
        {
            obj.dirty[AMTransformNode.ROT] = false;
        }

        if (position2 != obj.obj.transform.position)
        {
            obj.dirty[AMTransformNode.POS] = false;
        }

    }

    void OnDeActiveEffect()
    {
        if (obj == null)
        {
            return;
        }

        if (obj.obj == null)
        {
            return;
        }
        obj.controller.evtHandler.OnDeActiveEffect(
            obj.obj
            );
    }

    void OnPauseEffect()
    {

        if (obj == null)
        {
            return;
        }

        if (obj.obj == null)
        {
            return;
        }
        obj.controller.evtHandler.OnPauseEffect(
            obj.obj
            );
    }

    void OnResumeEffect()
    {

        if (obj == null)
        {
            return;
        }

        if (obj.obj == null)
        {
            return;
        }
        obj.controller.evtHandler.OnResumeEffect(
            obj.obj
            );
    }


    /// <summary>
    /// Unlike the other effect handlers, this one does not check obj or obj.obj for null. The
    /// position in fParam[0..2] is converted through the coordinate object only in the same
    /// player-name case as OnActiveEffect.
    /// </summary>
    void OnPlayeEffect()
    {

        Vector3 position = new Vector3(fParam[0], fParam[1], fParam[2]);
        if (obj.controller.playerObject.name == AMAnimatorController.AMPlayerName)
        {
            AMObject coordObject = obj.GetCoordObject();
            Vector3 localPos = position - coordObject.valueOrigin[AMTransformNode.POS];
            position = obj.controller.GetFinalPosition(obj.obj, coordObject.obj, localPos, coordObject.coordNeedFlipX);
        }

        obj.controller.evtHandler.OnPlayEffect(
            obj.obj,
            strParam[0],
            position,
            fParam[3] > 0
            );
    }

    /// <summary>
    /// The handler is told first, while obj.obj still exists, and only then is the timeline object
    /// destroyed.
    /// </summary>
    void OnDestorySelf()
    {
        obj.controller.evtHandler.DestroySelf(
            obj.obj
            );
        obj.Destory();
    }

    /// <summary>
    /// Resets the shared cData before filling it, so fields this method does not set (such as the
    /// spline or locks) are not left over from an earlier bullet. The hit count comes from the
    /// controller, which includes actions loaded after this one.
    /// </summary>
    void OnHurtEx()
    {
        cData.Reset();
        cData.prefabsPathHit = strParam[1];
        cData.hagPoint = strParam[2];
        cData.prefabsPathSound = strParam[3];

        cData.isHard = fParam[0] > 0 ? true : false;
        cData.damage = fParam[1];
        cData.rx = fParam[2];
        cData.ry = fParam[3];
        cData.rz = fParam[4];
        cData.repel = fParam[5];
        cData.repalSpeed = fParam[6];
        cData.hitFly = fParam[7];
        cData.rotateValid = fParam[8] > 0 ? true : false;
        cData.count = obj.controller.collisionCount;
        cData.targetType = (int)fParam[9];
        cData.flipWithRotate = fParam[10] > 0 ? true : false;
        // With no shake data, shakeMode keeps whatever Reset gave it. The detailed shake fields,
        // including the camera looked up by name, are copied only for a non-zero mode.
        if (cameraShake != null)
        {
            cData.shakeMode = this.cameraShake.shakeMode;
            if (cData.shakeMode != 0)
            {
                cData.shakeCount = this.cameraShake.shakeCount;
                cData.uniformRange = this.cameraShake.uniformRange;
                cData.shakeRange = this.cameraShake.shakeRange.toVector3();
                cData.shakeCD = this.cameraShake.shakeCD;
                cData.uniformCenter = this.cameraShake.uniformCenter;
                cData.shakeFadeOut = this.cameraShake.shakeFadeOut;
                cData.shakeResetPosition = this.cameraShake.shakeResetPosition;
                cData.shakeCamera = obj.controller.GetGameObject(this.cameraShake.cameraName);
            }
        }
        obj.controller.evtHandler.OnHurtEx(
            cData
        );

    }

    /// <summary>
    /// Fills the shared cData for a projectile and passes it on. Each name lookup that fails falls
    /// back to controller.player. The object named in strParam[1] goes into cData.trigger and the
    /// one named in strParam[0] into cData.target.
    /// </summary>
    void OnCollision()
    {
        GameObject triggerObj = obj.controller.GetGameObject(strParam[0]);
        if(triggerObj == null)
        {
            triggerObj = obj.controller.player;
        }
        GameObject targetObj = obj.controller.GetGameObject(strParam[1]);
        if (targetObj == null)
        {
            targetObj = obj.controller.player;
        }

        string boneName = strParam[2];
        float offsetX = fParam[0];
        float offsetY = fParam[1];
        float offsetZ = fParam[2];
        bool isOffsetSpaceWorld = fParam[10] > 0;
        bool isUniqued = fParam[11] > 0;

        string prefabsPath = strParam[3];
        string prefabsPathHit = strParam[4];
        string prefabsPathSound = strParam[5];
        string hagPoint = strParam[6];
        string soundFly = strParam[7];

        float speed = fParam[3];
        float radius = fParam[4];
        float repel = fParam[5];
        float repalSpeed = fParam[6];
        float hitFly = fParam[7];

        float delay = fParam[8];
        float damage = fParam[9];

        float height = fParam[13];
        bool isHard = fParam[12] > 0;

        bool lockX = fParam[14] > 0;
        bool lockY = fParam[15] > 0;
        bool lockZ = fParam[16] > 0;

        bool lockPX = fParam[21] > 0;
        bool lockPY = fParam[22] > 0;
        bool lockPZ = fParam[23] > 0;

        float rx = fParam[17];
        float ry = fParam[18];
        float rz = fParam[19];

        bool rotateValid = fParam[20] > 0;

        // A BezierSpline is built only when the action carried at least one bezier segment.
        // Otherwise cData.spline is set to null. A speed of zero or less gives the spline a speed
        // of 80.
        BezierSpline spline = null;
        if(this.spline != null && this.spline.beziers != null && this.spline.beziers.Length > 0)
        {
            spline = new BezierSpline();
            spline.SetEaseType((AMTween.EaseType)this.spline.uniformEaseType);
            spline.useUniformEaseType = this.spline.useUniformInterp;
            spline.SetSpeed(speed <= 0 ? 80 : speed);
            for (int i = 0; i < this.spline.beziers.Length; ++i)
            {
                JSONBezier cell = this.spline.beziers[i];
                int length = cell.positions.Length;
                AMBezierPoint[] points = new AMBezierPoint[length];
                for (int pi = 0; pi < length; ++pi)
                {
                    points[pi] = new AMBezierPoint();
                    points[pi].mode = (AMBezierPoint.BezierPointMode)cell.modes[pi];
                    points[pi].tarMode = (AMBezierPoint.BezierPointTargetMode)cell.tgtModes[pi];
                    points[pi].tarModeParams = cell.tgtParams[pi];
                    points[pi].useWorldSpace = cell.worldSpace[pi];
                    points[pi].offset = cell.positions[pi].toVector3();
                    points[pi].position = points[pi].offset;
                    // Target-mode points follow a scene object found by name, and their position
                    // stays the raw offset. All other points are turned into world space through
                    // the coordinate object, in the same way as OnActiveEffect.
                    if (points[pi].mode == AMBezierPoint.BezierPointMode.Target)
                    {
                        points[pi].target = obj.controller.GetGameObject(cell.targets[pi]).transform;
                    }
                    else
                    {
                        AMObject coordObject = obj.GetCoordObject();
                        Vector3 localPos = points[pi].position - coordObject.valueOrigin[AMTransformNode.POS];
                        points[pi].position = obj.controller.GetFinalPosition(obj.obj, coordObject.obj, localPos, coordObject.coordNeedFlipX);
                    }
                }
                // Each segment is added with its own ease type and the controller's current spine
                // flip state, which is read when the node triggers.
                spline.AddBezier(points, (AMTween.EaseType)cell.easeType, obj.controller.IsSpineFlipX());
            }

        }
        cData.trigger = targetObj;
        cData.boneName = boneName;
        cData.offsetX = offsetX;
        cData.offsetY = offsetY;
        cData.offsetZ = offsetZ;
        cData.isOffsetSpaceWorld = isOffsetSpaceWorld;
        cData.isUniqued = isUniqued;
        cData.target = triggerObj;
        cData.prefabsPath = prefabsPath;
        cData.prefabsPathHit = prefabsPathHit;
        cData.prefabsPathSound = prefabsPathSound;
        cData.hagPoint = hagPoint;
        cData.soundFly = soundFly;
        cData.speed = speed;
        cData.radius = radius;
        cData.repel = repel;
        cData.repalSpeed = repalSpeed;
        cData.hitFly = hitFly;
        cData.delay = delay;
        cData.damage = damage;
        cData.isHard = isHard;
        cData.lockX = lockX;
        cData.lockY = lockY;
        cData.lockZ = lockZ;
        cData.height = height;
        cData.rx = rx;
        cData.ry = ry;
        cData.rz = rz;
        cData.rotateValid = rotateValid; 
        cData.spline = spline;
        cData.count = obj.controller.collisionCount;
        cData.targetType = (int)fParam[24];
        cData.lockPX = lockPX;
        cData.lockPY = lockPY;
        cData.lockPZ = lockPZ;
        cData.flipWithRotate = fParam[25] > 0;

        // The explicit reset to 0 is needed because cData is not reset on this path: without it, a
        // shake mode left by an earlier hurt or bullet would carry over.
        if(cameraShake != null)
        {
            cData.shakeMode = this.cameraShake.shakeMode;
            if(cData.shakeMode != 0)
            {
                cData.shakeCount = this.cameraShake.shakeCount;
                cData.uniformRange = this.cameraShake.uniformRange;
                cData.shakeRange = this.cameraShake.shakeRange.toVector3();
                cData.shakeCD = this.cameraShake.shakeCD;
                cData.uniformCenter = this.cameraShake.uniformCenter;
                cData.shakeFadeOut = this.cameraShake.shakeFadeOut;
                cData.shakeResetPosition = this.cameraShake.shakeResetPosition;
                cData.shakeCamera = obj.controller.GetGameObject(this.cameraShake.cameraName);
            }
        }
        else
        {
            cData.shakeMode = 0;
        }

        obj.controller.evtHandler.OnCollision(cData);
    }

    /// <summary>
    /// Forwards the sound name and fParam[0]. That value is 1 for a "playaudio" action and the
    /// invoked float for PlaySound.
    /// </summary>
    void OnPlaySound()
    {
        obj.controller.evtHandler.OnPlaySound(
            obj.obj,
            strParam[0],
            fParam[0]
            );
    }

    void OnPlayFmodAudio()
    {
        obj.controller.evtHandler.OnPlayFmodAudio(
            strParam[0]
            );
    }

    /// <summary>
    /// Random and Bounce read the same slots: the int count, a float, the vector [2..4], a float,
    /// and three flags. The optional flag at [8] defaults to true.
    /// </summary>
    void OnCameraSharkRandom()
    {
        obj.controller.evtHandler.OnCameraShark(
            obj.obj,
            AMCameraShake.ShakeMode.Random,
            (int)fParam[0],
            fParam[1],
            new Vector3(fParam[2], fParam[3], fParam[4]),
            fParam[5],
            fParam[6] > 0,
            fParam[7] > 0,
            fParam[8] > 0
            );
    }

    void OnCameraSharkBounce()
    {
        obj.controller.evtHandler.OnCameraShark(
            obj.obj,
            AMCameraShake.ShakeMode.Bounce,
            (int)fParam[0],
            fParam[1],
            new Vector3(fParam[2], fParam[3], fParam[4]),
            fParam[5],
            fParam[6] > 0,
            fParam[7] > 0, 
            fParam[8] > 0
            );
    }

    /// <summary>
    /// The Dir layout has no float at slot 1, so 0 is passed in that position, and the vector comes
    /// from [1..3].
    /// </summary>
    void OnCameraSharkDir()
    {
        obj.controller.evtHandler.OnCameraShark(
            obj.obj,
            AMCameraShake.ShakeMode.Dir,
            (int)fParam[0],
            0,
            new Vector3(fParam[1], fParam[2], fParam[3]),
            fParam[4],
            fParam[5] > 0,
            fParam[6] > 0,
            fParam[7] > 0
            );
    }

    /// <summary>
    /// Reads exactly the same slots and passes the same mode as OnCameraSharkDir.
    /// </summary>
    void OnCameraSharkDirBounce()
    {
        obj.controller.evtHandler.OnCameraShark(
            obj.obj,
            AMCameraShake.ShakeMode.Dir,
            (int)fParam[0],
            0,
            new Vector3(fParam[1], fParam[2], fParam[3]),
            fParam[4],
            fParam[5] > 0,
            fParam[6] > 0,
            fParam[7] > 0
            );
    }

    /// <summary>
    /// Sphere has no direction, so a zero vector is passed. fParam[1] and fParam[2] fill the two
    /// float positions.
    /// </summary>
    void OnCameraSharkSphere()
    {
        obj.controller.evtHandler.OnCameraShark(
            obj.obj,
            AMCameraShake.ShakeMode.Sphere,
            (int)fParam[0],
            fParam[1],
            new Vector3(),
            fParam[2],
            fParam[3] > 0,
            fParam[4] > 0,
            fParam[5] > 0
            );
    }

    /// <summary>
    /// fParam[0] is passed as a float with its +0.1 offset still on, because this call does not
    /// cast it.
    /// </summary>
    void OnBulletStart()
    {
        obj.controller.evtHandler.OnBulletStart(
            obj.obj,
            fParam[0],
            fParam[1]
            );
    }

    void OnSendMsg()
    {
        obj.controller.evtHandler.OnSendMsg(
            obj.obj,
            strParam[0],
            strParam[1],
            strParam[2],
            strParam[3]
            );
    }

    /// <summary>
    /// The id is cast back to int, which drops the +0.1 offset.
    /// </summary>
    void OnTalk()
    {
        obj.controller.evtHandler.OnTalk(
            obj.obj,
            (int)fParam[0],
            fParam[1]
            );
    }

    /// <summary>
    /// Sets the controller's lockTime to this node's delay before starting the story, so the lock
    /// lines up with where this event sits on the timeline.
    /// </summary>
    void OnPlayStory()
    {
        obj.controller.lockTime = delay;
        obj.controller.evtHandler.OnPlayStory(
            obj.obj,
            (int)fParam[0]
            );
    }

    /// <summary>
    /// The handler runs first, then the object is put back to its initial position and rotation. An
    /// AMCameraShake on the object is given the initial position as its start, so later shakes
    /// centre on the restored position.
    /// </summary>
    void OnResetTransform()
    {
        obj.controller.evtHandler.OnResetTransform(
            obj.obj
        );
        obj.obj.transform.position = obj.initPosition;
        obj.obj.transform.rotation = obj.initQuat;
        AMCameraShake shake = obj.obj.GetComponent<AMCameraShake>();
        if (shake != null)
        {
            shake.SetShakeStartPosition(obj.initPosition);
        }
    }

    /// <summary>
    /// Passes the UI name and the flag as a bool.
    /// </summary>
    void OnShowUI()
    {
        obj.controller.evtHandler.OnShowUI(
            obj.obj,
            strParam[0],
            fParam[0] > 0
            );
    }

    /// <summary>
    /// Finds the camera in one of two ways. With no target name, it looks up the camera object by
    /// name. With a target name, it looks up the target and then a child at the camera path through
    /// transform.Find. A failed lookup in either case throws before the handler is called.
    /// </summary>
    void OnFadeColorCamera()
    {
        string targetName = strParam[0];
        string cameraName = strParam[1];
        Camera camera = null;
        if (string.IsNullOrEmpty(targetName))
        {
            camera = obj.controller.GetGameObject(cameraName).GetComponent<Camera>();
        }
        else
        {
            GameObject targetObj = obj.controller.GetGameObject(targetName);
            camera = targetObj.transform.Find(cameraName).GetComponent<Camera>();
        }
        // The cast truncates the stored +0.01 offset away. The custom curve is built only for the
        // Custom ease type and is null otherwise.
        AMTween.EaseType easeType = (AMTween.EaseType)fParam[13];
        AnimationCurve curve = null;
        if (easeType == AMTween.EaseType.Custom)
        {
            curve = GetCustomEaseCurve(customEase);
        }

        string texturePath = strParam[2];
        // The texture is loaded through the controller's resource provider into the first RawImage
        // under the object, including inactive ones. Nothing happens if no image exists.
        if (!string.IsNullOrEmpty(texturePath))
        {
            UnityEngine.UI.RawImage image = obj.obj.GetComponentInChildren<UnityEngine.UI.RawImage>(true);
            if (image != null)
            {
                image.texture = obj.controller.resPrivider.LoadRes(texturePath) as Texture;
            }
        }

        obj.controller.evtHandler.OnFadeColorCamera(
            obj.obj,
            camera,
            fParam[0],
            fParam[1],
            fParam[2],
            (int)fParam[3],
            new Color(fParam[5], fParam[6], fParam[7], fParam[8]),
            new Color(fParam[9], fParam[10], fParam[11], fParam[12]),
            easeType,
            curve,
            (AMTween.EaseType)fParam[4],
            (int)fParam[14]);
    }

    /// <summary>
    /// Shows a skill-camera overlay. The canvas under the object is always activated. A non-empty
    /// path either loads a texture into the RawImage (UI effect) or places an instantiated prefab
    /// using the stored transform slots. An empty path simply shows the image. Unless the destroy
    /// flag is set, a delayed callback later clears the effect and canvas and reports that the
    /// skill camera has finished.
    /// </summary>
    void OnSkillCamera()
    {
        bool isDestoryed = fParam[2] > 0;
        bool isPersist = fParam[3] > 0;
        bool isUIEffect = fParam[13] > 0;
        int sortingOrder = (int)fParam[1];
        float hideDelay = fParam[0];
        AMTween.EaseType easeType = (AMTween.EaseType)fParam[12];
        AnimationCurve curve = null;
        if (easeType == AMTween.EaseType.Custom)
        {
            curve = GetCustomEaseCurve(customEase);
        }

        Canvas canvas = obj.obj.GetComponentInChildren<Canvas>(true);
        if (!canvas.gameObject.activeSelf)
        {
            canvas.gameObject.SetActive(true);
        }

        string path = strParam[0];
        UnityEngine.UI.RawImage image = obj.obj.GetComponentInChildren<UnityEngine.UI.RawImage>(true);
        if (!string.IsNullOrEmpty(path))
        {
            if (isUIEffect)
            {
                if(image != null)
                {
                    image.texture = obj.controller.resPrivider.LoadRes(path) as Texture;
                    if (!image.gameObject.activeSelf)
                    {
                        image.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                // The non-UI path reads image.gameObject without a null check, so this case
                // expects a RawImage under the object.
                if (image.gameObject.activeSelf)
                {
                    image.gameObject.SetActive(false);
                }
                GameObject effect = null;
                // Decides whether the existing effect is reused. Destroy, or neither destroy nor
                // persist: the old effect is destroyed right away and a new one is instantiated.
                // Persist without destroy: the existing effect is reused, and a new one is
                // instantiated only if none exists.
                if (isDestoryed)
                {
                    if (obj.skillCameraEffect != null)
                    {
                        GameObject.DestroyImmediate(obj.skillCameraEffect);
                    }
                }
                else
                {
                    if (isPersist)
                    {
                        effect = obj.skillCameraEffect;
                    }
                    else
                    {
                        if (obj.skillCameraEffect != null)
                        {
                            GameObject.DestroyImmediate(obj.skillCameraEffect);
                        }
                    }
                }
                if (effect == null)
                {
                    effect = obj.controller.resPrivider.Instantiate(path) as GameObject;
                }

                obj.skillCameraEffect = effect;
                // Position, scale and rotation come from the three path points packed into slots
                // 14 to 22. They are all zero when the action had no path.
                effect.transform.position = new Vector3(fParam[14], fParam[15], fParam[16]);
                effect.transform.localScale = new Vector3(fParam[17], fParam[18], fParam[19]);
                effect.transform.eulerAngles = new Vector3(fParam[20], fParam[21], fParam[22]);

                GoUtil.SetSortingOrder(effect, sortingOrder, true);
            }

        }
        else
        {
            if (!image.gameObject.activeSelf)
            {
                image.gameObject.SetActive(true);
            }
        }

        // Adds a new AMDelayInvoke on each such trigger. The callback captures this node's obj and
        // canvas, so it acts on the skill camera effect stored at the time it fires, not on the
        // effect created here.
        if (!isDestoryed)
        {
            AMDelayInvoke delayInvoke = obj.obj.AddComponent<AMDelayInvoke>();
            delayInvoke.delay = hideDelay;
            delayInvoke.onToggle = () =>
            {
                if (obj.skillCameraEffect != null)
                {
                    GameObject.DestroyImmediate(obj.skillCameraEffect);
                    obj.skillCameraEffect = null;
                }
                if (canvas.gameObject.activeSelf)
                {
                    canvas.gameObject.SetActive(false);
                }
                obj.controller.evtHandler.OnSkillCameraFinish();
            };
        }

        obj.controller.evtHandler.OnSkillCamera(
            hideDelay,
            sortingOrder,
            new Color(fParam[4], fParam[5], fParam[6], fParam[7]),
            new Color(fParam[8], fParam[9], fParam[10], fParam[11]),
            easeType,
            curve,
            isDestoryed,
            isUIEffect,
            fParam[23] > 0);

    }

    void OnShowNoTargets()
    {
        obj.controller.evtHandler.OnShowNotTargets(
            obj.obj,
            fParam[0] > 0
            );
    }

    void OnCameraCloseUp()
    {

    }

    void OnCameraRevert()
    {

    }

    void OnSetMainPlayerPosition()
    {
        obj.controller.evtHandler.OnSetMainPlayerPosition(
            obj.obj,
            new Vector3(
                fParam[0],
                fParam[1],
                fParam[2]
                )
            );
    }

    /// <summary>
    /// Marks the object so OnActiveEffect will no longer move it on activation, and sets its
    /// position dirty flag to false, before the follow starts.
    /// </summary>
    void OnFollowTarget()
    {
        obj.dontSetPosionOnActive = true;
        obj.dirty[AMTransformNode.POS] = false;
        // The follow target is looked up by name each time the node triggers. fParam[7] carries
        // the action's time value.
        GameObject t = obj.controller.GetGameObject(strParam[0]);
        obj.controller.evtHandler.OnFollowTarget(
            obj.obj,
            t,
            strParam[1],
            new Vector3(fParam[0], fParam[1], fParam[2]),
            fParam[3] > 0 ? true : false,
            fParam[4] > 0 ? true : false,
            fParam[5] > 0 ? true : false,
            fParam[6] > 0 ? true : false,
            fParam[7],
            fParam[8],
            fParam[9],
            fParam[10] > 0 ? true : false,
            fParam[11] > 0 ? true : false,
            fParam[12] > 0 ? true : false
            );
    }

    /// <summary>
    /// Sends only the object. The stop action stores no parameters.
    /// </summary>
    void OnStopFollowTarget()
    {
        obj.controller.evtHandler.OnStopFollowTarget(
            obj.obj
            );
    }

    /// <summary>
    /// Both ends are looked up by name, each paired with its string and offset. fParam[8] is cast
    /// to int, and fParam[10] is turned into an ease type.
    /// </summary>
    void OnLineRenderer()
    {
        GameObject son = obj.controller.GetGameObject(strParam[0]);
        GameObject parent = obj.controller.GetGameObject(strParam[2]);
        obj.controller.evtHandler.OnLineRenderer(
            obj.obj,
            son,
            strParam[1],
            new Vector3(fParam[0], fParam[1], fParam[2]),
            parent,
            strParam[3],
            new Vector3(fParam[3], fParam[4], fParam[5]),
            fParam[6],
            fParam[7],
            (int)fParam[8],
            fParam[9],
            (AMTween.EaseType)fParam[10],
            fParam[11] > 0 ? true : false
            );
    }

    void OnLinkingTarget()
    {
        GameObject son = obj.controller.GetGameObject(strParam[0]);
        GameObject parent = obj.controller.GetGameObject(strParam[2]);
        // The stored values are whole ints plus 0.1. The (int) cast drops the fraction before the
        // enum cast, so for example 2.1 becomes TargetNodeMode 2.
        AMLinkingTarget.TargetNodeMode targetNodeMode1 = (AMLinkingTarget.TargetNodeMode)(int)this.fParam[11];
        AMLinkingTarget.TargetNodeMode targetNodeMode2 = (AMLinkingTarget.TargetNodeMode)(int)this.fParam[12];
        obj.controller.evtHandler.OnLinkingTarget(
            obj.obj,
            son,
            targetNodeMode1,
            strParam[1],
            new Vector3(fParam[0], fParam[1], fParam[2]),
            parent,
            targetNodeMode2,
            strParam[3],
            new Vector3(fParam[3], fParam[4], fParam[5]),
            fParam[6],
            fParam[7],
            fParam[8],
            (AMTween.EaseType)fParam[9],
            fParam[10] > 0 ? true : false
            );
    }

    /// <summary>
    /// The handlers from here down to OnHideBuffEffects forward the object, plus at most one stored
    /// value: a name, an int with its offset truncated away, or a flag tested with &gt; 0.
    /// </summary>
    void OnSkillWithDraw()
    {
        obj.controller.evtHandler.OnSkillWithDraw(
            obj.obj
            );
    }

    void OnDestroyNpc()
    {
        obj.controller.evtHandler.OnDestroyNpc(
            obj.obj,
            (int)fParam[0]
            );
    }

    void OnUIFollowBone()
    {
        obj.controller.evtHandler.OnUIFollowBone(
            obj.obj,
            strParam[0]
            );
    }

    void OnUIStopFollowBone()
    {
        obj.controller.evtHandler.OnUIStopFollowBone(
            obj.obj
            );
    }

    void OnStopAnimator()
    {
        obj.controller.evtHandler.OnStopAnimator(
            obj.obj
            );
    }

    void OnHideSelf()
    {
        obj.controller.evtHandler.OnHideSelf(
            obj.obj,
            fParam[0] > 0
            );
    }

    void OnHideBuffEffects()
    {
        obj.controller.evtHandler.OnHideBuffEffects(
            obj.obj,
            fParam[0] > 0
            );
    }

    /// <summary>
    /// Camera lookup works as in OnFadeColorCamera. After the handler call, the node sets its
    /// references to both arrays to null, so a second trigger of the same node would pass null
    /// arrays.
    /// </summary>
    void OnStartFakeFmt()
    {
        string targetName = strParam[0];
        string cameraName = strParam[1];
        Camera camera = null;
        if (string.IsNullOrEmpty(targetName))
        {
            camera = obj.controller.GetGameObject(cameraName).GetComponent<Camera>();
        }
        else
        {
            GameObject targetObj = obj.controller.GetGameObject(targetName);
            camera = targetObj.transform.Find(cameraName).GetComponent<Camera>();
        }

        obj.controller.evtHandler.OnStartFakeFmt(
            obj.obj,
            camera,
            this.fakeFmtPositions,
            this.fakeFmtScales,
            (int)this.fParam[0]);

        this.fakeFmtPositions = null;
        this.fakeFmtScales = null;
    }

    /// <summary>
    /// Needs no parameters.
    /// </summary>
    void OnStopFakeFmt()
    {
        obj.controller.evtHandler.OnStopFakeFmt(
            obj.obj);
    }

    /// <summary>
    /// Camera lookup works as in OnFadeColorCamera. Four floats are passed through and the fifth is
    /// cast to int.
    /// </summary>
    void OnSetTargetPosition()
    {
        string targetName = strParam[0];
        string cameraName = strParam[1];
        Camera camera = null;
        if (string.IsNullOrEmpty(targetName))
        {
            camera = obj.controller.GetGameObject(cameraName).GetComponent<Camera>();
        }
        else
        {
            GameObject targetObj = obj.controller.GetGameObject(targetName);
            camera = targetObj.transform.Find(cameraName).GetComponent<Camera>();
        }

        obj.controller.evtHandler.OnSetTargetPosition(
            this.obj.obj,
            camera,
            this.fParam[0],
            this.fParam[1],
            this.fParam[2],
            this.fParam[3],
            (int)this.fParam[4]);
    }

    /// <summary>
    /// Needs no parameters.
    /// </summary>
    void OnResumeTargetPosition()
    {
        obj.controller.evtHandler.OnResumeTargetPosition(
            obj.obj);
    }

    /// <summary>
    /// Acts on obj.obj, or on a child found at the stored path relative to it. The order has its
    /// ±0.01 offset truncated away by the (int) cast.
    /// </summary>
    void OnChangeSortingLayer()
    {
        string targetName = strParam[0];
        GameObject target = obj.obj;
        if(!string.IsNullOrEmpty(targetName))
        {
            target = target.transform.Find(targetName).gameObject;
        }
        obj.controller.evtHandler.OnChangeSortingLayer(target, (int)this.fParam[0]);
    }

    void OnChangeLayer()
    {
        string targetName = strParam[0];
        GameObject target = obj.obj;
        if (!string.IsNullOrEmpty(targetName))
        {
            target = target.transform.Find(targetName).gameObject;
        }
        obj.controller.evtHandler.OnChangeLayer(target, (int)this.fParam[0]);
    }


    /// <summary>
    /// Copies this node's delay into the controller's lockTime before telling the handler whether
    /// to wait.
    /// </summary>
    void OnWaitingBulletHit()
    {
        obj.controller.lockTime = delay;
        obj.controller.evtHandler.OnWaitingBulletHit(
            obj.obj,
            fParam[0] > 0
            );
    }

    /// <summary>
    /// Sets the controller's lockTime to -1, then passes the target frame as an int (2.001 becomes
    /// 2, for example).
    /// </summary>
    void OnSkipToFrame()
    {
        obj.controller.lockTime = -1;
        obj.controller.evtHandler.OnSkipToFrame(
            obj.obj,
            (int)fParam[0]
            );
    }
    

    /// <summary>
    /// Brings an already-started effect to the state it would have at timeline time currTime. Each
    /// case works with the time since this event fired, currTime minus delay. Types not listed
    /// here, and PLAYSOUND, are left unchanged.
    /// </summary>
    public void SkipTo(float currTime)
    {
        if(type == PLAYSPINEANIMATION)
        {
            SkeletonAnimation anim = obj.obj.GetComponentInChildren<SkeletonAnimation>();
            if(anim != null)
            {
                // Acts only while the skeleton is still playing this node's animation. It advances
                // by the elapsed time, then calls LateUpdate right away so the new pose is applied
                // without waiting for the next frame.
                if(anim.AnimationName == this.strParam[0])
                {
                    anim.Update(currTime - delay);
                    anim.LateUpdate();
                }
            }
        }
        else if(type == ACTIVEEFFECT)
        {
            // For example, a delay of 0.5 and a currTime of 2.0 give a realTime of 1.5.
            float realTime = currTime - delay;
            ParticleSystem[] particles = obj.obj.GetComponentsInChildren<ParticleSystem>();
            for(int i = 0;i < particles.Length; ++i)
            {
                // A child with its own AMDelayActive starts later, so its delay is subtracted.
                // With realTime 1.5 and a delayTime of 0.3, the child is set to 1.2. An enabled
                // delay component is also brought up to realTime.
                AMDelayActive da = GoUtil.GetDelayActive(particles[i].gameObject);
                float delayTime = 0;
                if(da != null)
                {
                    delayTime = da.delayTime;
                    if (da.enabled)
                    {
                        da.SkipToCurrTime(realTime);
                    }
                }
                // Only particle systems that are already playing are moved. Each is stopped,
                // simulated from a restart to the target time without touching its children (which
                // are handled in their own loop pass), then played and set to that time.
                if (particles[i].isPlaying)
                {
                    particles[i].Stop();
                    particles[i].Simulate(realTime - delayTime, false, true);
                    particles[i].Play();
                    particles[i].time = realTime - delayTime;
                }

            }

            Animator[] anims = obj.obj.GetComponentsInChildren<Animator>();
            for (int i = 0; i < anims.Length; ++i)
            {
                if (anims[i] != null)
                {
                    AMDelayActive da = GoUtil.GetDelayActive(anims[i].gameObject);
                    float delayTime = 0;
                    if (da != null)
                    {
                        delayTime = da.delayTime;
                        if (da.enabled)
                        {
                            da.SkipToCurrTime(realTime);
                        }
                    }

                    // Only enabled animators get the new playbackTime. Delay components are still
                    // brought up to date for disabled ones.
                    if (anims[i].enabled)
                    {
                        anims[i].playbackTime = realTime - delayTime;
                    }
                    
                }

            }

        }
        else if(type == PLAYSOUND)
        {
        }
        else if(type == FOLLOW)
        {
            // Sets the follow component to the elapsed time. This assumes the object carries an
            // AMFollowTarget.
            AMFollowTarget br = obj.obj.GetComponent<AMFollowTarget>();
            br.SetTime(currTime - delay);
        }
        else if(type == CAMERASHAKEDIRBOUNCE ||
            type == CAMERASHAKESPHERE || 
            type == CAMERASHAKEDIR || 
            type == CAMERASHAKEBOUNCE || 
            type == CAMERASHAKERANDOM)
        {

            // Shakes are not replayed: any AMCameraShake on the object is just disabled.
            AMCameraShake cs = obj.obj.GetComponent<AMCameraShake>();
            if(cs != null)
            {
                cs.enabled = false;
            }
        }


    }

    /// <summary>
    /// Passes the stored flag as a bool.
    /// </summary>
    void OnHagPointFollowBone()
    {
        obj.controller.evtHandler.OnHagPointFollowBone(obj.obj, fParam[0] > 0);
    }

}
