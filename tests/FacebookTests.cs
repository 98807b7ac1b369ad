/*
 * Checks the Facebook sign-in path: the SDK starts with the scene, a login fills the name, email,
 * ids and preferences, and the graph answers are turned into a score and leaderboard lists. Each
 * test serves the graph files it needs under the web root. A missing file acts as a failed call,
 * and several tests check that the code falls back to "0", "Guest" or "noPermission". Manager
 * builds the scene and reaches the login manager through a private field of InteractiveConsole.
 */
using System.Linq;
using System.Reflection;
using Facebook;
using UnityEngine;
using Xunit;

public class FacebookTests : GameTest
{
	/// <summary>
	/// Reaches the private instance fields and properties that the tests read.
	/// </summary>
	const BindingFlags Hidden = BindingFlags.Instance | BindingFlags.NonPublic;

	/// <summary>
	/// The login manager that the scene's InteractiveConsole built.
	/// </summary>
	FaceBookLoginmanager Manager() {
		Start();
		return (FaceBookLoginmanager)typeof(InteractiveConsole).GetField("fbLoginmanager", Hidden).GetValue(InteractiveConsole.SharedInstance);
	}

	void Me(string answer) {
		Serve("graph.facebook.com/me.json", answer);
	}

	[Fact]
	public void StartingTheGameStartsTheSdk() {
		Assert.True((bool)typeof(FaceBookLoginmanager).GetField("isInit", Hidden).GetValue(Manager()));
	}

	[Fact]
	public void SigningInSetsTheNameEmailAndPreferencesAndPullsTheGraphScore() {
		// The three preferences are set first so the test can see the login overwrite them:
		// ServerLoginCredit becomes "no" and the popup flag becomes 0.
		Me("{\"id\":\"7\",\"name\":\"Kim\",\"email\":\"kim@example.com\"}");
		Serve("graph.facebook.com/me/scores.json", "{\"data\":[{\"score\":42}]}");
		PlayerPrefs.SetString("ServerLoginCredit", "yes");
		PlayerPrefs.SetInt("isShowGameSaveDataPopup", 1);
		PlayerPrefs.SetInt("isLoginAsFacebookUser", 1);
		FaceBookLoginmanager manager = Manager();
		manager.Login();
		Assert.Contains("Facebook: sign-in asks for email,publish_actions,user_games_activity", PlayerLoop.log);
		Assert.Equal("Kim", FaceBookLoginmanager.FacebookUsername);
		Assert.Equal("kim@example.com", PlayerPrefs.GetString("fbemailId"));
		Assert.Equal(0, PlayerPrefs.GetInt("isShowGameSaveDataPopup"));
		Assert.Equal("no", PlayerPrefs.GetString("CheckFirstTimeForUser"));
		Assert.Equal("no", PlayerPrefs.GetString("ServerLoginCredit"));
		Assert.Equal("7", PlayerPrefs.GetString("PrevLoginFbID"));
		Assert.Equal("42", FacebookDataReciever.scoreFb);
		// After the score is cleared, a second sign-in in the same run leaves it at "0" instead of
		// fetching 42 again.
		FacebookDataReciever.scoreFb = null;
		manager.Login();
		Assert.Equal("0", FacebookDataReciever.scoreFb);
		manager.Logout();
		Assert.False(FB.IsLoggedIn);
	}

	[Fact]
	public void ACancelledSignInLeavesScoreZeroAndNoName() {
		// No profile is served here, so the login fails. The name set just before must be cleared
		// to "".
		FaceBookLoginmanager manager = Manager();
		FaceBookLoginmanager.FacebookUsername = "Kim";
		manager.Login();
		Assert.False(FB.IsLoggedIn);
		Assert.Equal("0", FacebookDataReciever.scoreFb);
		Assert.Equal("", FaceBookLoginmanager.FacebookUsername);
	}

	[Fact]
	public void AnAnswerWithoutEmailOrUnreadableFallsBack() {
		Me("{\"id\":\"7\",\"name\":\"Kim\"}");
		FaceBookLoginmanager manager = Manager();
		manager.Login();
		Assert.Equal("noPermission", FaceBookLoginmanager.emailId);
		Assert.Equal("noPermission", PlayerPrefs.GetString("fbemailId"));
		// Text that cannot be read as JSON makes the name fall back to "Guest".
		Me("not json");
		manager.GetUserName();
		Assert.Equal("Guest", FaceBookLoginmanager.FacebookUsername);
	}

	[Fact]
	public void TheGraphScoreIsTheFirstEntrysOrZero() {
		Me("{\"id\":\"7\"}");
		// Signs in straight through the SDK, without the login manager, so that only the score
		// parsing is tested. Only the first entry's score counts, and an empty list gives "0".
		FB.Login("", result => { });
		FacebookDataReciever reciever = new FacebookDataReciever();
		Serve("graph.facebook.com/me/scores.json", "{\"data\":[{\"score\":42},{\"score\":3}]}");
		reciever.LoginSuccess();
		Assert.Equal("42", FacebookDataReciever.scoreFb);
		Serve("graph.facebook.com/me/scores.json", "{\"data\":[]}");
		reciever.LoginSuccess();
		Assert.Equal("0", FacebookDataReciever.scoreFb);
	}

	[Fact]
	public void AGraphErrorLeavesScoreZeroAndTheLeaderboardAsItWas() {
		// Nothing is served and no one is signed in. The score drops from "5" to "0" and the name
		// list is not created.
		FacebookDataReciever reciever = new FacebookDataReciever();
		FacebookDataReciever.scoreFb = "5";
		reciever.LoginSuccess();
		reciever.GetLeaderBoard("123");
		Assert.Equal("0", FacebookDataReciever.scoreFb);
		Assert.Null(FacebookDataReciever.userListNames);
	}

	[Fact]
	public void TheAppsGraphLeaderboardFillsTheListsInOrder() {
		Me("{\"id\":\"7\"}");
		FB.Login("", result => { });
		// The lists follow the answer's order, with one null avatar per entry.
		Serve("graph.facebook.com/123/scores.json", "{\"data\":[{\"score\":9,\"user\":{\"id\":\"7\",\"name\":\"Kim\"}},{\"score\":4,\"user\":{\"id\":\"8\",\"name\":\"Lee\"}}]}");
		new FacebookDataReciever().GetLeaderBoard("123");
		Assert.Equal(new[] { "Kim", "Lee" }, FacebookDataReciever.userListNames);
		Assert.Equal(new long[] { 9, 4 }, FacebookDataReciever.userListScores);
		Assert.Equal(new[] { "7", "8" }, FacebookDataReciever.userId);
		Assert.Equal(new Texture2D[] { null, null }, FacebookDataReciever.userListAvatars);
	}

	[Fact]
	public void TheNameAndIdsFollowTheSignedInUser() {
		Me("{\"id\":\"7\",\"name\":\"Kim\"}");
		Start();
		// Before sign-in the push id is the unregistered placeholder. After the name is fetched,
		// both ids become the Facebook id 7.
		Assert.Equal("UnregisteredUser", ConstantsForPush.UserId);
		FB.Login("", result => { });
		InteractiveConsole.SharedInstance.GetFbUsername();
		Assert.Equal("Kim", FaceBookLoginmanager.FacebookUsername);
		Assert.Equal("7", ConstantUserLogin.Uniqueid);
		Assert.Equal("7", ConstantsForPush.UserId);
	}

	[Fact]
	public void TheIosLoaderGivesTheIosComponent() {
		IOSFacebookLoader loader = new GameObject("Loader").AddComponent<IOSFacebookLoader>();
		PropertyInfo fb = typeof(IOSFacebookLoader).GetProperty("fb", Hidden);
		// Reading the property twice must give the same IOSFacebook instance.
		IOSFacebook first = Assert.IsType<IOSFacebook>(fb.GetValue(loader));
		Assert.Same(first, fb.GetValue(loader));
	}
}
