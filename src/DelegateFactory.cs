/*
 * Keeps one private static slot per delegate signature. The signatures cover plain System.Action
 * and Func shapes, Unity engine and UI callbacks, DOTween getter/setter pairs and callbacks, Spine
 * animation and rendering hooks, and the project's own table-view, tree, resource and input
 * handlers. Each slot is static, so every caller in the process shares it, and it holds null until
 * something assigns it. The class is partial, so other declarations of DelegateFactory can add
 * members to the same type. Init is the only public entry point here and just calls Register, so
 * any setup order lives in that call.
 */
using System;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using static AMTween;
using UnityEngine.EventSystems;
using Spine;
using Framework;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Video;
using Spine.Unity;

#pragma warning disable 618
#pragma warning disable 429
#pragma warning disable 162
#pragma warning disable 168
#pragma warning disable 169
#pragma warning disable 219
#pragma warning disable 612
#pragma warning disable 628
#pragma warning disable 1591

public partial class DelegateFactory
{
    /// <summary>
    /// The slots are named by a running index, not by purpose. The numbering has gaps, so an index
    /// is not a position in the list, and a new slot needs a name that is not already taken.
    /// </summary>
    private static System.Action _Gen_Delegate_Imp0;

    private static UnityAction _Gen_Delegate_Imp1;

    private static TweenCallback _Gen_Delegate_Imp2;

    private static System.Action<AnimationEvent> _Gen_Delegate_Imp3;

    private static System.Action<Texture2D> _Gen_Delegate_Imp4;

    private static System.Action<Resource> _Gen_Delegate_Imp5;

    private static System.Action<UnityEngine.Object> _Gen_Delegate_Imp6;

    private static ResourceListener.CompleteHandler _Gen_Delegate_Imp7;

    /// <summary>
    /// This pointer-event slot takes an extra object argument next to Unity's PointerEventData,
    /// while Imp11 below takes the event alone.
    /// </summary>
    private static System.Action<PointerEventData, object> _Gen_Delegate_Imp8;

    private static UILongPressTrigger.LongPressEntry.LongPressHandler _Gen_Delegate_Imp9;

    private static UITabGroup.SelectHandlerEntry.SelectHandler _Gen_Delegate_Imp10;

    private static System.Action<PointerEventData> _Gen_Delegate_Imp11;

    private static CellUpdateDelegate _Gen_Delegate_Imp12;

    private static CellSelectDelegate _Gen_Delegate_Imp13;

    private static TreeRootUpdateDelegate _Gen_Delegate_Imp14;

    private static TreeNodeUpdateDelegate _Gen_Delegate_Imp15;

    private static System.Action<float, float> _Gen_Delegate_Imp16;

    private static System.Action<AudioSource> _Gen_Delegate_Imp17;

    private static System.Action<string> _Gen_Delegate_Imp18;

    private static HttpConnCallback _Gen_Delegate_Imp19;

    private static System.Action<int, bool> _Gen_Delegate_Imp20;

    private static System.Action<int> _Gen_Delegate_Imp21;

    /// <summary>
    /// From here through Imp49 the slots come in getter/setter pairs, one pair per value type:
    /// float, double, int, uint, long, ulong, string, Vector2, Vector3, Vector4, Quaternion, Color,
    /// Rect and RectOffset. That makes fourteen pairs, and a getter always precedes its setter.
    /// </summary>
    private static DOGetter<float> _Gen_Delegate_Imp22;

    private static DOSetter<float> _Gen_Delegate_Imp23;

    private static DOGetter<double> _Gen_Delegate_Imp24;

    private static DOSetter<double> _Gen_Delegate_Imp25;

    private static DOGetter<int> _Gen_Delegate_Imp26;

    private static DOSetter<int> _Gen_Delegate_Imp27;

    private static DOGetter<uint> _Gen_Delegate_Imp28;

    private static DOSetter<uint> _Gen_Delegate_Imp29;

    private static DOGetter<long> _Gen_Delegate_Imp30;

    private static DOSetter<long> _Gen_Delegate_Imp31;

    private static DOGetter<ulong> _Gen_Delegate_Imp32;

    private static DOSetter<ulong> _Gen_Delegate_Imp33;

    private static DOGetter<string> _Gen_Delegate_Imp34;

    private static DOSetter<string> _Gen_Delegate_Imp35;

    private static DOGetter<Vector2> _Gen_Delegate_Imp36;

    private static DOSetter<Vector2> _Gen_Delegate_Imp37;

    private static DOGetter<Vector3> _Gen_Delegate_Imp38;

    private static DOSetter<Vector3> _Gen_Delegate_Imp39;

    private static DOGetter<Vector4> _Gen_Delegate_Imp40;

    private static DOSetter<Vector4> _Gen_Delegate_Imp41;

    private static DOGetter<Quaternion> _Gen_Delegate_Imp42;

    private static DOSetter<Quaternion> _Gen_Delegate_Imp43;

    private static DOGetter<Color> _Gen_Delegate_Imp44;

    private static DOSetter<Color> _Gen_Delegate_Imp45;

    private static DOGetter<Rect> _Gen_Delegate_Imp46;

    private static DOSetter<Rect> _Gen_Delegate_Imp47;

    private static DOGetter<RectOffset> _Gen_Delegate_Imp48;

    private static DOSetter<RectOffset> _Gen_Delegate_Imp49;

    /// <summary>
    /// These slots match delegate types that are nested inside the Unity classes declaring them
    /// (RectTransform, Camera, Application, AudioClip, Canvas, InputField), so each field's type is
    /// qualified by its owner.
    /// </summary>
    private static RectTransform.ReapplyDrivenProperties _Gen_Delegate_Imp50;

    private static Camera.CameraCallback _Gen_Delegate_Imp51;

    private static Application.AdvertisingIdentifierCallback _Gen_Delegate_Imp52;

    private static Application.LowMemoryCallback _Gen_Delegate_Imp53;

    private static Application.LogCallback _Gen_Delegate_Imp54;

    private static System.Action<bool> _Gen_Delegate_Imp55;

    private static Func<bool> _Gen_Delegate_Imp56;

    private static AudioClip.PCMReaderCallback _Gen_Delegate_Imp57;

    private static AudioClip.PCMSetPositionCallback _Gen_Delegate_Imp58;

    private static System.Action<AsyncOperation> _Gen_Delegate_Imp60;

    private static Canvas.WillRenderCanvases _Gen_Delegate_Imp61;

    private static InputField.OnValidateInput _Gen_Delegate_Imp64;

    /// <summary>
    /// These are Spine hooks: the track-entry and track-entry-event delegates from AnimationState,
    /// and the renderer, mesh-generation, instruction and bone-update delegates used by the Spine
    /// Unity components.
    /// </summary>
    private static Spine.AnimationState.TrackEntryDelegate _Gen_Delegate_Imp72;

    private static Spine.AnimationState.TrackEntryEventDelegate _Gen_Delegate_Imp73;

    private static SkeletonRenderer.SkeletonRendererDelegate _Gen_Delegate_Imp74;

    private static MeshGeneratorDelegate _Gen_Delegate_Imp75;

    private static SkeletonRenderer.InstructionDelegate _Gen_Delegate_Imp76;

    private static UpdateBonesDelegate _Gen_Delegate_Imp77;

    private static System.Action<string, string, string> _Gen_Delegate_Imp81;

    private static VirtualJoystick.JoystickHandlerEntry.JoystickHandler _Gen_Delegate_Imp85;

    private static System.Action<Collider> _Gen_Delegate_Imp87;

    private static EasingFunction _Gen_Delegate_Imp89;

    private static UILongPressTriggerEx.LongPressEntry.LongPressHandler _Gen_Delegate_Imp91;

    private static OnUITweenFinish _Gen_Delegate_Imp93;

    /// <summary>
    /// Table-view delegates use named project delegate types rather than Action shapes, so their
    /// parameter lists come from those type declarations.
    /// </summary>
    private static TableCellSizeForIndex _Gen_Delegate_Imp94;

    private static TableCellAtIndex _Gen_Delegate_Imp95;

    private static NumberCellsInTableview _Gen_Delegate_Imp96;

    private static UpdateCell _Gen_Delegate_Imp97;

    private static TableCellWillInsert _Gen_Delegate_Imp98;

    private static TableCellWillRemove _Gen_Delegate_Imp99;

    private static ReloadTableviewFinishCallback _Gen_Delegate_Imp100;

    private static OnSetOffsetSpringFinish _Gen_Delegate_Imp101;

    /// <summary>
    /// These slots use the short Action name, which resolves through using System, and each one
    /// pairs a GameObject with an event payload, a bool or a string.
    /// </summary>
    private static Action<GameObject, PointerEventData> _Gen_Delegate_Imp103;

    private static Action<GameObject, BaseEventData> _Gen_Delegate_Imp104;

    private static Action<GameObject, AxisEventData> _Gen_Delegate_Imp105;

    private static Action<GameObject, bool> _Gen_Delegate_Imp106;

    private static Action<GameObject, string> _Gen_Delegate_Imp107;

    /// <summary>
    /// These are the only slots typed with the string-based Predicate and Comparison signatures
    /// from System.
    /// </summary>
    private static Predicate<string> _Gen_Delegate_Imp108;

    private static Comparison<string> _Gen_Delegate_Imp109;

    /// <summary>
    /// Init only forwards to Register and has no guard of its own, so each call to Init runs
    /// Register again.
    /// </summary>
    public static void Init()
    {
        Register();
    }
}
