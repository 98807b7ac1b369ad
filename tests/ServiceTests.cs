using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using com.shephertz.app42.paas.sdk.csharp;
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
	[Fact]
	public void PushRegistersTheTokenSendsAndRecordsTheAnswers() {
		Start();
		PushController push = GameObject.Find("PushObject").GetComponent<PushController>();
		// Before any login the SDK reports "UnregisteredUser", so the token below is stored under
		// that name.
		Assert.Equal("UnregisteredUser", App42API.GetLoggedInUser());
		push.StoreDeviceId("token-1");
		Assert.Contains("token-1", Callback.response);
		push.sendPushToUser("UnregisteredUser", "Daily reward 50");
		Assert.Contains("Daily reward 50", Callback.response);
		// No token was stored for Lee, so the answer is an error naming that user.
		push.sendPushToUser("Lee", "Hi");
		Assert.Contains("No device registered for user Lee", Callback.response);
		push.sendPushToAll("Hello all");
		Assert.Contains("Hello all", Callback.response);
		// This goes through the service with a new PushResponse rather than PushController, so
		// DailyRewardCoins stays 0.
		App42API.BuildPushNotificationService().SendPushMessageToAll("Daily reward 50", new PushResponse());
		Assert.Equal(0, PushController.DailyRewardCoins);
	}

	[Fact]
	public void APushMessageGivesTheRewardItNames() {
		PushController push = new GameObject("Push").AddComponent<PushController>();
		// The expected array reads daily 50, consecutive 20 from "*20", occasional 5, and 30
		// stored as ToEarnRewardMoney. The run count of 9 set here is expected to read 0 by the
		// end.
		PlayerPrefs.SetInt("Weekly_Tournament_TotalRuns", 9);
		push.Success("Daily reward 50 coins");
		push.Success("CONSECUTIVE*20");
		push.Success("occasional reward 5");
		push.Success("Earn 30");
		push.Success("Just 70 coins");
		Assert.Equal(new[] { 50, 20, 5, 30, 0 }, new[] { PushController.DailyRewardCoins, PushController.ConsecutiveRewardCoins, PushController.OccasionalRewardCoins, PlayerPrefs.GetInt("ToEarnRewardMoney"), PlayerPrefs.GetInt("Weekly_Tournament_TotalRuns") });
	}

	[Fact]
	public void EachAdMessageRaisesItsEventAndTheInterstitialTakesTheRoundsBannerDown() {
		Start();
		GameObject ads = GameObject.Find("AdmofiAndroidManager");
		List<string> raised = new List<string>();
		foreach (EventInfo adEvent in typeof(AdmofiAndroidManager).GetEvents()) {
			// The events are static, so the handler is added with a null target and records each
			// event's name when it is raised.
			adEvent.AddEventHandler(null, (Action)(() => raised.Add(adEvent.Name)));
		}
		// Each public instance method declared on the manager is sent as a message with an empty
		// string. It must raise the event whose name is the method's name plus "Event", giving 9
		// events in all.
		foreach (MethodInfo handler in typeof(AdmofiAndroidManager).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
			ads.SendMessage(handler.Name, "");
			Assert.Equal(handler.Name + "Event", raised[raised.Count - 1]);
		}
		Assert.Equal(9, raised.Count);
		// While the main menu is showing, none of these messages hides the banner.
		Assert.DoesNotContain("Ad: banner hidden", PlayerLoop.log);
		Click("09_PLAY GAME");
		Click("03_3D");
		// The log is cleared so the check below sees only what the interstitial message logs once
		// a round is open.
		PlayerLoop.log.Clear();
		ads.SendMessage("onAdmAdReadyInterstitial", "");
		Assert.True(ValrotixIntegration.SharedInstance.isInterstitialReady);
		Assert.Contains("Ad: banner hidden", PlayerLoop.log);
		ads.SendMessage("onAdmCompleted", "");
		Assert.False(ValrotixIntegration.SharedInstance.isInterstitialReady);
	}

	[Fact]
	public void TheGameShowsBannersAndLogsItsAnalytics() {
		Start();
		Assert.Contains("Analytics: session started (YOUR_FLURRY_API_KEY, True, False, True)", PlayerLoop.log);
		Assert.Contains("Ad: banner shown", PlayerLoop.log);
		PlayerLoop.log.Clear();
		Click("13_CREDITS");
		// This is the exact log order for one Credits click.
		Assert.Equal(new[] { "Analytics: Credits", "AdmofiAndroidManager plays button", "onAdmAdReadyBannerEvent", "Ad: banner shown" }, PlayerLoop.log);
		Click("Back_Button");
		Click("05_Setting Icon");
		Assert.Contains("Analytics: Settings", PlayerLoop.log);
	}

	[Fact]
	public void TheHelpersKeepTheFirstInstanceAndConvertJson() {
		// The second DontDestroy destroys its own GameObject, so the first stays in request.
		DontDestroy first = new GameObject("First").AddComponent<DontDestroy>();
		new GameObject("Second").AddComponent<DontDestroy>();
		Assert.Same(first, DontDestroy.request);
		Assert.Null(GameObject.Find("Second"));
		// The first Xlink constructed becomes _xlink, and disposing the other one sets the shared
		// instance's private disposed flag.
		Xlink shared = new Xlink(), other = new Xlink();
		Assert.Same(shared, Xlink._xlink);
		other.Dispose();
		Assert.True((bool)typeof(Xlink).GetField("disposed", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(shared));
		Xlink.Init();
		new UnityFbCallBack().OnSuccess(new App42Response());
		Assert.Equal("{\"a\":1}", new Hashtable { { "a", 1 } }.toJson());
		Assert.Equal("{\"a\":\"b\"}", new Dictionary<string, string> { { "a", "b" } }.toJson());
		Assert.Equal(new ArrayList { 1, 2 }, "{\"a\":[1,2]}".hashtableFromJson()["a"]);
		Assert.Equal(new ArrayList { 1, "b" }, "[1,\"b\"]".arrayListFromJson());
		// A JSON string whose top level has the wrong shape gives null from either parser.
		Assert.Null("[1]".hashtableFromJson());
		Assert.Null("{}".arrayListFromJson());
	}
}
