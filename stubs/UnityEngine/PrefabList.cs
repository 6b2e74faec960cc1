// Stands in for the prefabs of the Unity project: reads the prefab list and builds placeholders.
namespace UnityEngine
{
	static class PrefabList
	{
		internal static void Reset() { }
		internal static void Build(string path, GameObject go) { }
	}
}
