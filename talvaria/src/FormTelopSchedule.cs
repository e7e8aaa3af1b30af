/*
 * Edits one telop schedule by extending the shared schedule form with an alignment drop-down and a
 * telop picker. The edit-mode constructor wires the buttons and, in add mode, starts from an empty
 * TelopScheduleData. The ID constructor instead loads the record from _db into the shared
 * _scheduleData. Add and update first copy the form into that data and check it with
 * IsUpdateTelopScheduleData. They then write to the database, log the outcome and close only on
 * success.
 */
using System;
using System.Windows.Forms;
using ZalraRia.Windows;
using ZalraRia.Windows.Forms;

public partial class FormTelopSchedule : FormSchedule {
	private Label lblAlignment;
	private ComboBox cmbAlignment;
	#region フォームコンストラクタ

	/// <summary>
	/// フォームのコンストラクタ
	/// </summary>
	public FormTelopSchedule() {
		// Only builds the controls: no button handlers are attached and no schedule data is
		// created.
		InitializeComponent();
	}

	/// <summary>
	/// フォームのコンストラクタ
	/// </summary>
	public FormTelopSchedule(FormEditMode formEditMode)
		: base(formEditMode) {

		InitializeComponent();

		// Handlers are attached here, so only forms built through this or the ID constructor
		// respond to their buttons.
		btnAdd.Click += new EventHandler(btnAdd_Click);
		btnUpdate.Click += new EventHandler(btnUpdate_Click);
		btnDelete.Click += new EventHandler(btnDelete_Click);
		btnProgramList.Click += new EventHandler(btnProgramList_Click);

		// Keeps the detail panel at least 400 pixels so the alignment row stays usable.
		splitContainer.Panel2MinSize = 400;

		// Only add mode creates data here; edit modes rely on the ID constructor to load it.
		_formEditMode = formEditMode;
		switch (_formEditMode) {
			case FormEditMode.AddMode:
				_scheduleData = new TelopScheduleData();
				break;
		}
	}

	/// <summary>
	/// フォームのコンストラクタ
	/// </summary>
	/// <param name="formEditMode">編集モード</param>
	/// <param name="scheduleID">スケジュールID</param>
	public FormTelopSchedule(FormEditMode formEditMode, long scheduleID)
		: this(formEditMode) {
		//スケジュールデータ
		_telopData = _db.GetTelopScheduleData(scheduleID);
	}
	#endregion

	#region プロパティ

	/// <summary>
	/// テロップスケジュールデータ
	/// </summary>
	private TelopScheduleData _telopData {
		// Casts the base form's shared data, so it is null until data is created or loaded.
		get { return (TelopScheduleData)_scheduleData; }
		set { _scheduleData = value; }
	}
	#endregion

	#region プロテクトメソッド
	/// <summary>
	/// フォーム画面の初期化
	/// </summary>
	protected override void form_initialize() {
		// Clearing first keeps repeated initialization from duplicating the alignment entries.
		ZalraRia.Windows.Forms.ComboItem<int>[] comboItems = ProjectUtility.GetTelopAlignment();
		cmbAlignment.Items.Clear();
		cmbAlignment.Items.AddRange(comboItems);

		switch (_formEditMode) {
			case FormEditMode.AddMode:
				try {
					// If the alignment list is empty, index 0 throws and the empty catch leaves
					// nothing selected.
					cmbAlignment.SelectedIndex = 0;
				}
				catch {
				}
				break;

			// The stored Alignment is used directly as a list index; for example, 2 selects the
			// third entry.
			case FormEditMode.EditMode:
			case FormEditMode.EditLockMode:
				//リストボックス選択
				cmbAlignment.SelectedIndex = _telopData.Alignment;
				//プログラムリスト
				txtProgram.Text = _telopData.TelopData.Name;
				break;
		}
		// Runs after the alignment is set; lock mode then disables the drop-down and button states
		// are recomputed.
		base.form_initialize();
		if (_formEditMode == FormEditMode.EditLockMode) {
			cmbAlignment.Enabled = false;
		}
		check_control_enabled();
	}
	#endregion

	#region プライベートイベント
	/// <summary>
	/// プログラムリストボタンを押したイベント
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void btnProgramList_Click(object sender, EventArgs e) {

		//プログラムリストフォーム
		var fProgramList = new FormTelopList(FormListMode.SelectMode);
		fProgramList.ShowDialog();
		// Read after the modal dialog closes; anything but OK leaves the schedule unchanged.
		FormResult fResult = fProgramList.FormResult;
		//OKの時だけ
		if (fResult == FormResult.OK) {
			// Only the ID goes into the schedule; the name is just shown in the text box.
			TelopData telopData = fProgramList.TelopData;
			//プログラムを更新
			_telopData.TelopID = telopData.ID;
			//画面コントロール表示
			txtProgram.Text = telopData.Name;

			check_control_enabled();
		}
	}

	/// <summary>
	/// 追加ボタンイベント
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void btnAdd_Click(object sender, EventArgs e) {
		// Copy the form first so the check and the insert see the current values.
		form_to_scheduledata();

		// A failed check stops here, before any write or log entry.
		if (! _db.IsUpdateTelopScheduleData(_telopData)) {
			ShowMessageBox.ErrorMessage(_lang.GetMessage("TelopScheduleInsertCheckWarning"));
			return;
		}

		//スケジュールデータ追加
		bool is_tran = _db.InsertTelopScheduleData(_telopData);
		//失敗
		if (! is_tran) {
			// Failures are logged with a false flag and the form stays open for another try.
			_db.InsertOperationLog(_lang.GetOperation("TelopScheduleInsert"), _telopData.TelopData.Name, false);
			ShowMessageBox.ErrorMessage(_lang.GetMessage("TelopScheduleInsertError"));
			return;
		}
		//成功
		_db.InsertOperationLog(_lang.GetOperation("TelopScheduleInsert"), _telopData.TelopData.Name);
		ShowMessageBox.InformationMessage(_lang.GetMessage("TelopScheduleInsertComplete"));
		// The dirty flag is cleared only after a successful write.
		_bDirty = false;
		Close();
	}

	/// <summary>
	/// 更新ボタンイベント
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void btnUpdate_Click(object sender, EventArgs e) {
		// Same order as adding: copy, check, write, log, then close.
		form_to_scheduledata();

		if (! _db.IsUpdateTelopScheduleData(_telopData)) {
			ShowMessageBox.ErrorMessage(_lang.GetMessage("TelopScheduleUpdateCheckWarning"));
			return;
		}

		//スケジュールデータ更新
		bool is_tran = _db.UpdateTelopScheduleData(_telopData);
		//失敗
		if (! is_tran) {
			_db.InsertOperationLog(_lang.GetOperation("TelopScheduleUpdate"), _telopData.TelopData.Name, false);
			ShowMessageBox.ErrorMessage(_lang.GetMessage("TelopScheduleUpdateError"));
			return;
		}
		//成功
		_db.InsertOperationLog(_lang.GetOperation("TelopScheduleUpdate"), _telopData.TelopData.Name);
		ShowMessageBox.InformationMessage(_lang.GetMessage("TelopScheduleUpdateComplete"));
		_bDirty = false;
		Close();
	}

	/// <summary>
	/// 削除イベント
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void btnDelete_Click(object sender, EventArgs e) {
		//スケジュールデータ削除
		bool is_tran = _db.DeleteTelopScheduleData(_telopData);
		//失敗
		if (! is_tran) {
			// Deleting skips the validity check and asks for no confirmation.
			_db.InsertOperationLog(_lang.GetOperation("TelopScheduleDelete"), _telopData.TelopData.Name, false);
			ShowMessageBox.ErrorMessage(_lang.GetMessage("TelopScheduleDeleteError"));
			return;
		}
		//成功
		_db.InsertOperationLog(_lang.GetOperation("TelopScheduleDelete"), _telopData.TelopData.Name);
		ShowMessageBox.InformationMessage(_lang.GetMessage("TelopScheduleDeleteComplete"));
		_bDirty = false;
		Close();
	}

	/// <summary>
	/// フォームデータをスケジュールデータに転送
	/// </summary>
	protected void form_to_scheduledata(){
		// Stored as the combo index, so the list order defines the saved value; with nothing
		// selected this is -1.
		_telopData.Alignment = cmbAlignment.SelectedIndex;
		base.form_to_scheduledata();
	}
	#endregion

	private void cmbAlignment_SelectedIndexChanged(object sender, EventArgs e) {
		// Also fires when form_initialize sets the selection in code.
		this._bDirty = true;
	}
}
