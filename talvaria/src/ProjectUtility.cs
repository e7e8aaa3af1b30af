/*
 * Builds the choices and file checks the screens use: the open-file filter and the extension test
 * share one extension table, and the combo-box helpers return key and text pairs for telop
 * position, installed fonts, font sizes and video display modes. Upload names pair a timestamp
 * with random characters so that files copied into one folder do not overwrite each other.
 */
using System;
using System.Drawing;
using System.IO;
using ZalraRia.Windows.Forms;

/// <summary>
/// 画面で使う選択肢とコンテンツファイルの判定
/// </summary>
public static class ProjectUtility
{
    /// <summary>コンテンツにできるファイルの拡張子（Content.ConvertToContentKind が種別を決める）</summary>
    private static readonly string[] _contentsExtensions =
    {
        ".jpg", ".jpeg", ".gif", ".bmp", ".png", ".ppt", ".pps", ".pptx", ".ppsx", ".swf", ".pdf",
        ".avi", ".mpg", ".mpeg", ".wmp", ".wmv",
    };

    private static readonly int[] _fontSizes = { 8, 9, 10, 11, 12, 14, 16, 18, 20, 24, 28, 32, 36, 48, 72 };

    public static string GetFileFilter()
    {
        // Joins the table into the semicolon-separated pattern form, e.g. "*.jpg;*.jpeg;…;*.wmv".
        string patterns = "*" + string.Join(";*", _contentsExtensions);
        // The result holds two description|pattern pairs: the localized content label with the
        // patterns, then "*.*" for all files.
        return ProjectLanguage.Instance.GetMessage("ContentsFileFilter") + "|" + patterns + "|*.*|*.*";
    }

    public static bool ContainsContentsFileExtension(string fileName)
    {
        // The extension is lowercased first, so ".JPG" matches. A name with no extension yields an
        // empty extension and is rejected.
        return Array.IndexOf(_contentsExtensions, Path.GetExtension(fileName).ToLower()) >= 0;
    }

    /// <summary>contents フォルダに置く重複しないファイル名（拡張子は元のまま）</summary>
    public static string GetUploadContentFileName(string fileName)
    {
        // Gives a 14-digit local timestamp, an underscore, the first 8 hex characters of a new
        // GUID, then the original extension with its case kept. Two calls in the same second
        // differ only in the GUID part.
        return DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString("N").Substring(0, 8) + Path.GetExtension(fileName);
    }

    public static bool IsUrl(string text)
    {
        Uri uri;
        // Only absolute http and https addresses pass. A relative path or any other scheme gives
        // false.
        return Uri.TryCreate(text, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
    }

    /// <summary>テロップの表示位置（0 上、1 中央、2 下）</summary>
    public static ComboItem<int>[] GetTelopAlignment()
    {
        ProjectLanguage lang = ProjectLanguage.Instance;
        return new ComboItem<int>[]
        {
            new ComboItem<int>(0, lang.GetMessage("TelopAlignTop")),
            new ComboItem<int>(1, lang.GetMessage("TelopAlignMiddle")),
            new ComboItem<int>(2, lang.GetMessage("TelopAlignBottom")),
        };
    }

    public static ComboItem<int>[] GetFontNames()
    {
        FontFamily[] families = FontFamily.Families;
        ComboItem<int>[] items = new ComboItem<int>[families.Length];
        // Each key is the position in FontFamily.Families at the time of the call, not a lasting
        // identifier, so it only maps back to a font through that same list.
        for (int i = 0; i < families.Length; i++) items[i] = new ComboItem<int>(i, families[i].Name);
        return items;
    }

    public static ComboItem<int>[] GetFontSizes()
    {
        ComboItem<int>[] items = new ComboItem<int>[_fontSizes.Length];
        // Key and text are the same size, e.g. key 14 shows "14".
        for (int i = 0; i < _fontSizes.Length; i++) items[i] = new ComboItem<int>(_fontSizes[i], _fontSizes[i].ToString());
        return items;
    }

    /// <summary>外部映像の表示モード（VIDEO コンテンツの表示モード名）</summary>
    public static ComboItem<int>[] GetVideoName()
    {
        ComboItem<int>[] items = new ComboItem<int>[5];
        // Covers DisplayAspect values 0 through 4, with the numeric value as the key and the text
        // from ConvertToDisplayAspect.
        for (int i = 0; i < items.Length; i++) items[i] = new ComboItem<int>(i, ConvertToDisplayAspect.ToString((DisplayAspect)i));
        return items;
    }
}
