using UnityEngine;

public static class GameTool
{
	/// <summary>
	/// Puts the sprite spriteName of the atlas prefab at atlasPath on go's UISprite.
	/// </summary>
	public static void SetSprite(GameObject go, string atlasPath, string spriteName, bool makePixelPerfect = false)
	{
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite == null)
			return;

		GameObject atlasObj = Resources.Load(atlasPath) as GameObject;
		if (atlasObj != null && atlasObj.GetComponent<UIAtlas>() != null)
			sprite.atlas = atlasObj.GetComponent<UIAtlas>();

		sprite.spriteName = spriteName;
		if (makePixelPerfect)
			sprite.MakePixelPerfect();
	}

	/// <summary>
	/// Adds unless the keys are taken; a duplicate is logged and false is returned.
	/// </summary>
	public static bool AddSafeDic<K1, K2, V>(MultiKeyDictionary<K1, K2, V> dic, K1 key1, K2 key2, V value)
	{
		if (dic.ContainsKey(key1, key2))
		{
			MessageManager.LogError("Already Exists AddSafeDic {0}, {1}", key1, key2);
			return false;
		}
		dic.Add(key1, key2, value);
		return true;
	}

	public static bool AddSafeDic<K1, K2, K3, V>(MultiKeyDictionary<K1, K2, K3, V> dic, K1 key1, K2 key2, K3 key3, V value)
	{
		if (dic.ContainsKey(key1, key2, key3))
		{
			MessageManager.LogError("Already Exists AddSafeDic {0}, {1}, {2}", key1, key2, key3);
			return false;
		}
		dic.Add(key1, key2, key3, value);
		return true;
	}

	/// <summary>
	/// The value under the keys, or default (null) when absent.
	/// </summary>
	public static V GetSafeDic<K1, K2, V>(MultiKeyDictionary<K1, K2, V> dic, K1 key1, K2 key2)
	{
		if (dic.ContainsKey(key1, key2) == false)
			return default(V);
		return dic[key1, key2];
	}
}
