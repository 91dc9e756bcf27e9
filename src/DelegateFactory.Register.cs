public partial class DelegateFactory
{
    /// <summary>
    /// Static and argument-free, so it works only on static state: the Type-keyed dict and the
    /// per-type statics of DelegateTraits&lt;T&gt;, TypeTraits&lt;T&gt; and StackTraits&lt;T&gt;.
    /// The body is four blocks over one list of 89 delegate types, always in the same order. The
    /// blocks fill dict, then DelegateTraits&lt;T&gt;.Init, then TypeTraits&lt;T&gt;.Init with a
    /// Check_ method, then StackTraits&lt;T&gt;.Push with a Push_ method. Nothing here reads back
    /// what an earlier block wrote, so the blocks share only the list of types. A new delegate type
    /// keeps the pattern with one line per block and three matching factory members: the plain
    /// creator, Check_ and Push_.
    /// </summary>
    public static void Register() {
        // Clear runs before the first Add, so a second call to Register rebuilds dict from this
        // list alone rather than adding the same 89 keys on top of the earlier ones. The three
        // traits blocks below have no matching reset; they are initialised or assigned again on
        // each call.
        dict.Clear();
        // Each key is the exact runtime Type from typeof. Each value wraps a factory method named
        // after the type's full name, with dots, commas and angle brackets turned into
        // underscores, so System.Action maps to factory.System_Action. This table serves lookups
        // by a Type value, while the generic traits blocks further down are reached through a type
        // argument instead.
        dict.Add(typeof(System.Action), new DelegateFactory.DelegateCreate(factory.System_Action));
        // UnityEngine.Events.UnityAction takes no arguments, just like System.Action above, but
        // typeof gives two distinct Type values, so each gets its own key and its own creator.
        dict.Add(typeof(UnityEngine.Events.UnityAction), new DelegateFactory.DelegateCreate(factory.UnityEngine_Events_UnityAction));
        // This is the third parameterless delegate type in a row. C# does not convert between
        // delegate types even when their signatures match, so a TweenCallback cannot be built as a
        // System.Action and relabelled; it needs this separate entry.
        dict.Add(typeof(DG.Tweening.TweenCallback), new DelegateFactory.DelegateCreate(factory.DG_Tweening_TweenCallback));
        // Closed generic types are separate keys. System.Action<UnityEngine.AnimationEvent> here
        // and System.Action<UnityEngine.Texture2D> on the next line are different Type objects,
        // and neither equals the non-generic System.Action registered first. The creator's name
        // spells out the type argument, giving System_Action_UnityEngine_AnimationEvent.
        dict.Add(typeof(System.Action<UnityEngine.AnimationEvent>), new DelegateFactory.DelegateCreate(factory.System_Action_UnityEngine_AnimationEvent));
        dict.Add(typeof(System.Action<UnityEngine.Texture2D>), new DelegateFactory.DelegateCreate(factory.System_Action_UnityEngine_Texture2D));
        // A type argument from the Framework namespace follows the same naming rule as Unity ones:
        // System.Action<Framework.Resource> becomes System_Action_Framework_Resource.
        dict.Add(typeof(System.Action<Framework.Resource>), new DelegateFactory.DelegateCreate(factory.System_Action_Framework_Resource));
        // Texture2D derives from UnityEngine.Object, and Action<T> is contravariant, so C# lets an
        // Action<UnityEngine.Object> be assigned where an Action<UnityEngine.Texture2D> is
        // expected. The typeof keys are still exact, though: a lookup for Action<Texture2D> finds
        // the entry two lines up, never this one.
        dict.Add(typeof(System.Action<UnityEngine.Object>), new DelegateFactory.DelegateCreate(factory.System_Action_UnityEngine_Object));
        // A nested delegate type keeps every enclosing name in its creator's name.
        // Framework.ResourceListener.CompleteHandler becomes
        // Framework_ResourceListener_CompleteHandler, which keeps it apart from any other class
        // that also nests a CompleteHandler.
        dict.Add(typeof(Framework.ResourceListener.CompleteHandler), new DelegateFactory.DelegateCreate(factory.Framework_ResourceListener_CompleteHandler));
        // With two type arguments, the brackets and comma drop out and the parts are joined with
        // underscores. System.Action<UnityEngine.EventSystems.PointerEventData, object> therefore
        // gives System_Action_UnityEngine_EventSystems_PointerEventData_object. The one-argument
        // System.Action<PointerEventData> three lines below is a different key, and its name ends
        // at PointerEventData.
        dict.Add(typeof(System.Action<UnityEngine.EventSystems.PointerEventData, object>), new DelegateFactory.DelegateCreate(factory.System_Action_UnityEngine_EventSystems_PointerEventData_object));
        // This handler sits two levels deep, under LongPressEntry inside
        // Framework.UILongPressTrigger. A handler with the same short name, nested under
        // Framework.UILongPressTriggerEx, is registered near the end of this block; the two are
        // distinct types with distinct keys and creators.
        dict.Add(typeof(Framework.UILongPressTrigger.LongPressEntry.LongPressHandler), new DelegateFactory.DelegateCreate(factory.Framework_UILongPressTrigger_LongPressEntry_LongPressHandler));
        // The tab-group handler is nested the same way, under SelectHandlerEntry inside
        // Framework.UITabGroup, and its creator's name carries all four segments.
        dict.Add(typeof(Framework.UITabGroup.SelectHandlerEntry.SelectHandler), new DelegateFactory.DelegateCreate(factory.Framework_UITabGroup_SelectHandlerEntry_SelectHandler));
        // System.Action with a single PointerEventData argument and the two-argument form above
        // have different arity, so neither entry can stand in for the other.
        dict.Add(typeof(System.Action<UnityEngine.EventSystems.PointerEventData>), new DelegateFactory.DelegateCreate(factory.System_Action_UnityEngine_EventSystems_PointerEventData));
        // The four delegates from here to TreeNodeUpdateDelegate are declared directly in the
        // Framework namespace, so their keys and creator names carry just that one prefix.
        dict.Add(typeof(Framework.CellUpdateDelegate), new DelegateFactory.DelegateCreate(factory.Framework_CellUpdateDelegate));
        dict.Add(typeof(Framework.CellSelectDelegate), new DelegateFactory.DelegateCreate(factory.Framework_CellSelectDelegate));
        // TreeRootUpdateDelegate and TreeNodeUpdateDelegate on the next line are separate types,
        // so each has its own creator even if their signatures happen to agree.
        dict.Add(typeof(Framework.TreeRootUpdateDelegate), new DelegateFactory.DelegateCreate(factory.Framework_TreeRootUpdateDelegate));
        dict.Add(typeof(Framework.TreeNodeUpdateDelegate), new DelegateFactory.DelegateCreate(factory.Framework_TreeNodeUpdateDelegate));
        // The order of the type arguments is part of the key. The creator names use C# keyword
        // aliases such as float, int, string and bool in keyword form, so System.Action<float,
        // float> maps to System_Action_float_float, not to names built from Single or Int32.
        dict.Add(typeof(System.Action<float, float>), new DelegateFactory.DelegateCreate(factory.System_Action_float_float));
        dict.Add(typeof(System.Action<UnityEngine.AudioSource>), new DelegateFactory.DelegateCreate(factory.System_Action_UnityEngine_AudioSource));
        // System.Action<string> is distinct from the three-string Action registered later; the
        // creator name records the number of arguments by repeating string once per position.
        dict.Add(typeof(System.Action<string>), new DelegateFactory.DelegateCreate(factory.System_Action_string));
        dict.Add(typeof(Framework.HttpConnCallback), new DelegateFactory.DelegateCreate(factory.Framework_HttpConnCallback));
        // System.Action<int, bool> here and System.Action<int> on the next line are generic types
        // of different arity, so a lookup for one never returns the other's creator.
        dict.Add(typeof(System.Action<int, bool>), new DelegateFactory.DelegateCreate(factory.System_Action_int_bool));
        dict.Add(typeof(System.Action<int>), new DelegateFactory.DelegateCreate(factory.System_Action_int));
        // From here to the RectOffset setter, DOGetter<T> and DOSetter<T> come in adjacent pairs
        // with the same type argument. The fourteen argument types are float, double, int, uint,
        // long, ulong, string, Vector2, Vector3, Vector4, Quaternion, Color, Rect and RectOffset,
        // which makes 28 entries. Adding another tweened type keeps the pattern by registering
        // both halves.
        dict.Add(typeof(DG.Tweening.Core.DOGetter<float>), new DelegateFactory.DelegateCreate(factory.DG_Tweening_Core_DOGetter_float));
        dict.Add(typeof(DG.Tweening.Core.DOSetter<float>), new DelegateFactory.DelegateCreate(factory.DG_Tweening_Core_DOSetter_float));
        // DOGetter<float> and DOGetter<double> are different closed types, so the double pair
        // needs entries of its own. The same holds for int against uint and long against ulong
        // below, because signedness and width are part of the type argument.
        dict.Add(typeof(DG.Tweening.Core.DOGetter<double>), new DelegateFactory.DelegateCreate(factory.DG_Tweening_Core_DOGetter_double));
        dict.Add(typeof(DG.Tweening.Core.DOSetter<double>), new DelegateFactory.DelegateCreate(factory.DG_Tweening_Core_DOSetter_double));
        dict.Add(typeof(DG.Tweening.Core.DOGetter<int>), new DelegateFactory.DelegateCreate(factory.DG_Tweening_Core_DOGetter_int));
        dict.Add(typeof(DG.Tweening.Core.DOSetter<int>), new DelegateFactory.DelegateCreate(factory.DG_Tweening_Core_DOSetter_int));
        dict.Add(typeof(DG.Tweening.Core.DOGetter<uint>), new DelegateFactory.DelegateCreate(factory.DG_Tweening_Core_DOGetter_uint));
        dict.Add(typeof(DG.Tweening.Core.DOSetter<uint>), new DelegateFactory.DelegateCreate(factory.DG_Tweening_Core_DOSetter_uint));
        dict.Add(typeof(DG.Tweening.Core.DOGetter<long>), new DelegateFactory.DelegateCreate(factory.DG_Tweening_Core_DOGetter_long));
        dict.Add(typeof(DG.Tweening.Core.DOSetter<long>), new DelegateFactory.DelegateCreate(factory.DG_Tweening_Core_DOSetter_long));
        dict.Add(typeof(DG.Tweening.Core.DOGetter<ulong>), new DelegateFactory.DelegateCreate(factory.DG_Tweening_Core_DOGetter_ulong));
        dict.Add(typeof(DG.Tweening.Core.DOSetter<ulong>), new DelegateFactory.DelegateCreate(factory.DG_Tweening_Core_DOSetter_ulong));
        // string is the one reference-type argument in this run, yet its pair follows the same
        // naming, giving DG_Tweening_Core_DOGetter_string and DG_Tweening_Core_DOSetter_string.
        dict.Add(typeof(DG.Tweening.Core.DOGetter<string>), new DelegateFactory.DelegateCreate(factory.DG_Tweening_Core_DOGetter_string));
        dict.Add(typeof(DG.Tweening.Core.DOSetter<string>), new DelegateFactory.DelegateCreate(factory.DG_Tweening_Core_DOSetter_string));
        // A Unity type argument brings its namespace into the creator's name, so
        // DOGetter<UnityEngine.Vector2> becomes DG_Tweening_Core_DOGetter_UnityEngine_Vector2,
        // while the primitive pairs above have no namespace part.
        dict.Add(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Vector2>), new DelegateFactory.DelegateCreate(factory.DG_Tweening_Core_DOGetter_UnityEngine_Vector2));
        dict.Add(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Vector2>), new DelegateFactory.DelegateCreate(factory.DG_Tweening_Core_DOSetter_UnityEngine_Vector2));
        dict.Add(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Vector3>), new DelegateFactory.DelegateCreate(factory.DG_Tweening_Core_DOGetter_UnityEngine_Vector3));
        dict.Add(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Vector3>), new DelegateFactory.DelegateCreate(factory.DG_Tweening_Core_DOSetter_UnityEngine_Vector3));
        dict.Add(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Vector4>), new DelegateFactory.DelegateCreate(factory.DG_Tweening_Core_DOGetter_UnityEngine_Vector4));
        dict.Add(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Vector4>), new DelegateFactory.DelegateCreate(factory.DG_Tweening_Core_DOSetter_UnityEngine_Vector4));
        dict.Add(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Quaternion>), new DelegateFactory.DelegateCreate(factory.DG_Tweening_Core_DOGetter_UnityEngine_Quaternion));
        dict.Add(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Quaternion>), new DelegateFactory.DelegateCreate(factory.DG_Tweening_Core_DOSetter_UnityEngine_Quaternion));
        dict.Add(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Color>), new DelegateFactory.DelegateCreate(factory.DG_Tweening_Core_DOGetter_UnityEngine_Color));
        dict.Add(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Color>), new DelegateFactory.DelegateCreate(factory.DG_Tweening_Core_DOSetter_UnityEngine_Color));
        dict.Add(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Rect>), new DelegateFactory.DelegateCreate(factory.DG_Tweening_Core_DOGetter_UnityEngine_Rect));
        dict.Add(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Rect>), new DelegateFactory.DelegateCreate(factory.DG_Tweening_Core_DOSetter_UnityEngine_Rect));
        // RectOffset closes the getter and setter run. The same fourteen pairs appear in the same
        // order in each later block, which lets one block be checked against another line by line.
        dict.Add(typeof(DG.Tweening.Core.DOGetter<UnityEngine.RectOffset>), new DelegateFactory.DelegateCreate(factory.DG_Tweening_Core_DOGetter_UnityEngine_RectOffset));
        dict.Add(typeof(DG.Tweening.Core.DOSetter<UnityEngine.RectOffset>), new DelegateFactory.DelegateCreate(factory.DG_Tweening_Core_DOSetter_UnityEngine_RectOffset));
        // Delegates nested inside Unity engine classes start here: RectTransform, Camera and
        // Application each declare their own callback types. The nesting shows up as extra
        // underscores, so UnityEngine.Application.LogCallback becomes
        // UnityEngine_Application_LogCallback.
        dict.Add(typeof(UnityEngine.RectTransform.ReapplyDrivenProperties), new DelegateFactory.DelegateCreate(factory.UnityEngine_RectTransform_ReapplyDrivenProperties));
        dict.Add(typeof(UnityEngine.Camera.CameraCallback), new DelegateFactory.DelegateCreate(factory.UnityEngine_Camera_CameraCallback));
        // The three Application callbacks from here to LogCallback share an outer class but are
        // three separate types, with one key and one creator each.
        dict.Add(typeof(UnityEngine.Application.AdvertisingIdentifierCallback), new DelegateFactory.DelegateCreate(factory.UnityEngine_Application_AdvertisingIdentifierCallback));
        dict.Add(typeof(UnityEngine.Application.LowMemoryCallback), new DelegateFactory.DelegateCreate(factory.UnityEngine_Application_LowMemoryCallback));
        dict.Add(typeof(UnityEngine.Application.LogCallback), new DelegateFactory.DelegateCreate(factory.UnityEngine_Application_LogCallback));
        // System.Action<bool> and System.Func<bool> on the next line work in opposite directions.
        // The Action takes a bool and returns nothing, while the Func takes nothing and returns a
        // bool, so they need separate creators even though both name only bool.
        dict.Add(typeof(System.Action<bool>), new DelegateFactory.DelegateCreate(factory.System_Action_bool));
        dict.Add(typeof(System.Func<bool>), new DelegateFactory.DelegateCreate(factory.System_Func_bool));
        // PCMReaderCallback and PCMSetPositionCallback on the next line are both nested in
        // UnityEngine.AudioClip but are different types. Each therefore has its own key here and,
        // in the later blocks, its own check and push method.
        dict.Add(typeof(UnityEngine.AudioClip.PCMReaderCallback), new DelegateFactory.DelegateCreate(factory.UnityEngine_AudioClip_PCMReaderCallback));
        dict.Add(typeof(UnityEngine.AudioClip.PCMSetPositionCallback), new DelegateFactory.DelegateCreate(factory.UnityEngine_AudioClip_PCMSetPositionCallback));
        // System.Action<UnityEngine.AsyncOperation> is one more single-argument Action. It is
        // unrelated as a key to the other Actions, because only the exact closed type matches.
        dict.Add(typeof(System.Action<UnityEngine.AsyncOperation>), new DelegateFactory.DelegateCreate(factory.System_Action_UnityEngine_AsyncOperation));
        dict.Add(typeof(UnityEngine.Canvas.WillRenderCanvases), new DelegateFactory.DelegateCreate(factory.UnityEngine_Canvas_WillRenderCanvases));
        // OnValidateInput sits under UnityEngine.UI.InputField, and its creator keeps the UI
        // segment: UnityEngine_UI_InputField_OnValidateInput.
        dict.Add(typeof(UnityEngine.UI.InputField.OnValidateInput), new DelegateFactory.DelegateCreate(factory.UnityEngine_UI_InputField_OnValidateInput));
        // The Spine entries from here to UpdateBonesDelegate mix two kinds of type. Some are
        // nested in classes, such as AnimationState.TrackEntryDelegate and
        // SkeletonRenderer.InstructionDelegate; others are declared directly in Spine.Unity, such
        // as MeshGeneratorDelegate. Each creator name follows that type's own path, so
        // Spine.Unity.MeshGeneratorDelegate gives Spine_Unity_MeshGeneratorDelegate.
        dict.Add(typeof(Spine.AnimationState.TrackEntryDelegate), new DelegateFactory.DelegateCreate(factory.Spine_AnimationState_TrackEntryDelegate));
        // TrackEntryDelegate and TrackEntryEventDelegate are both nested in Spine.AnimationState,
        // but the two names differ, so they register as two keys.
        dict.Add(typeof(Spine.AnimationState.TrackEntryEventDelegate), new DelegateFactory.DelegateCreate(factory.Spine_AnimationState_TrackEntryEventDelegate));
        dict.Add(typeof(Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate), new DelegateFactory.DelegateCreate(factory.Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate));
        dict.Add(typeof(Spine.Unity.MeshGeneratorDelegate), new DelegateFactory.DelegateCreate(factory.Spine_Unity_MeshGeneratorDelegate));
        dict.Add(typeof(Spine.Unity.SkeletonRenderer.InstructionDelegate), new DelegateFactory.DelegateCreate(factory.Spine_Unity_SkeletonRenderer_InstructionDelegate));
        dict.Add(typeof(Spine.Unity.UpdateBonesDelegate), new DelegateFactory.DelegateCreate(factory.Spine_Unity_UpdateBonesDelegate));
        // Three type arguments of the same type still give one key. The name repeats the argument
        // once per position, giving System_Action_string_string_string.
        dict.Add(typeof(System.Action<string, string, string>), new DelegateFactory.DelegateCreate(factory.System_Action_string_string_string));
        // VirtualJoystick here, and AMTween two lines below, are written without a namespace. They
        // resolve by C# name lookup from this file's scope, which has no namespace declaration and
        // no using directives, and their creator names likewise start at the type itself.
        dict.Add(typeof(VirtualJoystick.JoystickHandlerEntry.JoystickHandler), new DelegateFactory.DelegateCreate(factory.VirtualJoystick_JoystickHandlerEntry_JoystickHandler));
        // System.Action<UnityEngine.Collider> follows the single-argument naming rule, giving
        // System_Action_UnityEngine_Collider.
        dict.Add(typeof(System.Action<UnityEngine.Collider>), new DelegateFactory.DelegateCreate(factory.System_Action_UnityEngine_Collider));
        dict.Add(typeof(AMTween.EasingFunction), new DelegateFactory.DelegateCreate(factory.AMTween_EasingFunction));
        // This is the second LongPressHandler. It differs from the Framework.UILongPressTrigger
        // one only by the Ex on its outer class, and the creator name keeps that suffix so the two
        // names do not collide.
        dict.Add(typeof(Framework.UILongPressTriggerEx.LongPressEntry.LongPressHandler), new DelegateFactory.DelegateCreate(factory.Framework_UILongPressTriggerEx_LongPressEntry_LongPressHandler));
        // From here to OnSetOffsetSpringFinish the delegate types are named bare, with no
        // enclosing namespace or class. The key and the creator name are therefore the same single
        // identifier, so typeof(OnUITweenFinish) maps to factory.OnUITweenFinish.
        dict.Add(typeof(OnUITweenFinish), new DelegateFactory.DelegateCreate(factory.OnUITweenFinish));
        // The seven table-view delegates from here to ReloadTableviewFinishCallback are separate
        // bare-named types, each with a creator of the identical name.
        dict.Add(typeof(TableCellSizeForIndex), new DelegateFactory.DelegateCreate(factory.TableCellSizeForIndex));
        dict.Add(typeof(TableCellAtIndex), new DelegateFactory.DelegateCreate(factory.TableCellAtIndex));
        dict.Add(typeof(NumberCellsInTableview), new DelegateFactory.DelegateCreate(factory.NumberCellsInTableview));
        dict.Add(typeof(UpdateCell), new DelegateFactory.DelegateCreate(factory.UpdateCell));
        dict.Add(typeof(TableCellWillInsert), new DelegateFactory.DelegateCreate(factory.TableCellWillInsert));
        dict.Add(typeof(TableCellWillRemove), new DelegateFactory.DelegateCreate(factory.TableCellWillRemove));
        dict.Add(typeof(ReloadTableviewFinishCallback), new DelegateFactory.DelegateCreate(factory.ReloadTableviewFinishCallback));
        dict.Add(typeof(OnSetOffsetSpringFinish), new DelegateFactory.DelegateCreate(factory.OnSetOffsetSpringFinish));
        // The five System.Action entries from here all take a UnityEngine.GameObject first and
        // differ only in the second argument: PointerEventData, BaseEventData, AxisEventData, bool
        // or string. Each is its own closed type. In Unity's event system PointerEventData and
        // AxisEventData derive from BaseEventData, but that does not merge the keys, because
        // typeof matches exactly.
        dict.Add(typeof(System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.PointerEventData>), new DelegateFactory.DelegateCreate(factory.System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_PointerEventData));
        dict.Add(typeof(System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.BaseEventData>), new DelegateFactory.DelegateCreate(factory.System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_BaseEventData));
        dict.Add(typeof(System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.AxisEventData>), new DelegateFactory.DelegateCreate(factory.System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_AxisEventData));
        // The bool and string variants on this line and the next end the GameObject group; keyword
        // aliases again appear as is in the creator names.
        dict.Add(typeof(System.Action<UnityEngine.GameObject, bool>), new DelegateFactory.DelegateCreate(factory.System_Action_UnityEngine_GameObject_bool));
        dict.Add(typeof(System.Action<UnityEngine.GameObject, string>), new DelegateFactory.DelegateCreate(factory.System_Action_UnityEngine_GameObject_string));
        // The list ends with two delegates that return a value: Predicate<string> returns a bool
        // for one string, and Comparison<string> returns an int for two strings. Their creators
        // are registered exactly like the void ones.
        dict.Add(typeof(System.Predicate<string>), new DelegateFactory.DelegateCreate(factory.System_Predicate_string));
        // This is the last dict entry. The next line starts the DelegateTraits block, which
        // repeats the same 89 types in the same order.
        dict.Add(typeof(System.Comparison<string>), new DelegateFactory.DelegateCreate(factory.System_Comparison_string));
        // DelegateTraits<T> is generic, so each closed type such as DelegateTraits<System.Action>
        // has its own static storage. Init hands it the same factory method that dict holds for
        // that type, so generic code can reach the creator through T alone. The wrapper is
        // DelegateFactoryUtil.DelegateCreate, a different delegate type from the
        // DelegateFactory.DelegateCreate used in dict, so each creator is wrapped twice, once for
        // each registry.
        LuaInterface.DelegateTraits<System.Action>.Init(new DelegateFactoryUtil.DelegateCreate(factory.System_Action));
        // One closed generic per line: DelegateTraits<UnityAction> and
        // DelegateTraits<System.Action> above are unrelated static stores, so initialising one
        // leaves the other untouched.
        LuaInterface.DelegateTraits<UnityEngine.Events.UnityAction>.Init(new DelegateFactoryUtil.DelegateCreate(factory.UnityEngine_Events_UnityAction));
        LuaInterface.DelegateTraits<DG.Tweening.TweenCallback>.Init(new DelegateFactoryUtil.DelegateCreate(factory.DG_Tweening_TweenCallback));
        // The generic argument inside DelegateTraits<...> and the method name after factory. must
        // name the same delegate type. Every creator converts to the one DelegateCreate type, so
        // pairing a type with another type's creator would still compile, and only keeping the
        // names aligned prevents that.
        LuaInterface.DelegateTraits<System.Action<UnityEngine.AnimationEvent>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.System_Action_UnityEngine_AnimationEvent));
        LuaInterface.DelegateTraits<System.Action<UnityEngine.Texture2D>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.System_Action_UnityEngine_Texture2D));
        LuaInterface.DelegateTraits<System.Action<Framework.Resource>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.System_Action_Framework_Resource));
        LuaInterface.DelegateTraits<System.Action<UnityEngine.Object>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.System_Action_UnityEngine_Object));
        LuaInterface.DelegateTraits<Framework.ResourceListener.CompleteHandler>.Init(new DelegateFactoryUtil.DelegateCreate(factory.Framework_ResourceListener_CompleteHandler));
        // This is the two-argument example again. DelegateTraits<System.Action<PointerEventData,
        // object>> gets System_Action_UnityEngine_EventSystems_PointerEventData_object, the same
        // creator that dict stores under typeof of that type.
        LuaInterface.DelegateTraits<System.Action<UnityEngine.EventSystems.PointerEventData, object>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.System_Action_UnityEngine_EventSystems_PointerEventData_object));
        // The two LongPressHandler types get separate DelegateTraits instantiations here and
        // further down, which matches their separate keys in dict.
        LuaInterface.DelegateTraits<Framework.UILongPressTrigger.LongPressEntry.LongPressHandler>.Init(new DelegateFactoryUtil.DelegateCreate(factory.Framework_UILongPressTrigger_LongPressEntry_LongPressHandler));
        LuaInterface.DelegateTraits<Framework.UITabGroup.SelectHandlerEntry.SelectHandler>.Init(new DelegateFactoryUtil.DelegateCreate(factory.Framework_UITabGroup_SelectHandlerEntry_SelectHandler));
        LuaInterface.DelegateTraits<System.Action<UnityEngine.EventSystems.PointerEventData>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.System_Action_UnityEngine_EventSystems_PointerEventData));
        LuaInterface.DelegateTraits<Framework.CellUpdateDelegate>.Init(new DelegateFactoryUtil.DelegateCreate(factory.Framework_CellUpdateDelegate));
        LuaInterface.DelegateTraits<Framework.CellSelectDelegate>.Init(new DelegateFactoryUtil.DelegateCreate(factory.Framework_CellSelectDelegate));
        LuaInterface.DelegateTraits<Framework.TreeRootUpdateDelegate>.Init(new DelegateFactoryUtil.DelegateCreate(factory.Framework_TreeRootUpdateDelegate));
        LuaInterface.DelegateTraits<Framework.TreeNodeUpdateDelegate>.Init(new DelegateFactoryUtil.DelegateCreate(factory.Framework_TreeNodeUpdateDelegate));
        // Each Init is a separate call on a separate closed generic type, so a duplicated or
        // missing line affects only that one type. Nothing in the code ties this block's count to
        // dict's 89 entries except keeping the two lists in step.
        LuaInterface.DelegateTraits<System.Action<float, float>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.System_Action_float_float));
        LuaInterface.DelegateTraits<System.Action<UnityEngine.AudioSource>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.System_Action_UnityEngine_AudioSource));
        // DelegateTraits<System.Action<string>> and the later DelegateTraits<System.Action<string,
        // string, string>> are different closed types, each with its own creator.
        LuaInterface.DelegateTraits<System.Action<string>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.System_Action_string));
        LuaInterface.DelegateTraits<Framework.HttpConnCallback>.Init(new DelegateFactoryUtil.DelegateCreate(factory.Framework_HttpConnCallback));
        LuaInterface.DelegateTraits<System.Action<int, bool>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.System_Action_int_bool));
        LuaInterface.DelegateTraits<System.Action<int>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.System_Action_int));
        // The fourteen DOGetter/DOSetter pairs repeat here in the same order. Each Init gives one
        // closed getter or setter type its own creator, so DelegateTraits<DOGetter<float>> never
        // sees the double creator.
        LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<float>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.DG_Tweening_Core_DOGetter_float));
        LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<float>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.DG_Tweening_Core_DOSetter_float));
        LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<double>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.DG_Tweening_Core_DOGetter_double));
        LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<double>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.DG_Tweening_Core_DOSetter_double));
        LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<int>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.DG_Tweening_Core_DOGetter_int));
        LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<int>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.DG_Tweening_Core_DOSetter_int));
        LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<uint>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.DG_Tweening_Core_DOGetter_uint));
        LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<uint>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.DG_Tweening_Core_DOSetter_uint));
        LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<long>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.DG_Tweening_Core_DOGetter_long));
        LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<long>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.DG_Tweening_Core_DOSetter_long));
        LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<ulong>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.DG_Tweening_Core_DOGetter_ulong));
        LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<ulong>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.DG_Tweening_Core_DOSetter_ulong));
        LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<string>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.DG_Tweening_Core_DOGetter_string));
        LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<string>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.DG_Tweening_Core_DOSetter_string));
        // From the Vector2 pair onward the Unity-typed getters and setters are initialised, with
        // each generic argument matching the namespace-qualified creator name, such as
        // DG_Tweening_Core_DOGetter_UnityEngine_Vector2.
        LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<UnityEngine.Vector2>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.DG_Tweening_Core_DOGetter_UnityEngine_Vector2));
        LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<UnityEngine.Vector2>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.DG_Tweening_Core_DOSetter_UnityEngine_Vector2));
        LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<UnityEngine.Vector3>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.DG_Tweening_Core_DOGetter_UnityEngine_Vector3));
        LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<UnityEngine.Vector3>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.DG_Tweening_Core_DOSetter_UnityEngine_Vector3));
        LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<UnityEngine.Vector4>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.DG_Tweening_Core_DOGetter_UnityEngine_Vector4));
        LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<UnityEngine.Vector4>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.DG_Tweening_Core_DOSetter_UnityEngine_Vector4));
        LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<UnityEngine.Quaternion>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.DG_Tweening_Core_DOGetter_UnityEngine_Quaternion));
        LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<UnityEngine.Quaternion>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.DG_Tweening_Core_DOSetter_UnityEngine_Quaternion));
        LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<UnityEngine.Color>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.DG_Tweening_Core_DOGetter_UnityEngine_Color));
        LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<UnityEngine.Color>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.DG_Tweening_Core_DOSetter_UnityEngine_Color));
        LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<UnityEngine.Rect>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.DG_Tweening_Core_DOGetter_UnityEngine_Rect));
        LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<UnityEngine.Rect>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.DG_Tweening_Core_DOSetter_UnityEngine_Rect));
        LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<UnityEngine.RectOffset>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.DG_Tweening_Core_DOGetter_UnityEngine_RectOffset));
        LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<UnityEngine.RectOffset>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.DG_Tweening_Core_DOSetter_UnityEngine_RectOffset));
        // The Unity-nested callbacks appear again. The nested name in the generic argument,
        // UnityEngine.RectTransform.ReapplyDrivenProperties, and the flattened name after factory.
        // are two spellings of the same type.
        LuaInterface.DelegateTraits<UnityEngine.RectTransform.ReapplyDrivenProperties>.Init(new DelegateFactoryUtil.DelegateCreate(factory.UnityEngine_RectTransform_ReapplyDrivenProperties));
        LuaInterface.DelegateTraits<UnityEngine.Camera.CameraCallback>.Init(new DelegateFactoryUtil.DelegateCreate(factory.UnityEngine_Camera_CameraCallback));
        LuaInterface.DelegateTraits<UnityEngine.Application.AdvertisingIdentifierCallback>.Init(new DelegateFactoryUtil.DelegateCreate(factory.UnityEngine_Application_AdvertisingIdentifierCallback));
        LuaInterface.DelegateTraits<UnityEngine.Application.LowMemoryCallback>.Init(new DelegateFactoryUtil.DelegateCreate(factory.UnityEngine_Application_LowMemoryCallback));
        LuaInterface.DelegateTraits<UnityEngine.Application.LogCallback>.Init(new DelegateFactoryUtil.DelegateCreate(factory.UnityEngine_Application_LogCallback));
        LuaInterface.DelegateTraits<System.Action<bool>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.System_Action_bool));
        // Func<bool> is the only Func in the list. Its creator goes through the same
        // DelegateCreate wrapper as the Actions, since the wrapper's signature does not depend on
        // the delegate being built.
        LuaInterface.DelegateTraits<System.Func<bool>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.System_Func_bool));
        LuaInterface.DelegateTraits<UnityEngine.AudioClip.PCMReaderCallback>.Init(new DelegateFactoryUtil.DelegateCreate(factory.UnityEngine_AudioClip_PCMReaderCallback));
        LuaInterface.DelegateTraits<UnityEngine.AudioClip.PCMSetPositionCallback>.Init(new DelegateFactoryUtil.DelegateCreate(factory.UnityEngine_AudioClip_PCMSetPositionCallback));
        LuaInterface.DelegateTraits<System.Action<UnityEngine.AsyncOperation>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.System_Action_UnityEngine_AsyncOperation));
        LuaInterface.DelegateTraits<UnityEngine.Canvas.WillRenderCanvases>.Init(new DelegateFactoryUtil.DelegateCreate(factory.UnityEngine_Canvas_WillRenderCanvases));
        LuaInterface.DelegateTraits<UnityEngine.UI.InputField.OnValidateInput>.Init(new DelegateFactoryUtil.DelegateCreate(factory.UnityEngine_UI_InputField_OnValidateInput));
        // The Spine delegates follow in the dict order, each closed DelegateTraits type receiving
        // the creator whose name flattens that type's full path.
        LuaInterface.DelegateTraits<Spine.AnimationState.TrackEntryDelegate>.Init(new DelegateFactoryUtil.DelegateCreate(factory.Spine_AnimationState_TrackEntryDelegate));
        LuaInterface.DelegateTraits<Spine.AnimationState.TrackEntryEventDelegate>.Init(new DelegateFactoryUtil.DelegateCreate(factory.Spine_AnimationState_TrackEntryEventDelegate));
        LuaInterface.DelegateTraits<Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate>.Init(new DelegateFactoryUtil.DelegateCreate(factory.Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate));
        LuaInterface.DelegateTraits<Spine.Unity.MeshGeneratorDelegate>.Init(new DelegateFactoryUtil.DelegateCreate(factory.Spine_Unity_MeshGeneratorDelegate));
        LuaInterface.DelegateTraits<Spine.Unity.SkeletonRenderer.InstructionDelegate>.Init(new DelegateFactoryUtil.DelegateCreate(factory.Spine_Unity_SkeletonRenderer_InstructionDelegate));
        LuaInterface.DelegateTraits<Spine.Unity.UpdateBonesDelegate>.Init(new DelegateFactoryUtil.DelegateCreate(factory.Spine_Unity_UpdateBonesDelegate));
        LuaInterface.DelegateTraits<System.Action<string, string, string>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.System_Action_string_string_string));
        // VirtualJoystick.JoystickHandlerEntry.JoystickHandler stays unqualified here as in dict,
        // and resolves the same way through this file's scope.
        LuaInterface.DelegateTraits<VirtualJoystick.JoystickHandlerEntry.JoystickHandler>.Init(new DelegateFactoryUtil.DelegateCreate(factory.VirtualJoystick_JoystickHandlerEntry_JoystickHandler));
        LuaInterface.DelegateTraits<System.Action<UnityEngine.Collider>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.System_Action_UnityEngine_Collider));
        // AMTween.EasingFunction keeps its unqualified outer name, and the creator after factory.
        // is the same AMTween_EasingFunction used in dict.
        LuaInterface.DelegateTraits<AMTween.EasingFunction>.Init(new DelegateFactoryUtil.DelegateCreate(factory.AMTween_EasingFunction));
        LuaInterface.DelegateTraits<Framework.UILongPressTriggerEx.LongPressEntry.LongPressHandler>.Init(new DelegateFactoryUtil.DelegateCreate(factory.Framework_UILongPressTriggerEx_LongPressEntry_LongPressHandler));
        // The bare-named delegates get their traits here, and the generic argument is the same
        // single identifier used as the dict key.
        LuaInterface.DelegateTraits<OnUITweenFinish>.Init(new DelegateFactoryUtil.DelegateCreate(factory.OnUITweenFinish));
        LuaInterface.DelegateTraits<TableCellSizeForIndex>.Init(new DelegateFactoryUtil.DelegateCreate(factory.TableCellSizeForIndex));
        LuaInterface.DelegateTraits<TableCellAtIndex>.Init(new DelegateFactoryUtil.DelegateCreate(factory.TableCellAtIndex));
        LuaInterface.DelegateTraits<NumberCellsInTableview>.Init(new DelegateFactoryUtil.DelegateCreate(factory.NumberCellsInTableview));
        LuaInterface.DelegateTraits<UpdateCell>.Init(new DelegateFactoryUtil.DelegateCreate(factory.UpdateCell));
        LuaInterface.DelegateTraits<TableCellWillInsert>.Init(new DelegateFactoryUtil.DelegateCreate(factory.TableCellWillInsert));
        // TableCellWillInsert and TableCellWillRemove on adjacent lines are distinct types, so
        // each DelegateTraits instantiation needs its own Init.
        LuaInterface.DelegateTraits<TableCellWillRemove>.Init(new DelegateFactoryUtil.DelegateCreate(factory.TableCellWillRemove));
        LuaInterface.DelegateTraits<ReloadTableviewFinishCallback>.Init(new DelegateFactoryUtil.DelegateCreate(factory.ReloadTableviewFinishCallback));
        LuaInterface.DelegateTraits<OnSetOffsetSpringFinish>.Init(new DelegateFactoryUtil.DelegateCreate(factory.OnSetOffsetSpringFinish));
        // The GameObject-first Actions follow, and again the second type argument alone tells the
        // five instantiations apart.
        LuaInterface.DelegateTraits<System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.PointerEventData>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_PointerEventData));
        LuaInterface.DelegateTraits<System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.BaseEventData>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_BaseEventData));
        LuaInterface.DelegateTraits<System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.AxisEventData>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_AxisEventData));
        LuaInterface.DelegateTraits<System.Action<UnityEngine.GameObject, bool>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.System_Action_UnityEngine_GameObject_bool));
        LuaInterface.DelegateTraits<System.Action<UnityEngine.GameObject, string>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.System_Action_UnityEngine_GameObject_string));
        // Predicate<string> and Comparison<string> close this block in the same position they hold
        // in dict.
        LuaInterface.DelegateTraits<System.Predicate<string>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.System_Predicate_string));
        LuaInterface.DelegateTraits<System.Comparison<string>>.Init(new DelegateFactoryUtil.DelegateCreate(factory.System_Comparison_string));
        // TypeTraits<T>.Init takes a System.Func<System.IntPtr, int, bool>, a test over a pointer
        // and an int that answers true or false. It is built from factory's Check_ method for the
        // same type, whose name is the creator's name with Check_ in front, so System_Action gives
        // Check_System_Action. Like DelegateTraits<T>, it is a per-type static reached through T
        // rather than through dict.
        LuaInterface.TypeTraits<System.Action>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Action));
        LuaInterface.TypeTraits<UnityEngine.Events.UnityAction>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UnityEngine_Events_UnityAction));
        LuaInterface.TypeTraits<DG.Tweening.TweenCallback>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_DG_Tweening_TweenCallback));
        LuaInterface.TypeTraits<System.Action<UnityEngine.AnimationEvent>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Action_UnityEngine_AnimationEvent));
        LuaInterface.TypeTraits<System.Action<UnityEngine.Texture2D>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Action_UnityEngine_Texture2D));
        LuaInterface.TypeTraits<System.Action<Framework.Resource>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Action_Framework_Resource));
        // Action<UnityEngine.Object> gets its own check even though Action<Texture2D> two lines up
        // could be satisfied by it through contravariance, because TypeTraits is keyed by the
        // exact closed type.
        LuaInterface.TypeTraits<System.Action<UnityEngine.Object>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Action_UnityEngine_Object));
        LuaInterface.TypeTraits<Framework.ResourceListener.CompleteHandler>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_Framework_ResourceListener_CompleteHandler));
        LuaInterface.TypeTraits<System.Action<UnityEngine.EventSystems.PointerEventData, object>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Action_UnityEngine_EventSystems_PointerEventData_object));
        // The nested handler types keep their full path in the check name, so the first
        // LongPressHandler is tested by
        // Check_Framework_UILongPressTrigger_LongPressEntry_LongPressHandler.
        LuaInterface.TypeTraits<Framework.UILongPressTrigger.LongPressEntry.LongPressHandler>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_Framework_UILongPressTrigger_LongPressEntry_LongPressHandler));
        LuaInterface.TypeTraits<Framework.UITabGroup.SelectHandlerEntry.SelectHandler>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_Framework_UITabGroup_SelectHandlerEntry_SelectHandler));
        LuaInterface.TypeTraits<System.Action<UnityEngine.EventSystems.PointerEventData>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Action_UnityEngine_EventSystems_PointerEventData));
        LuaInterface.TypeTraits<Framework.CellUpdateDelegate>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_Framework_CellUpdateDelegate));
        LuaInterface.TypeTraits<Framework.CellSelectDelegate>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_Framework_CellSelectDelegate));
        LuaInterface.TypeTraits<Framework.TreeRootUpdateDelegate>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_Framework_TreeRootUpdateDelegate));
        LuaInterface.TypeTraits<Framework.TreeNodeUpdateDelegate>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_Framework_TreeNodeUpdateDelegate));
        // The Check_ prefix goes in front of the full flattened name, so System.Action<float,
        // float> is checked by Check_System_Action_float_float. Every check has the same
        // Func<IntPtr, int, bool> shape, so a check named for a different type would still compile
        // on this line.
        LuaInterface.TypeTraits<System.Action<float, float>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Action_float_float));
        LuaInterface.TypeTraits<System.Action<UnityEngine.AudioSource>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Action_UnityEngine_AudioSource));
        LuaInterface.TypeTraits<System.Action<string>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Action_string));
        LuaInterface.TypeTraits<Framework.HttpConnCallback>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_Framework_HttpConnCallback));
        LuaInterface.TypeTraits<System.Action<int, bool>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Action_int_bool));
        LuaInterface.TypeTraits<System.Action<int>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Action_int));
        // Getter and setter checks stay paired as in the two earlier blocks. DOGetter<float> and
        // DOSetter<float> have separate checks because they are separate closed types.
        LuaInterface.TypeTraits<DG.Tweening.Core.DOGetter<float>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_DG_Tweening_Core_DOGetter_float));
        LuaInterface.TypeTraits<DG.Tweening.Core.DOSetter<float>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_DG_Tweening_Core_DOSetter_float));
        LuaInterface.TypeTraits<DG.Tweening.Core.DOGetter<double>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_DG_Tweening_Core_DOGetter_double));
        LuaInterface.TypeTraits<DG.Tweening.Core.DOSetter<double>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_DG_Tweening_Core_DOSetter_double));
        LuaInterface.TypeTraits<DG.Tweening.Core.DOGetter<int>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_DG_Tweening_Core_DOGetter_int));
        LuaInterface.TypeTraits<DG.Tweening.Core.DOSetter<int>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_DG_Tweening_Core_DOSetter_int));
        LuaInterface.TypeTraits<DG.Tweening.Core.DOGetter<uint>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_DG_Tweening_Core_DOGetter_uint));
        // Unsigned and signed widths are checked separately, and
        // Check_DG_Tweening_Core_DOSetter_uint is distinct from the int setter check above.
        LuaInterface.TypeTraits<DG.Tweening.Core.DOSetter<uint>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_DG_Tweening_Core_DOSetter_uint));
        LuaInterface.TypeTraits<DG.Tweening.Core.DOGetter<long>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_DG_Tweening_Core_DOGetter_long));
        LuaInterface.TypeTraits<DG.Tweening.Core.DOSetter<long>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_DG_Tweening_Core_DOSetter_long));
        LuaInterface.TypeTraits<DG.Tweening.Core.DOGetter<ulong>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_DG_Tweening_Core_DOGetter_ulong));
        LuaInterface.TypeTraits<DG.Tweening.Core.DOSetter<ulong>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_DG_Tweening_Core_DOSetter_ulong));
        LuaInterface.TypeTraits<DG.Tweening.Core.DOGetter<string>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_DG_Tweening_Core_DOGetter_string));
        LuaInterface.TypeTraits<DG.Tweening.Core.DOSetter<string>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_DG_Tweening_Core_DOSetter_string));
        LuaInterface.TypeTraits<DG.Tweening.Core.DOGetter<UnityEngine.Vector2>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_DG_Tweening_Core_DOGetter_UnityEngine_Vector2));
        LuaInterface.TypeTraits<DG.Tweening.Core.DOSetter<UnityEngine.Vector2>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_DG_Tweening_Core_DOSetter_UnityEngine_Vector2));
        LuaInterface.TypeTraits<DG.Tweening.Core.DOGetter<UnityEngine.Vector3>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_DG_Tweening_Core_DOGetter_UnityEngine_Vector3));
        LuaInterface.TypeTraits<DG.Tweening.Core.DOSetter<UnityEngine.Vector3>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_DG_Tweening_Core_DOSetter_UnityEngine_Vector3));
        LuaInterface.TypeTraits<DG.Tweening.Core.DOGetter<UnityEngine.Vector4>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_DG_Tweening_Core_DOGetter_UnityEngine_Vector4));
        LuaInterface.TypeTraits<DG.Tweening.Core.DOSetter<UnityEngine.Vector4>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_DG_Tweening_Core_DOSetter_UnityEngine_Vector4));
        // Quaternion, Color, Rect and RectOffset pairs finish the tween checks, in the same order
        // used in dict and DelegateTraits.
        LuaInterface.TypeTraits<DG.Tweening.Core.DOGetter<UnityEngine.Quaternion>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_DG_Tweening_Core_DOGetter_UnityEngine_Quaternion));
        LuaInterface.TypeTraits<DG.Tweening.Core.DOSetter<UnityEngine.Quaternion>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_DG_Tweening_Core_DOSetter_UnityEngine_Quaternion));
        LuaInterface.TypeTraits<DG.Tweening.Core.DOGetter<UnityEngine.Color>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_DG_Tweening_Core_DOGetter_UnityEngine_Color));
        LuaInterface.TypeTraits<DG.Tweening.Core.DOSetter<UnityEngine.Color>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_DG_Tweening_Core_DOSetter_UnityEngine_Color));
        LuaInterface.TypeTraits<DG.Tweening.Core.DOGetter<UnityEngine.Rect>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_DG_Tweening_Core_DOGetter_UnityEngine_Rect));
        LuaInterface.TypeTraits<DG.Tweening.Core.DOSetter<UnityEngine.Rect>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_DG_Tweening_Core_DOSetter_UnityEngine_Rect));
        LuaInterface.TypeTraits<DG.Tweening.Core.DOGetter<UnityEngine.RectOffset>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_DG_Tweening_Core_DOGetter_UnityEngine_RectOffset));
        LuaInterface.TypeTraits<DG.Tweening.Core.DOSetter<UnityEngine.RectOffset>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_DG_Tweening_Core_DOSetter_UnityEngine_RectOffset));
        LuaInterface.TypeTraits<UnityEngine.RectTransform.ReapplyDrivenProperties>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UnityEngine_RectTransform_ReapplyDrivenProperties));
        LuaInterface.TypeTraits<UnityEngine.Camera.CameraCallback>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UnityEngine_Camera_CameraCallback));
        LuaInterface.TypeTraits<UnityEngine.Application.AdvertisingIdentifierCallback>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UnityEngine_Application_AdvertisingIdentifierCallback));
        LuaInterface.TypeTraits<UnityEngine.Application.LowMemoryCallback>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UnityEngine_Application_LowMemoryCallback));
        LuaInterface.TypeTraits<UnityEngine.Application.LogCallback>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UnityEngine_Application_LogCallback));
        LuaInterface.TypeTraits<System.Action<bool>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Action_bool));
        // Func<bool> gets its own check, distinct from Action<bool> on the line above. A check's
        // signature does not depend on the delegate's parameters or return type, which is why
        // every line in this block uses the same Func<IntPtr, int, bool> wrapper.
        LuaInterface.TypeTraits<System.Func<bool>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Func_bool));
        LuaInterface.TypeTraits<UnityEngine.AudioClip.PCMReaderCallback>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UnityEngine_AudioClip_PCMReaderCallback));
        LuaInterface.TypeTraits<UnityEngine.AudioClip.PCMSetPositionCallback>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UnityEngine_AudioClip_PCMSetPositionCallback));
        LuaInterface.TypeTraits<System.Action<UnityEngine.AsyncOperation>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Action_UnityEngine_AsyncOperation));
        LuaInterface.TypeTraits<UnityEngine.Canvas.WillRenderCanvases>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UnityEngine_Canvas_WillRenderCanvases));
        LuaInterface.TypeTraits<UnityEngine.UI.InputField.OnValidateInput>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UnityEngine_UI_InputField_OnValidateInput));
        // The Spine checks follow the Spine creators one for one, with Check_ added in front of
        // each flattened path.
        LuaInterface.TypeTraits<Spine.AnimationState.TrackEntryDelegate>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_Spine_AnimationState_TrackEntryDelegate));
        LuaInterface.TypeTraits<Spine.AnimationState.TrackEntryEventDelegate>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_Spine_AnimationState_TrackEntryEventDelegate));
        LuaInterface.TypeTraits<Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate));
        LuaInterface.TypeTraits<Spine.Unity.MeshGeneratorDelegate>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_Spine_Unity_MeshGeneratorDelegate));
        LuaInterface.TypeTraits<Spine.Unity.SkeletonRenderer.InstructionDelegate>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_Spine_Unity_SkeletonRenderer_InstructionDelegate));
        LuaInterface.TypeTraits<Spine.Unity.UpdateBonesDelegate>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_Spine_Unity_UpdateBonesDelegate));
        LuaInterface.TypeTraits<System.Action<string, string, string>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Action_string_string_string));
        // The joystick check name starts at VirtualJoystick with no namespace, matching the
        // unqualified type in the generic argument.
        LuaInterface.TypeTraits<VirtualJoystick.JoystickHandlerEntry.JoystickHandler>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_VirtualJoystick_JoystickHandlerEntry_JoystickHandler));
        LuaInterface.TypeTraits<System.Action<UnityEngine.Collider>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Action_UnityEngine_Collider));
        LuaInterface.TypeTraits<AMTween.EasingFunction>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_AMTween_EasingFunction));
        LuaInterface.TypeTraits<Framework.UILongPressTriggerEx.LongPressEntry.LongPressHandler>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_Framework_UILongPressTriggerEx_LongPressEntry_LongPressHandler));
        // Check_OnUITweenFinish shows the prefix rule for bare-named delegates, which is Check_
        // plus the single identifier.
        LuaInterface.TypeTraits<OnUITweenFinish>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_OnUITweenFinish));
        LuaInterface.TypeTraits<TableCellSizeForIndex>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_TableCellSizeForIndex));
        LuaInterface.TypeTraits<TableCellAtIndex>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_TableCellAtIndex));
        LuaInterface.TypeTraits<NumberCellsInTableview>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_NumberCellsInTableview));
        LuaInterface.TypeTraits<UpdateCell>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_UpdateCell));
        // The table-view checks run in the same order as their creators, so
        // Check_TableCellWillInsert sits directly before Check_TableCellWillRemove.
        LuaInterface.TypeTraits<TableCellWillInsert>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_TableCellWillInsert));
        LuaInterface.TypeTraits<TableCellWillRemove>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_TableCellWillRemove));
        LuaInterface.TypeTraits<ReloadTableviewFinishCallback>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_ReloadTableviewFinishCallback));
        LuaInterface.TypeTraits<OnSetOffsetSpringFinish>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_OnSetOffsetSpringFinish));
        // The GameObject-first Actions get checks whose names end in the second argument's
        // flattened type, such as ..._UnityEngine_EventSystems_PointerEventData.
        LuaInterface.TypeTraits<System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.PointerEventData>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_PointerEventData));
        LuaInterface.TypeTraits<System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.BaseEventData>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_BaseEventData));
        LuaInterface.TypeTraits<System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.AxisEventData>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_AxisEventData));
        LuaInterface.TypeTraits<System.Action<UnityEngine.GameObject, bool>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Action_UnityEngine_GameObject_bool));
        LuaInterface.TypeTraits<System.Action<UnityEngine.GameObject, string>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Action_UnityEngine_GameObject_string));
        // Check_System_Predicate_string and Check_System_Comparison_string close the TypeTraits
        // block. The next line starts the StackTraits block over the same 89 types.
        LuaInterface.TypeTraits<System.Predicate<string>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Predicate_string));
        LuaInterface.TypeTraits<System.Comparison<string>>.Init(new System.Func<System.IntPtr, int, bool>(factory.Check_System_Comparison_string));
        // StackTraits<T>.Push is assigned rather than passed to an Init method. Its type is
        // System.Action<System.IntPtr, T>, so the push method receives the delegate as its own
        // type T with no cast from object. The method name is the creator's name with Push_ in
        // front, so System_Action gives Push_System_Action. This fourth block completes each
        // type's set of creator, check and push.
        LuaInterface.StackTraits<System.Action>.Push = new System.Action<System.IntPtr, System.Action>(factory.Push_System_Action);
        // Each assignment targets a separate closed generic type, so StackTraits<UnityAction>.Push
        // and StackTraits<System.Action>.Push are independent static members and do not overwrite
        // each other.
        LuaInterface.StackTraits<UnityEngine.Events.UnityAction>.Push = new System.Action<System.IntPtr, UnityEngine.Events.UnityAction>(factory.Push_UnityEngine_Events_UnityAction);
        LuaInterface.StackTraits<DG.Tweening.TweenCallback>.Push = new System.Action<System.IntPtr, DG.Tweening.TweenCallback>(factory.Push_DG_Tweening_TweenCallback);
        // The explicit type arguments on both sides of the assignment must match.
        // Push_System_Action_UnityEngine_AnimationEvent has to accept an Action<AnimationEvent> as
        // its second parameter, or the compiler rejects the line.
        LuaInterface.StackTraits<System.Action<UnityEngine.AnimationEvent>>.Push = new System.Action<System.IntPtr, System.Action<UnityEngine.AnimationEvent>>(factory.Push_System_Action_UnityEngine_AnimationEvent);
        LuaInterface.StackTraits<System.Action<UnityEngine.Texture2D>>.Push = new System.Action<System.IntPtr, System.Action<UnityEngine.Texture2D>>(factory.Push_System_Action_UnityEngine_Texture2D);
        LuaInterface.StackTraits<System.Action<Framework.Resource>>.Push = new System.Action<System.IntPtr, System.Action<Framework.Resource>>(factory.Push_System_Action_Framework_Resource);
        LuaInterface.StackTraits<System.Action<UnityEngine.Object>>.Push = new System.Action<System.IntPtr, System.Action<UnityEngine.Object>>(factory.Push_System_Action_UnityEngine_Object);
        LuaInterface.StackTraits<Framework.ResourceListener.CompleteHandler>.Push = new System.Action<System.IntPtr, Framework.ResourceListener.CompleteHandler>(factory.Push_Framework_ResourceListener_CompleteHandler);
        // With two type arguments, the Push delegate type nests them: System.Action<System.IntPtr,
        // System.Action<PointerEventData, object>>, whose second parameter is the full handler
        // type. Here the compiler checks that the method matches the type, unlike the Init blocks,
        // where any creator of the shared shape fits.
        LuaInterface.StackTraits<System.Action<UnityEngine.EventSystems.PointerEventData, object>>.Push = new System.Action<System.IntPtr, System.Action<UnityEngine.EventSystems.PointerEventData, object>>(factory.Push_System_Action_UnityEngine_EventSystems_PointerEventData_object);
        LuaInterface.StackTraits<Framework.UILongPressTrigger.LongPressEntry.LongPressHandler>.Push = new System.Action<System.IntPtr, Framework.UILongPressTrigger.LongPressEntry.LongPressHandler>(factory.Push_Framework_UILongPressTrigger_LongPressEntry_LongPressHandler);
        // Push_Framework_UITabGroup_SelectHandlerEntry_SelectHandler must take the nested
        // SelectHandler type itself, so a push method written for another nested handler cannot be
        // assigned here.
        LuaInterface.StackTraits<Framework.UITabGroup.SelectHandlerEntry.SelectHandler>.Push = new System.Action<System.IntPtr, Framework.UITabGroup.SelectHandlerEntry.SelectHandler>(factory.Push_Framework_UITabGroup_SelectHandlerEntry_SelectHandler);
        LuaInterface.StackTraits<System.Action<UnityEngine.EventSystems.PointerEventData>>.Push = new System.Action<System.IntPtr, System.Action<UnityEngine.EventSystems.PointerEventData>>(factory.Push_System_Action_UnityEngine_EventSystems_PointerEventData);
        LuaInterface.StackTraits<Framework.CellUpdateDelegate>.Push = new System.Action<System.IntPtr, Framework.CellUpdateDelegate>(factory.Push_Framework_CellUpdateDelegate);
        LuaInterface.StackTraits<Framework.CellSelectDelegate>.Push = new System.Action<System.IntPtr, Framework.CellSelectDelegate>(factory.Push_Framework_CellSelectDelegate);
        LuaInterface.StackTraits<Framework.TreeRootUpdateDelegate>.Push = new System.Action<System.IntPtr, Framework.TreeRootUpdateDelegate>(factory.Push_Framework_TreeRootUpdateDelegate);
        LuaInterface.StackTraits<Framework.TreeNodeUpdateDelegate>.Push = new System.Action<System.IntPtr, Framework.TreeNodeUpdateDelegate>(factory.Push_Framework_TreeNodeUpdateDelegate);
        LuaInterface.StackTraits<System.Action<float, float>>.Push = new System.Action<System.IntPtr, System.Action<float, float>>(factory.Push_System_Action_float_float);
        LuaInterface.StackTraits<System.Action<UnityEngine.AudioSource>>.Push = new System.Action<System.IntPtr, System.Action<UnityEngine.AudioSource>>(factory.Push_System_Action_UnityEngine_AudioSource);
        LuaInterface.StackTraits<System.Action<string>>.Push = new System.Action<System.IntPtr, System.Action<string>>(factory.Push_System_Action_string);
        LuaInterface.StackTraits<Framework.HttpConnCallback>.Push = new System.Action<System.IntPtr, Framework.HttpConnCallback>(factory.Push_Framework_HttpConnCallback);
        LuaInterface.StackTraits<System.Action<int, bool>>.Push = new System.Action<System.IntPtr, System.Action<int, bool>>(factory.Push_System_Action_int_bool);
        LuaInterface.StackTraits<System.Action<int>>.Push = new System.Action<System.IntPtr, System.Action<int>>(factory.Push_System_Action_int);
        // For the tween getters and setters, the Push delegate's second parameter is the closed
        // DOGetter<T> or DOSetter<T>. Push_DG_Tweening_Core_DOGetter_float can therefore only be
        // assigned to StackTraits<DOGetter<float>>, a pairing the compiler enforces in this block.
        LuaInterface.StackTraits<DG.Tweening.Core.DOGetter<float>>.Push = new System.Action<System.IntPtr, DG.Tweening.Core.DOGetter<float>>(factory.Push_DG_Tweening_Core_DOGetter_float);
        LuaInterface.StackTraits<DG.Tweening.Core.DOSetter<float>>.Push = new System.Action<System.IntPtr, DG.Tweening.Core.DOSetter<float>>(factory.Push_DG_Tweening_Core_DOSetter_float);
        LuaInterface.StackTraits<DG.Tweening.Core.DOGetter<double>>.Push = new System.Action<System.IntPtr, DG.Tweening.Core.DOGetter<double>>(factory.Push_DG_Tweening_Core_DOGetter_double);
        LuaInterface.StackTraits<DG.Tweening.Core.DOSetter<double>>.Push = new System.Action<System.IntPtr, DG.Tweening.Core.DOSetter<double>>(factory.Push_DG_Tweening_Core_DOSetter_double);
        LuaInterface.StackTraits<DG.Tweening.Core.DOGetter<int>>.Push = new System.Action<System.IntPtr, DG.Tweening.Core.DOGetter<int>>(factory.Push_DG_Tweening_Core_DOGetter_int);
        // DOSetter<int> and DOGetter<uint> on the next line are different closed types, so their
        // push members are typed differently and cannot be swapped.
        LuaInterface.StackTraits<DG.Tweening.Core.DOSetter<int>>.Push = new System.Action<System.IntPtr, DG.Tweening.Core.DOSetter<int>>(factory.Push_DG_Tweening_Core_DOSetter_int);
        LuaInterface.StackTraits<DG.Tweening.Core.DOGetter<uint>>.Push = new System.Action<System.IntPtr, DG.Tweening.Core.DOGetter<uint>>(factory.Push_DG_Tweening_Core_DOGetter_uint);
        LuaInterface.StackTraits<DG.Tweening.Core.DOSetter<uint>>.Push = new System.Action<System.IntPtr, DG.Tweening.Core.DOSetter<uint>>(factory.Push_DG_Tweening_Core_DOSetter_uint);
        LuaInterface.StackTraits<DG.Tweening.Core.DOGetter<long>>.Push = new System.Action<System.IntPtr, DG.Tweening.Core.DOGetter<long>>(factory.Push_DG_Tweening_Core_DOGetter_long);
        LuaInterface.StackTraits<DG.Tweening.Core.DOSetter<long>>.Push = new System.Action<System.IntPtr, DG.Tweening.Core.DOSetter<long>>(factory.Push_DG_Tweening_Core_DOSetter_long);
        LuaInterface.StackTraits<DG.Tweening.Core.DOGetter<ulong>>.Push = new System.Action<System.IntPtr, DG.Tweening.Core.DOGetter<ulong>>(factory.Push_DG_Tweening_Core_DOGetter_ulong);
        LuaInterface.StackTraits<DG.Tweening.Core.DOSetter<ulong>>.Push = new System.Action<System.IntPtr, DG.Tweening.Core.DOSetter<ulong>>(factory.Push_DG_Tweening_Core_DOSetter_ulong);
        LuaInterface.StackTraits<DG.Tweening.Core.DOGetter<string>>.Push = new System.Action<System.IntPtr, DG.Tweening.Core.DOGetter<string>>(factory.Push_DG_Tweening_Core_DOGetter_string);
        LuaInterface.StackTraits<DG.Tweening.Core.DOSetter<string>>.Push = new System.Action<System.IntPtr, DG.Tweening.Core.DOSetter<string>>(factory.Push_DG_Tweening_Core_DOSetter_string);
        LuaInterface.StackTraits<DG.Tweening.Core.DOGetter<UnityEngine.Vector2>>.Push = new System.Action<System.IntPtr, DG.Tweening.Core.DOGetter<UnityEngine.Vector2>>(factory.Push_DG_Tweening_Core_DOGetter_UnityEngine_Vector2);
        LuaInterface.StackTraits<DG.Tweening.Core.DOSetter<UnityEngine.Vector2>>.Push = new System.Action<System.IntPtr, DG.Tweening.Core.DOSetter<UnityEngine.Vector2>>(factory.Push_DG_Tweening_Core_DOSetter_UnityEngine_Vector2);
        LuaInterface.StackTraits<DG.Tweening.Core.DOGetter<UnityEngine.Vector3>>.Push = new System.Action<System.IntPtr, DG.Tweening.Core.DOGetter<UnityEngine.Vector3>>(factory.Push_DG_Tweening_Core_DOGetter_UnityEngine_Vector3);
        LuaInterface.StackTraits<DG.Tweening.Core.DOSetter<UnityEngine.Vector3>>.Push = new System.Action<System.IntPtr, DG.Tweening.Core.DOSetter<UnityEngine.Vector3>>(factory.Push_DG_Tweening_Core_DOSetter_UnityEngine_Vector3);
        LuaInterface.StackTraits<DG.Tweening.Core.DOGetter<UnityEngine.Vector4>>.Push = new System.Action<System.IntPtr, DG.Tweening.Core.DOGetter<UnityEngine.Vector4>>(factory.Push_DG_Tweening_Core_DOGetter_UnityEngine_Vector4);
        LuaInterface.StackTraits<DG.Tweening.Core.DOSetter<UnityEngine.Vector4>>.Push = new System.Action<System.IntPtr, DG.Tweening.Core.DOSetter<UnityEngine.Vector4>>(factory.Push_DG_Tweening_Core_DOSetter_UnityEngine_Vector4);
        LuaInterface.StackTraits<DG.Tweening.Core.DOGetter<UnityEngine.Quaternion>>.Push = new System.Action<System.IntPtr, DG.Tweening.Core.DOGetter<UnityEngine.Quaternion>>(factory.Push_DG_Tweening_Core_DOGetter_UnityEngine_Quaternion);
        LuaInterface.StackTraits<DG.Tweening.Core.DOSetter<UnityEngine.Quaternion>>.Push = new System.Action<System.IntPtr, DG.Tweening.Core.DOSetter<UnityEngine.Quaternion>>(factory.Push_DG_Tweening_Core_DOSetter_UnityEngine_Quaternion);
        // The Color, Rect and RectOffset pairs end the tween run with the same fourteen pairs seen
        // in the three earlier blocks.
        LuaInterface.StackTraits<DG.Tweening.Core.DOGetter<UnityEngine.Color>>.Push = new System.Action<System.IntPtr, DG.Tweening.Core.DOGetter<UnityEngine.Color>>(factory.Push_DG_Tweening_Core_DOGetter_UnityEngine_Color);
        LuaInterface.StackTraits<DG.Tweening.Core.DOSetter<UnityEngine.Color>>.Push = new System.Action<System.IntPtr, DG.Tweening.Core.DOSetter<UnityEngine.Color>>(factory.Push_DG_Tweening_Core_DOSetter_UnityEngine_Color);
        LuaInterface.StackTraits<DG.Tweening.Core.DOGetter<UnityEngine.Rect>>.Push = new System.Action<System.IntPtr, DG.Tweening.Core.DOGetter<UnityEngine.Rect>>(factory.Push_DG_Tweening_Core_DOGetter_UnityEngine_Rect);
        LuaInterface.StackTraits<DG.Tweening.Core.DOSetter<UnityEngine.Rect>>.Push = new System.Action<System.IntPtr, DG.Tweening.Core.DOSetter<UnityEngine.Rect>>(factory.Push_DG_Tweening_Core_DOSetter_UnityEngine_Rect);
        LuaInterface.StackTraits<DG.Tweening.Core.DOGetter<UnityEngine.RectOffset>>.Push = new System.Action<System.IntPtr, DG.Tweening.Core.DOGetter<UnityEngine.RectOffset>>(factory.Push_DG_Tweening_Core_DOGetter_UnityEngine_RectOffset);
        LuaInterface.StackTraits<DG.Tweening.Core.DOSetter<UnityEngine.RectOffset>>.Push = new System.Action<System.IntPtr, DG.Tweening.Core.DOSetter<UnityEngine.RectOffset>>(factory.Push_DG_Tweening_Core_DOSetter_UnityEngine_RectOffset);
        LuaInterface.StackTraits<UnityEngine.RectTransform.ReapplyDrivenProperties>.Push = new System.Action<System.IntPtr, UnityEngine.RectTransform.ReapplyDrivenProperties>(factory.Push_UnityEngine_RectTransform_ReapplyDrivenProperties);
        // The Unity-nested callbacks appear as the generic argument twice per line, once for
        // StackTraits and once inside the Action wrapper, both in their nested dotted form.
        LuaInterface.StackTraits<UnityEngine.Camera.CameraCallback>.Push = new System.Action<System.IntPtr, UnityEngine.Camera.CameraCallback>(factory.Push_UnityEngine_Camera_CameraCallback);
        LuaInterface.StackTraits<UnityEngine.Application.AdvertisingIdentifierCallback>.Push = new System.Action<System.IntPtr, UnityEngine.Application.AdvertisingIdentifierCallback>(factory.Push_UnityEngine_Application_AdvertisingIdentifierCallback);
        LuaInterface.StackTraits<UnityEngine.Application.LowMemoryCallback>.Push = new System.Action<System.IntPtr, UnityEngine.Application.LowMemoryCallback>(factory.Push_UnityEngine_Application_LowMemoryCallback);
        LuaInterface.StackTraits<UnityEngine.Application.LogCallback>.Push = new System.Action<System.IntPtr, UnityEngine.Application.LogCallback>(factory.Push_UnityEngine_Application_LogCallback);
        LuaInterface.StackTraits<System.Action<bool>>.Push = new System.Action<System.IntPtr, System.Action<bool>>(factory.Push_System_Action_bool);
        // System.Func<bool> here is the type of value being pushed, not a check. The wrapper
        // System.Action<System.IntPtr, System.Func<bool>> takes the function to push and returns
        // nothing.
        LuaInterface.StackTraits<System.Func<bool>>.Push = new System.Action<System.IntPtr, System.Func<bool>>(factory.Push_System_Func_bool);
        LuaInterface.StackTraits<UnityEngine.AudioClip.PCMReaderCallback>.Push = new System.Action<System.IntPtr, UnityEngine.AudioClip.PCMReaderCallback>(factory.Push_UnityEngine_AudioClip_PCMReaderCallback);
        LuaInterface.StackTraits<UnityEngine.AudioClip.PCMSetPositionCallback>.Push = new System.Action<System.IntPtr, UnityEngine.AudioClip.PCMSetPositionCallback>(factory.Push_UnityEngine_AudioClip_PCMSetPositionCallback);
        LuaInterface.StackTraits<System.Action<UnityEngine.AsyncOperation>>.Push = new System.Action<System.IntPtr, System.Action<UnityEngine.AsyncOperation>>(factory.Push_System_Action_UnityEngine_AsyncOperation);
        LuaInterface.StackTraits<UnityEngine.Canvas.WillRenderCanvases>.Push = new System.Action<System.IntPtr, UnityEngine.Canvas.WillRenderCanvases>(factory.Push_UnityEngine_Canvas_WillRenderCanvases);
        LuaInterface.StackTraits<UnityEngine.UI.InputField.OnValidateInput>.Push = new System.Action<System.IntPtr, UnityEngine.UI.InputField.OnValidateInput>(factory.Push_UnityEngine_UI_InputField_OnValidateInput);
        // The Spine pushers follow in the same order, and each one's second parameter is the exact
        // Spine delegate type named in the generic argument.
        LuaInterface.StackTraits<Spine.AnimationState.TrackEntryDelegate>.Push = new System.Action<System.IntPtr, Spine.AnimationState.TrackEntryDelegate>(factory.Push_Spine_AnimationState_TrackEntryDelegate);
        LuaInterface.StackTraits<Spine.AnimationState.TrackEntryEventDelegate>.Push = new System.Action<System.IntPtr, Spine.AnimationState.TrackEntryEventDelegate>(factory.Push_Spine_AnimationState_TrackEntryEventDelegate);
        LuaInterface.StackTraits<Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate>.Push = new System.Action<System.IntPtr, Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate>(factory.Push_Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate);
        LuaInterface.StackTraits<Spine.Unity.MeshGeneratorDelegate>.Push = new System.Action<System.IntPtr, Spine.Unity.MeshGeneratorDelegate>(factory.Push_Spine_Unity_MeshGeneratorDelegate);
        LuaInterface.StackTraits<Spine.Unity.SkeletonRenderer.InstructionDelegate>.Push = new System.Action<System.IntPtr, Spine.Unity.SkeletonRenderer.InstructionDelegate>(factory.Push_Spine_Unity_SkeletonRenderer_InstructionDelegate);
        LuaInterface.StackTraits<Spine.Unity.UpdateBonesDelegate>.Push = new System.Action<System.IntPtr, Spine.Unity.UpdateBonesDelegate>(factory.Push_Spine_Unity_UpdateBonesDelegate);
        LuaInterface.StackTraits<System.Action<string, string, string>>.Push = new System.Action<System.IntPtr, System.Action<string, string, string>>(factory.Push_System_Action_string_string_string);
        LuaInterface.StackTraits<VirtualJoystick.JoystickHandlerEntry.JoystickHandler>.Push = new System.Action<System.IntPtr, VirtualJoystick.JoystickHandlerEntry.JoystickHandler>(factory.Push_VirtualJoystick_JoystickHandlerEntry_JoystickHandler);
        // Push_System_Action_UnityEngine_Collider takes an Action<Collider>, matching the
        // single-argument creator and check registered for the same type.
        LuaInterface.StackTraits<System.Action<UnityEngine.Collider>>.Push = new System.Action<System.IntPtr, System.Action<UnityEngine.Collider>>(factory.Push_System_Action_UnityEngine_Collider);
        LuaInterface.StackTraits<AMTween.EasingFunction>.Push = new System.Action<System.IntPtr, AMTween.EasingFunction>(factory.Push_AMTween_EasingFunction);
        LuaInterface.StackTraits<Framework.UILongPressTriggerEx.LongPressEntry.LongPressHandler>.Push = new System.Action<System.IntPtr, Framework.UILongPressTriggerEx.LongPressEntry.LongPressHandler>(factory.Push_Framework_UILongPressTriggerEx_LongPressEntry_LongPressHandler);
        // Bare-named delegates get bare wrappers too: System.Action<System.IntPtr,
        // OnUITweenFinish> with Push_OnUITweenFinish.
        LuaInterface.StackTraits<OnUITweenFinish>.Push = new System.Action<System.IntPtr, OnUITweenFinish>(factory.Push_OnUITweenFinish);
        LuaInterface.StackTraits<TableCellSizeForIndex>.Push = new System.Action<System.IntPtr, TableCellSizeForIndex>(factory.Push_TableCellSizeForIndex);
        LuaInterface.StackTraits<TableCellAtIndex>.Push = new System.Action<System.IntPtr, TableCellAtIndex>(factory.Push_TableCellAtIndex);
        LuaInterface.StackTraits<NumberCellsInTableview>.Push = new System.Action<System.IntPtr, NumberCellsInTableview>(factory.Push_NumberCellsInTableview);
        // UpdateCell is pushed by Push_UpdateCell, typed to the bare UpdateCell delegate, and is
        // independent of the Framework.CellUpdateDelegate pusher registered earlier.
        LuaInterface.StackTraits<UpdateCell>.Push = new System.Action<System.IntPtr, UpdateCell>(factory.Push_UpdateCell);
        LuaInterface.StackTraits<TableCellWillInsert>.Push = new System.Action<System.IntPtr, TableCellWillInsert>(factory.Push_TableCellWillInsert);
        LuaInterface.StackTraits<TableCellWillRemove>.Push = new System.Action<System.IntPtr, TableCellWillRemove>(factory.Push_TableCellWillRemove);
        LuaInterface.StackTraits<ReloadTableviewFinishCallback>.Push = new System.Action<System.IntPtr, ReloadTableviewFinishCallback>(factory.Push_ReloadTableviewFinishCallback);
        LuaInterface.StackTraits<OnSetOffsetSpringFinish>.Push = new System.Action<System.IntPtr, OnSetOffsetSpringFinish>(factory.Push_OnSetOffsetSpringFinish);
        // The GameObject-first Actions get the longest lines, because the full two-argument Action
        // is written once as the StackTraits argument and again inside the Push delegate type.
        LuaInterface.StackTraits<System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.PointerEventData>>.Push = new System.Action<System.IntPtr, System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.PointerEventData>>(factory.Push_System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_PointerEventData);
        LuaInterface.StackTraits<System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.BaseEventData>>.Push = new System.Action<System.IntPtr, System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.BaseEventData>>(factory.Push_System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_BaseEventData);
        LuaInterface.StackTraits<System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.AxisEventData>>.Push = new System.Action<System.IntPtr, System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.AxisEventData>>(factory.Push_System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_AxisEventData);
        LuaInterface.StackTraits<System.Action<UnityEngine.GameObject, bool>>.Push = new System.Action<System.IntPtr, System.Action<UnityEngine.GameObject, bool>>(factory.Push_System_Action_UnityEngine_GameObject_bool);
        LuaInterface.StackTraits<System.Action<UnityEngine.GameObject, string>>.Push = new System.Action<System.IntPtr, System.Action<UnityEngine.GameObject, string>>(factory.Push_System_Action_UnityEngine_GameObject_string);
        // Predicate<string> and Comparison<string> hold the same last position in all four blocks,
        // so the closing line of each block names the same type.
        LuaInterface.StackTraits<System.Predicate<string>>.Push = new System.Action<System.IntPtr, System.Predicate<string>>(factory.Push_System_Predicate_string);
        // Register returns nothing and reports no failure of its own. An exception thrown while
        // building or storing any delegate escapes to the caller and leaves the lines after it
        // unrun, which leaves the registries only partly filled until Register runs again.
        LuaInterface.StackTraits<System.Comparison<string>>.Push = new System.Action<System.IntPtr, System.Comparison<string>>(factory.Push_System_Comparison_string);
    }
}
