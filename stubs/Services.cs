// Stand-ins for the analytics (FlurryAndroid) and ad (ValrotixIntegration) SDKs, plain ones: no
// service can be reached here, so they log what they are asked. See README.md.
using UnityEngine;

public class FlurryAndroid
{
	public static void onStartSession(string apiKey, bool option1, bool option2, bool option3) {
		Debug.Log("Analytics: session started (" + apiKey + ", " + option1 + ", " + option2 + ", " + option3 + ")");
	}

	public static void logEvent(string eventName) {
		Debug.Log("Analytics: " + eventName);
	}
}

/// <summary>
/// Tells the game through SendMessage on the object named AdmofiAndroidManager, as the native ad
/// SDK does.
/// </summary>
public class ValrotixIntegration
{
	static ValrotixIntegration _instance;
	public bool isInterstitialReady;

	public static ValrotixIntegration SharedInstance {
		get {
			if (_instance == null) {
				_instance = new ValrotixIntegration();
			}
			return _instance;
		}
	}

	static void Tell(string message) {
		GameObject manager = GameObject.Find("AdmofiAndroidManager");
		if (manager != null) {
			manager.SendMessage(message, "");
		}
	}

	public void createTheBannermiddle() {
		showBanner1();
	}

	public void showBanner1() {
		Tell("onAdmAdReadyBanner");
		Debug.Log("Ad: banner shown");
	}

	public void destroyTheBanner() {
		Debug.Log("Ad: banner hidden");
	}

	/// <summary>
	/// Loads an interstitial when none is ready, then shows it; nobody watches it here, so it is
	/// closed at once.
	/// </summary>
	public void showFullScreenAdPuzzle() {
		if (!isInterstitialReady) {
			Tell("onAdmAdReadyInterstitial");
		}
		Debug.Log("Ad: full-screen ad shown");
		Tell("onAdmCompleted");
	}
}
