/*
 * Manages the telops stored through _db, using the same layout as the program list: a grid lists
 * them, and the right panel edits the selected telop's name and its details in telopGroupBox.
 * Selecting a row loads a clone of the telop into the group box. Add and Update build their record
 * from a further clone of the box's data plus the trimmed name. Each write logs its outcome, and
 * on success reloads the grid, clears the selection and raises TelopUpdate.
 */
using System;
using System.Windows.Forms;
using talvaria;
using ZalraRia.Windows;

/// <summary>
/// テロップ一覧フォーム。テロップの登録・更新・削除、テロップの選択、スケジュール表へのドラッグ
/// </summary>
public class FormTelopList : FormBase
{
    private FormListMode _formListMode;
    /// <summary>
    /// Telop of the selected row, or null; it gates Update, Delete and Select and supplies the ID
    /// that Update and Delete use.
    /// </summary>
    private TelopData _telopData;

    /// <summary>テロップが登録・更新・削除された</summary>
    public event EventHandler TelopUpdate;

    public FormTelopList()
        : this(FormListMode.View)
    {
    }

    public FormTelopList(FormListMode formListMode)
    {
        InitializeComponent();

        _formListMode = formListMode;
        // Hidden in View mode, where there is no selection result to return.
        btnSelect.Visible = (formListMode != FormListMode.View);
    }

    /// <summary>選択されたテロップ</summary>
    public TelopData TelopData
    {
        get { return _telopData; }
    }

    private void FormTelopList_Load(object sender, EventArgs e)
    {
        // The group box is loaded before the grid is filled and the first show_telop call runs.
        telopGroupBox.Load();
        list_telops();
    }

    private void FormTelopList_FormClosing(object sender, FormClosingEventArgs e)
    {
        // 表示モードは FormMain が使い回すので閉じずに隠す
        if (_formListMode == FormListMode.View && e.CloseReason == CloseReason.UserClosing)
        {
            // Hiding instead of closing keeps this instance for reuse; closes for other reasons go
            // ahead normally.
            e.Cancel = true;
            Hide();
        }
    }

    private void list_telops()
    {
        grid.DataList = _db.GetTelopList(true);
        show_telop(null);
    }

    private void show_telop(TelopData telopData)
    {
        _telopData = telopData;
        txtName.Text = telopData == null ? "" : telopData.Name;
        // A null selection leaves the group box showing its previous telop; only New loads a fresh
        // TelopData into it.
        if (telopData != null) telopGroupBox.TelopData = (TelopData)telopData.Clone();
        check_control_enabled();
    }

    private void check_control_enabled()
    {
        // Add also needs the group box to report complete input, and its ValueChanged event
        // re-runs this check.
        bool bInput = txtName.Text.Trim() != "" && telopGroupBox.IsInput;
        btnAdd.Enabled = bInput;
        btnUpdate.Enabled = bInput && _telopData != null;
        btnDelete.Enabled = _telopData != null;
        btnSelect.Enabled = _telopData != null;
    }

    private void on_telop_update()
    {
        if (TelopUpdate != null) TelopUpdate(this, EventArgs.Empty);
    }

    private void grid_SelectCell(object sender, SelectCellEventArgs e)
    {
        show_telop(grid.SelectionData);
    }

    private void grid_MouseMove(object sender, MouseEventArgs e)
    {
        // 選択中のテロップをスケジュール表へドラッグする
        if (e.Button == MouseButtons.Left && grid.SelectionData != null)
        {
            // The drag carries the selected TelopData object and returns once the drop finishes.
            grid.DoDragDrop(grid.SelectionData, DragDropEffects.All);
        }
    }

    private void txtName_TextChanged(object sender, EventArgs e)
    {
        check_control_enabled();
    }

    private void telopGroupBox_ValueChanged(object sender, EventArgs e)
    {
        check_control_enabled();
    }

    private void btnNew_Click(object sender, EventArgs e)
    {
        grid.SelectionRow = 0;
        show_telop(null);
        // This runs after show_telop(null), which leaves the box untouched, so the box starts from
        // a blank TelopData.
        telopGroupBox.TelopData = new TelopData();
    }

    private void btnAdd_Click(object sender, EventArgs e)
    {
        // The clone means the inserted object is separate from the one the group box keeps
        // editing.
        TelopData telopData = (TelopData)telopGroupBox.TelopData.Clone();
        telopData.Name = txtName.Text.Trim();
        if (!_db.InsertTelopData(telopData))
        {
            _db.InsertOperationLog(_lang.GetOperation("TelopInsert"), telopData.Name, false);
            ShowMessageBox.ErrorMessage(_lang.GetMessage("TelopInsertError"));
            return;
        }
        _db.InsertOperationLog(_lang.GetOperation("TelopInsert"), telopData.Name);
        list_telops();
        on_telop_update();
    }

    private void btnUpdate_Click(object sender, EventArgs e)
    {
        TelopData telopData = (TelopData)telopGroupBox.TelopData.Clone();
        // ID and ClientID are taken from the selected telop, so the update targets that record
        // whatever identity the box's data carries.
        telopData.ID = _telopData.ID;
        telopData.ClientID = _telopData.ClientID;
        telopData.Name = txtName.Text.Trim();
        if (!_db.UpdateTelopData(telopData))
        {
            _db.InsertOperationLog(_lang.GetOperation("TelopUpdate"), telopData.Name, false);
            ShowMessageBox.ErrorMessage(_lang.GetMessage("TelopUpdateError"));
            return;
        }
        _db.InsertOperationLog(_lang.GetOperation("TelopUpdate"), telopData.Name);
        list_telops();
        on_telop_update();
    }

    private void btnDelete_Click(object sender, EventArgs e)
    {
        if (ShowMessageBox.YesNoMessage(_lang.GetMessage("TelopDeleteConfirm")) != DialogResult.Yes) return;
        // The confirmation comes first, then the delete by ID; failure keeps the selection and
        // logs with a false flag.
        if (!_db.DeleteTelopData(_telopData.ID))
        {
            _db.InsertOperationLog(_lang.GetOperation("TelopDelete"), _telopData.Name, false);
            ShowMessageBox.ErrorMessage(_lang.GetMessage("TelopDeleteError"));
            return;
        }
        _db.InsertOperationLog(_lang.GetOperation("TelopDelete"), _telopData.Name);
        list_telops();
        on_telop_update();
    }

    private void btnSelect_Click(object sender, EventArgs e)
    {
        // Revertible mode yields Choice, and every other mode yields OK.
        _formResult = _formListMode == FormListMode.Revertible ? FormResult.Choice : FormResult.OK;
        Close();
    }

    private void btnClose_Click(object sender, EventArgs e)
    {
        Close();
    }

    #region Windows フォーム デザイナで生成されたコード

    private System.ComponentModel.IContainer components = null;
    private SplitContainer splitContainer;
    private TelopsGrid grid;
    private Label lblName;
    private TextBox txtName;
    private TelopGroupBox telopGroupBox;
    private Button btnNew;
    private Button btnAdd;
    private Button btnUpdate;
    private Button btnDelete;
    private Button btnSelect;
    private Button btnClose;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.splitContainer = new System.Windows.Forms.SplitContainer();
        this.grid = new TelopsGrid();
        this.lblName = new System.Windows.Forms.Label();
        this.txtName = new System.Windows.Forms.TextBox();
        this.telopGroupBox = new TelopGroupBox();
        this.btnNew = new System.Windows.Forms.Button();
        this.btnAdd = new System.Windows.Forms.Button();
        this.btnUpdate = new System.Windows.Forms.Button();
        this.btnDelete = new System.Windows.Forms.Button();
        this.btnSelect = new System.Windows.Forms.Button();
        this.btnClose = new System.Windows.Forms.Button();
        this.splitContainer.Panel1.SuspendLayout();
        this.splitContainer.Panel2.SuspendLayout();
        this.splitContainer.SuspendLayout();
        this.SuspendLayout();
        // 
        // splitContainer
        // 
        this.splitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.splitContainer.Location = new System.Drawing.Point(12, 12);
        this.splitContainer.Name = "splitContainer";
        this.splitContainer.Panel1.Controls.Add(this.grid);
        this.splitContainer.Panel2.Controls.Add(this.lblName);
        this.splitContainer.Panel2.Controls.Add(this.txtName);
        this.splitContainer.Panel2.Controls.Add(this.telopGroupBox);
        this.splitContainer.Panel2.Controls.Add(this.btnNew);
        this.splitContainer.Panel2.Controls.Add(this.btnAdd);
        this.splitContainer.Panel2.Controls.Add(this.btnUpdate);
        this.splitContainer.Panel2.Controls.Add(this.btnDelete);
        this.splitContainer.Size = new System.Drawing.Size(760, 460);
        this.splitContainer.SplitterDistance = 250;
        this.splitContainer.TabIndex = 0;
        // 
        // grid
        // 
        this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
        this.grid.Name = "grid";
        this.grid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
        this.grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
        this.grid.TabIndex = 0;
        this.grid.SelectCell += new GridBase.SelectCellEventHandler(this.grid_SelectCell);
        this.grid.MouseMove += new System.Windows.Forms.MouseEventHandler(this.grid_MouseMove);
        // 
        // lblName
        // 
        this.lblName.AutoSize = true;
        this.lblName.Location = new System.Drawing.Point(3, 9);
        this.lblName.Name = "lblName";
        this.lblName.Text = "テロップ名";
        // 
        // txtName
        // 
        this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.txtName.Location = new System.Drawing.Point(80, 6);
        this.txtName.Name = "txtName";
        this.txtName.Size = new System.Drawing.Size(420, 19);
        this.txtName.TabIndex = 1;
        this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
        // 
        // telopGroupBox
        // 
        this.telopGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.telopGroupBox.Location = new System.Drawing.Point(3, 36);
        this.telopGroupBox.Name = "telopGroupBox";
        this.telopGroupBox.Size = new System.Drawing.Size(500, 384);
        this.telopGroupBox.TabIndex = 3;
        this.telopGroupBox.ValueChanged += new System.EventHandler(this.telopGroupBox_ValueChanged);
        // 
        // btnNew, btnAdd, btnUpdate, btnDelete
        // 
        this.btnNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.btnNew.Location = new System.Drawing.Point(3, 430);
        this.btnNew.Name = "btnNew";
        this.btnNew.Size = new System.Drawing.Size(90, 25);
        this.btnNew.TabIndex = 4;
        this.btnNew.Text = "新規";
        this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
        this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.btnAdd.Location = new System.Drawing.Point(99, 430);
        this.btnAdd.Name = "btnAdd";
        this.btnAdd.Size = new System.Drawing.Size(90, 25);
        this.btnAdd.TabIndex = 5;
        this.btnAdd.Text = "登録";
        this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
        this.btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.btnUpdate.Location = new System.Drawing.Point(195, 430);
        this.btnUpdate.Name = "btnUpdate";
        this.btnUpdate.Size = new System.Drawing.Size(90, 25);
        this.btnUpdate.TabIndex = 6;
        this.btnUpdate.Text = "更新";
        this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
        this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.btnDelete.Location = new System.Drawing.Point(291, 430);
        this.btnDelete.Name = "btnDelete";
        this.btnDelete.Size = new System.Drawing.Size(90, 25);
        this.btnDelete.TabIndex = 7;
        this.btnDelete.Text = "削除";
        this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
        // 
        // btnSelect
        // 
        this.btnSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnSelect.Location = new System.Drawing.Point(586, 483);
        this.btnSelect.Name = "btnSelect";
        this.btnSelect.Size = new System.Drawing.Size(90, 25);
        this.btnSelect.TabIndex = 8;
        this.btnSelect.Text = "選択";
        this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
        // 
        // btnClose
        // 
        this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnClose.Location = new System.Drawing.Point(682, 483);
        this.btnClose.Name = "btnClose";
        this.btnClose.Size = new System.Drawing.Size(90, 25);
        this.btnClose.TabIndex = 9;
        this.btnClose.Text = "閉じる";
        this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
        // 
        // FormTelopList
        // 
        this.ClientSize = new System.Drawing.Size(784, 520);
        this.Controls.Add(this.splitContainer);
        this.Controls.Add(this.btnSelect);
        this.Controls.Add(this.btnClose);
        this.Name = "FormTelopList";
        this.Text = "テロップ一覧";
        this.Load += new System.EventHandler(this.FormTelopList_Load);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormTelopList_FormClosing);
        this.splitContainer.Panel1.ResumeLayout(false);
        this.splitContainer.Panel2.ResumeLayout(false);
        this.splitContainer.Panel2.PerformLayout();
        this.splitContainer.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    #endregion
}
