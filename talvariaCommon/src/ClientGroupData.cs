/*
 * Holds one client group row and loads the clients in that group through the project database
 * singleton on first access of ClientList. Unlike ClientData's groups, the cached list here can
 * also be replaced through the setter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZalraRia.Utility;

/// <summary>
/// クライアントグループデータクラス
/// </summary>
public class ClientGroupData : ICloneable
{
	/// <summary>クライアントグループID</summary>
	public long ID;
	/// <summary>クライアントグループ名</summary>
	public string Name;
    public bool DeleteFlag;
    
	/// <summary>
	/// Client cache keyed by this group's ID. It is filled on the first get unless a list was
	/// assigned first.
	/// </summary>
	private List<ClientData> _clientList;
	private ProjectDatabase _db = ProjectDatabase.Instance;

	/// <summary>
    /// コンストラクタ
	/// </summary>
    public ClientGroupData()
	{
	}

	/// <summary>
	/// クライアントグループデータを作成するコンストラクタ
	/// </summary>
	/// <param name="data">IDataReader</param>
	public ClientGroupData(IDataReader data)
	{
            ID = UTIL.ToLong(  data[ "client_group_id" ] );
            Name = UTIL.ToString( data[ "client_group_name" ] );
            DeleteFlag = UTIL.ToBoolean(data["delete_flag"]);
	}

    /// <summary>
    /// クローンを作成する
    /// </summary>
    public object Clone()
    {
        // Shallow copy: a clone shares the cached client list and its contents with the original.
        return this.MemberwiseClone();
    }

	/// <summary>
	/// クライアントを取得する
	/// </summary>
	/// <returns>クライアント</returns>
	public List<ClientData> ClientList
	{
		get
		{
			if( _clientList == null )
				_clientList = _db.GetClientList(ID);

			return _clientList;
		}
		// Assigning replaces the cache without touching the database; assigning null makes the
		// next get reload.
		set { _clientList = value; }
	}
}
