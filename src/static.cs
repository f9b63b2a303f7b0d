using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared static state: the prototype's highlighted boxes and the colour they are restored to.
/// </summary>
public static class StaticList
{
	public static List<Transform> AllCheakedBox=new List<Transform>();
	
	public static Color BoxColor;
    
}


/// <summary>
/// Holds the controller set in test.Awake; null before that runs.
/// </summary>
public static class AwakeScripts
{
	public static test GameControler;
	
}
