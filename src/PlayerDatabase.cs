/*
 * Serializable player records, one with a picture texture and one without; constructors start with
 * empty name and id and a zero score.
 */
using UnityEngine;
[System.Serializable]
public class PlayerDatabase 
{
	public string Usename;
	public string id;
	public int highScore;
	public Texture2D userPic;  
	
	public PlayerDatabase()
	{
		Usename  = System.String.Empty; 
		id = System.String.Empty;
		highScore = 0;
		userPic = null;
	}
}

[System.Serializable]
public class PlayerDatabasewithoutPic 
{
	public string Usename;
	public string id;
	public int highScore;
	
	public PlayerDatabasewithoutPic()
	{
		Usename  = System.String.Empty; 
		id = System.String.Empty;
		highScore = 0;
	}
}
