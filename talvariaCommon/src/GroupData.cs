using System;
using System.Collections.Generic;
using System.Data;
using ZalraRia.Utility;

/// <summary>
/// グループ基底データクラス
/// </summary>
public class GroupData : ICloneable
{
	/// <summary>グループ基底ID</summary>
	public long ID;
	/// <summary>グループ基底名</summary>
	public string Name;
	public long ClientID;
	public bool DeleteFlag;

	private List<ViewerData> _viewerList;
	private ProjectDatabase _db = ProjectDatabase.Instance;

	/// <summary>
    /// グループ基底データを作成するコンストラクタ
	/// </summary>
    public GroupData()
	{
	}

	/// <summary>
	/// グループ基底データを作成するコンストラクタ
	/// </summary>
	/// <param name="data">IDataReader</param>
    public GroupData(IDataReader data)
	{
            ID = UTIL.ToLong(  data[ "group_id" ] );
            Name = UTIL.ToString( data[ "group_name" ] );
            ClientID = UTIL.ToLong(  data[ "client_id" ] );
			DeleteFlag = UTIL.ToBoolean( data["delete_flag"] );
    }

    /// <summary>
    /// クローンを作成する
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }

	/// <summary>
	/// ビューワを取得する
	/// </summary>
	/// <returns>ビューワ</returns>
	public List<ViewerData> ViewerList
	{
		get
		{
			if (_viewerList == null)
				_viewerList = _db.GetViewerList(ClientID, ID);
			return _viewerList;
		}
	}
}
//end of file
