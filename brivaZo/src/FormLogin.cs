/*
 * A modal login dialog: the login button stays enabled only while both boxes hold text, and
 * clicking it asks the shared database instance to authenticate the name and password. On success
 * the matching user record is stored in UserData and the dialog closes with Yes. On failure a
 * message from the language instance is shown. The base Load still translates texts from the
 * "FormLogin" section.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalraRia.Windows;

/*---------------------------------------------------------------------------*/
/* FormLogin                                                                 */
/* ログインフォームクラス                                                    */
/*---------------------------------------------------------------------------*/
public class FormLogin : FormBase
{
    public FormLogin()
    {
        // Runs after the base constructor has hooked Load but before Load fires, so position is
        // neither restored nor saved for this dialog.
        _autoBounds = false;

        // This class's own private InitializeComponent; the base one already ran in the base
        // constructor. The Name "FormLogin" set here replaces "FormBase" before Load, and the base
        // Load uses it as its lookup section.
        InitializeComponent();
    }

    /*-----------------------------------------------------------------------*/
    /* FormLogin_Load                                                        */
    /* フォームロード処理                                                    */
    /*-----------------------------------------------------------------------*/
    private void FormLogin_Load(object sender, EventArgs e)
    {
        // Login starts disabled until both fields have text.
        check_control_enabled();
    }

    private void btnLogin_Click(object sender, EventArgs e)
    {
        bool result = _db.Authentication(txtUserName.Text, txtPassword.Text);
        // On failure the dialog stays open with both fields unchanged.
        if (!result)
        {
            ShowMessageBox.ErrorMessage(_lang.GetMessage("LoginError"));
            return;
        }
        // The record is fetched again by the same name text, because Authentication returns only a
        // bool.
        UserData = _db.GetUser(txtUserName.Text);
        // Callers must test for Yes, not OK. Setting DialogResult closes the modal dialog.
        this.DialogResult = DialogResult.Yes;
    }

    /// <summary>
    /// The user who logged in.
    /// </summary>
    public UserData UserData { get; private set; }

    private void btnClose_Click(object sender, EventArgs e)
    {
        // The designer also gives btnClose DialogResult Cancel and makes it CancelButton, so
        // Escape closes the dialog the same way.
        this.DialogResult = DialogResult.Cancel;
    }

    private void txtUserName_TextChanged(object sender, EventArgs e)
    {
        check_control_enabled();
    }

    private void txtPassword_TextChanged(object sender, EventArgs e)
    {
        check_control_enabled();
    }

    /*-----------------------------------------------------------------------*/
    /* check_control_enabled                                                 */
    /* コントロールの使用可否チェック                                        */
    /*-----------------------------------------------------------------------*/
    private void check_control_enabled()
    {
        // Any character, including a space, counts as input. While the button is disabled, Enter
        // does not trigger it as AcceptButton.
        btnLogin.Enabled = txtUserName.Text.Length > 0 && txtPassword.Text.Length > 0;
    }

#region Windows フォーム デザイナで生成されたコード

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label lblUserName;
    private System.Windows.Forms.TextBox txtUserName;
    private System.Windows.Forms.Label lblPassword;
    private System.Windows.Forms.TextBox txtPassword;
    private System.Windows.Forms.Button btnLogin;
    private System.Windows.Forms.Button btnClose;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The Text values set here are defaults. The base Load replaces them with any translation
    /// found under the control's name, and it skips both TextBoxes.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources =
            new System.ComponentModel.ComponentResourceManager(typeof(FormLogin));
        this.lblUserName = new System.Windows.Forms.Label();
        this.txtUserName = new System.Windows.Forms.TextBox();
        this.lblPassword = new System.Windows.Forms.Label();
        this.txtPassword = new System.Windows.Forms.TextBox();
        this.btnLogin = new System.Windows.Forms.Button();
        this.btnClose = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // lblUserName
        this.lblUserName.BackColor = System.Drawing.SystemColors.Control;
        this.lblUserName.Location = new System.Drawing.Point(16, 24);
        this.lblUserName.Name = "lblUserName";
        this.lblUserName.Size = new System.Drawing.Size(88, 32);
        this.lblUserName.TabIndex = 84;
        this.lblUserName.Text = "ユーザ名";
        this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // txtUserName
        this.txtUserName.Location = new System.Drawing.Point(112, 32);
        this.txtUserName.Name = "txtUserName";
        this.txtUserName.Size = new System.Drawing.Size(176, 19);
        this.txtUserName.TabIndex = 0;
        this.txtUserName.TextChanged += new System.EventHandler(this.txtUserName_TextChanged);
        // lblPassword
        this.lblPassword.BackColor = System.Drawing.SystemColors.Control;
        this.lblPassword.Location = new System.Drawing.Point(16, 56);
        this.lblPassword.Name = "lblPassword";
        this.lblPassword.Size = new System.Drawing.Size(88, 32);
        this.lblPassword.TabIndex = 87;
        this.lblPassword.Text = "パスワード";
        this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // txtPassword
        this.txtPassword.Location = new System.Drawing.Point(112, 64);
        this.txtPassword.Name = "txtPassword";
        this.txtPassword.PasswordChar = '*';
        this.txtPassword.Size = new System.Drawing.Size(176, 19);
        this.txtPassword.TabIndex = 1;
        this.txtPassword.TextChanged += new System.EventHandler(this.txtPassword_TextChanged);
        // btnLogin
        this.btnLogin.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.btnLogin.Location = new System.Drawing.Point(80, 104);
        this.btnLogin.Name = "btnLogin";
        this.btnLogin.Size = new System.Drawing.Size(75, 23);
        this.btnLogin.TabIndex = 2;
        this.btnLogin.Text = "ログイン(&L)";
        this.btnLogin.UseVisualStyleBackColor = true;
        this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
        // btnClose
        this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnClose.Location = new System.Drawing.Point(176, 104);
        this.btnClose.Name = "btnClose";
        this.btnClose.Size = new System.Drawing.Size(75, 23);
        this.btnClose.TabIndex = 3;
        this.btnClose.Text = "閉じる(&C)";
        this.btnClose.UseVisualStyleBackColor = true;
        this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
        // FormLogin
        this.AcceptButton = this.btnLogin;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.btnClose;
        this.ClientSize = new System.Drawing.Size(330, 149);
        this.Controls.Add(this.btnLogin);
        this.Controls.Add(this.btnClose);
        this.Controls.Add(this.lblPassword);
        this.Controls.Add(this.txtPassword);
        this.Controls.Add(this.lblUserName);
        this.Controls.Add(this.txtUserName);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "FormLogin";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "ログイン";
        this.Load += new System.EventHandler(this.FormLogin_Load);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
#endregion
}
