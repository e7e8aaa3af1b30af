/*
 * Provides the add, update, view and delete dialog for one program's schedule, built on the shared
 * schedule form. The constructors pick the edit mode and set the schedule data, either new for
 * Insert or loaded from the database by ID. form_initialize fills the program name before the base
 * fills the remaining fields. The program picker stores the chosen program's ID and name. The add
 * and update buttons copy the form into the data, check it with the database, then write it. Each
 * successful action clears the dirty flag and closes.
 */
using System;
using System.Windows.Forms;

using ZalraRia;
using ZalraRia.Windows;

namespace talvaria
{
    public partial class FormProgramSchedule : FormSchedule
    {
        /// <summary>
        /// Only builds the controls: no button handlers are attached and no schedule data is
        /// created.
        /// </summary>
        public FormProgramSchedule()
        {
            InitializeComponent();
        }

        public FormProgramSchedule(FormEditMode formEditMode)
            : base(formEditMode)
        {
            InitializeComponent();

            this.btnAdd.Click += new EventHandler(btnAdd_Click);
            this.btnUpdate.Click += new EventHandler(btnUpdate_Click);
            this.btnDelete.Click += new EventHandler(btnDelete_Click);
            this.btnProgramList.Click += new EventHandler(btnProgramList_Click);
            // Keeps the second panel at least 400 pixels so the detail controls are not squeezed.
            this.splitContainer.Panel2MinSize = 400;

            _formEditMode = formEditMode;

            switch (_formEditMode)
            {
                // Only Insert creates fresh data; Update and View rely on the ID constructor to
                // load it.
                case FormEditMode.Insert:
                    _scheduleData = new ProgramScheduleData();
                    break;
            }
        }

        public FormProgramSchedule(FormEditMode formEditMode, long scheduleID)
            : this(formEditMode)
        {
            // The fetched record replaces whatever the chained constructor stored in the shared
            // schedule field.
            _programData = _db.GetProgramScheduleData(scheduleID);
        }

        /// <summary>
        /// A typed view of the base's shared schedule field; the getter's cast throws if that field
        /// holds another schedule type.
        /// </summary>
        private ProgramScheduleData _programData
        {
            get { return (ProgramScheduleData)_scheduleData; }
            set { _scheduleData = value; }
        }

        protected override void form_initialize()
        {
            switch (_formEditMode)
            {
                case FormEditMode.Update:
                case FormEditMode.View:
                    this.txtProgram.Text = _programData.ProgramData.Name;
                    break;

                case FormEditMode.Insert:
                    break;
            }

            // Runs after the program name is set, and check_control_enabled runs last, once all
            // fields are filled.
            base.form_initialize();

            check_control_enabled();
        }
        
        private void btnProgramList_Click(object sender, EventArgs e)
        {
            FormProgramList formProgramList = new FormProgramList(FormListMode.SelectMode);

            formProgramList.ShowDialog();
            // The choice stays readable after the dialog's window is released.
            formProgramList.Dispose();
            // Any result other than OK leaves the current program unchanged.
            if (formProgramList.FormResult != FormResult.OK)
            {
                return;
            }

            ProgramData programData = formProgramList.ProgramData;
            _programData.ProgramID = programData.ID;
            this.txtProgram.Text = programData.Name;

            check_control_enabled();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Copies the controls into the data first so the database check sees the current
            // input.
            form_to_scheduledata();

            // チェック
            if (!_db.IsUpdateProgramScheduleData(_programData))
            {
                ShowMessageBox.ErrorMessage(_lang.GetMessage("ProgramScheduleInsertCheckWarning"));
                return;
            }

            bool success = _db.InsertProgramScheduleData(_programData);
            if (!success)
            {
                // A failed insert is still logged, with the success flag false.
                _db.InsertOperationLog(_lang.GetOperation("ProgramScheduleInsert"), _programData.ProgramData.Name, false);
                ShowMessageBox.ErrorMessage(_lang.GetMessage("ProgramScheduleInsertError"));
                return;
            }

            _db.InsertOperationLog(_lang.GetOperation("ProgramScheduleInsert"), _programData.ProgramData.Name);
            ShowMessageBox.InformationMessage(_lang.GetMessage("ProgramScheduleInsertComplete"));
            // Cleared only on success; every failure path returns with the flag unchanged.
            _bDirty = false;
            this.Close();
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            form_to_scheduledata();

            // チェック
            if (!_db.IsUpdateProgramScheduleData(_programData))
            {
                ShowMessageBox.ErrorMessage(_lang.GetMessage("ProgramScheduleUpdateCheckWarning"));
                return;
            }

            bool success = _db.UpdateProgramScheduleData(_programData);
            if (!success)
            {
                ShowMessageBox.ErrorMessage(_lang.GetMessage("ProgramScheduleUpdateError"));
                return;
            }

            ShowMessageBox.InformationMessage(_lang.GetMessage("ProgramScheduleUpdateComplete"));
            _bDirty = false;
            this.Close();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Deletes the loaded record as is, without copying the form or running the check.
            bool success = _db.DeleteProgramScheduleData(_programData);
            if (!success)
            {
                ShowMessageBox.ErrorMessage(_lang.GetMessage("ProgramScheduleDeleteError"));
                return;
            }

            ShowMessageBox.InformationMessage(_lang.GetMessage("ProgramScheduleDeleteComplete"));
            _bDirty = false;
            this.Close();
        }

        /// <summary>
        /// Only forwards to the base copy; the program ID needs nothing here because the picker
        /// sets it directly.
        /// </summary>
        protected void form_to_scheduledata()
        {
            base.form_to_scheduledata();
        }
    }
}
