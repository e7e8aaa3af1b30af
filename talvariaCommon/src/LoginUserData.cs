/// <summary>
/// Holds the logged-in user's ID and name in one shared instance, starting at 0 and empty.
/// </summary>
public class LoginUserData
{
    public long UserID = 0;
    public string UserName = "";

    private static LoginUserData _instance = new LoginUserData();

    public static LoginUserData Instance
    {
        get { return LoginUserData._instance; }
    }

    private LoginUserData()
    {

    }
}
