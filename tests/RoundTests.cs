/*
 * These tests play whole rounds through the GameTest harness. Each frame is advanced by
 * PlayerLoop, and what was drawn is read back from GUI.record and the PlayerLoop log. Hit and Pass
 * send the spider a Unity message and then run one frame, so the scripts react before the next
 * assertion. Score reads the label drawn at (900, 10). The tests check tap-to-play, scoring and
 * the stored high score, the delay before game over, play-again and menu resets, and pausing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest
{
	void Hit() {
		// A fresh Collision is sent because OnCollisionEnter expects a collision argument. The
		// frame after it lets the crash take effect.
		spider.SendMessage("OnCollisionEnter", new Collision());
		PlayerLoop.Frame();
	}

	void Pass() {
		// OnTriggerEnter is sent with a null argument, and the tests count each such call as one
		// point scored.
		spider.SendMessage("OnTriggerEnter", null);
		PlayerLoop.Frame();
	}

	string Score() {
		// Single throws unless exactly one control was recorded at (900, 10), so a duplicate or
		// missing score label fails the test here.
		return GUI.record.Single(control => control.rect.x == 900 && control.rect.y == 10).content;
	}

	[Fact]
	public void ARoundFlapsScoresCrashesAndPlaysAgain() {
		// The stored best is set to 1 first, so the two passes below raise it to 2.
		PlayerPrefs.SetInt("HighScore", 1);
		Play("09_LEFT ANGULAR");
		Assert.True(Drawn("15_TAP TO PLAY"));
		Assert.False(Drawn("Pause_Button"));
		// This click at (500, 200) is the tap that starts the round.
		PlayerLoop.Click(500, 200);
		PlayerLoop.Frame();
		Assert.False(Drawn("15_TAP TO PLAY"));
		Assert.True(Drawn("Pause_Button"));
		Assert.True(spider.rigidbody.velocity.y > 0 && !spider.rigidbody.isKinematic && spider.rigidbody.useGravity);
		Assert.Contains("Floor plays wingflapping1", PlayerLoop.log);
		Assert.NotEqual(Quaternion.identity, GameObject.Find("Maountain_01").transform.rotation);
		Pass();
		Pass();
		Assert.Equal(" 2", Score());
		Assert.Equal(2, PlayerPrefs.GetInt("HighScore"));
		Hit();
		Assert.Contains("fly_monster queues dead", PlayerLoop.log);
		Assert.Null(GameObject.Find("Main Camera").transform.parent);
		// Hit already ran one frame, so game over is still not drawn after 100 frames in total but
		// is drawn by frame 102.
		for (int i = 0; i < 99; i++) {
			PlayerLoop.Frame();
		}
		Assert.False(Drawn("GameOver_2"));
		PlayerLoop.Frame();
		PlayerLoop.Frame();
		Assert.True(Drawn("GameOver_2"));
		Assert.Contains("Ad: full-screen ad shown", PlayerLoop.log);
		// Both controls drawn at x 536 on the game-over screen must show " 2".
		Assert.Equal(new[] { " 2", " 2" }, GUI.record.Where(control => control.rect.x == 536).Select(control => control.content));
		// The current pipe is kept so the assertion below can show that play-again replaces it.
		GameObject pipe = GameObject.FindGameObjectWithTag("pipes1");
		Click("02_PLAY AGAIN BUTTON");
		Assert.True(Drawn("15_TAP TO PLAY"));
		Assert.Equal(" 0", Score());
		Assert.True(spider.rigidbody.isKinematic);
		Assert.Equal(new Vector3(-2.366211f, -2.218265f, 9.043217f), spider.transform.position);
		Assert.Equal(spider.transform, GameObject.Find("Main Camera").transform.parent);
		Assert.NotSame(pipe, GameObject.FindGameObjectWithTag("pipes1"));
		Assert.Single(GameObject.FindGameObjectsWithTag("pipes5"));
		Hit();
		PlayerLoop.Frame();
		for (int i = 0; i < 101; i++) {
			PlayerLoop.Frame();
		}
		Assert.True(Drawn("GameOver_2"));
		Click("04_MENU BUTTON");
		Assert.True(Drawn("SelectView"));
	}

	[Fact]
	public void AScoreEqualToTheHighScoreLeavesIt() {
		// The score reaches 1, which equals the stored best, so the flag stays false and the best
		// stays 1.
		PlayerPrefs.SetInt("HighScore", 1);
		Play("05_REGULAR");
		PlayerLoop.Click(500, 200);
		Pass();
		Assert.False(GameManager.current_score_grter_highscore);
		Assert.Equal(1, GameManager.high_score);
	}

	[Fact]
	public void PauseStopsTimeUntilResumeAndMenuEndsTheRound() {
		Play("07_RIGHT ANGULAR");
		PlayerLoop.Click(500, 200);
		Click("Pause_Button");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Drawn("Pause"));
		Click("Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(GameManager.GameStates.Ingame_State, GameManager.button_clicked);
		// This simulates the app being paused; two frames later the pause menu with Resume is
		// drawn.
		PlayerLoop.Pause(true);
		PlayerLoop.Frame();
		PlayerLoop.Frame();
		Assert.True(Drawn("Resume"));
		Click("04_MENU BUTTON");
		Assert.True(Drawn("SelectView"));
		Assert.False(GameObject.Find("Maountain_01").GetComponent<MountainRotate_Script>().enabled);
		Click("07_RIGHT ANGULAR");
		PlayerLoop.Click(500, 200);
		Pass();
		// Escape during a round goes back to the select view and resets the score to 0.
		Key(KeyCode.Escape);
		Assert.True(Drawn("SelectView"));
		Assert.Equal(0, GameManager.score);
	}
}
