/*
 * Holds one program row with its playback flags. The program's client and its contents are loaded
 * lazily from the project database singleton and cached. Reading TotalDateTime forces the content
 * list to load. Custom serialization writes only the scalar fields, not the cached objects. Clone
 * is shallow, so a clone shares whatever was already cached.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZalraRia.Utility;
using System.Runtime.Serialization;

/// <summary>
/// プログラム基底データクラス
/// </summary>
[SerializableAttribute]
public class ProgramData : ICloneable, ISerializable
{
	/// <summary>プログラム基底ID</summary>
	public long ID;
	/// <summary>プログラム基底名</summary>
	public string Name;
	/// <summary>クライアント基底ID</summary>
	public long ClientID;

	/// <summary>割込</summary>
	public bool InterruptFlag;
	/// <summary>強制</summary>
	public bool EmergencyFlag;
	/// <summary>停止</summary>
	public bool StopFlag;
	/// <summary>ランダム再生</summary>
	public bool RandomFlag;

	private ClientData _clientData;
    private List<ContentData> _contentList;
    private ProjectDatabase _db = ProjectDatabase.Instance;

	/// <summary>
    /// プログラム基底データを作成するコンストラクタ
	/// </summary>
    public ProgramData()
	{
	}

	/// <summary>
	/// プログラム基底データを作成するコンストラクタ
	/// </summary>
	/// <param name="data">IDataReader</param>
	public ProgramData( IDataReader data )
	{
		// The constructor reads only columns; the client and contents are not loaded until first
		// requested.
		ID             = UTIL.ToLong( data[ "program_id" ] );
		Name           = UTIL.ToString( data[ "program_name" ] );
		ClientID       = UTIL.ToLong( data[ "client_id" ] );
		InterruptFlag  = UTIL.ToBoolean(   data[ "interrupt_flag" ] );
		EmergencyFlag  = UTIL.ToBoolean(   data[ "emergency_flag" ] );
		StopFlag       = UTIL.ToBoolean(   data[ "stop_flag"      ] );
		RandomFlag     = UTIL.ToBoolean(   data[ "random_flag"    ] );
    }

    /// <summary>
    /// クローンを作成する
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }

    /// <summary>
    /// Serializable
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Only these seven scalar values are written, under their field names; the cached client
        // and content list are left out.
        info.AddValue("ID", ID);
        info.AddValue("Name", Name);
        info.AddValue("ClientID", ClientID);
        info.AddValue("InterruptFlag", InterruptFlag);
        info.AddValue("EmergencyFlag", EmergencyFlag);
        info.AddValue("StopFlag", StopFlag);
        info.AddValue("RandomFlag", RandomFlag);
    }

	/// <summary>
	/// コンテンツのトータル再生時間を返す
	/// </summary>
	public DateTime TotalDateTime
	{
		get
		{
		    int totalSecond = 0;
            // ContentList is re-read on each pass, but after the first read it returns the cached
            // list.
            for( int i = 0 ; i < ContentList.Count ; i++ )
				totalSecond += ContentList[ i ].PlayTime;
			// The total seconds become a time on today's date. For example, contents of 90 and 45
			// seconds give today at 00:02:15. Totals of a day or more spill into later dates.
			TimeSpan ts = new TimeSpan( 0 , 0 , totalSecond );
			return new DateTime( DateTime.Today.Ticks + ts.Ticks );
		}
	}

	/// <summary>
	/// クライアントデータを取得する
	/// </summary>
	/// <returns>クライアントデータ</returns>
	public ClientData ClientData
	{
		get
		{
			if( _clientData == null ){
				// The client is cached by the ClientID at first access; changing ClientID later
				// does not refresh it.
				_clientData = _db.GetClientData( ClientID );
            }
			return _clientData;
		}
	}

	/// <summary>
	/// コンテンツを取得する
	/// </summary>
	/// <returns>コンテンツ</returns>
	public List<ContentData> ContentList
	{
		get
		{
			if( _contentList == null ){
				// Contents are cached by the program ID at first access; a later change to ID does
				// not reload them.
				_contentList = _db.GetContentsList( ID );
            }
			return _contentList;
		}
		// Assigning replaces the cache, which changes TotalDateTime; assigning null makes the next
		// get query again.
		set { _contentList = value; }
	}
}
//end of file
