/*
 * Writes a player's JSON document to App42 storage through chains of asynchronous callbacks.
 * Tosavedata first looks up the document whose "id" equals the stored value. On success
 * FetchResponse updates it in place. On error 2601 the document is deleted by id, and
 * DeletePlayerDataCallBack then inserts the JSON afresh. DeleteRewardWinnerData deletes by any key
 * and value and reinserts only when JSON is held. The callbacks keep a reference to this SaveData
 * and call back into it, so its fields must stay as constructed. Exceptions thrown while a request
 * is issued are swallowed.
 */
using UnityEngine;
using System.Collections;
using com.shephertz.app42.paas.sdk.csharp;
using System;
using com.shephertz.app42.paas.sdk.csharp.user;
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp.storage;

public class SaveData : App42API
{

	ServiceAPI sp;
	private string _database;
	private string _collectionname;
	private string _jsonstring;
	private string _value_correspond;
	/// <summary>
	/// Needed for every path that writes or matches by id. The three-argument constructor leaves
	/// _jsonstring and _value_correspond null.
	/// </summary>
	public SaveData (ServiceAPI newsp, string json,string databasename,string collectionname,string value_correspond)
	{
		sp = newsp;
		_jsonstring = json;
		_collectionname = collectionname;
		_value_correspond = value_correspond;
		_database = databasename;
	}
	public SaveData (ServiceAPI newsp,string databasename,string collectionname)
	{
		sp = newsp;
		_collectionname = collectionname;
		_database = databasename;
	}
	public void SaveDataToServer()
	{
		try
		{
			StorageService storageService = sp.BuildStorageService();
			// Inserts without checking for an existing document. Within this file it is reached
			// only from delete callbacks, so older documents with that id are gone first.
			storageService.InsertJSONDocument (_database, _collectionname,_jsonstring, new UnityCallBackForSavingData ());
		}
		catch (Exception ex)
		{
		}

	}
	public void DeleteCollection()
	{

		StorageService storageService = sp.BuildStorageService();
		try
		{
			// Removes every document in the collection. The response is turned into a string and
			// dropped.
			storageService.DeleteAllDocuments (_database, _collectionname, new UnityCallBackForDeletion());
		}
		catch(Exception ex)
		{
		}
	}
	public void UpdateDataBase()
	{
		
		StorageService storageService = sp.BuildStorageService();
		try
		{
			
			// Replaces the document whose "id" equals _value_correspond with _jsonstring. It is
			// reached from FetchResponse after the lookup found such a document.
			storageService.UpdateDocumentByKeyValue(_database, _collectionname, "id", _value_correspond,_jsonstring, new UnityCallBackForUpdatingData()); 
		}
		catch(Exception ex)
		{
		}
			
	}
	public void Tosavedata()
	{
		Debug.Log (">>>>>>>>>"+sp+_database+_collectionname);
		StorageService storageService = sp.BuildStorageService();
		try{


			// Starts the save chain: FetchResponse decides between update and delete-then-insert
			// depending on the lookup result.
			storageService.FindDocumentByKeyValue(_database, _collectionname, "id", _value_correspond, new FetchResponse (this));
		}
		catch(Exception ex)
		{

			Debug.Log("Exception"+ex);
		}
	}
	public void DeleteRewardWinnerData(string id,string keyvalue)
	{
		StorageService storageService = sp.BuildStorageService();
		try
		{

			// On success or 2601 the callback inserts _jsonstring; an object from the
			// three-argument constructor has none, so it only deletes.
			storageService.DeleteDocumentsByKeyValue(_database,_collectionname,id,keyvalue, _jsonstring == null ? (App42CallBack)new UnityCallBackForDeletion() : new DeletePlayerDataCallBack(this));
		}
		catch(Exception ex)
		{
		}
	}
	public void DeletePlayerData()
	{
		
		StorageService storageService = sp.BuildStorageService();
		try
		{
			

			// Deleting and then inserting in the callback acts as a replace keyed on "id".
			storageService.DeleteDocumentsByKeyValue(_database,_collectionname,"id",_value_correspond, new DeletePlayerDataCallBack(this));
		}
		catch(Exception ex)
		{
		}

	}
	public class UnityCallBackForDeletion : App42CallBack
	{
		public UnityCallBackForDeletion()
		{
			
		}
		public void OnSuccess(object response)
		{
			App42Response app42Response = (App42Response)response;
			string jsonResponse = app42Response.ToString();

		}
		public void OnException(Exception e)
		{
		}
	}
	public class UnityCallBackForSavingData : App42CallBack
	{
		public UnityCallBackForSavingData()
		{}
		public void OnSuccess(object response)
		{

			Storage storageObj = (Storage)response;
			
			IList<Storage.JSONDocument> jsonDocList = storageObj.GetJsonDocList();
		
			for (int i = 0; i < jsonDocList.Count; i++) 
			{
				Debug.Log("created" + jsonDocList [i].GetCreatedAt ());

			}
		}
		
		public void OnException(Exception e)
		{
		}
	}
	public class UnityCallBackForUpdatingData : App42CallBack
	{
		public UnityCallBackForUpdatingData()
		{}
		public void OnSuccess(object response)
		{
			
			Storage storageObj = (Storage)response;
			
			IList<Storage.JSONDocument> jsonDocList = storageObj.GetJsonDocList();
			for (int i = 0; i < jsonDocList.Count; i++)
			{
				
				Debug.Log("created" + jsonDocList [i].GetCreatedAt ());
			}
		}
		
		public void OnException(Exception e)
		{
		}
	}
	/// <summary>
	/// Callback for the lookup in Tosavedata; it holds the SaveData so it can continue the chain.
	/// </summary>
	private class FetchResponse : App42CallBack
	{
		private SaveData _savedata;
		bool isRewardedPlayersdata = false;
		bool isSuccessful;
		public FetchResponse(SaveData newsavedata)
		{
			isRewardedPlayersdata = false;
			_savedata = newsavedata;

		}
		public FetchResponse(SaveData newsavedata,bool isReward)
		{
			isRewardedPlayersdata = true;
			_savedata = newsavedata;
			
		}
		public bool IsSucessFullyGotData()
		{
			return isSuccessful;
		}
		public void OnSuccess(object response)
		{
			Debug.Log ("sucess");
			// A successful lookup means a matching document exists, so it is updated rather than
			// inserted.
			_savedata.UpdateDataBase ();
			isSuccessful = true;

			Storage storageObj = (Storage)response;
			IList<Storage.JSONDocument> jsonDocList = storageObj.GetJsonDocList();
			for (int i = 0; i < jsonDocList.Count; i++)
			{
				string objdata=jsonDocList[i].GetJsonDoc();

			
			}

		}
		public void OnException(Exception e)
		{
			Debug.Log ("Exception occur : " + e);
			isSuccessful = false;
			Hashtable err = MiniJSON.jsonDecode(e.Message) as Hashtable;
			if (err == null || !err.ContainsKey("appErrorCode"))
				return;
			string errCode = err ["appErrorCode"] as string;
			Debug.Log ("######" + errCode);
			// On 2601 the record goes through delete-then-insert instead of an update.
			if (errCode == "2601") {
				try
				{
					
					_savedata.DeletePlayerData ();
				}
				catch(Exception ex)
				{
				} 
			}
		}
	}
}
/// <summary>
/// Continues a delete with an insert of the SaveData's JSON, so the pair replaces the stored
/// document.
/// </summary>
public class DeletePlayerDataCallBack : App42CallBack
{
	private SaveData _savedata;
	public DeletePlayerDataCallBack(SaveData newSaveData)
	{
		_savedata = newSaveData;

	}
	public void OnSuccess(object response)
	{
		Debug.Log ("the ash data");
		
		App42Response app42Response = (App42Response)response;
		string jsonResponse = app42Response.ToString();

		// Inserted after the delete succeeds, so old and new documents do not coexist.
		_savedata.SaveDataToServer ();
	}
	
	public void OnException(Exception e)
	{
		
		Hashtable err = MiniJSON.jsonDecode(e.Message) as Hashtable;
		if (err == null || !err.ContainsKey("appErrorCode"))
			return;
		
		string errCode = err ["appErrorCode"] as string;
		// 2601 from the delete also leads to the insert. Any other error ends the chain and
		// nothing is saved.
		if (errCode == "2601") {
			_savedata.SaveDataToServer ();
		}

	}
}
/// <summary>
/// Behaves like DeletePlayerDataCallBack: an insert follows a successful delete or a 2601 error.
/// </summary>
public class DeleteRewardDataCallBack : App42CallBack
{
	private SaveData _savedata;
	public DeleteRewardDataCallBack(SaveData newSaveData)
	{
		_savedata = newSaveData;
		
	}
	public void OnSuccess(object response)
	{
		App42Response app42Response = (App42Response)response;
		string jsonResponse = app42Response.ToString();
		_savedata.SaveDataToServer ();
		
	}
	
	public void OnException(Exception e)
	{
		
		Hashtable err = MiniJSON.jsonDecode(e.Message) as Hashtable;
		if (err == null || !err.ContainsKey("appErrorCode"))
			return;
		
		string errCode = err ["appErrorCode"] as string;
		if (errCode == "2601") {
			_savedata.SaveDataToServer ();
		}
		
	}
}
