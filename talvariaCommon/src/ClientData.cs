/*
 * Holds one client row read from a data reader by column name. The client's groups are loaded from
 * the shared project database by this client's ID on the first read of GroupList and kept for
 * later reads. Clone is shallow, so a clone made after the groups were loaded shares the same list
 * object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZalraRia.Utility;

/// <summary>
/// クライアント基底データクラス
/// </summary>
public class ClientData : ICloneable
{
	/// <summary>クライアント基底ID</summary>
	public long ID;
	/// <summary>クライアント基底名</summary>
	public string Name;
    public long ClientGroupID;
    public bool DeleteFlag;	 

	/// <summary>
	/// Group cache. Null means not loaded yet, so the next read of GroupList queries the database.
	/// </summary>
	private List<GroupData> _groupList;
	private ProjectDatabase _db = ProjectDatabase.Instance;

	/// <summary>
    /// コンストラクタ
	/// </summary>
    public ClientData()
	{
	}

	/// <summary>
	/// クライアント基底データを作成するコンストラクタ
	/// </summary>
	/// <param name="data">IDataReader</param>
	public ClientData(IDataReader data)
	{
            ID = UTIL.ToLong(  data[ "client_id" ] );
            Name = UTIL.ToString( data[ "client_name" ] );
            ClientGroupID = UTIL.ToLong(data["client_group_id"]);
            DeleteFlag = UTIL.ToBoolean(data["delete_flag"]);
    }

    /// <summary>
    /// クローンを作成する
    /// </summary>
    public object Clone()
    {
        // Shallow copy: the clone shares _groupList, so changes to a loaded list show in both
        // objects.
        return this.MemberwiseClone();
    }

	/// <summary>
	/// グループを取得する
	/// </summary>
	/// <returns>グループ</returns>
	public List<GroupData> GroupList
	{
		get
		{
			// If the database returns null, the cache stays null and every read queries again.
			if( _groupList == null )
				_groupList = _db.GetGroupList(ID);

			return _groupList;
		}
	}
}
//end of file
