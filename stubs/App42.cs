// Stand-in for the App42 cloud client: a small working replacement of the cloud, in memory for the
// life of the process, that calls back at once. Only what the game's scripts use. See README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using com.shephertz.app42.paas.sdk.csharp.pushNotification;
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.user;

namespace com.shephertz.app42.paas.sdk.csharp
{
	public interface App42CallBack
	{
		void OnSuccess(object response);
		void OnException(Exception ex);
	}

	public class App42Response
	{
		internal string json = "{\"success\":true}";

		/// <summary>
		/// The response as JSON text.
		/// </summary>
		public override string ToString() {
			return json;
		}
	}

	/// <summary>
	/// Its Message is JSON text: httpErrorCode, appErrorCode, message and details, all strings.
	/// </summary>
	public class App42Exception : Exception
	{
		public App42Exception(string httpErrorCode, string appErrorCode, string message, string details)
			: base(MiniJSON.jsonEncode(new Dictionary<string, string> { { "httpErrorCode", httpErrorCode }, { "appErrorCode", appErrorCode }, { "message", message }, { "details", details } })) {
		}

		/// <summary>
		/// 2601: nothing matched.
		/// </summary>
		internal static App42Exception NotFound(string details) {
			return new App42Exception("404", "2601", "Not Found", details);
		}
	}

	public class App42API
	{
		static string loggedInUser;

		/// <summary>
		/// The real App42API.Initialize keeps the API key and secret key for signing later service
		/// calls; this stub ignores both, so any keys, even blank ones, work the same.
		/// </summary>
		public static void Initialize(string apiKey, string secretKey) {
		}

		public static void SetLoggedInUser(string userName) {
			loggedInUser = userName;
		}

		public static string GetLoggedInUser() {
			return loggedInUser;
		}

		public static PushNotificationService BuildPushNotificationService() {
			return new PushNotificationService();
		}
	}

	public class ServiceAPI
	{
		/// <summary>
		/// Like Initialize, this stub ignores both keys, whereas the real ServiceAPI uses them to
		/// authenticate the services it builds; the built services keep no link to this instance.
		/// </summary>
		public ServiceAPI(string apiKey, string secretKey) {
		}

		public StorageService BuildStorageService() {
			return new StorageService();
		}

		public UserService BuildUserService() {
			return new UserService();
		}
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.storage
{
	public class Storage : App42Response
	{
		IList<JSONDocument> jsonDocList;

		internal Storage(IList<JSONDocument> jsonDocList) {
			this.jsonDocList = jsonDocList;
			json = "{\"jsonDoc\":[" + string.Join(",", jsonDocList.Select(document => document.jsonDoc)) + "]}";
		}

		public IList<JSONDocument> GetJsonDocList() {
			return jsonDocList;
		}

		public class JSONDocument
		{
			internal string jsonDoc;
			internal DateTime createdAt = DateTime.UtcNow;

			public string GetJsonDoc() {
				return jsonDoc;
			}

			public string GetCreatedAt() {
				return createdAt.ToString("o");
			}
		}
	}

	/// <summary>
	/// A collection is a list of JSON documents; key and value act on a document's top-level key.
	/// On first use a collection holds the lines of WEB_ROOT/app42/&lt;db&gt;/&lt;collection&gt;.jsonl,
	/// a document a line, where there is such a file.
	/// </summary>
	public class StorageService
	{
		static Dictionary<string, List<Storage.JSONDocument>> collections = new Dictionary<string, List<Storage.JSONDocument>>();
		Dictionary<string, string> headers = new Dictionary<string, string>();

		static List<Storage.JSONDocument> Collection(string dbName, string collectionName) {
			List<Storage.JSONDocument> documents;
			if (!collections.TryGetValue(dbName + "/" + collectionName, out documents)) {
				collections[dbName + "/" + collectionName] = documents = new List<Storage.JSONDocument>();
				string file = Path.Combine(Environment.GetEnvironmentVariable("WEB_ROOT") ?? "", "app42", dbName, collectionName + ".jsonl");
				foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0]) {
					if (line.Trim().Length > 0) {
						documents.Add(new Storage.JSONDocument { jsonDoc = line });
					}
				}
			}
			return documents;
		}

		static string Member(Storage.JSONDocument document, string key) {
			Hashtable members = MiniJSON.jsonDecode(document.jsonDoc) as Hashtable;
			return members == null || !members.ContainsKey(key) ? null : Convert.ToString(members[key], CultureInfo.InvariantCulture);
		}

		static List<Storage.JSONDocument> Matching(string dbName, string collectionName, string key, string value) {
			return Collection(dbName, collectionName).FindAll(document => Member(document, key) == value);
		}

		static void Answer(List<Storage.JSONDocument> documents, App42CallBack callBack) {
			if (documents.Count == 0) {
				callBack.OnException(App42Exception.NotFound("No document found"));
			} else {
				callBack.OnSuccess(new Storage(documents));
			}
		}

		public void InsertJSONDocument(string dbName, string collectionName, string json, App42CallBack callBack) {
			Storage.JSONDocument document = new Storage.JSONDocument { jsonDoc = json };
			Collection(dbName, collectionName).Add(document);
			Answer(new List<Storage.JSONDocument> { document }, callBack);
		}

		public void FindDocumentByKeyValue(string dbName, string collectionName, string key, string value, App42CallBack callBack) {
			Answer(Matching(dbName, collectionName, key, value), callBack);
		}

		public void UpdateDocumentByKeyValue(string dbName, string collectionName, string key, string value, string newJsonDoc, App42CallBack callBack) {
			List<Storage.JSONDocument> documents = Matching(dbName, collectionName, key, value);
			foreach (Storage.JSONDocument document in documents) {
				document.jsonDoc = newJsonDoc;
			}
			Answer(documents, callBack);
		}

		public void DeleteDocumentsByKeyValue(string dbName, string collectionName, string key, string value, App42CallBack callBack) {
			List<Storage.JSONDocument> documents = Matching(dbName, collectionName, key, value);
			Collection(dbName, collectionName).RemoveAll(documents.Contains);
			if (documents.Count == 0) {
				callBack.OnException(App42Exception.NotFound("No document found"));
			} else {
				callBack.OnSuccess(new App42Response());
			}
		}

		public void DeleteAllDocuments(string dbName, string collectionName, App42CallBack callBack) {
			Collection(dbName, collectionName).Clear();
			callBack.OnSuccess(new App42Response());
		}

		public void SetOtherMetaHeaders(Dictionary<string, string> otherMetaHeaders) {
			headers = otherMetaHeaders;
		}

		/// <summary>
		/// In insertion order, or by the numeric value of the key that the header
		/// orderByDescending or orderByAscending names; then offset and max.
		/// </summary>
		public void FindAllDocuments(string dbName, string collectionName, int max, int offset, App42CallBack callBack) {
			IEnumerable<Storage.JSONDocument> documents = Collection(dbName, collectionName);
			string key;
			if (headers.TryGetValue("orderByDescending", out key)) {
				documents = documents.OrderByDescending(document => Number(document, key));
			} else if (headers.TryGetValue("orderByAscending", out key)) {
				documents = documents.OrderBy(document => Number(document, key));
			}
			Answer(documents.Skip(offset).Take(max).ToList(), callBack);
		}

		static double Number(Storage.JSONDocument document, string key) {
			double number;
			return double.TryParse(Member(document, key), NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : 0;
		}
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.user
{
	public class User : App42Response
	{
		public string userName;
		Profile profile;

		public Profile GetProfile() {
			return profile;
		}

		public override string ToString() {
			return MiniJSON.jsonEncode(new Dictionary<string, string> { { "userName", userName }, { "firstName", profile == null ? null : profile.firstName } });
		}

		public class Profile
		{
			public string firstName;

			public Profile(User user) {
				user.profile = this;
			}
		}
	}

	public class UserService
	{
		static Dictionary<string, User.Profile> profiles = new Dictionary<string, User.Profile>();

		/// <summary>
		/// A user with no name is refused.
		/// </summary>
		public void CreateOrUpdateProfile(User user, App42CallBack callBack) {
			if (string.IsNullOrEmpty(user.userName)) {
				callBack.OnException(new App42Exception("400", "1400", "Bad Request", "userName is blank"));
				return;
			}
			profiles[user.userName] = user.GetProfile();
			callBack.OnSuccess(user);
		}
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.pushNotification
{
	public class PushNotification : App42Response
	{
		internal PushNotification(string userName, string message, string deviceToken) {
			json = MiniJSON.jsonEncode(new Dictionary<string, string> { { "userName", userName }, { "message", message }, { "deviceToken", deviceToken } });
		}
	}

	/// <summary>
	/// Keeps one device token a user; a message goes nowhere but is answered as sent.
	/// </summary>
	public class PushNotificationService
	{
		static Dictionary<string, string> tokens = new Dictionary<string, string>();

		public void StoreDeviceToken(string userName, string deviceToken, string deviceType, App42CallBack callBack) {
			tokens[userName] = deviceToken;
			callBack.OnSuccess(new PushNotification(userName, null, deviceToken));
		}

		public void SendPushMessageToUser(string userName, string message, App42CallBack callBack) {
			if (userName != null && tokens.ContainsKey(userName)) {
				callBack.OnSuccess(new PushNotification(userName, message, tokens[userName]));
			} else {
				callBack.OnException(App42Exception.NotFound("No device registered for user " + userName));
			}
		}

		public void SendPushMessageToAll(string message, App42CallBack callBack) {
			callBack.OnSuccess(new PushNotification(null, message, null));
		}
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.social
{
	/// <summary>
	/// Imported by the scripts and unused: only makes the namespace exist.
	/// </summary>
	static class Namespace
	{
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.shoppingcart
{
	static class Namespace
	{
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.earning
{
	static class Namespace
	{
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.game
{
	static class Namespace
	{
	}
}
