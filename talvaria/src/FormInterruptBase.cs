/*
 * Gives the interrupt forms one way to tell viewers that their schedules changed: viewers of this
 * client are signalled directly, and on the center server the interrupt files are exported and
 * each viewer of another client gets an empty marker file.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 割込み設定フォームの基底クラス
/// </summary>
public class FormInterruptBase : FormBase
{
    /// <summary>
    /// 割込みの変更を自クライアントの受信機に配信する。センターサーバでは割込みファイルを書き出し、
    /// 他クライアントの受信機を「ビューワID.viewer」で知らせる
    /// </summary>
    protected void broadcast(List<ViewerData> viewers)
    {
        Broadcast broadcast = new Broadcast();
        foreach (ViewerData viewer in viewers)
        {
            if (viewer.ClientID == _db.ClientID) broadcast.BroadcastViewer(viewer);
        }

        if (!_db.IsCenterServer) return;

        _db.ExportInterruptBroadcastFiles();
        foreach (ViewerData viewer in viewers)
        {
            if (viewer.ClientID == _db.ClientID) continue;
            // Viewer ID 7 of client 2 gets an empty "7.viewer" in client 2's InterruptPath.
            File.WriteAllText(Path.Combine(_db.GetClientConstant(viewer.ClientID).InterruptPath, viewer.ID + ".viewer"), "");
        }
    }
}
