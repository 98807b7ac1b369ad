/*
 * Runs the game's whole screen flow from one Unity component. OnGUI runs on each GUI event and
 * switches on the static button_clicked state to draw the main menu, view picker, settings, play,
 * pause, leaderboard and credits screens, and to move between them when buttons are pressed.
 * Update turns Escape (or Left Arrow in the editor) into the backKeyPress or exitpopup flags,
 * which OnGUI then consumes. When Spider_Script reports a hit, a two-second coroutine sets
 * oneshot, and the game-over popup is drawn on every later call until a reset. Play-again and menu
 * both reset the flyer, destroy the tagged obstacles and regenerate them. High scores are stored
 * under the "HighScore" PlayerPrefs key and sent as JSON to an App42 storage collection.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using com.shephertz.app42.paas.sdk.csharp;
using System.Net;



public class GameManager : MonoBehaviour 
{
    /// <summary>
    /// Object tagged "spider", looked up in objects_Init. Every screen goes through it to reach the
    /// flyer's script, mesh renderer, animation, rigidbody and camera mount.
    /// </summary>
    public static GameObject spider;
    /// <summary>
    /// Filled by Destroy_Obstacles with the objects tagged "pipes1" to "pipes5", only so they can
    /// be destroyed.
    /// </summary>
    GameObject[]pipe1;
    GameObject[]pipe2;
    GameObject[]pipe3;
    GameObject[]pipe4;
    GameObject[]pipe5;

	public GUIStyle score_Style = new GUIStyle();
	public GUIStyle High_Score_Style = new GUIStyle();

	/// <summary>
	/// Run score, shown during play and in the game-over popup. Every reset path sets it back to 0,
	/// and Check_Score compares it with high_score on every in-game GUI call.
	/// </summary>
	public static int score;

	/// <summary>
	/// Loaded from PlayerPrefs in Awake and raised by Check_Score. SavePlayerDataToServer uploads
	/// this value, not score.
	/// </summary>
	public static int high_score;

	Texture2D Menu_bg, tap_text, lsc_mainbg, lsc_popup_bg, leaderbrd_label,
	highscore_label, gameover_label, highscoreover_label, score_label, player_label,
	credit_bg, credit_label, selectview_label, settings_label, pause_label,
	exit_label, network;

	/// <summary>
	/// Cross-frame flags. animationPlay and coroutine_once make the hit animation and the game-over
	/// coroutine start once per run. oneshot keeps the game-over popup visible. backKeyPress and
	/// exitpopup carry Escape presses from Update into OnGUI.
	/// </summary>
	public static bool animationPlay, bg_sound, internal_sounds, pause_btn, clicked_once, current_score_grter_highscore,
	backKeyPress, exitpopup, oneshot, coroutine_once, network_popup;

	bool bg_music, tapping_sound;

	public GUIStyle play_style, leaderboard_style, credit_style, settings_style, facebook_style, rateus_style,
	play_again_style, menu_style, bgsound_style, slidr, thumb, moregames_style, yes_style, threeD_view_style,
	regular_view_style, left_angular_style, right_angular_style, internalsound_style, pause_style, back_style,
	text_style, refresh_btn_style, resume_style, no_style, fshare_style, ldbrdover_style;

	/// <summary>
	/// ypos2 is the base y of the leaderboard rows. Start sets it to 30, so the first row is drawn
	/// at 30 - 27 = 3 inside the scroll view.
	/// </summary>
	public int ypos2, ypos3, rand;
	public static GameObject Spider, camera, sound_manager, bg_sound_manager, floor, dont_destroy_obj;

	/// <summary>
	/// credits_ypos is the vertical offset of the scrolling credits image. It is set to 200 when
	/// the credits open and is advanced in the Credits_State branch.
	/// </summary>
	public float vSliderValue, credits_ypos = 351, ypos;

	/// <summary>
	/// Local camera pose chosen by the view button. Reset_Spider reapplies it after each run in the
	/// views that keep the camera parented to the flyer.
	/// </summary>
	Vector3 current_cam_pos;
	public static Quaternion current_cam_rot;

	/// <summary>
	/// Leaderboard row under the finger, with -1 meaning no row.
	/// </summary>
	int selected_Flappy_Bird = -1;

	public float Yposition_Flappy_Bird = 850;
    public static ServiceAPI sp;

	static System.Net.Security.RemoteCertificateValidationCallback cd;

	/// <summary>
	/// Current screen. As a static enum it starts at its default 0, which is Main_Menu_UI_State, so
	/// the game opens on the main menu.
	/// </summary>
	public static GameStates button_clicked;
	/// <summary>
	/// Credentials passed to ServiceAPI in Awake. The resulting sp is shared by every storage call
	/// in this class.
	/// </summary>
	public static string Apikey = "YOUR_APP42_API_KEY";
    public static string secretkey = "YOUR_APP42_SECRET_KEY";
    /// <summary>
    /// Latches for Internal_Sound_Manager, so the mute state of the effect sources changes only
    /// when the sound toggle flips, not on every call.
    /// </summary>
    public static bool floorAudio_mute_status, bgAudio_mute_status, internalAudio_mute_status;
	/// <summary>
	/// Loop_only_once1 and Loop_only_once2 latch the background-music mute in the same way.
	/// </summary>
	public static bool Loop_only_once1, Loop_only_once2, Loop_only_once3, Loop_only_once4, Loop_only_once5;
	/// <summary>
	/// Cleared on the view picker and on resume, and set in Pause_State.
	/// </summary>
	public static bool loop_once = false;
    /// <summary>
    /// Storage database and collection shared by the leaderboard fetch, the score save and the
    /// per-user lookup.
    /// </summary>
    const		string dbName = "FLAPPY";
	const		string collectionName = "GlobalLeaderBoard";
	/// <summary>
	/// Holds what LeaderBoardManager.myCurrentLeaderBoard returns. The rows drawn on screen are
	/// read from LeaderBoardManager.playerdatalist instead.
	/// </summary>
	ILeaderBoard myleaderboard = null;   

	#region FLAPPY_BIRD_VAR

	/// <summary>
	/// Cache behind SharedInstance.
	/// </summary>
	private static GameManager _instance;
	const float inertiaDuration_Flappy_Bird = 0.1f;
	
	/// <summary>
	/// Screen area in which a moving finger scrolls the leaderboard. It is rebuilt on every
	/// leaderboard GUI call.
	/// </summary>
	private Rect touchZone_Flappy_Bird;
	private float scrollVelocity_Flappy_Bird, timeTouchPhaseEnded_Flappy_Bird;
	public Vector2 scrollPosition_Flappy_Bird, playerScrollPosition_Flappy_Bird;
	/// <summary>
	/// Values set in the Inspector that TouchToRowIndex_Flappy_Bird uses to map a touch to a row.
	/// </summary>
	public int numRows_Flappy_Bird;
	public Vector2 rowSize_Flappy_Bird;
	public Vector2 windowMargin_Flappy_Bird;
	public Vector2 listMargin_Flappy_Bird;

	public int TempX = 0;
	public int TempY = 0;
	public int TempW = 0;
	public int TempH = 0;
	
	#endregion
	
	#region FLAPPY_BIRD_UNITYFUNCTIONS

	/// <summary>
	/// Runs before Start. It restores the high score, clears the stored username, installs the
	/// certificate check, and creates the service client that the leaderboard and save calls need.
	/// </summary>
	void Awake() {

		// On first launch the key is seeded with 0, and high_score stays at its default of 0.
		if(PlayerPrefs.HasKey("HighScore")){
			high_score = PlayerPrefs.GetInt("HighScore");
		}else{
			PlayerPrefs.SetInt("HighScore",0);
		}
		// Cleared here so that PostScoreToServer keeps waiting until other code sets a real name.
		FaceBookLoginmanager.FacebookUsername=string.Empty;

        // ServicePointManager is process-wide, so this callback applies to every HTTPS request
        // made through .NET's web stack in the app. It accepts a server certificate only when
        // SslPolicyErrors is None.
        ServicePointManager.ServerCertificateValidationCallback = (object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };

        sp = new ServiceAPI(Apikey, secretkey);
		InteractiveConsole.SharedInstance.CallFBInit();
		
		FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", true, false, true);

	}


	/// <summary>
	/// Switches LeaderBoardManager to its fb leaderboard type and clears the cached rows before
	/// requesting new ones, so old entries are not drawn next to fresh ones.
	/// </summary>
	void GetLeaderBoardData()
	{
		
		LeaderBoardManager.myCurrentLeaderboardType=LeaderBoardManager.TypeOfLeaderBoard.fbLeaderBoard;
		
		LeaderBoardManager.playerdatalist.Clear();
		myleaderboard= LeaderBoardManager.myCurrentLeaderBoard(sp,dbName,collectionName);

	}

	/// <summary>
	/// Lazily finds the scene's GameManager the first time it is read. FindObjectOfType returns
	/// null when none exists, and the property then returns null.
	/// </summary>
	public static GameManager SharedInstance
	{
		get
		{
			if(_instance==null){

				_instance=FindObjectOfType(typeof(GameManager)) as GameManager ;
			}
			return _instance;
		}
	}

	/// <summary>
	/// Order matters here. text_style must exist before Init sets its font and size, and
	/// objects_Init must find the scene objects before audio_Init assigns clips to their
	/// AudioSources.
	/// </summary>
	void Start() {
		ypos = 1500;
		ypos2 = 30;
		text_style = new GUIStyle ();
		objects_Init ();
		
		Init ();
		guistyle_Init ();
		texture2d_Init ();
		audio_Init ();
		ValrotixIntegration.SharedInstance.createTheBannermiddle ();
	}
	
	void objects_Init() {

		// GameObject.Find returns only active objects, so each named object must be active in the
		// scene at Start. Otherwise later uses of these fields throw.
		camera = GameObject.Find ("Main Camera");		
		Spider = GameObject.Find ("fly_monster");
		sound_manager = GameObject.Find ("Sound_Manager");
		bg_sound_manager = GameObject.Find ("Bgsound_Manager");
		floor = GameObject.Find ("Floor");
		dont_destroy_obj = GameObject.Find ("AdmofiAndroidManager");
		spider = GameObject.FindGameObjectWithTag ("spider");

	}
	
	/// <summary>
	/// Font sizes and colours for the score, high-score and leaderboard text.
	/// </summary>
	void Init() {

		High_Score_Style.fontSize = 30;	
		High_Score_Style.normal.textColor = Color.white;
		
		text_style.fontSize = 25;	
		text_style.normal.textColor = Color.white;
		// Resources.Load returns null for a missing path, and the style then falls back to the
		// default font.
		text_style.font = Resources.Load ("Fonts/Comic Sans MS Bold")as Font;

		score_Style.fontSize = 65;	
		score_Style.normal.textColor = Color.white;
	}

	/// <summary>
	/// Gives each button style a normal and a pressed background from Resources. A missing path
	/// yields null and leaves that state with no background.
	/// </summary>
	void guistyle_Init() {
	
		play_style.normal.background = Resources.Load ("Textures/Main Menu/09_PLAY GAME") as Texture2D;
		play_style.active.background = Resources.Load ("Textures/Main Menu/10_PLAY GAME") as Texture2D;
		
		leaderboard_style.normal.background = Resources.Load ("Textures/Main Menu/11_LEADER BOARD") as Texture2D;
		leaderboard_style.active.background = Resources.Load ("Textures/Main Menu/12_LEADER BOARD") as Texture2D;
		
		credit_style.normal.background = Resources.Load ("Textures/Main Menu/13_CREDITS") as Texture2D;
		credit_style.active.background = Resources.Load ("Textures/Main Menu/14_CREDITS") as Texture2D;
		
		facebook_style.normal.background = Resources.Load ("Textures/Main Menu/03_Facebook Icon") as Texture2D;
		facebook_style.active.background = Resources.Load ("Textures/Main Menu/04_Facebook Icon") as Texture2D;
		
		rateus_style.normal.background = Resources.Load ("Textures/Main Menu/07_Rate us icon") as Texture2D;
		rateus_style.active.background = Resources.Load ("Textures/Main Menu/08_Rate us icon") as Texture2D;
		
		settings_style.normal.background = Resources.Load ("Textures/Main Menu/05_Setting Icon") as Texture2D;
		settings_style.active.background = Resources.Load ("Textures/Main Menu/06_Setting Icon") as Texture2D;

		play_again_style.normal.background = Resources.Load ("Textures/GAME OVER/02_PLAY AGAIN BUTTON") as Texture2D;
		play_again_style.active.background = Resources.Load ("Textures/GAME OVER/03_PLAY AGAIN BUTTON") as Texture2D;
				
		menu_style.normal.background = Resources.Load ("Textures/GAME OVER/04_MENU BUTTON") as Texture2D;
		menu_style.active.background = Resources.Load ("Textures/GAME OVER/05_MENU BUTTON") as Texture2D;
		
		back_style.normal.background = Resources.Load ("Textures/Buttons/Back_Button") as Texture2D;
		back_style.active.background = Resources.Load ("Textures/Buttons/Back_Button_Press") as Texture2D;
	
		threeD_view_style.normal.background = Resources.Load ("Textures/03_CAMERA VIEW/03_3D") as Texture2D;
		threeD_view_style.active.background = Resources.Load ("Textures/03_CAMERA VIEW/04_3D") as Texture2D;
		
		right_angular_style.normal.background = Resources.Load ("Textures/03_CAMERA VIEW/07_RIGHT ANGULAR") as Texture2D;
		right_angular_style.active.background = Resources.Load ("Textures/03_CAMERA VIEW/08_RIGHT ANGULAR") as Texture2D;
		
		left_angular_style.normal.background = Resources.Load ("Textures/03_CAMERA VIEW/09_LEFT ANGULAR") as Texture2D;
		left_angular_style.active.background = Resources.Load ("Textures/03_CAMERA VIEW/10_LEFT ANGULAR") as Texture2D;
		
		regular_view_style.normal.background = Resources.Load ("Textures/03_CAMERA VIEW/05_REGULAR") as Texture2D;
		regular_view_style.active.background = Resources.Load ("Textures/03_CAMERA VIEW/06_REGULAR") as Texture2D;
				
		slidr.normal.background = Resources.Load ("Textures/Flappy brids_icons/Scroll") as Texture2D;
		thumb.normal.background = Resources.Load ("Textures/Flappy brids_icons/Scroll_Head") as Texture2D;
		
		refresh_btn_style.normal.background = Resources.Load ("Textures/Flappy brids_icons/Refresh_01") as Texture2D;
		refresh_btn_style.active.background = Resources.Load ("Textures/Flappy brids_icons/Refresh_02") as Texture2D;
		
		moregames_style.normal.background = Resources.Load ("Textures/Buttons/PlayMoreGames") as Texture2D;
		moregames_style.active.background = Resources.Load ("Textures/Buttons/PlayMoreGames_Press") as Texture2D;
		
		resume_style.normal.background = Resources.Load ("Textures/Pause Screen/Resume") as Texture2D;
		resume_style.active.background = Resources.Load ("Textures/Pause Screen/Resume_Press") as Texture2D;
		
		yes_style.normal.background = Resources.Load ("Textures/Exit Screen/Yes_Button") as Texture2D;
		yes_style.active.background = Resources.Load ("Textures/Exit Screen/Yes_Button_Press") as Texture2D;
				
		no_style.normal.background = Resources.Load ("Textures/Exit Screen/No_Button") as Texture2D;
		no_style.active.background = Resources.Load ("Textures/Exit Screen/No_Button_press") as Texture2D;

		fshare_style.normal.background = Resources.Load ("Textures/GAME OVER/fshare") as Texture2D;
		fshare_style.active.background = Resources.Load ("Textures/GAME OVER/fshare_press") as Texture2D;
		
		ldbrdover_style.normal.background = Resources.Load ("Textures/GAME OVER/01") as Texture2D;
		ldbrdover_style.active.background = Resources.Load ("Textures/GAME OVER/02") as Texture2D;
	}

	/// <summary>
	/// Loads the static images drawn by the screens and popups in OnGUI.
	/// </summary>
	void texture2d_Init() {
		tap_text = Resources.Load("Textures/Main Menu/15_TAP TO PLAY") as Texture2D;
		Menu_bg = Resources.Load ("Textures/Main Menu/02_BG") as Texture2D;
		lsc_mainbg = Resources.Load ("Textures/Flappy brids_icons/BackGround") as Texture2D;
		lsc_popup_bg = Resources.Load ("Textures/Flappy brids_icons/BoardBase") as Texture2D;
		
		leaderbrd_label = Resources.Load ("Textures/Flappy brids_icons/LeaderBoard/LeaderBoard") as Texture2D;
		highscore_label = Resources.Load ("Textures/Flappy brids_icons/LeaderBoard/HighScore") as Texture2D;
		player_label = Resources.Load ("Textures/Flappy brids_icons/LeaderBoard/Player") as Texture2D;
		
		
		
		credit_bg = Resources.Load ("Textures/Flappy brids_icons/Credits/Credits") as Texture2D;
		credit_label = Resources.Load ("Textures/Flappy brids_icons/Credits/Credits_name") as Texture2D;
	
		selectview_label = Resources.Load ("Textures/Flappy brids_icons/Camera View/SelectView") as Texture2D;
		settings_label = Resources.Load ("Textures/Flappy brids_icons/Settings") as Texture2D;
		pause_label = Resources.Load ("Textures/Pause Screen/Pause") as Texture2D;
		exit_label =Resources.Load ("Textures/Exit Screen/quit_to main menu") as Texture2D;
		gameover_label = Resources.Load ("Textures/GAME OVER/GameOver_2") as Texture2D;
		highscoreover_label = Resources.Load ("Textures/GAME OVER/HighScore") as Texture2D;
		score_label = Resources.Load ("Textures/GAME OVER/Score") as Texture2D;
		network = Resources.Load ("Textures/networkpopup") as Texture2D;
	}
	/// <summary>
	/// Initial clips. The background source's clip is swapped later between the menu, in-game and
	/// game-over tracks.
	/// </summary>
	void audio_Init() {
		
		bg_sound_manager.audio.clip =  Resources.Load ("Sounds/flappydragonsounds/mainmenu")as AudioClip;
		floor.audio.clip = Resources.Load ("Sounds/flappydragonsounds/wingflapping1")as AudioClip;
		dont_destroy_obj.audio.clip = Resources.Load ("Sounds/flappydragonsounds/button")as AudioClip;
	}
	
	/// <summary>
	/// Only sets flags and textures. The screens react to those flags in OnGUI.
	/// </summary>
	void Update() {
		// Escape sets backKeyPress only on the screens listed here. Pause_State is not listed, so
		// Escape does nothing while paused.
		if (Input.GetKeyDown (KeyCode.Escape) || (Application.isEditor && Input.GetKeyDown (KeyCode.LeftArrow))) {
			if (button_clicked==GameStates.Leaderboard_State || button_clicked==GameStates.Credits_State || 
			    button_clicked==GameStates.Settings_Internal_State||button_clicked==GameStates.Internal_Menu_State||
			    button_clicked==GameStates.Ingame_State) {
		
				backKeyPress=true;
			}
		}
		
		if(Input.GetKeyDown(KeyCode.Escape) || (Application.isEditor && Input.GetKeyDown(KeyCode.LeftArrow))){
			
			if(button_clicked==GameStates.Main_Menu_UI_State) {
				    exitpopup=true;           
			}


		}
		
		// The toggle flag true means muted, and the pressed texture shows that state. These
		// textures are reloaded every frame.
		if (bg_sound == false) {
			bgsound_style.normal.background = Resources.Load("Textures/Buttons/Music_Mute")as Texture2D;
		} else {
			bgsound_style.normal.background = Resources.Load("Textures/Buttons/Music_Mute_Press")as Texture2D;
		}
		
		if (internal_sounds == false) {
			internalsound_style.normal.background = Resources.Load("Textures/Buttons/Sound_Mute")as Texture2D;
		} else {
			internalsound_style.normal.background = Resources.Load("Textures/Buttons/Sound_Mute_Press")as Texture2D;
		}       
	}
	
	/// <summary>
	/// Unity calls this several times per frame, once for each GUI event. Anything stepped per
	/// call, such as credits_ypos, therefore advances per event, not per frame.
	/// </summary>
	void OnGUI() {
		// Scales the fixed 1024x768 layout to the real screen. On 2048x1536 every rect doubles. On
		// 1920x1080 x is scaled by 1.875 and y by 1.40625, so the layout stretches unevenly.
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(Screen.width / 1024f, Screen.height / 768f, 1));
				
		// Drawn before the switch and regardless of state. It stays up until Reset_Spider clears
		// oneshot.
		if (oneshot) {
			Gameover_Popup();
		}
		
		switch (button_clicked) {
			//Main Menu Region
		case GameStates.Main_Menu_UI_State:	
				
			GUI.DrawTexture (new Rect (0,0,1024,768), Menu_bg);	
			// Keeps the flyer from reacting to input while a menu is showing.
			spider.GetComponent<Spider_Script>().enabled=false;	
				
			if (exitpopup) {
					
				GUI.DrawTexture (new Rect (140, 117, 789, 488), lsc_popup_bg);
				GUI.DrawTexture (new Rect (313, 254, 406, 96), exit_label);
					
				// Application.Quit has no effect in the editor.
				if (GUI.Button (new Rect (380, 389, 259, 81), "", yes_style)) {								              
                    Application.Quit();
                }                    
					
				if (GUI.Button (new Rect (385, 475, 250, 74), "", no_style)) {
					exitpopup = false;
				}
				
			} else {
					
				// Play leads to the camera-view picker. Play itself starts only when a view is
				// chosen.
				if (GUI.Button (new Rect (318, 620, 382, 124), " ", play_style)) {
						
					dont_destroy_obj.audio.Play();
					
					ValrotixIntegration.SharedInstance.showBanner1();
					
					button_clicked = GameStates.Internal_Menu_State;
				}

				if (GUI.Button (new Rect (810, 680, 94, 90), " ", leaderboard_style)) {
					dont_destroy_obj.audio.Play();
					ValrotixIntegration.SharedInstance.showBanner1();
					// The fetch runs before the state changes, so the first leaderboard draw
					// already sees the cleared list.
					GetLeaderBoardData ();
					button_clicked = GameStates.Leaderboard_State;
				}
												
				if (GUI.Button (new Rect (916, 680, 94, 90), " ", credit_style)) {
						
					credits_ypos = 200;
					FlurryAndroid.logEvent("Credits");
					dont_destroy_obj.audio.Play();
					
					ValrotixIntegration.SharedInstance.showBanner1();
					
					button_clicked = GameStates.Credits_State;
				}
					
				if (GUI.Button (new Rect (20, 680, 94, 90), " ", settings_style)) {
						
					dont_destroy_obj.audio.Play();
					FlurryAndroid.logEvent("Settings");
					ValrotixIntegration.SharedInstance.showBanner1();
					
					button_clicked = GameStates.Settings_Internal_State;
				}                               
								
			}
				
			break;
			//Main Menu Region
		
			//Internal_Menu Region
		case GameStates.Internal_Menu_State:
			// The flyer's mesh (child 1) is hidden behind the picker. Each view button and the
			// back button show it again.
			loop_once = false;
			if (bg_sound_manager.audio.isPlaying == false) {
				bg_sound_manager.audio.Play();
			}
				
			spider.GetComponent<Spider_Script>().enabled=false;	
			spider.transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().enabled = false;
	
			GUI.DrawTexture (new Rect (0,0,1024,768), lsc_mainbg);
			GUI.DrawTexture (new Rect (96, 59, 872, 548), lsc_popup_bg);
			GUI.DrawTexture (new Rect (285, 40, 432, 72), selectview_label);
				
			// The four view buttons share the same steps: show the mesh, switch to the in-game
			// track (the Ingame_State branch restarts it when it is not playing), set the mountain
			// spin, place the camera, then enable Spider_Script. Mountain speed is -0.02 for left,
			// 0.02 for right and 0.03 for regular, while 3D leaves it unchanged.
			if (GUI.Button (new Rect (541, 455, 250, 74), "", left_angular_style)) {
				spider.transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().enabled = true;
				bg_sound_manager.audio.clip = Resources.Load ("Sounds/flappydragonsounds/ingame-BGM") as AudioClip;
				dont_destroy_obj.audio.Play();
				FlurryAndroid.logEvent("Play games_left angular");
				
				ValrotixIntegration.SharedInstance.destroyTheBanner();

				MountainRotate_Script.mount_speed = -0.02f;
				camera.transform.parent = spider.transform;
				
				// Child 5 of the flyer gets the same pose that is stored in current_cam_pos and
				// current_cam_rot, which Reset_Spider later reapplies to the camera.
				spider.transform.GetChild (5).transform.localPosition = new Vector3 (-0.3000481f, 0.1446484f, -0.1709314f);
				spider.transform.GetChild (5).transform.localRotation = Quaternion.Euler (5, 35, 0);
				
				current_cam_pos = new Vector3 (-0.3000481f, 0.1446484f, -0.1709314f);
				current_cam_rot = Quaternion.Euler (5, 35, 0);
				
				button_clicked = GameStates.Ingame_State;				
				
				spider.GetComponent<Spider_Script>().enabled=true;	
					
			}
				
			if (GUI.Button (new Rect (260, 275, 250, 74), "", threeD_view_style)) {
					
				spider.transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().enabled = true;
				bg_sound_manager.audio.clip = Resources.Load ("Sounds/flappydragonsounds/ingame-BGM") as AudioClip;
				dont_destroy_obj.audio.Play();
				FlurryAndroid.logEvent("Play games_3D");
				
				ValrotixIntegration.SharedInstance.destroyTheBanner();
				
				camera.transform.parent = spider.transform;		
				spider.transform.GetChild (5).transform.localPosition = new Vector3 (0f, 0.11f, -0.26f);
				spider.transform.GetChild (5).transform.localRotation = Quaternion.Euler (5, 0, 0);
				
				current_cam_pos = new Vector3 (0, 0.11f, -0.26f);
				current_cam_rot = Quaternion.Euler (5, 0, 0);
				
				button_clicked = GameStates.Ingame_State;
				spider.GetComponent<Spider_Script>().enabled=true;	
			}
				
			if (GUI.Button (new Rect (260, 455, 250, 74), "", regular_view_style)) {
				spider.transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().enabled = true;
				bg_sound_manager.audio.clip = Resources.Load ("Sounds/flappydragonsounds/ingame-BGM") as AudioClip;
				dont_destroy_obj.audio.Play();
				FlurryAndroid.logEvent("Play games_Regular");
				
				ValrotixIntegration.SharedInstance.destroyTheBanner();
				
				MountainRotate_Script.mount_speed = 0.03f;
				
				// The regular view detaches the camera and places it in world space at x 1.81.
				// Reset_Spider tests for exactly 1.81 to recognise this view and leave the camera
				// unparented.
				camera.transform.parent = null;
				camera.transform.localScale = new Vector3 (0f, 1f, 1f);
				camera.transform.localPosition = new Vector3 (1.81f, 0.27f, 2.5f);
				camera.transform.localRotation = Quaternion.Euler (5, 0, 0);
				current_cam_pos = new Vector3 (1.81f, 0.27f, 2.5f);
				current_cam_rot = Quaternion.Euler (5, 0, 0);				
				
				button_clicked = GameStates.Ingame_State;
				spider.GetComponent<Spider_Script>().enabled=true;	

			}
				
			if (GUI.Button (new Rect (541, 275, 250, 74), "", right_angular_style)) {
				spider.transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().enabled = true;
				bg_sound_manager.audio.clip = Resources.Load ("Sounds/flappydragonsounds/ingame-BGM") as AudioClip;
				dont_destroy_obj.audio.Play();
				FlurryAndroid.logEvent("Play games_right angular");
				
				ValrotixIntegration.SharedInstance.destroyTheBanner();
				
				MountainRotate_Script.mount_speed = 0.02f;
				
				camera.transform.parent = spider.transform;		
				spider.transform.GetChild (5).transform.localPosition = new Vector3 (0.32f, 0.144f, -0.23f);
				spider.transform.GetChild (5).transform.localRotation = Quaternion.Euler (5, 325, 0);
				current_cam_pos = new Vector3 (0.32f, 0.144f, -0.23f);
				current_cam_rot = Quaternion.Euler (5, 325, 0);				
				button_clicked = GameStates.Ingame_State;
				spider.GetComponent<Spider_Script>().enabled=true;	

			}
				
			// The Escape flag counts as a press, and it is cleared here so it cannot carry over to
			// the next screen.
			if (GUI.Button (new Rect (16, 600, 91, 85), "", back_style)||backKeyPress) {
				spider.transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().enabled = true;
						
				dont_destroy_obj.audio.Play();
				
				ValrotixIntegration.SharedInstance.destroyTheBanner();
				
				backKeyPress=false;		
				
				button_clicked = GameStates.Main_Menu_UI_State;
			}
				
				
			break;
			//Internal_Menu Region				
				
				
			//Settings Region                       
		case GameStates.Settings_Internal_State:		
			
			
			GUI.DrawTexture (new Rect (0, 0, 1024, 768), lsc_mainbg);	
			GUI.DrawTexture (new Rect (340, 42, 336, 73), settings_label);
			GUI.DrawTexture (new Rect (41, 82, 967, 612), lsc_popup_bg);
				
				
				
			if (GUI.Button (new Rect (16, 600, 91, 85), "", back_style)||backKeyPress) {

				ValrotixIntegration.SharedInstance.destroyTheBanner();
				button_clicked = GameStates.Main_Menu_UI_State;
				backKeyPress=false;
			}                     
				
			// Opens the game's page in the browser.
			if (GUI.Button (new Rect (600, 400, 95, 90), " ", facebook_style)) {
					
				dont_destroy_obj.audio.Play();
				FlurryAndroid.logEvent("fb page like");
				
				Application.OpenURL ("https://www.facebook.com/pages/Sample-Game-Page/000000000000000");
										
			}
				
			// bg_sound and internal_sounds mean "muted" when true. Internal_Sound_Manager applies
			// them at the end of each OnGUI call.
			bg_sound = GUI.Toggle (new Rect (450, 400, 91, 85), bg_sound, "", bgsound_style);
			internal_sounds = GUI.Toggle (new Rect (300, 400, 91, 85), internal_sounds, "", internalsound_style);
				
			break;
			//Settings Region                       
				
			//Ingame_State				
		case GameStates.Ingame_State:
			// Starts the in-game track that the view buttons assigned, and restarts it if it has
			// stopped.
			if (bg_sound_manager.audio.isPlaying == false) {
				bg_sound_manager.audio.Play();
			}
				
			// After a hit, the hit animation and the queued dead animation start once, and the
			// game-over popup follows two seconds later through call_popup_gameover. The score
			// label and pause button are not drawn in this branch.
			if (Spider_Script.spider_hit == true) {
				if (animationPlay == false) {
					spider.animation.Play ("hit");
					spider.animation.PlayQueued ("dead");
					animationPlay = true;
				}
					
				if(coroutine_once==false){
					StartCoroutine (call_popup_gameover (2f));
					coroutine_once=true;
				}
					
			} else {				
				// The tap prompt stays until Spider_Script reports the first tap.
				if (Spider_Script.tap == false) {
					GUI.DrawTexture (new Rect (400, 350, 245, 50), tap_text);
				}
					
				GUI.Label (new Rect (900, 10, 100, 130), " " + score, score_Style);	
				
				// Copies the score into InteractiveConsole for sharing.
				InteractiveConsole.SharedInstance.score=score;
				
				// The pause toggle appears only after the first tap.
				if (Spider_Script.tap_once) {
					pause_btn = GUI.Toggle (new Rect (5, 30, 90.75f, 85.5f), pause_btn, "", pause_style);
				}
				
                    // pause_btn is also set by OnApplicationPause. Because this code sits in the
                    // non-hit branch, time scale is not touched after a hit.
                    if(pause_btn)
                    {
						
                        button_clicked = GameStates.Pause_State;

                        // A time scale of 0 freezes physics and scaled-time waits until resume
                        // sets it back to 1 through the else branch.
                        Time.timeScale = 0f;
                        pause_style.normal.background = Resources.Load("Textures/Buttons/Pause_Button_Press") as Texture2D;
                    }else
                    {
                        Time.timeScale = 1f;

                        pause_style.normal.background = Resources.Load("Textures/Buttons/Pause_Button") as Texture2D;
                    }
                                               
                

                // Escape during play does the same reset as the pause screen's menu button and
                // returns to the view picker.
                if (backKeyPress) {
					GameObject.Find ("Maountain_01").GetComponent<MountainRotate_Script>().enabled=false;
						
					Spider_Script.tap_once=false;
					pause_btn=false;
					
					bg_sound_manager.audio.clip = Resources.Load ("Sounds/flappydragonsounds/mainmenu")as AudioClip;
					dont_destroy_obj.audio.Play();
					
					button_clicked=GameStates.Internal_Menu_State;
					score = 0;
					Reset_Spider();
					// The old obstacles are gathered and destroyed before Generate runs, so the
					// newly generated ones are not in that list. Unity carries out Destroy at the
					// end of the frame.
					Destroy_Obstacles();
					// animationPlay takes whatever Generate returns. The hit branch queues the hit
					// animation only while this flag is false.
					animationPlay = Generate_Obstacles.SharedInstance.Generate();
					backKeyPress=false;
				}
				
			}
				
			// Runs on every in-game GUI call, including after a hit.
			Check_Score();
			
			break;
			//Ingame_State
				
			//Pause_State
		case GameStates.Pause_State:
			if(!loop_once)
			{
				loop_once=true;
			}
				
				
			GUI.DrawTexture (new Rect (141, 117, 785, 488), lsc_popup_bg);
			GUI.DrawTexture (new Rect (446, 251, 130, 44), pause_label);
				
			// Clearing pause_btn makes the Ingame_State branch restore time scale to 1 on its next
			// call.
			if (GUI.Button (new Rect (382, 390, 256, 77), "", resume_style)) {
				loop_once=false;
				pause_btn=false;
				button_clicked = GameStates.Ingame_State;
			}
				
			// Same reset as Escape during play. Time scale is left as it is until Ingame_State
			// runs again.
			if (GUI.Button (new Rect (382, 478, 256, 77), "", menu_style)) {
				GameObject.Find ("Maountain_01").GetComponent<MountainRotate_Script>().enabled=false;
				
				Spider_Script.tap_once=false;
				pause_btn=false;
				
				bg_sound_manager.audio.clip = Resources.Load ("Sounds/flappydragonsounds/mainmenu")as AudioClip;
				dont_destroy_obj.audio.Play();
				
				button_clicked=GameStates.Internal_Menu_State;
				score = 0;
				Reset_Spider();
				Destroy_Obstacles();
				animationPlay = Generate_Obstacles.SharedInstance.Generate();
			}
			break;
			//Pause_State
		
		case GameStates.Leaderboard_State:
			
			GUI.DrawTexture (new Rect (0, 0, 1024, 768), lsc_mainbg);
			GUI.DrawTexture (new Rect (39, 86, 967, 612), lsc_popup_bg);
			
			// The group clips the 695x475 scroll view to 680x300 at (95,310), so only that part of
			// the list is visible.
			GUI.BeginGroup (new Rect (95, 310, 680, 300));	
			Flappy_Bird_Window (0);
			GUI.EndGroup ();
			
			
			if (GUI.Button (new Rect (16, 600, 91, 85), "", back_style) || backKeyPress) {
				
				ValrotixIntegration.SharedInstance.destroyTheBanner();	
				
				button_clicked = GameStates.Main_Menu_UI_State;
				
				backKeyPress=false;
			}
			
			// Refresh jumps back to the top and fetches again, which clears the list first.
			if (GUI.Button (new Rect (918, 600, 91, 85), "", refresh_btn_style)) {	
				scrollPosition_Flappy_Bird.y = 0;
				GetLeaderBoardData ();
				
			}
			
			
			// Sets the draw order of this script's GUI relative to other scripts' OnGUI output.
			GUI.depth = -10;
			
			GUI.DrawTexture (new Rect (275, 38, 464, 75), leaderbrd_label);
			
			
			GUI.DrawTexture (new Rect (326, 241, 135, 38), player_label);	
			
			GUI.DrawTexture (new Rect (540, 241, 206, 37), highscore_label);	
			
			
			#region TOUCH_HANDLER_FLAPPY_BIRD
			touchZone_Flappy_Bird=new Rect (95,150, 695, 475);
			// A gesture with zero or several fingers drops the row selection and skips the rest of
			// this screen's touch handling.
			if (Input.touchCount != 1) {
				selected_Flappy_Bird = -1;
				break;
			}
			Touch touch = Input.touches [0];
			if (touch.phase == TouchPhase.Began) {
				// A new touch picks its row and stops any scroll velocity.
				selected_Flappy_Bird = TouchToRowIndex_Flappy_Bird (touch.position);
				scrollVelocity_Flappy_Bird = 0;
			} else if (touch.phase == TouchPhase.Canceled) {
				selected_Flappy_Bird = -1;
			} else if (touch.phase == TouchPhase.Moved && gui.Contains_POS( touchZone_Flappy_Bird)) {
				selected_Flappy_Bird = -1;
				scrollPosition_Flappy_Bird.y = scrollPosition_Flappy_Bird.y + touch.deltaPosition.y * Time.deltaTime*20;
			} else if (touch.phase == TouchPhase.Ended) {
				scrollVelocity_Flappy_Bird = 0;
			}                                                            
			
			#endregion
			
			break;
			
		//Leaderboard Region	
	
		//Credits Region
		case GameStates.Credits_State:
				// credits_ypos drops by 1 per call, so from 200 it takes 1800 calls to reach
				// -1600. It then wraps to 371 and restarts below the window.
				if(credits_ypos> -1600)
				{
					credits_ypos = credits_ypos-1;
				
				}else{
					credits_ypos = 371;
				}
				
				GUI.DrawTexture (new Rect (0, 0, 1024, 768), lsc_mainbg);	
				GUI.DrawTexture (new Rect (370, 37, 271, 79), credit_label);
				GUI.DrawTexture (new Rect (38, 86, 967, 612), lsc_popup_bg);
				
				
				// The outer group clips the scroll to a 977x400 window, and the inner group shifts
				// the 1600-tall image by credits_ypos. At -1600 the image's bottom edge sits at
				// -1600 + 9 + 1600 = 9, almost gone.
				GUI.BeginGroup (new Rect (39, 230, 977, 400));
				GUI.BeginGroup (new Rect (0, credits_ypos, 977,2000));
					GUI.DrawTexture (new Rect (307, 9, 364, 1600), credit_bg);
					
				GUI.EndGroup ();
				
				GUI.EndGroup ();
				if (GUI.Button (new Rect (16, 600, 91, 85), "", back_style) || backKeyPress) {
					
					
					ValrotixIntegration.SharedInstance.destroyTheBanner();
					button_clicked = GameStates.Main_Menu_UI_State;
					backKeyPress=false;
				}
				
				
				
			
		break;
		//Credits Region
		
		}
		
		// Runs after every screen, including the leaderboard branch that leaves the switch early
		// when the touch count is not one.
		Internal_Sound_Manager ();
		
		
		// Drawn last, so the network notice sits on top of every screen. netpopup clears it.
		if(network_popup)
		{
			GUI.DrawTexture (new Rect (337, 349, 349, 93), network);					
			
		}
	}
	
	/// <summary>
	/// Converts a bottom-left touch point into a leaderboard row. It works in raw screen pixels,
	/// without the GUI.matrix scaling. With Screen.height 768, touch y 500, scroll 100, margins 20
	/// and 8, and a row height of 115: 768 - 500 + 100 - 28 = 340, and 340 / 115 truncates to 2. A
	/// small negative value such as -50 truncates to 0.
	/// </summary>
	int TouchToRowIndex_Flappy_Bird(Vector2 touchPos){
				
		float yTouch = Screen.height - touchPos.y;
		yTouch += scrollPosition_Flappy_Bird.y;
		yTouch -= windowMargin_Flappy_Bird.y;
		yTouch -= listMargin_Flappy_Bird.y;
		int row = (int) (yTouch / rowSize_Flappy_Bird.y);
		// Only the upper end is clamped, so the index can equal numRows_Flappy_Bird.
		row = Mathf.Min(row,numRows_Flappy_Bird);
		return row;
	}
		
	#endregion
	#region WINDOW_CODE_LEADERBOARD
	/// <summary>
	/// Draws a 695x475 scroll viewport over 695x1275 of content. Row i starts at ypos2 - 27 +
	/// 115·i, which is 3, 118, 233 and so on, so the content height fully covers rows 0 to 10.
	/// </summary>
	void Flappy_Bird_Window(int Window){
		
		
		Rect windowRect_Flappy_Bird = new Rect (0, 0, 695, 475); 

		Rect windowContentRect_Flappy_Bird = new Rect (0, 0, 695, 475+800);
		
		scrollPosition_Flappy_Bird = GUI.BeginScrollView(windowRect_Flappy_Bird,scrollPosition_Flappy_Bird,windowContentRect_Flappy_Bird,false,false);
		if (LeaderBoardManager.playerdatalist.Count > 0) {
			for (int i=0; i<LeaderBoardManager.playerdatalist.Count; i++) {
				GUI.Label (new Rect (200, ypos2 - 27 + i * 115, 500, 500), " " + LeaderBoardManager.playerdatalist [i].Usename, text_style);
				GUI.Label (new Rect (580, ypos2 - 27 + i * 115, 500, 500), " " +LeaderBoardManager.playerdatalist [i].highScore, text_style);
				// Rows without a picture show only the name and score.
				if(LeaderBoardManager.playerdatalist [i].userPic!=null){
					GUI.DrawTexture (new Rect (120, ypos2 - 27 + i * 115, 75, 75),LeaderBoardManager.playerdatalist [i].userPic);

				}
			}
		} 
		GUI.EndScrollView();
		
	}
	#endregion
	#region Memory_Check_Function

	/// <summary>
	/// Only a strictly higher score counts, so equalling the record changes nothing. The new record
	/// is written to PlayerPrefs immediately. current_score_grter_highscore is set here but never
	/// cleared.
	/// </summary>
	void Check_Score() {
		if (score > high_score) {
			current_score_grter_highscore = true;
			high_score = score;
			
			PlayerPrefs.SetInt("HighScore",score);
		}
		
	}
	

	#endregion
	
	#region Spider_Reset_Functions
	
	/// <summary>
	/// Restores the start-of-run state. Clearing coroutine_once, oneshot and the Spider_Script
	/// flags lets the next hit trigger the animation, the coroutine and the popup again. Kinematic
	/// mode without gravity holds the flyer at its start point, facing 90° on y.
	/// </summary>
	void Reset_Spider() {
		
		coroutine_once=false;
		oneshot = false;
		clicked_once = false;
		
		ypos = 1500;

		Spider_Script.collision_once = false;
		Spider_Script.camera_move_once = false;
		
		spider.rigidbody.isKinematic = true;
		
	
		spider.transform.rotation = Quaternion.Euler (0, 90, 0);
		
		Spider_Script.call_generate_once = false;
		spider.animation.Play ("idle");
		spider.rigidbody.useGravity = false;
		Spider_Script.spider_hit = false;
		Spider_Script.tap = false;
		spider.transform.position = new Vector3 (-2.366211f, -2.218265f, 9.043217f);
		
		// Only the parented views put the camera back on the flyer. The regular view is recognised
		// by its local x of exactly 1.81, which is the same literal it was set to.
		if (camera.transform.localPosition.x != 1.81f) {
			camera.transform.parent = spider.transform;		
			camera.transform.localPosition = current_cam_pos;
			camera.transform.localRotation = current_cam_rot;
		}

    }

	/// <summary>
	/// Finds every obstacle carrying one of the five tags and queues it for destruction. An empty
	/// tag set gives an empty array, and its loop does nothing.
	/// </summary>
	void Destroy_Obstacles() {
		pipe1 = GameObject.FindGameObjectsWithTag ("pipes1");
		pipe2 = GameObject.FindGameObjectsWithTag ("pipes2");		
		pipe3 = GameObject.FindGameObjectsWithTag ("pipes3");		
		pipe4 = GameObject.FindGameObjectsWithTag ("pipes4");
		pipe5 = GameObject.FindGameObjectsWithTag ("pipes5");
		
		for (int i = 0; i < pipe1.Length; i++) {
			Destroy (pipe1 [i]);
		}
		
		for (int i = 0; i < pipe2.Length; i++) {
			
			Destroy (pipe2 [i]);
		}
		
		for (int i = 0; i < pipe3.Length; i++) {
			
			Destroy (pipe3 [i]);
		}
		
		for (int i = 0; i < pipe4.Length; i++) {
			
			Destroy (pipe4 [i]);
		}
		
		for (int i = 0; i < pipe5.Length; i++) {
			
			Destroy (pipe5 [i]);
		}

    }
	
	#endregion
	
	
	#region SOUND_FUNC

	/// <summary>
	/// Latched muting. When the sound toggle turns on, the first call mutes the three effect
	/// sources and sets internalAudio_mute_status, and later calls skip that work. When it turns
	/// off, floorAudio_mute_status lets a single call unmute them. All latches start false, so the
	/// first OnGUI call unmutes the effects.
	/// </summary>
	void Internal_Sound_Manager() {
		if (internal_sounds) {
			floorAudio_mute_status = false;
			bgAudio_mute_status = false;
			
			if (internalAudio_mute_status == false) {
				sound_manager.audio.mute = true;
				floor.audio.mute = true;
				dont_destroy_obj.audio.mute = true;
				
				internalAudio_mute_status = true;
			}
		} else {
			internalAudio_mute_status = false;
			if (floorAudio_mute_status == false) {
				
				sound_manager.audio.mute = false;
				floor.audio.mute = false;
				dont_destroy_obj.audio.mute = false;
				
				floorAudio_mute_status = true;
			}
		}
		// With music on, the first call unmutes and restarts the background track, then latches
		// Loop_only_once2.
		if (bg_sound) {
			Loop_only_once2 = false;
			if (Loop_only_once1 == false) {
				bg_sound_manager.audio.mute = true;
				Loop_only_once1 = true;
			}
		} else {
			Loop_only_once1 = false;
			if (Loop_only_once2 == false) {
				bg_sound_manager.audio.mute = false;
				bg_sound_manager.audio.Play();
				Loop_only_once2 = true;
			}
		}		
		
	}
	#endregion
	
/// <summary>
/// Uploads only when FB.IsLoggedIn is true and the local high score is at least the previously
/// fetched one, so an equal score is still saved. The record holds the username, the FB.UserId and
/// high_score, serialized with LitJson.
/// </summary>
public  void SavePlayerDataToServer(){
		
		if(FB.IsLoggedIn)
		{

			if(high_score>=FetchDataResponse.previousHighScore){
		Debug.Log("Save Data");
		PlayerDatabasewithoutPic playerobj=new PlayerDatabasewithoutPic();
			playerobj.Usename = FaceBookLoginmanager.FacebookUsername;
		playerobj.id = FB.UserId ;

			playerobj.highScore = high_score;
			
		string jsonString = JsonMapper.ToJson (playerobj);
		Debug.Log ("jasonstring" + jsonString);
			SaveData save = new SaveData (sp, jsonString, dbName, collectionName, FB.UserId);
		save.Tosavedata ();

	}
		}

}


	
	
	#region PAUSE_FUNC

	/// <summary>
	/// Sent by Unity when the app is backgrounded. During a live run it sets pause_btn, so the next
	/// in-game GUI call opens the pause screen and freezes time. Resuming the app does nothing
	/// here.
	/// </summary>
	void OnApplicationPause(bool pause_stats) {
		if (pause_stats == true) {
			if (Spider_Script.spider_hit == false) {
				if (button_clicked == GameStates.Ingame_State) {
					pause_btn = true;
				}
			}
		}
	}

	#endregion
	

	
	/// <summary>
	/// WaitForSeconds uses scaled time, so the delay would stop while time scale is 0. After the
	/// delay it shows the popup and a full-screen ad.
	/// </summary>
	IEnumerator call_popup_gameover(float secs){
		
		yield return new WaitForSeconds(secs);
		
			oneshot = true;	
				
			
			ValrotixIntegration.SharedInstance.showFullScreenAdPuzzle ();
		
	}
	
	#region GAME_OVER
	
	/// <summary>
	/// Reassigns the game-over track on every call while the popup is up. Both buttons end in
	/// Reset_Spider, which clears oneshot and removes the popup.
	/// </summary>
	void Gameover_Popup() {
		bg_sound_manager.audio.clip = Resources.Load ("Sounds/flappydragonsounds/gameover")as AudioClip;
		
		
		GUI.BeginGroup (new Rect (0, 0, 1024, 768),string.Empty);
			
			GUI.DrawTexture (new Rect (137, 106, 788, 500), lsc_popup_bg);
				GUI.DrawTexture (new Rect (389, 228, 256, 64), gameover_label);
					
				GUI.DrawTexture (new Rect (352, 313, 176, 28), highscoreover_label);
				GUI.DrawTexture (new Rect (425, 351, 103, 28), score_label);
								
			// Play again keeps button_clicked at Ingame_State, so the new run starts in the same
			// camera view.
			if (GUI.Button (new Rect (381, 387, 259, 81), " ", play_again_style)) {
				
			
				ValrotixIntegration.SharedInstance.destroyTheBanner();
					
				
					backKeyPress=false;
				
				bg_sound_manager.audio.clip = Resources.Load ("Sounds/flappydragonsounds/ingame-BGM")as AudioClip;
				dont_destroy_obj.audio.Play();
				
				score = 0;
				Reset_Spider();
				Destroy_Obstacles();
			animationPlay = Generate_Obstacles.SharedInstance.Generate();		
				
			}                              
                               
                                

			// Menu returns to the view picker with the menu track and a banner.
			if (GUI.Button (new Rect (381, 476, 259, 81), " ", menu_style)) {
				
				backKeyPress=false;
				bg_sound_manager.audio.clip = Resources.Load ("Sounds/flappydragonsounds/mainmenu")as AudioClip;
				dont_destroy_obj.audio.Play();

				ValrotixIntegration.SharedInstance.showBanner1();
				
				button_clicked = GameStates.Internal_Menu_State;
				
				score = 0;
				Reset_Spider();
				Destroy_Obstacles();
			animationPlay = Generate_Obstacles.SharedInstance.Generate();	
			}
            
            
			
            // The high score and the run score are drawn side by side with their labels.
            GUI.Label(new Rect(536,305,100,100), " " + high_score, High_Score_Style);
        
			GUI.Label(new Rect(536,344,100,100), " " + score, High_Score_Style);
        
			
		GUI.EndGroup();
		

	}
	
	#endregion
	

	/// <summary>
	/// Looks up the stored record whose "id" field equals FB.UserId. Any exception thrown while
	/// starting the lookup is logged and swallowed.
	/// </summary>
	public void GetFbDataformServer(){	
		Debug.Log("the  GetFbDataformServer");
        try{
            DataFetcher datafetcher=new DataFetcher(sp, dbName, collectionName,"id",FB.UserId);
		    datafetcher.CheckFbData();
        }catch(Exception E){
            Debug.Log(E.Message);
        }
		
	}
    public void ScoretoFb(){
        StartCoroutine(PostScoreToServer());
    }
    /// <summary>
    /// Checks once per frame until FacebookUsername is neither empty nor null (Awake sets it
    /// empty), and only then saves.
    /// </summary>
    IEnumerator PostScoreToServer(){
        while(FaceBookLoginmanager.FacebookUsername== string.Empty || FaceBookLoginmanager.FacebookUsername==null){
            yield return null;            
        }

        SharedInstance.SavePlayerDataToServer();


    }
    /// <summary>
    /// Hides the network notice drawn at the end of OnGUI.
    /// </summary>
    void netpopup()
    {
        network_popup = false;
    }

    /// <summary>
    /// Screen states used by button_clicked. The values are explicit, and 0 is the main menu.
    /// </summary>
    public enum GameStates
    {
        Main_Menu_UI_State = 0,
        Internal_Menu_State = 1,
        Ingame_State = 2,
        Settings_Internal_State = 3,
        Menu_UI_Control = 4,
        RESUME_STATE = 5,
        Leaderboard_State = 6,
        Credits_State = 7,
        Pause_State = 8,
    }
}
