/*
 * Hosts a content grid alongside Add, Edit, Delete, Up and Down buttons, and keeps the grid's list
 * of ContentData in step with what the user does. New entries come either from the add dialog or
 * from files dropped onto the grid, and addContents gives each one an Order one past the last row.
 * Edits, removals and reorders raise ListChanged. Button enabled states are recomputed from the
 * grid's selection whenever the selection changes and after most edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace talvaria
{
    public partial class ContentsListGroupBox : GroupBox
    {
        public ContentsListGroupBox()
        {
            InitializeComponent();
        }

        public void Initialize()
        {
            grid.Initialize();
            check_control_enabled();
        }

		/// <summary>
		/// コンテンツリストを設定する
		/// (デザイン時非表示)
		/// </summary>
		[Browsable(false), 
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<ContentData> ContentsList
		{
			get
			{
				return grid.DataList;
			}
			set
			{
				// Replacing the list does not raise ListChanged. Button states are refreshed
				// because the selection may now point at a different row.
				grid.DataList = value;
                check_control_enabled();
			}
		}

        private void btnContentAdd_Click(object sender, EventArgs e)
        {
            FormProgramContent form = new FormProgramContent(FormEditMode.Add);
            form.ShowDialog();
            // The result stays readable after the dialog's window is released.
            form.Dispose();

            // Any result other than OK, such as closing the dialog, leaves the list unchanged.
            if (form.FormResult != FormResult.OK)
            {
                return;
            }

            ContentData data = form.ContentData;

            addContents(data);
        }

        private void btnContentEdit_Click(object sender, EventArgs e)
        {
            view_edit_form();
        }

        private void grid_CellButtonClick(object sender, SelectCellEventArgs e)
        {
            ContentData data = grid.SelectionData;
            ProjectDatabase db = ProjectDatabase.Instance;

            // Any exception, for example from Process.Start, is swallowed, so a cell button click
            // never shows an error.
            try
            {
                switch (data.ContentKindID)
                {
                	case ContentKind.FILE:		// ファイル
                        // For files, Data[0] holds the upload file name relative to ContentsPath
                        // and Data[1] the local path, as the drop handler fills them. The uploaded
                        // copy is preferred. If neither file exists, nothing is opened.
                        string fileName = System.IO.Path.Combine(db.ContentsPath, data.Data[0]);
                        if (!System.IO.File.Exists(fileName))
                        {
                            // アップロード先に存在しない場合は、動画ファイルのローカルパスを開く
                            fileName = data.Data[1];
                        }

                        if (System.IO.File.Exists(fileName))
                        {
                            System.Diagnostics.Process.Start(fileName);                        
                        }
                		break;
                	case ContentKind.URL:		// URL
                        string url = data.Data[0];
                        System.Diagnostics.Process.Start(url);                        
                		break;
                }
            }
            catch (Exception)
            {
            }
        }

        private void grid_DoubleClick(object sender, EventArgs e)
        {
            // ダブルクリックで編集しない
        }

        private void view_edit_form()
        {
            // 先頭行は無効
            if (grid.SelectionRow <= 0)
            {
                return;
            }

            ContentData srcData = grid.SelectionData;

            // プログラム
            FormProgramContent form = new FormProgramContent(FormEditMode.Edit, srcData);
            form.ShowDialog();
            // The result stays readable after the dialog's window is released.
            form.Dispose();

            // Update replaces the selected row and Delete removes it, and both raise ListChanged.
            // Cancel and OK leave the grid as it was.
            switch (form.FormResult)
            {
                case FormResult.Update:
                    ContentData data = form.ContentData;

                    grid.EditData(data);
                    OnListChanged();
                    break;
                case FormResult.Delete:
                    grid.RemoveData();
                    OnListChanged();
                    break;
                case FormResult.Cancel:
                case FormResult.OK:
                default:
                    break;
            }

            check_control_enabled();
        }

        private void btnContentDelete_Click(object sender, EventArgs e)
        {
            // This removes the selected row without asking first. The button is only enabled while
            // a data row is selected.
            grid.RemoveData();
            OnListChanged();
            check_control_enabled();
        }

        private void btnContentListUp_Click(object sender, EventArgs e)
        {
            // Reordering raises ListChanged, but it does not call check_control_enabled here.
            grid.ListUpContent();
            OnListChanged();
        }

        private void btnContentListDown_Click(object sender, EventArgs e)
        {
            grid.ListDownContent();
            OnListChanged();
        }

        private void grid_SelectCell(object sender, SelectCellEventArgs e)
        {
            check_control_enabled();
        }

        private void check_control_enabled()
        {
            // The grid has one fixed header row at index 0, so a data row must be at index 1 or
            // higher.
            btnContentEdit.Enabled = grid.SelectionRow > 0;
            btnContentDelete.Enabled = grid.SelectionRow > 0;
            // 先頭行は操作無効
            btnContentListUp.Enabled = !grid.IsSelectFirstRow && grid.SelectionRow > 0;
            btnContentListDown.Enabled = !grid.IsSelectLastRow && grid.SelectionRow > 0;
        }

		#region ListChanged プロパティ変更イベント
		public event EventHandler ListChanged;

		/// <summary>
		/// プロパティ変更イベントを発生させます。
		/// </summary>
		protected void OnListChanged()
		{
			// Handlers receive null rather than EventArgs.Empty as their event arguments.
			if (ListChanged == null)
			{
				return;
			}

			this.ListChanged(this, null);
		}
		#endregion

        private ProjectIni _ini = ProjectIni.Instance;

        #region  D&D
        private void grid_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            // Any file list is accepted while dragging. Unsupported extensions are filtered out
            // only on drop.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.All;
            }
        }

        private void grid_DragDrop(object sender, DragEventArgs e)
        {
            string[] s = (string[])e.Data.GetData(DataFormats.FileDrop);

            foreach (string file in s)
            {
                // Unsupported files are skipped silently. Each accepted file goes through
                // addContents on its own, so if the last Order is 3 and two files are dropped,
                // they get Orders 4 and 5.
                if (ProjectUtility.ContainsContentsFileExtension(file))
                {
                    ContentData data = new ContentData();
                    data.ContentKindID = ContentKind.FILE;
                    data.UploadFlag = true;
                    data.Data[0] = ProjectUtility.GetUploadContentFileName(file);		// 内容
                    data.Data[1] = file;		// 内容
                    // The play time is read from the DEFAULT section under ContentPlaySeconds, and
                    // falls back to 60 when the key is absent.
                    data.PlayTime = _ini.GetInt("DEFAULT", "ContentPlaySeconds", 60);

                    addContents(data);
                }
            }
        }
        #endregion

        private void addContents(ContentData data)
        {
            // Order follows the last row's Order rather than the row count: an empty grid gives 1,
            // and if the last row has Order 7, the new row gets 8 even when there are fewer rows.
            ContentData lastData = grid.LastData;

            if (lastData == null)
            {
                data.Order = 1;
            }
            else
            {
                data.Order = lastData.Order + 1;
            }

            grid.AddData(data);
            OnListChanged();

            check_control_enabled();
        }
	}
}
