/*
 * Program play log page built on PlayLogBase. A search takes the selected client and viewer keys,
 * the name text and the date range, queries the database and hands the rows to a
 * ProgramPlayLogGrid.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZalraRia.Windows.Forms;

public class ProgramPlayLog : PlayLogBase
{
    ProgramPlayLogGrid grid;

    public ProgramPlayLog()
    {
        InitializeComponent();

        // The grid is created inside InitializeComponent, so gridBase can only be assigned after
        // that call.
        gridBase = grid;
    }

    protected override void search_log_data()
    {
        // These casts and .Key reads expect both combo boxes to have a ComboItem<long> selected.
        ComboItem<long> client = (ComboItem<long>)cmbClient.SelectedItem;
        ComboItem<long> viewer = (ComboItem<long>)cmbViewer.SelectedItem;
        List<ProgramPlayLogData> lstListData = _db.GetProgramPlayLog(client.Key, viewer.Key, txtName.Text, dtpStartDate.Value, dtpEndDate.Value);
        grid.DataList = lstListData;
    }

    #region Component Designer generated code

    /// <summary> 
    /// Component Designer에서 지원하는 편집 기능에 대한 메서드입니다.
    /// </summary>
    private void InitializeComponent()
    {
        this.grid = new ProgramPlayLogGrid();
        this.SuspendLayout();
        // 
        // grid
        // 
        this.grid.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                    | AnchorStyles.Left)
                    | AnchorStyles.Right));
        this.grid.BackColor = System.Drawing.Color.White;
        this.grid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.grid.ColumnsCount = 4;
        this.grid.FixedRows = 1;
        this.grid.Location = new System.Drawing.Point(8, 144);
        this.grid.MinimumHeight = 21;
        this.grid.Name = "grid";
        this.grid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
        this.grid.RowsCount = 1;
        this.grid.SelectionColumn = 0;
        this.grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
        this.grid.SelectionRow = 0;
        this.grid.Size = new System.Drawing.Size(512, 296);
        this.grid.TabIndex = 16;
        this.grid.ToolTipText = "";
        // 
        // ProgramPlayLog
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.Controls.Add(this.grid);
        this.Name = "ProgramPlayLog";
        this.Size = new System.Drawing.Size(528, 451);
        this.Controls.SetChildIndex(this.grid, 0);
        this.Controls.SetChildIndex(this.btnSearch, 0);
        this.Controls.SetChildIndex(this.cmbClient, 0);
        this.Controls.SetChildIndex(this.txtName, 0);
        this.Controls.SetChildIndex(this.lblClient, 0);
        this.Controls.SetChildIndex(this.lblViewer, 0);
        this.Controls.SetChildIndex(this.lblDate, 0);
        this.Controls.SetChildIndex(this.cmbViewer, 0);
        this.Controls.SetChildIndex(this.dtpStartDate, 0);
        this.Controls.SetChildIndex(this.dtpEndDate, 0);
        this.Controls.SetChildIndex(this.lblFromTo, 0);
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion
}
