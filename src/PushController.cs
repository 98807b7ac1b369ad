/*
 * Bridges App42 push notifications on Android into game rewards. Start keeps the object across
 * scenes, renames it to the configured object name, logs in the user id, registers with the native
 * push service and requests its last message. Native code calls StoreDeviceId with a device id,
 * saved for the logged-in user, and Success with message text, parsed into static reward amounts
 * or PlayerPrefs entries. Sends use a Callback that records only the latest result text.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.pushNotification;


public class PushController : MonoBehaviour {

	private string message = "No Message yet";
	private AndroidJavaObject nativePushService;
	private AndroidJavaObject playerActivityContext ;
	/// <summary>
	/// Passed to the native registration as the method to call with the device id, so it must stay
	/// equal to StoreDeviceId's name.
	/// </summary>
	public  const string UnityRegistrationMethod = "StoreDeviceId"; // Don't change method name.
	private string userName=string.Empty;
	private string myMsg="Hi I am using Push App42";
	private string pushmessage = string.Empty;
	public static Color mycolor;
	#region reward
	
	/// <summary>
	/// Maps fixed keys to the keywords Success looks for in message text; matching ignores case.
	/// </summary>
	public static Dictionary<string, string> PushMessageList;

	public static int DailyRewardCoins;
	public static int ConsecutiveRewardCoins;
	public static int OccasionalRewardCoins;

	enum RewardType {None, Daily, Consecutive,Occasional, RewardTOEARN}
	#endregion
	
	static PushController()
	{
		mycolor=new Color();
		PushMessageList = new Dictionary<string, string>();
		PushMessageList.Add("DailyReward","Daily");
		PushMessageList.Add("ConsecutiveReward","Consecutive");
		PushMessageList.Add("OccasionalReward","Occasional");
		PushMessageList.Add("EarnReward","Earn");
	}
	
	public  string app42Response =string.Empty;
	
	public static PushController _pushcontrollerinstance;
	
	void Awake()
	{
		if(_pushcontrollerinstance == null)
	        _pushcontrollerinstance = this;
			
	}
		
	public void sendPushToUser(string userName ,string msg)
	{
		PushNotificationService pushService = App42API.BuildPushNotificationService() ;
		pushService.SendPushMessageToUser(userName, msg, new Callback());
		
	}
	public  void sendPushToAll(string msg)
	{
		try
		{
			PushNotificationService pushService=App42API.BuildPushNotificationService() ;
			pushService.SendPushMessageToAll (msg, new Callback());
		}
		catch(Exception _exp) 
		{	
			Debug.Log(_exp);
		}
	}
	// Use this for initialization
	void  Start()
	{
		
		
		DontDestroyOnLoad(transform.gameObject);
		gameObject.name= ConstantsForPush.GameObjectName; 
		App42API.Initialize(String.Empty,String.Empty);
		// Must precede registration, because StoreDeviceId later reads this user back to store the
		// token against it.
		App42API.SetLoggedInUser(ConstantsForPush.UserId);
		RegisterForPush();
		getLastMessage();
		
		
	}
	
	public void RegisterForPush()
	{
		try
		{
			object[] parameters = new object[1];
			parameters[0]= String.Empty;
			
			// Positional arguments: message callback method name, an app label, then the device-id
			// callback method name.
			object[] registrationParameters = new object[3];
			registrationParameters[0]= ConstantsForPush.CallBackMethod;
			registrationParameters[1]="Cricket Unlimited";
			registrationParameters[2]=UnityRegistrationMethod;
			
			
			
			using(AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				playerActivityContext = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
				using(AndroidJavaClass pushServiceClass = new AndroidJavaClass("com.shephertz.app42.android.pushservice.App42PushService"))
				{
					if(pushServiceClass!=null)
					{
						nativePushService = pushServiceClass.CallStatic<AndroidJavaObject>("instance",playerActivityContext);
						nativePushService.Call("setProjectNo", parameters);
						nativePushService.Call("registerForNotification",registrationParameters);
					}
				}
			}
			
			
		}
		catch(System.Exception ex)
		{
		}
	}
	
	public void getLastMessage()
	{
		try
		{
			using(AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				playerActivityContext = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
				using(AndroidJavaClass pushServiceClass = new AndroidJavaClass("com.shephertz.app42.android.pushservice.App42PushService"))
				{
					if(pushServiceClass!=null)
					{
						nativePushService = pushServiceClass.CallStatic<AndroidJavaObject>("instance",playerActivityContext);
						nativePushService.Call("getLastMessage");
					}
				}
			}
			
			
		}
		catch(System.Exception ex)
		{
		}
	}
	
	/// <summary>
	/// Called by name from native code with the device id; stores it as an Android token for the
	/// user set in Start.
	/// </summary>
	public void StoreDeviceId(string  deviceId)
	{
		
		PushNotificationService pushService = App42API.BuildPushNotificationService() ;
		pushService.StoreDeviceToken(App42API.GetLoggedInUser(),deviceId,ConstantsForPush.DeviceType,new Callback());
	}
	
	/// <summary>
	/// Parses a push message into a reward. Example: "Daily*50 coins" splits on spaces and
	/// asterisks into Daily, 50, coins; the first loop matches DAILY and picks Daily, the second
	/// parses 50 and sets DailyRewardCoins to 50. A null message changes nothing.
	/// </summary>
	public void Success(string msg)
	{
		if(msg!=null)
		{
			char[] delimiterChars = { ' ', '*' };
			string[] messageSplit = msg.Split(delimiterChars);
        
			RewardType rType = RewardType.None;
        
			#region CheckRewardType
			// Stops at the first keyword found, so later keywords are ignored; with none, the type
			// stays None.
			foreach (string msgVal in messageSplit)
			{
				string tempStr = msgVal.ToUpper();
            
				if (tempStr == PushMessageList["DailyReward"].ToUpper())
				{
					rType = RewardType.Daily;
					break;
				}
				else if (tempStr == PushMessageList["ConsecutiveReward"].ToUpper())
				{
					rType = RewardType.Consecutive;
					break;
				}
            
				else if (tempStr == PushMessageList["OccasionalReward"].ToUpper())
				{
					rType = RewardType.Occasional;
					break;
				}
				else if(tempStr==PushMessageList["EarnReward"].ToUpper())
				{
					rType=RewardType.RewardTOEARN;
					break;
				}
				else
				{
					rType = RewardType.None;
				}
			}
			#endregion
			#region GetRewardAmount 
			foreach (string strVal in messageSplit)
			{
				int tryIntVal = 0;
				// Only the first integer token counts: the break below ends the loop after it,
				// even when the type is None.
				if(int.TryParse(strVal, out tryIntVal))
				{
					switch(rType)
					{
					case RewardType.Daily:
						DailyRewardCoins = tryIntVal;
						break;
            	
					case RewardType.Consecutive:
						ConsecutiveRewardCoins=tryIntVal;
						break;
            	
					case RewardType.Occasional:
						OccasionalRewardCoins=tryIntVal;
						break;
					case RewardType.None:
						break;
					// An earn reward also resets the stored tournament run total to 0 before
					// saving the amount.
					case RewardType.RewardTOEARN:
						PlayerPrefs.SetInt("Weekly_Tournament_TotalRuns",0);
						PlayerPrefs.SetInt("ToEarnRewardMoney",tryIntVal);
						break;
					default:
						break;
            	
					}
					break;
				}
			}
			#endregion
            
			// Keeps the raw text and clears app42Response even when no reward was found.
			this.message = msg;
			this.app42Response=string.Empty;
		}
		
	}
}
