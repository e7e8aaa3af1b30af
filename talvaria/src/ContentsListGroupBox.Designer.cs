namespace talvaria
{
    partial class ContentsListGroupBox
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContentsListGroupBox));
            this.btnContentAdd = new System.Windows.Forms.Button();
            this.grid = new ContentsGrid();
            this.btnContentEdit = new System.Windows.Forms.Button();
            this.btnContentDelete = new System.Windows.Forms.Button();
            this.btnContentListUp = new System.Windows.Forms.Button();
            this.btnContentListDown = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnContentAdd
            // 
            this.btnContentAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnContentAdd.Location = new System.Drawing.Point(451, 13);
            this.btnContentAdd.Name = "btnContentAdd";
            this.btnContentAdd.Size = new System.Drawing.Size(75, 23);
            this.btnContentAdd.TabIndex = 6;
            this.btnContentAdd.Text = "追加(&A)";
            this.btnContentAdd.UseVisualStyleBackColor = true;
            this.btnContentAdd.Click += new System.EventHandler(this.btnContentAdd_Click);
            // 
            // grid
            // 
            this.grid.AllowDrop = true;
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grid.BackColor = System.Drawing.Color.White;
            this.grid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid.ColumnsCount = 5;
            this.grid.FixedRows = 1;
            this.grid.Location = new System.Drawing.Point(10, 13);
            this.grid.MinimumHeight = 21;
            this.grid.Name = "grid";
            this.grid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.grid.RowsCount = 4;
            this.grid.SelectionCell = ((SourceGrid.Position)(resources.GetObject("grid.SelectionCell")));
            this.grid.SelectionColumn = 0;
            this.grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
            this.grid.SelectionRow = 0;
            this.grid.Size = new System.Drawing.Size(432, 189);
            this.grid.TabIndex = 11;
            this.grid.ToolTipText = "";
            this.grid.DragEnter += new System.Windows.Forms.DragEventHandler(this.grid_DragEnter);
            this.grid.DragDrop += new System.Windows.Forms.DragEventHandler(this.grid_DragDrop);
            this.grid.SelectCell += new GridBase.SelectCellEventHandler(this.grid_SelectCell);
            this.grid.DoubleClick += new System.EventHandler(this.grid_DoubleClick);
            this.grid.CellButtonClick += new GridBase.CellButtonClickEventHandler(this.grid_CellButtonClick);
            // 
            // btnContentEdit
            // 
            this.btnContentEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnContentEdit.Location = new System.Drawing.Point(450, 45);
            this.btnContentEdit.Name = "btnContentEdit";
            this.btnContentEdit.Size = new System.Drawing.Size(75, 23);
            this.btnContentEdit.TabIndex = 7;
            this.btnContentEdit.Text = "編集(&E)";
            this.btnContentEdit.UseVisualStyleBackColor = true;
            this.btnContentEdit.Click += new System.EventHandler(this.btnContentEdit_Click);
            // 
            // btnContentDelete
            // 
            this.btnContentDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnContentDelete.Location = new System.Drawing.Point(451, 77);
            this.btnContentDelete.Name = "btnContentDelete";
            this.btnContentDelete.Size = new System.Drawing.Size(75, 23);
            this.btnContentDelete.TabIndex = 8;
            this.btnContentDelete.Text = "削除(&D)";
            this.btnContentDelete.UseVisualStyleBackColor = true;
            this.btnContentDelete.Click += new System.EventHandler(this.btnContentDelete_Click);
            // 
            // btnContentListUp
            // 
            this.btnContentListUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnContentListUp.Location = new System.Drawing.Point(450, 133);
            this.btnContentListUp.Name = "btnContentListUp";
            this.btnContentListUp.Size = new System.Drawing.Size(75, 23);
            this.btnContentListUp.TabIndex = 9;
            this.btnContentListUp.Text = "上へ(&U)";
            this.btnContentListUp.UseVisualStyleBackColor = true;
            this.btnContentListUp.Click += new System.EventHandler(this.btnContentListUp_Click);
            // 
            // btnContentListDown
            // 
            this.btnContentListDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnContentListDown.Location = new System.Drawing.Point(450, 165);
            this.btnContentListDown.Name = "btnContentListDown";
            this.btnContentListDown.Size = new System.Drawing.Size(75, 23);
            this.btnContentListDown.TabIndex = 10;
            this.btnContentListDown.Text = "下へ(&D)";
            this.btnContentListDown.UseVisualStyleBackColor = true;
            this.btnContentListDown.Click += new System.EventHandler(this.btnContentListDown_Click);
            // 
            // ContentsListGroupBox
            // 
            this.Controls.Add(this.btnContentAdd);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.btnContentEdit);
            this.Controls.Add(this.btnContentDelete);
            this.Controls.Add(this.btnContentListUp);
            this.Controls.Add(this.btnContentListDown);
            this.Name = "UserControl1";
            this.Size = new System.Drawing.Size(536, 214);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnContentAdd;
        private ContentsGrid grid;
        private System.Windows.Forms.Button btnContentEdit;
        private System.Windows.Forms.Button btnContentDelete;
        private System.Windows.Forms.Button btnContentListUp;
        private System.Windows.Forms.Button btnContentListDown;
    }
}
