/*
 * Shows a list of ContentData items in a five-column grid, one row per item: a small preview, the
 * play time, the kind, the data text and a button cell. set_data fills one row, and for image
 * content it makes 32 by 32 thumbnails and caches them as .tmb files, either in a temp folder that
 * the constructor empties and recreates or beside the stored content file. ListUpContent and
 * ListDownContent exchange the Order of the selected item with its neighbour, sort the list and
 * rebuild the rows through set_data_list.
 */
using System;
using System.IO;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Views;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;
using System.Windows.Forms;

public class ContentsGrid : ProjectGrid<ContentData>
{
    protected ProjectDatabase _db = ProjectDatabase.Instance;

    /// <summary>
    /// Thumbnail cache for images given by a path of their own, under the user's temp folder; each
    /// new grid clears it in its constructor.
    /// </summary>
    DirectoryInfo dirThumbnail = new DirectoryInfo(Path.Combine(Path.GetTempPath(), "talvaria\\thumbnail"));

    /// <summary>
    /// Column count passed to the base grid, followed by the index of each column within a row.
    /// </summary>
    const int _nColunms = 5;
    const int _nColumnPreview = 0;
    const int _nColumnDateTime = 1;
    const int _nColumnKind = 2;
    const int _nColumnData = 3;
    const int _nColumnMainPreview = 4;

    public ContentsGrid()
        : base(_nColunms)
    {
        // Recursive delete of old thumbnails; a failure is swallowed, so a missing folder (e.g. on
        // first run) does not stop Create from running.
        try
        {
            dirThumbnail.Delete(true);
        }
        catch { }
        dirThumbnail.Create();
    }

    /// <summary>
    /// Swaps the Order values of the selected item and the one above it; the list index is taken as
    /// SelectionRow minus one.
    /// </summary>
    public void ListUpContent()
    {
        int nRow = this.SelectionRow-1;

        int nRowTemp = nRow - 1;

        int temp = _dataList[nRow].Order;
        _dataList[nRow].Order = _dataList[nRowTemp].Order;
        _dataList[nRowTemp].Order = temp;

        // The list is sorted after the swap, then set_data_list rebuilds the rows from it.
        _dataList.Sort();

        set_data_list();
        // Selection moves up one row to match the swap.
        this.SelectionRow -= 1;
    }

    /// <summary>
    /// Mirror of ListUpContent: exchanges Order with the item below, sorts, rebuilds and moves the
    /// selection down one row.
    /// </summary>
    public void ListDownContent()
    {
        int nRow = this.SelectionRow-1;

        int nRowTemp = nRow + 1;

        int temp = _dataList[nRow].Order;
        _dataList[nRow].Order = _dataList[nRowTemp].Order;
        _dataList[nRowTemp].Order = temp;

        _dataList.Sort();

        set_data_list();
        this.SelectionRow += 1;
    }

    /// <summary>
    /// Builds every cell of row nRow from content; the preview, the data text and the button view
    /// depend on ContentKindID.
    /// </summary>
    protected override void set_data(int nRow, ContentData content)
    {
        SourceGrid.Cells.Views.Cell cellPreview = new MultiImages();
        SourceGrid.Cells.Views.Cell cellDataTime = new SourceGrid.Cells.Views.Cell();
        SourceGrid.Cells.Views.Cell cellKind = new SourceGrid.Cells.Views.Cell();
        SourceGrid.Cells.Views.Cell cellData = new SourceGrid.Cells.Views.Cell();
        SourceGrid.Cells.Views.Cell cellButton = new SourceGrid.Cells.Views.Button();

        ((MultiImages)cellPreview).ImageAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
        cellPreview.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
        cellDataTime.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
        cellButton.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;

        // Turns off auto sizing for this row, so its size is not changed by its content.
        Rows[nRow].AutoSizeMode = SourceGrid.AutoSizeMode.None;

        this[nRow, _nColumnPreview] = new SourceGrid.Cells.Cell();
        this[nRow, _nColumnDateTime] = new SourceGrid.Cells.Cell();
        this[nRow, _nColumnKind] = new SourceGrid.Cells.Cell();
        this[nRow, _nColumnData] = new SourceGrid.Cells.Cell();
        this[nRow, _nColumnMainPreview] = new SourceGrid.Cells.Button("...");

        this[nRow, _nColumnPreview].View = cellPreview;
        this[nRow, _nColumnDateTime].View = cellDataTime;
        this[nRow, _nColumnKind].View = cellKind;
        this[nRow, _nColumnData].View = cellData;

        // With no editor set, none of the cells can be edited in place.
        this[nRow, _nColumnPreview].Editor = null;
        this[nRow, _nColumnDateTime].Editor = null;
        this[nRow, _nColumnKind].Editor = null;
        this[nRow, _nColumnData].Editor = null;
        this[nRow, _nColumnMainPreview].Editor = null;

        // Kinds other than these three have no case, so their preview and data cells stay empty.
        switch (content.ContentKindID)
        {
            case ContentKind.Image:
                //画像の場合
                try
                {
                    System.Drawing.Image thumbnail = null;
                    // Data[1] is used as a path when it names an existing file; otherwise the
                    // image is taken from the project contents folder by Data[0].
                    if (File.Exists(content.Data[1]))
                    {
                        //サムネールの作成
                        FileInfo contentFileInfo = new FileInfo(content.Data[1]);
                        // The cache name joins the file name and its size in bytes, e.g. photo.jpg
                        // of 20480 bytes gives photo.jpg20480.tmb, so a file of another size gets
                        // a new thumbnail.
                        string thumbnaiFileName = Path.Combine(dirThumbnail.FullName, contentFileInfo.Name + contentFileInfo.Length.ToString()+".tmb");
                        if (File.Exists(thumbnaiFileName))
                        {
                            thumbnail = System.Drawing.Image.FromFile(thumbnaiFileName);
                        }
                        else
                        {
                            // The source image is released once its thumbnail is made, so the file is
                            // not kept locked.
                            using (System.Drawing.Image img = System.Drawing.Image.FromFile(content.Data[1]))
                            {
                                thumbnail = img.GetThumbnailImage(32, 32, null, System.IntPtr.Zero);
                            }
                            thumbnail.Save(thumbnaiFileName);
                        }
                    }
                    else
                    {
                        // Stored content keeps its thumbnail beside it, at the content path with
                        // .tmb appended.
                        string contentPath = Path.Combine(_db.ContentsPath, content.Data[0]);

                        string thumbnaiFileName = contentPath + ".tmb";
                        if (File.Exists(thumbnaiFileName))
                        {
                            thumbnail = System.Drawing.Image.FromFile(thumbnaiFileName);
                        }
                        else
                        {
                            using (System.Drawing.Image img = System.Drawing.Image.FromFile(contentPath))
                            {
                                thumbnail = img.GetThumbnailImage(32, 32, null, System.IntPtr.Zero);
                            }

                            thumbnail.Save(thumbnaiFileName);
                        }
                    }
                    this[nRow, _nColumnPreview].Image = thumbnail;
                }
                catch
                {
                    // Any failure, such as a missing file or one that is not an image, leaves the
                    // text File in place of a thumbnail.
                    this[nRow, _nColumnPreview].Value = "File";
                }

                // Images show Data[1] in the data column, while the Web and Movie kinds show
                // Data[0].
                this[nRow, _nColumnData].Value = content.Data[1];
                this[nRow, _nColumnMainPreview].View = cellButton;
                break;
            case ContentKind.Web:
                //HTMLの場合
                this[nRow, _nColumnPreview].Value = "Web";
                this[nRow, _nColumnData].Value = content.Data[0];
                this[nRow, _nColumnMainPreview].View = cellButton;
                break;
            // Movie rows keep the default view of the button cell rather than the button view.
            case ContentKind.Movie:
                //ムービーの場合
                this[nRow, _nColumnPreview].Value = "Video";
                this[nRow, _nColumnData].Value = content.Data[0];
                break;
        }

        // Only the time of day is shown, in 24-hour form, e.g. 14:05:09.
        this[nRow, _nColumnDateTime].Value = content.PlayDateTime.ToString("HH:mm:ss");
        this[nRow, _nColumnKind].Value = Content.ContentKindToString(content.ContentKindID);

        // The click controller is added to the button column for every kind, and its Click goes to
        // clickEvent_Click.
        CustomEvents clickEventPreview = new CustomEvents();

        clickEventPreview.Click += clickEvent_Click;
        this[nRow, _nColumnMainPreview].AddController(clickEventPreview);
    }
}
