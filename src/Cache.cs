using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Process-wide singleton: up to 30 data entries with oldest-first eviction, and a picture cache of
/// up to 151 textures.
/// </summary>
public class Cache
{
		private static Cache Instence;
		private Dictionary<string,object> dic;
		private Dictionary<string,Texture2D> picCache;
		/// <summary>
		/// Data keys in insertion order; keyList[0] is the next to be evicted.
		/// </summary>
		private static List<string> keyList;
		
		private Cache ()
		{
				dic = new Dictionary<string, object> ();
				picCache = new Dictionary<string, Texture2D> ();
		}
		
		/// <summary>
		/// 获取缓存的数量
		/// </summary>
		/// <value>The cache count.</value>
		public int CacheCount {
				get { return dic.Count; }
		}
		
		public static Cache Instanse ()
		{
				if (Instence == null) {
						Instence = new Cache ();
						keyList = new List<string> ();
				}
				return Instence;
		}
		
		/// <summary>
		/// 缓存数据
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="value">Value.</param>
		public void PutInCache (string key, object value)
		{
				
				// This runs before the key is checked, so updating an existing key or passing null
				// still evicts the oldest entry when 30 are held.
				if (dic.Count >= 30) {
						Debug.LogError (keyList [0]);
						dic.Remove (keyList [0]);
						keyList.RemoveAt (0);
				}
				if (key != null) {
						// Re-putting a key keeps its original position, so an update does not make
						// it younger.
						if (keyList.Contains (key)) {
								
						} else {
								keyList.Add (key);
						}
						if (dic.ContainsKey (key)) {	
								dic [key] = value;
						} else {
								dic.Add (key, value);
						}
				} else {
						Debug.LogWarning ("key不能为空");
				}
		}
		
		/// <summary>
		/// 通过ket获取buff数据
		/// </summary>
		/// <returns>The object.</returns>
		/// <param name="key">Key.</param>
		public object GetObject (string key)
		{
				// A null key throws here, from Dictionary.ContainsKey.
				if (dic.ContainsKey (key)) {				
						return dic [key];
				}
				return null;
		}
		
		/// <summary>
		/// 判断是否存在key
		/// </summary>
		/// <returns><c>true</c>, if key was hased, <c>false</c> otherwise.</returns>
		/// <param name="key">Key.</param>
		public bool HasKey (string key)
		{
				if (key == null) {
						Debug.LogWarning ("key不能为空");
						return false;
				}
				return dic.ContainsKey (key);
		}
		
		public void PutPictureInCache (string url, Texture2D value)
		{
				if (url != null) {
						if (picCache.ContainsKey (url)) {	
								picCache [url] = value;	
						} else {
								// Not per-entry eviction: the whole picture cache is emptied once
								// it holds more than 150, so it peaks at 151.
								if (picCache.Keys.Count > 150) {
										picCache.Clear ();
								}
								picCache.Add (url, value);
						}
				} else {
						Debug.LogWarning ("url不能为空");
				}
		}
		
		/// <summary>
		/// 从缓存中获取图片
		/// </summary>
		/// <returns>The texture.</returns>
		/// <param name="url">URL.</param>
		public object GetTexture (string url)
		{
				if (picCache.ContainsKey (url)) {
						return picCache [url];
				}
				return null;					
		}
		
		/// <summary>
		/// 检查是否缓存此图片
		/// </summary>
		/// <returns><c>true</c>, if has picture was caned, <c>false</c> otherwise.</returns>
		/// <param name="url">URL.</param>
		public bool HasPicture (string url)
		{
				if (url == null) {
						Debug.LogWarning ("url不能为空");
						return false;
				}
				return picCache.ContainsKey (url);
		}
		
		/// <summary>
		/// 根据key删除缓存中的数据
		/// </summary>
		/// <param name="key">Key.</param>
		public void DeleteKey (string key)
		{
				if (dic.ContainsKey (key)) {
						dic.Remove (key);					
						keyList.Remove (key);
				}
		}
		
		/// <summary>
		/// 删除所有缓存数据
		/// </summary>
		public void DeleteAll ()
		{
				// Pictures are left in place; only data entries are removed.
				dic.Clear ();
				keyList.Clear ();
		}
}
