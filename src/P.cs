/*
 * Wraps UnityEngine.Debug in static methods controlled by one global switch. SetEnable(false)
 * silences Log, LogWarning, LogRed, LogGreen and LogTime, but LogError always writes.
 */
using UnityEngine;

//------------------------------------------------------------------------------
// Print 调试类
//------------------------------------------------------------------------------
public class P 
{
	static private bool _isEnable = true;
	static public void SetEnable(bool enable) { _isEnable = enable; }

	/// 调试打印文本 o 到控制台
	static public void Log(object o)
	{
		// Log adds a trailing newline to each message, unlike the other methods.
		if (_isEnable)
			UnityEngine.Debug.Log(o + "\n");
	}
	static public void LogWarning(object o){
        if (_isEnable)
            UnityEngine.Debug.LogWarning(o);
	}

	static public void LogError(object o)
	{
		UnityEngine.Debug.LogError(o);
	}

	static public void LogRed(object o)
	{
		// The color tags are rich text, which the Unity console renders as colored output.
		if (_isEnable)
			UnityEngine.Debug.Log("<color=red>" + o + "</color>");
	}

	static public void LogGreen(object o)
	{
		if (_isEnable)
			UnityEngine.Debug.Log("<color=green>" + o + "</color>");
	}
	static public void LogTime(string whatareyoudoing)
	{
		// Prints in green, for example "[LOGTIME]: load Frame Count:120  at time:3.5".
		// realtimeSinceStartup is not affected by time scale.
		if(_isEnable)
			LogGreen("[LOGTIME]: "+whatareyoudoing+" Frame Count:"+Time.frameCount+"  at time:"+Time.realtimeSinceStartup);
	}
   

}
