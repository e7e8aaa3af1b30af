/*
 * A dialog for entering one piece of playback content: a local file, a URL or a named video,
 * together with a play duration. In Add mode it starts from a default duration read from the ini;
 * in Edit mode it loads the controls from the given ContentData. Every input event calls
 * check_control_enabled, which enables only the inputs of the checked radio button. It also
 * enables Add and Update only when the duration is at least 5 seconds and the file or URL passes
 * its check. Add and Update copy the controls into ContentData, set _formResult and close, while
 * Delete only sets the result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using ZalraRia.IO;
using ZalraRia.Windows.Forms;

public class FormProgramContent : FormBase
{
	/// <summary>
	/// 必要なデザイナ変数です。
	/// </summary>
	private System.ComponentModel.IContainer components = null;

	/// <summary>
	/// 使用中のリソースをすべてクリーンアップします。
	/// </summary>
	/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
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
	/// デザイナ サポートに必要なメソッドです。
	/// このメソッドの内容をコード エディタで変更しないでください。
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormProgramContent));
		this.btnUpdate = new System.Windows.Forms.Button();
		this.btnDelete = new System.Windows.Forms.Button();
		this.btnClose = new System.Windows.Forms.Button();
		this.btnAdd = new System.Windows.Forms.Button();
		this.groupBoxContent = new System.Windows.Forms.GroupBox();
		this.chkWebScroll = new System.Windows.Forms.CheckBox();
		this.cmbVideo = new System.Windows.Forms.ComboBox();
		this.radioVideo = new System.Windows.Forms.RadioButton();
		this.radioUrl = new System.Windows.Forms.RadioButton();
		this.radioFile = new System.Windows.Forms.RadioButton();
		this.txtUrl = new System.Windows.Forms.TextBox();
		this.txtFile = new System.Windows.Forms.TextBox();
		this.btnProgramList = new System.Windows.Forms.Button();
		this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
		this.groupBoxPlayTime = new System.Windows.Forms.GroupBox();
		this.lblPlayTime = new System.Windows.Forms.Label();
		this.dtpPlayTime = new System.Windows.Forms.DateTimePicker();
		this.groupBoxContent.SuspendLayout();
		this.groupBoxPlayTime.SuspendLayout();
		this.SuspendLayout();
		// 
		// btnUpdate
		// 
		this.btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.btnUpdate.Location = new System.Drawing.Point(147, 248);
		this.btnUpdate.Name = "btnUpdate";
		this.btnUpdate.Size = new System.Drawing.Size(75, 23);
		this.btnUpdate.TabIndex = 8;
		this.btnUpdate.Text = "更新(&U)";
		this.btnUpdate.UseVisualStyleBackColor = true;
		this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
		// 
		// btnDelete
		// 
		this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.btnDelete.Location = new System.Drawing.Point(243, 248);
		this.btnDelete.Name = "btnDelete";
		this.btnDelete.Size = new System.Drawing.Size(75, 23);
		this.btnDelete.TabIndex = 9;
		this.btnDelete.Text = "削除(&D)";
		this.btnDelete.UseVisualStyleBackColor = true;
		this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
		// 
		// btnClose
		// 
		this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.btnClose.Location = new System.Drawing.Point(339, 248);
		this.btnClose.Name = "btnClose";
		this.btnClose.Size = new System.Drawing.Size(75, 23);
		this.btnClose.TabIndex = 10;
		this.btnClose.Text = "閉じる(&C)";
		this.btnClose.UseVisualStyleBackColor = true;
		this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
		// 
		// btnAdd
		// 
		this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.btnAdd.Location = new System.Drawing.Point(243, 248);
		this.btnAdd.Name = "btnAdd";
		this.btnAdd.Size = new System.Drawing.Size(75, 23);
		this.btnAdd.TabIndex = 3;
		this.btnAdd.Text = "追加(&A)";
		this.btnAdd.UseVisualStyleBackColor = true;
		this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
		// 
		// groupBoxContent
		// 
		this.groupBoxContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
					| System.Windows.Forms.AnchorStyles.Left)
					| System.Windows.Forms.AnchorStyles.Right)));
		this.groupBoxContent.Controls.Add(this.chkWebScroll);
		this.groupBoxContent.Controls.Add(this.cmbVideo);
		this.groupBoxContent.Controls.Add(this.radioVideo);
		this.groupBoxContent.Controls.Add(this.radioUrl);
		this.groupBoxContent.Controls.Add(this.radioFile);
		this.groupBoxContent.Controls.Add(this.txtUrl);
		this.groupBoxContent.Controls.Add(this.txtFile);
		this.groupBoxContent.Controls.Add(this.btnProgramList);
		this.groupBoxContent.Location = new System.Drawing.Point(3, 12);
		this.groupBoxContent.Name = "groupBoxContent";
		this.groupBoxContent.Size = new System.Drawing.Size(424, 140);
		this.groupBoxContent.TabIndex = 0;
		this.groupBoxContent.TabStop = false;
		this.groupBoxContent.Text = "再生コンテンツ";
		// 
		// chkWebScroll
		// 
		this.chkWebScroll.AutoSize = true;
		this.chkWebScroll.Location = new System.Drawing.Point(104, 80);
		this.chkWebScroll.Name = "chkWebScroll";
		this.chkWebScroll.Size = new System.Drawing.Size(88, 16);
		this.chkWebScroll.TabIndex = 7;
		this.chkWebScroll.Text = "スクロールあり";
		this.chkWebScroll.UseVisualStyleBackColor = true;
		// 
		// cmbVideo
		// 
		this.cmbVideo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cmbVideo.FormattingEnabled = true;
		this.cmbVideo.Location = new System.Drawing.Point(104, 114);
		this.cmbVideo.Name = "cmbVideo";
		this.cmbVideo.Size = new System.Drawing.Size(121, 20);
		this.cmbVideo.TabIndex = 6;
		this.cmbVideo.SelectedIndexChanged += new System.EventHandler(this.cmbVideo_SelectedIndexChanged);
		// 
		// radioVideo
		// 
		this.radioVideo.Location = new System.Drawing.Point(16, 112);
		this.radioVideo.Name = "radioVideo";
		this.radioVideo.Size = new System.Drawing.Size(80, 24);
		this.radioVideo.TabIndex = 5;
		this.radioVideo.TabStop = true;
		this.radioVideo.Text = "VIDEO";
		this.radioVideo.UseVisualStyleBackColor = true;
		this.radioVideo.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
		// 
		// radioUrl
		// 
		this.radioUrl.Location = new System.Drawing.Point(16, 64);
		this.radioUrl.Name = "radioUrl";
		this.radioUrl.Size = new System.Drawing.Size(80, 24);
		this.radioUrl.TabIndex = 3;
		this.radioUrl.TabStop = true;
		this.radioUrl.Text = "URL";
		this.radioUrl.UseVisualStyleBackColor = true;
		this.radioUrl.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
		// 
		// radioFile
		// 
		this.radioFile.Checked = true;
		this.radioFile.Location = new System.Drawing.Point(16, 24);
		this.radioFile.Name = "radioFile";
		this.radioFile.Size = new System.Drawing.Size(80, 24);
		this.radioFile.TabIndex = 0;
		this.radioFile.TabStop = true;
		this.radioFile.Text = "ファイル";
		this.radioFile.UseVisualStyleBackColor = true;
		this.radioFile.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
		// 
		// txtUrl
		// 
		this.txtUrl.AllowDrop = true;
		this.txtUrl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
		this.txtUrl.Location = new System.Drawing.Point(104, 58);
		this.txtUrl.Name = "txtUrl";
		this.txtUrl.Size = new System.Drawing.Size(310, 19);
		this.txtUrl.TabIndex = 4;
		this.txtUrl.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtUrl_DragDrop);
		this.txtUrl.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtUrl_DragEnter);
		this.txtUrl.TextChanged += new System.EventHandler(this.txtUrl_TextChanged);
		// 
		// txtFile
		// 
		this.txtFile.AllowDrop = true;
		this.txtFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
		this.txtFile.Location = new System.Drawing.Point(104, 26);
		this.txtFile.Name = "txtFile";
		this.txtFile.Size = new System.Drawing.Size(285, 19);
		this.txtFile.TabIndex = 1;
		this.txtFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtFile_DragDrop);
		this.txtFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtFile_DragEnter);
		this.txtFile.TextChanged += new System.EventHandler(this.txtFile_TextChanged);
		// 
		// btnProgramList
		// 
		this.btnProgramList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.btnProgramList.Location = new System.Drawing.Point(389, 25);
		this.btnProgramList.Name = "btnProgramList";
		this.btnProgramList.Size = new System.Drawing.Size(24, 21);
		this.btnProgramList.TabIndex = 2;
		this.btnProgramList.Text = "...";
		this.btnProgramList.UseVisualStyleBackColor = true;
		this.btnProgramList.Click += new System.EventHandler(this.btnProgramList_Click);
		// 
		// groupBoxPlayTime
		// 
		this.groupBoxPlayTime.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
					| System.Windows.Forms.AnchorStyles.Left)
					| System.Windows.Forms.AnchorStyles.Right)));
		this.groupBoxPlayTime.Controls.Add(this.lblPlayTime);
		this.groupBoxPlayTime.Controls.Add(this.dtpPlayTime);
		this.groupBoxPlayTime.Location = new System.Drawing.Point(3, 160);
		this.groupBoxPlayTime.Name = "groupBoxPlayTime";
		this.groupBoxPlayTime.Size = new System.Drawing.Size(424, 64);
		this.groupBoxPlayTime.TabIndex = 1;
		this.groupBoxPlayTime.TabStop = false;
		this.groupBoxPlayTime.Text = "再生時間";
		// 
		// lblPlayTime
		// 
		this.lblPlayTime.BackColor = System.Drawing.SystemColors.Control;
		this.lblPlayTime.Location = new System.Drawing.Point(16, 24);
		this.lblPlayTime.Name = "lblPlayTime";
		this.lblPlayTime.Size = new System.Drawing.Size(80, 24);
		this.lblPlayTime.TabIndex = 123;
		this.lblPlayTime.Text = "再生時間";
		this.lblPlayTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// 
		// dtpPlayTime
		// 
		this.dtpPlayTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
		this.dtpPlayTime.Location = new System.Drawing.Point(104, 27);
		this.dtpPlayTime.Name = "dtpPlayTime";
		this.dtpPlayTime.ShowUpDown = true;
		this.dtpPlayTime.Size = new System.Drawing.Size(104, 19);
		this.dtpPlayTime.TabIndex = 7;
		this.dtpPlayTime.Value = new System.DateTime(2007, 10, 22, 0, 10, 0, 0);
		this.dtpPlayTime.ValueChanged += new System.EventHandler(this.dtpPlayTime_ValueChanged);
		// 
		// FormProgramContent
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(432, 282);
		this.Controls.Add(this.btnUpdate);
		this.Controls.Add(this.groupBoxPlayTime);
		this.Controls.Add(this.btnDelete);
		this.Controls.Add(this.btnClose);
		this.Controls.Add(this.groupBoxContent);
		this.Controls.Add(this.btnAdd);
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.MaximumSize = new System.Drawing.Size(5000, 316);
		this.MinimumSize = new System.Drawing.Size(440, 316);
		this.Name = "FormProgramContent";
		this.Padding = new System.Windows.Forms.Padding(3, 12, 3, 3);
		this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
		this.Text = "コンテンツ登録/編集";
		this.Load += new System.EventHandler(this.FormProgramContent_Load);
		this.groupBoxContent.ResumeLayout(false);
		this.groupBoxContent.PerformLayout();
		this.groupBoxPlayTime.ResumeLayout(false);
		this.ResumeLayout(false);

	}

	#endregion

	private System.Windows.Forms.Button btnUpdate;
	private System.Windows.Forms.Button btnDelete;
	private System.Windows.Forms.Button btnClose;
	private System.Windows.Forms.GroupBox groupBoxContent;
	private System.Windows.Forms.ComboBox cmbVideo;
	private System.Windows.Forms.RadioButton radioVideo;
	private System.Windows.Forms.RadioButton radioUrl;
	private System.Windows.Forms.RadioButton radioFile;
	private System.Windows.Forms.TextBox txtUrl;
	private System.Windows.Forms.TextBox txtFile;
	private System.Windows.Forms.Button btnProgramList;
	private System.Windows.Forms.Button btnAdd;
	private System.Windows.Forms.OpenFileDialog openFileDialog;
	private System.Windows.Forms.GroupBox groupBoxPlayTime;
	private System.Windows.Forms.DateTimePicker dtpPlayTime;
	private System.Windows.Forms.Label lblPlayTime;
	private System.Windows.Forms.CheckBox chkWebScroll;

	/// <summary>
	/// Decides which buttons are hidden in form_initialize and how txtFile_TextChanged tracks file
	/// changes.
	/// </summary>
	FormEditMode _formEditMode;
	/// <summary>
	/// True when the File choice needs a new path: form_to_contentdata then rewrites Data and
	/// UploadFlag, and check_control_enabled requires the file to exist.
	/// </summary>
	bool _bEditFile;

	/// <summary>
	/// Replaced by the caller's object in the two-argument constructor; otherwise a fresh instance
	/// that Add fills in.
	/// </summary>
	ContentData _contentData = new ContentData();

	public FormProgramContent()
	{
	}

	public FormProgramContent(FormEditMode formEditMode)
	{
		InitializeComponent();

		_formEditMode = formEditMode;
		// openFileDialog only exists after InitializeComponent, so the filter can only be set
		// after that call.
		openFileDialog.Filter = ProjectUtility.GetFileFilter();
	}

	/// <summary>
	/// The given ContentData is edited in place rather than copied.
	/// </summary>
	public FormProgramContent(FormEditMode formEditMode, ContentData contentData)
		: this(formEditMode)
	{
		// The base constructor has already built the controls, but they are filled from this
		// object only later, in Load.
		_contentData = contentData;
	}

	/// <summary>
	/// Returns the same object that was passed in or created, so after Add or Update it holds the
	/// values from the form.
	/// </summary>
	public ContentData ContentData
	{
		get { return _contentData; }
	}

	private void FormProgramContent_Load(object sender, EventArgs e)
	{
		// The controls are filled before the enable rules run, because those rules read the radio
		// buttons and picker.
		form_initialize();

		check_control_enabled();
	}

	private void form_initialize()
	{
		ComboItem<int>[] videoNameList = ProjectUtility.GetVideoName();
		cmbVideo.Items.Clear();
		cmbVideo.Items.AddRange(videoNameList);
		
		// With an empty list nothing is selected, and a Video save then stores cmbVideo.Text as it
		// stands.
		if (cmbVideo.Items.Count > 0)
			cmbVideo.SelectedIndex = 0;

		switch (_formEditMode)
		{
			case FormEditMode.Add:
				btnUpdate.Visible = false;
				btnDelete.Visible = false;

				// A new item has no stored file, so choosing File always requires a path to an
				// existing file.
				_bEditFile = true;

				// Seconds go through a TimeSpan so that, for example, 90 becomes 00:01:30 on the
				// picker; any days part is dropped.
				int playSeconds = ((IniAccess)_ini).GetInt("DEFAULT", "ContentPlaySeconds", 60);
				TimeSpan ts = new TimeSpan(0, 0, playSeconds);
				// The date part is arbitrary because only TimeOfDay is read back; the default of
				// 60 shows as 00:01:00.
				dtpPlayTime.Value = new DateTime(2000, 1, 1, ts.Hours, ts.Minutes, ts.Seconds);
				break;

			case FormEditMode.Edit:
				btnAdd.Visible = false;

				// An item that is not a file has no file to keep, so choosing File asks for one.
				_bEditFile = (_contentData.ContentKindID != ContentKind.JpegGif);

				// Any other kind leaves File checked, as set in the designer, with an empty path.
				switch (_contentData.ContentKindID)
				{
					case ContentKind.JpegGif://FILE
						radioFile.Checked = true;
						// File items keep the upload name in Data[0] and the local path in
						// Data[1]; the text box shows the path.
						txtFile.Text = _contentData.Data[1];
						break;

					case ContentKind.Url://URL
						radioUrl.Checked = true;
						txtUrl.Text = _contentData.Data[0];
						// Web scrolling is stored as the string "1" or "0" in Data[1]; any other
						// value loads as unchecked.
						chkWebScroll.Checked = (_contentData.Data[1] == "1");
						break;

					case ContentKind.Video://VIDEO
						radioVideo.Checked = true;
						// The stored video name is matched exactly against the list; when it is
						// absent the first entry stays selected.
						int index = cmbVideo.FindStringExact(_contentData.Data[0]);
						if (index >= 0)
							cmbVideo.SelectedIndex = index;
						break;
				}
				// The picker shows only the time part of PlayDateTime, and only that part is read
				// back when checking the duration.
				dtpPlayTime.Value = _contentData.PlayDateTime;
				break;
		}
	}

	private void btnClose_Click(object sender, EventArgs e)
	{
		Close();
	}
	
	private void btnProgramList_Click(object sender, EventArgs e)
	{
		DialogResult dr = openFileDialog.ShowDialog();

		if (dr != DialogResult.OK)
			return;

		// Setting Text raises txtFile_TextChanged, which recomputes _bEditFile and the button
		// states.
		txtFile.Text = openFileDialog.FileName;
	}

	private void btnAdd_Click(object sender, EventArgs e)
	{
		// Only Add and Update write to ContentData, so closing with Close or Delete leaves the
		// caller's object as it was loaded.
		form_to_contentdata();

		// The result is set before Close so the caller can read it together with ContentData.
		_formResult = FormResult.Add;
		Close();
	}

	private void btnUpdate_Click(object sender, EventArgs e)
	{
		form_to_contentdata();

		_formResult = FormResult.Update;
		Close();
	}

	private void form_to_contentdata()
	{
		// The checks are independent ifs, but the radio buttons share one container, so only one
		// applies.
		if (radioFile.Checked == true)
		{
			_contentData.ContentKindID = ContentKind.JpegGif;

			// When the file was not changed, Data and UploadFlag keep their loaded values, so an
			// unchanged file is not uploaded again.
			if (_bEditFile == true)
			{
				_contentData.UploadFlag = true;
				_contentData.Data[0] = ProjectUtility.GetUploadContentFileName(txtFile.Text);
				_contentData.Data[1] = txtFile.Text;
			}
		}
		if (radioUrl.Checked == true)
		{
			_contentData.ContentKindID = ContentKind.Url;
			_contentData.Data[0] = txtUrl.Text;
			_contentData.Data[1] = (chkWebScroll.Checked == true) ? "1" : "0";
		}
		if (radioVideo.Checked == true)
		{
			_contentData.ContentKindID = ContentKind.Video;
			// The text of the selected item is stored, which is what FindStringExact matches on
			// when the item is edited again.
			_contentData.Data[0] = cmbVideo.Text;
		}
		// The full picker value is stored, including its date part.
		_contentData.PlayDateTime = dtpPlayTime.Value;
	}

	private void btnDelete_Click(object sender, EventArgs e)
	{
		// No call to form_to_contentdata, so ContentData still holds the loaded values for the
		// caller to identify the item.
		_formResult = FormResult.Delete;
		Close();
	}

	private void txtFile_TextChanged(object sender, EventArgs e)
	{
		switch (_formEditMode)
		{
			case FormEditMode.Add:
				// A new item has no stored path to compare against, so any edit keeps the flag
				// set.
				_bEditFile = true;
				break;
			// In Edit mode the file counts as changed only when the text differs from the stored
			// path in Data[1]; typing the same path back clears the flag again.
			case FormEditMode.Edit:
				if (_contentData.ContentKindID == ContentKind.JpegGif)
					_bEditFile = (_contentData.Data[1] != txtFile.Text);
				else
					_bEditFile = true;
				break;
		}

		check_control_enabled();
	}

	private void check_control_enabled()
	{
		// Inputs of the unchecked choices keep their text but are disabled and ignored when
		// saving.
		txtFile.Enabled = radioFile.Checked;
		btnProgramList.Enabled = radioFile.Checked;

		txtUrl.Enabled = radioUrl.Checked;
		chkWebScroll.Enabled = radioUrl.Checked;

		cmbVideo.Enabled = radioVideo.Checked;

		// The play time is read only from the picker's time of day, so durations of a day or more
		// cannot be entered, and anything under 5 seconds keeps Add and Update disabled.
		TimeSpan ts = new TimeSpan(dtpPlayTime.Value.TimeOfDay.Ticks);
		// For example, 00:00:04 gives 4 seconds and disables the buttons, while 00:00:05 enables
		// them.
		bool bEnabled = (5d <= ts.TotalSeconds);

		if (bEnabled == true)
		{
			// An unchanged file in Edit mode skips the existence check, so an item whose source
			// file is gone can still be updated without re-selecting it.
			if ((radioFile.Checked == true) && (_bEditFile == true))
				bEnabled = System.IO.File.Exists(txtFile.Text);
			// Video has no check beyond the duration; for a URL this result replaces the
			// time-based one.
			if (radioUrl.Checked == true)
				bEnabled = ProjectUtility.IsUrl(txtUrl.Text);
		}

		// Both buttons get the same state, because form_initialize hides whichever one the mode
		// does not use.
		btnAdd.Enabled = bEnabled;
		btnUpdate.Enabled = bEnabled;
		// Delete is offered only when editing an existing item.
		btnDelete.Enabled = (_formEditMode == FormEditMode.Edit);
	}

	private void txtUrl_TextChanged(object sender, EventArgs e)
	{
		check_control_enabled();
	}

	/// <summary>
	/// Fires for the button being cleared and again for the one being checked; the second call sees
	/// the final state.
	/// </summary>
	private void radio_CheckedChanged(object sender, EventArgs e)
	{
		check_control_enabled();
	}

	private void cmbVideo_SelectedIndexChanged(object sender, EventArgs e)
	{
		check_control_enabled();
	}

	private void dtpPlayTime_ValueChanged(object sender, EventArgs e)
	{
		check_control_enabled();
	}

	private void txtFile_DragEnter(object sender, DragEventArgs e)
	{
		e.Effect = DragDropEffects.None;

		if (e.Data.GetDataPresent(DataFormats.FileDrop) == false)
			return;

		// The FileDrop data is a string array of paths.
		string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
		// Only a single dropped file with an accepted extension is allowed; anything else leaves
		// the effect at None so the drop is refused.
		if (files.Length != 1)
			return;

		if (ProjectUtility.ContainsContentsFileExtension(files[0]) == false)
			return;

		e.Effect = DragDropEffects.All;
	}

	private void txtFile_DragDrop(object sender, DragEventArgs e)
	{
		// DragDrop fires only after DragEnter accepted the data, so files holds exactly one entry
		// here.
		string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);

		// Setting Text raises txtFile_TextChanged, so the flag and buttons update as if the path
		// had been typed.
		txtFile.Text = files[0];
	}

	private void txtUrl_DragEnter(object sender, DragEventArgs e)
	{
		e.Effect = DragDropEffects.None;

		if (e.Data.GetDataPresent(DataFormats.StringFormat) == false)
			return;

		string text = (string)e.Data.GetData(DataFormats.StringFormat);
		// The dropped text must pass the same URL check that enables the buttons.
		if (ProjectUtility.IsUrl(text) == false)
			return;

		e.Effect = DragDropEffects.All;
	}

	private void txtUrl_DragDrop(object sender, DragEventArgs e)
	{
		string text = (string)e.Data.GetData(DataFormats.StringFormat);

		// Setting Text raises txtUrl_TextChanged, which re-runs the URL check for the buttons.
		txtUrl.Text = text;
	}
}
