/*
 * Wraps UnityEngine.Debug logging at three levels, each in a plain-object form and a format-string
 * form.
 */
using System.Diagnostics;
using UnityEngine;

public static class Log
{
	/// <summary>
	/// With several Conditional attributes, a call compiles in when either UNITY_EDITOR or
	/// DEVELOPMENT_BUILD is defined. In other builds the call and its argument expressions are
	/// dropped, so side effects inside the arguments never run.
	/// </summary>
	[Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD")]
	public static void Debug( object message )
	{
		UnityEngine.Debug.Log( message );
	}
	[Conditional("DEVELOPMENT_BUILD"), Conditional("UNITY_EDITOR")]
	public static void Debug( string format, params object[] args )
	{
		UnityEngine.Debug.LogFormat( format, args );
	}

	[Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD")]
	public static void Warn( object message )
	{
		UnityEngine.Debug.LogWarning( message );
	}
	[Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD")]
	public static void Warn( string format, params object[] args )
	{
		UnityEngine.Debug.LogWarningFormat( format, args );
	}

	[Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD")]
	public static void Error( object message )
	{
		UnityEngine.Debug.LogError( message );
	}
	[Conditional("DEVELOPMENT_BUILD"), Conditional("UNITY_EDITOR")]
	public static void Error( string format, params object[] args )
	{
		UnityEngine.Debug.LogErrorFormat( format, args );
	}
}
