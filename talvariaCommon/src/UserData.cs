/*
 * Holds a user account row: ID, name, password, permission level and client. A shallow clone is
 * available. The owning client's data is fetched from the database on first access.
 */
using System;
using System.Data;
using ZalraRia.Utility;

/// <summary>
/// ユーザー基底データクラス
/// </summary>
public class UserData : ICloneable
{
	/// <summary>ユーザーID</summary>
	public long ID;
	/// <summary>ユーザー名</summary>
	public string Name;
	/// <summary>パスワード</summary>
	public string Password;
    /// <summary>権限</summary>
	public UserGrant Grant;
	/// <summary>クライアントID</summary>
	public long ClientID;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public UserData()
    { }

	/// <summary>
	/// ユーザーデータのコンストラクタ
	/// </summary>
	/// <param name="data"></param>
	public UserData( IDataReader data)
	{
		ID        = UTIL.ToLong(data["user_id"]);
		Name      = UTIL.ToString(data["user_name"]);
		Password  = UTIL.ToString(data["user_password"]);
        // The stored number is cast straight to UserGrant without a range check.
        Grant     = (UserGrant)UTIL.ToLong(data["user_grant"]);
		ClientID  = UTIL.ToLong(data["client_id"]);
	}

    public object Clone()
    {
        // The clone shares the cached client data with the original.
        return this.MemberwiseClone();
    }

	private ClientData _clientData;

	public ClientData ClientData
	{
		get
		{
			// The client is loaded once per instance and then cached, so later changes to ClientID
			// do not reload it.
			if( _clientData == null )
				_clientData = _db.GetClientData( ClientID );
			return _clientData;
		}
	}

	private ProjectDatabase _db = ProjectDatabase.Instance;
}
//end of file
