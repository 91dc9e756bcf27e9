// Stand-in for ToLua's LuaInterface.LuaState, the Lua virtual machine as the game's code sees it.
// It hands on to KeraLua (Lua 5.4). Classes, static libraries and modules are plain Lua tables
// built by the Lua code in Prelude; C# objects travel as full userdata holding a handle into this
// state's object table. A C# function never raises a Lua error itself: it returns an error marker
// that the Lua wrapper around it turns into error().
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using KLua = KeraLua.Lua;
using KFunction = KeraLua.LuaFunction;
using KRegistry = KeraLua.LuaRegistry;
using KStatus = KeraLua.LuaStatus;
using KType = KeraLua.LuaType;

namespace LuaInterface
{
    public class LuaState : IDisposable
    {
        private const string Prelude = @"
local SENTINEL, log = ...
local rawget, rawset, error, select, type, tostring = rawget, rawset, error, select, type, tostring
local function check(...)
    if ... == SENTINEL then error((select(2, ...)), 0) end
    return ...
end
local H = {}
function H.wrap(f) return function(...) return check(f(...)) end end
local function find(cls, key, obj)
    local c = cls
    repeat
        local v = rawget(c, key)
        if v ~= nil then return v end
        local g = rawget(c['.get'], key)
        if g then return g(obj) end
        c = rawget(c, '.base')
    until c == nil
end
local function assign(cls, obj, key, value)
    local c = cls
    repeat
        local s = rawget(c['.set'], key)
        if s then return s(obj, value) end
        if rawget(c['.get'], key) then error('field or property ' .. tostring(key) .. ' is read-only', 2) end
        c = rawget(c, '.base')
    until c == nil
    error('field or property ' .. tostring(key) .. ' does not exist', 2)
end
function H.newclass(module, name, gc, elem, tostr)
    local cls = { ['.get'] = {}, ['.set'] = {}, ['.name'] = name }
    cls.__index = function(obj, key)
        local v = find(cls, key, obj)
        if v == nil and elem then return elem(obj, key) end
        return v
    end
    cls.__newindex = function(obj, key, value) return assign(cls, obj, key, value) end
    cls.__gc = gc
    cls.__tostring = tostr
    setmetatable(cls, {
        __index = function(t, key) return find(cls, key, t) end,
        __newindex = function(t, key, value) return assign(cls, t, key, value) end,
    })
    if module then rawset(module, name, cls) end
    return cls
end
function H.newlib(module, name)
    local lib = { ['.get'] = {}, ['.set'] = {} }
    setmetatable(lib, {
        __index = function(t, key) return find(lib, key, t) end,
        __newindex = function(t, key, value) return assign(lib, t, key, value) end,
    })
    rawset(module, name, lib)
    return lib
end
function H.get(t, k) return t[k] end
function H.traceback(msg) return debug.traceback(tostring(msg), 2) end
print = function(...)
    local n = select('#', ...)
    local parts = {}
    for i = 1, n do parts[i] = tostring((select(i, ...))) end
    log(table.concat(parts, '\t'))
end
return H
";

        private static readonly Dictionary<IntPtr, LuaState> _states = new Dictionary<IntPtr, LuaState>();

        internal KLua lua;
        internal IntPtr L;
        internal string pendingError;

        // Registered callbacks must outlive every call from native code.
        private readonly List<KFunction> _keepAlive = new List<KFunction>();
        private readonly Dictionary<string, int> _helpers = new Dictionary<string, int>();
        private int _sentinelRef;
        private int _uboxRef;
        private int _refCacheRef;

        // The object table: a handle is an index into _objects.
        private readonly List<object> _objects = new List<object>();
        private readonly Stack<int> _freeHandles = new Stack<int>();
        private readonly Dictionary<object, int> _handles = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);

        // Class tables by type; the fallback class serves objects of unregistered types.
        private readonly Dictionary<Type, int> _classRefs = new Dictionary<Type, int>();
        private readonly Dictionary<Type, Type> _classBases = new Dictionary<Type, Type>();
        private int _objectClassRef;

        private readonly Dictionary<int, LuaBaseRef> _refs = new Dictionary<int, LuaBaseRef>();
        private readonly Dictionary<long, WeakReference<LuaDelegate>> _delegates = new Dictionary<long, WeakReference<LuaDelegate>>();

        private readonly Stack<int> _modules = new Stack<int>();
        private int _target = -1;
        private Type _targetType;

        public LuaState()
        {
            lua = new KLua(true);
            // Lua strings are UTF-8 bytes; the states KLua.FromIntPtr makes for threads take this on.
            lua.Encoding = Encoding.UTF8;
            L = lua.Handle;
            _states[L] = this;

            lua.NewTable();
            _sentinelRef = lua.Ref(KRegistry.Index);
            lua.NewTable();
            lua.NewTable();
            lua.PushString("v");
            lua.SetField(-2, "__mode");
            lua.SetMetaTable(-2);
            _uboxRef = lua.Ref(KRegistry.Index);
            lua.NewTable();
            _refCacheRef = lua.Ref(KRegistry.Index);

            if (lua.LoadString(Prelude, "=LuaState") != KStatus.OK)
            {
                throw new LuaException(lua.ToString(-1));
            }
            PushRef(_sentinelRef);
            PushRawFunction(Log);
            if (lua.PCall(2, 1, 0) != KStatus.OK)
            {
                throw new LuaException(lua.ToString(-1));
            }
            foreach (string name in new[] { "wrap", "newclass", "newlib", "get", "traceback" })
            {
                lua.GetField(-1, name);
                _helpers[name] = lua.Ref(KRegistry.Index);
            }
            lua.Pop(1);

            PushCSFunction(TypeOf);
            lua.SetGlobal("typeof");
            _objectClassRef = NewClass(null, "System.Object", ElementOf);
        }

        public static LuaState Get(IntPtr L)
        {
            LuaState state;
            if (_states.TryGetValue(L, out state))
            {
                return state;
            }
            return _states[KLua.FromIntPtr(L).MainThread.Handle];
        }

        /// <summary>
        /// Installs the script loader: require and DoFile find scripts through LuaFileUtils.
        /// </summary>
        public void Start()
        {
            // Only the loader is installed here, whereas ToLua's Start also opens its base
            // libraries and runs its own base Lua scripts.
            lua.GetGlobal("package");
            lua.GetField(-1, "searchers");
            int count = (int)lua.RawLen(-1);
            for (int i = count; i >= 2; i--)
            {
                lua.RawGetInteger(-1, i);
                lua.RawSetInteger(-2, i + 1);
            }
            PushCSFunction(SearchLoader);
            lua.RawSetInteger(-2, 2);
            lua.Pop(2);
        }

        public void DoFile(string fileName)
        {
            byte[] bytes = LuaFileUtils.Instance.ReadFile(fileName);
            if (bytes == null)
            {
                throw new LuaException(string.Format("cannot open {0}", fileName));
            }
            DoBuffer(bytes, "@" + (LuaFileUtils.Instance.FindFile(fileName) ?? fileName));
        }

        public void DoString(string chunk, string chunkName = "LuaState.cs")
        {
            DoBuffer(Encoding.UTF8.GetBytes(chunk), "=" + chunkName);
        }

        private void DoBuffer(byte[] bytes, string chunkName)
        {
            int top = lua.GetTop();
            PushRef(_helpers["traceback"]);
            if (lua.LoadBuffer(bytes, chunkName) != KStatus.OK || lua.PCall(0, 0, top + 1) != KStatus.OK)
            {
                string error = lua.ToString(-1);
                lua.SetTop(top);
                throw new LuaException(error);
            }
            lua.SetTop(top);
        }

        /// <summary>
        /// A global function by name, dots walking into tables; null when there is none.
        /// </summary>
        public LuaFunction GetFunction(string name, bool beLogMiss = true)
        {
            LuaBaseRef value = GetGlobalRef(name, KType.Function);
            if (value == null && beLogMiss)
            {
                UnityEngine.Debug.Log("Lua function " + name + " not exists");
            }
            return value as LuaFunction;
        }

        private LuaBaseRef GetGlobalRef(string name, KType type)
        {
            int top = lua.GetTop();
            lua.PushGlobalTable();
            foreach (string part in name.Split('.'))
            {
                if (lua.Type(-1) != KType.Table)
                {
                    lua.SetTop(top);
                    return null;
                }
                lua.PushString(part);
                lua.RawGet(-2);
                lua.Remove(-2);
            }
            LuaBaseRef result = lua.Type(-1) == type ? ToRef(L, -1) : null;
            lua.SetTop(top);
            return result;
        }

        public void Dispose()
        {
            if (lua != null)
            {
                _states.Remove(L);
                lua.Close();
                lua = null;
                _refs.Clear();
                _objects.Clear();
                _handles.Clear();
            }
        }

        // ---- modules, classes and static libraries ----

        public void BeginModule(string name)
        {
            if (name == null)
            {
                lua.PushGlobalTable();
            }
            else
            {
                PushRef(_modules.Peek());
                lua.GetField(-1, name);
                if (lua.Type(-1) != KType.Table)
                {
                    lua.Pop(1);
                    lua.NewTable();
                    lua.PushCopy(-1);
                    lua.SetField(-3, name);
                }
                lua.Remove(-2);
            }
            _modules.Push(lua.Ref(KRegistry.Index));
        }

        public void EndModule()
        {
            lua.Unref(KRegistry.Index, _modules.Pop());
        }

        public int BeginClass(Type t, Type baseType, string name = null)
        {
            int classRef = NewClass(_modules.Peek(), name ?? t.Name, t.IsArray || typeof(System.Collections.IList).IsAssignableFrom(t) ? ElementOf : null);
            _classRefs[t] = classRef;
            _classBases[t] = baseType;
            foreach (var pair in _classBases)
            {
                if (pair.Key == t || pair.Value == t)
                {
                    LinkBase(pair.Key);
                }
            }
            _target = classRef;
            _targetType = t;
            return classRef;
        }

        public void EndClass()
        {
            _target = -1;
            _targetType = null;
        }

        public void BeginStaticLibs(string name)
        {
            PushRef(_helpers["newlib"]);
            PushRef(_modules.Peek());
            lua.PushString(name);
            CallHelper(2, 1);
            _target = lua.Ref(KRegistry.Index);
        }

        public void EndStaticLibs()
        {
            _target = -1;
        }

        public void RegFunction(string name, LuaCSFunction func)
        {
            PushRef(_target);
            lua.PushString(name);
            PushCSFunction(func);
            lua.RawSet(-3);
            lua.Pop(1);
        }

        /// <summary>
        /// A field read through get and written through set; a null set makes it read-only.
        /// </summary>
        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
        {
            PushRef(_target);
            foreach (var accessor in new[] { new KeyValuePair<string, LuaCSFunction>(".get", get), new KeyValuePair<string, LuaCSFunction>(".set", set) })
            {
                if (accessor.Value != null)
                {
                    lua.PushString(accessor.Key);
                    lua.RawGet(-2);
                    PushCSFunction(accessor.Value);
                    lua.SetField(-2, name);
                    lua.Pop(1);
                }
            }
            lua.Pop(1);
        }

        private int NewClass(int? module, string name, LuaCSFunction elem)
        {
            PushRef(_helpers["newclass"]);
            if (module.HasValue)
            {
                PushRef(module.Value);
            }
            else
            {
                lua.PushNil();
            }
            lua.PushString(name);
            PushCSFunction(Collect);
            if (elem != null)
            {
                PushCSFunction(elem);
            }
            else
            {
                lua.PushNil();
            }
            PushCSFunction(ToLua.op_ToString);
            CallHelper(5, 1);
            return lua.Ref(KRegistry.Index);
        }

        private void LinkBase(Type t)
        {
            Type baseType;
            int baseRef;
            if (_classBases.TryGetValue(t, out baseType) && baseType != null && _classRefs.TryGetValue(baseType, out baseRef))
            {
                PushRef(_classRefs[t]);
                lua.PushString(".base");
                PushRef(baseRef);
                lua.RawSet(-3);
                lua.Pop(1);
            }
        }

        private void CallHelper(int args, int results)
        {
            if (lua.PCall(args, results, 0) != KStatus.OK)
            {
                string error = lua.ToString(-1);
                lua.Pop(1);
                throw new LuaException(error);
            }
        }

        // ---- C# functions ----

        /// <summary>
        /// Pushes func wrapped so that an error it reports becomes a Lua error raised by Lua code.
        /// </summary>
        internal void PushCSFunction(LuaCSFunction func)
        {
            PushRef(_helpers["wrap"]);
            PushRawFunction(func);
            CallHelper(1, 1);
        }

        private void PushRawFunction(LuaCSFunction func)
        {
            KFunction shim = (IntPtr l) =>
            {
                int count;
                try
                {
                    count = func(l);
                }
                catch (Exception e)
                {
                    count = LuaDLL.toluaL_exception(l, e);
                }
                if (pendingError != null)
                {
                    KLua thread = KLua.FromIntPtr(l);
                    thread.RawGetInteger(KRegistry.Index, _sentinelRef);
                    thread.PushString(pendingError);
                    pendingError = null;
                    return 2;
                }
                return count;
            };
            _keepAlive.Add(shim);
            lua.PushCFunction(shim);
        }

        private static int Log(IntPtr L)
        {
            UnityEngine.Debug.Log(KLua.FromIntPtr(L).ToString(1, false));
            return 0;
        }

        private int SearchLoader(IntPtr l)
        {
            KLua thread = KLua.FromIntPtr(l);
            string name = thread.ToString(1, false);
            byte[] bytes = LuaFileUtils.Instance.ReadFile(name);
            if (bytes == null)
            {
                thread.PushString("\n\tno file '" + name + "' in LuaFileUtils search paths");
                return 1;
            }
            string path = LuaFileUtils.Instance.FindFile(name) ?? name;
            if (thread.LoadBuffer(bytes, "@" + path) != KStatus.OK)
            {
                return LuaDLL.luaL_throw(l, thread.ToString(-1, false));
            }
            thread.PushString(path);
            return 2;
        }

        private int TypeOf(IntPtr l)
        {
            KLua thread = KLua.FromIntPtr(l);
            Type type = null;
            if (thread.Type(1) == KType.String)
            {
                string name = thread.ToString(1, false);
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    type = type ?? assembly.GetType(name);
                }
            }
            else if (thread.Type(1) == KType.Table)
            {
                foreach (var pair in _classRefs)
                {
                    PushRef(pair.Value);
                    if (lua.RawEqual(-1, 1))
                    {
                        type = pair.Key;
                    }
                    lua.Pop(1);
                }
            }
            else
            {
                object obj = ToLua.ToObject(l, 1);
                type = obj == null ? null : obj.GetType();
            }
            ToLua.PushObject(l, type);
            return 1;
        }

        // Element access on arrays and lists: 0-based as ToLua's, plus Length.
        private static int ElementOf(IntPtr l)
        {
            var list = ToLua.ToObject(l, 1) as System.Collections.IList;
            KLua thread = KLua.FromIntPtr(l);
            if (list == null)
            {
                return 0;
            }
            if (thread.Type(2) == KType.Number)
            {
                int index = (int)thread.ToNumber(2);
                if (index < 0 || index >= list.Count)
                {
                    return LuaDLL.luaL_throw(l, "array index out of bounds: " + index + "/" + list.Count);
                }
                ToLua.Push(l, list[index]);
                return 1;
            }
            if (thread.ToString(2, false) == "Length")
            {
                thread.PushInteger(list.Count);
                return 1;
            }
            return 0;
        }

        // ---- C# objects as userdata ----

        internal void PushObject(IntPtr l, object obj)
        {
            KLua thread = KLua.FromIntPtr(l);
            if (obj == null)
            {
                thread.PushNil();
                return;
            }
            int handle;
            if (_handles.TryGetValue(obj, out handle))
            {
                thread.RawGetInteger(KRegistry.Index, _uboxRef);
                thread.RawGetInteger(-1, handle);
                thread.Remove(-2);
                if (thread.Type(-1) == KType.UserData)
                {
                    return;
                }
                thread.Pop(1);
            }
            handle = _freeHandles.Count > 0 ? _freeHandles.Pop() : _objects.Count;
            if (handle == _objects.Count)
            {
                _objects.Add(obj);
            }
            else
            {
                _objects[handle] = obj;
            }
            _handles[obj] = handle;

            IntPtr block = thread.NewUserData(4);
            Marshal.WriteInt32(block, handle);
            thread.RawGetInteger(KRegistry.Index, ClassRefOf(obj.GetType()));
            thread.SetMetaTable(-2);
            thread.RawGetInteger(KRegistry.Index, _uboxRef);
            thread.PushCopy(-2);
            thread.RawSetInteger(-2, handle);
            thread.Pop(1);
        }

        internal object ToObject(IntPtr l, int pos)
        {
            KLua thread = KLua.FromIntPtr(l);
            if (thread.Type(pos) != KType.UserData || thread.IsLightUserData(pos))
            {
                return null;
            }
            int handle = Marshal.ReadInt32(thread.ToUserData(pos));
            return handle >= 0 && handle < _objects.Count ? _objects[handle] : null;
        }

        private int ClassRefOf(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                int classRef;
                if (_classRefs.TryGetValue(t, out classRef))
                {
                    return classRef;
                }
            }
            return _objectClassRef;
        }

        // __gc of every class: frees the handle unless the object was given a newer userdata.
        private int Collect(IntPtr l)
        {
            KLua thread = KLua.FromIntPtr(l);
            if (thread.Type(1) != KType.UserData)
            {
                return 0;
            }
            int handle = Marshal.ReadInt32(thread.ToUserData(1));
            if (handle >= 0 && handle < _objects.Count && _objects[handle] != null)
            {
                object obj = _objects[handle];
                int current;
                if (_handles.TryGetValue(obj, out current) && current == handle)
                {
                    _handles.Remove(obj);
                }
                _objects[handle] = null;
                _freeHandles.Push(handle);
            }
            return 0;
        }

        // ---- references to Lua functions and tables ----

        internal void PushRef(int reference)
        {
            lua.RawGetInteger(KRegistry.Index, reference);
        }

        /// <summary>
        /// The reference object for the function or table at pos: the same Lua value always gives
        /// the same object, counted once more for each time it is handed out.
        /// </summary>
        internal LuaBaseRef ToRef(IntPtr l, int pos)
        {
            KLua thread = KLua.FromIntPtr(l);
            pos = thread.AbsIndex(pos);
            thread.RawGetInteger(KRegistry.Index, _refCacheRef);
            thread.PushCopy(pos);
            thread.RawGet(-2);
            LuaBaseRef result;
            if (thread.IsInteger(-1) && _refs.TryGetValue((int)thread.ToInteger(-1), out result))
            {
                thread.Pop(2);
                result.AddRef();
                return result;
            }
            thread.Pop(1);
            thread.PushCopy(pos);
            int reference = thread.Ref(KRegistry.Index);
            thread.PushCopy(pos);
            thread.PushInteger(reference);
            thread.RawSet(-3);
            thread.Pop(1);
            result = thread.Type(pos) == KType.Function ? (LuaBaseRef)new LuaFunction(reference, this) : new LuaTable(reference, this);
            _refs[reference] = result;
            return result;
        }

        internal void Unref(int reference)
        {
            if (lua == null)
            {
                return;
            }
            lua.RawGetInteger(KRegistry.Index, _refCacheRef);
            PushRef(reference);
            lua.PushNil();
            lua.RawSet(-3);
            lua.Pop(1);
            lua.Unref(KRegistry.Index, reference);
            _refs.Remove(reference);
        }

        /// <summary>
        /// Reads t[key] with metamethods, inside a protected call.
        /// </summary>
        internal void GetField(int tableRef, object key)
        {
            PushRef(_helpers["get"]);
            PushRef(tableRef);
            ToLua.Push(L, key);
            CallHelper(2, 1);
        }

        internal int PushTraceback()
        {
            PushRef(_helpers["traceback"]);
            return lua.GetTop();
        }

        // ---- delegates made from Lua functions ----

        private static long DelegateKey(LuaFunction func, LuaTable self)
        {
            return ((long)func.GetReference() << 32) | (uint)(self == null ? 0 : self.GetReference());
        }

        public LuaDelegate GetLuaDelegate(LuaFunction func)
        {
            return GetLuaDelegate(func, null);
        }

        public LuaDelegate GetLuaDelegate(LuaFunction func, LuaTable self)
        {
            WeakReference<LuaDelegate> weak;
            LuaDelegate ld;
            if (_delegates.TryGetValue(DelegateKey(func, self), out weak) && weak.TryGetTarget(out ld))
            {
                return ld;
            }
            return null;
        }

        public void AddLuaDelegate(LuaDelegate target, LuaFunction func)
        {
            AddLuaDelegate(target, func, null);
        }

        public void AddLuaDelegate(LuaDelegate target, LuaFunction func, LuaTable self)
        {
            _delegates[DelegateKey(func, self)] = new WeakReference<LuaDelegate>(target);
        }

        public void DelayDispose(LuaBaseRef br)
        {
            if (br != null)
            {
                // Disposes br at once, whereas ToLua's DelayDispose queues the reference and frees
                // it later, on the main thread.
                br.Dispose();
            }
        }
    }
}
