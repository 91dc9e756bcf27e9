/*
 * An implementation receives each event as plain values and returns nothing to the caller, so any
 * effect an event has lives in the implementation's own state or in the scene. Most members name
 * the affected object first; OnHurtEx and OnCollision take one AMCollisionData instead, and
 * OnPlayFmodAudio, OnSkillCamera and OnSkillCameraFinish take no object at all.
 */
using UnityEngine;

/// <summary>
/// What a take's events do, as AMObject and AMEventNode call it through the controller's
/// evtHandler: Move places an object along its position track, and each On... method is one event
/// with the arguments its node packed.
/// </summary>
public interface IAMEventHandler
{
    void Move(GameObject obj, Vector3 position);

    void OnPlayAnimation(GameObject obj, string clipName, WrapMode wrapMode, float param1, float param2);

    void OnPlaySpineAnimation(GameObject obj, string animName, bool loop, bool restart, float timeScale);

    void OnActiveEffect(GameObject obj, bool active);

    void OnDeActiveEffect(GameObject obj);

    void OnPauseEffect(GameObject obj);

    void OnResumeEffect(GameObject obj);

    void OnPlayEffect(GameObject obj, string effectName, Vector3 position, bool param);

    void DestroySelf(GameObject obj);

    void OnHurtEx(AMCollisionData data);

    void OnCollision(AMCollisionData data);

    void OnPlaySound(GameObject obj, string soundName, float volume);

    /// <summary>
    /// Takes only an event name, with no object and no volume unlike OnPlaySound, so where and how
    /// loud the sound plays is left to the implementation.
    /// </summary>
    void OnPlayFmodAudio(string eventName);

    /// <summary>
    /// The arguments after obj follow JSONCameraShake's fields in the same order, with its int
    /// shakeMode arriving as the ShakeMode enum; that class's cameraName is not passed here.
    /// </summary>
    void OnCameraShark(GameObject obj, AMCameraShake.ShakeMode mode, int shakeCount, float uniformRange, Vector3 shakeRange, float shakeCD, bool uniformCenter, bool shakeFadeOut, bool shakeResetPosition);

    void OnBulletStart(GameObject obj, float param0, float param1);

    void OnSendMsg(GameObject obj, string param0, string param1, string param2, string param3);

    void OnTalk(GameObject obj, int talkId, float param1);

    void OnPlayStory(GameObject obj, int storyId);

    void OnResetTransform(GameObject obj);

    void OnShowUI(GameObject obj, string uiName, bool show);

    void OnFadeColorCamera(GameObject obj, Camera camera, float fadeInTime, float holdTime, float fadeOutTime, int sortingOrder, Color fromColor, Color toColor, AMTween.EaseType easeType, AnimationCurve curve, AMTween.EaseType easeTypeFadeOut, int loopCount);

    void OnSkillCamera(float hideDelay, int sortingOrder, Color fromColor, Color toColor, AMTween.EaseType easeType, AnimationCurve curve, bool isDestoryed, bool isUIEffect, bool param);

    /// <summary>
    /// Takes no arguments, so it can only end whatever state OnSkillCamera left in the
    /// implementation, not a particular camera or object.
    /// </summary>
    void OnSkillCameraFinish();

    void OnShowNotTargets(GameObject obj, bool show);

    void OnSetMainPlayerPosition(GameObject obj, Vector3 position);

    void OnFollowTarget(GameObject obj, GameObject target, string boneName, Vector3 offset, bool followZPosition, bool followFlipX, bool offsetUseWorld, bool isFlipX, float time, float param8, float param9, bool param10, bool param11, bool param12);

    /// <summary>
    /// Stopping gets only the object, so the target, bone and offsets that OnFollowTarget passed
    /// must be found from obj alone by the implementation.
    /// </summary>
    void OnStopFollowTarget(GameObject obj);

    void OnLineRenderer(GameObject obj, GameObject son, string sonNode, Vector3 sonOffset, GameObject parent, string parentNode, Vector3 parentOffset, float param6, float param7, int param8, float param9, AMTween.EaseType easeType, bool param);

    void OnLinkingTarget(GameObject obj, GameObject son, AMLinkingTarget.TargetNodeMode sonMode, string sonNode, Vector3 sonOffset, GameObject parent, AMLinkingTarget.TargetNodeMode parentMode, string parentNode, Vector3 parentOffset, float param6, float param7, float param8, AMTween.EaseType easeType, bool param);

    void OnSkillWithDraw(GameObject obj);

    void OnDestroyNpc(GameObject obj, int npcId);

    void OnUIFollowBone(GameObject obj, string boneName);

    void OnUIStopFollowBone(GameObject obj);

    void OnStopAnimator(GameObject obj);

    void OnHideSelf(GameObject obj, bool hide);

    void OnHideBuffEffects(GameObject obj, bool hide);

    void OnStartFakeFmt(GameObject obj, Camera camera, float[] positions, float[] scales, int param0);

    void OnStopFakeFmt(GameObject obj);

    /// <summary>
    /// The ease arrives as a plain int, as JSONAction.easeType stores it, not as AMTween.EaseType
    /// like the other eased members here.
    /// </summary>
    void OnSetTargetPosition(GameObject obj, Camera camera, float duration, float delay, float from, float to, int easeType);

    void OnResumeTargetPosition(GameObject obj);

    void OnChangeSortingLayer(GameObject obj, int sortingOrder);

    void OnChangeLayer(GameObject obj, int layer);

    void OnWaitingBulletHit(GameObject obj, bool wait);

    void OnSkipToFrame(GameObject obj, int frame);

    void OnHagPointFollowBone(GameObject obj, bool follow);
}
