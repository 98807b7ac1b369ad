using UnityEngine;

/// <summary>
/// Holds the Facebook login manager for the scene and the score of the round being played.
/// </summary>
public class InteractiveConsole : MonoBehaviour
{
	private static InteractiveConsole _instance;
	public int score;
	FaceBookLoginmanager fbLoginmanager;

	/// <summary>
	/// Lazily looks up the scene instance on first use and caches it.
	/// </summary>
	public static InteractiveConsole SharedInstance
	{
		get
		{
			if(_instance==null){
				_instance=FindObjectOfType(typeof(InteractiveConsole)) as InteractiveConsole;
			}
			return _instance;
		}
	}

	/// <summary>
	/// The manager pulls the Graph score through a FacebookDataReciever after a login.
	/// </summary>
	public void CallFBInit() {
		fbLoginmanager = new FaceBookLoginmanager(new FacebookDataReciever());
		fbLoginmanager.Init();
	}

	public void GetFbUsername() {
		fbLoginmanager.GetUserName();
	}
}
