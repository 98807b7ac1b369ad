/*
 * Keeps the text of the latest App42 result, success or exception, in one static string shared by
 * all instances.
 */
using System;
using com.shephertz.app42.paas.sdk.csharp;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp.user;

public class Callback : App42CallBack
{
	public Callback ()
	{
	}
	
	public static string response = string.Empty;
	
	public void OnSuccess (object obj)
	{
		response = obj.ToString ();
	}
	
	public void OnException (Exception ex)
	{
		response = ex.ToString ();
	}
}
