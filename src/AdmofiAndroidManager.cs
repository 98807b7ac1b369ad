/*
 * Receives ad notifications as Unity messages carrying a string argument and re-raises each one as
 * a static C# event. Awake names the GameObject after the class, so senders that address the
 * object by that name find it, and keeps it alive across scene loads. Each handler logs the
 * message and raises its event only when there are subscribers. The interstitial handlers also set
 * or clear the shared ready flag on ValrotixIntegration, and readiness during the in-game state
 * removes the banner.
 */
using System;
using UnityEngine;

public class AdmofiAndroidManager : MonoBehaviour
{
	#region adm events

	public static event Action onAdmAdLoadedEvent;
	public static event Action onAdmAdReadyInterstitialEvent;
	public static event Action onAdmAdReadyBannerEvent;
	public static event Action onAdmErrorNoNetworkEvent;
	public static event Action onAdmExceptionEvent;
	public static event Action onAdmIllegalHttpStatusCodeEvent;
	public static event Action onAdmAdClickedEvent;
	public static event Action onAdmCompletedEvent;
	public static event Action onAdmNoAdEvent;
	#endregion

	void Awake()
	{
		// GetType().ToString() yields "AdmofiAndroidManager", which replaces whatever name the
		// object had in the scene.
		gameObject.name = this.GetType().ToString();
		DontDestroyOnLoad( this );
	}

	public void onAdmAdLoaded( string empty )
	{
		Debug.Log("onAdmAdLoadedEvent");
		// An event with no subscribers is null, so invoking it without this check would throw.
		if( onAdmAdLoadedEvent != null )
			onAdmAdLoadedEvent();
	}
	public void onAdmAdReadyBanner( string empty )
	{
		Debug.Log("onAdmAdReadyBannerEvent");
		if( onAdmAdReadyBannerEvent != null )
			onAdmAdReadyBannerEvent();
	}
	public void onAdmAdReadyInterstitial( string empty )
	{
		// The flag is set before the banner check and the event, so subscribers already see the
		// interstitial as ready.
		ValrotixIntegration.SharedInstance.isInterstitialReady = true;
		Debug.Log("onAdmAdReadyInterstitialEvent"+empty);
		// The banner is destroyed only when the game is in the in-game state. In menus it stays
		// up.
		if (GameManager.button_clicked == GameManager.GameStates.Ingame_State) {
			
			ValrotixIntegration.SharedInstance.destroyTheBanner();
		}
		if( onAdmAdReadyInterstitialEvent != null )
			onAdmAdReadyInterstitialEvent();
	}	
	public void onAdmErrorNoNetwork( string empty )
	{
		Debug.Log("onAdmErrorNoNetworkEvent");
		if( onAdmErrorNoNetworkEvent != null )
			onAdmErrorNoNetworkEvent();
	}	
	public void onAdmException( string empty )
	{
		Debug.Log("onAdmException");
		if( onAdmExceptionEvent != null )
			onAdmExceptionEvent();
	}
	public void onAdmIllegalHttpStatusCode( string empty )
	{
		Debug.Log("onAdmIllegalHttpStatusCodeEvent");
		if( onAdmIllegalHttpStatusCodeEvent != null )
			onAdmIllegalHttpStatusCodeEvent();
	}
	public void onAdmAdClicked( string empty )
	{
		Debug.Log("onAdmAdClickedEvent");
		if( onAdmAdClickedEvent != null )
			onAdmAdClickedEvent();
	}
	public void onAdmCompleted( string empty )
	{
		Debug.Log("onAdmCompletedEvent");
		// Cleared once the ad completes, so a shown interstitial is not reported as ready again.
		ValrotixIntegration.SharedInstance.isInterstitialReady = false;
		if( onAdmCompletedEvent != null )
			onAdmCompletedEvent();
	}
	public void onAdmNoAd( string empty )
	{
		Debug.Log("onAdmNoAdEvent");
		if( onAdmNoAdEvent != null )
			onAdmNoAdEvent();
	}

}
