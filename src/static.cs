using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared static state; null until assigned elsewhere.
/// </summary>
public static class StaticList
{
	public static List<Transform> AllCheakedBox;
	
	public static Color BoxColor;
    
}


/// <summary>
/// Holds the controller set in test.Awake; null before that runs.
/// </summary>
public static class AwakeScripts
{
	public static test GameControler;
	
}
