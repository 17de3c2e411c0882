/*
 * Replaces UnityEngine.Debug for code in the global namespace with wrappers that forward to the
 * Unity class. Each method carries Conditional("ENABLE_LOG"), so when that symbol is not defined
 * where a call is compiled, the call and the evaluation of its arguments are both dropped.
 * isDebugBuild is not conditional and always forwards.
 */
using UnityEngine;
using System.Diagnostics;

public static class Debug  
{
	#region Log
	
	public static bool isDebugBuild
	{
		get	{
			return UnityEngine.Debug.isDebugBuild;
		}
	}

	[Conditional("ENABLE_LOG")]
	public static void Log(object message)
	{
		UnityEngine.Debug.Log(message);
	}
	
	[Conditional("ENABLE_LOG")]
    public static void Log(object message, Object context)
	{
		UnityEngine.Debug.Log(message, context);
	}

	[Conditional("ENABLE_LOG")]
    public static void LogError(object message)
	{
		UnityEngine.Debug.LogError(message);
	}
	
	[Conditional("ENABLE_LOG")]
    public static void LogError(object message, Object context)
	{
		UnityEngine.Debug.LogError(message, context);
	}
	
	[Conditional("ENABLE_LOG")]
    public static void LogWarning(object message)
	{
		UnityEngine.Debug.LogWarning(message.ToString());
	}
	
	[Conditional("ENABLE_LOG")]
    public static void LogWarning(object message, Object context)
	{
		UnityEngine.Debug.LogWarning(message.ToString(), context);
	}

	#endregion

	#region DrawLine & DrawRay

	[Conditional("ENABLE_LOG")]
	public static void DrawLine(Vector3 start, Vector3 end, Color color= default(Color), float duration = 0.0f, bool depthTest = true)
	{
		UnityEngine.Debug.DrawLine (start, end, color, duration, depthTest);
	}

	[Conditional("ENABLE_LOG")]
	public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0.0f, bool depthTest = true)
	{
		UnityEngine.Debug.DrawRay (start, dir, color, duration, depthTest);
	}

	#endregion

	#region Assert

	/// <summary>
	/// Throws a plain System.Exception with no message when condition is false. Because the method
	/// is conditional, the check disappears without ENABLE_LOG, so condition expressions must not
	/// carry side effects the program needs.
	/// </summary>
	[Conditional("ENABLE_LOG")]
	public static void Assert(bool condition)
	{
		if(!condition)
		{
			throw new System.Exception();
		}
	}

	#endregion
}
