/*
 * Window with three tabs: program play logs and content play logs, each a search panel of its own,
 * and an operation history tab whose client, period and search controls sit directly on this form.
 * On load it sets the period and the client list through PlayLogBase.set_conditions. The search
 * button then queries the operation log for the chosen client and dates and puts the result in the
 * grid.
 */
using System;
using System.Windows.Forms;
using ZalraRia.Windows.Forms;

/// <summary>
/// ログビューワ。番組再生ログ、コンテンツ再生ログ、操作履歴を検索して表示する
/// </summary>
public class FormLogViewer : FormBase
{
    public FormLogViewer()
    {
        InitializeComponent();
    }

    private void FormLogViewer_Load(object sender, EventArgs e)
    {
        PlayLogBase.set_conditions(dtpStartDate, dtpEndDate, cmbClient);
    }

    /// <summary>
    /// 操作履歴を検索する
    /// </summary>
    private void btnSearch_Click(object sender, EventArgs e)
    {
        // The cast relies on set_conditions having filled the list with ComboItem<long> entries
        // and selected one; key 0 is the All entry.
        long clientID = ((ComboItem<long>)cmbClient.SelectedItem).Key;
        // The pickers' full Value, including its time part, goes to the query as the start and end
        // of the period.
        grid.DataList = _db.GetOperationLog(clientID, dtpStartDate.Value, dtpEndDate.Value);
    }

    private void btnClose_Click(object sender, EventArgs e)
    {
        Close();
    }

    #region Windows フォーム デザイナで生成されたコード

    private TabControl tabControl;
    private TabPage tabPageProgram;
    private TabPage tabPageContent;
    private TabPage tabPageOperation;
    private ProgramPlayLog programPlayLog;
    private ContentPlayLog contentPlayLog;
    private Label lblClient;
    private ComboBox cmbClient;
    private Label lblDate;
    private DateTimePicker dtpStartDate;
    private Label lblFromTo;
    private DateTimePicker dtpEndDate;
    private Button btnSearch;
    private OperationLogGrid grid;
    private Button btnClose;

    private void InitializeComponent()
    {
        this.tabControl = new System.Windows.Forms.TabControl();
        this.tabPageProgram = new System.Windows.Forms.TabPage();
        this.tabPageContent = new System.Windows.Forms.TabPage();
        this.tabPageOperation = new System.Windows.Forms.TabPage();
        this.programPlayLog = new ProgramPlayLog();
        this.contentPlayLog = new ContentPlayLog();
        this.lblClient = new System.Windows.Forms.Label();
        this.cmbClient = new System.Windows.Forms.ComboBox();
        this.lblDate = new System.Windows.Forms.Label();
        this.dtpStartDate = new System.Windows.Forms.DateTimePicker();
        this.lblFromTo = new System.Windows.Forms.Label();
        this.dtpEndDate = new System.Windows.Forms.DateTimePicker();
        this.btnSearch = new System.Windows.Forms.Button();
        this.grid = new OperationLogGrid();
        this.btnClose = new System.Windows.Forms.Button();
        this.tabControl.SuspendLayout();
        this.tabPageProgram.SuspendLayout();
        this.tabPageContent.SuspendLayout();
        this.tabPageOperation.SuspendLayout();
        this.SuspendLayout();
        // 
        // tabControl
        // 
        this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.tabControl.Controls.Add(this.tabPageProgram);
        this.tabControl.Controls.Add(this.tabPageContent);
        this.tabControl.Controls.Add(this.tabPageOperation);
        this.tabControl.Location = new System.Drawing.Point(12, 12);
        this.tabControl.Name = "tabControl";
        this.tabControl.SelectedIndex = 0;
        this.tabControl.Size = new System.Drawing.Size(544, 480);
        this.tabControl.TabIndex = 0;
        // 
        // tabPageProgram
        // 
        this.tabPageProgram.Controls.Add(this.programPlayLog);
        this.tabPageProgram.Name = "tabPageProgram";
        this.tabPageProgram.Text = "番組再生ログ";
        this.programPlayLog.Dock = System.Windows.Forms.DockStyle.Fill;
        this.programPlayLog.Name = "programPlayLog";
        // 
        // tabPageContent
        // 
        this.tabPageContent.Controls.Add(this.contentPlayLog);
        this.tabPageContent.Name = "tabPageContent";
        this.tabPageContent.Text = "コンテンツ再生ログ";
        this.contentPlayLog.Dock = System.Windows.Forms.DockStyle.Fill;
        this.contentPlayLog.Name = "contentPlayLog";
        // 
        // tabPageOperation
        // 
        this.tabPageOperation.Controls.Add(this.lblClient);
        this.tabPageOperation.Controls.Add(this.cmbClient);
        this.tabPageOperation.Controls.Add(this.lblDate);
        this.tabPageOperation.Controls.Add(this.dtpStartDate);
        this.tabPageOperation.Controls.Add(this.lblFromTo);
        this.tabPageOperation.Controls.Add(this.dtpEndDate);
        this.tabPageOperation.Controls.Add(this.btnSearch);
        this.tabPageOperation.Controls.Add(this.grid);
        this.tabPageOperation.Name = "tabPageOperation";
        this.tabPageOperation.Text = "操作履歴";
        this.lblClient.Location = new System.Drawing.Point(8, 11);
        this.lblClient.Name = "lblClient";
        this.lblClient.Size = new System.Drawing.Size(88, 19);
        this.lblClient.Text = "クライアント";
        this.cmbClient.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbClient.Location = new System.Drawing.Point(104, 8);
        this.cmbClient.Name = "cmbClient";
        this.cmbClient.Size = new System.Drawing.Size(200, 20);
        this.cmbClient.TabIndex = 1;
        this.lblDate.Location = new System.Drawing.Point(8, 39);
        this.lblDate.Name = "lblDate";
        this.lblDate.Size = new System.Drawing.Size(88, 19);
        this.lblDate.Text = "期間";
        this.dtpStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
        this.dtpStartDate.Location = new System.Drawing.Point(104, 36);
        this.dtpStartDate.Name = "dtpStartDate";
        this.dtpStartDate.Size = new System.Drawing.Size(110, 19);
        this.dtpStartDate.TabIndex = 2;
        this.lblFromTo.Location = new System.Drawing.Point(218, 39);
        this.lblFromTo.Name = "lblFromTo";
        this.lblFromTo.Size = new System.Drawing.Size(20, 19);
        this.lblFromTo.Text = "～";
        this.dtpEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
        this.dtpEndDate.Location = new System.Drawing.Point(240, 36);
        this.dtpEndDate.Name = "dtpEndDate";
        this.dtpEndDate.Size = new System.Drawing.Size(110, 19);
        this.dtpEndDate.TabIndex = 3;
        this.btnSearch.Location = new System.Drawing.Point(432, 60);
        this.btnSearch.Name = "btnSearch";
        this.btnSearch.Size = new System.Drawing.Size(88, 25);
        this.btnSearch.TabIndex = 4;
        this.btnSearch.Text = "検索";
        this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
        this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.grid.BackColor = System.Drawing.Color.White;
        this.grid.Location = new System.Drawing.Point(8, 92);
        this.grid.Name = "grid";
        this.grid.Size = new System.Drawing.Size(512, 348);
        this.grid.TabIndex = 5;
        // 
        // btnClose
        // 
        this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnClose.Location = new System.Drawing.Point(466, 498);
        this.btnClose.Name = "btnClose";
        this.btnClose.Size = new System.Drawing.Size(90, 25);
        this.btnClose.TabIndex = 1;
        this.btnClose.Text = "閉じる";
        this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
        // 
        // FormLogViewer
        // 
        this.ClientSize = new System.Drawing.Size(568, 535);
        this.Controls.Add(this.tabControl);
        this.Controls.Add(this.btnClose);
        this.Name = "FormLogViewer";
        this.Text = "ログビューワ";
        this.Load += new System.EventHandler(this.FormLogViewer_Load);
        this.tabPageProgram.ResumeLayout(false);
        this.tabPageContent.ResumeLayout(false);
        this.tabPageOperation.ResumeLayout(false);
        this.tabControl.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    #endregion
}
