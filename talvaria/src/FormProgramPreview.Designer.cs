partial class FormProgramPreview
{
    /// <summary>
    /// 必要なデザイナ変数です。
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// 使用中のリソースをすべてクリーンアップします。
    /// </summary>
    /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows フォーム デザイナで生成されたコード

    /// <summary>
    /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
    /// コード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormProgramPreview));
        this.grid = new ContentsGrid();
        this.groupBoxContents = new System.Windows.Forms.GroupBox();
        this.imageListDetail = new System.Windows.Forms.ImageList(this.components);
        this.groupBoxContents.SuspendLayout();
        this.SuspendLayout();
        // 
        // grid
        // 
        this.grid.BackColor = System.Drawing.Color.White;
        this.grid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.grid.ColumnsCount = 5;
        this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
        this.grid.FixedRows = 1;
        this.grid.Location = new System.Drawing.Point(3, 15);
        this.grid.MinimumHeight = 21;
        this.grid.Name = "grid";
        this.grid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
        this.grid.RowsCount = 3;
        this.grid.SelectionCell = ((SourceGrid.Position)(resources.GetObject("grid.SelectionCell")));
        this.grid.SelectionColumn = 0;
        this.grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
        this.grid.SelectionRow = 0;
        this.grid.Size = new System.Drawing.Size(200, 229);
        this.grid.TabIndex = 5;
        this.grid.TabStop = true;
        this.grid.ToolTipText = "";
        // 
        // groupBoxContents
        // 
        this.groupBoxContents.Controls.Add(this.grid);
        this.groupBoxContents.Dock = System.Windows.Forms.DockStyle.Fill;
        this.groupBoxContents.Location = new System.Drawing.Point(3, 3);
        this.groupBoxContents.Name = "groupBoxContents";
        this.groupBoxContents.Size = new System.Drawing.Size(206, 247);
        this.groupBoxContents.TabIndex = 59;
        this.groupBoxContents.TabStop = false;
        this.groupBoxContents.Text = "コンテンツ一覧";
        // 
        // imageListDetail
        // 
        this.imageListDetail.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListDetail.ImageStream")));
        this.imageListDetail.TransparentColor = System.Drawing.Color.Transparent;
        this.imageListDetail.Images.SetKeyName(0, "Blue hills.jpg");
        this.imageListDetail.Images.SetKeyName(1, "Sunset.jpg");
        this.imageListDetail.Images.SetKeyName(2, "Water lilies.jpg");
        this.imageListDetail.Images.SetKeyName(3, "Winter.jpg");
        // 
        // FormProgramPreview
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(212, 253);
        this.Controls.Add(this.groupBoxContents);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MinimumSize = new System.Drawing.Size(200, 150);
        this.Name = "FormProgramPreview";
        this.Padding = new System.Windows.Forms.Padding(3);
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = "番組登録/編集";
        this.Load += new System.EventHandler(this.FormProgramPreview_Load);
        this.groupBoxContents.ResumeLayout(false);
        this.ResumeLayout(false);

    }

    #endregion

    private ContentsGrid grid;
    private System.Windows.Forms.GroupBox groupBoxContents;
    private System.Windows.Forms.ImageList imageListDetail;
}
