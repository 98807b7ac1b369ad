using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Net.Sockets;
using com.shephertz.app42.paas.sdk.csharp.game;
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.user;
using UnityEngine;

/// <summary>
/// Picks which leaderboard to build and holds the shared, static list of players that both
/// leaderboard callbacks fill and that the sort step replaces.
/// </summary>
public class LeaderBoardManager {

	public enum TypeOfLeaderBoard{
		fbLeaderBoard=0,CustomleadearBoard=1
	}

	public LeaderBoardManager(LeaderBoardManager.TypeOfLeaderBoard typeofleaderboard)
	{
		// The field is static, so the most recently constructed manager decides the leaderboard
		// type for every later call to myCurrentLeaderBoard.
		myCurrentLeaderboardType=typeofleaderboard;
	}
	
	public static LeaderBoardManager.TypeOfLeaderBoard myCurrentLeaderboardType;
	public static List<PlayerDatabase> playerdatalist=new List<PlayerDatabase>();
	private static List<PlayerDatabase> templayerlist;
	
	public static  void GetSortedLeaderBoard (){

		foreach(PlayerDatabase p in playerdatalist){
		}

		try{
			// With a null or empty list, nothing is sorted and no profile pictures are requested.
			if(playerdatalist==null || playerdatalist.Count==0){
				return;
			}

			// OrderByDescending is stable, so players with equal scores keep their received order.
			// It is deferred and is only evaluated by the loop below.
			var sorted=playerdatalist.OrderByDescending(pair=>pair.highScore);

			// Each player is copied into a fresh PlayerDatabase. userPic is carried over only when
			// it is already set.
			templayerlist=new List<PlayerDatabase>();
			
			foreach(PlayerDatabase p in sorted){
				PlayerDatabase tempdb=new PlayerDatabase();
				tempdb.id=p.id;
				tempdb.Usename=p.Usename;
				if(p.userPic!=null){
					tempdb.userPic=p.userPic;
				}
				tempdb.highScore=p.highScore;
				
				
				templayerlist.Add(tempdb);
			}
			
			// The list is replaced, not reordered in place, so anything still holding the old list
			// keeps the unsorted copies.
			playerdatalist=templayerlist;
			
			foreach(PlayerDatabase p in playerdatalist){
				// Picture downloads are started for the new copies, so the pictures land on the
				// objects that now sit in playerdatalist.
				PhotoPicker._photopicker.InvokePicDownload(PhotoPicker._photopicker.getFBProfilePicURL(p.id),p);
			}
		}
		catch(Exception e){}
	}
	
	// function which returns leaderboard basis on the selected leaderboard
	public static ILeaderBoard myCurrentLeaderBoard(ServiceAPI sp,string dbname, string collectionname){
		// The shared list is cleared before the request is sent. Until a success callback runs,
		// readers see an empty leaderboard.
		playerdatalist=new List<PlayerDatabase>();
		// Any value other than the two named ones falls back to the custom leaderboard.
		switch (myCurrentLeaderboardType) {
			case LeaderBoardManager.TypeOfLeaderBoard.CustomleadearBoard:
			
				return new CustomLeaderBoard(sp,dbname,collectionname);

			case LeaderBoardManager.TypeOfLeaderBoard.fbLeaderBoard:
			
						return new LeaderBoardForFb(sp,dbname,collectionname);
				
			default:
				return new CustomLeaderBoard(sp,dbname,collectionname);
		}

	}

}



public class LeaderBoardForFb: App42API, ILeaderBoard, App42CallBack {

	/// <summary>
	/// A second instance built with this constructor is the callback target for the request. It
	/// also resets the shared player list.
	/// </summary>
	public LeaderBoardForFb()
	{
		playerDatabase =new List<PlayerDatabase>();
		LeaderBoardManager.playerdatalist=new List<PlayerDatabase>();
	}

	/// <summary>
	/// Sends the query. Results arrive at a separate callback instance and go into
	/// LeaderBoardManager.playerdatalist, not into this instance's playerDatabase.
	/// </summary>
	public  LeaderBoardForFb(ServiceAPI sp, string dbname, string collectionname)
	{
		 playerDatabase =new List<PlayerDatabase>();
		
		// get srd app42 storage service
		StorageService storageService = sp.BuildStorageService();
		// setting up the custom header for sorting the leaderboard
		Dictionary <string,string> headers = new Dictionary<string, string>();
		
		// Asks the storage service to return documents ordered by highScore, highest first.
		headers.Add("orderByDescending", "highScore");
		
		storageService.SetOtherMetaHeaders(headers);
		
		// Fetches at most 10 documents, starting at offset 0.
		storageService.FindAllDocuments(dbname, collectionname,10, 0, new LeaderBoardForFb());
		
	}

	#region ILeaderBoard implementation
	
	public IList<PlayerDatabase> playerDatabase {
		get ;set;
	}
	
	#endregion
	
	#region App42CallBack implementation
	
	public void OnSuccess (object storeddata)
	{
		try{
			if(storeddata is Storage)
			{	
				
				LeaderBoardManager.playerdatalist=new List<PlayerDatabase>();
				
				// retreive the data from main query using the storage class
				IList <Storage.JSONDocument> jsonDocList = ((Storage)storeddata).GetJsonDocList();
				for(int i=0;i<jsonDocList.Count;i++)
				{  
					PlayerDatabase pd =new PlayerDatabase();
					// retreiving the data from fist Dictionary......
					
					Hashtable apiData = (Hashtable)MiniJSON.jsonDecode(jsonDocList[i].GetJsonDoc());
					
					// A field that is missing or not a string becomes null.
					pd.id = apiData["id"] as string;
					pd.Usename=apiData["Usename"] as string;
					Debug.Log("the player info username"+apiData["Usename"]);
					try {
						// The value is turned into text before parsing. A missing key gives "",
						// which fails, is logged, and leaves highScore at its default. "1200"
						// parses to 1200.
						pd.highScore=Int32.Parse(apiData ["highScore"]+"");
					} catch(Exception e) {
						Debug.Log(e);
					}
					
					if(LeaderBoardManager.playerdatalist!=null){
						LeaderBoardManager.playerdatalist.Add(pd);
					}
				}
				
			}
		}
		catch(App42Exception e){}

		// Sorting runs after every success callback, even when the payload was not Storage or an
		// App42Exception was caught.
		LeaderBoardManager.GetSortedLeaderBoard();
	}
	
	public void OnException (Exception e)
	{
	}
	
	#endregion
}

/// <summary>
/// Unlike the Facebook variant, this one starts each picture download while parsing and never calls
/// the sort step.
/// </summary>
public class CustomLeaderBoard: App42API, ILeaderBoard, App42CallBack
{
	// constructor
	public CustomLeaderBoard()
	{
		playerDatabase =new List<PlayerDatabase>();
	}
	
	public  CustomLeaderBoard(ServiceAPI sp, string dbname, string collectionname)
	{
		playerDatabase =new List<PlayerDatabase>();

		// for getting play database
		StorageService storageService = sp.BuildStorageService();
		// setting up the sorting parameters for leaderboard
		Dictionary <string,string> headers = new Dictionary<string, string>();
		
		headers.Add("orderByDescending", "highScore");
		
		storageService.SetOtherMetaHeaders(headers);
		
		storageService.FindAllDocuments(dbname, collectionname,10, 0, new CustomLeaderBoard());
		
	}

	#region ILeaderBoard implementation
	
	public IList<PlayerDatabase> playerDatabase {
		get ;set;
	}
	
	#endregion
	
	// implementation from app42
	#region App42CallBack implementation
	
	public void OnSuccess (object storeddata)
	{
		try{
			if(storeddata is Storage)
			{	
				
				LeaderBoardManager.playerdatalist=new List<PlayerDatabase>();
				
				// retreive the data from main query using the storage class
				IList <Storage.JSONDocument> jsonDocList = ((Storage)storeddata).GetJsonDocList();
				for(int i=0;i<jsonDocList.Count;i++)
				{  
					PlayerDatabase pd =new PlayerDatabase();
					// retreiving the data from fist Dictionary......
					
					Hashtable apiData = MiniJSON.jsonDecode(jsonDocList[i].GetJsonDoc()) as Hashtable;

					// Convert.ToInt32 rounds a decoded double to the nearest even integer, so
					// 1200.5 becomes 1200 and 1201.5 becomes 1202.
					pd.id = apiData["id"] as string;
					pd.Usename=apiData["Usename"] as string;
					// highScore is converted whether the decoder gives a number or a string; a
					// missing one counts as 0.
					pd.highScore=Convert.ToInt32(apiData["highScore"]);
					
					// A failed picture request is ignored, so the player is still added.
					try{
						PhotoPicker._photopicker.InvokePicDownload(PhotoPicker._photopicker.getFBProfilePicURL(pd.id),pd);
					}catch(Exception pe){
					}
					
					if(LeaderBoardManager.playerdatalist!=null){
						LeaderBoardManager.playerdatalist.Add(pd);
					}
				}
			}
		}
		catch(App42Exception e){}
	}
	
	/// <summary>
	/// A failed request leaves playerdatalist unchanged, which is empty after myCurrentLeaderBoard.
	/// </summary>
	public void OnException (Exception e)
	{
	}

	#endregion
}
