// Stand-in for the Facebook SDK (a sign-in service that can't be reached here), with only what the
// game's scripts use. The signed-in user and the Graph API's answers are files that the tester
// writes: WEB_ROOT/graph.facebook.com/<query>.json. See README.md.
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Facebook;

public delegate void InitDelegate();

public delegate void HideUnityDelegate(bool isUnityShown);

public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public string Error, Text;
}

public static class FB
{
	public static bool IsLoggedIn;
	public static string UserId = "";

	public abstract class CompiledFacebookLoader : MonoBehaviour
	{
		protected abstract IFacebook fb { get; }
	}

	/// <summary>
	/// The Graph API's answer to the query, or null where there is none.
	/// </summary>
	static string Graph(string query) {
		string root = Environment.GetEnvironmentVariable("WEB_ROOT");
		string file = root == null ? "" : Path.Combine(root, "graph.facebook.com", query.TrimStart('/') + ".json");
		return File.Exists(file) ? File.ReadAllText(file) : null;
	}

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity) {
		onInitComplete();
	}

	/// <summary>
	/// Signs in the user of me.json; with none, the player has cancelled.
	/// </summary>
	public static void Login(string scope, FacebookDelegate callback) {
		Debug.Log("Facebook: sign-in asks for " + scope);
		string me = Graph("me");
		Hashtable user = MiniJSON.jsonDecode(me) as Hashtable;
		IsLoggedIn = me != null;
		UserId = user == null ? "" : "" + user["id"];
		callback(new FBResult { Text = me });
	}

	public static void Logout() {
		IsLoggedIn = false;
		UserId = "";
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback) {
		string answer = IsLoggedIn ? Graph(query) : null;
		callback(answer == null ? new FBResult { Error = IsLoggedIn ? "404 Not Found: " + query : "Not signed in" } : new FBResult { Text = answer });
	}
}

namespace Facebook
{
	public enum HttpMethod { GET, POST, DELETE }

	public interface IFacebook
	{
	}

	/// <summary>
	/// There is no iOS here: the component only stands for the platform's SDK.
	/// </summary>
	public class IOSFacebook : MonoBehaviour, IFacebook
	{
	}

	public enum IfNotExist { AddNew, ReturnNull }

	public static class FBComponentFactory
	{
		/// <summary>
		/// T on the SDK's own object, added there when missing and asked for.
		/// </summary>
		public static T GetComponent<T>(IfNotExist ifNotExist) where T : MonoBehaviour, new() {
			GameObject sdk = GameObject.Find("FacebookSDK") ?? new GameObject("FacebookSDK");
			T component = sdk.GetComponent<T>();
			if (component == null && ifNotExist == IfNotExist.AddNew) {
				component = sdk.AddComponent<T>();
			}
			return component;
		}
	}
}
