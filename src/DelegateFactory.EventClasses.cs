public partial class DelegateFactory {
    /// <summary>
    /// Lets C# invoke a Lua function with an int and an object. As in most classes here, a call
    /// opens with BeginPCall, pushes the arguments left to right so Lua gets them as its first,
    /// second and later parameters, runs PCall, and closes with EndPCall. The classes differ only
    /// in which values they push, which push overload they use and whether they read a result back.
    /// </summary>
    private class Framework_UILongPressTrigger_LongPressEntry_LongPressHandler_Event : LuaInterface.LuaDelegate {
        /// <summary>
        /// Binds only the Lua function. The base class keeps it in the func field that Call and
        /// CallWithSelf below work through.
        /// </summary>
        public Framework_UILongPressTrigger_LongPressEntry_LongPressHandler_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        /// <summary>
        /// Also hands a Lua table to the base class. CallWithSelf pushes that table ahead of the
        /// arguments, so the function gets it as its first parameter, the way a Lua method called
        /// with a colon gets self.
        /// </summary>
        public Framework_UILongPressTrigger_LongPressEntry_LongPressHandler_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        /// <summary>
        /// param1 has the static type object, so the Push overload is chosen for object at compile
        /// time whatever its runtime type. Call(3, item) gives the Lua function the two values (3,
        /// item).
        /// </summary>
        public void Call(int param0, object param1) {
            // BeginPCall comes first: the pushes that follow belong to the call it opens, and
            // pushing before it would not be tied to this call.
            func.BeginPCall();
            func.Push(param0);
            func.Push(param1);
            // PCall runs the function with every value pushed since BeginPCall. EndPCall then
            // closes the call, so nothing for this call may be pushed or read after it.
            func.PCall();
            func.EndPCall();
        }
        /// <summary>
        /// Same sequence as Call but with the stored table pushed first, so Lua receives three
        /// values in the order self, param0, param1.
        /// </summary>
        public void CallWithSelf(int param0, object param1) {
            func.BeginPCall();
            // The cast to LuaBaseRef makes overload resolution pick the Push taking that base
            // type, instead of any other overload a LuaTable argument might match.
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.Push(param1);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Single-int wrapper: Call(2) invokes the Lua function with 2, and CallWithSelf(2) invokes it
    /// with (self, 2). Nothing is read between PCall and EndPCall, so any value the function
    /// returns is dropped.
    /// </summary>
    private class Framework_UITabGroup_SelectHandlerEntry_SelectHandler_Event : LuaInterface.LuaDelegate {
        public Framework_UITabGroup_SelectHandlerEntry_SelectHandler_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public Framework_UITabGroup_SelectHandlerEntry_SelectHandler_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(int param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(int param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Passes a PointerEventData through PushObject, the general object push, instead of the typed
    /// Push overloads used for ints, bools and strings in the neighbouring wrappers.
    /// </summary>
    private class System_Action_UnityEngine_EventSystems_PointerEventData_Event : LuaInterface.LuaDelegate {
        public System_Action_UnityEngine_EventSystems_PointerEventData_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public System_Action_UnityEngine_EventSystems_PointerEventData_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(UnityEngine.EventSystems.PointerEventData param0) {
            func.BeginPCall();
            func.PushObject(param0);
            func.PCall();
            func.EndPCall();
        }
        /// <summary>
        /// Lua receives self and then the event data object. This is the same order every
        /// CallWithSelf in this class uses: the table, then the arguments in declaration order.
        /// </summary>
        public void CallWithSelf(UnityEngine.EventSystems.PointerEventData param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PushObject(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Takes a RectTransform and two ints, pushed in that order. The RectTransform goes through
    /// PushSealed with its type given as a generic argument, while the ints use plain Push.
    /// </summary>
    private class Framework_CellUpdateDelegate_Event : LuaInterface.LuaDelegate {
        public Framework_CellUpdateDelegate_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public Framework_CellUpdateDelegate_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(UnityEngine.RectTransform param0, int param1, int param2) {
            func.BeginPCall();
            // The generic argument is written explicitly, so this push is bound to RectTransform
            // at compile time and not chosen from the object's runtime type.
            func.PushSealed<UnityEngine.RectTransform>(param0);
            func.Push(param1);
            func.Push(param2);
            func.PCall();
            func.EndPCall();
        }
        /// <summary>
        /// With self the Lua function gets four parameters: self, the RectTransform, param1 and
        /// param2. Swapping the two int pushes would swap their meaning on the Lua side without any
        /// error.
        /// </summary>
        public void CallWithSelf(UnityEngine.RectTransform param0, int param1, int param2) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PushSealed<UnityEngine.RectTransform>(param0);
            func.Push(param1);
            func.Push(param2);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Pushes a RectTransform through PushSealed and then a bool. Call(rt, true) gives Lua (rt,
    /// true), and CallWithSelf adds the table in front of both.
    /// </summary>
    private class Framework_CellSelectDelegate_Event : LuaInterface.LuaDelegate {
        public Framework_CellSelectDelegate_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public Framework_CellSelectDelegate_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(UnityEngine.RectTransform param0, bool param1) {
            func.BeginPCall();
            func.PushSealed<UnityEngine.RectTransform>(param0);
            func.Push(param1);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(UnityEngine.RectTransform param0, bool param1) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PushSealed<UnityEngine.RectTransform>(param0);
            func.Push(param1);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Pushes the same values as the CellUpdate wrapper, a RectTransform and two ints, but the two
    /// classes are independent, so editing one leaves the other as it is.
    /// </summary>
    private class Framework_TreeRootUpdateDelegate_Event : LuaInterface.LuaDelegate {
        public Framework_TreeRootUpdateDelegate_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public Framework_TreeRootUpdateDelegate_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        /// <summary>
        /// The argument order is fixed by the push order: the transform first, then param1, then
        /// param2. The Lua handler must declare its parameters in that order.
        /// </summary>
        public void Call(UnityEngine.RectTransform param0, int param1, int param2) {
            func.BeginPCall();
            func.PushSealed<UnityEngine.RectTransform>(param0);
            func.Push(param1);
            func.Push(param2);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(UnityEngine.RectTransform param0, int param1, int param2) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PushSealed<UnityEngine.RectTransform>(param0);
            func.Push(param1);
            func.Push(param2);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Takes four arguments, a RectTransform and three ints, pushed in declaration order. With self
    /// the Lua function receives five parameters, with the table first.
    /// </summary>
    private class Framework_TreeNodeUpdateDelegate_Event : LuaInterface.LuaDelegate {
        public Framework_TreeNodeUpdateDelegate_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public Framework_TreeNodeUpdateDelegate_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        /// <summary>
        /// Call(rt, 1, 2, 3) leaves rt, 1, 2 and 3 as the function's arguments when PCall runs. No
        /// result is read back.
        /// </summary>
        public void Call(UnityEngine.RectTransform param0, int param1, int param2, int param3) {
            func.BeginPCall();
            func.PushSealed<UnityEngine.RectTransform>(param0);
            func.Push(param1);
            func.Push(param2);
            func.Push(param3);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(UnityEngine.RectTransform param0, int param1, int param2, int param3) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PushSealed<UnityEngine.RectTransform>(param0);
            func.Push(param1);
            func.Push(param2);
            func.Push(param3);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Each float is cast to double before it is pushed, which selects the double overload of Push.
    /// The widening is exact, so 0.1f reaches Lua as 0.100000001490116 and not as 0.1.
    /// </summary>
    private class System_Action_float_float_Event : LuaInterface.LuaDelegate {
        public System_Action_float_float_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public System_Action_float_float_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(float param0, float param1) {
            func.BeginPCall();
            func.Push((double)param0);
            func.Push((double)param1);
            func.PCall();
            func.EndPCall();
        }
        /// <summary>
        /// Same double casts as Call, after self. Lua sees (self, a, b), with both numbers already
        /// widened.
        /// </summary>
        public void CallWithSelf(float param0, float param1) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push((double)param0);
            func.Push((double)param1);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Pushes an AudioSource with PushSealed, as the RectTransform and Camera wrappers do with
    /// their types. No result is read.
    /// </summary>
    private class System_Action_UnityEngine_AudioSource_Event : LuaInterface.LuaDelegate {
        public System_Action_UnityEngine_AudioSource_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public System_Action_UnityEngine_AudioSource_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(UnityEngine.AudioSource param0) {
            func.BeginPCall();
            func.PushSealed<UnityEngine.AudioSource>(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(UnityEngine.AudioSource param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PushSealed<UnityEngine.AudioSource>(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Pushes a string through the string overload of Push. A null string is handed to that
    /// overload unchanged, and what Lua then receives is decided inside Push.
    /// </summary>
    private class System_Action_string_Event : LuaInterface.LuaDelegate {
        public System_Action_string_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public System_Action_string_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(string param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(string param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Pushes a bool and then a string. Call(false, "timeout") gives Lua (false, "timeout"), and
    /// CallWithSelf prefixes the table.
    /// </summary>
    private class Framework_HttpConnCallback_Event : LuaInterface.LuaDelegate {
        public Framework_HttpConnCallback_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public Framework_HttpConnCallback_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(bool param0, string param1) {
            func.BeginPCall();
            func.Push(param0);
            func.Push(param1);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(bool param0, string param1) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.Push(param1);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// An int followed by a bool, each through its own Push overload. Call(4, true) results in the
    /// Lua call f(4, true).
    /// </summary>
    private class System_Action_int_bool_Event : LuaInterface.LuaDelegate {
        public System_Action_int_bool_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public System_Action_int_bool_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(int param0, bool param1) {
            func.BeginPCall();
            func.Push(param0);
            func.Push(param1);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(int param0, bool param1) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.Push(param1);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Single int argument with no result. Apart from the class name, its body is the same as the
    /// TabGroup select wrapper.
    /// </summary>
    private class System_Action_int_Event : LuaInterface.LuaDelegate {
        public System_Action_int_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public System_Action_int_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(int param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(int param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Getter wrapper: it takes no arguments and returns the Lua function's first result. After
    /// PCall the value is read with CheckNumber, and only then is EndPCall run.
    /// </summary>
    private class DG_Tweening_Core_DOGetter_float_Event : LuaInterface.LuaDelegate {
        public DG_Tweening_Core_DOGetter_float_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public DG_Tweening_Core_DOGetter_float_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        /// <summary>
        /// With nothing pushed, Lua calls the function with no arguments. The double from
        /// CheckNumber is narrowed to float, so a result of 0.1 comes back as 0.1f. A result beyond
        /// float range, such as 1e40, becomes infinity under the C# double-to-float conversion.
        /// </summary>
        public float Call() {
            func.BeginPCall();
            func.PCall();
            // The read sits between PCall and EndPCall because EndPCall closes the call; reading
            // after it would no longer read this call's result.
            float a = (float)func.CheckNumber();
            func.EndPCall();
            return a;
        }
        /// <summary>
        /// Only self is pushed, so the Lua function sees a single parameter. Its return value is
        /// read and narrowed exactly as in Call.
        /// </summary>
        public float CallWithSelf() {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PCall();
            float a = (float)func.CheckNumber();
            func.EndPCall();
            return a;
        }
    }
    /// <summary>
    /// Setter counterpart of the float getter. It pushes the single float widened to double and
    /// ignores anything the Lua function returns.
    /// </summary>
    private class DG_Tweening_Core_DOSetter_float_Event : LuaInterface.LuaDelegate {
        public DG_Tweening_Core_DOSetter_float_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public DG_Tweening_Core_DOSetter_float_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(float param0) {
            func.BeginPCall();
            func.Push((double)param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(float param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push((double)param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// CheckNumber already gives a double, so unlike the float and int getters no cast is applied
    /// to the result.
    /// </summary>
    private class DG_Tweening_Core_DOGetter_double_Event : LuaInterface.LuaDelegate {
        public DG_Tweening_Core_DOGetter_double_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public DG_Tweening_Core_DOGetter_double_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public double Call() {
            func.BeginPCall();
            func.PCall();
            double a = func.CheckNumber();
            func.EndPCall();
            return a;
        }
        public double CallWithSelf() {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PCall();
            double a = func.CheckNumber();
            func.EndPCall();
            return a;
        }
    }
    /// <summary>
    /// The double goes straight to Push with no widening step. Lua receives it exactly as passed.
    /// </summary>
    private class DG_Tweening_Core_DOSetter_double_Event : LuaInterface.LuaDelegate {
        public DG_Tweening_Core_DOSetter_double_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public DG_Tweening_Core_DOSetter_double_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(double param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(double param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Casts CheckNumber's double to int, which truncates toward zero: 2.9 becomes 2 and -2.9
    /// becomes -2.
    /// </summary>
    private class DG_Tweening_Core_DOGetter_int_Event : LuaInterface.LuaDelegate {
        public DG_Tweening_Core_DOGetter_int_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public DG_Tweening_Core_DOGetter_int_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public int Call() {
            func.BeginPCall();
            func.PCall();
            // A result outside int range, such as 3e9, has no specified int value under an
            // unchecked C# conversion, so the returned number is not a clamped or wrapped value.
            int a = (int)func.CheckNumber();
            func.EndPCall();
            return a;
        }
        public int CallWithSelf() {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PCall();
            int a = (int)func.CheckNumber();
            func.EndPCall();
            return a;
        }
    }
    /// <summary>
    /// Pushes the int through its own Push overload, with no cast to double on the way in.
    /// </summary>
    private class DG_Tweening_Core_DOSetter_int_Event : LuaInterface.LuaDelegate {
        public DG_Tweening_Core_DOSetter_int_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public DG_Tweening_Core_DOSetter_int_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(int param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(int param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Reads the result through a double, as the int getter does, and truncates toward zero: 7.8
    /// gives 7. A negative result such as -1 is outside uint range, and an unchecked conversion
    /// then gives an unspecified value rather than a defined 4294967295.
    /// </summary>
    private class DG_Tweening_Core_DOGetter_uint_Event : LuaInterface.LuaDelegate {
        public DG_Tweening_Core_DOGetter_uint_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public DG_Tweening_Core_DOGetter_uint_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public uint Call() {
            func.BeginPCall();
            func.PCall();
            uint a = (uint)func.CheckNumber();
            func.EndPCall();
            return a;
        }
        public uint CallWithSelf() {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PCall();
            uint a = (uint)func.CheckNumber();
            func.EndPCall();
            return a;
        }
    }
    /// <summary>
    /// Pushes the uint with its own Push overload rather than casting it to double first.
    /// </summary>
    private class DG_Tweening_Core_DOSetter_uint_Event : LuaInterface.LuaDelegate {
        public DG_Tweening_Core_DOSetter_uint_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public DG_Tweening_Core_DOSetter_uint_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(uint param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(uint param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Reads the result with CheckLong instead of casting CheckNumber, so this code does not send
    /// the value through a double. A double holds every integer exactly only up to 2^53
    /// (9007199254740992).
    /// </summary>
    private class DG_Tweening_Core_DOGetter_long_Event : LuaInterface.LuaDelegate {
        public DG_Tweening_Core_DOGetter_long_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public DG_Tweening_Core_DOGetter_long_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public long Call() {
            func.BeginPCall();
            func.PCall();
            // Like the other getters, the value is taken before EndPCall closes the call.
            long a = func.CheckLong();
            func.EndPCall();
            return a;
        }
        public long CallWithSelf() {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PCall();
            long a = func.CheckLong();
            func.EndPCall();
            return a;
        }
    }
    /// <summary>
    /// Pushes the long through its own overload, so the 64-bit value is not cast to double here.
    /// </summary>
    private class DG_Tweening_Core_DOSetter_long_Event : LuaInterface.LuaDelegate {
        public DG_Tweening_Core_DOSetter_long_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public DG_Tweening_Core_DOSetter_long_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(long param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(long param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Uses CheckULong for the result, keeping the read separate from the double path in this code.
    /// This matters for values above 2^53, up to 18446744073709551615.
    /// </summary>
    private class DG_Tweening_Core_DOGetter_ulong_Event : LuaInterface.LuaDelegate {
        public DG_Tweening_Core_DOGetter_ulong_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public DG_Tweening_Core_DOGetter_ulong_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public ulong Call() {
            func.BeginPCall();
            func.PCall();
            ulong a = func.CheckULong();
            func.EndPCall();
            return a;
        }
        public ulong CallWithSelf() {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PCall();
            ulong a = func.CheckULong();
            func.EndPCall();
            return a;
        }
    }
    /// <summary>
    /// Pushes the ulong with its dedicated overload. No value comes back.
    /// </summary>
    private class DG_Tweening_Core_DOSetter_ulong_Event : LuaInterface.LuaDelegate {
        public DG_Tweening_Core_DOSetter_ulong_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public DG_Tweening_Core_DOSetter_ulong_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(ulong param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(ulong param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// CheckString reads the function's first result as a string. As in every getter here, the read
    /// happens after PCall and before EndPCall.
    /// </summary>
    private class DG_Tweening_Core_DOGetter_string_Event : LuaInterface.LuaDelegate {
        public DG_Tweening_Core_DOGetter_string_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public DG_Tweening_Core_DOGetter_string_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public string Call() {
            func.BeginPCall();
            func.PCall();
            string a = func.CheckString();
            func.EndPCall();
            return a;
        }
        public string CallWithSelf() {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PCall();
            string a = func.CheckString();
            func.EndPCall();
            return a;
        }
    }
    /// <summary>
    /// Pushes one string and drops any result. Apart from the class name, it matches the
    /// System.Action&lt;string&gt; wrapper.
    /// </summary>
    private class DG_Tweening_Core_DOSetter_string_Event : LuaInterface.LuaDelegate {
        public DG_Tweening_Core_DOSetter_string_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public DG_Tweening_Core_DOSetter_string_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(string param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(string param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// CheckVector2 turns the first Lua result into a Vector2. Vector2 is a struct returned by
    /// value, so the caller's copy is independent of anything on the Lua side.
    /// </summary>
    private class DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event : LuaInterface.LuaDelegate {
        public DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public UnityEngine.Vector2 Call() {
            func.BeginPCall();
            func.PCall();
            UnityEngine.Vector2 a = func.CheckVector2();
            func.EndPCall();
            return a;
        }
        public UnityEngine.Vector2 CallWithSelf() {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PCall();
            UnityEngine.Vector2 a = func.CheckVector2();
            func.EndPCall();
            return a;
        }
    }
    /// <summary>
    /// Pushes the Vector2 through a Push overload chosen for that struct type, and ignores any Lua
    /// result.
    /// </summary>
    private class DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event : LuaInterface.LuaDelegate {
        public DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(UnityEngine.Vector2 param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(UnityEngine.Vector2 param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Same pattern as the Vector2 getter, with CheckVector3 reading the first result before
    /// EndPCall.
    /// </summary>
    private class DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event : LuaInterface.LuaDelegate {
        public DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public UnityEngine.Vector3 Call() {
            func.BeginPCall();
            func.PCall();
            UnityEngine.Vector3 a = func.CheckVector3();
            func.EndPCall();
            return a;
        }
        public UnityEngine.Vector3 CallWithSelf() {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PCall();
            UnityEngine.Vector3 a = func.CheckVector3();
            func.EndPCall();
            return a;
        }
    }
    /// <summary>
    /// Pushes one Vector3 and nothing else, so the Lua setter receives exactly one parameter (two
    /// with self).
    /// </summary>
    private class DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event : LuaInterface.LuaDelegate {
        public DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(UnityEngine.Vector3 param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(UnityEngine.Vector3 param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Reads a Vector4 with CheckVector4. The struct is returned by value to the caller.
    /// </summary>
    private class DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event : LuaInterface.LuaDelegate {
        public DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public UnityEngine.Vector4 Call() {
            func.BeginPCall();
            func.PCall();
            UnityEngine.Vector4 a = func.CheckVector4();
            func.EndPCall();
            return a;
        }
        public UnityEngine.Vector4 CallWithSelf() {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PCall();
            UnityEngine.Vector4 a = func.CheckVector4();
            func.EndPCall();
            return a;
        }
    }
    /// <summary>
    /// Pushes a Vector4 through its Push overload. No result is read.
    /// </summary>
    private class DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event : LuaInterface.LuaDelegate {
        public DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(UnityEngine.Vector4 param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(UnityEngine.Vector4 param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// The getter reads its result with CheckQuaternion, right after PCall.
    /// </summary>
    private class DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event : LuaInterface.LuaDelegate {
        public DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public UnityEngine.Quaternion Call() {
            func.BeginPCall();
            func.PCall();
            UnityEngine.Quaternion a = func.CheckQuaternion();
            func.EndPCall();
            return a;
        }
        public UnityEngine.Quaternion CallWithSelf() {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PCall();
            UnityEngine.Quaternion a = func.CheckQuaternion();
            func.EndPCall();
            return a;
        }
    }
    /// <summary>
    /// Pushes a Quaternion through Push. With CallWithSelf the Lua function sees (self, rotation).
    /// </summary>
    private class DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event : LuaInterface.LuaDelegate {
        public DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(UnityEngine.Quaternion param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(UnityEngine.Quaternion param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Reads a Color with CheckColor. Like every getter, it returns only the first result the Lua
    /// function gives.
    /// </summary>
    private class DG_Tweening_Core_DOGetter_UnityEngine_Color_Event : LuaInterface.LuaDelegate {
        public DG_Tweening_Core_DOGetter_UnityEngine_Color_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public DG_Tweening_Core_DOGetter_UnityEngine_Color_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public UnityEngine.Color Call() {
            func.BeginPCall();
            func.PCall();
            UnityEngine.Color a = func.CheckColor();
            func.EndPCall();
            return a;
        }
        public UnityEngine.Color CallWithSelf() {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PCall();
            UnityEngine.Color a = func.CheckColor();
            func.EndPCall();
            return a;
        }
    }
    /// <summary>
    /// Pushes a Color through its Push overload. The Lua function's return value is discarded.
    /// </summary>
    private class DG_Tweening_Core_DOSetter_UnityEngine_Color_Event : LuaInterface.LuaDelegate {
        public DG_Tweening_Core_DOSetter_UnityEngine_Color_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public DG_Tweening_Core_DOSetter_UnityEngine_Color_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(UnityEngine.Color param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(UnityEngine.Color param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Reads the result with CheckObject given typeof(Rect) and unboxes it. Rect is a struct, so if
    /// CheckObject returned null the unboxing cast would throw NullReferenceException instead of
    /// returning a default Rect.
    /// </summary>
    private class DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event : LuaInterface.LuaDelegate {
        public DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public UnityEngine.Rect Call() {
            func.BeginPCall();
            func.PCall();
            // The cast here is an unboxing conversion, so it also throws InvalidCastException when
            // the boxed value is not exactly a Rect.
            UnityEngine.Rect a = (UnityEngine.Rect)func.CheckObject(typeof(UnityEngine.Rect));
            func.EndPCall();
            return a;
        }
        public UnityEngine.Rect CallWithSelf() {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PCall();
            UnityEngine.Rect a = (UnityEngine.Rect)func.CheckObject(typeof(UnityEngine.Rect));
            func.EndPCall();
            return a;
        }
    }
    /// <summary>
    /// Pushes through PushValue&lt;Rect&gt;, the generic value-type push, instead of Push or
    /// PushObject.
    /// </summary>
    private class DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event : LuaInterface.LuaDelegate {
        public DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(UnityEngine.Rect param0) {
            func.BeginPCall();
            func.PushValue<UnityEngine.Rect>(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(UnityEngine.Rect param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PushValue<UnityEngine.Rect>(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    private partial class DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event : LuaInterface.LuaDelegate {
        /// <summary>
        /// This class is declared in two partial parts. C# merges them into one type, so the Call
        /// and CallWithSelf in the second part use the func and self set up by these constructors.
        /// </summary>
        public DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
    }
    private partial class DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event {
        /// <summary>
        /// RectOffset is a class, so the cast after CheckObject is a reference cast. A null from
        /// CheckObject comes back as null, unlike the Rect getter, where unboxing null throws.
        /// </summary>
        public UnityEngine.RectOffset Call() {
            func.BeginPCall();
            func.PCall();
            UnityEngine.RectOffset a = (UnityEngine.RectOffset)func.CheckObject(typeof(UnityEngine.RectOffset));
            func.EndPCall();
            return a;
        }
        public UnityEngine.RectOffset CallWithSelf() {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PCall();
            UnityEngine.RectOffset a = (UnityEngine.RectOffset)func.CheckObject(typeof(UnityEngine.RectOffset));
            func.EndPCall();
            return a;
        }
    }
    /// <summary>
    /// Pushes the RectOffset with PushObject, the same general object path the getter's CheckObject
    /// pairs with.
    /// </summary>
    private class DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event : LuaInterface.LuaDelegate {
        public DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(UnityEngine.RectOffset param0) {
            func.BeginPCall();
            func.PushObject(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(UnityEngine.RectOffset param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PushObject(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Takes a single RectTransform, pushed with PushSealed, and returns nothing.
    /// </summary>
    private class UnityEngine_RectTransform_ReapplyDrivenProperties_Event : LuaInterface.LuaDelegate {
        public UnityEngine_RectTransform_ReapplyDrivenProperties_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public UnityEngine_RectTransform_ReapplyDrivenProperties_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(UnityEngine.RectTransform param0) {
            func.BeginPCall();
            func.PushSealed<UnityEngine.RectTransform>(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(UnityEngine.RectTransform param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PushSealed<UnityEngine.RectTransform>(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Pushes the Camera with PushSealed&lt;Camera&gt;. CallWithSelf gives Lua (self, camera).
    /// </summary>
    private class UnityEngine_Camera_CameraCallback_Event : LuaInterface.LuaDelegate {
        public UnityEngine_Camera_CameraCallback_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public UnityEngine_Camera_CameraCallback_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(UnityEngine.Camera param0) {
            func.BeginPCall();
            func.PushSealed<UnityEngine.Camera>(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(UnityEngine.Camera param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PushSealed<UnityEngine.Camera>(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Pushes a string, a bool and a string in that order. Call("a", true, "b") gives the Lua
    /// function exactly those three values in that order.
    /// </summary>
    private class UnityEngine_Application_AdvertisingIdentifierCallback_Event : LuaInterface.LuaDelegate {
        public UnityEngine_Application_AdvertisingIdentifierCallback_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public UnityEngine_Application_AdvertisingIdentifierCallback_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(string param0, bool param1, string param2) {
            func.BeginPCall();
            func.Push(param0);
            func.Push(param1);
            func.Push(param2);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(string param0, bool param1, string param2) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.Push(param1);
            func.Push(param2);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Parameterless wrapper. Call forwards straight to func.Call() instead of the BeginPCall,
    /// PCall, EndPCall sequence, since it has nothing to push.
    /// </summary>
    private class UnityEngine_Application_LowMemoryCallback_Event : LuaInterface.LuaDelegate {
        public UnityEngine_Application_LowMemoryCallback_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public UnityEngine_Application_LowMemoryCallback_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call() {
            func.Call();
        }
        /// <summary>
        /// CallWithSelf cannot use the shortcut in Call, because the table has to be pushed between
        /// BeginPCall and PCall.
        /// </summary>
        public void CallWithSelf() {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Pushes two strings and then a UnityEngine.LogType. The enum goes through whichever Push
    /// overload matches its static type.
    /// </summary>
    private class UnityEngine_Application_LogCallback_Event : LuaInterface.LuaDelegate {
        public UnityEngine_Application_LogCallback_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public UnityEngine_Application_LogCallback_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(string param0, string param1, UnityEngine.LogType param2) {
            func.BeginPCall();
            func.Push(param0);
            func.Push(param1);
            func.Push(param2);
            func.PCall();
            func.EndPCall();
        }
        /// <summary>
        /// Lua receives four values: self, the two strings, then the log type.
        /// </summary>
        public void CallWithSelf(string param0, string param1, UnityEngine.LogType param2) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.Push(param1);
            func.Push(param2);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Single bool argument and no result. Call(false) invokes the function with false.
    /// </summary>
    private class System_Action_bool_Event : LuaInterface.LuaDelegate {
        public System_Action_bool_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public System_Action_bool_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(bool param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(bool param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Returns the function's first result as a bool through CheckBoolean, which is read before
    /// EndPCall. No arguments are pushed in Call.
    /// </summary>
    private class System_Func_bool_Event : LuaInterface.LuaDelegate {
        public System_Func_bool_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public System_Func_bool_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public bool Call() {
            func.BeginPCall();
            func.PCall();
            bool a = func.CheckBoolean();
            func.EndPCall();
            return a;
        }
        public bool CallWithSelf() {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PCall();
            bool a = func.CheckBoolean();
            func.EndPCall();
            return a;
        }
    }
    /// <summary>
    /// Hands the whole float[] to Push in a single push. This code does not copy or loop over the
    /// elements.
    /// </summary>
    private class UnityEngine_AudioClip_PCMReaderCallback_Event : LuaInterface.LuaDelegate {
        public UnityEngine_AudioClip_PCMReaderCallback_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public UnityEngine_AudioClip_PCMReaderCallback_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(float[] param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(float[] param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Single int argument pushed with Push(int). Lua receives it unchanged and returns nothing to
    /// C#.
    /// </summary>
    private class UnityEngine_AudioClip_PCMSetPositionCallback_Event : LuaInterface.LuaDelegate {
        public UnityEngine_AudioClip_PCMSetPositionCallback_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public UnityEngine_AudioClip_PCMSetPositionCallback_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(int param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(int param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Pushes the AsyncOperation with PushObject. CallWithSelf gives Lua (self, operation).
    /// </summary>
    private class System_Action_UnityEngine_AsyncOperation_Event : LuaInterface.LuaDelegate {
        public System_Action_UnityEngine_AsyncOperation_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public System_Action_UnityEngine_AsyncOperation_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(UnityEngine.AsyncOperation param0) {
            func.BeginPCall();
            func.PushObject(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(UnityEngine.AsyncOperation param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PushObject(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Same structure as the low-memory wrapper: Call uses func.Call() because there are no
    /// arguments, and CallWithSelf runs the full sequence to push the table.
    /// </summary>
    private class UnityEngine_Canvas_WillRenderCanvases_Event : LuaInterface.LuaDelegate {
        public UnityEngine_Canvas_WillRenderCanvases_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public UnityEngine_Canvas_WillRenderCanvases_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call() {
            func.Call();
        }
        public void CallWithSelf() {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Takes a string, an int and a char, and returns a char built from the Lua result.
    /// </summary>
    private class UnityEngine_UI_InputField_OnValidateInput_Event : LuaInterface.LuaDelegate {
        public UnityEngine_UI_InputField_OnValidateInput_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public UnityEngine_UI_InputField_OnValidateInput_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public char Call(string param0, int param1, char param2) {
            func.BeginPCall();
            func.Push(param0);
            func.Push(param1);
            func.Push(param2);
            func.PCall();
            // The double from CheckNumber is truncated to a char code, so a result of 65 and a
            // result of 65.7 both give 'A'.
            char a = (char)func.CheckNumber();
            func.EndPCall();
            return a;
        }
        /// <summary>
        /// Pushes self and then the same three values as Call, and converts the result in the same
        /// way.
        /// </summary>
        public char CallWithSelf(string param0, int param1, char param2) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.Push(param1);
            func.Push(param2);
            func.PCall();
            char a = (char)func.CheckNumber();
            func.EndPCall();
            return a;
        }
    }
    /// <summary>
    /// Pushes the TrackEntry with PushObject and reads no result.
    /// </summary>
    private class Spine_AnimationState_TrackEntryDelegate_Event : LuaInterface.LuaDelegate {
        public Spine_AnimationState_TrackEntryDelegate_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public Spine_AnimationState_TrackEntryDelegate_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(Spine.TrackEntry param0) {
            func.BeginPCall();
            func.PushObject(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(Spine.TrackEntry param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PushObject(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Both arguments go through PushObject, the track entry first and then the event.
    /// </summary>
    private class Spine_AnimationState_TrackEntryEventDelegate_Event : LuaInterface.LuaDelegate {
        public Spine_AnimationState_TrackEntryEventDelegate_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public Spine_AnimationState_TrackEntryEventDelegate_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(Spine.TrackEntry param0, Spine.Event param1) {
            func.BeginPCall();
            func.PushObject(param0);
            func.PushObject(param1);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(Spine.TrackEntry param0, Spine.Event param1) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PushObject(param0);
            func.PushObject(param1);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Uses plain Push for the SkeletonRenderer, unlike the Spine wrappers around it that use
    /// PushObject. The overload is chosen from the parameter's static type.
    /// </summary>
    private class Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate_Event : LuaInterface.LuaDelegate {
        public Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(Spine.Unity.SkeletonRenderer param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(Spine.Unity.SkeletonRenderer param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Passes MeshGeneratorBuffers through the generic PushValue&lt;T&gt;, the same path the Rect
    /// setter uses.
    /// </summary>
    private class Spine_Unity_MeshGeneratorDelegate_Event : LuaInterface.LuaDelegate {
        public Spine_Unity_MeshGeneratorDelegate_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public Spine_Unity_MeshGeneratorDelegate_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(Spine.Unity.MeshGeneratorBuffers param0) {
            func.BeginPCall();
            func.PushValue<Spine.Unity.MeshGeneratorBuffers>(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(Spine.Unity.MeshGeneratorBuffers param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PushValue<Spine.Unity.MeshGeneratorBuffers>(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Pushes the instruction with PushObject. With self, Lua sees (self, instruction).
    /// </summary>
    private class Spine_Unity_SkeletonRenderer_InstructionDelegate_Event : LuaInterface.LuaDelegate {
        public Spine_Unity_SkeletonRenderer_InstructionDelegate_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public Spine_Unity_SkeletonRenderer_InstructionDelegate_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(Spine.Unity.SkeletonRendererInstruction param0) {
            func.BeginPCall();
            func.PushObject(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(Spine.Unity.SkeletonRendererInstruction param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PushObject(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// The parameter's type is ISkeletonAnimation, and it goes through PushObject whatever class
    /// implements it.
    /// </summary>
    private class Spine_Unity_UpdateBonesDelegate_Event : LuaInterface.LuaDelegate {
        public Spine_Unity_UpdateBonesDelegate_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public Spine_Unity_UpdateBonesDelegate_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(Spine.Unity.ISkeletonAnimation param0) {
            func.BeginPCall();
            func.PushObject(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(Spine.Unity.ISkeletonAnimation param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PushObject(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Pushes three strings in declaration order. Call("x", "y", "z") gives Lua ("x", "y", "z").
    /// </summary>
    private class System_Action_string_string_string_Event : LuaInterface.LuaDelegate {
        public System_Action_string_string_string_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public System_Action_string_string_string_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(string param0, string param1, string param2) {
            func.BeginPCall();
            func.Push(param0);
            func.Push(param1);
            func.Push(param2);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(string param0, string param1, string param2) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.Push(param1);
            func.Push(param2);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Pushes a single Vector2, as the DOSetter&lt;Vector2&gt; wrapper does, and returns nothing.
    /// </summary>
    private class VirtualJoystick_JoystickHandlerEntry_JoystickHandler_Event : LuaInterface.LuaDelegate {
        public VirtualJoystick_JoystickHandlerEntry_JoystickHandler_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public VirtualJoystick_JoystickHandlerEntry_JoystickHandler_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(UnityEngine.Vector2 param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(UnityEngine.Vector2 param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Pushes the Collider with plain Push, the overload picked from its static type.
    /// </summary>
    private class System_Action_UnityEngine_Collider_Event : LuaInterface.LuaDelegate {
        public System_Action_UnityEngine_Collider_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public System_Action_UnityEngine_Collider_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(UnityEngine.Collider param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(UnityEngine.Collider param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Pushes three floats, each widened to double, and an AnimationCurve with PushObject, then
    /// returns a float narrowed from CheckNumber.
    /// </summary>
    private class AMTween_EasingFunction_Event : LuaInterface.LuaDelegate {
        public AMTween_EasingFunction_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public AMTween_EasingFunction_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        /// <summary>
        /// For example, Call(0.5f, 0f, 10f, curve) pushes 0.5, 0.0, 10.0 and the curve. A Lua
        /// result of 5 is returned as 5f.
        /// </summary>
        public float Call(float param0, float param1, float param2, UnityEngine.AnimationCurve param3) {
            func.BeginPCall();
            func.Push((double)param0);
            func.Push((double)param1);
            func.Push((double)param2);
            func.PushObject(param3);
            func.PCall();
            float a = (float)func.CheckNumber();
            func.EndPCall();
            return a;
        }
        /// <summary>
        /// Same pushes with self first, so the Lua function sees five parameters. The result is
        /// read before EndPCall.
        /// </summary>
        public float CallWithSelf(float param0, float param1, float param2, UnityEngine.AnimationCurve param3) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push((double)param0);
            func.Push((double)param1);
            func.Push((double)param2);
            func.PushObject(param3);
            func.PCall();
            float a = (float)func.CheckNumber();
            func.EndPCall();
            return a;
        }
    }
    /// <summary>
    /// Has the same shape as the first long-press wrapper, an int then an object, but it is a
    /// separate class and changes to one do not reach the other.
    /// </summary>
    private class Framework_UILongPressTriggerEx_LongPressEntry_LongPressHandler_Event : LuaInterface.LuaDelegate {
        public Framework_UILongPressTriggerEx_LongPressEntry_LongPressHandler_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public Framework_UILongPressTriggerEx_LongPressEntry_LongPressHandler_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(int param0, object param1) {
            func.BeginPCall();
            func.Push(param0);
            func.Push(param1);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(int param0, object param1) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.Push(param1);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Pushes the UITweenBase with plain Push and ignores any result.
    /// </summary>
    private class OnUITweenFinish_Event : LuaInterface.LuaDelegate {
        public OnUITweenFinish_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public OnUITweenFinish_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(UITweenBase param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(UITweenBase param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Pushes a UITableview and a uint, then reads the first result with CheckVector2 before
    /// EndPCall.
    /// </summary>
    private class TableCellSizeForIndex_Event : LuaInterface.LuaDelegate {
        public TableCellSizeForIndex_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public TableCellSizeForIndex_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        /// <summary>
        /// Call(view, 3) invokes f(view, 3). The Vector2 the function returns is handed back by
        /// value.
        /// </summary>
        public UnityEngine.Vector2 Call(UITableview param0, uint param1) {
            func.BeginPCall();
            func.Push(param0);
            func.Push(param1);
            func.PCall();
            UnityEngine.Vector2 a = func.CheckVector2();
            func.EndPCall();
            return a;
        }
        public UnityEngine.Vector2 CallWithSelf(UITableview param0, uint param1) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.Push(param1);
            func.PCall();
            UnityEngine.Vector2 a = func.CheckVector2();
            func.EndPCall();
            return a;
        }
    }
    /// <summary>
    /// Pushes the table view and a uint, then reads the result with
    /// CheckObject(typeof(UITableviewCell)) and casts it to UITableviewCell.
    /// </summary>
    private class TableCellAtIndex_Event : LuaInterface.LuaDelegate {
        public TableCellAtIndex_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public TableCellAtIndex_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        /// <summary>
        /// The object read from Lua is cast right after PCall, so it is taken before EndPCall ends
        /// the call.
        /// </summary>
        public UITableviewCell Call(UITableview param0, uint param1) {
            func.BeginPCall();
            func.Push(param0);
            func.Push(param1);
            func.PCall();
            UITableviewCell a = (UITableviewCell)func.CheckObject(typeof(UITableviewCell));
            func.EndPCall();
            return a;
        }
        public UITableviewCell CallWithSelf(UITableview param0, uint param1) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.Push(param1);
            func.PCall();
            UITableviewCell a = (UITableviewCell)func.CheckObject(typeof(UITableviewCell));
            func.EndPCall();
            return a;
        }
    }
    /// <summary>
    /// Returns a uint by truncating CheckNumber's double: 12 gives 12, and 3.5 gives 3.
    /// </summary>
    private class NumberCellsInTableview_Event : LuaInterface.LuaDelegate {
        public NumberCellsInTableview_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public NumberCellsInTableview_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public uint Call(UITableview param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            // A negative or fractional count is not rejected here. The truncating cast is the only
            // conversion applied.
            uint a = (uint)func.CheckNumber();
            func.EndPCall();
            return a;
        }
        public uint CallWithSelf(UITableview param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.PCall();
            uint a = (uint)func.CheckNumber();
            func.EndPCall();
            return a;
        }
    }
    /// <summary>
    /// Pushes the table view and the cell in that order, with no result.
    /// </summary>
    private class UpdateCell_Event : LuaInterface.LuaDelegate {
        public UpdateCell_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public UpdateCell_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(UITableview param0, UITableviewCell param1) {
            func.BeginPCall();
            func.Push(param0);
            func.Push(param1);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(UITableview param0, UITableviewCell param1) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.Push(param1);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Pushes a UITableview and two uints, then returns the Lua function's first result as a bool
    /// from CheckBoolean.
    /// </summary>
    private class TableCellWillInsert_Event : LuaInterface.LuaDelegate {
        public TableCellWillInsert_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public TableCellWillInsert_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public bool Call(UITableview param0, uint param1, uint param2) {
            func.BeginPCall();
            func.Push(param0);
            func.Push(param1);
            func.Push(param2);
            func.PCall();
            bool a = func.CheckBoolean();
            func.EndPCall();
            return a;
        }
        public bool CallWithSelf(UITableview param0, uint param1, uint param2) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.Push(param1);
            func.Push(param2);
            func.PCall();
            bool a = func.CheckBoolean();
            func.EndPCall();
            return a;
        }
    }
    /// <summary>
    /// Takes a UITableview and one uint and returns a bool from CheckBoolean. It has one fewer
    /// argument than the insert wrapper.
    /// </summary>
    private class TableCellWillRemove_Event : LuaInterface.LuaDelegate {
        public TableCellWillRemove_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public TableCellWillRemove_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public bool Call(UITableview param0, uint param1) {
            func.BeginPCall();
            func.Push(param0);
            func.Push(param1);
            func.PCall();
            bool a = func.CheckBoolean();
            func.EndPCall();
            return a;
        }
        public bool CallWithSelf(UITableview param0, uint param1) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.Push(param1);
            func.PCall();
            bool a = func.CheckBoolean();
            func.EndPCall();
            return a;
        }
    }
    /// <summary>
    /// Single UITableview argument pushed with Push. Nothing is read back.
    /// </summary>
    private class ReloadTableviewFinishCallback_Event : LuaInterface.LuaDelegate {
        public ReloadTableviewFinishCallback_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public ReloadTableviewFinishCallback_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(UITableview param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(UITableview param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Same body as the reload-finish wrapper: one UITableview argument and no result.
    /// </summary>
    private class OnSetOffsetSpringFinish_Event : LuaInterface.LuaDelegate {
        public OnSetOffsetSpringFinish_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public OnSetOffsetSpringFinish_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(UITableview param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(UITableview param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Pushes the GameObject with PushSealed&lt;GameObject&gt; and the PointerEventData with
    /// PushObject, in that order.
    /// </summary>
    private class System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_PointerEventData_Event : LuaInterface.LuaDelegate {
        public System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_PointerEventData_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_PointerEventData_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(UnityEngine.GameObject param0, UnityEngine.EventSystems.PointerEventData param1) {
            func.BeginPCall();
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.PushObject(param1);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(UnityEngine.GameObject param0, UnityEngine.EventSystems.PointerEventData param1) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.PushObject(param1);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Same pair of pushes as the pointer wrapper, but the second argument has the type
    /// BaseEventData.
    /// </summary>
    private class System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_BaseEventData_Event : LuaInterface.LuaDelegate {
        public System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_BaseEventData_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_BaseEventData_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(UnityEngine.GameObject param0, UnityEngine.EventSystems.BaseEventData param1) {
            func.BeginPCall();
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.PushObject(param1);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(UnityEngine.GameObject param0, UnityEngine.EventSystems.BaseEventData param1) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.PushObject(param1);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Pushes a GameObject through PushSealed and an AxisEventData through PushObject.
    /// </summary>
    private class System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_AxisEventData_Event : LuaInterface.LuaDelegate {
        public System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_AxisEventData_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public System_Action_UnityEngine_GameObject_UnityEngine_EventSystems_AxisEventData_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(UnityEngine.GameObject param0, UnityEngine.EventSystems.AxisEventData param1) {
            func.BeginPCall();
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.PushObject(param1);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(UnityEngine.GameObject param0, UnityEngine.EventSystems.AxisEventData param1) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.PushObject(param1);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Pushes a GameObject through PushSealed, then a bool through Push. Call(go, false) gives Lua
    /// (go, false).
    /// </summary>
    private class System_Action_UnityEngine_GameObject_bool_Event : LuaInterface.LuaDelegate {
        public System_Action_UnityEngine_GameObject_bool_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public System_Action_UnityEngine_GameObject_bool_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(UnityEngine.GameObject param0, bool param1) {
            func.BeginPCall();
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.Push(param1);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(UnityEngine.GameObject param0, bool param1) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.Push(param1);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Pushes a GameObject and then a string. CallWithSelf gives Lua (self, go, text).
    /// </summary>
    private class System_Action_UnityEngine_GameObject_string_Event : LuaInterface.LuaDelegate {
        public System_Action_UnityEngine_GameObject_string_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public System_Action_UnityEngine_GameObject_string_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public void Call(UnityEngine.GameObject param0, string param1) {
            func.BeginPCall();
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.Push(param1);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(UnityEngine.GameObject param0, string param1) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.Push(param1);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Pushes one string and returns the function's first result as a bool from CheckBoolean.
    /// </summary>
    private class System_Predicate_string_Event : LuaInterface.LuaDelegate {
        public System_Predicate_string_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public System_Predicate_string_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public bool Call(string param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            bool a = func.CheckBoolean();
            func.EndPCall();
            return a;
        }
        public bool CallWithSelf(string param0) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.PCall();
            bool a = func.CheckBoolean();
            func.EndPCall();
            return a;
        }
    }
    /// <summary>
    /// Pushes two strings and returns an int by truncating CheckNumber toward zero.
    /// </summary>
    private class System_Comparison_string_Event : LuaInterface.LuaDelegate {
        public System_Comparison_string_Event(LuaInterface.LuaFunction func) : base(func) {
        }
        public System_Comparison_string_Event(LuaInterface.LuaFunction func, LuaInterface.LuaTable self) : base(func, self) {
        }
        public int Call(string param0, string param1) {
            func.BeginPCall();
            func.Push(param0);
            func.Push(param1);
            func.PCall();
            // Because of the truncation, a Lua result of -0.5 becomes 0, so it reads as equal
            // rather than less. Results of -1, 0 or 1 pass through unchanged.
            int a = (int)func.CheckNumber();
            func.EndPCall();
            return a;
        }
        public int CallWithSelf(string param0, string param1) {
            func.BeginPCall();
            func.Push((LuaInterface.LuaBaseRef)self);
            func.Push(param0);
            func.Push(param1);
            func.PCall();
            int a = (int)func.CheckNumber();
            func.EndPCall();
            return a;
        }
    }
}
