public partial class DelegateFactory
{
    /// <summary>
    /// Asks TypeChecker.CheckDelegateType whether the Lua value at stack index pos fits
    /// System.Action&lt;UnityEngine.AudioSource&gt; and returns that answer unchanged; this file
    /// performs no check of its own.
    /// </summary>
    private bool Check_System_Action_UnityEngine_AudioSource(System.IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.AudioSource>), L, pos); }
    /// <summary>
    /// Hands the delegate to ToLua.Push for the Lua state L without wrapping or converting it here,
    /// so how it appears on the Lua side is decided entirely by ToLua.Push.
    /// </summary>
    private void Push_System_Action_UnityEngine_AudioSource(System.IntPtr L, System.Action<UnityEngine.AudioSource> o){ LuaInterface.ToLua.Push(L, o); }
    /// <summary>
    /// Builds a System.Action&lt;string&gt; from a Lua function. There are three outcomes, tried in
    /// order: a no-op when func is null, a delegate bound to Call when flag is false, and one bound
    /// to CallWithSelf when flag is true. Every factory below repeats this same shape for its own
    /// delegate type.
    /// </summary>
    public System.Action<string> System_Action_string(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        // The null test comes before flag is read, so System_Action_string(null, someTable, true)
        // still returns the no-op delegate, and both flag and self are ignored.
        if (func == null)
        {
            // Returns an empty body instead of null, so a caller can invoke the result without a
            // null check; the string argument is accepted and dropped.
            System.Action<string> ret = delegate(string param0){
                };
            return ret;
        }
        else if (false == flag)
        {
            // With flag false only func reaches the event object, so any self passed in is dropped
            // on this branch.
            DelegateFactory.System_Action_string_Event target = new DelegateFactory.System_Action_string_Event(func);
            // Binding the instance method Call makes the new target object the delegate's Target,
            // so that object lives as long as the delegate does.
            System.Action<string> d = target.Call;
            // d.Method is the reflection MethodInfo of the bound Call, which can only be read
            // after the delegate exists; that is why this assignment comes after binding and not
            // before it.
            target.method = d.Method;
            return d;
        }
        else
        {
            // With flag true both func and self go into the event object's constructor, and the
            // delegate is then bound to CallWithSelf instead of Call.
            DelegateFactory.System_Action_string_Event target = new DelegateFactory.System_Action_string_Event(func,self);
            // The only difference from the flag-false branch is which instance method gets bound;
            // the constructor call above also differs in taking self.
            System.Action<string> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    /// <summary>
    /// Type test for System.Action&lt;string&gt; at stack position pos; the whole decision belongs
    /// to TypeChecker.CheckDelegateType.
    /// </summary>
    private bool Check_System_Action_string(System.IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(System.Action<string>), L, pos); }
    /// <summary>
    /// Forwards an Action&lt;string&gt; to ToLua.Push for state L without doing anything else.
    /// </summary>
    private void Push_System_Action_string(System.IntPtr L, System.Action<string> o){ LuaInterface.ToLua.Push(L, o); }
    /// <summary>
    /// Factory for Framework.HttpConnCallback, whose signature, shown by the no-op below, takes a
    /// bool and then a string and returns nothing; the branch order matches the
    /// Action&lt;string&gt; factory above.
    /// </summary>
    public Framework.HttpConnCallback Framework_HttpConnCallback(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        // A null func wins over flag here too, so no event object is created for it.
        if (func == null)
        {
            // The fallback takes (bool, string) and does nothing, so invoking it with (false, any
            // text) has no effect and cannot throw a NullReferenceException.
            Framework.HttpConnCallback ret = delegate(bool param0, string param1){
                };
            return ret;
        }
        else if (false == flag)
        {
            // Plain mode wraps only func; the Call method bound next must match HttpConnCallback's
            // (bool, string) signature for the binding to compile.
            DelegateFactory.Framework_HttpConnCallback_Event target = new DelegateFactory.Framework_HttpConnCallback_Event(func);
            Framework.HttpConnCallback d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            // Self mode hands the table to the event object as well; each call of this factory
            // makes a new target, so two calls with the same func give two separate target
            // objects.
            DelegateFactory.Framework_HttpConnCallback_Event target = new DelegateFactory.Framework_HttpConnCallback_Event(func,self);
            Framework.HttpConnCallback d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    /// <summary>
    /// Delegate type check for Framework.HttpConnCallback at index pos, delegated entirely to
    /// TypeChecker.
    /// </summary>
    private bool Check_Framework_HttpConnCallback(System.IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(Framework.HttpConnCallback), L, pos); }
    /// <summary>
    /// Pushes an HttpConnCallback onto L through ToLua.Push.
    /// </summary>
    private void Push_Framework_HttpConnCallback(System.IntPtr L, Framework.HttpConnCallback o){ LuaInterface.ToLua.Push(L, o); }
    /// <summary>
    /// Factory for System.Action&lt;int,bool&gt;, following the same order: null fallback, then the
    /// flag-false branch, then the flag-true branch.
    /// </summary>
    public System.Action<int,bool> System_Action_int_bool(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The fallback accepts (int, bool) and ignores both, so for example (3, true) has no
            // effect.
            System.Action<int,bool> ret = delegate(int param0, bool param1){
                };
            return ret;
        }
        else if (false == flag)
        {
            // Flag false: only func goes into the event object, and Call is bound next.
            DelegateFactory.System_Action_int_bool_Event target = new DelegateFactory.System_Action_int_bool_Event(func);
            System.Action<int,bool> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            // Flag true: func and self both go into the event object, and CallWithSelf is bound
            // next.
            DelegateFactory.System_Action_int_bool_Event target = new DelegateFactory.System_Action_int_bool_Event(func,self);
            System.Action<int,bool> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    /// <summary>
    /// Checks the Lua value at pos against System.Action&lt;int,bool&gt; through
    /// TypeChecker.CheckDelegateType.
    /// </summary>
    private bool Check_System_Action_int_bool(System.IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(System.Action<int,bool>), L, pos); }
    /// <summary>
    /// Forwards an Action&lt;int,bool&gt; to ToLua.Push for state L.
    /// </summary>
    private void Push_System_Action_int_bool(System.IntPtr L, System.Action<int,bool> o){ LuaInterface.ToLua.Push(L, o); }
    /// <summary>
    /// Factory for System.Action&lt;int&gt;, with the same three-way choice as the factories above.
    /// </summary>
    public System.Action<int> System_Action_int(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // No-op for a null func; an argument such as 42 is accepted and discarded.
            System.Action<int> ret = delegate(int param0){
                };
            return ret;
        }
        else if (false == flag)
        {
            // Plain mode: wraps func alone and leaves self unused.
            DelegateFactory.System_Action_int_Event target = new DelegateFactory.System_Action_int_Event(func);
            System.Action<int> d = target.Call;
            // The MethodInfo of the bound Call is copied onto the target after the delegate has
            // been created.
            target.method = d.Method;
            return d;
        }
        else
        {
            // Self mode: the table is stored alongside func in the event object.
            DelegateFactory.System_Action_int_Event target = new DelegateFactory.System_Action_int_Event(func,self);
            System.Action<int> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    /// <summary>
    /// Type check for System.Action&lt;int&gt;, with the decision made by
    /// TypeChecker.CheckDelegateType.
    /// </summary>
    private bool Check_System_Action_int(System.IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(System.Action<int>), L, pos); }
    /// <summary>
    /// Pushes an Action&lt;int&gt; onto L through ToLua.Push.
    /// </summary>
    private void Push_System_Action_int(System.IntPtr L, System.Action<int> o){ LuaInterface.ToLua.Push(L, o); }
    /// <summary>
    /// DOTween getter factory for float. Unlike the Action factories, the delegate returns a value,
    /// so the null fallback must produce a number rather than do nothing.
    /// </summary>
    public DG.Tweening.Core.DOGetter<float> DG_Tweening_Core_DOGetter_float(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The fallback getter takes no arguments and always returns default(float), which is
            // 0f, whatever self or flag are.
            DG.Tweening.Core.DOGetter<float> ret = delegate(){
		    	return default(float);
                };
            return ret;
        }
        else if (false == flag)
        {
            // Flag false: the value a tween reads comes from the bound Call on this event object.
            DelegateFactory.DG_Tweening_Core_DOGetter_float_Event target = new DelegateFactory.DG_Tweening_Core_DOGetter_float_Event(func);
            DG.Tweening.Core.DOGetter<float> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            // Flag true: the getter is bound to CallWithSelf, with self kept in the event object.
            DelegateFactory.DG_Tweening_Core_DOGetter_float_Event target = new DelegateFactory.DG_Tweening_Core_DOGetter_float_Event(func,self);
            DG.Tweening.Core.DOGetter<float> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    /// <summary>
    /// Type check for DOGetter&lt;float&gt; at stack index pos.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_float(System.IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<float>), L, pos); }
    /// <summary>
    /// Forwards a float getter to ToLua.Push.
    /// </summary>
    private void Push_DG_Tweening_Core_DOGetter_float(System.IntPtr L, DG.Tweening.Core.DOGetter<float> o){ LuaInterface.ToLua.Push(L, o); }
    /// <summary>
    /// DOTween setter factory for float; its fallback takes one float and returns nothing.
    /// </summary>
    public DG.Tweening.Core.DOSetter<float> DG_Tweening_Core_DOSetter_float(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The no-op setter discards the value it is given, for example 0.5f, so nothing
            // outside it changes.
            DG.Tweening.Core.DOSetter<float> ret = delegate(float param0){
                };
            return ret;
        }
        else if (false == flag)
        {
            // Flag false: each value passed to the setter goes to Call on a target that holds only
            // func.
            DelegateFactory.DG_Tweening_Core_DOSetter_float_Event target = new DelegateFactory.DG_Tweening_Core_DOSetter_float_Event(func);
            DG.Tweening.Core.DOSetter<float> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            // Flag true: the setter is bound to CallWithSelf on a target built from func and self.
            DelegateFactory.DG_Tweening_Core_DOSetter_float_Event target = new DelegateFactory.DG_Tweening_Core_DOSetter_float_Event(func,self);
            DG.Tweening.Core.DOSetter<float> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    /// <summary>
    /// Checks for DOSetter&lt;float&gt; through TypeChecker.CheckDelegateType.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_float(System.IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<float>), L, pos); }
    /// <summary>
    /// Pushes a float setter through ToLua.Push.
    /// </summary>
    private void Push_DG_Tweening_Core_DOSetter_float(System.IntPtr L, DG.Tweening.Core.DOSetter<float> o){ LuaInterface.ToLua.Push(L, o); }
    /// <summary>
    /// Getter factory for double, with the same structure as the float getter.
    /// </summary>
    public DG.Tweening.Core.DOGetter<double> DG_Tweening_Core_DOGetter_double(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The null fallback returns default(double), which is 0.0.
            DG.Tweening.Core.DOGetter<double> ret = delegate(){
		    	return default(double);
                };
            return ret;
        }
        else if (false == flag)
        {
            // Plain-mode target for the double getter, built from func only.
            DelegateFactory.DG_Tweening_Core_DOGetter_double_Event target = new DelegateFactory.DG_Tweening_Core_DOGetter_double_Event(func);
            DG.Tweening.Core.DOGetter<double> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            // Self-mode target for the double getter, built from func and self.
            DelegateFactory.DG_Tweening_Core_DOGetter_double_Event target = new DelegateFactory.DG_Tweening_Core_DOGetter_double_Event(func,self);
            DG.Tweening.Core.DOGetter<double> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    /// <summary>
    /// Type check for DOGetter&lt;double&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_double(System.IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<double>), L, pos); }
    /// <summary>
    /// Forwards a double getter to ToLua.Push.
    /// </summary>
    private void Push_DG_Tweening_Core_DOGetter_double(System.IntPtr L, DG.Tweening.Core.DOGetter<double> o){ LuaInterface.ToLua.Push(L, o); }
    /// <summary>
    /// Setter factory for double.
    /// </summary>
    public DG.Tweening.Core.DOSetter<double> DG_Tweening_Core_DOSetter_double(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Ignores the double it receives when no Lua function was given.
            DG.Tweening.Core.DOSetter<double> ret = delegate(double param0){
                };
            return ret;
        }
        else if (false == flag)
        {
            // Flag false: Call is bound on a target built from func only.
            DelegateFactory.DG_Tweening_Core_DOSetter_double_Event target = new DelegateFactory.DG_Tweening_Core_DOSetter_double_Event(func);
            DG.Tweening.Core.DOSetter<double> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            // Flag true: CallWithSelf is bound on a target built from func and self.
            DelegateFactory.DG_Tweening_Core_DOSetter_double_Event target = new DelegateFactory.DG_Tweening_Core_DOSetter_double_Event(func,self);
            DG.Tweening.Core.DOSetter<double> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    /// <summary>
    /// Type check for DOSetter&lt;double&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_double(System.IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<double>), L, pos); }
    /// <summary>
    /// Pushes a double setter onto L.
    /// </summary>
    private void Push_DG_Tweening_Core_DOSetter_double(System.IntPtr L, DG.Tweening.Core.DOSetter<double> o){ LuaInterface.ToLua.Push(L, o); }
    /// <summary>
    /// Getter factory for int.
    /// </summary>
    public DG.Tweening.Core.DOGetter<int> DG_Tweening_Core_DOGetter_int(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The fallback returns default(int), which is 0.
            DG.Tweening.Core.DOGetter<int> ret = delegate(){
		    	return default(int);
                };
            return ret;
        }
        else if (false == flag)
        {
            // Flag false: Call is bound on a target built from func alone.
            DelegateFactory.DG_Tweening_Core_DOGetter_int_Event target = new DelegateFactory.DG_Tweening_Core_DOGetter_int_Event(func);
            DG.Tweening.Core.DOGetter<int> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            // Flag true: CallWithSelf is bound and self is carried along in the target.
            DelegateFactory.DG_Tweening_Core_DOGetter_int_Event target = new DelegateFactory.DG_Tweening_Core_DOGetter_int_Event(func,self);
            DG.Tweening.Core.DOGetter<int> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    /// <summary>
    /// Type check for DOGetter&lt;int&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_int(System.IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<int>), L, pos); }
    /// <summary>
    /// Forwards an int getter to ToLua.Push.
    /// </summary>
    private void Push_DG_Tweening_Core_DOGetter_int(System.IntPtr L, DG.Tweening.Core.DOGetter<int> o){ LuaInterface.ToLua.Push(L, o); }
    /// <summary>
    /// Setter factory for int.
    /// </summary>
    public DG.Tweening.Core.DOSetter<int> DG_Tweening_Core_DOSetter_int(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Discards the int argument when func is null.
            DG.Tweening.Core.DOSetter<int> ret = delegate(int param0){
                };
            return ret;
        }
        else if (false == flag)
        {
            // Plain-mode target for the int setter.
            DelegateFactory.DG_Tweening_Core_DOSetter_int_Event target = new DelegateFactory.DG_Tweening_Core_DOSetter_int_Event(func);
            DG.Tweening.Core.DOSetter<int> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            // Self-mode target for the int setter.
            DelegateFactory.DG_Tweening_Core_DOSetter_int_Event target = new DelegateFactory.DG_Tweening_Core_DOSetter_int_Event(func,self);
            DG.Tweening.Core.DOSetter<int> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    /// <summary>
    /// Type check for DOSetter&lt;int&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_int(System.IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<int>), L, pos); }
    /// <summary>
    /// Pushes an int setter onto L.
    /// </summary>
    private void Push_DG_Tweening_Core_DOSetter_int(System.IntPtr L, DG.Tweening.Core.DOSetter<int> o){ LuaInterface.ToLua.Push(L, o); }
    /// <summary>
    /// Getter factory for uint.
    /// </summary>
    public DG.Tweening.Core.DOGetter<uint> DG_Tweening_Core_DOGetter_uint(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The fallback returns default(uint), which is 0u.
            DG.Tweening.Core.DOGetter<uint> ret = delegate(){
		    	return default(uint);
                };
            return ret;
        }
        else if (false == flag)
        {
            // Flag false: Call is bound on a target built from func only.
            DelegateFactory.DG_Tweening_Core_DOGetter_uint_Event target = new DelegateFactory.DG_Tweening_Core_DOGetter_uint_Event(func);
            DG.Tweening.Core.DOGetter<uint> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            // Flag true: CallWithSelf is bound on a target built from func and self.
            DelegateFactory.DG_Tweening_Core_DOGetter_uint_Event target = new DelegateFactory.DG_Tweening_Core_DOGetter_uint_Event(func,self);
            DG.Tweening.Core.DOGetter<uint> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    /// <summary>
    /// Type check for DOGetter&lt;uint&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_uint(System.IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<uint>), L, pos); }
    /// <summary>
    /// Forwards a uint getter to ToLua.Push.
    /// </summary>
    private void Push_DG_Tweening_Core_DOGetter_uint(System.IntPtr L, DG.Tweening.Core.DOGetter<uint> o){ LuaInterface.ToLua.Push(L, o); }
    /// <summary>
    /// Setter factory for uint.
    /// </summary>
    public DG.Tweening.Core.DOSetter<uint> DG_Tweening_Core_DOSetter_uint(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Ignores the uint value when there is no Lua function.
            DG.Tweening.Core.DOSetter<uint> ret = delegate(uint param0){
                };
            return ret;
        }
        else if (false == flag)
        {
            // Plain-mode target for the uint setter.
            DelegateFactory.DG_Tweening_Core_DOSetter_uint_Event target = new DelegateFactory.DG_Tweening_Core_DOSetter_uint_Event(func);
            DG.Tweening.Core.DOSetter<uint> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            // Self-mode target for the uint setter.
            DelegateFactory.DG_Tweening_Core_DOSetter_uint_Event target = new DelegateFactory.DG_Tweening_Core_DOSetter_uint_Event(func,self);
            DG.Tweening.Core.DOSetter<uint> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    /// <summary>
    /// Type check for DOSetter&lt;uint&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_uint(System.IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<uint>), L, pos); }
    /// <summary>
    /// Pushes a uint setter onto L.
    /// </summary>
    private void Push_DG_Tweening_Core_DOSetter_uint(System.IntPtr L, DG.Tweening.Core.DOSetter<uint> o){ LuaInterface.ToLua.Push(L, o); }
    /// <summary>
    /// Getter factory for long.
    /// </summary>
    public DG.Tweening.Core.DOGetter<long> DG_Tweening_Core_DOGetter_long(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The fallback returns default(long), which is 0L.
            DG.Tweening.Core.DOGetter<long> ret = delegate(){
		    	return default(long);
                };
            return ret;
        }
        else if (false == flag)
        {
            // Flag false: Call is bound on a target built from func alone.
            DelegateFactory.DG_Tweening_Core_DOGetter_long_Event target = new DelegateFactory.DG_Tweening_Core_DOGetter_long_Event(func);
            DG.Tweening.Core.DOGetter<long> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            // Flag true: CallWithSelf is bound on a target that also holds self.
            DelegateFactory.DG_Tweening_Core_DOGetter_long_Event target = new DelegateFactory.DG_Tweening_Core_DOGetter_long_Event(func,self);
            DG.Tweening.Core.DOGetter<long> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    /// <summary>
    /// Type check for DOGetter&lt;long&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_long(System.IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<long>), L, pos); }
    /// <summary>
    /// Forwards a long getter to ToLua.Push.
    /// </summary>
    private void Push_DG_Tweening_Core_DOGetter_long(System.IntPtr L, DG.Tweening.Core.DOGetter<long> o){ LuaInterface.ToLua.Push(L, o); }
    /// <summary>
    /// Setter factory for long.
    /// </summary>
    public DG.Tweening.Core.DOSetter<long> DG_Tweening_Core_DOSetter_long(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Discards the long argument when func is null.
            DG.Tweening.Core.DOSetter<long> ret = delegate(long param0){
                };
            return ret;
        }
        else if (false == flag)
        {
            // Plain-mode target for the long setter.
            DelegateFactory.DG_Tweening_Core_DOSetter_long_Event target = new DelegateFactory.DG_Tweening_Core_DOSetter_long_Event(func);
            DG.Tweening.Core.DOSetter<long> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            // Self-mode target for the long setter.
            DelegateFactory.DG_Tweening_Core_DOSetter_long_Event target = new DelegateFactory.DG_Tweening_Core_DOSetter_long_Event(func,self);
            DG.Tweening.Core.DOSetter<long> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    /// <summary>
    /// Type check for DOSetter&lt;long&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_long(System.IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<long>), L, pos); }
    /// <summary>
    /// Pushes a long setter onto L.
    /// </summary>
    private void Push_DG_Tweening_Core_DOSetter_long(System.IntPtr L, DG.Tweening.Core.DOSetter<long> o){ LuaInterface.ToLua.Push(L, o); }
    /// <summary>
    /// Getter factory for ulong.
    /// </summary>
    public DG.Tweening.Core.DOGetter<ulong> DG_Tweening_Core_DOGetter_ulong(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The fallback returns default(ulong), which is 0UL.
            DG.Tweening.Core.DOGetter<ulong> ret = delegate(){
		    	return default(ulong);
                };
            return ret;
        }
        else if (false == flag)
        {
            // Flag false: Call is bound on a target built from func only.
            DelegateFactory.DG_Tweening_Core_DOGetter_ulong_Event target = new DelegateFactory.DG_Tweening_Core_DOGetter_ulong_Event(func);
            DG.Tweening.Core.DOGetter<ulong> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            // Flag true: CallWithSelf is bound with self stored in the target.
            DelegateFactory.DG_Tweening_Core_DOGetter_ulong_Event target = new DelegateFactory.DG_Tweening_Core_DOGetter_ulong_Event(func,self);
            DG.Tweening.Core.DOGetter<ulong> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    /// <summary>
    /// Type check for DOGetter&lt;ulong&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_ulong(System.IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<ulong>), L, pos); }
    /// <summary>
    /// Forwards a ulong getter to ToLua.Push.
    /// </summary>
    private void Push_DG_Tweening_Core_DOGetter_ulong(System.IntPtr L, DG.Tweening.Core.DOGetter<ulong> o){ LuaInterface.ToLua.Push(L, o); }
    /// <summary>
    /// Setter factory for ulong.
    /// </summary>
    public DG.Tweening.Core.DOSetter<ulong> DG_Tweening_Core_DOSetter_ulong(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Ignores the ulong value when no Lua function was given.
            DG.Tweening.Core.DOSetter<ulong> ret = delegate(ulong param0){
                };
            return ret;
        }
        else if (false == flag)
        {
            // Plain-mode target for the ulong setter.
            DelegateFactory.DG_Tweening_Core_DOSetter_ulong_Event target = new DelegateFactory.DG_Tweening_Core_DOSetter_ulong_Event(func);
            DG.Tweening.Core.DOSetter<ulong> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            // Self-mode target for the ulong setter.
            DelegateFactory.DG_Tweening_Core_DOSetter_ulong_Event target = new DelegateFactory.DG_Tweening_Core_DOSetter_ulong_Event(func,self);
            DG.Tweening.Core.DOSetter<ulong> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    /// <summary>
    /// Type check for DOSetter&lt;ulong&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_ulong(System.IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<ulong>), L, pos); }
    /// <summary>
    /// Pushes a ulong setter onto L.
    /// </summary>
    private void Push_DG_Tweening_Core_DOSetter_ulong(System.IntPtr L, DG.Tweening.Core.DOSetter<ulong> o){ LuaInterface.ToLua.Push(L, o); }
    /// <summary>
    /// Getter factory for string. This is the first getter here whose fallback is a reference value
    /// rather than a number.
    /// </summary>
    public DG.Tweening.Core.DOGetter<string> DG_Tweening_Core_DOGetter_string(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Because string is a reference type, the fallback returns null, so code reading this
            // getter must allow for a null result.
            DG.Tweening.Core.DOGetter<string> ret = delegate(){
		    	return default(string);
                };
            return ret;
        }
        else if (false == flag)
        {
            // Flag false: Call is bound on a target built from func alone.
            DelegateFactory.DG_Tweening_Core_DOGetter_string_Event target = new DelegateFactory.DG_Tweening_Core_DOGetter_string_Event(func);
            DG.Tweening.Core.DOGetter<string> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            // Flag true: CallWithSelf is bound on a target built from func and self.
            DelegateFactory.DG_Tweening_Core_DOGetter_string_Event target = new DelegateFactory.DG_Tweening_Core_DOGetter_string_Event(func,self);
            DG.Tweening.Core.DOGetter<string> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    /// <summary>
    /// Type check for DOGetter&lt;string&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_string(System.IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<string>), L, pos); }
    /// <summary>
    /// Forwards a string getter to ToLua.Push.
    /// </summary>
    private void Push_DG_Tweening_Core_DOGetter_string(System.IntPtr L, DG.Tweening.Core.DOGetter<string> o){ LuaInterface.ToLua.Push(L, o); }
    /// <summary>
    /// Setter factory for string.
    /// </summary>
    public DG.Tweening.Core.DOSetter<string> DG_Tweening_Core_DOSetter_string(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Discards the string it receives, null included.
            DG.Tweening.Core.DOSetter<string> ret = delegate(string param0){
                };
            return ret;
        }
        else if (false == flag)
        {
            // Plain-mode target for the string setter.
            DelegateFactory.DG_Tweening_Core_DOSetter_string_Event target = new DelegateFactory.DG_Tweening_Core_DOSetter_string_Event(func);
            DG.Tweening.Core.DOSetter<string> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            // Self-mode target for the string setter.
            DelegateFactory.DG_Tweening_Core_DOSetter_string_Event target = new DelegateFactory.DG_Tweening_Core_DOSetter_string_Event(func,self);
            DG.Tweening.Core.DOSetter<string> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    /// <summary>
    /// Type check for DOSetter&lt;string&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_string(System.IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<string>), L, pos); }
    /// <summary>
    /// Pushes a string setter onto L.
    /// </summary>
    private void Push_DG_Tweening_Core_DOSetter_string(System.IntPtr L, DG.Tweening.Core.DOSetter<string> o){ LuaInterface.ToLua.Push(L, o); }
    /// <summary>
    /// Getter factory for UnityEngine.Vector2, a struct, so the fallback returns a value rather
    /// than null.
    /// </summary>
    public DG.Tweening.Core.DOGetter<UnityEngine.Vector2> DG_Tweening_Core_DOGetter_UnityEngine_Vector2(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The fallback returns default(Vector2), the zero vector (0, 0).
            DG.Tweening.Core.DOGetter<UnityEngine.Vector2> ret = delegate(){
		    	return default(UnityEngine.Vector2);
                };
            return ret;
        }
        else if (false == flag)
        {
            // Flag false: Call is bound on a target built from func only.
            DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event target = new DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event(func);
            DG.Tweening.Core.DOGetter<UnityEngine.Vector2> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            // Flag true: CallWithSelf is bound on a target built from func and self.
            DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event target = new DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event(func,self);
            DG.Tweening.Core.DOGetter<UnityEngine.Vector2> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    /// <summary>
    /// Type check for DOGetter&lt;Vector2&gt; at index pos.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_Vector2(System.IntPtr L, int pos) { return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Vector2>), L, pos); }
    /// <summary>
    /// Forwards a Vector2 getter to ToLua.Push.
    /// </summary>
    private void Push_DG_Tweening_Core_DOGetter_UnityEngine_Vector2(System.IntPtr L, DG.Tweening.Core.DOGetter<UnityEngine.Vector2> o){ LuaInterface.ToLua.Push(L, o); }
    /// <summary>
    /// Setter factory for Vector2, the last factory in this part of the class, built the same way
    /// as the others.
    /// </summary>
    public DG.Tweening.Core.DOSetter<UnityEngine.Vector2> DG_Tweening_Core_DOSetter_UnityEngine_Vector2(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Ignores the Vector2 it receives when func is null.
            DG.Tweening.Core.DOSetter<UnityEngine.Vector2> ret = delegate(UnityEngine.Vector2 param0){
                };
            return ret;
        }
        else if (false == flag)
        {
            // Plain-mode target for the Vector2 setter; self is not used.
            DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event target = new DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event(func);
            DG.Tweening.Core.DOSetter<UnityEngine.Vector2> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            // Self-mode target for the Vector2 setter, with self stored next to func.
            DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event target = new DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event(func,self);
            DG.Tweening.Core.DOSetter<UnityEngine.Vector2> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
}
