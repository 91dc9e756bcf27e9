/*
 * Every event is either done here in C# or passed on to Lua through CallLua. The C# events call
 * into GoUtil, GameObjectUtil and the camera, fade and follow components on the object they are
 * given. The Lua events hand their arguments over unchanged, in declared order. The two fields set
 * by the constructor are the only state, and they never change afterwards, so one handler can
 * serve any number of takes.
 */
using Framework;
using LuaInterface;
using UnityEngine;

/// <summary>
/// The program's handler of take events. What the cut-scene components offer is done here: moves,
/// Spine animations (GoUtil), showing and hiding effects, sorting orders, the colour fade
/// (AMCameraColorFade), the camera's field of view or size (AMCameraFovFade, for setTargetPos),
/// shakes (the follow camera's CameraShake on a follow camera, AMCameraShake on anything else) and
/// following a target (AMFollowTarget). Every other event goes to the game's Lua handler as
/// handler([target,] eventName, arguments...), the event's name being the take's name for it.
/// </summary>
public class AMEventHandler : IAMEventHandler
{
    /// <summary>
    /// When this is null, CallLua returns at once, so every Lua event is dropped without error
    /// while the C# events still run.
    /// </summary>
    private LuaFunction _luaHandler;
    /// <summary>
    /// When set, this is pushed before the event name, so the Lua handler gets it as its first
    /// argument.
    /// </summary>
    private LuaTable _luaHandlerTarget;

    /// <summary>
    /// When the target is left out, the Lua handler gets the event name as its first argument.
    /// </summary>
    public AMEventHandler(LuaFunction luaHandler, LuaTable luaHandlerTarget = null)
    {
        _luaHandler = luaHandler;
        _luaHandlerTarget = luaHandlerTarget;
    }

    /// <summary>
    /// Lua gets one argument per entry of args after the name, plus the target if there is one. For
    /// example, OnTalk with a target gives the handler five arguments: target, name, obj, talkId
    /// and param1.
    /// </summary>
    private void CallLua(string eventName, params object[] args)
    {
        if (_luaHandler == null)
        {
            return;
        }
        // The order is fixed: BeginPCall first, then every push, then PCall once all arguments are
        // on the stack, then EndPCall.
        _luaHandler.BeginPCall();
        if (_luaHandlerTarget != null)
        {
            _luaHandler.Push(_luaHandlerTarget);
        }
        _luaHandler.Push(eventName);
        foreach (object arg in args)
        {
            _luaHandler.Push(arg);
        }
        _luaHandler.PCall();
        _luaHandler.EndPCall();
    }

    /// <summary>
    /// The world position is set at once, with no tween and no use of the take's coordinate space.
    /// </summary>
    public void Move(GameObject obj, Vector3 position)
    {
        obj.transform.position = position;
    }

    public void OnPlaySpineAnimation(GameObject obj, string animName, bool loop, bool restart, float timeScale)
    {
        GoUtil.PlaySpineAnim(obj, animName, loop, restart, false, timeScale);
    }

    public void OnActiveEffect(GameObject obj, bool active)
    {
        obj.SetActive(active);
    }

    /// <summary>
    /// The same as OnActiveEffect(obj, false).
    /// </summary>
    public void OnDeActiveEffect(GameObject obj)
    {
        obj.SetActive(false);
    }

    public void OnChangeSortingLayer(GameObject obj, int sortingOrder)
    {
        GoUtil.SetSortingOrder(obj, sortingOrder, true);
    }

    public void OnFadeColorCamera(GameObject obj, Camera camera, float fadeInTime, float holdTime, float fadeOutTime, int sortingOrder, Color fromColor, Color toColor, AMTween.EaseType easeType, AnimationCurve curve, AMTween.EaseType easeTypeFadeOut, int loopCount)
    {
        // The event fires at its delay, so the fade itself starts at once.
        AMCameraColorFade.StartFade(obj, sortingOrder, 0f, fadeInTime, holdTime, fadeOutTime, easeType, curve, easeTypeFadeOut, fromColor, toColor, loopCount, camera);
    }

    /// <summary>
    /// camera must not be null, since its GameObject carries the AMCameraFovFade. The take's int
    /// ease is cast straight to AMTween.EaseType.
    /// </summary>
    public void OnSetTargetPosition(GameObject obj, Camera camera, float duration, float delay, float from, float to, int easeType)
    {
        AMCameraFovFade.Begin(camera.gameObject, duration, delay, from, to, (AMTween.EaseType)easeType, null);
    }

    public void OnCameraShark(GameObject obj, AMCameraShake.ShakeMode mode, int shakeCount, float uniformRange, Vector3 shakeRange, float shakeCD, bool uniformCenter, bool shakeFadeOut, bool shakeResetPosition)
    {
        CameraFollowBase follow = obj.GetComponent<CameraFollowBase>();
        // The follow camera's shake lasts shakeCount * shakeCD seconds, so 5 moves every 0.1 gives
        // 0.5. Its strength is uniformRange for Sphere and the length of shakeRange for the other
        // modes, so (3, 4, 0) gives 5. Random, Bounce and Dir all become a Screen shake.
        // uniformCenter and shakeResetPosition have no effect on this path.
        if (follow != null)
        {
            // A follow camera places itself every frame; its own shake adds to that place.
            follow.shaker.Shake(shakeCount * shakeCD, mode == AMCameraShake.ShakeMode.Sphere ? uniformRange : shakeRange.magnitude,
                mode == AMCameraShake.ShakeMode.Sphere ? ShakeMode.Sphere : ShakeMode.Screen, shakeFadeOut ? 0.1f : 0f);
            return;
        }
        // Shake takes obj's current position as the start, resets the move count and re-enables
        // the component, so a new shake replaces one still running.
        GameObjectUtil.AddComponentOnce<AMCameraShake>(obj).Shake(mode, shakeCount, uniformRange, shakeRange, shakeCD, uniformCenter, shakeFadeOut, shakeResetPosition);
    }

    public void OnFollowTarget(GameObject obj, GameObject target, string boneName, Vector3 offset, bool followZPosition, bool followFlipX, bool offsetUseWorld, bool isFlipX, float time, float param8, float param9, bool param10, bool param11, bool param12)
    {
        // A null target is passed on as null, and the follow then leaves obj where it is. Follow
        // restarts the elapsed time and places obj on the same call.
        GameObjectUtil.AddComponentOnce<AMFollowTarget>(obj).Follow(target == null ? null : target.transform, boneName, offset, followZPosition, followFlipX, offsetUseWorld, isFlipX, time);
    }

    /// <summary>
    /// Disabling stops LateUpdate, so obj stays where it was last placed. The component stays on
    /// obj, and a later OnFollowTarget re-enables it through Follow.
    /// </summary>
    public void OnStopFollowTarget(GameObject obj)
    {
        AMFollowTarget follow = obj.GetComponent<AMFollowTarget>();
        // With no follow on obj there is nothing to stop.
        if (follow != null)
        {
            follow.enabled = false;
        }
    }

    public void OnPlayAnimation(GameObject obj, string clipName, WrapMode wrapMode, float param1, float param2)
    {
        CallLua(AMEventNode.PLAYANIMATION, obj, clipName, wrapMode, param1, param2);
    }

    public void OnPauseEffect(GameObject obj)
    {
        CallLua(AMEventNode.PAUSEEFFECT, obj);
    }

    public void OnResumeEffect(GameObject obj)
    {
        CallLua(AMEventNode.RESUMEEFFECT, obj);
    }

    public void OnPlayEffect(GameObject obj, string effectName, Vector3 position, bool param)
    {
        CallLua(AMEventNode.PLAYEFFECT, obj, effectName, position, param);
    }

    public void DestroySelf(GameObject obj)
    {
        CallLua(AMEventNode.DESTROYSELF, obj);
    }

    /// <summary>
    /// The AMCollisionData object itself goes to Lua, so the handler reads its fields there.
    /// </summary>
    public void OnHurtEx(AMCollisionData data)
    {
        CallLua(AMEventNode.HURTEX, data);
    }

    public void OnCollision(AMCollisionData data)
    {
        CallLua(AMEventNode.ONCOLLISION, data);
    }

    public void OnPlaySound(GameObject obj, string soundName, float volume)
    {
        CallLua(AMEventNode.PLAYSOUND, obj, soundName, volume);
    }

    public void OnPlayFmodAudio(string eventName)
    {
        CallLua(AMEventNode.PLAYFMODAUDIO, eventName);
    }

    public void OnBulletStart(GameObject obj, float param0, float param1)
    {
        CallLua(AMEventNode.BULLETSTART, obj, param0, param1);
    }

    public void OnSendMsg(GameObject obj, string param0, string param1, string param2, string param3)
    {
        CallLua(AMEventNode.SENDMSG, obj, param0, param1, param2, param3);
    }

    public void OnTalk(GameObject obj, int talkId, float param1)
    {
        CallLua(AMEventNode.TALK, obj, talkId, param1);
    }

    public void OnPlayStory(GameObject obj, int storyId)
    {
        CallLua(AMEventNode.STORY, obj, storyId);
    }

    public void OnResetTransform(GameObject obj)
    {
        CallLua(AMEventNode.RESETTRANSFORM, obj);
    }

    public void OnShowUI(GameObject obj, string uiName, bool show)
    {
        CallLua(AMEventNode.SHOWUI, obj, uiName, show);
    }

    /// <summary>
    /// No object is pushed for this event, so hideDelay comes right after the event name.
    /// </summary>
    public void OnSkillCamera(float hideDelay, int sortingOrder, Color fromColor, Color toColor, AMTween.EaseType easeType, AnimationCurve curve, bool isDestoryed, bool isUIEffect, bool param)
    {
        CallLua(AMEventNode.SKILLCAMERA, hideDelay, sortingOrder, fromColor, toColor, easeType, curve, isDestoryed, isUIEffect, param);
    }

    public void OnSkillCameraFinish()
    {
        // The name here is the literal string, not an AMEventNode constant, and the handler gets
        // no other arguments.
        CallLua("SkillCameraFinish");
    }

    public void OnShowNotTargets(GameObject obj, bool show)
    {
        CallLua(AMEventNode.SHOWNOTTARGETS, obj, show);
    }

    public void OnSetMainPlayerPosition(GameObject obj, Vector3 position)
    {
        CallLua(AMEventNode.SETMAINPLAYERPOSITION, obj, position);
    }

    public void OnLineRenderer(GameObject obj, GameObject son, string sonNode, Vector3 sonOffset, GameObject parent, string parentNode, Vector3 parentOffset, float param6, float param7, int param8, float param9, AMTween.EaseType easeType, bool param)
    {
        CallLua(AMEventNode.LINERENDERER, obj, son, sonNode, sonOffset, parent, parentNode, parentOffset, param6, param7, param8, param9, easeType, param);
    }

    public void OnLinkingTarget(GameObject obj, GameObject son, AMLinkingTarget.TargetNodeMode sonMode, string sonNode, Vector3 sonOffset, GameObject parent, AMLinkingTarget.TargetNodeMode parentMode, string parentNode, Vector3 parentOffset, float param6, float param7, float param8, AMTween.EaseType easeType, bool param)
    {
        CallLua(AMEventNode.LINKINGTARGET, obj, son, sonMode, sonNode, sonOffset, parent, parentMode, parentNode, parentOffset, param6, param7, param8, easeType, param);
    }

    public void OnSkillWithDraw(GameObject obj)
    {
        CallLua(AMEventNode.SKILLWITHDRAW, obj);
    }

    public void OnDestroyNpc(GameObject obj, int npcId)
    {
        CallLua(AMEventNode.DESTROYNPC, obj, npcId);
    }

    public void OnUIFollowBone(GameObject obj, string boneName)
    {
        CallLua(AMEventNode.UIFOLLOWBONE, obj, boneName);
    }

    public void OnUIStopFollowBone(GameObject obj)
    {
        CallLua(AMEventNode.UISTOPFOLLOWBONE, obj);
    }

    public void OnStopAnimator(GameObject obj)
    {
        CallLua(AMEventNode.STOPANIMATOR, obj);
    }

    public void OnHideSelf(GameObject obj, bool hide)
    {
        CallLua(AMEventNode.ONHIDESELF, obj, hide);
    }

    public void OnHideBuffEffects(GameObject obj, bool hide)
    {
        CallLua(AMEventNode.ONHIDEBUFFEFFECTS, obj, hide);
    }

    public void OnStartFakeFmt(GameObject obj, Camera camera, float[] positions, float[] scales, int param0)
    {
        // The position and scale arrays are pushed as they are.
        CallLua(AMEventNode.STARTFAKEFMT, obj, camera, positions, scales, param0);
    }

    public void OnStopFakeFmt(GameObject obj)
    {
        CallLua(AMEventNode.STOPFAKEFMT, obj);
    }

    public void OnResumeTargetPosition(GameObject obj)
    {
        CallLua(AMEventNode.RESUMETARGETPOSITION, obj);
    }

    public void OnChangeLayer(GameObject obj, int layer)
    {
        CallLua(AMEventNode.CHANGELAYER, obj, layer);
    }

    public void OnWaitingBulletHit(GameObject obj, bool wait)
    {
        // Only the flag goes to Lua. This method does not change the controller's lockTime.
        CallLua(AMEventNode.WAITINGBULLETHIT, obj, wait);
    }

    public void OnSkipToFrame(GameObject obj, int frame)
    {
        // This method only tells Lua the frame. The controller's time changes only through
        // whatever the game does in response.
        CallLua(AMEventNode.SKIPTOFRAME, obj, frame);
    }

    public void OnHagPointFollowBone(GameObject obj, bool follow)
    {
        CallLua(AMEventNode.HAGPOINTFOLLOWBONE, obj, follow);
    }
}
