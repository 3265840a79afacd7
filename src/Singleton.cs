using UnityEngine;

/// <summary>
/// Scene singleton. Instance is the scene's T; when the scene has none, a new object carrying a T
/// is made and kept across scene loads.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (T)FindObjectOfType(typeof(T));

				if (_instance == null)
				{
					GameObject obj = new GameObject(typeof(T).Name);
					_instance = obj.AddComponent<T>();
					DontDestroyOnLoad(obj);
				}
			}
			return _instance;
		}
	}
}
