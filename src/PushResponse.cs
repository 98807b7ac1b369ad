/*
 * Parses a PushNotification result the same way PushController.Success parses message text: it
 * splits the result's text on spaces and asterisks, picks the reward type from the first keyword
 * found, then takes the first integer token. Its keyword table and enum are private copies, so
 * changing PushController's does not affect this class.
 */
using System;
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.pushNotification;


public class PushResponse:App42CallBack
{
	/// <summary>
	/// Keys are fixed labels; values are the keywords matched case-insensitively against each
	/// token.
	/// </summary>
	private  static Dictionary<string, string> PushMessageList;
	public  PushResponse()
	{}
	
	static PushResponse()
	{
		PushMessageList = new Dictionary<string, string>();
		PushMessageList.Add("DailyReward","Daily");
		PushMessageList.Add("ConsecutiveReward","Consecutive");
		PushMessageList.Add("OccasionalReward","Occasional");
		PushMessageList.Add("EarnReward","Earn");
	}
	
	public  void OnSuccess(object response)
	{ 
		// Any other result object is ignored without parsing.
		if(response is PushNotification)  
		{
			char[] delimiterChars = { ' ', '*' };
			string[] messageSplit = response.ToString().Split(delimiterChars);
        
			RewardType rType = RewardType.None;
        
			#region CheckRewardType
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
			foreach (string strVal in messageSplit)
			{
				int tryIntVal = 0;
				if(int.TryParse(strVal, out tryIntVal))
				{
					switch(rType)
					{
					case RewardType.Daily:
						break;
            	
					case RewardType.Consecutive:
						break;
            	
					case RewardType.Occasional:
						break;
					case RewardType.None:
						break;
					case RewardType.RewardTOEARN:
					break;
					default:						
						break;
            	
					}
					// Leaves the loop after the first token that parses as an integer.
					break;
				}
			}
		}
	}
	
	
	public  void OnException(Exception e)
	{
			
	}
	
	enum RewardType {None, Daily, Consecutive,Occasional, RewardTOEARN}
}
