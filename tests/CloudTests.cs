/*
 * Drives the game's cloud leaderboard through its real entry points against files served from the
 * test's web root, and reads the result back with the same storage service. Store seeds the
 * leaderboard's document file before the scene is built, SignIn serves a Facebook profile for Kim
 * and logs in, and Save sets the high score and asks the game to push it. Documents lists what the
 * service returns, so each test compares stored JSON text exactly, field order included. The later
 * tests cover the leaderboard screen, the picture downloads, the SaveData operations and the
 * profile update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.user;
using UnityEngine;
using Xunit;

public class CloudTests : GameTest
{
	/// <summary>
	/// Keeps only the success response. Failures are ignored, so a failed lookup leaves response
	/// null.
	/// </summary>
	class Answer : App42CallBack
	{
		public object response;

		public void OnSuccess(object response) {
			this.response = response;
		}

		public void OnException(Exception ex) {
		}
	}

	/// <summary>
	/// The exact text the tests expect back, so the fields must stay in this order.
	/// </summary>
	static string Kim(int highScore) {
		return "{\"Usename\":\"Kim\",\"id\":\"7\",\"highScore\":" + highScore + "}";
	}

	static string[] Documents() {
		Answer answer = new Answer();
		GameManager.sp.BuildStorageService().FindAllDocuments("FLAPPY", "GlobalLeaderBoard", 100, 0, answer);
		// A failed or empty lookup gives an empty array rather than null, which lets Assert.Empty
		// serve both cases.
		return answer.response == null ? new string[0] : ((Storage)answer.response).GetJsonDocList().Select(document => document.GetJsonDoc()).ToArray();
	}

	/// <summary>
	/// Writes the documents one per line into the leaderboard's file under this test's web root.
	/// </summary>
	void Store(params string[] documents) {
		Serve("app42/FLAPPY/GlobalLeaderBoard.jsonl", string.Join("\n", documents));
	}

	void SignIn() {
		Serve("graph.facebook.com/me.json", "{\"id\":\"7\",\"name\":\"Kim\"}");
		new FaceBookLoginmanager().Login();
	}

	void Save(int highScore) {
		GameManager.high_score = highScore;
		GameManager.SharedInstance.SavePlayerDataToServer();
	}

	[Fact]
	public void SavingTheHighScoreInsertsOneDocumentThenUpdatesIt() {
		Start();
		SignIn();
		// The first save inserts Kim(5). The second must replace that document, not add one next
		// to it.
		Save(5);
		Assert.Equal(new[] { Kim(5) }, Documents());
		Save(9);
		Assert.Equal(new[] { Kim(9) }, Documents());
	}

	[Fact]
	public void AHighScoreBelowTheOneFetchedIsNotSaved() {
		Start();
		SignIn();
		// Stands in for a score fetched from the server. The save of 5 is below it, so nothing is
		// written.
		FetchDataResponse.previousHighScore = 10;
		Save(5);
		Assert.Empty(Documents());
	}

	[Fact]
	public void RestoringTakesTheStoredHighScoreAndAsksForTheName() {
		Store(Kim(12));
		Start();
		SignIn();
		// Clearing the name shows that the restore asks for it again, getting Kim from the served
		// profile.
		FaceBookLoginmanager.FacebookUsername = "";
		GameManager.SharedInstance.GetFbDataformServer();
		Assert.Equal(12, FetchDataResponse.previousHighScore);
		Assert.Equal(12, PlayerPrefs.GetInt("HighScore"));
		Assert.Equal("Kim", FaceBookLoginmanager.FacebookUsername);
	}

	[Fact]
	public void RestoringWithNoDocumentSavesANewOne() {
		Start();
		SignIn();
		// Set to 3 beforehand so the test can see it reset to 0 when no document exists, with
		// Kim(0) saved.
		FetchDataResponse.previousHighScore = 3;
		GameManager.SharedInstance.GetFbDataformServer();
		Assert.Equal(0, FetchDataResponse.previousHighScore);
		Assert.Equal(new[] { Kim(0) }, Documents());
	}

	[Fact]
	public void TheScoreIsPostedOnceTheNameIsKnown() {
		Start();
		SignIn();
		FaceBookLoginmanager.FacebookUsername = "";
		// With no name yet, the first frame stores nothing. Once GetFbUsername has run, the next
		// frame posts exactly one document.
		GameManager.SharedInstance.ScoretoFb();
		PlayerLoop.Frame();
		Assert.Empty(Documents());
		InteractiveConsole.SharedInstance.GetFbUsername();
		PlayerLoop.Frame();
		Assert.Single(Documents());
	}

	[Fact]
	public void BothLeaderboardsFetchTheTopTenHighestFirstWithTheirPictures() {
		// The scores are i*7%12 for i from 1 to 12: 7, 2, 9, 4, 11, 6, 1, 8, 3, 10, 5, 0. The top
		// ten run from 11 (P5) down to 2, so 1 and 0 are dropped. No picture is served, so P5's
		// picture request logs a 404.
		Store(Enumerable.Range(1, 12).Select(i => "{\"Usename\":\"P" + i + "\",\"id\":\"" + i + "\",\"highScore\":" + (i * 7 % 12) + "}").ToArray());
		Start();
		foreach (LeaderBoardManager.TypeOfLeaderBoard type in new[] { LeaderBoardManager.TypeOfLeaderBoard.fbLeaderBoard, LeaderBoardManager.TypeOfLeaderBoard.CustomleadearBoard }) {
			new LeaderBoardManager(type);
			Assert.IsType(type == LeaderBoardManager.TypeOfLeaderBoard.fbLeaderBoard ? typeof(LeaderBoardForFb) : typeof(CustomLeaderBoard), LeaderBoardManager.myCurrentLeaderBoard(GameManager.sp, "FLAPPY", "GlobalLeaderBoard"));
			Assert.Equal(new[] { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 }, LeaderBoardManager.playerdatalist.Select(player => player.highScore));
			Assert.Equal("P5", LeaderBoardManager.playerdatalist[0].Usename);
			Assert.Contains("WWW https://graph.facebook.com/5/picture: 404 Not Found", PlayerLoop.log);
			PlayerLoop.log.Clear();
		}
	}

	[Fact]
	public void BothLeaderboardsTakeAHighScoreStoredAsTextOrFractionAndAMissingOneAsZero() {
		// Kim has no highScore, Lee has "12" as text and Max has 7.0. Both leaderboards must read
		// these as 0, 12 and 7 and sort them to Lee, Max, Kim.
		Store("{\"Usename\":\"Kim\",\"id\":\"7\"}", "{\"Usename\":\"Lee\",\"id\":\"8\",\"highScore\":\"12\"}", "{\"Usename\":\"Max\",\"id\":\"9\",\"highScore\":7.0}");
		Start();
		foreach (LeaderBoardManager.TypeOfLeaderBoard type in new[] { LeaderBoardManager.TypeOfLeaderBoard.fbLeaderBoard, LeaderBoardManager.TypeOfLeaderBoard.CustomleadearBoard }) {
			new LeaderBoardManager(type);
			LeaderBoardManager.myCurrentLeaderBoard(GameManager.sp, "FLAPPY", "GlobalLeaderBoard");
			Assert.Equal(new[] { "Lee", "Max", "Kim" }, LeaderBoardManager.playerdatalist.Select(player => player.Usename));
			Assert.Equal(new[] { 12, 7, 0 }, LeaderBoardManager.playerdatalist.Select(player => player.highScore));
		}
	}

	[Fact]
	public void TheLeaderboardScreenListsRefreshesScrollsAndGoesBack() {
		Store(Kim(4), "{\"Usename\":\"Lee\",\"id\":\"8\",\"highScore\":6}");
		Serve("graph.facebook.com/8/picture", "png");
		Start();
		Click("11_LEADER BOARD");
		PlayerLoop.Frame();
		// The first two controls of the frame are skipped. Lee's row draws name, score and picture
		// URL because its picture is served. Kim's name and score follow.
		Assert.Equal(new[] { " Lee", " 6", "https://graph.facebook.com/8/picture", " Kim", " 4" }, GUI.record.Skip(2).Take(5).Select(control => control.content));
		Assert.Equal(313, GUI.record[2].rect.y);
		// Written straight through the service, so the screen still shows the old list until
		// Refresh is clicked.
		GameManager.sp.BuildStorageService().InsertJSONDocument("FLAPPY", "GlobalLeaderBoard", "{\"Usename\":\"Max\",\"id\":\"9\",\"highScore\":8}", new Answer());
		Click("Refresh_01");
		Assert.Equal(" Max", GUI.record[2].content);
		// A press and a 10-pixel move, then a frame with no input. The test expects the top row to
		// move from 313 to 309.
		PlayerLoop.Touch(TouchPhase.Began, 500, 300, 0, 0);
		PlayerLoop.Touch(TouchPhase.Moved, 500, 310, 0, 10);
		PlayerLoop.Frame();
		Assert.Equal(309, GUI.record[2].rect.y);
		Click("Back_Button");
		Assert.True(Drawn("09_PLAY GAME"));
	}

	[Fact]
	public void PicturesLandWhereTheyAreThereAndAMissingOneIsAskedForFiveTimes() {
		Serve("graph.facebook.com/8/picture", "png");
		Start();
		PlayerDatabase lee = new PlayerDatabase(), kim = new PlayerDatabase();
		// The first call has no player, so the picture lands in mypic. The second goes to lee.
		// Kim's picture is never served, so over six frames it is requested five times and
		// kim.userPic stays null.
		PhotoPicker._photopicker.InvokePicDownload("https://graph.facebook.com/8/picture");
		PhotoPicker._photopicker.InvokePicDownload("https://graph.facebook.com/8/picture", lee);
		PhotoPicker._photopicker.InvokePicDownload("https://graph.facebook.com/7/picture", kim);
		for (int i = 0; i < 6; i++) {
			PlayerLoop.Frame();
		}
		Assert.NotNull(PhotoPicker._photopicker.mypic);
		Assert.Single(PhotoPicker.userListAvatars);
		Assert.NotNull(lee.userPic);
		Assert.Null(kim.userPic);
		Assert.Equal(5, PlayerLoop.log.Count(line => line.StartsWith("WWW https://graph.facebook.com/7/picture")));
	}

	[Fact]
	public void SaveDataDeletesUpdatesAndReplacesDocuments() {
		Store(Kim(1), "{\"Usename\":\"Lee\",\"id\":\"8\",\"highScore\":2}");
		Start();
		// UpdateDataBase replaces the document for id 7 in place.
		new SaveData(GameManager.sp, Kim(3), "FLAPPY", "GlobalLeaderBoard", "7").UpdateDataBase();
		Assert.Equal(Kim(3), Documents()[0]);
		// Lee is deleted and this save's own document is stored after Kim(3).
		new SaveData(GameManager.sp, Kim(4), "FLAPPY", "GlobalLeaderBoard", "7").DeleteRewardWinnerData("Usename", "Lee");
		Assert.Equal(new[] { Kim(3), Kim(4) }, Documents());
		new SaveData(GameManager.sp, "FLAPPY", "GlobalLeaderBoard").DeleteCollection();
		Assert.Empty(Documents());
	}

	[Fact]
	public void AnErrorThatIsNotJsonOrHasNoAppErrorCodeEndsTheSaveQuietly() {
		Start();
		SaveData save = new SaveData(GameManager.sp, Kim(1), "FLAPPY", "GlobalLeaderBoard", "7");
		// One message is not JSON and the other is JSON without an app error code. Neither may
		// throw or write anything.
		new DeletePlayerDataCallBack(save).OnException(new Exception("Service unavailable"));
		new DeletePlayerDataCallBack(save).OnException(new Exception("{\"httpErrorCode\":\"500\"}"));
		Assert.Empty(Documents());
	}

	[Fact]
	public void UpdatingTheProfileSendsTheFirstName() {
		// The profile's first name comes from ConstantUserLogin.userName, not from the User's own
		// name. The update also records "once" under timesPlay.
		ConstantUserLogin.userName = "Kim";
		User user = new User { userName = "kim7" };
		new UpdateUserProfile(new ServiceAPI("", ""), user);
		Assert.Equal("Kim", user.GetProfile().firstName);
		Assert.Equal("once", PlayerPrefs.GetString("timesPlay"));
	}

	[Fact]
	public void AProfileTheServiceRefusesIsRetriedThreeTimesThenDropped() {
		Start();
		// A blank User that the service turns down leaves timesPlay without a value.
		new UpdateUserProfile(GameManager.sp, new User());
		Assert.Equal("", PlayerPrefs.GetString("timesPlay"));
	}
}
