/*
 * Replays an Animator's current clip from its first frame each time this component is enabled
 * again after a disable. The enable that comes with creation is skipped, because isInstantiate
 * stays true until Start clears it.
 */
using UnityEngine;

[ExecuteInEditMode, AddComponentMenu("PelvoTia Component/EnableRestartAnimation_ForArtist")]
public class EnableRestartAnimation_ForArtist : MonoBehaviour {
    public Animator animators;
    bool isOnDisable;
    bool isInstantiate = true;

    void Start()
    {
        isInstantiate = false;
    }

    void OnDisable()
    {
        isOnDisable = true;
    }

	void OnEnable () {
        if (isInstantiate)
        {
            return;
        }

		if(!isOnDisable)
		{
		    return;
		}
		isOnDisable = false;

        if (animators != null && animators.gameObject.activeSelf && animators.gameObject.activeInHierarchy)
        {
            AnimatorClipInfo[] currentAnimsInfo = animators.GetCurrentAnimatorClipInfo(0);

            if (currentAnimsInfo != null && currentAnimsInfo.Length > 0 && currentAnimsInfo[0].clip != null)
            {
                // Playing at normalized time 0 on layer 0 restarts the clip. When the Animator is
                // initialized, Update(0) applies that first pose at once.
                animators.Play(currentAnimsInfo[0].clip.name, 0, 0);
                if (animators.isInitialized)
                {
                    try
                    {
                        animators.Update(0);
                    }
                    catch
                    {

                    }
                }
            }
        }
    }
}
