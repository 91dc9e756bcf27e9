using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Framework
{
    /// <summary>
    /// GameObject helpers for C# and Lua: copies, children, lookups by name and path, components
    /// added once, layers, tags, visibility, renderer colours and tweens. A null object gives a
    /// null (or empty) result and changes nothing. The three Add...ToParent functions take the
    /// parent first.
    /// </summary>
    public static class GameObjectUtil
    {
        /// <summary>
        /// A copy of go (children and components included) beside it: under the same parent, with
        /// the same local position, rotation and scale, and the same name.
        /// </summary>
        public static GameObject Clone(GameObject go)
        {
            return go == null ? null : Clone(go, go.name);
        }

        public static GameObject Clone(GameObject go, string name)
        {
            return go == null ? null : Copy(go, go.transform.parent, name);
        }

        /// <summary>
        /// A copy of go under parent (at the roots when parent is null), keeping go's local position,
        /// rotation and scale; named as go unless a name is given.
        /// </summary>
        public static GameObject CloneAndSetParent(GameObject go, Transform parent)
        {
            return go == null ? null : Copy(go, parent, go.name);
        }

        public static GameObject CloneAndSetParent(GameObject go, Transform parent, string name)
        {
            return go == null ? null : Copy(go, parent, name);
        }

        /// <summary>
        /// Moves child (an existing object) under parent, keeping its local position, rotation and
        /// scale, renamed when a name is given. Returns child.
        /// </summary>
        public static GameObject AddChildToParent(GameObject parent, GameObject child)
        {
            return AddChildToParent(parent, child, null);
        }

        public static GameObject AddChildToParent(GameObject parent, GameObject child, string name)
        {
            if (child == null)
            {
                return null;
            }
            child.transform.SetParent(parent == null ? null : parent.transform, false);
            if (name != null)
            {
                child.name = name;
            }
            return child;
        }

        /// <summary>
        /// A new empty object under parent at its origin, on the parent's layer; it gets a
        /// RectTransform when the parent has one. Without a parent it is made at the roots.
        /// </summary>
        public static GameObject AddNewChildToParent(GameObject parent)
        {
            return AddNewChildToParent(parent, null);
        }

        public static GameObject AddNewChildToParent(GameObject parent, string name)
        {
            GameObject child = name == null ? new GameObject() : new GameObject(name);
            if (parent != null)
            {
                if (parent.transform is RectTransform)
                {
                    child.AddComponent<RectTransform>();
                }
                child.layer = parent.layer;
                child.transform.SetParent(parent.transform, false);
            }
            return child;
        }

        /// <summary>
        /// A copy of prefab under parent, with the prefab's local position, rotation and scale, named
        /// as the prefab unless a name is given.
        /// </summary>
        public static GameObject AddPrefabChildToParent(GameObject parent, GameObject prefab)
        {
            return prefab == null ? null : Copy(prefab, parent == null ? null : parent.transform, prefab.name);
        }

        public static GameObject AddPrefabChildToParent(GameObject parent, GameObject prefab, string name)
        {
            return prefab == null ? null : Copy(prefab, parent == null ? null : parent.transform, name ?? prefab.name);
        }

        private static GameObject Copy(GameObject original, Transform parent, string name)
        {
            GameObject copy = Object.Instantiate(original, parent, false);
            copy.name = name;
            return copy;
        }

        /// <summary>
        /// Destroys every child of go. They are deactivated and taken off go at once (so go has no
        /// children from now on) and destroyed at the end of the frame.
        /// </summary>
        public static void ClearChildren(GameObject go)
        {
            if (go == null)
            {
                return;
            }
            foreach (GameObject child in GetChildren(go))
            {
                child.SetActive(false);
                child.transform.SetParent(null, false);
                Object.Destroy(child);
            }
        }

        /// <summary>
        /// Destroys the object (a GameObject with its children, a component, an asset) at the end of
        /// the frame; nothing for null or an object already destroyed.
        /// </summary>
        public static void Destroy(this Object obj)
        {
            if (obj != null)
            {
                Object.Destroy(obj);
            }
        }

        /// <summary>
        /// Puts go back at its parent's origin: local position zero, no rotation, scale one.
        /// </summary>
        public static void Reset(GameObject go)
        {
            if (go == null)
            {
                return;
            }
            Transform t = go.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
        }

        /// <summary>
        /// The component of that type on go, added first when there is none.
        /// </summary>
        public static Component AddComponentOnce(this GameObject go, System.Type type)
        {
            if (go == null)
            {
                return null;
            }
            if (type == null)
            {
                throw new System.ArgumentNullException("type");
            }
            Component component = go.GetComponent(type);
            if (component == null)
            {
                component = go.AddComponent(type);
            }
            return component;
        }

        public static T AddComponentOnce<T>(this GameObject go) where T : Component
        {
            if (go == null)
            {
                return null;
            }
            T component = go.GetComponent<T>();
            if (component == null)
            {
                component = go.AddComponent<T>();
            }
            return component;
        }

        /// <summary>
        /// The direct child of go with that name (inactive ones included), or null.
        /// </summary>
        public static GameObject FindChild(GameObject go, string name)
        {
            if (go == null)
            {
                return null;
            }
            foreach (GameObject child in GetChildren(go))
            {
                if (child.name == name)
                {
                    return child;
                }
            }
            return null;
        }

        /// <summary>
        /// The object at a path of names below go, one level per name ("Panel/Buttons/Ok"), inactive
        /// ones included; null when any step is missing. An empty path is go itself.
        /// </summary>
        public static GameObject FindOffspring(GameObject go, string path)
        {
            if (go == null || path == null)
            {
                return null;
            }
            Transform found = go.transform.Find(path);
            return found == null ? null : found.gameObject;
        }

        /// <summary>
        /// The component of that type on the object at the path below go, or null.
        /// </summary>
        public static Object FindOffspringComponent(GameObject go, System.Type type, string path)
        {
            GameObject found = FindOffspring(go, path);
            if (found == null || type == null)
            {
                return null;
            }
            Component component = found.GetComponent(type);
            return component == null ? null : component;
        }

        /// <summary>
        /// Sets the layer of go and everything below it.
        /// </summary>
        public static void SetLayerRecursively(GameObject go, int layer)
        {
            foreach (GameObject node in Subtree(go))
            {
                node.layer = layer;
            }
        }

        /// <summary>
        /// Sets the tag of go and everything below it.
        /// </summary>
        public static void SetTagRecursively(GameObject go, string tag)
        {
            foreach (GameObject node in Subtree(go))
            {
                node.tag = tag;
            }
        }

        /// <summary>
        /// The direct children of go in order (inactive ones included); empty for null.
        /// </summary>
        public static GameObject[] GetChildren(GameObject go)
        {
            if (go == null)
            {
                return new GameObject[0];
            }
            Transform t = go.transform;
            GameObject[] children = new GameObject[t.childCount];
            for (int i = 0; i < children.Length; i++)
            {
                children[i] = t.GetChild(i).gameObject;
            }
            return children;
        }

        /// <summary>
        /// Shows or hides go by activating or deactivating it (nothing happens when it already is).
        /// </summary>
        public static void SetVisible(GameObject go, bool visible)
        {
            if (go != null && go.activeSelf != visible)
            {
                go.SetActive(visible);
            }
        }

        /// <summary>
        /// Tints every material of every renderer on go and below it. Each renderer gets its own
        /// material copies, so other objects sharing the materials keep their colour.
        /// </summary>
        public static void SetRendererMaterialColor(GameObject go, Color color)
        {
            if (go == null)
            {
                return;
            }
            foreach (Renderer renderer in go.GetComponentsInChildren<Renderer>(true))
            {
                foreach (Material material in renderer.materials)
                {
                    if (material != null)
                    {
                        material.color = color;
                    }
                }
            }
        }

        /// <summary>
        /// Kills the tweens of go and everything below it: those whose target is one of the objects
        /// or one of their components. Running tweens stop where they are.
        /// </summary>
        public static void ClearAllTween(GameObject go)
        {
            ClearAllTween(go, false);
        }

        /// <summary>
        /// As ClearAllTween(go); with complete each tween first jumps to its end and calls its
        /// OnComplete.
        /// </summary>
        public static void ClearAllTween(GameObject go, bool complete)
        {
            foreach (GameObject node in Subtree(go))
            {
                DOTween.Kill(node, complete);
                foreach (Component component in node.GetComponents<Component>())
                {
                    DOTween.Kill(component, complete);
                }
            }
        }

        /// <summary>
        /// go and every object below it, parents first (inactive ones included).
        /// </summary>
        private static List<GameObject> Subtree(GameObject go)
        {
            List<GameObject> nodes = new List<GameObject>();
            if (go != null)
            {
                foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
                {
                    nodes.Add(t.gameObject);
                }
            }
            return nodes;
        }
    }
}
