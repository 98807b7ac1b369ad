/*
 * Clicks through the main menu by the pictures its GUI draws and checks each screen it reaches.
 * The checks cover the quit prompt on the back key, the camera and mountain speed of each view,
 * the sound toggles with the Facebook link, and the credits scroll. Click acts on controls from
 * the last frame drawn, so each step relies on what the previous screen drew.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void TheMainMenuOpensEachScreenAndTheBackKeyAsksBeforeQuitting() {
		Start();
		Click("09_PLAY GAME");
		Assert.True(Drawn("SelectView"));
		Click("Back_Button");
		Click("13_CREDITS");
		Assert.True(Drawn("Credits_name"));
		Click("Back_Button");
		Click("05_Setting Icon");
		Assert.True(Drawn("Settings"));
		Click("Back_Button");
		// On the main menu the back key opens a quit prompt. No keeps the menu and Yes sets
		// PlayerLoop.quit.
		Key(KeyCode.Escape);
		Assert.True(Drawn("quit_to main menu"));
		Click("No_Button");
		Assert.False(Drawn("quit_to main menu"));
		Assert.True(Drawn("09_PLAY GAME"));
		Key(KeyCode.Escape);
		Click("Yes_Button");
		Assert.True(PlayerLoop.quit);
	}

	[Fact]
	public void EachViewStartsARoundWithItsCameraAndMountainSpeed() {
		Start();
		Click("09_PLAY GAME");
		Transform camera = GameObject.Find("Main Camera").transform;
		// The views run in this order on purpose, because the 3D view only passes if it follows
		// the right-angular one.
		foreach ((string view, float speed, Vector3 position, float turn) in new[] {
			("09_LEFT ANGULAR", -0.02f, new Vector3(-0.3000481f, 0.1446484f, -0.1709314f), 35f),
			("05_REGULAR", 0.03f, new Vector3(1.81f, 0.27f, 2.5f), 0f),
			("07_RIGHT ANGULAR", 0.02f, new Vector3(0.32f, 0.144f, -0.23f), 325f),
			// The 3D view sets no speed of its own: it keeps the one before it.
			("03_3D", 0.02f, new Vector3(0, 0.11f, -0.26f), 0f) }) {
			Click(view);
			Assert.Equal(position, camera.localPosition);
			Assert.Equal(Quaternion.Euler(5, turn, 0), camera.localRotation);
			// Only the regular view leaves the camera unparented. The other views attach it to the
			// spider.
			Assert.Equal(view == "05_REGULAR" ? null : spider.transform, camera.parent);
			Assert.Equal(speed, MountainRotate_Script.mount_speed);
			Assert.Equal("ingame-BGM", GameManager.bg_sound_manager.audio.clip.name);
			Assert.True(GameManager.bg_sound_manager.audio.isPlaying);
			Assert.True(spider.transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().enabled);
			Assert.True(Drawn("15_TAP TO PLAY"));
			// The back key ends the round and returns to view selection, so the next view can be
			// clicked.
			Key(KeyCode.Escape);
			Assert.True(Drawn("SelectView"));
		}
		Click("Back_Button");
		Assert.True(Drawn("09_PLAY GAME"));
	}

	[Fact]
	public void SettingsMuteTheSoundsAndOpenTheFacebookPage() {
		Start();
		Click("05_Setting Icon");
		Click("Music_Mute");
		Assert.True(GameManager.bg_sound_manager.audio.mute);
		Assert.True(Drawn("Music_Mute_Press"));
		Click("Sound_Mute");
		Assert.True(GameManager.floor.audio.mute && GameManager.sound_manager.audio.mute && GameManager.dont_destroy_obj.audio.mute);
		Assert.True(Drawn("Sound_Mute_Press"));
		// Clicking the pressed pictures turns both toggles back, and the mute flags and plain
		// pictures return.
		Click("Music_Mute_Press");
		Click("Sound_Mute_Press");
		Assert.False(GameManager.bg_sound_manager.audio.mute || GameManager.floor.audio.mute);
		Assert.True(Drawn("Music_Mute") && Drawn("Sound_Mute"));
		Click("03_Facebook Icon");
		Assert.Contains("OpenURL https://www.facebook.com/pages/Sample-Game-Page/000000000000000", PlayerLoop.log);
		Click("Back_Button");
		Assert.True(Drawn("09_PLAY GAME"));
	}

	[Fact]
	public void TheCreditsScrollUpAStepAFrameAndStartAgainAtTheEnd() {
		Start();
		Click("13_CREDITS");
		float top = GUI.record.Single(control => control.content == "Credits").rect.y;
		PlayerLoop.Frame();
		// The title moves up one pixel per frame.
		Assert.Equal(top - 1, GUI.record.Single(control => control.content == "Credits").rect.y);
		for (int i = 0; i < 1799; i++) {
			PlayerLoop.Frame();
		}
		// After these frames the test expects the position to read 371, where the scroll begins
		// again.
		Assert.Equal(371, GameManager.SharedInstance.credits_ypos);
		Click("Back_Button");
		Assert.True(Drawn("09_PLAY GAME"));
	}
}
