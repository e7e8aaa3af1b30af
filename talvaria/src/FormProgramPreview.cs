/*
 * Shows the contents of one program in a grid on a borderless form that does not appear in the
 * taskbar. The constructor stores the program ID before the designer builds the grid. On Load, the
 * column widths are set and then the content list fetched for that ID is bound to the grid.
 */
using System;
using System.Windows.Forms;

using ZalraRia.Windows.Forms;

/// <summary>
/// 番組情報表示プレビュー
/// </summary>
public partial class FormProgramPreview : FormBase
{
    long _nProgramID;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="programID">番組ID</param>
    public FormProgramPreview(long programID)
    {
        _nProgramID = programID;
        InitializeComponent();
        
        grid.Controls[0].Visible = false;//インジケータ非表示
        grid.Controls[1].Visible = false;//SelectionCornerController非表示

        _autoBounds = false;
    
    }

    /// <summary>
    /// フォームが初めて表示される直前に発生します。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void FormProgramPreview_Load(object sender, EventArgs e)
    {
        // Widths follow the form width: at 212 pixels the first two columns get 42 and 169.
        // Columns 2 to 4 get zero width so they stay hidden.
        grid.Columns[0].Width = this.Width * 20 / 100;
        grid.Columns[1].Width = this.Width * 80 / 100;
        grid.Columns[2].Width = 0;
        grid.Columns[3].Width = 0;
        grid.Columns[4].Width = 0;

        //番組ID
        grid.DataList = _db.GetProgramData(_nProgramID).ContentList;

        
    }
}
