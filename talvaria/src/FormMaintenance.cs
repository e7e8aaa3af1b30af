/*
 * Shows the maintenance form with its settings tabs; the close button simply closes it.
 */
using System;
using System.Windows.Forms;

/// <summary>
/// システムメンテナンスフォーム
/// </summary>
public partial class FormMaintenance : FormBase {

	#region フォームコンストラクタ

	#endregion
	public FormMaintenance() {
		InitializeComponent();
	}

	private void btnClose_Click(object sender, EventArgs e) {
		this.Close();
	}
}
