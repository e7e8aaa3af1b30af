using System;
using System.Data;
using ZalraRia.Utility;

/// <summary>
/// コンテンツ再生ログ（D_PLAYLOG の1行、または集計行）
/// </summary>
public class ContentPlayLogData : PlayLogData
{
    public long ClientID;
    public long ViewerID;
    public string ProgramName;
    public string ContentData;
    /// <summary>
    /// StartTime and EndTime are not read from a row. Only ImportPlayLog fills them, so grouped
    /// totals leave them unset.
    /// </summary>
    public DateTime StartTime;
    public DateTime EndTime;

    public ContentPlayLogData()
    {
    }

    public ContentPlayLogData(IDataReader data)
        : base(data)
    {
        // These column names match the aliases that GetContentPlayLog selects.
        ClientID = UTIL.ToLong(data["client_id"]);
        ViewerID = UTIL.ToLong(data["viewer_id"]);
        ProgramName = UTIL.ToString(data["program_name"]);
        ContentData = UTIL.ToString(data["content_data"]);
    }
}

/// <summary>
/// プログラム再生ログの集計行
/// </summary>
public class ProgramPlayLogData : PlayLogData
{
    public long ClientID;
    public long ViewerID;
    public string ProgramName;

    public ProgramPlayLogData()
    {
    }

    public ProgramPlayLogData(IDataReader data)
        : base(data)
    {
        // These column names match the aliases that GetProgramPlayLog selects.
        ClientID = UTIL.ToLong(data["client_id"]);
        ViewerID = UTIL.ToLong(data["viewer_id"]);
        ProgramName = UTIL.ToString(data["program_name"]);
    }
}

/// <summary>
/// 操作履歴（D_OPERATIONLOG の1行）
/// </summary>
public class OperationLogData
{
    public long ClientID;
    public string ClientName;
    public long UserID;
    public string UserName;
    public string Operation;
    public string OperationDetail;
    public DateTime OperationDateTime;
    /// <summary>1 = 成功</summary>
    public int OperationResult;

    public OperationLogData()
    {
    }

    public OperationLogData(IDataReader data)
    {
        ClientID = UTIL.ToLong(data["client_id"]);
        ClientName = UTIL.ToString(data["client_name"]);
        UserID = UTIL.ToLong(data["user_id"]);
        UserName = UTIL.ToString(data["user_name"]);
        Operation = UTIL.ToString(data["operation"]);
        OperationDetail = UTIL.ToString(data["operation_detail"]);
        OperationDateTime = UTIL.ToDateTime(data["operation_datetime"]);
        // InsertOperationLog writes 1 on success and 0 otherwise.
        OperationResult = UTIL.ToInt(data["operation_result"]);
    }
}
