/*
 * Declares what a content plug-in supplies to the player: its schedule key and setting names, load
 * and unload with setting data, start and stop with content data, and the names of its files and
 * its log entries.
 */
namespace ZALDEFEN.ContentsViewer.Content
{
    /// <summary>
    /// コンテンツプラグイン（dll\contents の ContentInfo）がプレイヤーに提供する機能
    /// </summary>
    public interface IContent
    {
        /// <summary>スケジュールリストのコンテンツキー</summary>
        string Key { get; }
        /// <summary>設定ファイルのコンテンツキーのセクションから読むパラメータ名</summary>
        string[] ParamNames { get; }
        void Load(ContentSettingData data);
        void UnLoad();
        void Start(ContentData data);
        void Stop();
        /// <summary>サーバからダウンロードするファイル名</summary>
        string[] GetFileNames(ContentData data);
        /// <summary>再生ログに書くデータ名</summary>
        string GetDataName(ContentData data);
    }
}
