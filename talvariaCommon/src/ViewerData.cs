using System;
using System.Data;
using ZalraRia.Utility;

/// <summary>
/// ビューワ基底データクラス
/// </summary>
public class ViewerData : ICloneable
{
	/// <summary>ビューワ基底ID</summary>
	public long ID;
	/// <summary>ビューワ基底名</summary>
	public string Name;
	/// <summary>IPアドレス</summary>
	public string IPAddress;
    public long ClientID;
    public long GroupID;
    public bool DeleteFlag;

	/// <summary>
    /// ビューワ基底データを作成するコンストラクタ
	/// </summary>
    public ViewerData() 
	{
	}

	/// <summary>
	/// ビューワ基底データを作成するコンストラクタ
	/// </summary>
	/// <param name="data">IDataReader</param>
    public ViewerData(IDataReader data)
	{
        ID = UTIL.ToLong(  data[ "viewer_id" ] );
        Name = UTIL.ToString( data[ "viewer_name" ] );
        IPAddress = UTIL.ToString( data[ "viewer_address" ] );
        ClientID = UTIL.ToLong(  data[ "client_id" ] );
        GroupID = UTIL.ToLong(  data[ "group_id" ] );
		DeleteFlag = UTIL.ToBoolean( data["delete_flag"] );
	}
 
    /// <summary>
    /// クローンを作成する
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }
}
//end of file
