// Stands in for Unity's Resources: prefabs by path built as blank placeholders from the prefab list
// (Assets/Resources/*.txt, see PrefabList.cs); textures by path are blank.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		internal static void Reset() { loaded.Clear(); PrefabList.Reset(); }

		public static Object Load(string path) => Load(path, path.StartsWith("Textures/") ? typeof(Texture2D) : typeof(GameObject));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path, Type systemTypeInstance)
		{
			bool texture = typeof(Texture).IsAssignableFrom(systemTypeInstance);
			string key = (texture ? "t:" : "p:") + path;
			if (loaded.TryGetValue(key, out var found) && found) return found;
			string last = path.Substring(path.LastIndexOf('/') + 1);
			if (texture) return loaded[key] = new Texture2D(64, 64) { name = last };
			return PrefabList.Load(path, go => loaded[key] = go);
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (var kv in new List<KeyValuePair<string, Object>>(loaded)) if (kv.Value == assetToUnload) loaded.Remove(kv.Key);
		}
		/// <summary>
		/// Unloads nothing in this stub and returns a new operation, unlike Unity, which frees the
		/// assets nothing references.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
	}
}
