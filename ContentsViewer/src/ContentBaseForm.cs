/*
 * Borderless black form used as a base for content that overlays a parent form. Load takes the
 * display and parent form from the setting data, and must run before any helper that touches
 * _parentForm. The show, hide, size and front helpers check InvokeRequired and, when called from
 * another thread, re-run themselves on the form's UI thread through Invoke. wait pumps messages
 * until a deadline so the form keeps repainting during timed displays.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.ComponentModel;
using ZalraRia.Hardware.Display;
using ZALDEFEN.ContentsViewer.Content;

namespace ZALDEFEN.ContentsViewer.Content
{
    public class ContentBaseForm : Form
    {
		protected delegate void ShowParentFormDelegate();
		protected delegate void HideParentFormDelegate();
		protected delegate void SizeDelegate();
		protected delegate void ShowFormDelegate();
		protected delegate void HideFormDelegate();

        private IContainer components = null;
		private string _sKey;
        protected Form _parentForm;
        protected IPlasmaDisplay _display;

        /// <summary>
        /// Set to the parent form in Load, so a consumer reading SynchronizingObject marshals to
        /// the parent's thread.
        /// </summary>
        private ISynchronizeInvoke _synchronizingObject = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ContentBaseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(68, 60);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ContentBaseForm";
            this.ShowInTaskbar = false;
            this.Text = "FormNoticeBase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.ResumeLayout(false);

        }

        #endregion

        public ISynchronizeInvoke SynchronizingObject {
            get { return _synchronizingObject; }
            set { _synchronizingObject = value; }
        }

		public ContentBaseForm() {
			this.InitializeComponent();
		}

		public ContentBaseForm(string key) {
			_sKey = key;
			this.InitializeComponent();
		}

        public virtual void Load(ContentSettingData data) {
            _display = data.Display;
            // Param must hold a Form under "ParentForm". Any other object type fails the cast, and
            // a null value only fails later in the parent helpers.
            _parentForm = (Form)data.Param["ParentForm"];
            this.SynchronizingObject = _parentForm;
        }

		public virtual void UnLoad() {
		}

        protected void set_size_parent_form() {
            // Invoke blocks until the UI thread has run this same method, so the body below only
            // executes on the thread that owns the form.
            if (this.InvokeRequired) {
                this.Invoke(new SizeDelegate(this.set_size_parent_form));
                return;
            }
            this.Top = _parentForm.Top;
            this.Left = _parentForm.Left;
            this.Height = _parentForm.Height;
            this.Width = _parentForm.Width;
        }

		protected void show_form() {
			// Visible is read before marshaling, so a call for a form already shown returns at
			// once without a cross-thread Invoke.
			if (this.Visible)
				return;
			if (this.InvokeRequired) {
                this.Invoke(new ShowFormDelegate(this.show_form));
				return;
			}
			this.Show();
		}

		protected void hide_form() {
			if (!this.Visible)
				return;
			if (this.InvokeRequired) {
                this.Invoke(new HideFormDelegate(this.hide_form));
				return;
			}
			this.Hide();
		}

        protected void show_parent_form() {
            if (this.InvokeRequired) {
                this.Invoke(new ContentBaseForm.ShowParentFormDelegate(this.show_parent_form));
                return;
            }
            _parentForm.Show();
            _parentForm.Refresh();
        }

        protected void hide_parent_form() {
            if (this.InvokeRequired) {
                this.Invoke(new ContentBaseForm.HideParentFormDelegate(this.hide_parent_form));
                return;
            }
            _parentForm.Hide();
            _parentForm.Refresh();
        }

        protected void wait(DateTime endTime)
        {
            // An endTime already in the past returns immediately. Otherwise, events and other
            // handlers can run re-entrantly inside this loop.
            while (endTime > DateTime.Now)
            {
                this.do_events();
            }
        }

		private void bring_to_front() {
			if (this.InvokeRequired) {
				// SizeDelegate is reused here only because it has the same no-argument void
				// signature.
				this.Invoke(new SizeDelegate(this.bring_to_front));
				return;
			}
			this.BringToFront();
		}

        protected void do_events()
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(1);

        }
    }
}
