using UnityEngine;

/// <summary>
/// Native share for the game-over screen, handed on to the Android plug-in.
/// </summary>
public class NativePluginMgr : Singleton<NativePluginMgr>
{
    public void NativeShare(string msg, byte[] jpg)
    {
        AndroidNativeManager.GetInstance().Share(msg, jpg);
    }
}
