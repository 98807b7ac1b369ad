/// <summary>
/// Holds static user name, email and password fields, emptied by the static constructor, and
/// returns the Facebook user id as Uniqueid.
/// </summary>
public class ConstantUserLogin
{
    public static string userName, emailId, password;

    public static string Uniqueid
    {
        get
        {
            return FB.UserId;
        }

    }


    public ConstantUserLogin()
    {
    }

    static ConstantUserLogin()
    {
        emailId = string.Empty;
        userName = string.Empty;
        password = string.Empty;
    }

}
