/*
 * Base form that restores and saves window layout and applies translated captions. On Load it
 * places the form from stored Left/Top/Width/Height, walks the control tree to restore grid column
 * widths and splitter distances, and then sets the title and control texts from the language
 * store. On FormClosing it walks the same tree to write the layout values back. Both walks build a
 * dotted section name from the form's Name plus each named container, so loading and saving must
 * keep identical sections and keys. The stores are shared singleton instances held in protected
 * fields so derived forms can use them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalraRia.IO;
using ZalraRia.Windows.Forms;

/// <summary>
/// フォームのベースクラス
/// </summary>
public class FormBase : Form
{
    protected ProjectLog _log = ProjectLog.Instance;

    protected ProjectIni _ini = ProjectIni.Instance;

    protected ProjectDatabase _db = ProjectDatabase.Instance;

    protected ProjectLanguage _lang = ProjectLanguage.Instance;

    /// <summary>
    /// Layout store read and written by section and key; every section used here starts with the
    /// form's Name.
    /// </summary>
    protected ProjectPosition _position = ProjectPosition.Instance;

    /// <summary>
    /// フォームの位置とサイズを管理をするかどうか
    /// </summary>
    protected bool _autoBounds = true;

    /// <summary>
    /// Readable from outside only through FormResult; nothing in this class assigns it, so it keeps
    /// its default until a derived form sets the field.
    /// </summary>
    protected FormResult _formResult;
    public FormResult FormResult
    {
        get { return this._formResult; }
    }

    /// <summary>
    /// The handlers read Name, the controls and _autoBounds only when they fire, so a derived
    /// form's constructor, which runs after this one, can set all three first.
    /// </summary>
    public FormBase()
    {
        this.InitializeComponent();

        this.Load += new EventHandler(this.FormBase_Load);
        this.FormClosing += new FormClosingEventHandler(this.FormBase_FormClosing);
    }

    private void FormBase_Load(object sender, EventArgs e)
    {
        // Manual placement makes the form's own Left and Top decide where it appears.
        this.StartPosition = FormStartPosition.Manual;

        if (_autoBounds)
        {
            // Stored values are applied as read, with no range check; a form named MainForm reads
            // key Left from section MainForm.
            this.Left   = _position.GetInt(this.Name, "Left");
            this.Top    = _position.GetInt(this.Name, "Top");
            this.Width  = _position.GetInt(this.Name, "Width");
            this.Height = _position.GetInt(this.Name, "Height");

            this.load_bounds(this.Name, this.Controls);
        }

        // The title uses the key "this" in the form's own section; without one the designer
        // title is kept.
        string sTitle = _lang.GetString(this.Name, "this");
        if (sTitle != "")
            this.Text = sTitle;
        // Captions are applied whether or not _autoBounds is set.
        this.load_label(this.Name, this.Controls);
    }

    private void FormBase_FormClosing(object sender, FormClosingEventArgs e)
    {
        if (_autoBounds)
        {
            // A minimized window's location and size are not its restored bounds, so the values
            // stored earlier are kept instead.
            if (this.WindowState != FormWindowState.Minimized)
            {
                _position.SetNumber(this.Name, "Left",      this.Left);
                _position.SetNumber(this.Name, "Top",       this.Top);
                _position.SetNumber(this.Name, "Width",     this.Width);
                _position.SetNumber(this.Name, "Height",    this.Height);
            }

            // Grid and splitter layout is saved even while the form is minimized.
            this.save_bounds(this.Name, this.Controls);
        }
    }

    /// <summary>
    /// Applies translated texts recursively. A named container's children read from section
    /// parent.container, while the container's own text is read from the parent section; a button
    /// btnOk inside panel1 on MainForm reads key btnOk from section MainForm.panel1, and panel1's
    /// text is read from section MainForm.
    /// </summary>
    private void load_label(string sName, Control.ControlCollection ctrls)
    {
        foreach (Control ctrl in ctrls)
        {
            if (ctrl.Controls.Count > 0)
            {
                // An unnamed container passes its parent's section down unchanged.
                string sSectionEx = ctrl.Name == "" ? sName : sName + "." + ctrl.Name;
                this.load_label(sSectionEx, ctrl.Controls);
            }

            if (ctrl.Name == "")
                continue;
            // Type.ToString gives the full type name, so the grid classes match by their bare
            // names and Windows Forms controls by their namespaced names. The match is on the
            // exact type, so a subclass of any of these falls to default.
            switch (ctrl.GetType().ToString())
            {
            case "ContentsGrid":      // コンテンツ ---------------------------
            case "ProgramsGrid":      // 番組 ---------------------------------
            case "TelopsGrid":        // テロップ -----------------------------
            case "UsersGrid":         // ユーザー -----------------------------
            case "ProgramPlayLogGrid":// 番組再生ログ -----------------------------
            case "ContentPlayLogGrid":// コンテンツ再生ログ -----------------------------
            case "OperationLogGrid":  // 操作ログ -----------------------------
                // Grid headers are looked up in the section of the grid's parent, not in a section
                // named after the grid.
                this.load_label_grid(sName, (GridBase)ctrl);
                break;
            // Text boxes keep whatever text they hold.
            case "System.Windows.Forms.TextBox":
                break;
            case "System.Windows.Forms.ToolStrip":      // ツールストリップ ----
                ToolStrip toolStrip = (ToolStrip)ctrl;
                for (int i = 0; i < toolStrip.Items.Count; i++)
                {
                    // An empty result means there is no translation, and the designer text stays.
                    string sText = _lang.GetString(sName, toolStrip.Items[i].Name);
                    if (sText != "")
                    {
                        toolStrip.Items[i].Text = sText;
                    }
                }
                break;
            case "System.Windows.Forms.ComboBox":       // コンボボックス ------
                ComboBox comboBox = (ComboBox)ctrl;
                // Items are read from keys combo.Items.1, combo.Items.2 and so on until the first
                // empty string, so a gap ends the list. Each item carries its 1-based position as
                // its value; with two entries, the values are 1 and 2.
                int nCount = 1;
                for (; ; )
                {
                    string sText = _lang.GetString(sName, comboBox.Name + ".Items." + nCount.ToString());
                    if (sText == "")
                        break;
                    // Items are appended after any the combo box already holds.
                    comboBox.Items.Add(new ComboItem<int>(nCount, sText));
                    nCount++;
                }
                break;
            default:
                string sKey = _lang.GetString(sName, ctrl.Name);

                // Inside the switch, continue just moves on to the next control, as break would.
                if (sKey == "")
                    continue;
                ctrl.Text = sKey;
                break;
            }
        }
    }

    /// <summary>
    /// Replaces the text of every column header cell in the grid with its translation, if one
    /// exists.
    /// </summary>
    private void load_label_grid(string sName, GridBase grid)
    {
        string sSectionEx;
        for (int row = 0; row < grid.RowsCount; row++)
        {
            for (int col = 0; col < grid.ColumnsCount; col++)
            {
                SourceGrid.Cells.ICell cell = grid[row, col];

                // Only cells of exactly the ColumnHeader type are translated; cells of other types
                // and empty positions are skipped.
                if (cell == null || cell.GetType() != typeof(SourceGrid.Cells.ColumnHeader))
                    continue;

                // A header at row 0, column 2 of grid1 uses key grid1.0.2.
                sSectionEx = grid.Name + "." + row.ToString() + "." + col.ToString();

                string sKey = _lang.GetString(sName, sSectionEx);

                if (sKey == "")
                    continue;
                cell.Value = sKey;
            }
        }
    }

    /// <summary>
    /// Restores grid and splitter layout recursively, with the same section naming that save_bounds
    /// uses.
    /// </summary>
    private void load_bounds(string sName, Control.ControlCollection ctrls)
    {
        foreach (Control ctrl in ctrls)
        {
            // Every control, named or not, gets the extended section. A grid g placed directly on
            // form F uses section F.g with keys g.Width0, g.Width1 and so on.
            string sNameEx = ctrl.Name == "" ? sName : sName + "." + ctrl.Name;
            switch (ctrl.GetType().ToString())
            {
            case "ContentsGrid":            // グリッド -----------------------
            case "ProgramsGrid":
            case "TelopsGrid":
            case "UsersGrid":
            case "ProgramPlayLogGrid":
            case "ContentPlayLogGrid":
            case "OperationLogGrid":
                this.load_position_grid(sNameEx, (GridBase)ctrl);
                break;
            case "System.Windows.Forms.SplitContainer": // スプリットコンテナー -
                this.load_position_splitcontainer(sNameEx, (SplitContainer)ctrl);
                break;
            }
            // The control's own layout is restored before its children are visited.
            if (ctrl.Controls.Count > 0)
            {
                this.load_bounds(sNameEx, ctrl.Controls);
            }
        }
    }

    private void load_position_grid(string sName, GridBase grid)
    {
        for (int col = 0; col < grid.ColumnsCount; col++)
        {
            int nWidth = _position.GetNumber(sName, grid.Name + ".Width" + col.ToString());

            // Only positive widths are applied; zero or negative leaves the designer width.
            if (nWidth > 0)
                grid.Columns[col].Width = nWidth;
        }
    }

    private void load_position_splitcontainer(string sName, SplitContainer splitContainer)
    {
        int nWidth = _position.GetNumber(sName, splitContainer.Name + ".SplitterDistance");

        // A value of zero or below leaves the designer splitter distance in place.
        if (nWidth <= 0)
            return;
        splitContainer.SplitterDistance = nWidth;
    }

    private void save_label(string sName, Control.ControlCollection ctrls)
    {
        foreach (Control ctrl in ctrls)
        {
            if (ctrl.GetType() == typeof(ProgramPlayLogGrid) || ctrl.GetType() == typeof(ContentPlayLogGrid))
            {
                this.save_label_grid(sName, (GridBase)ctrl);
            }
            else if (ctrl.GetType() != typeof(DateTimePicker) &&
                     ctrl.GetType() != typeof(TextBox)        &&
                     ctrl.GetType() != typeof(ComboBox))
            {
                if (typeof(ToolStrip) == ctrl.GetType())
                {
                    ToolStrip toolStrip = (ToolStrip)ctrl;
                    foreach (ToolStripItem item in toolStrip.Items)
                    {
                        this.save_control_label(sName, item.Name, item.Text);
                    }
                    continue;
                }

                if (ctrl.Controls.Count > 0)
                {
                    string sSectionEx = ctrl.Name == "" ? sName : sName + "." + ctrl.Name;
                    this.save_label(sSectionEx, ctrl.Controls);
                }
                this.save_control_label(sName, ctrl.Name, ctrl.Text);
            }
        }
    }

    private void save_control_label(string sSection, string sName, string sText)
    {
        if (sName == "" || sText == "")
            return;
        _lang.SetString(sSection, sName, sText);
    }

    private void save_label_grid(string sName, GridBase grid)
    {
        string sSectionEx;
        for (int row = 0; row < grid.RowsCount; row++)
        {
            for (int col = 0; col < grid.ColumnsCount; col++)
            {
                SourceGrid.Cells.ICell cell = grid[row, col];

                if (cell == null || cell.GetType() != typeof(SourceGrid.Cells.ColumnHeader))
                    continue;

                sSectionEx = grid.Name + "." + row.ToString() + "." + col.ToString();

                _lang.SetString( sName, sSectionEx, cell.Value.ToString());
            }
        }
    }

    /// <summary>
    /// Mirrors load_bounds key for key; any change to the naming here must be made there too, or
    /// stored layout stops being found.
    /// </summary>
    private void save_bounds(string sName, Control.ControlCollection ctrls)
    {
        foreach (Control ctrl in ctrls)
        {
            string sNameEx = ctrl.Name == "" ? sName : sName + "." + ctrl.Name;
            switch (ctrl.GetType().ToString())
            {
            case "ContentsGrid":            // グリッド -----------------------
            case "ProgramsGrid":
            case "TelopsGrid":
            case "UsersGrid":
            case "ProgramPlayLogGrid":
            case "ContentPlayLogGrid":
            case "OperationLogGrid":
                this.save_position_grid(sNameEx, (GridBase)ctrl);
                break;
            case "System.Windows.Forms.SplitContainer": // スプリットコンテナー -
                this.save_position_splitcontainer(sNameEx, (SplitContainer)ctrl);
                break;
            }
            if (ctrl.Controls.Count > 0)
            {
                this.save_bounds(sNameEx, ctrl.Controls);
            }
        }
    }

    private void save_position_grid(string sName, GridBase grid)
    {
        for (int col = 0; col < grid.ColumnsCount; col++)
        {
            // Every column width is written, including widths never changed by the user.
            _position.SetNumber(sName, grid.Name + ".Width" + col.ToString(), grid.Columns[col].Width);

        }
    }

    private void save_position_splitcontainer(string sName, SplitContainer splitContainer)
    {
        _position.SetNumber(sName, splitContainer.Name + ".SplitterDistance", splitContainer.SplitterDistance);
    }

#region Windows フォーム デザイナで生成されたコード

    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Standard designer cleanup of the components container before the base form disposes.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
    /// コード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
		System.ComponentModel.ComponentResourceManager resources = 
            new System.ComponentModel.ComponentResourceManager(typeof(FormBase));
        this.SuspendLayout();
        // FormBase
        this.ClientSize = new System.Drawing.Size(292, 266);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "FormBase";
        this.ResumeLayout(false);
    }
#endregion
}
