/*
 * A MonoBehaviour whose Unity lifecycle methods and ad-named handlers all have empty bodies, so
 * attaching it changes no behavior.
 */
using UnityEngine;

public class AdMobPluginSoloCrowd : MonoBehaviour {

	void Start() 
	{
	}

	void OnEnable() 
	{
	}
	
	void OnDisable() 
	{
	}
	
	public void HandleReceivedAd() 
	{
	}
	
	/// <summary>
	/// The message argument is accepted but never read.
	/// </summary>
	public void HandleFailedToReceiveAd(string message) 
	{
	}
	
	public void HandleShowingOverlay() 
	{
	}
	
	public void HandleDismissedOverlay() 
	{
	}
	
	public void HandleLeavingApplication() 
	{
	}
}
