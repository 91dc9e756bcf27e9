/*
 * Lets Lua class instances act as components of a GameObject. One container per object holds
 * entries, each pairing an instance with the Awake, OnEnable, Update, OnDisable, OnDestroy and
 * trigger functions found on it. The container forwards Unity's callbacks of those names to every
 * entry in the order the entries were added. Add creates the container if needed, builds the
 * instance through the class's New with the container as argument, and registers it under the
 * class's __cname, refusing a name already held. Lookups match a class against each instance and
 * the chain of super tables above it. Each dispatch walks a snapshot in _tempList, and OnDestroy
 * disposes all entries and drops both lists.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;

namespace Framework
{
    public class LuaComponentContainer : MonoBehaviour
    {
        /// <summary>
        /// Set when Unity runs Awake. Add reads it to decide whether a new entry's Awake must be
        /// called by hand.
        /// </summary>
        private bool _isAwakeInvoked = false;
        /// <summary>
        /// True while Awake calls into Lua. Unity's OnEnable follows Awake and enables what is added
        /// then.
        /// </summary>
        private bool _isAwaking = false;

        /// <summary>
        /// Names of the registered entries, kept in step with _entries by AddEntry and RemoveEntry
        /// and used for the duplicate check. As a public List&lt;string&gt; field, Unity serializes
        /// it, while _entries is not serialized, so a copied object can carry names without
        /// entries.
        /// </summary>
        public List<string> compNames = new List<string>();
        private List<LuaComponentEntry> _entries = new List<LuaComponentEntry>();
        /// <summary>
        /// Every dispatch appends a copy of _entries here and walks only its own part, so a callback
        /// that adds or removes components doesn't change the list being walked. A dispatch nested
        /// in another (OnDisable when a callback hides the object) clears the list at its end,
        /// which ends the outer walk.
        /// </summary>
        private List<LuaComponentEntry> _tempList = new List<LuaComponentEntry>();

        /// <summary>
        /// Functions are looked up once at construction, so functions set on the Lua table
        /// afterwards are not called. A missing function stays null and every dispatch skips it.
        /// </summary>
        public class LuaComponentEntry
        {
            public LuaComponentContainer container;
            public string compName;
            public LuaTable compTarget;

            public LuaFunction awakeFunc;
            public LuaFunction enableFunc;
            public LuaFunction updateFunc;
            public LuaFunction disableFunc;
            public LuaFunction destroyFunc;

            public LuaFunction triggerEnterFunc;
            public LuaFunction triggerExitFunc;

            public LuaComponentEntry(string name, LuaTable target)
            {
                compName = name;
                compTarget = target;

                awakeFunc = target.GetLuaFunction("Awake");
                enableFunc = target.GetLuaFunction("OnEnable");
                updateFunc = target.GetLuaFunction("Update");
                disableFunc = target.GetLuaFunction("OnDisable");
                destroyFunc = target.GetLuaFunction("OnDestroy");

                triggerEnterFunc = target.GetLuaFunction("OnTriggerEnter");
                triggerExitFunc = target.GetLuaFunction("OnTriggerExit");
            }

            /// <summary>
            /// Once compTarget is cleared, any dispatch still walking a snapshot that holds this
            /// entry skips it.
            /// </summary>
            public void Dispose()
            {
				compName = null;
				compTarget = null;
				awakeFunc = null;
				enableFunc = null;
				updateFunc = null;
				disableFunc = null;
				destroyFunc = null;
				triggerEnterFunc = null;
				triggerExitFunc = null;
            }
        }

        /// <summary>
        /// Returns the existing instance if the object already has one of this class or a subclass.
        /// Returns null if the class has no New or New returns nothing. If AddEntry refuses the
        /// name, the new instance is still returned but is not registered and gets no lifecycle
        /// calls.
        /// </summary>
        public static LuaTable Add(GameObject go, LuaTable tableClass)
        {
            LuaComponentContainer container = GameObjectUtil.AddComponentOnce<LuaComponentContainer>(go);

            LuaTable luaComp = container.GetLuaComponent(tableClass);
            if (luaComp != null)
            {
                return luaComp;
            }

            string compName = tableClass.GetStringField("__cname");
            LuaFunction newFunc = tableClass.GetLuaFunction("New");
            if (newFunc == null)
            {
                return null;
            }

            // New receives the container as its only argument.
            luaComp = newFunc.Invoke<LuaComponentContainer, LuaTable>(container);
            if (luaComp == null)
            {
                return null;
            }

            LuaComponentEntry entry = container.AddEntry(compName, luaComp);
            // Unity has already run this container's Awake and won't run it again for the new
            // entry. So Awake is called by hand, and OnEnable too when Unity would treat the
            // object as enabled, unless Unity's OnEnable is still to come after the running Awake.
            // If the container was added to an inactive object, its own Awake covers the entry
            // later.
            if (entry != null && container.IsAwakeInvoked)
            {
                if (entry.awakeFunc != null)
                {
                    entry.awakeFunc.Call(entry.compTarget);
                }

                if (go.activeInHierarchy && container.enabled && !container._isAwaking && entry.enableFunc != null)
                {
                    entry.enableFunc.Call(entry.compTarget);
                }
            }

            return luaComp;
        }

        /// <summary>
        /// Unlike the overload below, this adds a container when the object has none.
        /// </summary>
        public static LuaComponentContainer Get(GameObject go)
        {
            return GameObjectUtil.AddComponentOnce<LuaComponentContainer>(go);
        }

        public static LuaTable Get(GameObject go, LuaTable tableClass)
        {
            LuaComponentContainer container = go.GetComponent<LuaComponentContainer>();
            if (container == null)
            {
                return null;
            }

            return container.GetLuaComponent(tableClass);
        }

        public static void Remove(GameObject go, LuaTable tableClass)
        {
            LuaComponentContainer container = go.GetComponent<LuaComponentContainer>();
            if (container == null)
            {
                return;
            }

            string compName = container.GetLuaComponentName(tableClass);
            if (!string.IsNullOrEmpty(compName))
            {
                container.RemoveEntry(compName);
            }
        }

        public bool IsAwakeInvoked
        {
            get { return _isAwakeInvoked; }
            set { _isAwakeInvoked = value; }
        }

        /// <summary>
        /// For each entry in order, compares clazzName with the instance's own __cname, then with
        /// each super table's, until a table has no super. Example: for an entry whose class B has
        /// super A, asking for A returns that B instance. The first matching entry wins.
        /// </summary>
        public LuaTable GetLuaComponent(LuaTable tableClass)
        {
            string clazzName = tableClass.GetStringField("__cname");
            int len = _entries.Count;
            for (int i = 0; i < len; i++)
            {
                LuaTable classType = _entries[i].compTarget;
                while (classType != null)
                {
                    if (classType.GetStringField("__cname") == clazzName)
                    {
                        return _entries[i].compTarget;
                    }
                    else
                    {
                        classType = classType.GetTableField("super");
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same walk as GetLuaComponent, but returns the entry's registered name for RemoveEntry.
        /// It also stops when super leads straight back to the instance table it started from.
        /// </summary>
        public string GetLuaComponentName(LuaTable tableClass)
        {
            string clazzName = tableClass.GetStringField("__cname");
            int len = _entries.Count;
            for (int i = 0; i < len; i++)
            {
                LuaTable classType = _entries[i].compTarget;
                while (classType != null)
                {
                    if (classType.GetStringField("__cname") == clazzName)
                    {
                        return _entries[i].compName;
                    }
                    else
                    {
                        classType = classType.GetTableField("super");
                        if (classType == _entries[i].compTarget)
                        {
                            classType = null;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Entries are appended, so dispatches call them in the order they were added. Returns null
        /// and adds nothing when the name is already held.
        /// </summary>
        public LuaComponentEntry AddEntry(string compName, LuaTable compTarget)
        {
            if (compNames.Contains(compName))
			{
				return null;
			}
			compNames.Add(compName);

			LuaComponentEntry entry = new LuaComponentEntry(compName, compTarget);
			entry.container = this;
            _entries.Add(entry);
            return entry;
        }

        /// <summary>
        /// OnDisable is called only while Unity would treat the component as enabled, then
        /// OnDestroy runs, so a removed component gets the same closing calls as a destroyed
        /// object. An unknown name does nothing.
        /// </summary>
        public void RemoveEntry(string compName)
        {
			bool ret = compNames.Remove(compName);
			if (!ret) return;

            int len = _entries.Count;
            for (int i = len - 1; i > -1; i--)
            {
                if (_entries[i].compName == compName)
                {
					if (this.gameObject.activeInHierarchy && this.enabled && _entries[i].disableFunc != null)
					{
						_entries[i].disableFunc.Call(_entries[i].compTarget);
					}
					
                    if (_entries[i].destroyFunc != null)
                    {
                        _entries[i].destroyFunc.Call(_entries[i].compTarget);
                    }
					
					_entries[i].Dispose();
                    _entries.RemoveAt(i);
                    break;
                }
            }
        }

        private void Awake()
        {
            // Both flags are set before any Lua Awake runs, so an Add made from inside one calls
            // the new entry's Awake itself and leaves OnEnable to Unity.
            _isAwakeInvoked = true;
            _isAwaking = true;

            int start = _tempList.Count;
            _tempList.AddRange(_entries);

            // len is fixed before the loop, so entries added by a callback during this pass go
            // into _entries only and are first called on the next dispatch.
            int len = _tempList.Count;
            for (int i = start; i < len; i++)
            {
                if (i >= _tempList.Count) break;
                if (_tempList[i].compTarget != null && _tempList[i].awakeFunc != null)
                {
                    _tempList[i].awakeFunc.Call(_tempList[i].compTarget);
                }
            }

            _isAwaking = false;
            _tempList.Clear();
        }

        private void Update()
        {
            int start = _tempList.Count;
            _tempList.AddRange(_entries);

            int len = _tempList.Count;
            for (int i = start; i < len; i++)
            {
                if (i >= _tempList.Count)
                {
                    break;
                }

                if (_tempList[i].compTarget != null && _tempList[i].updateFunc != null)
                {
                    _tempList[i].updateFunc.Call(_tempList[i].compTarget);
                }
            }

            _tempList.Clear();
        }

        private void OnTriggerEnter(Collider collider)
        {
            int start = _tempList.Count;
            _tempList.AddRange(_entries);

            int len = _tempList.Count;
            for (int i = start; i < len; i++)
            {
                if (i >= _tempList.Count) break;
                if (_tempList[i].compTarget != null && _tempList[i].triggerEnterFunc != null)
                {
                    // Lua receives the instance first, then the collider.
                    _tempList[i].triggerEnterFunc.Call(_tempList[i].compTarget, collider);
                }
            }

            _tempList.Clear();
        }

        private void OnTriggerExit(Collider collider)
        {
            int start = _tempList.Count;
            _tempList.AddRange(_entries);

            int len = _tempList.Count;
            for (int i = start; i < len; i++)
            {
                if (i >= _tempList.Count) break;
                if (_tempList[i].compTarget != null && _tempList[i].triggerExitFunc != null)
                {
                    _tempList[i].triggerExitFunc.Call(_tempList[i].compTarget, collider);
                }
            }

            _tempList.Clear();
        }
		
		private void OnEnable()
        {
            int start = _tempList.Count;
            _tempList.AddRange(_entries);

            int len = _tempList.Count;
            for (int i = start; i < len; i++)
            {
                if (i >= _tempList.Count) break;
                if (_tempList[i].compTarget != null && _tempList[i].enableFunc != null)
                {
                    _tempList[i].enableFunc.Call(_tempList[i].compTarget);
                }
            }

            _tempList.Clear();
        }

        private void OnDisable()
        {
            int start = _tempList.Count;
            _tempList.AddRange(_entries);

            int len = _tempList.Count;
            for (int i = start; i < len; i++)
            {
                if (i >= _tempList.Count) break;
                if (_tempList[i].compTarget != null && _tempList[i].disableFunc != null)
                {
                    _tempList[i].disableFunc.Call(_tempList[i].compTarget);
                }
            }

            _tempList.Clear();
        }

        private void OnDestroy()
        {
            int start = _tempList.Count;
            _tempList.AddRange(_entries);

            int len = _tempList.Count;
            for (int i = start; i < len; i++)
            {
                if (i >= _tempList.Count) break;
                if (_tempList[i].compTarget != null && _tempList[i].destroyFunc != null)
                {
                    _tempList[i].destroyFunc.Call(_tempList[i].compTarget);
                }

                // Every entry is disposed, whether or not it has an OnDestroy function.
                _tempList[i].Dispose();
            }

			_tempList.Clear();
            _entries.Clear();

            // With both lists null, a later Add, lookup or removal on this container instance
            // throws.
            _tempList = null;
            _entries = null;
        }
    }
}
