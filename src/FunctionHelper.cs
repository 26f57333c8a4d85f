/*
 * Debug output entry points whose bodies are all empty, so every call does nothing, though callers
 * still evaluate the arguments.
 */
using UnityEngine;

public static class FunctionHelper
{
	public static void ShowDebug(object str)
	{
	}

	public static void ShowDebug(object str, object str2)
	{
	}

	public static void ShowDebugColor(object str, object str2)
	{
	}

	public static void ShowDebugColorRed(object str, object str2)
	{
	}

	public static void ShowDebugColor(object str)
	{
	}

	public static void ShowDebugColorRed(object str)
	{
	}
}
