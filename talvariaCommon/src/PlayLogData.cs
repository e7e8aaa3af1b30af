/*
 * Holds one play-log record, built empty or read from a data row.
 */
using ZalraRia.Database;
using ZalraRia.Utility;

public class PlayLogData
{
    public string ClientName;
    public string ViewerName;
    public int PlayTime;
    
    public PlayLogData()
    {
    }

    /// <summary>
    /// The reader must already be on a row containing these three columns.
    /// </summary>
    public PlayLogData(System.Data.IDataReader data)
    {
        ClientName = UTIL.ToString(data["client_name"]);
        ViewerName = UTIL.ToString(data["viewer_name"]);
        PlayTime = UTIL.ToInt(data["playtime"]);
    }
}
