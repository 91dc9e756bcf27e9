/*
 * Turns Lua functions into typed C# delegates and carries C# delegates back onto the Lua stack,
 * for a set of UI table, tween, pointer-event, string and resource callback types. Each factory
 * method takes a LuaFunction, an optional LuaTable and a flag. With no function it returns a no-op
 * delegate that gives back a default value. With a function it wraps it in a matching LuaDelegate
 * subclass and binds that wrapper's Call or CallWithSelf method. The paired Check_ methods test a
 * stack slot against the delegate type. The Push_ methods push a delegate back to Lua through the
 * general Delegate overload.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

/// <summary>
/// DelegateCreate is DelegateFactoryUtil.DelegateCreate: dict and DelegateTraits take one delegate
/// type under both names.
/// </summary>
public partial class DelegateFactory : DelegateFactoryUtil
{
}

public partial class DelegateFactory
{
	/// <summary>
	/// One shared instance of the factory, created once when the class is first used. The static
	/// table below can hold delegates bound to its instance methods.
	/// </summary>
	static DelegateFactory factory = new DelegateFactory();
	/// <summary>
	/// Maps a delegate type to the DelegateCreate callback that builds it. It is public and static,
	/// so every caller shares the same table. Whatever fills it sits outside this file.
	/// </summary>
	public static Dictionary<Type, DelegateCreate> dict = new Dictionary<Type, DelegateCreate>();

	/// <summary>
	/// Pushes a long-press handler onto the Lua stack L. It goes through the same Delegate overload
	/// as the other Push_ methods here.
	/// </summary>
	void Push_Framework_UILongPressTriggerEx_LongPressEntry_LongPressHandler(IntPtr L, Framework.UILongPressTriggerEx.LongPressEntry.LongPressHandler o)
	{
		LuaInterface.ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// The three-way pattern used by every factory method below. A null func gives an empty
	/// delegate. flag false binds Call, which passes only the C# arguments. flag true binds
	/// CallWithSelf, which stores self and passes it to Lua as the first argument.
	/// </summary>
	public OnUITweenFinish OnUITweenFinish(LuaFunction func, LuaTable self, bool flag)
	{
		// A null func still yields a non-null delegate, so a callback slot on the C# side can
		// always be invoked without a null check.
		if (func == null)
		{
			OnUITweenFinish obj = (UITweenBase param0) =>
						{
						};
			return obj;
		}

		// flag alone picks the branch; self is not inspected. When flag is false, any self passed
		// in is dropped.
		if (!flag)
		{
			// The single-argument constructor stores only the function. Call never pushes a
			// receiver table.
			OnUITweenFinish_Event luaDelegate = new OnUITweenFinish_Event(func);
			OnUITweenFinish obj = luaDelegate.Call;
			// Records the MethodInfo of the bound wrapper method on the LuaDelegate. The wrapper
			// then knows whether it stands for Call or CallWithSelf.
			luaDelegate.method = obj.Method;
			return obj;
		}

		{
			// The self-bound wrapper keeps both func and self. CallWithSelf pushes self ahead of
			// the tween argument, matching a Lua method defined with a colon.
			OnUITweenFinish_Event luaDelegate = new OnUITweenFinish_Event(func, self);
			OnUITweenFinish obj = luaDelegate.CallWithSelf;
			luaDelegate.method = obj.Method;
			return obj;
		}
	}

	/// <summary>
	/// Asks TypeChecker whether the value at stack index pos can serve as an OnUITweenFinish. The
	/// type test itself happens in TypeChecker.
	/// </summary>
	bool Check_OnUITweenFinish(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(OnUITweenFinish), L, pos);
	}

	/// <summary>
	/// The cast to Delegate sends the call to the general ToLua.Push overload rather than one for a
	/// more specific type.
	/// </summary>
	void Push_OnUITweenFinish(IntPtr L, OnUITweenFinish o)
	{
		LuaInterface.ToLua.Push(L, (Delegate)o);
	}

	public TableCellSizeForIndex TableCellSizeForIndex(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// With no Lua function, every index gets a zero size. For example, index 3 of any
			// table view yields Vector2 (0, 0).
			TableCellSizeForIndex obj = (UITableview param0, uint param1) =>
						{
							return default(UnityEngine.Vector2);
						};
			return obj;
		}

		if (!flag)
		{
			TableCellSizeForIndex_Event luaDelegate = new TableCellSizeForIndex_Event(func);
			TableCellSizeForIndex obj = luaDelegate.Call;
			luaDelegate.method = obj.Method;
			return obj;
		}

		{
			TableCellSizeForIndex_Event luaDelegate = new TableCellSizeForIndex_Event(func, self);
			TableCellSizeForIndex obj = luaDelegate.CallWithSelf;
			luaDelegate.method = obj.Method;
			return obj;
		}
	}

	bool Check_TableCellSizeForIndex(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(TableCellSizeForIndex), L, pos);
	}

	void Push_TableCellSizeForIndex(IntPtr L, TableCellSizeForIndex o)
	{
		LuaInterface.ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// Builds the delegate that supplies the cell object for a given index. It follows the same
	/// null, Call and CallWithSelf branches as OnUITweenFinish.
	/// </summary>
	public TableCellAtIndex TableCellAtIndex(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			TableCellAtIndex obj = (UITableview param0, uint param1) =>
						{
							// A missing Lua function makes every cell request return null, so
							// callers receive no cell object.
							return null;
						};
			return obj;
		}

		if (!flag)
		{
			TableCellAtIndex_Event luaDelegate = new TableCellAtIndex_Event(func);
			TableCellAtIndex obj = luaDelegate.Call;
			luaDelegate.method = obj.Method;
			return obj;
		}

		{
			TableCellAtIndex_Event luaDelegate = new TableCellAtIndex_Event(func, self);
			TableCellAtIndex obj = luaDelegate.CallWithSelf;
			luaDelegate.method = obj.Method;
			return obj;
		}
	}

	bool Check_TableCellAtIndex(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(TableCellAtIndex), L, pos);
	}

	void Push_TableCellAtIndex(IntPtr L, TableCellAtIndex o)
	{
		LuaInterface.ToLua.Push(L, (Delegate)o);
	}

	public NumberCellsInTableview NumberCellsInTableview(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// A missing Lua function reports a count of 0, so a view asking this delegate sees no
			// cells.
			NumberCellsInTableview obj = (UITableview param0) =>
						{
							return 0;
						};
			return obj;
		}

		if (!flag)
		{
			NumberCellsInTableview_Event luaDelegate = new NumberCellsInTableview_Event(func);
			NumberCellsInTableview obj = luaDelegate.Call;
			luaDelegate.method = obj.Method;
			return obj;
		}

		{
			NumberCellsInTableview_Event luaDelegate = new NumberCellsInTableview_Event(func, self);
			NumberCellsInTableview obj = luaDelegate.CallWithSelf;
			luaDelegate.method = obj.Method;
			return obj;
		}
	}

	bool Check_NumberCellsInTableview(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(NumberCellsInTableview), L, pos);
	}

	void Push_NumberCellsInTableview(IntPtr L, NumberCellsInTableview o)
	{
		LuaInterface.ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// Builds the per-cell update callback. The null case is a no-op taking the table view and the
	/// cell.
	/// </summary>
	public UpdateCell UpdateCell(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			UpdateCell obj = (UITableview param0, UITableviewCell param1) =>
						{
						};
			return obj;
		}

		if (!flag)
		{
			UpdateCell_Event luaDelegate = new UpdateCell_Event(func);
			UpdateCell obj = luaDelegate.Call;
			luaDelegate.method = obj.Method;
			return obj;
		}

		{
			UpdateCell_Event luaDelegate = new UpdateCell_Event(func, self);
			UpdateCell obj = luaDelegate.CallWithSelf;
			luaDelegate.method = obj.Method;
			return obj;
		}
	}

	bool Check_UpdateCell(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UpdateCell), L, pos);
	}

	void Push_UpdateCell(IntPtr L, UpdateCell o)
	{
		LuaInterface.ToLua.Push(L, (Delegate)o);
	}

	public TableCellWillInsert TableCellWillInsert(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The null fallback answers false for any pair of indices, e.g. (view, 2, 5) gives
			// false.
			TableCellWillInsert obj = (UITableview param0, uint param1, uint param2) =>
						{
							return false;
						};
			return obj;
		}

		if (!flag)
		{
			TableCellWillInsert_Event luaDelegate = new TableCellWillInsert_Event(func);
			TableCellWillInsert obj = luaDelegate.Call;
			luaDelegate.method = obj.Method;
			return obj;
		}

		{
			TableCellWillInsert_Event luaDelegate = new TableCellWillInsert_Event(func, self);
			TableCellWillInsert obj = luaDelegate.CallWithSelf;
			luaDelegate.method = obj.Method;
			return obj;
		}
	}

	bool Check_TableCellWillInsert(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(TableCellWillInsert), L, pos);
	}

	void Push_TableCellWillInsert(IntPtr L, TableCellWillInsert o)
	{
		LuaInterface.ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// Builds the removal callback. Without a Lua function it returns false for every index.
	/// </summary>
	public TableCellWillRemove TableCellWillRemove(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			TableCellWillRemove obj = (UITableview param0, uint param1) =>
						{
							return false;
						};
			return obj;
		}

		if (!flag)
		{
			TableCellWillRemove_Event luaDelegate = new TableCellWillRemove_Event(func);
			TableCellWillRemove obj = luaDelegate.Call;
			luaDelegate.method = obj.Method;
			return obj;
		}

		{
			TableCellWillRemove_Event luaDelegate = new TableCellWillRemove_Event(func, self);
			TableCellWillRemove obj = luaDelegate.CallWithSelf;
			luaDelegate.method = obj.Method;
			return obj;
		}
	}

	bool Check_TableCellWillRemove(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(TableCellWillRemove), L, pos);
	}

	void Push_TableCellWillRemove(IntPtr L, TableCellWillRemove o)
	{
		LuaInterface.ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// Builds the reload-finished callback. It takes only the table view and has a void no-op
	/// fallback.
	/// </summary>
	public ReloadTableviewFinishCallback ReloadTableviewFinishCallback(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			ReloadTableviewFinishCallback obj = (UITableview param0) =>
						{
						};
			return obj;
		}

		if (!flag)
		{
			ReloadTableviewFinishCallback_Event luaDelegate = new ReloadTableviewFinishCallback_Event(func);
			ReloadTableviewFinishCallback obj = luaDelegate.Call;
			luaDelegate.method = obj.Method;
			return obj;
		}

		{
			ReloadTableviewFinishCallback_Event luaDelegate = new ReloadTableviewFinishCallback_Event(func, self);
			ReloadTableviewFinishCallback obj = luaDelegate.CallWithSelf;
			luaDelegate.method = obj.Method;
			return obj;
		}
	}

	bool Check_ReloadTableviewFinishCallback(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(ReloadTableviewFinishCallback), L, pos);
	}

	void Push_ReloadTableviewFinishCallback(IntPtr L, ReloadTableviewFinishCallback o)
	{
		LuaInterface.ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// Builds the spring-offset-finished callback. Its branches are identical to the reload
	/// callback except for the wrapper type.
	/// </summary>
	public OnSetOffsetSpringFinish OnSetOffsetSpringFinish(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			OnSetOffsetSpringFinish obj = (UITableview param0) =>
						{
						};
			return obj;
		}

		if (!flag)
		{
			OnSetOffsetSpringFinish_Event luaDelegate = new OnSetOffsetSpringFinish_Event(func);
			OnSetOffsetSpringFinish obj = luaDelegate.Call;
			luaDelegate.method = obj.Method;
			return obj;
		}

		{
			OnSetOffsetSpringFinish_Event luaDelegate = new OnSetOffsetSpringFinish_Event(func, self);
			OnSetOffsetSpringFinish obj = luaDelegate.CallWithSelf;
			luaDelegate.method = obj.Method;
			return obj;
		}
	}

	bool Check_OnSetOffsetSpringFinish(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(OnSetOffsetSpringFinish), L, pos);
	}

	void Push_OnSetOffsetSpringFinish(IntPtr L, OnSetOffsetSpringFinish o)
	{
		LuaInterface.ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// Builds a two-argument Action for pointer events. The wrapper type's name spells out the
	/// generic arguments, since a C# identifier cannot contain the angle brackets.
	/// </summary>
	public System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.PointerEventData> System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_PointerEventData(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.PointerEventData> obj = (UnityEngine.GameObject param0, UnityEngine.EventSystems.PointerEventData param1) =>
						{
						};
			return obj;
		}

		if (!flag)
		{
			System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_PointerEventData_Event luaDelegate = new System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_PointerEventData_Event(func);
			System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.PointerEventData> obj = luaDelegate.Call;
			luaDelegate.method = obj.Method;
			return obj;
		}

		{
			System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_PointerEventData_Event luaDelegate = new System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_PointerEventData_Event(func, self);
			System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.PointerEventData> obj = luaDelegate.CallWithSelf;
			luaDelegate.method = obj.Method;
			return obj;
		}
	}

	bool Check_System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_PointerEventData(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.PointerEventData>), L, pos);
	}

	void Push_System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_PointerEventData(IntPtr L, System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.PointerEventData> o)
	{
		LuaInterface.ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// Same construction for the base event data variant of the GameObject action.
	/// </summary>
	public System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.BaseEventData> System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_BaseEventData(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.BaseEventData> obj = (UnityEngine.GameObject param0, UnityEngine.EventSystems.BaseEventData param1) =>
						{
						};
			return obj;
		}

		if (!flag)
		{
			System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_BaseEventData_Event luaDelegate = new System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_BaseEventData_Event(func);
			System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.BaseEventData> obj = luaDelegate.Call;
			luaDelegate.method = obj.Method;
			return obj;
		}

		{
			System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_BaseEventData_Event luaDelegate = new System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_BaseEventData_Event(func, self);
			System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.BaseEventData> obj = luaDelegate.CallWithSelf;
			luaDelegate.method = obj.Method;
			return obj;
		}
	}

	bool Check_System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_BaseEventData(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.BaseEventData>), L, pos);
	}

	void Push_System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_BaseEventData(IntPtr L, System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.BaseEventData> o)
	{
		LuaInterface.ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// Same construction for the axis event data variant.
	/// </summary>
	public System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.AxisEventData> System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_AxisEventData(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.AxisEventData> obj = (UnityEngine.GameObject param0, UnityEngine.EventSystems.AxisEventData param1) =>
						{
						};
			return obj;
		}

		if (!flag)
		{
			System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_AxisEventData_Event luaDelegate = new System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_AxisEventData_Event(func);
			System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.AxisEventData> obj = luaDelegate.Call;
			luaDelegate.method = obj.Method;
			return obj;
		}

		{
			System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_AxisEventData_Event luaDelegate = new System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_AxisEventData_Event(func, self);
			System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.AxisEventData> obj = luaDelegate.CallWithSelf;
			luaDelegate.method = obj.Method;
			return obj;
		}
	}

	bool Check_System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_AxisEventData(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.AxisEventData>), L, pos);
	}

	void Push_System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_AxisEventData(IntPtr L, System.Action<UnityEngine.GameObject, UnityEngine.EventSystems.AxisEventData> o)
	{
		LuaInterface.ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// Same construction for an Action taking a GameObject and a bool. The null fallback ignores
	/// both values.
	/// </summary>
	public System.Action<UnityEngine.GameObject, bool> System_Action_UnityEngine_GameObject_bool(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			System.Action<UnityEngine.GameObject, bool> obj = (UnityEngine.GameObject param0, bool param1) =>
						{
						};
			return obj;
		}

		if (!flag)
		{
			System_Action_UnityEngine_GameObject_bool_Event luaDelegate = new System_Action_UnityEngine_GameObject_bool_Event(func);
			System.Action<UnityEngine.GameObject, bool> obj = luaDelegate.Call;
			luaDelegate.method = obj.Method;
			return obj;
		}

		{
			System_Action_UnityEngine_GameObject_bool_Event luaDelegate = new System_Action_UnityEngine_GameObject_bool_Event(func, self);
			System.Action<UnityEngine.GameObject, bool> obj = luaDelegate.CallWithSelf;
			luaDelegate.method = obj.Method;
			return obj;
		}
	}

	bool Check_System_Action_UnityEngine_GameObject_bool(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.GameObject, bool>), L, pos);
	}

	void Push_System_Action_UnityEngine_GameObject_bool(IntPtr L, System.Action<UnityEngine.GameObject, bool> o)
	{
		LuaInterface.ToLua.Push(L, (Delegate)o);
	}

	/// <summary>
	/// Same construction for an Action taking a GameObject and a string.
	/// </summary>
	public System.Action<UnityEngine.GameObject, string> System_Action_UnityEngine_GameObject_string(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			System.Action<UnityEngine.GameObject, string> obj = (UnityEngine.GameObject param0, string param1) =>
						{
						};
			return obj;
		}

		if (!flag)
		{
			System_Action_UnityEngine_GameObject_string_Event luaDelegate = new System_Action_UnityEngine_GameObject_string_Event(func);
			System.Action<UnityEngine.GameObject, string> obj = luaDelegate.Call;
			luaDelegate.method = obj.Method;
			return obj;
		}

		{
			System_Action_UnityEngine_GameObject_string_Event luaDelegate = new System_Action_UnityEngine_GameObject_string_Event(func, self);
			System.Action<UnityEngine.GameObject, string> obj = luaDelegate.CallWithSelf;
			luaDelegate.method = obj.Method;
			return obj;
		}
	}

	bool Check_System_Action_UnityEngine_GameObject_string(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.GameObject, string>), L, pos);
	}

	void Push_System_Action_UnityEngine_GameObject_string(IntPtr L, System.Action<UnityEngine.GameObject, string> o)
	{
		LuaInterface.ToLua.Push(L, (Delegate)o);
	}

	public System.Predicate<string> System_Predicate_string(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// A missing Lua function gives a predicate that rejects every string. A filter using
			// it would therefore match nothing.
			System.Predicate<string> obj = (string param0) =>
						{
							return false;
						};
			return obj;
		}

		if (!flag)
		{
			System_Predicate_string_Event luaDelegate = new System_Predicate_string_Event(func);
			System.Predicate<string> obj = luaDelegate.Call;
			luaDelegate.method = obj.Method;
			return obj;
		}

		{
			System_Predicate_string_Event luaDelegate = new System_Predicate_string_Event(func, self);
			System.Predicate<string> obj = luaDelegate.CallWithSelf;
			luaDelegate.method = obj.Method;
			return obj;
		}
	}

	bool Check_System_Predicate_string(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Predicate<string>), L, pos);
	}

	void Push_System_Predicate_string(IntPtr L, System.Predicate<string> o)
	{
		LuaInterface.ToLua.Push(L, (Delegate)o);
	}

	public System.Comparison<string> System_Comparison_string(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// A missing Lua function makes every pair compare equal, e.g. ("a", "b") yields 0. A
			// sort using it gets no ordering information.
			System.Comparison<string> obj = (string param0, string param1) =>
						{
							return 0;
						};
			return obj;
		}

		if (!flag)
		{
			System_Comparison_string_Event luaDelegate = new System_Comparison_string_Event(func);
			System.Comparison<string> obj = luaDelegate.Call;
			luaDelegate.method = obj.Method;
			return obj;
		}

		{
			System_Comparison_string_Event luaDelegate = new System_Comparison_string_Event(func, self);
			System.Comparison<string> obj = luaDelegate.CallWithSelf;
			luaDelegate.method = obj.Method;
			return obj;
		}
	}

	bool Check_System_Comparison_string(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Comparison<string>), L, pos);
	}

	void Push_System_Comparison_string(IntPtr L, System.Comparison<string> o)
	{
		LuaInterface.ToLua.Push(L, (Delegate)o);
	}
	/// <summary>
	/// Wrapper for a parameterless Action. This is the shape every wrapper below shares: two
	/// constructors handing func, or func and self, to LuaDelegate, plus Call and CallWithSelf.
	/// </summary>
	class System_Action_Event : LuaDelegate
	{
		public System_Action_Event(LuaInterface.LuaFunction func) : base(func)
		{
		}
		public System_Action_Event(LuaInterface.LuaFunction func, LuaTable self) : base(func, self)
		{
		}
		/// <summary>
		/// With no arguments to pass, Call forwards straight to LuaFunction.Call instead of the
		/// explicit begin, push, call and end sequence.
		/// </summary>
		public void Call()
		{
			func.Call();
		}
		/// <summary>
		/// Uses the explicit sequence because self must sit on the stack before the call runs. Lua
		/// receives the table as its only argument.
		/// </summary>
		public void CallWithSelf()
		{
			// BeginPCall must come first so that the pushes after it become arguments of this
			// call.
			func.BeginPCall();
			// Arguments reach Lua in push order, so self becomes the first parameter.
			func.Push(self);
			func.PCall();
			// EndPCall closes the call begun by BeginPCall. No return values are read, because the
			// delegate is void.
			func.EndPCall();
		}
	}

	/// <summary>
	/// Wrapper for a parameterless UnityAction. Its body matches the System.Action wrapper above.
	/// </summary>
	class UnityEngine_Events_UnityAction_Event : LuaDelegate
	{
		public UnityEngine_Events_UnityAction_Event(LuaInterface.LuaFunction func) : base(func)
		{
		}
		public UnityEngine_Events_UnityAction_Event(LuaInterface.LuaFunction func, LuaTable self) : base(func, self)
		{
		}
		public void Call()
		{
			func.Call();
		}
		public void CallWithSelf()
		{
			func.BeginPCall();
			func.Push(self);
			func.PCall();
			func.EndPCall();
		}
	}

	/// <summary>
	/// Wrapper for the parameterless tween callback. Its body matches the two wrappers above.
	/// </summary>
	class DG_Tweening_TweenCallback_Event : LuaDelegate
	{
		public DG_Tweening_TweenCallback_Event(LuaInterface.LuaFunction func) : base(func)
		{
		}
		public DG_Tweening_TweenCallback_Event(LuaInterface.LuaFunction func, LuaTable self) : base(func, self)
		{
		}
		public void Call()
		{
			func.Call();
		}
		public void CallWithSelf()
		{
			func.BeginPCall();
			func.Push(self);
			func.PCall();
			func.EndPCall();
		}
	}

	/// <summary>
	/// Wrapper for an Action with one AnimationEvent argument. Because there is now an argument to
	/// push, Call also uses the explicit call sequence.
	/// </summary>
	class System_Action_UnityEngine_AnimationEvent_Event : LuaDelegate
	{
		public System_Action_UnityEngine_AnimationEvent_Event(LuaInterface.LuaFunction func) : base(func)
		{
		}
		public System_Action_UnityEngine_AnimationEvent_Event(LuaInterface.LuaFunction func, LuaTable self) : base(func, self)
		{
		}
		public void Call(UnityEngine.AnimationEvent param0)
		{
			func.BeginPCall();
			// Uses the generic PushSealed form, keyed on the argument's static type
			// AnimationEvent.
			func.PushSealed<UnityEngine.AnimationEvent>(param0);
			func.PCall();
			func.EndPCall();
		}
		public void CallWithSelf(UnityEngine.AnimationEvent param0)
		{
			func.BeginPCall();
			func.Push(self);
			// Self goes in before the event, so Lua sees (self, animationEvent).
			func.PushSealed<UnityEngine.AnimationEvent>(param0);
			func.PCall();
			func.EndPCall();
		}
	}

	/// <summary>
	/// Wrapper for an Action with one Texture2D argument. Like the AnimationEvent wrapper, it
	/// pushes the argument with PushSealed.
	/// </summary>
	class System_Action_UnityEngine_Texture2D_Event : LuaDelegate
	{
		public System_Action_UnityEngine_Texture2D_Event(LuaInterface.LuaFunction func) : base(func)
		{
		}
		public System_Action_UnityEngine_Texture2D_Event(LuaInterface.LuaFunction func, LuaTable self) : base(func, self)
		{
		}
		public void Call(UnityEngine.Texture2D param0)
		{
			func.BeginPCall();
			func.PushSealed<UnityEngine.Texture2D>(param0);
			func.PCall();
			func.EndPCall();
		}
		public void CallWithSelf(UnityEngine.Texture2D param0)
		{
			func.BeginPCall();
			func.Push(self);
			func.PushSealed<UnityEngine.Texture2D>(param0);
			func.PCall();
			func.EndPCall();
		}
	}

	/// <summary>
	/// Wrapper for an Action that receives a resource object.
	/// </summary>
	class System_Action_Framework_Resource_Event : LuaDelegate
	{
		public System_Action_Framework_Resource_Event(LuaInterface.LuaFunction func) : base(func)
		{
		}
		public System_Action_Framework_Resource_Event(LuaInterface.LuaFunction func, LuaTable self) : base(func, self)
		{
		}
		public void Call(Framework.Resource param0)
		{
			func.BeginPCall();
			// The resource is pushed with PushObject, unlike the PushSealed calls used for the
			// Unity types above.
			func.PushObject(param0);
			func.PCall();
			func.EndPCall();
		}
		public void CallWithSelf(Framework.Resource param0)
		{
			func.BeginPCall();
			func.Push(self);
			func.PushObject(param0);
			func.PCall();
			func.EndPCall();
		}
	}

	/// <summary>
	/// Wrapper for an Action taking a UnityEngine.Object.
	/// </summary>
	class System_Action_UnityEngine_Object_Event : LuaDelegate
	{
		public System_Action_UnityEngine_Object_Event(LuaInterface.LuaFunction func) : base(func)
		{
		}
		public System_Action_UnityEngine_Object_Event(LuaInterface.LuaFunction func, LuaTable self) : base(func, self)
		{
		}
		public void Call(UnityEngine.Object param0)
		{
			func.BeginPCall();
			// Uses plain Push, so the overload is picked from the UnityEngine.Object parameter
			// type.
			func.Push(param0);
			func.PCall();
			func.EndPCall();
		}
		public void CallWithSelf(UnityEngine.Object param0)
		{
			func.BeginPCall();
			func.Push(self);
			func.Push(param0);
			func.PCall();
			func.EndPCall();
		}
	}

	/// <summary>
	/// Wrapper for the resource-complete handler. Its push sequence is the same as the resource
	/// Action wrapper.
	/// </summary>
	class Framework_ResourceListener_CompleteHandler_Event : LuaDelegate
	{
		public Framework_ResourceListener_CompleteHandler_Event(LuaInterface.LuaFunction func) : base(func)
		{
		}
		public Framework_ResourceListener_CompleteHandler_Event(LuaInterface.LuaFunction func, LuaTable self) : base(func, self)
		{
		}
		public void Call(Framework.Resource param0)
		{
			func.BeginPCall();
			func.PushObject(param0);
			func.PCall();
			func.EndPCall();
		}
		public void CallWithSelf(Framework.Resource param0)
		{
			func.BeginPCall();
			func.Push(self);
			func.PushObject(param0);
			func.PCall();
			func.EndPCall();
		}
	}

	/// <summary>
	/// Wrapper for an Action taking pointer event data and an arbitrary object. It shows pushes
	/// with mixed methods.
	/// </summary>
	class System_Action_UnityEngine_EventSystems_PointerEventData_object_Event : LuaDelegate
	{
		public System_Action_UnityEngine_EventSystems_PointerEventData_object_Event(LuaInterface.LuaFunction func) : base(func)
		{
		}
		public System_Action_UnityEngine_EventSystems_PointerEventData_object_Event(LuaInterface.LuaFunction func, LuaTable self) : base(func, self)
		{
		}
		public void Call(UnityEngine.EventSystems.PointerEventData param0, object param1)
		{
			func.BeginPCall();
			// The event data goes through PushObject.
			func.PushObject(param0);
			// The second argument is typed object, so this Push call resolves to the object
			// overload.
			func.Push(param1);
			func.PCall();
			func.EndPCall();
		}
		public void CallWithSelf(UnityEngine.EventSystems.PointerEventData param0, object param1)
		{
			func.BeginPCall();
			func.Push(self);
			func.PushObject(param0);
			// In the self-bound form, Lua receives three arguments in order: self, the event data,
			// then the object.
			func.Push(param1);
			func.PCall();
			func.EndPCall();
		}
	}
}
