/*
 * Turns Lua functions into typed .NET delegates for DOTween getters and setters, Unity engine
 * callbacks, Spine animation callbacks and handler types from VirtualJoystick, AMTween and
 * Framework, and gives most of these delegate types a matching check and push helper for the Lua
 * stack. Every factory takes a LuaFunction, a LuaTable and a flag. A null function yields an inert
 * stub. Otherwise the factory builds a per-type _Event wrapper, binds the delegate to the
 * wrapper's Call or CallWithSelf, and writes the bound MethodInfo back into the wrapper. No state
 * is shared between methods; each non-null call creates its own wrapper.
 */
using System;
using LuaInterface;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening.Core; 
using System.Reflection.Emit;
using UnityEngine.Events;
using Object = UnityEngine.Object;

public partial class DelegateFactory
{

    /// <summary>
    /// Answers whether the Lua value at stack index pos can serve as a DOSetter&lt;Vector2&gt;. The
    /// answer comes entirely from TypeChecker.CheckDelegateType, which gets the closed generic
    /// type, the state pointer L and pos unchanged.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_Vector2(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Vector2>), L, pos);
    }
    /// <summary>
    /// Puts a DOSetter&lt;Vector2&gt; onto the Lua stack of state L.
    /// </summary>
    private void Push_DG_Tweening_Core_DOSetter_UnityEngine_Vector2(System.IntPtr L, DG.Tweening.Core.DOSetter<UnityEngine.Vector2> o)
    {
        // The upcast to Delegate makes the compiler bind the ToLua.Push overload that takes a
        // Delegate, whatever other overloads exist for the concrete delegate type.
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Builds a DOGetter&lt;Vector3&gt; from a Lua function, with three outcomes. A null func gives
    /// a stub. A false flag binds the wrapper's Call and drops self. A true flag binds CallWithSelf
    /// and keeps self in the wrapper. Two calls with the same func give two distinct wrapper
    /// objects and two distinct delegates.
    /// </summary>
    public DG.Tweening.Core.DOGetter<UnityEngine.Vector3> DG_Tweening_Core_DOGetter_UnityEngine_Vector3(LuaFunction func, LuaTable self, bool flag)
    {
        // The null case returns before any wrapper is built, so callers get a callable delegate,
        // never a null reference.
        if (func == null)
        {
            DG.Tweening.Core.DOGetter<UnityEngine.Vector3> objFunc =  () =>
            {
                // default(Vector3) is (0, 0, 0), so a tween reading through this stub sees the
                // origin on every read.
                UnityEngine.Vector3 ret =  default(UnityEngine.Vector3);
                return ret;
            };

            return objFunc;
        }
        // With flag false the self argument is never read, even when it is non-null.
        if (!flag)
        {
            // The wrapper is created before the delegate because the delegate needs the wrapper's
            // instance method Call as its target.
            DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event(func);
            // Constructing the delegate from target.Call captures target, so the wrapper lives at
            // least as long as the returned delegate is reachable.
            DG.Tweening.Core.DOGetter<UnityEngine.Vector3> result = new DG.Tweening.Core.DOGetter<UnityEngine.Vector3>(target.Call);
            // result.Method is the MethodInfo of target.Call. It exists only once the delegate has
            // been built, which is why it is stored into the wrapper after construction rather
            // than passed to the constructor.
            target.method = result.Method;
            return result;
        }
        else
        {
            // self goes into the wrapper here; this method does not test it for null, so a null
            // table with flag true still takes this branch.
            DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event(func, self);
            // Binding CallWithSelf instead of Call is the only difference between the two branches
            // apart from the constructor argument.
            DG.Tweening.Core.DOGetter<UnityEngine.Vector3> result = new DG.Tweening.Core.DOGetter<UnityEngine.Vector3>(target.CallWithSelf);
            // Same write-back as the flag-false branch, now recording CallWithSelf's MethodInfo.
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for DOGetter&lt;Vector3&gt;. It returns whatever TypeChecker reports for the
    /// value at pos, and has no side effects of its own.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_Vector3(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Vector3>), L, pos);
    }
    /// <summary>
    /// Push helper for DOGetter&lt;Vector3&gt;. Because of the Delegate cast, a null o reaches
    /// ToLua.Push as a null Delegate.
    /// </summary>
    private void Push_DG_Tweening_Core_DOGetter_UnityEngine_Vector3(System.IntPtr L, DG.Tweening.Core.DOGetter<UnityEngine.Vector3> o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Factory for DOSetter&lt;Vector3&gt;. It follows the same null, flag-false and flag-true
    /// paths as the getter factories, but the delegate returns nothing.
    /// </summary>
    public DG.Tweening.Core.DOSetter<UnityEngine.Vector3> DG_Tweening_Core_DOSetter_UnityEngine_Vector3(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The stub setter discards its Vector3 argument, so a tween driving it changes no
            // state.
            DG.Tweening.Core.DOSetter<UnityEngine.Vector3> objFunc =  (UnityEngine.Vector3 parameter1) =>
            {
                return;
            };

            return objFunc;
        }
        // flag picks which wrapper constructor and which wrapper method are used; the delegate
        // type is the same in both branches.
        if (!flag)
        {
            DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event(func);
            DG.Tweening.Core.DOSetter<UnityEngine.Vector3> result = new DG.Tweening.Core.DOSetter<UnityEngine.Vector3>(target.Call);
            // The write-back must follow the delegate construction on the line above; swapping the
            // two lines would not compile, since result would not yet exist.
            target.method = result.Method;
            return result;
        }
        else
        {
            // Two-argument constructor: the wrapper holds both func and self for later calls
            // through CallWithSelf.
            DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event(func, self);
            DG.Tweening.Core.DOSetter<UnityEngine.Vector3> result = new DG.Tweening.Core.DOSetter<UnityEngine.Vector3>(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for DOSetter&lt;Vector3&gt;, answered by TypeChecker.CheckDelegateType with this
    /// exact closed generic type.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_Vector3(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Vector3>), L, pos);
    }
    /// <summary>
    /// Pushes a DOSetter&lt;Vector3&gt; through the Delegate overload of ToLua.Push.
    /// </summary>
    private void Push_DG_Tweening_Core_DOSetter_UnityEngine_Vector3(System.IntPtr L, DG.Tweening.Core.DOSetter<UnityEngine.Vector3> o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Factory for DOGetter&lt;Vector4&gt;. Its structure is identical to the Vector3 getter; only
    /// the value type differs.
    /// </summary>
    public DG.Tweening.Core.DOGetter<UnityEngine.Vector4> DG_Tweening_Core_DOGetter_UnityEngine_Vector4(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            DG.Tweening.Core.DOGetter<UnityEngine.Vector4> objFunc =  () =>
            {
                // default(Vector4) is (0, 0, 0, 0); the stub returns that on every call.
                UnityEngine.Vector4 ret =  default(UnityEngine.Vector4);
                return ret;
            };

            return objFunc;
        }
        // The flag-false path ignores self and builds the single-argument wrapper.
        if (!flag)
        {
            // The wrapper is built before the delegate so that the delegate can target the
            // wrapper's instance method.
            DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event(func);
            DG.Tweening.Core.DOGetter<UnityEngine.Vector4> result = new DG.Tweening.Core.DOGetter<UnityEngine.Vector4>(target.Call);
            // Records the delegate's MethodInfo in the wrapper once the delegate exists.
            target.method = result.Method;
            return result;
        }
        else
        {
            // The flag-true path keeps self with func inside the wrapper.
            DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event(func, self);
            DG.Tweening.Core.DOGetter<UnityEngine.Vector4> result = new DG.Tweening.Core.DOGetter<UnityEngine.Vector4>(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Checks whether the value at pos fits DOGetter&lt;Vector4&gt;. It does not inspect the stack
    /// itself, only forwards L and pos.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_Vector4(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Vector4>), L, pos);
    }
    /// <summary>
    /// Push helper for DOGetter&lt;Vector4&gt;.
    /// </summary>
    private void Push_DG_Tweening_Core_DOGetter_UnityEngine_Vector4(System.IntPtr L, DG.Tweening.Core.DOGetter<UnityEngine.Vector4> o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Factory for DOSetter&lt;Vector4&gt;. It shares the null, flag-false and flag-true paths of
    /// the other DOSetter factories.
    /// </summary>
    public DG.Tweening.Core.DOSetter<UnityEngine.Vector4> DG_Tweening_Core_DOSetter_UnityEngine_Vector4(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The stub accepts any Vector4 and returns at once, so the setter has no effect.
            DG.Tweening.Core.DOSetter<UnityEngine.Vector4> objFunc =  (UnityEngine.Vector4 parameter1) =>
            {
                return;
            };

            return objFunc;
        }
        if (!flag)
        {
            // Single-argument wrapper: only func is stored, since this branch runs only when flag
            // is false.
            DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event(func);
            DG.Tweening.Core.DOSetter<UnityEngine.Vector4> result = new DG.Tweening.Core.DOSetter<UnityEngine.Vector4>(target.Call);
            // Same post-construction write-back of result.Method as every other factory in this
            // class.
            target.method = result.Method;
            return result;
        }
        else
        {
            // Two-argument wrapper with self; the delegate below binds CallWithSelf.
            DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event(func, self);
            DG.Tweening.Core.DOSetter<UnityEngine.Vector4> result = new DG.Tweening.Core.DOSetter<UnityEngine.Vector4>(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for DOSetter&lt;Vector4&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_Vector4(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Vector4>), L, pos);
    }
    /// <summary>
    /// Push helper for DOSetter&lt;Vector4&gt;; the cast fixes the overload at compile time.
    /// </summary>
    private void Push_DG_Tweening_Core_DOSetter_UnityEngine_Vector4(System.IntPtr L, DG.Tweening.Core.DOSetter<UnityEngine.Vector4> o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Factory for DOGetter&lt;Quaternion&gt;. It builds a stub, a Call-bound delegate or a
    /// CallWithSelf-bound delegate, depending on func and flag.
    /// </summary>
    public DG.Tweening.Core.DOGetter<UnityEngine.Quaternion> DG_Tweening_Core_DOGetter_UnityEngine_Quaternion(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            DG.Tweening.Core.DOGetter<UnityEngine.Quaternion> objFunc =  () =>
            {
                // default(Quaternion) has x, y, z and w all zero. That differs from
                // Quaternion.identity, whose w is 1, so anything reading a rotation from this stub
                // gets the all-zero value, not the identity rotation.
                UnityEngine.Quaternion ret =  default(UnityEngine.Quaternion);
                return ret;
            };

            return objFunc;
        }
        if (!flag)
        {
            // Flag-false wrapper holds func alone.
            DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event(func);
            DG.Tweening.Core.DOGetter<UnityEngine.Quaternion> result = new DG.Tweening.Core.DOGetter<UnityEngine.Quaternion>(target.Call);
            // The MethodInfo stored here is that of target.Call, read from the delegate after it
            // has been bound.
            target.method = result.Method;
            return result;
        }
        else
        {
            // Flag-true wrapper holds func and self.
            DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event(func, self);
            DG.Tweening.Core.DOGetter<UnityEngine.Quaternion> result = new DG.Tweening.Core.DOGetter<UnityEngine.Quaternion>(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for DOGetter&lt;Quaternion&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_Quaternion(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Quaternion>), L, pos);
    }
    /// <summary>
    /// Push helper for DOGetter&lt;Quaternion&gt;.
    /// </summary>
    private void Push_DG_Tweening_Core_DOGetter_UnityEngine_Quaternion(System.IntPtr L, DG.Tweening.Core.DOGetter<UnityEngine.Quaternion> o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Factory for DOSetter&lt;Quaternion&gt;. It follows the same three paths as the other
    /// setters.
    /// </summary>
    public DG.Tweening.Core.DOSetter<UnityEngine.Quaternion> DG_Tweening_Core_DOSetter_UnityEngine_Quaternion(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The stub ignores the incoming rotation, so nothing is written anywhere.
            DG.Tweening.Core.DOSetter<UnityEngine.Quaternion> objFunc =  (UnityEngine.Quaternion parameter1) =>
            {
                return;
            };

            return objFunc;
        }
        if (!flag)
        {
            // The wrapper is created first; the delegate on the next line cannot be built without
            // it.
            DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event(func);
            DG.Tweening.Core.DOSetter<UnityEngine.Quaternion> result = new DG.Tweening.Core.DOSetter<UnityEngine.Quaternion>(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            // self is stored only on this branch; the flag-false branch never passes it on.
            DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event(func, self);
            DG.Tweening.Core.DOSetter<UnityEngine.Quaternion> result = new DG.Tweening.Core.DOSetter<UnityEngine.Quaternion>(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for DOSetter&lt;Quaternion&gt;, forwarded to TypeChecker with the closed generic
    /// type.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_Quaternion(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Quaternion>), L, pos);
    }
    /// <summary>
    /// Push helper for DOSetter&lt;Quaternion&gt;.
    /// </summary>
    private void Push_DG_Tweening_Core_DOSetter_UnityEngine_Quaternion(System.IntPtr L, DG.Tweening.Core.DOSetter<UnityEngine.Quaternion> o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Factory for DOGetter&lt;Color&gt;, structured like the other DOGetter factories.
    /// </summary>
    public DG.Tweening.Core.DOGetter<UnityEngine.Color> DG_Tweening_Core_DOGetter_UnityEngine_Color(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            DG.Tweening.Core.DOGetter<UnityEngine.Color> objFunc =  () =>
            {
                // default(Color) is r = g = b = a = 0, fully transparent black; a colour tween
                // reading this stub starts from that value.
                UnityEngine.Color ret =  default(UnityEngine.Color);
                return ret;
            };

            return objFunc;
        }
        if (!flag)
        {
            // Flag-false path: single-argument wrapper, bound below to Call.
            DG_Tweening_Core_DOGetter_UnityEngine_Color_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Color_Event(func);
            DG.Tweening.Core.DOGetter<UnityEngine.Color> result = new DG.Tweening.Core.DOGetter<UnityEngine.Color>(target.Call);
            // Write-back of the bound MethodInfo, done after the delegate exists.
            target.method = result.Method;
            return result;
        }
        else
        {
            // Flag-true path: wrapper with self, bound below to CallWithSelf.
            DG_Tweening_Core_DOGetter_UnityEngine_Color_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Color_Event(func, self);
            DG.Tweening.Core.DOGetter<UnityEngine.Color> result = new DG.Tweening.Core.DOGetter<UnityEngine.Color>(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for DOGetter&lt;Color&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_Color(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Color>), L, pos);
    }
    /// <summary>
    /// Push helper for DOGetter&lt;Color&gt;.
    /// </summary>
    private void Push_DG_Tweening_Core_DOGetter_UnityEngine_Color(System.IntPtr L, DG.Tweening.Core.DOGetter<UnityEngine.Color> o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Factory for DOSetter&lt;Color&gt;.
    /// </summary>
    public DG.Tweening.Core.DOSetter<UnityEngine.Color> DG_Tweening_Core_DOSetter_UnityEngine_Color(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The stub setter discards the Color it is given.
            DG.Tweening.Core.DOSetter<UnityEngine.Color> objFunc =  (UnityEngine.Color parameter1) =>
            {
                return;
            };

            return objFunc;
        }
        if (!flag)
        {
            // Only func reaches the wrapper on this branch.
            DG_Tweening_Core_DOSetter_UnityEngine_Color_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Color_Event(func);
            DG.Tweening.Core.DOSetter<UnityEngine.Color> result = new DG.Tweening.Core.DOSetter<UnityEngine.Color>(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            // func and self both reach the wrapper on this branch.
            DG_Tweening_Core_DOSetter_UnityEngine_Color_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Color_Event(func, self);
            DG.Tweening.Core.DOSetter<UnityEngine.Color> result = new DG.Tweening.Core.DOSetter<UnityEngine.Color>(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for DOSetter&lt;Color&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_Color(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Color>), L, pos);
    }
    /// <summary>
    /// Push helper for DOSetter&lt;Color&gt;.
    /// </summary>
    private void Push_DG_Tweening_Core_DOSetter_UnityEngine_Color(System.IntPtr L, DG.Tweening.Core.DOSetter<UnityEngine.Color> o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Factory for DOGetter&lt;Rect&gt;.
    /// </summary>
    public DG.Tweening.Core.DOGetter<UnityEngine.Rect> DG_Tweening_Core_DOGetter_UnityEngine_Rect(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            DG.Tweening.Core.DOGetter<UnityEngine.Rect> objFunc =  () =>
            {
                // default(Rect) has x = 0, y = 0, width = 0 and height = 0, so the stub reports an
                // empty rectangle at the origin.
                UnityEngine.Rect ret =  default(UnityEngine.Rect);
                return ret;
            };

            return objFunc;
        }
        if (!flag)
        {
            // Flag-false wrapper, bound to Call.
            DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event(func);
            DG.Tweening.Core.DOGetter<UnityEngine.Rect> result = new DG.Tweening.Core.DOGetter<UnityEngine.Rect>(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            // Flag-true wrapper, bound to CallWithSelf.
            DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event(func, self);
            DG.Tweening.Core.DOGetter<UnityEngine.Rect> result = new DG.Tweening.Core.DOGetter<UnityEngine.Rect>(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for DOGetter&lt;Rect&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_Rect(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Rect>), L, pos);
    }
    /// <summary>
    /// Push helper for DOGetter&lt;Rect&gt;.
    /// </summary>
    private void Push_DG_Tweening_Core_DOGetter_UnityEngine_Rect(System.IntPtr L, DG.Tweening.Core.DOGetter<UnityEngine.Rect> o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Factory for DOSetter&lt;Rect&gt;; a null func gives a setter that does nothing.
    /// </summary>
    public DG.Tweening.Core.DOSetter<UnityEngine.Rect> DG_Tweening_Core_DOSetter_UnityEngine_Rect(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            DG.Tweening.Core.DOSetter<UnityEngine.Rect> objFunc =  (UnityEngine.Rect parameter1) =>
            {
                return;
            };

            return objFunc;
        }
        if (!flag)
        {
            // Single-argument wrapper; self is dropped on this path.
            DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event(func);
            DG.Tweening.Core.DOSetter<UnityEngine.Rect> result = new DG.Tweening.Core.DOSetter<UnityEngine.Rect>(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            // Two-argument wrapper; self is kept on this path.
            DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event(func, self);
            DG.Tweening.Core.DOSetter<UnityEngine.Rect> result = new DG.Tweening.Core.DOSetter<UnityEngine.Rect>(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for DOSetter&lt;Rect&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_Rect(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Rect>), L, pos);
    }
    /// <summary>
    /// Push helper for DOSetter&lt;Rect&gt;.
    /// </summary>
    private void Push_DG_Tweening_Core_DOSetter_UnityEngine_Rect(System.IntPtr L, DG.Tweening.Core.DOSetter<UnityEngine.Rect> o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Factory for DOGetter&lt;RectOffset&gt;. Unlike the getters above, its value type is a class,
    /// which changes what the stub returns.
    /// </summary>
    public DG.Tweening.Core.DOGetter<UnityEngine.RectOffset> DG_Tweening_Core_DOGetter_UnityEngine_RectOffset(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            DG.Tweening.Core.DOGetter<UnityEngine.RectOffset> objFunc =  () =>
            {
                // RectOffset is a reference type, so the stub returns null rather than a zeroed
                // object. Code that reads a member of the returned value, for example its left
                // field, would throw a NullReferenceException.
                UnityEngine.RectOffset ret =  null;
                return ret;
            };

            return objFunc;
        }
        if (!flag)
        {
            // Flag-false wrapper, bound to Call.
            DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event(func);
            DG.Tweening.Core.DOGetter<UnityEngine.RectOffset> result = new DG.Tweening.Core.DOGetter<UnityEngine.RectOffset>(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            // Flag-true wrapper, bound to CallWithSelf.
            DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event(func, self);
            DG.Tweening.Core.DOGetter<UnityEngine.RectOffset> result = new DG.Tweening.Core.DOGetter<UnityEngine.RectOffset>(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for DOGetter&lt;RectOffset&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_RectOffset(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<UnityEngine.RectOffset>), L, pos);
    }
    /// <summary>
    /// Push helper for DOGetter&lt;RectOffset&gt;.
    /// </summary>
    private void Push_DG_Tweening_Core_DOGetter_UnityEngine_RectOffset(System.IntPtr L, DG.Tweening.Core.DOGetter<UnityEngine.RectOffset> o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Factory for DOSetter&lt;RectOffset&gt;.
    /// </summary>
    public DG.Tweening.Core.DOSetter<UnityEngine.RectOffset> DG_Tweening_Core_DOSetter_UnityEngine_RectOffset(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The stub ignores its argument, whether it is a RectOffset instance or null.
            DG.Tweening.Core.DOSetter<UnityEngine.RectOffset> objFunc =  (UnityEngine.RectOffset parameter1) =>
            {
                return;
            };

            return objFunc;
        }
        if (!flag)
        {
            // Only func is stored in the wrapper here.
            DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event(func);
            DG.Tweening.Core.DOSetter<UnityEngine.RectOffset> result = new DG.Tweening.Core.DOSetter<UnityEngine.RectOffset>(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            // func and self are both stored in the wrapper here.
            DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event(func, self);
            DG.Tweening.Core.DOSetter<UnityEngine.RectOffset> result = new DG.Tweening.Core.DOSetter<UnityEngine.RectOffset>(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for DOSetter&lt;RectOffset&gt;.
    /// </summary>
    private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_RectOffset(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<UnityEngine.RectOffset>), L, pos);
    }
    /// <summary>
    /// Push helper for DOSetter&lt;RectOffset&gt;.
    /// </summary>
    private void Push_DG_Tweening_Core_DOSetter_UnityEngine_RectOffset(System.IntPtr L, DG.Tweening.Core.DOSetter<UnityEngine.RectOffset> o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Factory for RectTransform.ReapplyDrivenProperties. It has the same three paths, with a
    /// delegate that takes one RectTransform and returns nothing.
    /// </summary>
    public UnityEngine.RectTransform.ReapplyDrivenProperties UnityEngine_RectTransform_ReapplyDrivenProperties(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The stub receives the RectTransform and does nothing with it.
            UnityEngine.RectTransform.ReapplyDrivenProperties objFunc =  (UnityEngine.RectTransform  parameter1) =>
            {
                return;
            };

            return objFunc;
        }
        if (!flag)
        {
            // Flag-false wrapper; the delegate targets its Call method.
            UnityEngine_RectTransform_ReapplyDrivenProperties_Event target = new UnityEngine_RectTransform_ReapplyDrivenProperties_Event(func);
            UnityEngine.RectTransform.ReapplyDrivenProperties result = new UnityEngine.RectTransform.ReapplyDrivenProperties(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            // Flag-true wrapper; the delegate targets its CallWithSelf method.
            UnityEngine_RectTransform_ReapplyDrivenProperties_Event target = new UnityEngine_RectTransform_ReapplyDrivenProperties_Event(func, self);
            UnityEngine.RectTransform.ReapplyDrivenProperties result = new UnityEngine.RectTransform.ReapplyDrivenProperties(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for ReapplyDrivenProperties.
    /// </summary>
    private bool Check_UnityEngine_RectTransform_ReapplyDrivenProperties(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.RectTransform.ReapplyDrivenProperties), L, pos);
    }
    /// <summary>
    /// Push helper for ReapplyDrivenProperties.
    /// </summary>
    private void Push_UnityEngine_RectTransform_ReapplyDrivenProperties(System.IntPtr L, UnityEngine.RectTransform.ReapplyDrivenProperties o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Factory for Camera.CameraCallback, a delegate taking one Camera.
    /// </summary>
    public UnityEngine.Camera.CameraCallback UnityEngine_Camera_CameraCallback(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The stub's parameter is named cam but is never read.
            UnityEngine.Camera.CameraCallback objFunc =  (UnityEngine.Camera  cam) =>
            {
                return;
            };

            return objFunc;
        }
        if (!flag)
        {
            // The wrapper is built before the delegate that targets it.
            UnityEngine_Camera_CameraCallback_Event target = new UnityEngine_Camera_CameraCallback_Event(func);
            UnityEngine.Camera.CameraCallback result = new UnityEngine.Camera.CameraCallback(target.Call);
            // The MethodInfo is copied into the wrapper after binding.
            target.method = result.Method;
            return result;
        }
        else
        {
            // self is kept only on this flag-true path.
            UnityEngine_Camera_CameraCallback_Event target = new UnityEngine_Camera_CameraCallback_Event(func, self);
            UnityEngine.Camera.CameraCallback result = new UnityEngine.Camera.CameraCallback(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for Camera.CameraCallback.
    /// </summary>
    private bool Check_UnityEngine_Camera_CameraCallback(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Camera.CameraCallback), L, pos);
    }
    /// <summary>
    /// Push helper for Camera.CameraCallback.
    /// </summary>
    private void Push_UnityEngine_Camera_CameraCallback(System.IntPtr L, UnityEngine.Camera.CameraCallback o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Factory for Application.AdvertisingIdentifierCallback, whose delegate takes a string, a bool
    /// and a string.
    /// </summary>
    public UnityEngine.Application.AdvertisingIdentifierCallback UnityEngine_Application_AdvertisingIdentifierCallback(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The stub ignores all three arguments, so a call such as ("x", true, "") has no
            // effect.
            UnityEngine.Application.AdvertisingIdentifierCallback objFunc =  (string parameter1,bool parameter2,string parameter3) =>
            {
                return;
            };

            return objFunc;
        }
        if (!flag)
        {
            // Flag-false wrapper bound to Call.
            UnityEngine_Application_AdvertisingIdentifierCallback_Event target = new UnityEngine_Application_AdvertisingIdentifierCallback_Event(func);
            UnityEngine.Application.AdvertisingIdentifierCallback result = new UnityEngine.Application.AdvertisingIdentifierCallback(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            // Flag-true wrapper bound to CallWithSelf.
            UnityEngine_Application_AdvertisingIdentifierCallback_Event target = new UnityEngine_Application_AdvertisingIdentifierCallback_Event(func, self);
            UnityEngine.Application.AdvertisingIdentifierCallback result = new UnityEngine.Application.AdvertisingIdentifierCallback(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for AdvertisingIdentifierCallback.
    /// </summary>
    private bool Check_UnityEngine_Application_AdvertisingIdentifierCallback(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Application.AdvertisingIdentifierCallback), L, pos);
    }
    /// <summary>
    /// Push helper for AdvertisingIdentifierCallback.
    /// </summary>
    private void Push_UnityEngine_Application_AdvertisingIdentifierCallback(System.IntPtr L, UnityEngine.Application.AdvertisingIdentifierCallback o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Factory for Application.LowMemoryCallback, a parameterless delegate with no result.
    /// </summary>
    public UnityEngine.Application.LowMemoryCallback UnityEngine_Application_LowMemoryCallback(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Parameterless stub that returns at once.
            UnityEngine.Application.LowMemoryCallback objFunc =  () =>
            {
                return;
            };

            return objFunc;
        }
        if (!flag)
        {
            // Flag-false wrapper; only func is stored.
            UnityEngine_Application_LowMemoryCallback_Event target = new UnityEngine_Application_LowMemoryCallback_Event(func);
            UnityEngine.Application.LowMemoryCallback result = new UnityEngine.Application.LowMemoryCallback(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            // Flag-true wrapper; func and self are stored.
            UnityEngine_Application_LowMemoryCallback_Event target = new UnityEngine_Application_LowMemoryCallback_Event(func, self);
            UnityEngine.Application.LowMemoryCallback result = new UnityEngine.Application.LowMemoryCallback(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for LowMemoryCallback.
    /// </summary>
    private bool Check_UnityEngine_Application_LowMemoryCallback(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Application.LowMemoryCallback), L, pos);
    }
    /// <summary>
    /// Push helper for LowMemoryCallback.
    /// </summary>
    private void Push_UnityEngine_Application_LowMemoryCallback(System.IntPtr L, UnityEngine.Application.LowMemoryCallback o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Wraps a script function as the log callback: the message, the stack trace and the LogType,
    /// which the script gets as its number.
    /// </summary>
    public UnityEngine.Application.LogCallback UnityEngine_Application_LogCallback(LuaFunction func, LuaTable self, bool flag)
    {
        // A null func gives a stub taking the message, the stack trace and the LogType, none of
        // which it reads.
        if (func == null)
        {
            UnityEngine.Application.LogCallback objFunc =  (string parameter1,string parameter2,UnityEngine.LogType parameter3) =>
            {
                return;
            };

            return objFunc;
        }
        if (!flag)
        {
            // The same wrapper type serves both branches; only the constructor overload and the
            // bound method differ.
            UnityEngine_Application_LogCallback_Event target = new UnityEngine_Application_LogCallback_Event(func);
            UnityEngine.Application.LogCallback result = new UnityEngine.Application.LogCallback(target.Call);
            // Stores the MethodInfo of target.Call after the delegate is built.
            target.method = result.Method;
            return result;
        }
        else
        {
            // Flag-true wrapper; self travels with func.
            UnityEngine_Application_LogCallback_Event target = new UnityEngine_Application_LogCallback_Event(func, self);
            UnityEngine.Application.LogCallback result = new UnityEngine.Application.LogCallback(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for Application.LogCallback.
    /// </summary>
    private bool Check_UnityEngine_Application_LogCallback(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Application.LogCallback), L, pos);
    }
    /// <summary>
    /// Push helper for Application.LogCallback.
    /// </summary>
    private void Push_UnityEngine_Application_LogCallback(System.IntPtr L, UnityEngine.Application.LogCallback o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Factory for Action&lt;bool&gt;.
    /// </summary>
    public System.Action<bool> System_Action_bool(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The stub ignores the bool it receives, true or false.
            System.Action<bool> objFunc =  (bool parameter1) =>
            {
                return;
            };

            return objFunc;
        }
        if (!flag)
        {
            // Flag-false wrapper bound to Call.
            System_Action_bool_Event target = new System_Action_bool_Event(func);
            System.Action<bool> result = new System.Action<bool>(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            // Flag-true wrapper bound to CallWithSelf.
            System_Action_bool_Event target = new System_Action_bool_Event(func, self);
            System.Action<bool> result = new System.Action<bool>(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for Action&lt;bool&gt;.
    /// </summary>
    private bool Check_System_Action_bool(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Action<bool>), L, pos);
    }
    /// <summary>
    /// Push helper for Action&lt;bool&gt;.
    /// </summary>
    private void Push_System_Action_bool(System.IntPtr L, System.Action<bool> o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Factory for Func&lt;bool&gt;, a getter with no arguments.
    /// </summary>
    public System.Func<bool> System_Func_bool(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            System.Func<bool> objFunc =  () =>
            {
                // default(bool) is false, so the stub answers false on every call.
                bool ret =  default(bool);
                return ret;
            };

            return objFunc;
        }
        if (!flag)
        {
            // Flag-false wrapper; the delegate returns whatever target.Call returns.
            System_Func_bool_Event target = new System_Func_bool_Event(func);
            System.Func<bool> result = new System.Func<bool>(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            // Flag-true wrapper; the delegate returns whatever target.CallWithSelf returns.
            System_Func_bool_Event target = new System_Func_bool_Event(func, self);
            System.Func<bool> result = new System.Func<bool>(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for Func&lt;bool&gt;.
    /// </summary>
    private bool Check_System_Func_bool(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Func<bool>), L, pos);
    }
    /// <summary>
    /// Push helper for Func&lt;bool&gt;.
    /// </summary>
    private void Push_System_Func_bool(System.IntPtr L, System.Func<bool> o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Factory for AudioClip.PCMReaderCallback, whose delegate receives a float array.
    /// </summary>
    public UnityEngine.AudioClip.PCMReaderCallback UnityEngine_AudioClip_PCMReaderCallback(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The stub never writes to the array it is handed, so its contents stay as the caller
            // filled them.
            UnityEngine.AudioClip.PCMReaderCallback objFunc =  (float[] parameter1) =>
            {
                return;
            };

            return objFunc;
        }
        if (!flag)
        {
            // Flag-false wrapper bound to Call.
            UnityEngine_AudioClip_PCMReaderCallback_Event target = new UnityEngine_AudioClip_PCMReaderCallback_Event(func);
            UnityEngine.AudioClip.PCMReaderCallback result = new UnityEngine.AudioClip.PCMReaderCallback(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            // Flag-true wrapper bound to CallWithSelf.
            UnityEngine_AudioClip_PCMReaderCallback_Event target = new UnityEngine_AudioClip_PCMReaderCallback_Event(func, self);
            UnityEngine.AudioClip.PCMReaderCallback result = new UnityEngine.AudioClip.PCMReaderCallback(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for PCMReaderCallback.
    /// </summary>
    private bool Check_UnityEngine_AudioClip_PCMReaderCallback(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.AudioClip.PCMReaderCallback), L, pos);
    }
    /// <summary>
    /// Push helper for PCMReaderCallback.
    /// </summary>
    private void Push_UnityEngine_AudioClip_PCMReaderCallback(System.IntPtr L, UnityEngine.AudioClip.PCMReaderCallback o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Factory for AudioClip.PCMSetPositionCallback, whose delegate takes one int.
    /// </summary>
    public UnityEngine.AudioClip.PCMSetPositionCallback UnityEngine_AudioClip_PCMSetPositionCallback(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The stub discards the int it is passed; any position, including 0 or a negative
            // value, has no effect.
            UnityEngine.AudioClip.PCMSetPositionCallback objFunc =  (int parameter1) =>
            {
                return;
            };

            return objFunc;
        }
        if (!flag)
        {
            // Flag-false wrapper bound to Call.
            UnityEngine_AudioClip_PCMSetPositionCallback_Event target = new UnityEngine_AudioClip_PCMSetPositionCallback_Event(func);
            UnityEngine.AudioClip.PCMSetPositionCallback result = new UnityEngine.AudioClip.PCMSetPositionCallback(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            // Flag-true wrapper bound to CallWithSelf.
            UnityEngine_AudioClip_PCMSetPositionCallback_Event target = new UnityEngine_AudioClip_PCMSetPositionCallback_Event(func, self);
            UnityEngine.AudioClip.PCMSetPositionCallback result = new UnityEngine.AudioClip.PCMSetPositionCallback(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for PCMSetPositionCallback.
    /// </summary>
    private bool Check_UnityEngine_AudioClip_PCMSetPositionCallback(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.AudioClip.PCMSetPositionCallback), L, pos);
    }
    /// <summary>
    /// Push helper for PCMSetPositionCallback.
    /// </summary>
    private void Push_UnityEngine_AudioClip_PCMSetPositionCallback(System.IntPtr L, UnityEngine.AudioClip.PCMSetPositionCallback o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Factory for Action&lt;AsyncOperation&gt;.
    /// </summary>
    public System.Action<UnityEngine.AsyncOperation> System_Action_UnityEngine_AsyncOperation(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The stub accepts the AsyncOperation and does nothing with it.
            System.Action<UnityEngine.AsyncOperation> objFunc =  (UnityEngine.AsyncOperation parameter1) =>
            {
                return;
            };

            return objFunc;
        }
        if (!flag)
        {
            // Flag-false wrapper; only func is kept.
            System_Action_UnityEngine_AsyncOperation_Event target = new System_Action_UnityEngine_AsyncOperation_Event(func);
            System.Action<UnityEngine.AsyncOperation> result = new System.Action<UnityEngine.AsyncOperation>(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            // Flag-true wrapper; func and self are kept.
            System_Action_UnityEngine_AsyncOperation_Event target = new System_Action_UnityEngine_AsyncOperation_Event(func, self);
            System.Action<UnityEngine.AsyncOperation> result = new System.Action<UnityEngine.AsyncOperation>(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for Action&lt;AsyncOperation&gt;.
    /// </summary>
    private bool Check_System_Action_UnityEngine_AsyncOperation(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.AsyncOperation>), L, pos);
    }
    /// <summary>
    /// Push helper for Action&lt;AsyncOperation&gt;.
    /// </summary>
    private void Push_System_Action_UnityEngine_AsyncOperation(System.IntPtr L, System.Action<UnityEngine.AsyncOperation> o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Factory for Canvas.WillRenderCanvases, a parameterless delegate.
    /// </summary>
    public UnityEngine.Canvas.WillRenderCanvases UnityEngine_Canvas_WillRenderCanvases(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Parameterless stub that does nothing.
            UnityEngine.Canvas.WillRenderCanvases objFunc =  () =>
            {
                return;
            };

            return objFunc;
        }
        if (!flag)
        {
            // Flag-false wrapper bound to Call.
            UnityEngine_Canvas_WillRenderCanvases_Event target = new UnityEngine_Canvas_WillRenderCanvases_Event(func);
            UnityEngine.Canvas.WillRenderCanvases result = new UnityEngine.Canvas.WillRenderCanvases(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            // Flag-true wrapper bound to CallWithSelf.
            UnityEngine_Canvas_WillRenderCanvases_Event target = new UnityEngine_Canvas_WillRenderCanvases_Event(func, self);
            UnityEngine.Canvas.WillRenderCanvases result = new UnityEngine.Canvas.WillRenderCanvases(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for Canvas.WillRenderCanvases.
    /// </summary>
    private bool Check_UnityEngine_Canvas_WillRenderCanvases(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Canvas.WillRenderCanvases), L, pos);
    }
    /// <summary>
    /// Push helper for Canvas.WillRenderCanvases.
    /// </summary>
    private void Push_UnityEngine_Canvas_WillRenderCanvases(System.IntPtr L, UnityEngine.Canvas.WillRenderCanvases o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Wraps a script function as the input validator. The added character reaches the script as its
    /// code, and the number the script returns is taken back as a character code.
    /// </summary>
    public UnityEngine.UI.InputField.OnValidateInput UnityEngine_UI_InputField_OnValidateInput(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // With a null func the validator ignores the text, index and character, and always
            // returns default(char), the character with code 0.
            UnityEngine.UI.InputField.OnValidateInput objFunc =  (string parameter1,int parameter2,char parameter3) =>
            {
                char ret =  default(char);
                return ret;
            };

            return objFunc;
        }
        if (!flag)
        {
            // Flag-false wrapper; its Call becomes the validator.
            UnityEngine_UI_InputField_OnValidateInput_Event target = new UnityEngine_UI_InputField_OnValidateInput_Event(func);
            UnityEngine.UI.InputField.OnValidateInput result = new UnityEngine.UI.InputField.OnValidateInput(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            // Flag-true wrapper; its CallWithSelf becomes the validator.
            UnityEngine_UI_InputField_OnValidateInput_Event target = new UnityEngine_UI_InputField_OnValidateInput_Event(func, self);
            UnityEngine.UI.InputField.OnValidateInput result = new UnityEngine.UI.InputField.OnValidateInput(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for InputField.OnValidateInput.
    /// </summary>
    private bool Check_UnityEngine_UI_InputField_OnValidateInput(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.UI.InputField.OnValidateInput), L, pos);
    }
    /// <summary>
    /// Push helper for InputField.OnValidateInput.
    /// </summary>
    private void Push_UnityEngine_UI_InputField_OnValidateInput(System.IntPtr L, UnityEngine.UI.InputField.OnValidateInput o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Factory for Spine AnimationState.TrackEntryDelegate, whose delegate takes one TrackEntry.
    /// </summary>
    public Spine.AnimationState.TrackEntryDelegate Spine_AnimationState_TrackEntryDelegate(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The stub ignores the TrackEntry.
            Spine.AnimationState.TrackEntryDelegate objFunc =  (Spine.TrackEntry parameter1) =>
            {
                return;
            };

            return objFunc;
        }
        if (!flag)
        {
            // Flag-false wrapper bound to Call.
            Spine_AnimationState_TrackEntryDelegate_Event target = new Spine_AnimationState_TrackEntryDelegate_Event(func);
            Spine.AnimationState.TrackEntryDelegate result = new Spine.AnimationState.TrackEntryDelegate(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            // Flag-true wrapper bound to CallWithSelf.
            Spine_AnimationState_TrackEntryDelegate_Event target = new Spine_AnimationState_TrackEntryDelegate_Event(func, self);
            Spine.AnimationState.TrackEntryDelegate result = new Spine.AnimationState.TrackEntryDelegate(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for TrackEntryDelegate.
    /// </summary>
    private bool Check_Spine_AnimationState_TrackEntryDelegate(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Spine.AnimationState.TrackEntryDelegate), L, pos);
    }
    /// <summary>
    /// Push helper for TrackEntryDelegate.
    /// </summary>
    private void Push_Spine_AnimationState_TrackEntryDelegate(System.IntPtr L, Spine.AnimationState.TrackEntryDelegate o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Factory for Spine AnimationState.TrackEntryEventDelegate, whose delegate takes a TrackEntry
    /// and a Spine.Event.
    /// </summary>
    public Spine.AnimationState.TrackEntryEventDelegate Spine_AnimationState_TrackEntryEventDelegate(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The stub ignores both the entry and the event.
            Spine.AnimationState.TrackEntryEventDelegate objFunc =  (Spine.TrackEntry parameter1,Spine.Event parameter2) =>
            {
                return;
            };

            return objFunc;
        }
        if (!flag)
        {
            // Flag-false wrapper bound to Call.
            Spine_AnimationState_TrackEntryEventDelegate_Event target = new Spine_AnimationState_TrackEntryEventDelegate_Event(func);
            Spine.AnimationState.TrackEntryEventDelegate result = new Spine.AnimationState.TrackEntryEventDelegate(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            // Flag-true wrapper bound to CallWithSelf.
            Spine_AnimationState_TrackEntryEventDelegate_Event target = new Spine_AnimationState_TrackEntryEventDelegate_Event(func, self);
            Spine.AnimationState.TrackEntryEventDelegate result = new Spine.AnimationState.TrackEntryEventDelegate(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for TrackEntryEventDelegate.
    /// </summary>
    private bool Check_Spine_AnimationState_TrackEntryEventDelegate(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Spine.AnimationState.TrackEntryEventDelegate), L, pos);
    }
    /// <summary>
    /// Push helper for TrackEntryEventDelegate.
    /// </summary>
    private void Push_Spine_AnimationState_TrackEntryEventDelegate(System.IntPtr L, Spine.AnimationState.TrackEntryEventDelegate o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Factory for SkeletonRenderer.SkeletonRendererDelegate, whose delegate takes the renderer.
    /// </summary>
    public Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The stub ignores the SkeletonRenderer it receives.
            Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate objFunc =  (Spine.Unity.SkeletonRenderer parameter1) =>
            {
                return;
            };

            return objFunc;
        }
        if (!flag)
        {
            // Flag-false wrapper bound to Call.
            Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate_Event target = new Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate_Event(func);
            Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate result = new Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            // Flag-true wrapper bound to CallWithSelf.
            Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate_Event target = new Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate_Event(func, self);
            Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate result = new Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for SkeletonRendererDelegate.
    /// </summary>
    private bool Check_Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate), L, pos);
    }
    /// <summary>
    /// Push helper for SkeletonRendererDelegate.
    /// </summary>
    private void Push_Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate(System.IntPtr L, Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Factory for Spine.Unity.MeshGeneratorDelegate, whose delegate takes MeshGeneratorBuffers.
    /// </summary>
    public Spine.Unity.MeshGeneratorDelegate Spine_Unity_MeshGeneratorDelegate(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The stub leaves the buffers untouched.
            Spine.Unity.MeshGeneratorDelegate objFunc =  (Spine.Unity.MeshGeneratorBuffers parameter1) =>
            {
                return;
            };

            return objFunc;
        }
        if (!flag)
        {
            // Flag-false wrapper bound to Call.
            Spine_Unity_MeshGeneratorDelegate_Event target = new Spine_Unity_MeshGeneratorDelegate_Event(func);
            Spine.Unity.MeshGeneratorDelegate result = new Spine.Unity.MeshGeneratorDelegate(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            // Flag-true wrapper bound to CallWithSelf.
            Spine_Unity_MeshGeneratorDelegate_Event target = new Spine_Unity_MeshGeneratorDelegate_Event(func, self);
            Spine.Unity.MeshGeneratorDelegate result = new Spine.Unity.MeshGeneratorDelegate(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for MeshGeneratorDelegate.
    /// </summary>
    private bool Check_Spine_Unity_MeshGeneratorDelegate(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Spine.Unity.MeshGeneratorDelegate), L, pos);
    }
    /// <summary>
    /// Push helper for MeshGeneratorDelegate.
    /// </summary>
    private void Push_Spine_Unity_MeshGeneratorDelegate(System.IntPtr L, Spine.Unity.MeshGeneratorDelegate o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Factory for SkeletonRenderer.InstructionDelegate, whose delegate takes a
    /// SkeletonRendererInstruction.
    /// </summary>
    public Spine.Unity.SkeletonRenderer.InstructionDelegate Spine_Unity_SkeletonRenderer_InstructionDelegate(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The stub ignores the instruction.
            Spine.Unity.SkeletonRenderer.InstructionDelegate objFunc =  (Spine.Unity.SkeletonRendererInstruction parameter1) =>
            {
                return;
            };

            return objFunc;
        }
        if (!flag)
        {
            // Flag-false wrapper bound to Call.
            Spine_Unity_SkeletonRenderer_InstructionDelegate_Event target = new Spine_Unity_SkeletonRenderer_InstructionDelegate_Event(func);
            Spine.Unity.SkeletonRenderer.InstructionDelegate result = new Spine.Unity.SkeletonRenderer.InstructionDelegate(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            // Flag-true wrapper bound to CallWithSelf.
            Spine_Unity_SkeletonRenderer_InstructionDelegate_Event target = new Spine_Unity_SkeletonRenderer_InstructionDelegate_Event(func, self);
            Spine.Unity.SkeletonRenderer.InstructionDelegate result = new Spine.Unity.SkeletonRenderer.InstructionDelegate(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for InstructionDelegate.
    /// </summary>
    private bool Check_Spine_Unity_SkeletonRenderer_InstructionDelegate(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Spine.Unity.SkeletonRenderer.InstructionDelegate), L, pos);
    }
    /// <summary>
    /// Push helper for InstructionDelegate.
    /// </summary>
    private void Push_Spine_Unity_SkeletonRenderer_InstructionDelegate(System.IntPtr L, Spine.Unity.SkeletonRenderer.InstructionDelegate o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Factory for Spine.Unity.UpdateBonesDelegate, whose delegate takes an ISkeletonAnimation.
    /// </summary>
    public Spine.Unity.UpdateBonesDelegate Spine_Unity_UpdateBonesDelegate(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The stub ignores the ISkeletonAnimation argument.
            Spine.Unity.UpdateBonesDelegate objFunc =  (Spine.Unity.ISkeletonAnimation parameter1) =>
            {
                return;
            };

            return objFunc;
        }
        if (!flag)
        {
            // Flag-false wrapper bound to Call.
            Spine_Unity_UpdateBonesDelegate_Event target = new Spine_Unity_UpdateBonesDelegate_Event(func);
            Spine.Unity.UpdateBonesDelegate result = new Spine.Unity.UpdateBonesDelegate(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            // Flag-true wrapper bound to CallWithSelf.
            Spine_Unity_UpdateBonesDelegate_Event target = new Spine_Unity_UpdateBonesDelegate_Event(func, self);
            Spine.Unity.UpdateBonesDelegate result = new Spine.Unity.UpdateBonesDelegate(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for UpdateBonesDelegate.
    /// </summary>
    private bool Check_Spine_Unity_UpdateBonesDelegate(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Spine.Unity.UpdateBonesDelegate), L, pos);
    }
    /// <summary>
    /// Push helper for UpdateBonesDelegate.
    /// </summary>
    private void Push_Spine_Unity_UpdateBonesDelegate(System.IntPtr L, Spine.Unity.UpdateBonesDelegate o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Factory for Action&lt;string, string, string&gt;.
    /// </summary>
    public System.Action<string, string, string> System_Action_string_string_string(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The stub drops all three strings, null or not.
            System.Action<string, string, string> objFunc =  (string parameter1,string parameter2,string parameter3) =>
            {
                return;
            };

            return objFunc;
        }
        if (!flag)
        {
            // Flag-false wrapper bound to Call.
            System_Action_string_string_string_Event target = new System_Action_string_string_string_Event(func);
            System.Action<string, string, string> result = new System.Action<string, string, string>(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            // Flag-true wrapper bound to CallWithSelf.
            System_Action_string_string_string_Event target = new System_Action_string_string_string_Event(func, self);
            System.Action<string, string, string> result = new System.Action<string, string, string>(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for Action&lt;string, string, string&gt;; the generic arguments must match
    /// exactly this three-string form.
    /// </summary>
    private bool Check_System_Action_string_string_string(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Action<string, string, string>), L, pos);
    }
    /// <summary>
    /// Push helper for Action&lt;string, string, string&gt;.
    /// </summary>
    private void Push_System_Action_string_string_string(System.IntPtr L, System.Action<string, string, string> o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Factory for VirtualJoystick.JoystickHandlerEntry.JoystickHandler, whose delegate takes a
    /// Vector2.
    /// </summary>
    public VirtualJoystick.JoystickHandlerEntry.JoystickHandler VirtualJoystick_JoystickHandlerEntry_JoystickHandler(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The stub ignores the Vector2, so any input, for example (1, 0), produces nothing.
            VirtualJoystick.JoystickHandlerEntry.JoystickHandler objFunc =  (UnityEngine.Vector2 parameter1) =>
            {
                return;
            };

            return objFunc;
        }
        if (!flag)
        {
            // Flag-false wrapper bound to Call.
            VirtualJoystick_JoystickHandlerEntry_JoystickHandler_Event target = new VirtualJoystick_JoystickHandlerEntry_JoystickHandler_Event(func);
            VirtualJoystick.JoystickHandlerEntry.JoystickHandler result = new VirtualJoystick.JoystickHandlerEntry.JoystickHandler(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            // Flag-true wrapper bound to CallWithSelf.
            VirtualJoystick_JoystickHandlerEntry_JoystickHandler_Event target = new VirtualJoystick_JoystickHandlerEntry_JoystickHandler_Event(func, self);
            VirtualJoystick.JoystickHandlerEntry.JoystickHandler result = new VirtualJoystick.JoystickHandlerEntry.JoystickHandler(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for JoystickHandler.
    /// </summary>
    private bool Check_VirtualJoystick_JoystickHandlerEntry_JoystickHandler(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(VirtualJoystick.JoystickHandlerEntry.JoystickHandler), L, pos);
    }
    /// <summary>
    /// Push helper for JoystickHandler.
    /// </summary>
    private void Push_VirtualJoystick_JoystickHandlerEntry_JoystickHandler(System.IntPtr L, VirtualJoystick.JoystickHandlerEntry.JoystickHandler o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Factory for Action&lt;Collider&gt;.
    /// </summary>
    public System.Action<UnityEngine.Collider> System_Action_UnityEngine_Collider(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The stub ignores the Collider.
            System.Action<UnityEngine.Collider> objFunc =  (UnityEngine.Collider parameter1) =>
            {
                return;
            };

            return objFunc;
        }
        if (!flag)
        {
            // Flag-false wrapper bound to Call.
            System_Action_UnityEngine_Collider_Event target = new System_Action_UnityEngine_Collider_Event(func);
            System.Action<UnityEngine.Collider> result = new System.Action<UnityEngine.Collider>(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            // Flag-true wrapper bound to CallWithSelf.
            System_Action_UnityEngine_Collider_Event target = new System_Action_UnityEngine_Collider_Event(func, self);
            System.Action<UnityEngine.Collider> result = new System.Action<UnityEngine.Collider>(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for Action&lt;Collider&gt;.
    /// </summary>
    private bool Check_System_Action_UnityEngine_Collider(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.Collider>), L, pos);
    }
    /// <summary>
    /// Push helper for Action&lt;Collider&gt;.
    /// </summary>
    private void Push_System_Action_UnityEngine_Collider(System.IntPtr L, System.Action<UnityEngine.Collider> o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Factory for AMTween.EasingFunction, whose delegate takes three floats and an AnimationCurve
    /// and returns a float.
    /// </summary>
    public AMTween.EasingFunction AMTween_EasingFunction(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            AMTween.EasingFunction objFunc =  (float parameter1,float parameter2,float parameter3,UnityEngine.AnimationCurve parameter4) =>
            {
                // default(float) is 0, so the stub returns 0 for any inputs; for example (0.5, 0,
                // 1, curve) yields 0 rather than an eased value between 0 and 1.
                float ret =  default(float);
                return ret;
            };

            return objFunc;
        }
        if (!flag)
        {
            // Flag-false wrapper; the returned float comes from target.Call.
            AMTween_EasingFunction_Event target = new AMTween_EasingFunction_Event(func);
            AMTween.EasingFunction result = new AMTween.EasingFunction(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            // Flag-true wrapper; the returned float comes from target.CallWithSelf.
            AMTween_EasingFunction_Event target = new AMTween_EasingFunction_Event(func, self);
            AMTween.EasingFunction result = new AMTween.EasingFunction(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for AMTween.EasingFunction.
    /// </summary>
    private bool Check_AMTween_EasingFunction(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(AMTween.EasingFunction), L, pos);
    }
    /// <summary>
    /// Push helper for AMTween.EasingFunction.
    /// </summary>
    private void Push_AMTween_EasingFunction(System.IntPtr L, AMTween.EasingFunction o)
    {
        ToLua.Push(L, (Delegate)o);
    }
    /// <summary>
    /// Same as the UILongPressTrigger handler. Its Push method opens DelegateFactory.TableAndEventFactories.cs.
    /// </summary>
    public Framework.UILongPressTriggerEx.LongPressEntry.LongPressHandler Framework_UILongPressTriggerEx_LongPressEntry_LongPressHandler(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The stub takes an int and an object and ignores both.
            Framework.UILongPressTriggerEx.LongPressEntry.LongPressHandler objFunc =  (int parameter1,object parameter2) =>
            {
                return;
            };

            return objFunc;
        }
        if (!flag)
        {
            // Flag-false wrapper bound to Call.
            Framework_UILongPressTriggerEx_LongPressEntry_LongPressHandler_Event target = new Framework_UILongPressTriggerEx_LongPressEntry_LongPressHandler_Event(func);
            Framework.UILongPressTriggerEx.LongPressEntry.LongPressHandler result = new Framework.UILongPressTriggerEx.LongPressEntry.LongPressHandler(target.Call);
            // Records the bound MethodInfo after the delegate exists, as in every factory here.
            target.method = result.Method;
            return result;
        }
        else
        {
            // Flag-true wrapper bound to CallWithSelf.
            Framework_UILongPressTriggerEx_LongPressEntry_LongPressHandler_Event target = new Framework_UILongPressTriggerEx_LongPressEntry_LongPressHandler_Event(func, self);
            Framework.UILongPressTriggerEx.LongPressEntry.LongPressHandler result = new Framework.UILongPressTriggerEx.LongPressEntry.LongPressHandler(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Stack check for LongPressHandler, answered by TypeChecker.CheckDelegateType with the nested
    /// delegate type.
    /// </summary>
    private bool Check_Framework_UILongPressTriggerEx_LongPressEntry_LongPressHandler(System.IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(Framework.UILongPressTriggerEx.LongPressEntry.LongPressHandler), L, pos);
    }
}
