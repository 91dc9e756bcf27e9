/*
 * Turns Lua functions into typed CLR delegates and takes them out of multicast delegates again.
 * CreateDelegate looks up the factory registered in dict for the requested type. It reuses a
 * wrapper that the function's LuaState already holds for the same function (and self), or else
 * calls the factory and registers the new wrapper with the state. RemoveDelegate scans an
 * invocation list, drops the first entry whose wrapper matches, and passes that wrapper's Lua
 * references to the state's DelayDispose. Each per-type factory returns an empty delegate for a
 * null function, or binds the wrapper's Call or CallWithSelf method and records that method for
 * later rebuilds.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

public partial class DelegateFactory
{
	/// <summary>
	/// Builds a delegate of type t with no self table. Every path passes false as the flag, so the
	/// factory binds the wrapper's Call rather than CallWithSelf.
	/// </summary>
	public static Delegate CreateDelegate(System.Type t, LuaFunction func = null)
	{
		DelegateCreate call = null;

		// A type that has no entry in dict cannot be built at all, so this throws a LuaException
		// naming the type instead of returning null.
		if (!dict.TryGetValue(t, out call))
		{
			throw new LuaException(string.Format("Delegate {0} not register", LuaMisc.GetTypeName(t)), null, 1);
		}

		// When func is null, this block is skipped and the method returns the factory's empty
		// delegate, which is never registered with any LuaState.
		if (func != null)
		{
			LuaState state = func.GetLuaState();
			// Asks the state for a wrapper it already holds for this function, so repeated
			// requests for the same Lua function share one target object.
			LuaDelegate ld = state.GetLuaDelegate(func);

			if (ld != null)
			{
				// Rebinds the cached wrapper with the method the factory stored in ld.method.
				// Delegates with the same target and method compare equal, so Delegate.Remove can
				// match a delegate built earlier for the same function.
				return Delegate.CreateDelegate(t, ld, ld.method);
			}
			else
			{
				// No cached wrapper exists yet, so the factory builds one with a null self and the
				// false flag.
				Delegate d1 = call(func, null, false);
				// The factory binds an instance method of the new wrapper, so Target is that
				// wrapper. The cast yields null if a factory returned a delegate whose target is
				// something else.
				ld = d1.Target as LuaDelegate;
				// Registers the wrapper under func, so that the next CreateDelegate for this
				// function goes through the cache branch above.
				state.AddLuaDelegate(ld, func);
				return d1;
			}
		}

		// No function was given, so the factory's func == null branch returns a delegate that does
		// nothing when invoked.
		return call(null, null, false);
	}

	/// <summary>
	/// Same flow as the overload without self, but the cache lookup and registration are keyed on
	/// the pair (func, self). The true flag makes the factory bind CallWithSelf, so self is passed
	/// to the Lua function.
	/// </summary>
	public static Delegate CreateDelegate(System.Type t, LuaFunction func, LuaTable self)
	{
		DelegateCreate call = null;

		if (!dict.TryGetValue(t, out call))
		{
			throw new LuaException(string.Format("Delegate {0} not register", LuaMisc.GetTypeName(t)), null, 1);
		}

		if (func != null)
		{
			LuaState state = func.GetLuaState();
			// Looks up by function and table together, so the same function with two different
			// self tables gets two separate wrappers.
			LuaDelegate ld = state.GetLuaDelegate(func, self);

			if (ld != null)
			{
				return Delegate.CreateDelegate(t, ld, ld.method);
			}
			else
			{
				// The self table is handed to the wrapper's constructor here, and the true flag
				// selects the CallWithSelf binding.
				Delegate d1 = call(func, self, true);
				ld = d1.Target as LuaDelegate;
				state.AddLuaDelegate(ld, func, self);
				return d1;
			}
		}

		// With a null func, every factory below returns its empty delegate before the flag is
		// read, so true here has no effect.
		return call(null, null, true);
	}

	/// <summary>
	/// Removes at most one entry whose wrapper holds func and returns the resulting delegate. If
	/// nothing matches, obj is returned as it came. func and obj must both be non-null, because the
	/// state is read from func and obj's invocation list is read before the loop.
	/// </summary>
	public static Delegate RemoveDelegate(Delegate obj, LuaFunction func)
	{
		LuaState state = func.GetLuaState();
		Delegate[] ds = obj.GetInvocationList();

		for (int i = 0; i < ds.Length; i++)
		{
			// Entries whose target is not a wrapper, such as plain C# handlers, give null here and
			// are skipped.
			LuaDelegate ld = ds[i].Target as LuaDelegate;

			// Matches on the Lua function reference alone, so any self table the wrapper carries
			// plays no part in the match.
			if (ld != null && ld.func == func)
			{
				// Delegate.Remove returns a new delegate, or null once the last entry is gone;
				// callers must use the return value.
				obj = Delegate.Remove(obj, ds[i]);
				// Only the function is handed to DelayDispose on this path, and the break stops
				// the scan after the first match.
				state.DelayDispose(ld.func);
				break;
			}
		}

		return obj;
	}

	/// <summary>
	/// Removes the entry built over the same wrapper as dg. When dg does not wrap a Lua function,
	/// it falls back to an ordinary Delegate.Remove.
	/// </summary>
	public static Delegate RemoveDelegate(Delegate obj, Delegate dg)
	{
		LuaDelegate ldtoRemove = dg.Target as LuaDelegate;

		// A plain C# delegate has no LuaState to consult, so the standard removal is enough and
		// nothing is passed to DelayDispose.
		if (ldtoRemove == null)
		{
			obj = Delegate.Remove(obj, dg);
			return obj;
		}

		// The state is taken from the wrapper's function, so dg must carry a non-null func on this
		// path.
		LuaState state = ldtoRemove.func.GetLuaState();
		Delegate[] ds = obj.GetInvocationList();

		for (int i = 0; i < ds.Length; i++)
		{
			LuaDelegate ld = ds[i].Target as LuaDelegate;

			// Compares wrapper references. A delegate rebuilt from a cached wrapper therefore
			// matches, even if dg is a different delegate instance.
			if (ld != null && ld == ldtoRemove)
			{
				obj = Delegate.Remove(obj, ds[i]);
				state.DelayDispose(ld.func);
				// Both the function and the self table are passed to DelayDispose. self is null
				// for wrappers built without a self table.
				state.DelayDispose(ld.self);
				break;
			}
		}

		return obj;
	}

	/// <summary>
	/// Factory for System.Action with the (func, self, flag) shape that CreateDelegate calls
	/// through dict. func is checked first, then the flag picks between a plain call and a call
	/// with self.
	/// </summary>
	public System.Action System_Action(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// Returned when func is null, whatever the flag says. Invoking it has no effect, and
			// nothing is registered anywhere.
			System.Action result = () =>
			{
			};
			return result;
		}
		else if (!flag)
		{
			System_Action_Event ltd = new System_Action_Event(func);
			// Binding the instance method makes the wrapper the delegate's Target, which
			// CreateDelegate reads back in order to register it.
			System.Action result = ltd.Call;
			// Stores the bound MethodInfo so CreateDelegate can later rebuild an equal delegate
			// from the cached wrapper without calling this factory.
			ltd.method = result.Method;
			return result;
		}
		else
		{
			System_Action_Event ltd = new System_Action_Event(func, self);
			// CallWithSelf is bound here instead of Call. The self given to the constructor is
			// what sets this path apart.
			System.Action result = ltd.CallWithSelf;
			ltd.method = result.Method;
			return result;
		}
	}

	/// <summary>
	/// Hands the exact delegate type and stack index to TypeChecker.CheckDelegateType and returns
	/// its answer unchanged.
	/// </summary>
	bool Check_System_Action(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action), L, pos);
	}

	/// <summary>
	/// Pushes the delegate onto the Lua stack at L through ToLua.Push.
	/// </summary>
	void Push_System_Action(IntPtr L, System.Action o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// UnityAction takes no arguments, so it follows the System.Action factory step for step,
	/// including storing result.Method for cache rebuilds.
	/// </summary>
	public UnityEngine.Events.UnityAction UnityEngine_Events_UnityAction(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The empty lambda is created in this call and is not cached, so two null-function
			// requests give two separate delegates.
			UnityEngine.Events.UnityAction result = () =>
			{
			};
			return result;
		}
		else if (!flag)
		{
			UnityEngine_Events_UnityAction_Event ltd = new UnityEngine_Events_UnityAction_Event(func);
			UnityEngine.Events.UnityAction result = ltd.Call;
			ltd.method = result.Method;
			return result;
		}
		else
		{
			UnityEngine_Events_UnityAction_Event ltd = new UnityEngine_Events_UnityAction_Event(func, self);
			UnityEngine.Events.UnityAction result = ltd.CallWithSelf;
			ltd.method = result.Method;
			return result;
		}
	}

	bool Check_UnityEngine_Events_UnityAction(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction), L, pos);
	}

	void Push_UnityEngine_Events_UnityAction(IntPtr L, UnityEngine.Events.UnityAction o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Same three-way choice for the tween callback type: an empty delegate, a wrapper bound to
	/// Call, or a wrapper with self bound to CallWithSelf.
	/// </summary>
	public DG.Tweening.TweenCallback DG_Tweening_TweenCallback(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			DG.Tweening.TweenCallback result = () =>
			{
			};
			return result;
		}
		else if (!flag)
		{
			DG_Tweening_TweenCallback_Event ltd = new DG_Tweening_TweenCallback_Event(func);
			DG.Tweening.TweenCallback result = ltd.Call;
			ltd.method = result.Method;
			return result;
		}
		else
		{
			DG_Tweening_TweenCallback_Event ltd = new DG_Tweening_TweenCallback_Event(func, self);
			DG.Tweening.TweenCallback result = ltd.CallWithSelf;
			ltd.method = result.Method;
			return result;
		}
	}

	/// <summary>
	/// Checks against the tween callback type exactly as the other Check methods do for their own
	/// types.
	/// </summary>
	bool Check_DG_Tweening_TweenCallback(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(DG.Tweening.TweenCallback), L, pos);
	}

	void Push_DG_Tweening_TweenCallback(IntPtr L, DG.Tweening.TweenCallback o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// First factory in this file for a one-argument delegate. The empty lambda takes param0 and
	/// ignores it, so its shape matches the AnimationEvent parameter.
	/// </summary>
	public System.Action<UnityEngine.AnimationEvent> System_Action_UnityEngine_AnimationEvent(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			System.Action<UnityEngine.AnimationEvent> result = (param0) =>
			{
			};
			return result;
		}
		else if (!flag)
		{
			System_Action_UnityEngine_AnimationEvent_Event ltd = new System_Action_UnityEngine_AnimationEvent_Event(func);
			System.Action<UnityEngine.AnimationEvent> result = ltd.Call;
			ltd.method = result.Method;
			return result;
		}
		else
		{
			// The wrapper keeps both func and self, and its CallWithSelf is what the delegate will
			// invoke.
			System_Action_UnityEngine_AnimationEvent_Event ltd = new System_Action_UnityEngine_AnimationEvent_Event(func, self);
			System.Action<UnityEngine.AnimationEvent> result = ltd.CallWithSelf;
			ltd.method = result.Method;
			return result;
		}
	}

	bool Check_System_Action_UnityEngine_AnimationEvent(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.AnimationEvent>), L, pos);
	}

	void Push_System_Action_UnityEngine_AnimationEvent(IntPtr L, System.Action<UnityEngine.AnimationEvent> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Same pattern for a Texture2D callback. Only the delegate type and the wrapper class differ
	/// from the factory above.
	/// </summary>
	public System.Action<UnityEngine.Texture2D> System_Action_UnityEngine_Texture2D(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			System.Action<UnityEngine.Texture2D> result = (param0) =>
			{
			};
			return result;
		}
		else if (!flag)
		{
			System_Action_UnityEngine_Texture2D_Event ltd = new System_Action_UnityEngine_Texture2D_Event(func);
			System.Action<UnityEngine.Texture2D> result = ltd.Call;
			ltd.method = result.Method;
			return result;
		}
		else
		{
			System_Action_UnityEngine_Texture2D_Event ltd = new System_Action_UnityEngine_Texture2D_Event(func, self);
			System.Action<UnityEngine.Texture2D> result = ltd.CallWithSelf;
			ltd.method = result.Method;
			return result;
		}
	}

	bool Check_System_Action_UnityEngine_Texture2D(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.Texture2D>), L, pos);
	}

	void Push_System_Action_UnityEngine_Texture2D(IntPtr L, System.Action<UnityEngine.Texture2D> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Factory for Resource callbacks. A null func still yields a callable one-argument delegate,
	/// so callers need no null check before invoking it.
	/// </summary>
	public System.Action<Framework.Resource> System_Action_Framework_Resource(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			System.Action<Framework.Resource> result = (param0) =>
			{
			};
			return result;
		}
		else if (!flag)
		{
			System_Action_Framework_Resource_Event ltd = new System_Action_Framework_Resource_Event(func);
			System.Action<Framework.Resource> result = ltd.Call;
			ltd.method = result.Method;
			return result;
		}
		else
		{
			System_Action_Framework_Resource_Event ltd = new System_Action_Framework_Resource_Event(func, self);
			System.Action<Framework.Resource> result = ltd.CallWithSelf;
			ltd.method = result.Method;
			return result;
		}
	}

	bool Check_System_Action_Framework_Resource(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<Framework.Resource>), L, pos);
	}

	void Push_System_Action_Framework_Resource(IntPtr L, System.Action<Framework.Resource> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// The empty delegate accepts any UnityEngine.Object argument and does nothing with it.
	/// </summary>
	public System.Action<UnityEngine.Object> System_Action_UnityEngine_Object(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			System.Action<UnityEngine.Object> result = (param0) =>
			{
			};
			return result;
		}
		else if (!flag)
		{
			System_Action_UnityEngine_Object_Event ltd = new System_Action_UnityEngine_Object_Event(func);
			System.Action<UnityEngine.Object> result = ltd.Call;
			ltd.method = result.Method;
			return result;
		}
		else
		{
			System_Action_UnityEngine_Object_Event ltd = new System_Action_UnityEngine_Object_Event(func, self);
			System.Action<UnityEngine.Object> result = ltd.CallWithSelf;
			ltd.method = result.Method;
			return result;
		}
	}

	bool Check_System_Action_UnityEngine_Object(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.Object>), L, pos);
	}

	void Push_System_Action_UnityEngine_Object(IntPtr L, System.Action<UnityEngine.Object> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// CompleteHandler is a one-argument delegate type of its own, and it is built the same way as
	/// the System.Action factories.
	/// </summary>
	public Framework.ResourceListener.CompleteHandler Framework_ResourceListener_CompleteHandler(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The empty lambda declares one parameter to match CompleteHandler's single argument.
			Framework.ResourceListener.CompleteHandler result = (param0) =>
			{
			};
			return result;
		}
		else if (!flag)
		{
			Framework_ResourceListener_CompleteHandler_Event ltd = new Framework_ResourceListener_CompleteHandler_Event(func);
			Framework.ResourceListener.CompleteHandler result = ltd.Call;
			ltd.method = result.Method;
			return result;
		}
		else
		{
			Framework_ResourceListener_CompleteHandler_Event ltd = new Framework_ResourceListener_CompleteHandler_Event(func, self);
			Framework.ResourceListener.CompleteHandler result = ltd.CallWithSelf;
			ltd.method = result.Method;
			return result;
		}
	}

	bool Check_Framework_ResourceListener_CompleteHandler(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(Framework.ResourceListener.CompleteHandler), L, pos);
	}

	void Push_Framework_ResourceListener_CompleteHandler(IntPtr L, Framework.ResourceListener.CompleteHandler o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// A two-argument Action over PointerEventData and object. The empty lambda declares both
	/// parameters, param0 and param1.
	/// </summary>
	public System.Action<UnityEngine.EventSystems.PointerEventData, object> System_Action_UnityEngine_EventSystems_PointerEventData_object(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			System.Action<UnityEngine.EventSystems.PointerEventData, object> result = (param0, param1) =>
			{
			};
			return result;
		}
		else if (!flag)
		{
			System_Action_UnityEngine_EventSystems_PointerEventData_object_Event ltd = new System_Action_UnityEngine_EventSystems_PointerEventData_object_Event(func);
			System.Action<UnityEngine.EventSystems.PointerEventData, object> result = ltd.Call;
			ltd.method = result.Method;
			return result;
		}
		else
		{
			// With self, the Lua function is reached through CallWithSelf, which receives the
			// table given here.
			System_Action_UnityEngine_EventSystems_PointerEventData_object_Event ltd = new System_Action_UnityEngine_EventSystems_PointerEventData_object_Event(func, self);
			System.Action<UnityEngine.EventSystems.PointerEventData, object> result = ltd.CallWithSelf;
			ltd.method = result.Method;
			return result;
		}
	}

	bool Check_System_Action_UnityEngine_EventSystems_PointerEventData_object(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.EventSystems.PointerEventData, object>), L, pos);
	}

	void Push_System_Action_UnityEngine_EventSystems_PointerEventData_object(IntPtr L, System.Action<UnityEngine.EventSystems.PointerEventData, object> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Long-press handler factory. Its empty lambda has two parameters, matching this delegate's
	/// arity.
	/// </summary>
	public Framework.UILongPressTrigger.LongPressEntry.LongPressHandler Framework_UILongPressTrigger_LongPressEntry_LongPressHandler(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			Framework.UILongPressTrigger.LongPressEntry.LongPressHandler result = (param0, param1) =>
			{
			};
			return result;
		}
		else if (!flag)
		{
			Framework_UILongPressTrigger_LongPressEntry_LongPressHandler_Event ltd = new Framework_UILongPressTrigger_LongPressEntry_LongPressHandler_Event(func);
			Framework.UILongPressTrigger.LongPressEntry.LongPressHandler result = ltd.Call;
			ltd.method = result.Method;
			return result;
		}
		else
		{
			Framework_UILongPressTrigger_LongPressEntry_LongPressHandler_Event ltd = new Framework_UILongPressTrigger_LongPressEntry_LongPressHandler_Event(func, self);
			Framework.UILongPressTrigger.LongPressEntry.LongPressHandler result = ltd.CallWithSelf;
			ltd.method = result.Method;
			return result;
		}
	}

	bool Check_Framework_UILongPressTrigger_LongPressEntry_LongPressHandler(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(Framework.UILongPressTrigger.LongPressEntry.LongPressHandler), L, pos);
	}

	void Push_Framework_UILongPressTrigger_LongPressEntry_LongPressHandler(IntPtr L, Framework.UILongPressTrigger.LongPressEntry.LongPressHandler o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Tab-selection handler factory with a single-parameter empty lambda.
	/// </summary>
	public Framework.UITabGroup.SelectHandlerEntry.SelectHandler Framework_UITabGroup_SelectHandlerEntry_SelectHandler(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			Framework.UITabGroup.SelectHandlerEntry.SelectHandler result = (param0) =>
			{
			};
			return result;
		}
		else if (!flag)
		{
			Framework_UITabGroup_SelectHandlerEntry_SelectHandler_Event ltd = new Framework_UITabGroup_SelectHandlerEntry_SelectHandler_Event(func);
			Framework.UITabGroup.SelectHandlerEntry.SelectHandler result = ltd.Call;
			ltd.method = result.Method;
			return result;
		}
		else
		{
			Framework_UITabGroup_SelectHandlerEntry_SelectHandler_Event ltd = new Framework_UITabGroup_SelectHandlerEntry_SelectHandler_Event(func, self);
			Framework.UITabGroup.SelectHandlerEntry.SelectHandler result = ltd.CallWithSelf;
			ltd.method = result.Method;
			return result;
		}
	}

	bool Check_Framework_UITabGroup_SelectHandlerEntry_SelectHandler(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(Framework.UITabGroup.SelectHandlerEntry.SelectHandler), L, pos);
	}

	void Push_Framework_UITabGroup_SelectHandlerEntry_SelectHandler(IntPtr L, Framework.UITabGroup.SelectHandlerEntry.SelectHandler o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// One-argument PointerEventData variant, separate from the two-argument
	/// Action&lt;PointerEventData, object&gt; factory above.
	/// </summary>
	public System.Action<UnityEngine.EventSystems.PointerEventData> System_Action_UnityEngine_EventSystems_PointerEventData(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			System.Action<UnityEngine.EventSystems.PointerEventData> result = (param0) =>
			{
			};
			return result;
		}
		else if (!flag)
		{
			System_Action_UnityEngine_EventSystems_PointerEventData_Event ltd = new System_Action_UnityEngine_EventSystems_PointerEventData_Event(func);
			System.Action<UnityEngine.EventSystems.PointerEventData> result = ltd.Call;
			ltd.method = result.Method;
			return result;
		}
		else
		{
			System_Action_UnityEngine_EventSystems_PointerEventData_Event ltd = new System_Action_UnityEngine_EventSystems_PointerEventData_Event(func, self);
			System.Action<UnityEngine.EventSystems.PointerEventData> result = ltd.CallWithSelf;
			ltd.method = result.Method;
			return result;
		}
	}

	bool Check_System_Action_UnityEngine_EventSystems_PointerEventData(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.EventSystems.PointerEventData>), L, pos);
	}

	void Push_System_Action_UnityEngine_EventSystems_PointerEventData(IntPtr L, System.Action<UnityEngine.EventSystems.PointerEventData> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// CellUpdateDelegate takes three arguments, so the empty lambda declares param0 through
	/// param2.
	/// </summary>
	public Framework.CellUpdateDelegate Framework_CellUpdateDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			Framework.CellUpdateDelegate result = (param0, param1, param2) =>
			{
			};
			return result;
		}
		else if (!flag)
		{
			Framework_CellUpdateDelegate_Event ltd = new Framework_CellUpdateDelegate_Event(func);
			Framework.CellUpdateDelegate result = ltd.Call;
			ltd.method = result.Method;
			return result;
		}
		else
		{
			Framework_CellUpdateDelegate_Event ltd = new Framework_CellUpdateDelegate_Event(func, self);
			Framework.CellUpdateDelegate result = ltd.CallWithSelf;
			ltd.method = result.Method;
			return result;
		}
	}

	bool Check_Framework_CellUpdateDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(Framework.CellUpdateDelegate), L, pos);
	}

	void Push_Framework_CellUpdateDelegate(IntPtr L, Framework.CellUpdateDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// CellSelectDelegate takes two arguments. Otherwise this matches the cell update factory
	/// above.
	/// </summary>
	public Framework.CellSelectDelegate Framework_CellSelectDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			Framework.CellSelectDelegate result = (param0, param1) =>
			{
			};
			return result;
		}
		else if (!flag)
		{
			Framework_CellSelectDelegate_Event ltd = new Framework_CellSelectDelegate_Event(func);
			Framework.CellSelectDelegate result = ltd.Call;
			ltd.method = result.Method;
			return result;
		}
		else
		{
			Framework_CellSelectDelegate_Event ltd = new Framework_CellSelectDelegate_Event(func, self);
			Framework.CellSelectDelegate result = ltd.CallWithSelf;
			ltd.method = result.Method;
			return result;
		}
	}

	bool Check_Framework_CellSelectDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(Framework.CellSelectDelegate), L, pos);
	}

	void Push_Framework_CellSelectDelegate(IntPtr L, Framework.CellSelectDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Three-argument tree root update factory, built the same way as CellUpdateDelegate.
	/// </summary>
	public Framework.TreeRootUpdateDelegate Framework_TreeRootUpdateDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			Framework.TreeRootUpdateDelegate result = (param0, param1, param2) =>
			{
			};
			return result;
		}
		else if (!flag)
		{
			Framework_TreeRootUpdateDelegate_Event ltd = new Framework_TreeRootUpdateDelegate_Event(func);
			Framework.TreeRootUpdateDelegate result = ltd.Call;
			ltd.method = result.Method;
			return result;
		}
		else
		{
			Framework_TreeRootUpdateDelegate_Event ltd = new Framework_TreeRootUpdateDelegate_Event(func, self);
			Framework.TreeRootUpdateDelegate result = ltd.CallWithSelf;
			ltd.method = result.Method;
			return result;
		}
	}

	bool Check_Framework_TreeRootUpdateDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(Framework.TreeRootUpdateDelegate), L, pos);
	}

	void Push_Framework_TreeRootUpdateDelegate(IntPtr L, Framework.TreeRootUpdateDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// TreeNodeUpdateDelegate has the largest arity in this file, four parameters, as the empty
	/// lambda shows.
	/// </summary>
	public Framework.TreeNodeUpdateDelegate Framework_TreeNodeUpdateDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			Framework.TreeNodeUpdateDelegate result = (param0, param1, param2, param3) =>
			{
			};
			return result;
		}
		else if (!flag)
		{
			Framework_TreeNodeUpdateDelegate_Event ltd = new Framework_TreeNodeUpdateDelegate_Event(func);
			Framework.TreeNodeUpdateDelegate result = ltd.Call;
			ltd.method = result.Method;
			return result;
		}
		else
		{
			Framework_TreeNodeUpdateDelegate_Event ltd = new Framework_TreeNodeUpdateDelegate_Event(func, self);
			Framework.TreeNodeUpdateDelegate result = ltd.CallWithSelf;
			ltd.method = result.Method;
			return result;
		}
	}

	bool Check_Framework_TreeNodeUpdateDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(Framework.TreeNodeUpdateDelegate), L, pos);
	}

	void Push_Framework_TreeNodeUpdateDelegate(IntPtr L, Framework.TreeNodeUpdateDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Action&lt;float, float&gt; factory. The empty lambda takes two floats and ignores them.
	/// </summary>
	public System.Action<float, float> System_Action_float_float(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			System.Action<float, float> result = (param0, param1) =>
			{
			};
			return result;
		}
		else if (!flag)
		{
			System_Action_float_float_Event ltd = new System_Action_float_float_Event(func);
			System.Action<float, float> result = ltd.Call;
			ltd.method = result.Method;
			return result;
		}
		else
		{
			System_Action_float_float_Event ltd = new System_Action_float_float_Event(func, self);
			System.Action<float, float> result = ltd.CallWithSelf;
			ltd.method = result.Method;
			return result;
		}
	}

	bool Check_System_Action_float_float(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<float, float>), L, pos);
	}

	void Push_System_Action_float_float(IntPtr L, System.Action<float, float> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// AudioSource factory. A null func again returns an empty single-parameter delegate.
	/// </summary>
	public System.Action<UnityEngine.AudioSource> System_Action_UnityEngine_AudioSource(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			System.Action<UnityEngine.AudioSource> result = (param0) =>
			{
			};
			return result;
		}
		else if (!flag)
		{
			System_Action_UnityEngine_AudioSource_Event ltd = new System_Action_UnityEngine_AudioSource_Event(func);
			System.Action<UnityEngine.AudioSource> result = ltd.Call;
			ltd.method = result.Method;
			return result;
		}
		else
		{
			// The self path binds CallWithSelf and stores its MethodInfo, just like every factory
			// above.
			System_Action_UnityEngine_AudioSource_Event ltd = new System_Action_UnityEngine_AudioSource_Event(func, self);
			System.Action<UnityEngine.AudioSource> result = ltd.CallWithSelf;
			ltd.method = result.Method;
			return result;
		}
	}
}
