/*
 * Looks up the player's stored document in App42 storage by Facebook user id and copies its saved
 * high score into a static field and PlayerPrefs. CheckFbData only starts the asynchronous lookup,
 * and FetchDataResponse receives the result later. If the lookup fails with app error code 2601,
 * the score is reset to zero and GameManager is asked to save player data to the server. The key
 * and value passed to the five-argument constructor are not used by the lookup, which matches "id"
 * against FB.UserId.
 */
using UnityEngine;
using System.Collections;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.user;
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp.social;
using com.shephertz.app42.paas.sdk.csharp.shoppingcart;
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.earning;
using System;

public class DataFetcher : App42API
{
	ServiceAPI sp;
	private string _database;
	private string _collectionname;
	private string key;
	private string valueCorrespondtokey;
	public static PlayerDatabase myPlayerDatabase = new PlayerDatabase();
	public DataFetcher(ServiceAPI newsp, string newdatabase,string newCollectionname,string newkey, string newCorrespondvalues)
	{
		sp = newsp;
		_database = newdatabase;
		_collectionname = newCollectionname;
		key = newkey;
		valueCorrespondtokey = newCorrespondvalues;

	}
	public DataFetcher(ServiceAPI newsp, string newdatabase,string newCollectionname)
	{
		sp = newsp;
		_database = newdatabase;
		_collectionname = newCollectionname;

		
	}

	public void  CheckFbData()
	{
		try
		{
			StorageService storageService = sp.BuildStorageService();
			// Server failures arrive later in FetchDataResponse.OnException. The catch below sees
			// only exceptions thrown while the request is built or sent.
			storageService.FindDocumentByKeyValue (_database, _collectionname, "id", FB.UserId, new FetchDataResponse());
		}
		catch(Exception ex)
		{ 
			Debug.Log(" the Enter in Phase1Exception");
		}
	}
}
class FetchDataResponse : App42CallBack
{
	public static int previousHighScore;
	public FetchDataResponse()
	{
		
	}
	public void OnSuccess(object response)
	{	
		Storage storageObj = (Storage)response;
		IList<Storage.JSONDocument> jsonDocList = storageObj.GetJsonDocList();
		// If several documents match, each overwrites previousHighScore and PlayerPrefs in turn,
		// so the last one wins.
		for (int i = 0; i < jsonDocList.Count; i++)
		{
			string objdata=jsonDocList[i].GetJsonDoc();
			object data = MiniJSON.jsonDecode(objdata);
			if (data is Hashtable)
			{
			
				// highScore is read as text, so a number or a string parses; a missing key makes
				// int.Parse throw.
				string fbhighScore=((Hashtable)data)["highScore"]+"";
				previousHighScore=int.Parse (fbhighScore);
				InteractiveConsole.SharedInstance.GetFbUsername();
				Debug.Log ("the >>>>>>>>>+data is hastable"+ previousHighScore);
				PlayerPrefs.SetInt ("HighScore", previousHighScore);
			}
			
		}
	}
	public void OnException(Exception e)
	{
		// The error message is parsed as JSON. A message that is not JSON, or has no appErrorCode,
		// is ignored with no change to the score.
		Hashtable err = MiniJSON.jsonDecode(e.Message) as Hashtable;
		if (err == null || !err.ContainsKey("appErrorCode"))
		{
			return;
		}
		
		string errCode = err ["appErrorCode"] as string;
		if (errCode == "2601") {
			// Zero is set before saving, so previousHighScore holds a defined value for the new
			// record.
			previousHighScore=0;
			GameManager.SharedInstance.SavePlayerDataToServer();
		} 
	}
}
