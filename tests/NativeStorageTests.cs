/*
 * Stores an object and a string through NativeStorage, then checks that neither plain value
 * appears in PlayerPrefs.txt in the given folder, that both read back unchanged, and that keys
 * never stored give null or the type's default.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class NativeStorageTests
{
	[Fact]
	public void ObjectsAndStringsComeBackEncryptedInThePrefsFile()
	{
		string folder = Directory.CreateTempSubdirectory().FullName;
		// Points storage at a fresh temp folder before any Put, so the prefs file read below is
		// this test's own.
		Host.SetFolders(folder, null);
		var message = new Dictionary<int, List<string>> { { 1, new List<string> { "活动报名开始" } } };

		NativeStorage.PutObject("message", message);
		NativeStorage.Put("userName", "13800138000");

		string file = File.ReadAllText(Path.Combine(folder, "PlayerPrefs.txt"));
		Assert.DoesNotContain("13800138000", file);
		Assert.DoesNotContain("活动报名开始", file);
		Assert.Equal("活动报名开始", NativeStorage.GetObject<Dictionary<int, List<string>>>("message")[1][0]);
		Assert.Equal("13800138000", NativeStorage.GetString("userName"));
		// Keys never written: the object and string reads give null, and the bool read gives
		// false.
		Assert.Null(NativeStorage.GetObject<Dictionary<int, List<string>>>("newMessageCount"));
		Assert.False(NativeStorage.GetObject<bool>("IsShowAdt"));
		Assert.Null(NativeStorage.GetString("password"));
	}
}
