/*
 * Downloads images by URL in coroutines on one kept component. The one-argument path appends each
 * result to a shared static avatar list and sets mypic; the player path retries failed requests
 * and assigns the texture to that player's record.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PhotoPicker : MonoBehaviour {

	public static PhotoPicker _photopicker;
	public Texture2D mypic;
	public static List<Texture2D> userListAvatars;
		
	/// <summary>
	/// The list is made on the first Awake and kept, so a duplicate that is then destroyed
	/// drops no avatars already collected.
	/// </summary>
	void Awake () 
	{
		userListAvatars=userListAvatars ?? new List<Texture2D>();
		if (_photopicker == null)
			_photopicker = this;
		else
			Destroy(this);
	}
	
	public void InvokePicDownload(string URL)
	{
		StartCoroutine(LoadAvatar(URL));
	}
	
	IEnumerator LoadAvatar(string url){
		WWW www = new WWW(url);
		yield return www;
			userListAvatars.Add(www.texture);
			mypic=www.texture;
	}
	
	public string getFBProfilePicURL(string userID){
		return "https://graph.facebook.com/"+ userID + "/picture";
	}
	
	public void InvokePicDownload(string URL,PlayerDatabase player)
	{
		Time.timeScale = 1f;
		StartCoroutine(LoadAvatar(URL,player));
	}
	
	IEnumerator LoadAvatar(string url, PlayerDatabase player)
	{
		int retryCount = 0;
		WWW www;
		do {
			www = new WWW(url);
			yield return www;
			// Retries up to four times, so at most five requests; if the fifth also fails, the
			// loop exits with its error kept.
			if (www.error != null && retryCount < 4 ) {
				retryCount++;
				continue;
			}
			break;
		} while(true);
		float elapsedTime = 0.0f;
		while (!www.isDone)
		{
			elapsedTime += Time.deltaTime;
			if (elapsedTime >= 4.0f)
				break;
			
			yield return null;
		}
		
		// A failed last attempt or a null player leaves the picture as it was.
		if(www.error == null && player != null) {
			player.userPic = www.texture;
		}
	}
}
