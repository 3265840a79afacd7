/*
 * Captures the whole screen as a JPEG once the frame has finished rendering and passes it, with a
 * message, to the native share call. The bytes stay available afterwards through
 * GetScreentShotBytes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScreenShot : MonoBehaviour 
{
    byte[] _bytes;
    Texture2D _image;
	// Use this for initialization
	void Start ()
    {
	    
	}
	
    public IEnumerator TakeScreenShot(string msg)
    {
        // TakeScreenShot has to run as a coroutine, because ReadPixels needs the finished frame.
        yield return new WaitForEndOfFrame();
        Debug.Log("ScreenShot!!");
        _image = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        _image.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
        _image.Apply();

        _bytes = _image.EncodeToJPG();
        Destroy(_image);
        Singleton<NativePluginMgr>.Instance.NativeShare(msg, _bytes);
    
	}

    public byte[] GetScreentShotBytes()
    {
        return _bytes;
    }
}
