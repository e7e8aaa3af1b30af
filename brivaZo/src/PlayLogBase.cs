/*
 * Base search panel for play logs, with client, viewer, name and period fields and a search
 * button. The button calls the virtual search_log_data, which a derived panel overrides to query
 * the log and fill its grid. On load, if the database is connected, the period is set to the last
 * seven days and the client list is filled; choosing a client then rebuilds the viewer list.
 * set_conditions is also used by the log viewer form for its operation history tab.
 */
using System;
using System.Windows.Forms;
using ZalraRia.Windows.Forms;

/// <summary>
/// 再生ログ画面の基底クラス。クライアント、ビューワ（0 = すべて）、名前、期間で検索する
/// </summary>
public class PlayLogBase : UserControl
{
    protected ProjectDatabase _db = ProjectDatabase.Instance;
    protected ProjectLanguage _lang = ProjectLanguage.Instance;
    /// <summary>検索結果のグリッド（派生クラスが設定する）</summary>
    protected GridBase gridBase;

    public PlayLogBase()
    {
        InitializeComponent();
    }

    /// <summary>
    /// 検索条件でログを取得してグリッドに表示する
    /// </summary>
    protected virtual void search_log_data()
    {
    }

    private void PlayLogBase_Load(object sender, EventArgs e)
    {
        // Without a database connection the fields are left unfilled, because set_conditions reads
        // the client list from the database.
        if (!_db.IsConnect) return;
        set_conditions(dtpStartDate, dtpEndDate, cmbClient);
    }

    /// <summary>
    /// 期間を直近1週間にし、クライアントの一覧（0 = すべて）を作る
    /// </summary>
    internal static void set_conditions(DateTimePicker startDate, DateTimePicker endDate, ComboBox client)
    {
        // Both values are midnight of their day, so on the 10th the period shown runs from
        // midnight on the 3rd to midnight on the 10th.
        startDate.Value = DateTime.Today.AddDays(-7);
        endDate.Value = DateTime.Today;
        client.Items.Clear();
        // The first item has key 0 and the localized "All" text; cmbClient_SelectedIndexChanged
        // reads key 0 as "no client filter".
        client.Items.Add(new ComboItem<long>(0, ProjectLanguage.Instance.GetMessage("All")));
        foreach (ClientData clientData in ProjectDatabase.Instance.GetClientList())
        {
            client.Items.Add(new ComboItem<long>(clientData.ID, clientData.Name));
        }
        // Selecting index 0 changes the selection, which raises SelectedIndexChanged; for this
        // panel's own combo box that builds the viewer list.
        client.SelectedIndex = 0;
    }

    /// <summary>
    /// クライアントを変えるとビューワの一覧を作り直す
    /// </summary>
    private void cmbClient_SelectedIndexChanged(object sender, EventArgs e)
    {
        long clientID = ((ComboItem<long>)cmbClient.SelectedItem).Key;
        cmbViewer.Items.Clear();
        cmbViewer.Items.Add(new ComboItem<long>(0, _lang.GetMessage("All")));
        // Key 0 lists every viewer; any other key lists only that client's viewers.
        foreach (ViewerData viewerData in clientID == 0 ? _db.GetViewerList() : _db.GetViewerList(clientID))
        {
            cmbViewer.Items.Add(new ComboItem<long>(viewerData.ID, viewerData.Name));
        }
        // The viewer list always starts again at All (key 0), so changing the client drops a
        // viewer chosen earlier.
        cmbViewer.SelectedIndex = 0;
    }

    private void btnSearch_Click(object sender, EventArgs e)
    {
        // search_log_data does nothing in this class, so a search runs only in a derived panel
        // that overrides it.
        search_log_data();
    }

    #region コンポーネント デザイナで生成されたコード

    protected Button btnSearch;
    protected ComboBox cmbClient;
    protected ComboBox cmbViewer;
    protected TextBox txtName;
    protected Label lblName;
    protected Label lblClient;
    protected Label lblViewer;
    protected Label lblDate;
    protected Label lblFromTo;
    protected DateTimePicker dtpStartDate;
    protected DateTimePicker dtpEndDate;

    private void InitializeComponent()
    {
        this.btnSearch = new System.Windows.Forms.Button();
        this.cmbClient = new System.Windows.Forms.ComboBox();
        this.cmbViewer = new System.Windows.Forms.ComboBox();
        this.txtName = new System.Windows.Forms.TextBox();
        this.lblName = new System.Windows.Forms.Label();
        this.lblClient = new System.Windows.Forms.Label();
        this.lblViewer = new System.Windows.Forms.Label();
        this.lblDate = new System.Windows.Forms.Label();
        this.lblFromTo = new System.Windows.Forms.Label();
        this.dtpStartDate = new System.Windows.Forms.DateTimePicker();
        this.dtpEndDate = new System.Windows.Forms.DateTimePicker();
        this.SuspendLayout();
        // 
        // lblClient, cmbClient
        // 
        this.lblClient.Location = new System.Drawing.Point(8, 11);
        this.lblClient.Name = "lblClient";
        this.lblClient.Size = new System.Drawing.Size(88, 19);
        this.lblClient.Text = "クライアント";
        this.cmbClient.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbClient.Location = new System.Drawing.Point(104, 8);
        this.cmbClient.Name = "cmbClient";
        this.cmbClient.Size = new System.Drawing.Size(200, 20);
        this.cmbClient.TabIndex = 1;
        this.cmbClient.SelectedIndexChanged += new System.EventHandler(this.cmbClient_SelectedIndexChanged);
        // 
        // lblViewer, cmbViewer
        // 
        this.lblViewer.Location = new System.Drawing.Point(8, 39);
        this.lblViewer.Name = "lblViewer";
        this.lblViewer.Size = new System.Drawing.Size(88, 19);
        this.lblViewer.Text = "ビューワ";
        this.cmbViewer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbViewer.Location = new System.Drawing.Point(104, 36);
        this.cmbViewer.Name = "cmbViewer";
        this.cmbViewer.Size = new System.Drawing.Size(200, 20);
        this.cmbViewer.TabIndex = 2;
        // 
        // lblName, txtName
        // 
        this.lblName.Location = new System.Drawing.Point(8, 67);
        this.lblName.Name = "lblName";
        this.lblName.Size = new System.Drawing.Size(88, 19);
        this.lblName.Text = "名前";
        this.txtName.Location = new System.Drawing.Point(104, 64);
        this.txtName.Name = "txtName";
        this.txtName.Size = new System.Drawing.Size(200, 19);
        this.txtName.TabIndex = 3;
        // 
        // lblDate, dtpStartDate, lblFromTo, dtpEndDate
        // 
        this.lblDate.Location = new System.Drawing.Point(8, 95);
        this.lblDate.Name = "lblDate";
        this.lblDate.Size = new System.Drawing.Size(88, 19);
        this.lblDate.Text = "期間";
        this.dtpStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
        this.dtpStartDate.Location = new System.Drawing.Point(104, 92);
        this.dtpStartDate.Name = "dtpStartDate";
        this.dtpStartDate.Size = new System.Drawing.Size(110, 19);
        this.dtpStartDate.TabIndex = 4;
        this.lblFromTo.Location = new System.Drawing.Point(218, 95);
        this.lblFromTo.Name = "lblFromTo";
        this.lblFromTo.Size = new System.Drawing.Size(20, 19);
        this.lblFromTo.Text = "～";
        this.dtpEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
        this.dtpEndDate.Location = new System.Drawing.Point(240, 92);
        this.dtpEndDate.Name = "dtpEndDate";
        this.dtpEndDate.Size = new System.Drawing.Size(110, 19);
        this.dtpEndDate.TabIndex = 5;
        // 
        // btnSearch
        // 
        this.btnSearch.Location = new System.Drawing.Point(432, 112);
        this.btnSearch.Name = "btnSearch";
        this.btnSearch.Size = new System.Drawing.Size(88, 25);
        this.btnSearch.TabIndex = 6;
        this.btnSearch.Text = "検索";
        this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
        // 
        // PlayLogBase
        // 
        this.Controls.Add(this.btnSearch);
        this.Controls.Add(this.cmbClient);
        this.Controls.Add(this.cmbViewer);
        this.Controls.Add(this.txtName);
        this.Controls.Add(this.lblName);
        this.Controls.Add(this.lblClient);
        this.Controls.Add(this.lblViewer);
        this.Controls.Add(this.lblDate);
        this.Controls.Add(this.lblFromTo);
        this.Controls.Add(this.dtpStartDate);
        this.Controls.Add(this.dtpEndDate);
        this.Name = "PlayLogBase";
        this.Size = new System.Drawing.Size(528, 451);
        this.Load += new System.EventHandler(this.PlayLogBase_Load);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion
}
