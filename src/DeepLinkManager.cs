/*
 * Forwards Unity deep-link activations to static listeners as Uri objects, once
 * InitDeepLinkManager has created the persistent listener object, which it does only once.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

public class DeepLinkManager : MonoBehaviour {

	static DeepLinkManager ShareInstance;
	/// <summary>
	/// Static, so listeners may register before or after initialisation and still receive later
	/// links.
	/// </summary>
	static event System.Action<Uri> mOnDeepLinkActivated;

	public static void RgisterOnDeepLinkActivated (System.Action<Uri> action)
	{
		mOnDeepLinkActivated += action;
	}
	
	public static void UnrgisterOnDeepLinkActivated (System.Action<Uri> action)
	{
		mOnDeepLinkActivated -= action;
	}
	
	public static void InitDeepLinkManager ()
	{
		if (ShareInstance == null)
		{
			var tmpObj = new GameObject("DeepLinkManager");
		        ShareInstance = tmpObj.AddComponent<DeepLinkManager>();
			ShareInstance.InitDeepLink();
			MonoBehaviour.DontDestroyOnLoad(tmpObj);
		}
	}
	void InitDeepLink ()
	{
		Application.deepLinkActivated += OnDeepLinkActivated;
	}
	
	void OnDeepLinkActivated (string url)
	{
	     Debug.Log("DeepLinkManager==="+ "OnDeepLinkActivated===" + url);
	    
		if (mOnDeepLinkActivated != null)
		{
			// new Uri throws on strings that are not absolute URIs.
			mOnDeepLinkActivated(new Uri(url));
		}
	}

}
