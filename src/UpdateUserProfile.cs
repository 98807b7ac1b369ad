/*
 * Creates or updates an App42 user profile as soon as an instance is constructed, and resends the
 * request after failures. The constructor stores the user in a static field and resets the shared
 * retry counter. A new instance therefore restarts the count and changes which user later retries
 * send. Retries build their service from GameManager.sp, not from the constructor's service. A
 * null service skips the request entirely.
 */
using System;
using UnityEngine;
using System.Collections;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.user;
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp.social;
using com.shephertz.app42.paas.sdk.csharp.shoppingcart;
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.earning;
public class UpdateUserProfile :App42API
{

	ServiceAPI sp;
	public static User _user;
	/// <summary>
	/// Failed sends of _user so far; after three retries the update is dropped.
	/// </summary>
	static int retries;
	public UpdateUserProfile (ServiceAPI newsp, User user)
	{
		_user = user;
		retries = 0;
		sp = newsp;
		if (sp == null)
			return;

		UserService userService = sp.BuildUserService ();
		User.Profile profile = new User.Profile (user);
		// The profile's first name comes from ConstantUserLogin.userName, not from the user
		// object.
		profile.firstName = ConstantUserLogin.userName;
		userService.CreateOrUpdateProfile (user, new UserUpdatedResponse ());

	}

	public class UserUpdatedResponse : App42CallBack
	{
		string result = string.Empty;
		public UserUpdatedResponse ()
		{

		}
		
		public void OnSuccess (object user)
		{
			try {
				// The response is either one User or a list. The list branch uses only the first
				// element.
				if (user is User) {
					// "timesPlay" is stored only when a single User comes back.
					PlayerPrefs.SetString ("timesPlay","once");

					result = user.ToString ();
				} else {
					
					IList<User> userList = (IList<User>)user;
					result = userList [0].ToString ();
					
				}
			} catch (App42Exception ex) {

				result = ex.ToString ();
				// A failure retries right away with a new callback, at most three times.
				if (retries++ >= 3)
					return;
				UserService userService = GameManager.sp.BuildUserService ();
				userService.CreateOrUpdateProfile (UpdateUserProfile._user, new UserUpdatedResponse ());
			}
		}
		
		public void OnException (Exception e)
		{
			result = "Error Occur" + e.Message;
			
			// The counter is checked before it is incremented. Failures one to three see 0, 1 and
			// 2 and resend. The fourth sees 3 and stops.
			if (retries++ >= 3)
				return;
			UserService userService = GameManager.sp.BuildUserService ();
			userService.CreateOrUpdateProfile (UpdateUserProfile._user, new UserUpdatedResponse ());
		}
		
		public string getResult ()
		{
			return result;
		}
	}
}
