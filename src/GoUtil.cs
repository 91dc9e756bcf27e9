using System;
using System.Collections.Generic;
using Framework;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

/// <summary>
/// GameObject helpers for Lua and the scene code: UI alpha and visibility, colliders, shadows,
/// lookups, camera mirroring, Spine skeletons (world ones, SkeletonAnimation, and UI ones,
/// SkeletonGraphic, on the object or below it), effect life times, sorting orders, delayed
/// activation (AMDelayActive) and colours. A null object changes nothing and gives an empty result.
/// </summary>
public static class GoUtil
{
    // ---- UI and components ----

    public static void SetImageAlpha(Image image, float alpha)
    {
        if (image == null)
        {
            return;
        }
        Color color = image.color;
        color.a = alpha;
        image.color = color;
    }

    public static float GetImageAlpha(Image image)
    {
        return image == null ? 0f : image.color.a;
    }

    /// <summary>
    /// Enables or disables every collider on go and below it.
    /// </summary>
    public static void SetCollider(GameObject go, bool enable)
    {
        foreach (Collider collider in All<Collider>(go, true))
        {
            collider.enabled = enable;
        }
    }

    /// <summary>
    /// Turns shadow casting on or off for every renderer on go and below it.
    /// </summary>
    public static void SetCastShadow(GameObject go, bool cast)
    {
        foreach (Renderer renderer in All<Renderer>(go, true))
        {
            renderer.shadowCastingMode = cast ? ShadowCastingMode.On : ShadowCastingMode.Off;
        }
    }

    /// <summary>
    /// Shows or hides a UI object without deactivating it (its scripts and layout go on): through a
    /// CanvasGroup on it, added when missing, fully opaque and taking input, or transparent and
    /// letting input through.
    /// </summary>
    public static void SetUIVisible(GameObject go, bool visible)
    {
        if (go == null)
        {
            return;
        }
        CanvasGroup group = go.AddComponentOnce<CanvasGroup>();
        group.alpha = visible ? 1f : 0f;
        group.blocksRaycasts = visible;
        group.interactable = visible;
    }

    /// <summary>
    /// Lays out the UI object's RectTransform and everything below it now rather than at the end of
    /// the frame; nothing for an object without a RectTransform.
    /// </summary>
    public static void ForceRebuildLayoutImmediate(GameObject go)
    {
        RectTransform rect = go == null ? null : go.transform as RectTransform;
        if (rect != null)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(rect);
        }
    }

    /// <summary>
    /// The first object with that name below go, depth first in child order (inactive ones
    /// included; go itself is not a candidate), or null.
    /// </summary>
    public static GameObject FindChildRecursively(GameObject go, string name)
    {
        if (go == null)
        {
            return null;
        }
        Transform parent = go.transform;
        for (int i = 0; i < parent.childCount; i++)
        {
            GameObject child = parent.GetChild(i).gameObject;
            if (child.name == name)
            {
                return child;
            }
            GameObject found = FindChildRecursively(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    // ---- cameras ----

    /// <summary>
    /// Mirrors what the camera shows left to right; a second call puts it back.
    /// </summary>
    public static void MirrorFlipCamera(Camera cam)
    {
        MirrorFlipCamera(cam, 0);
    }

    /// <summary>
    /// Mirrors what the camera shows along an axis (0: left to right, 1: top to bottom, 2: both); a
    /// second call with the same axis puts it back.
    /// </summary>
    public static void MirrorFlipCamera(Camera cam, int axis)
    {
        if (cam == null)
        {
            return;
        }
        Vector3 scale;
        switch (axis)
        {
            case 0: scale = new Vector3(-1f, 1f, 1f); break;
            case 1: scale = new Vector3(1f, -1f, 1f); break;
            case 2: scale = new Vector3(-1f, -1f, 1f); break;
            default: throw new ArgumentOutOfRangeException("axis", axis, "axis must be 0 (x), 1 (y) or 2 (both)");
        }
        cam.projectionMatrix = cam.projectionMatrix * Matrix4x4.Scale(scale);
    }

    /// <summary>
    /// Makes the camera on go (or below it) mirrored left to right or not, as flip says. False when
    /// there is no camera.
    /// </summary>
    public static bool TryMirrorFlipCamera(GameObject go, bool flip)
    {
        Camera cam = go == null ? null : go.GetComponentInChildren<Camera>(true);
        if (cam == null)
        {
            return false;
        }
        bool flipped = cam.projectionMatrix.m00 < 0f;
        if (flipped != flip)
        {
            MirrorFlipCamera(cam, 0);
        }
        return true;
    }

    /// <summary>
    /// The camera's culling mask: one bit per layer it shows.
    /// </summary>
    public static int GetCameraCullingLayer(Camera cam)
    {
        return cam == null ? 0 : cam.cullingMask;
    }

    // ---- Spine ----

    private static Skeleton FindSkeleton(GameObject go)
    {
        ISkeletonAnimation animated = go == null ? null : go.GetComponentInChildren<ISkeletonAnimation>(true);
        return animated == null ? null : animated.Skeleton;
    }

    /// <summary>
    /// The names of the animations of the skeleton on go or below it; empty when there is none.
    /// </summary>
    public static string[] GetAllSpineAnimNames(GameObject go)
    {
        Skeleton skeleton = FindSkeleton(go);
        if (skeleton == null)
        {
            return new string[0];
        }
        List<string> names = new List<string>();
        foreach (Spine.Animation animation in skeleton.Data.Animations)
        {
            names.Add(animation.Name);
        }
        return names.ToArray();
    }

    public static bool IsBoneExist(GameObject go, string boneName)
    {
        Skeleton skeleton = FindSkeleton(go);
        return skeleton != null && skeleton.FindBone(boneName) != null;
    }

    /// <summary>
    /// Keeps follower on the bone of the skeleton on spineGo (or below it), from now on, every
    /// frame, until StopFollowBone.
    /// </summary>
    public static void StartFollowBone(GameObject follower, GameObject spineGo, string boneName)
    {
        if (follower == null)
        {
            return;
        }
        ISkeletonAnimation animated = spineGo == null ? null : spineGo.GetComponentInChildren<ISkeletonAnimation>(true);
        if (animated == null)
        {
            Debug.LogWarning("StartFollowBone: no skeleton on '" + (spineGo == null ? "null" : spineGo.name) + "'");
            return;
        }
        follower.AddComponentOnce<SpineBoneFollower>().Follow((Component)animated, boneName);
    }

    public static void StopFollowBone(GameObject follower)
    {
        SpineBoneFollower bf = follower == null ? null : follower.GetComponent<SpineBoneFollower>();
        if (bf != null)
        {
            bf.Stop();
        }
    }

    /// <summary>
    /// The duration in seconds of the named animation of the skeleton on go or below it; 0 when
    /// there is no such skeleton or animation.
    /// </summary>
    public static float GetSpineAnimTime(GameObject go, string animName)
    {
        Skeleton skeleton = FindSkeleton(go);
        Spine.Animation animation = skeleton == null ? null : skeleton.Data.FindAnimation(animName);
        return animation == null ? 0f : animation.Duration;
    }

    public static void PlaySpineAnim(GameObject go, string animName, bool loop)
    {
        PlaySpineAnim(go, animName, loop, true, false, 1f);
    }

    public static void PlaySpineAnim(GameObject go, string animName, bool loop, bool restart)
    {
        PlaySpineAnim(go, animName, loop, restart, false, 1f);
    }

    public static void PlaySpineAnim(GameObject go, string animName, bool loop, bool restart, bool queue)
    {
        PlaySpineAnim(go, animName, loop, restart, queue, 1f);
    }

    /// <summary>
    /// Plays the animation on track 0 of the SkeletonAnimation on go (or below it). restart false
    /// leaves the animation running when it is already the current one (only loop is updated);
    /// queue plays it after the current one ends instead of at once; timeScale is its speed. A
    /// missing skeleton or animation is logged and nothing is played.
    /// </summary>
    public static void PlaySpineAnim(GameObject go, string animName, bool loop, bool restart, bool queue, float timeScale)
    {
        SkeletonAnimation anim = go == null ? null : go.GetComponentInChildren<SkeletonAnimation>(true);
        Play(anim == null ? null : anim.AnimationState, go, animName, loop, restart, queue, timeScale);
    }

    /// <summary>
    /// Plays the animation once on track 0 of the SkeletonGraphic (a UI skeleton) on go or below it.
    /// </summary>
    public static void PlayUiSpienAnim(GameObject go, string animName)
    {
        PlayUiSpienAnim(go, animName, false);
    }

    public static void PlayUiSpienAnim(GameObject go, string animName, bool loop)
    {
        SkeletonGraphic graphic = go == null ? null : go.GetComponentInChildren<SkeletonGraphic>(true);
        Play(graphic == null ? null : graphic.AnimationState, go, animName, loop, true, false, 1f);
    }

    private static void Play(Spine.AnimationState state, GameObject go, string animName, bool loop, bool restart, bool queue, float timeScale)
    {
        if (go == null)
        {
            return;
        }
        if (state == null)
        {
            Debug.LogWarning("PlaySpineAnim: no skeleton on '" + go.name + "'");
            return;
        }
        Spine.Animation animation = state.Data.FindAnimation(animName);
        if (animation == null)
        {
            Debug.LogWarning("PlaySpineAnim: no animation '" + animName + "' on '" + go.name + "'");
            return;
        }
        TrackEntry current = state.GetCurrent(0);
        if (!restart && !queue && current != null && current.Animation == animation)
        {
            current.Loop = loop;
            current.TimeScale = timeScale;
            return;
        }
        TrackEntry entry = queue ? state.AddAnimation(0, animation, loop, 0f) : state.SetAnimation(0, animation, loop);
        entry.TimeScale = timeScale;
    }

    // ---- effects and sorting ----

    /// <summary>
    /// Seconds until the particle effect on go (and below it) has played out: for each particle
    /// system, the AMDelayActive delays on it and its parents up to go, its start delay, its duration
    /// and its particles' longest life; the longest of these. -1 when one of them loops (it never
    /// ends), 0 without particle systems.
    /// </summary>
    public static float ComputeEffectLifeTime(GameObject go)
    {
        float life = 0f;
        foreach (ParticleSystem ps in All<ParticleSystem>(go, true))
        {
            ParticleSystem.MainModule main = ps.main;
            if (main.loop)
            {
                return -1f;
            }
            float delay = 0f;
            for (Transform t = ps.transform; t != null; t = t.parent)
            {
                AMDelayActive da = t.GetComponent<AMDelayActive>();
                if (da != null)
                {
                    delay += da.delayTime;
                }
                if (t.gameObject == go)
                {
                    break;
                }
            }
            life = Mathf.Max(life, delay + main.startDelay.constantMax + main.duration + main.startLifetime.constantMax);
        }
        return life;
    }

    /// <summary>
    /// Sets the sorting order of the renderers and canvases on go (with includeChildren: also on
    /// everything below it, inactive objects included). Canvases get overrideSorting so the order
    /// counts.
    /// </summary>
    public static void SetSortingOrder(GameObject go, int order)
    {
        SetSortingOrder(go, order, false);
    }

    public static void SetSortingOrder(GameObject go, int order, bool includeChildren)
    {
        foreach (Renderer renderer in All<Renderer>(go, includeChildren))
        {
            renderer.sortingOrder = order;
        }
        foreach (Canvas canvas in All<Canvas>(go, includeChildren))
        {
            SetCanvasOrder(canvas, order);
        }
    }

    /// <summary>
    /// Moves the sorting orders as SetSortingOrder covers them, keeping the differences between
    /// them: the lowest becomes order and the others keep their distance above it (an effect's
    /// layers stay in their order).
    /// </summary>
    public static void SetSortingOrderConstraint(GameObject go, int order)
    {
        SetSortingOrderConstraint(go, order, false);
    }

    public static void SetSortingOrderConstraint(GameObject go, int order, bool includeChildren)
    {
        List<Renderer> renderers = All<Renderer>(go, includeChildren);
        List<Canvas> canvases = All<Canvas>(go, includeChildren);
        if (renderers.Count == 0 && canvases.Count == 0)
        {
            return;
        }
        int lowest = int.MaxValue;
        foreach (Renderer renderer in renderers)
        {
            lowest = Math.Min(lowest, renderer.sortingOrder);
        }
        foreach (Canvas canvas in canvases)
        {
            lowest = Math.Min(lowest, canvas.sortingOrder);
        }
        int shift = order - lowest;
        foreach (Renderer renderer in renderers)
        {
            renderer.sortingOrder += shift;
        }
        foreach (Canvas canvas in canvases)
        {
            SetCanvasOrder(canvas, canvas.sortingOrder + shift);
        }
    }

    /// <summary>
    /// As SetSortingOrder, but only for the renderers and canvases whose order is greater than zero
    /// (those raised above the base); the others keep their order.
    /// </summary>
    public static void SetSortingOrderGreatZero(GameObject go, int order)
    {
        SetSortingOrderGreatZero(go, order, false);
    }

    public static void SetSortingOrderGreatZero(GameObject go, int order, bool includeChildren)
    {
        foreach (Renderer renderer in All<Renderer>(go, includeChildren))
        {
            if (renderer.sortingOrder > 0)
            {
                renderer.sortingOrder = order;
            }
        }
        foreach (Canvas canvas in All<Canvas>(go, includeChildren))
        {
            if (canvas.sortingOrder > 0)
            {
                SetCanvasOrder(canvas, order);
            }
        }
    }

    private static void SetCanvasOrder(Canvas canvas, int order)
    {
        canvas.overrideSorting = true;
        canvas.sortingOrder = order;
    }

    /// <summary>
    /// The sorting order of go: of its first renderer, else of its canvas; 0 without either.
    /// </summary>
    public static int GetSortingOrder(GameObject go)
    {
        return GetSortingOrder(go, false);
    }

    /// <summary>
    /// With includeChildren: the highest sorting order among the renderers and canvases on go and
    /// below it (what must be passed to draw over all of it); 0 without any.
    /// </summary>
    public static int GetSortingOrder(GameObject go, bool includeChildren)
    {
        if (go == null)
        {
            return 0;
        }
        if (!includeChildren)
        {
            Renderer renderer = go.GetComponent<Renderer>();
            if (renderer != null)
            {
                return renderer.sortingOrder;
            }
            Canvas canvas = go.GetComponent<Canvas>();
            return canvas == null ? 0 : canvas.sortingOrder;
        }
        bool any = false;
        int highest = int.MinValue;
        foreach (Renderer renderer in All<Renderer>(go, true))
        {
            highest = Math.Max(highest, renderer.sortingOrder);
            any = true;
        }
        foreach (Canvas canvas in All<Canvas>(go, true))
        {
            highest = Math.Max(highest, canvas.sortingOrder);
            any = true;
        }
        return any ? highest : 0;
    }

    /// <summary>
    /// Shows or hides what go draws without deactivating it: every renderer and UI graphic on go and
    /// below it is enabled or disabled.
    /// </summary>
    public static void SetVisible(GameObject go, bool visible)
    {
        foreach (Renderer renderer in All<Renderer>(go, true))
        {
            renderer.enabled = visible;
        }
        foreach (Graphic graphic in All<Graphic>(go, true))
        {
            graphic.enabled = visible;
        }
    }

    // ---- delayed activation ----

    /// <summary>
    /// The AMDelayActive on go, or null.
    /// </summary>
    public static AMDelayActive GetDelayActive(GameObject go)
    {
        if (go == null)
        {
            return null;
        }
        AMDelayActive da = go.GetComponent<AMDelayActive>();
        return da == null ? null : da;
    }

    /// <summary>
    /// Arms every AMDelayActive on go and below it again: each hides what it holds and counts its
    /// delay from now (or from when its object becomes active), as a fresh copy of the effect would.
    /// </summary>
    public static void EnabledAMDelay(GameObject go)
    {
        foreach (AMDelayActive da in All<AMDelayActive>(go, true))
        {
            da.enabled = false;
            da.enabled = true;
        }
    }

    // ---- colours and misc ----

    /// <summary>
    /// Sets the red, green and blue of go's colour, keeping its alpha. The colour is that of its UI
    /// graphic or sprite renderer, or else of material number index of its renderer.
    /// </summary>
    public static void SetColorRGB(GameObject go, int index, float r, float g, float b)
    {
        SetColor(go, index, r, g, b, null);
    }

    /// <summary>
    /// As SetColorRGB, with the alpha too.
    /// </summary>
    public static void SetColorRGBA(GameObject go, int index, float r, float g, float b, float a)
    {
        SetColor(go, index, r, g, b, a);
    }

    private static void SetColor(GameObject go, int index, float r, float g, float b, float? a)
    {
        if (go == null)
        {
            return;
        }
        Graphic graphic = go.GetComponent<Graphic>();
        if (graphic != null)
        {
            graphic.color = WithRGB(graphic.color, r, g, b, a);
            return;
        }
        SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
        if (sprite != null)
        {
            sprite.color = WithRGB(sprite.color, r, g, b, a);
            return;
        }
        Renderer renderer = go.GetComponent<Renderer>();
        if (renderer == null)
        {
            return;
        }
        Material[] materials = renderer.materials;
        if (index < 0 || index >= materials.Length)
        {
            throw new ArgumentOutOfRangeException("index", index, "'" + go.name + "' has " + materials.Length + " materials");
        }
        materials[index].color = WithRGB(materials[index].color, r, g, b, a);
    }

    private static Color WithRGB(Color color, float r, float g, float b, float? a)
    {
        return new Color(r, g, b, a ?? color.a);
    }

    /// <summary>
    /// The angle in degrees, from 0 to 180, between the vectors (x1, y1, z1) and (x2, y2, z2).
    /// </summary>
    public static float Angle(float x1, float y1, float z1, float x2, float y2, float z2)
    {
        return Vector3.Angle(new Vector3(x1, y1, z1), new Vector3(x2, y2, z2));
    }

    /// <summary>
    /// A copy of the object (a GameObject, or a component's GameObject) at the roots, at world
    /// position (x, y, z) with the original's rotation.
    /// </summary>
    public static GameObject Instantiate(UnityEngine.Object original, float x, float y, float z)
    {
        if (original == null)
        {
            return null;
        }
        GameObject source = original as GameObject;
        if (source == null)
        {
            Component component = original as Component;
            if (component == null)
            {
                throw new ArgumentException("Instantiate: '" + original.name + "' is not a GameObject or a component");
            }
            source = component.gameObject;
        }
        return UnityEngine.Object.Instantiate(source, new Vector3(x, y, z), source.transform.rotation);
    }

    /// <summary>
    /// The components of type T on go (with children: also below it, inactive objects included).
    /// </summary>
    private static List<T> All<T>(GameObject go, bool includeChildren)
    {
        if (go == null)
        {
            return new List<T>();
        }
        return new List<T>(includeChildren ? go.GetComponentsInChildren<T>(true) : go.GetComponents<T>());
    }
}
