using UnityEngine;
/// <summary>
/// 游戏SDK
/// </summary>
public class GameSdk
{
    public static void Init(bool openDDFB)
    {
		// Only creates the receiver and stores the flag. DDFBSdkMgr.Init is still called
		// separately.
		AndroidToU3d.Init();
		//初始化DDFB
		DDFBSdkMgr.Instance.isOpen = openDDFB;
    }
}
