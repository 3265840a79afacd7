using UnityEngine;

/// <summary>
/// Same lookup as Singleton, under the lower-case name instance.
/// </summary>
public class MonoSingleton<T> : Singleton<T> where T : MonoBehaviour
{
	public static T instance
	{
		get { return Instance; }
	}
}
