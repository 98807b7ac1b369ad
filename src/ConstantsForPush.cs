/// <summary>
/// Fixed push settings plus a user id that is the login's unique id when non-empty, else a fixed
/// unregistered name; CallBackMethod matches PushController.Success.
/// </summary>
public class ConstantsForPush
{
	public const string ApiKey = ""; 
	public const string SecretKey = ""; 
	public const string GoogleProjectNo  = "";
	public const string CallBackMethod = "Success";
	public const string GameObjectName  = "PushObject";
	public const string DeviceType = "Android";


	public static string UserId
	{get{if(ConstantUserLogin.Uniqueid!=null&&ConstantUserLogin.Uniqueid!=string.Empty)
			return ConstantUserLogin.Uniqueid;
		else
			return "UnregisteredUser";
		}}
	
					}
