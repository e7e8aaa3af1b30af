/*
 * Shows content play logs in a grid below the inherited filters; search_log_data queries the
 * database with the chosen client and viewer keys, name text and dates.
 */
using System;
using System.Collections.Generic;

using CObject   = System.Object;
using CDateTime = System.DateTime;

using ZalraRia.Windows.Forms;

public class ContentPlayLog : PlayLogBase
{
    #region 컴포넌트 디자이너에서 생성한 코드

    private void InitializeComponent()
    {
            this.grid = new ContentPlayLogGrid();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)); 
            this.grid.BackColor = System.Drawing.Color.White;
            this.grid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid.ColumnsCount = 5;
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
            // ContentPlayLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.Controls.Add(this.grid);
            this.Name = "ContentPlayLog";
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

    private ContentPlayLogGrid grid;

    public ContentPlayLog()
    {
        InitializeComponent();

        // Hands the grid to the base class through gridBase; this must follow InitializeComponent,
        // which creates grid.
        gridBase = grid;
    }

    protected override void search_log_data()
    {
        ComboItem<long> clientIndex = (ComboItem<long>) cmbClient.SelectedItem;
        ComboItem<long> viewerIndex = (ComboItem<long>) cmbViewer.SelectedItem;

        List<ContentPlayLogData> dataList = _db.GetContentPlayLog(clientIndex.Key, viewerIndex.Key, txtName.Text, dtpStartDate.Value, dtpEndDate.Value);
        grid.DataList = dataList;
    }
}
