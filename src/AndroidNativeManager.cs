/*
 * Gives C# code a single component that holds the current Unity Android activity and forwards
 * share requests to it through JNI. GetInstance creates the component on a new GameObject when
 * none exists. Awake fetches the activity, which Share later calls with the message and the image
 * bytes.
 */
using UnityEngine;

public class AndroidNativeManager : MonoBehaviour {
	private static AndroidNativeManager _instance;
	
	private AndroidJavaObject _activity;
	public string strLog = "Blue Harbor Unity3D Android Plugin Sample";
	
	public static AndroidNativeManager GetInstance()
	{
		if( _instance == null )
			// 초기화 시킨다.
			_instance = new GameObject("AndroidNativeManager").AddComponent<AndroidNativeManager>();
		
		return _instance;
	}
	
	void Awake()
	{
		AndroidJavaClass UnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		_activity = UnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
		
		Debug.Log( strLog );
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	protected void SetLog( string strLog )
	{
		this.strLog = strLog;
		Debug.Log( strLog );
	}

	public void Share( string strMessage, byte[] bytes) {
		_activity.Call( "AndroidShareImage", new object[] { strMessage, bytes } );
	}
}
