/*
 * Turns content kinds and display aspects into fixed uppercase labels, and defines PlayData, the
 * timed entry from which the schedule play classes build playlists. Each conversion is a stateless
 * static switch. Unmatched values fall back to an empty string, except file extensions, which fall
 * back to PICTURE.
 */
using System;
using ZalraRia.Utility;
using System.IO;

/// <summary>
/// コンテンツ関連クラス
/// </summary>
public class Content
{
	/// <summary>
    /// コンテンツ種別を文字列で返す
	/// </summary>
	/// <param name="contentKind">コンテンツ種別</param>
	static public string ContentKindToString( ContentKind contentKind )
	{
		switch( contentKind )
		{
			case ContentKind.File:
				return "File";
			case ContentKind.Video:
				return "Video";
			case ContentKind.Web:
				// Web is labelled URL here but WEB in ConvertToContentKind, so the two methods'
				// labels are not interchangeable.
				return "URL";
			default:
				// Any other value gives an empty string instead of throwing.
				return "";
		}
	}

	/// <summary>
	/// コンテンツ種別を画面表示文字列に変換する
	/// </summary>
	/// <param name="ContentKindID">コンテンツ種別</param>
	/// <param name="sData">コンテンツデータ</param>
	/// <returns>表示文字列</returns>
	static public string ConvertToContentKind( ContentKind ContentKindID , string[] sData )
	{
		string res = "";
		switch( ContentKindID )
		{
			case ContentKind.File:
			// Only the first element is read, as a file path, so an empty array throws here. The
			// extension keeps its dot and is empty when the name has none. For example, "clip.wmv"
			// becomes ".WMV" and maps to MOVIE.
			string ext = Path.GetExtension(sData[0]);
            ext = ext.ToUpper();
            switch (ext)
            {
                case ".JPG":
                case ".JPEG":
                case ".GIF":
                case ".BMP":
                case ".PNG":
                    res = "PICTURE";
                    break;
                case ".PPT":
                case ".PPS":
                case ".PPTX":
                case ".PPSX":
                    res = "POWERPOINT";
                    break;
                case ".SWF":
                    res = "FLASH";
                    break;
                case ".PDF":
                    res = "PDF";
                    break;
                case ".AVI":
                case ".MPG":
                case ".MPEG":
                case ".WMP":
                case ".WMV":
                    res = "MOVIE";
                    break;
                default:
                    // Unlisted or missing extensions count as pictures rather than being rejected.
                    res = "PICTURE";
                    break;
			}
			break;
 			case ContentKind.Web:
 				res = "WEB";
 				break;
			case ContentKind.Video:
 				res = "VIDEO";
 				break;
		}
		// Kinds other than File, Web and Video return the empty string set at the start.
		return res;
	}

	static public string[] ConvertToContentData(ContentKind ContentKindID, string[] sData )
	{
		switch (ContentKindID)
		{
			case ContentKind.File:
			case ContentKind.Web:
			case ContentKind.Video:
				break;
		}

		return sData;
	}
}

/// <summary>
/// コンテンツ再生データ
/// </summary>
public class PlayData
{
	/// <summary>開始日時</summary>
	public DateTime StartDateTime;
	/// <summary>終了日時</summary>
	public DateTime EndDateTime;
	/// <summary>表示内容文字列</summary>
	public string ListString;

	/// <summary>
	/// 再生データのコンストラクタ
	/// </summary>
	public PlayData(DateTime startDateTime, DateTime endDateTime, string listString)
	{
		StartDateTime = startDateTime;
		EndDateTime = endDateTime;
		ListString = listString;
	}
}

/// <summary>
/// 表示モードを文字列に変換するクラス
/// </summary>
public class ConvertToDisplayAspect
{
	public static string ToString(string s)
	{
		// Convert.ToInt32 throws FormatException on non-numeric text and gives 0 for null. The
		// cast has no range check, so an undefined number reaches the switch and returns an empty
		// string.
		return ToString((DisplayAspect)Convert.ToInt32(s));
	}

	/// <summary>
	/// 表示モード文字列を返す
	/// </summary>
	public static string ToString(DisplayAspect displayAspect)
	{
		string res = "";

		switch (displayAspect)
		{
			case DisplayAspect.Normal:
				res = "NORMAL";
				break;
			case DisplayAspect.Full:
				res = "FULL";
				break;
			case DisplayAspect.Zoom:
				res = "ZOOM";
				break;
			case DisplayAspect.Just:
				res = "JUST";
				break;
            case DisplayAspect.Self:
                res = "SELF";
                break;
		}

		return res;
	}
}
//end of file
