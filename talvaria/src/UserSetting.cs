/*
 * Edits user accounts in a form: the grid lists every user, picking a row copies it into the name,
 * password and client inputs, and the buttons add, update or delete through the database object.
 * Each write logs the operation together with its success flag and then reloads the list, which
 * also clears the inputs. The buttons are enabled again after every change of input or selection.
 */
using System;
using System.Windows.Forms;
using ZalraRia.Windows;
using ZalraRia.Windows.Forms;

/// <summary>
/// ユーザーのメンテナンス（一覧、追加、更新、削除）
/// </summary>
public class UserSetting : UserControl
{
    private ProjectDatabase _db = ProjectDatabase.Instance;
    private ProjectLanguage _lang = ProjectLanguage.Instance;

    public UserSetting()
    {
        InitializeComponent();
    }

    private void UserSetting_Load(object sender, EventArgs e)
    {
        // Without a connection the client list and the grid stay empty.
        if (!_db.IsConnect) return;
        // The client choices are filled before the users are listed, because show_user looks up
        // clients among these items.
        cmbClient.Items.Clear();
        foreach (ClientData clientData in _db.GetClientList())
        {
            cmbClient.Items.Add(new ComboItem<long>(clientData.ID, clientData.Name));
        }
        list_users();
    }

    private void list_users()
    {
        // Replacing the grid's data also resets its selection to row 0.
        grid.DataList = _db.GetUserList();
        show_user(null);
    }

    private void show_user(UserData userData)
    {
        txtName.Text = userData == null ? "" : userData.Name;
        txtPassword.Text = userData == null ? "" : userData.Password;
        // If no item has a matching client ID, the selection stays at -1 and Add stays disabled
        // until a client is picked.
        cmbClient.SelectedIndex = -1;
        for (int i = 0; i < cmbClient.Items.Count; i++)
        {
            // With no user, the client of the current connection is preselected.
            if (((ComboItem<long>)cmbClient.Items[i]).Key == (userData == null ? _db.ClientID : userData.ClientID)) cmbClient.SelectedIndex = i;
        }
        check_control_enabled();
    }

    private void check_control_enabled()
    {
        // The name is trimmed before the check but the password is not, so a password made only of
        // spaces counts as entered.
        bool bInput = txtName.Text.Trim() != "" && txtPassword.Text != "" && cmbClient.SelectedIndex >= 0;
        btnAdd.Enabled = bInput;
        // Update needs complete input and a selected row; Delete needs only the selected row.
        btnUpdate.Enabled = bInput && grid.SelectionData != null;
        btnDelete.Enabled = grid.SelectionData != null;
    }

    /// <summary>
    /// 入力からユーザーデータを作る。名前が他のユーザーと重なるときは null
    /// </summary>
    private UserData input_user(long userID)
    {
        UserData userData = new UserData();
        // Add passes 0 as the ID, Update passes the selected user's ID. The ID goes into the name
        // check along with the other fields.
        userData.ID = userID;
        userData.Name = txtName.Text.Trim();
        userData.Password = txtPassword.Text;
        userData.ClientID = ((ComboItem<long>)cmbClient.SelectedItem).Key;
        // Every user saved from this form gets the Administrator grant.
        userData.Grant = UserGrant.Administrator;
        if (_db.IsExistUserName(userData))
        {
            ShowMessageBox.WarningMessage(_lang.GetMessage("UserNameExistWarning"));
            return null;
        }
        return userData;
    }

    private void grid_SelectCell(object sender, SelectCellEventArgs e)
    {
        show_user(grid.SelectionData);
    }

    private void input_Changed(object sender, EventArgs e)
    {
        check_control_enabled();
    }

    private void btnAdd_Click(object sender, EventArgs e)
    {
        // Returns early when the name clashes, so the inputs stay as typed.
        UserData userData = input_user(0);
        if (userData == null) return;
        bool result = _db.InsertUserData(userData);
        // The operation is logged whether or not the insert succeeded.
        _db.InsertOperationLog(_lang.GetOperation("UserInsert"), userData.Name, result);
        if (!result) ShowMessageBox.ErrorMessage(_lang.GetMessage("UserInsertError"));
        list_users();
    }

    private void btnUpdate_Click(object sender, EventArgs e)
    {
        // Reads the selected row without a null check; the button is only enabled while a row is
        // selected.
        UserData userData = input_user(grid.SelectionData.ID);
        if (userData == null) return;
        bool result = _db.UpdateUserData(userData);
        _db.InsertOperationLog(_lang.GetOperation("UserUpdate"), userData.Name, result);
        if (!result) ShowMessageBox.ErrorMessage(_lang.GetMessage("UserUpdateError"));
        list_users();
    }

    private void btnDelete_Click(object sender, EventArgs e)
    {
        // Takes the selected row before the confirmation dialog, which is the row that gets
        // deleted.
        UserData userData = grid.SelectionData;
        if (ShowMessageBox.YesNoMessage(_lang.GetMessage("UserDeleteConfirm")) != DialogResult.Yes) return;
        bool result = _db.DeleteUserData(userData);
        _db.InsertOperationLog(_lang.GetOperation("UserDelete"), userData.Name, result);
        if (!result) ShowMessageBox.ErrorMessage(_lang.GetMessage("UserDeleteError"));
        list_users();
    }

    #region コンポーネント デザイナで生成されたコード

    private UsersGrid grid;
    private Label lblName;
    private TextBox txtName;
    private Label lblPassword;
    private TextBox txtPassword;
    private Label lblClient;
    private ComboBox cmbClient;
    private Button btnAdd;
    private Button btnUpdate;
    private Button btnDelete;

    private void InitializeComponent()
    {
        this.grid = new UsersGrid();
        this.lblName = new System.Windows.Forms.Label();
        this.txtName = new System.Windows.Forms.TextBox();
        this.lblPassword = new System.Windows.Forms.Label();
        this.txtPassword = new System.Windows.Forms.TextBox();
        this.lblClient = new System.Windows.Forms.Label();
        this.cmbClient = new System.Windows.Forms.ComboBox();
        this.btnAdd = new System.Windows.Forms.Button();
        this.btnUpdate = new System.Windows.Forms.Button();
        this.btnDelete = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // grid
        // 
        this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.grid.Location = new System.Drawing.Point(3, 3);
        this.grid.Name = "grid";
        this.grid.Size = new System.Drawing.Size(300, 320);
        this.grid.TabIndex = 0;
        this.grid.SelectCell += new GridBase.SelectCellEventHandler(this.grid_SelectCell);
        // 
        // lblName, txtName
        // 
        this.lblName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.lblName.Location = new System.Drawing.Point(312, 9);
        this.lblName.Name = "lblName";
        this.lblName.Size = new System.Drawing.Size(80, 19);
        this.lblName.Text = "ユーザー名";
        this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.txtName.Location = new System.Drawing.Point(398, 6);
        this.txtName.Name = "txtName";
        this.txtName.Size = new System.Drawing.Size(160, 19);
        this.txtName.TabIndex = 1;
        this.txtName.TextChanged += new System.EventHandler(this.input_Changed);
        // 
        // lblPassword, txtPassword
        // 
        this.lblPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.lblPassword.Location = new System.Drawing.Point(312, 34);
        this.lblPassword.Name = "lblPassword";
        this.lblPassword.Size = new System.Drawing.Size(80, 19);
        this.lblPassword.Text = "パスワード";
        this.txtPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.txtPassword.Location = new System.Drawing.Point(398, 31);
        this.txtPassword.Name = "txtPassword";
        this.txtPassword.PasswordChar = '*';
        this.txtPassword.Size = new System.Drawing.Size(160, 19);
        this.txtPassword.TabIndex = 2;
        this.txtPassword.TextChanged += new System.EventHandler(this.input_Changed);
        // 
        // lblClient, cmbClient
        // 
        this.lblClient.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.lblClient.Location = new System.Drawing.Point(312, 59);
        this.lblClient.Name = "lblClient";
        this.lblClient.Size = new System.Drawing.Size(80, 19);
        this.lblClient.Text = "クライアント";
        this.cmbClient.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.cmbClient.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbClient.Location = new System.Drawing.Point(398, 56);
        this.cmbClient.Name = "cmbClient";
        this.cmbClient.Size = new System.Drawing.Size(160, 20);
        this.cmbClient.TabIndex = 3;
        this.cmbClient.SelectedIndexChanged += new System.EventHandler(this.input_Changed);
        // 
        // btnAdd, btnUpdate, btnDelete
        // 
        this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.btnAdd.Location = new System.Drawing.Point(312, 90);
        this.btnAdd.Name = "btnAdd";
        this.btnAdd.Size = new System.Drawing.Size(80, 25);
        this.btnAdd.TabIndex = 4;
        this.btnAdd.Text = "追加";
        this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
        this.btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.btnUpdate.Location = new System.Drawing.Point(398, 90);
        this.btnUpdate.Name = "btnUpdate";
        this.btnUpdate.Size = new System.Drawing.Size(80, 25);
        this.btnUpdate.TabIndex = 5;
        this.btnUpdate.Text = "更新";
        this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
        this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.btnDelete.Location = new System.Drawing.Point(484, 90);
        this.btnDelete.Name = "btnDelete";
        this.btnDelete.Size = new System.Drawing.Size(80, 25);
        this.btnDelete.TabIndex = 6;
        this.btnDelete.Text = "削除";
        this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
        // 
        // UserSetting
        // 
        this.Controls.Add(this.grid);
        this.Controls.Add(this.lblName);
        this.Controls.Add(this.txtName);
        this.Controls.Add(this.lblPassword);
        this.Controls.Add(this.txtPassword);
        this.Controls.Add(this.lblClient);
        this.Controls.Add(this.cmbClient);
        this.Controls.Add(this.btnAdd);
        this.Controls.Add(this.btnUpdate);
        this.Controls.Add(this.btnDelete);
        this.Name = "UserSetting";
        this.Size = new System.Drawing.Size(568, 326);
        this.Load += new System.EventHandler(this.UserSetting_Load);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion
}
