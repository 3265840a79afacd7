// Stand-in for Easy Save 2: each key is kept as JSON in its own file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public static class ES2
{
	static string PathOf(string identifier) { return Path.Combine(Application.persistentDataPath, identifier + ".es2"); }

	public static bool Exists(string identifier) { return File.Exists(PathOf(identifier)); }

	public static void Save<T>(T param, string identifier)
	{
		// Always JSON text, unlike Easy Save 2's own binary format.
		File.WriteAllText(PathOf(identifier), JsonConvert.SerializeObject(param));
	}

	public static void Save<TKey, TValue>(Dictionary<TKey, TValue> param, string identifier)
	{
		Save<Dictionary<TKey, TValue>>(param, identifier);
	}

	public static T Load<T>(string identifier)
	{
		if (!Exists(identifier)) throw new FileNotFoundException("ES2: no data saved under " + identifier);
		return JsonConvert.DeserializeObject<T>(File.ReadAllText(PathOf(identifier)));
	}

	public static Dictionary<TKey, TValue> LoadDictionary<TKey, TValue>(string identifier)
	{
		return Load<Dictionary<TKey, TValue>>(identifier);
	}
}
