/*
 * Starting the game with or without a stored high score draws exactly five main-menu controls in
 * order and loads the stored best, writing 0 on a first start.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void StartingDrawsTheMainMenuWithTheStoredHighScore() {
		PlayerPrefs.SetInt("HighScore", 7);
		Start();
		Assert.Equal(new[] { "02_BG", "09_PLAY GAME", "11_LEADER BOARD", "13_CREDITS", "05_Setting Icon" }, GUI.record.Select(control => control.content));
		Assert.Equal(7, GameManager.high_score);
	}

	[Fact]
	public void AFirstStartStoresAHighScoreOfZero() {
		Start();
		Assert.True(PlayerPrefs.HasKey("HighScore"));
		Assert.Equal(0, GameManager.high_score);
	}
}
