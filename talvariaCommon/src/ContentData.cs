/*
 * Holds one content row of a program and turns it into the name,key,parameters text used in
 * schedule lists. It can be built from a data reader, and the program name comes from the query
 * when it has that column or is fetched once later. Clone copies the Data array as well, so a copy
 * can be edited without touching the original.
 */
using System;
using System.Data;
using ZalraRia.Utility;

/// <summary>
/// コンテンツデータクラス（D_CONTENT の1行）
/// </summary>
public class ContentData : ICloneable, IComparable<ContentData>
{
    public long ID;
    public long ProgramID;
    public ContentKind ContentKindID;
    public int Order;
    /// <summary>再生時間（秒）</summary>
    public int PlayTime;
    /// <summary>
    /// Maps in order to the columns content_data_1 through content_data_5.
    /// </summary>
    public string[] Data = new string[5];
    /// <summary>Data[1] のファイルを contents フォルダへ Data[0] の名前でコピーする</summary>
    public bool UploadFlag;

    /// <summary>
    /// Null until it is filled from the reader or looked up by ListString.
    /// </summary>
    private string _programName;

    public ContentData()
    {
    }

    public ContentData(IDataReader data)
    {
        ID = UTIL.ToLong(data["content_id"]);
        ProgramID = UTIL.ToLong(data["program_id"]);
        ContentKindID = (ContentKind)UTIL.ToInt(data["content_kind_id"]);
        Order = UTIL.ToInt(data["content_order"]);
        PlayTime = UTIL.ToInt(data["content_playtime"]);
        for (int i = 0; i < Data.Length; i++)
        {
            Data[i] = UTIL.ToString(data["content_data_" + (i + 1)]);
        }
        // Looks through the column names first, so a query without program_name doesn't fail; the
        // name is then fetched later.
        for (int i = 0; i < data.FieldCount; i++)
        {
            if (data.GetName(i) == "program_name") _programName = UTIL.ToString(data[i]);
        }
    }

    /// <summary>再生時間を 2000/01/01 の時刻として扱う</summary>
    public DateTime PlayDateTime
    {
        // Example: a PlayTime of 90 gives 2000/01/01 00:01:30.
        get { return new DateTime(2000, 1, 1).AddSeconds(PlayTime); }
        // Only the time of day is kept, e.g. 01:30:00 gives 5400, and any date part is dropped.
        set { PlayTime = (int)value.TimeOfDay.TotalSeconds; }
    }

    /// <summary>スケジュールリストの「名前,キー,パラメータ...」部分</summary>
    public string ListString
    {
        get
        {
            // Fetched from the database only once, then cached for later calls.
            if (_programName == null) _programName = ProjectDatabase.Instance.GetProgramData(ProgramID).Name;
            return UTIL.ToCommaText(_programName, Content.ConvertToContentKind(ContentKindID, Data),
                Data[0], Data[1], Data[2], Data[3], Data[4]);
        }
    }

    /// <summary>並び順（Order）で比べる</summary>
    public int CompareTo(ContentData other)
    {
        return Order.CompareTo(other.Order);
    }

    public object Clone()
    {
        ContentData data = (ContentData)this.MemberwiseClone();
        // MemberwiseClone would share the array, so it is copied on its own here.
        data.Data = (string[])Data.Clone();
        return data;
    }
}
