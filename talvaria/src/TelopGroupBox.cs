/*
 * A group box for editing telop settings: text, font name and size, font and back colours, scroll
 * speed and blink. The values live in the child controls. The TelopData getter copies them into
 * one held object, and the setter pushes a new object into the controls through set_telop_data.
 * Load must run first, because set_telop_data can only select combo entries once Load has filled
 * the combo boxes. Changes to the text, combos, slider and colours raise ValueChanged through
 * on_value_changed.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using ZalraRia.Utility;
using ZalraRia.Windows.Forms;

using System.Drawing;


public partial class TelopGroupBox : GroupBox
{
    public event EventHandler ValueChanged;

    /// <summary>
    /// The getter returns this same instance on every read, so a caller's earlier result has its
    /// fields overwritten by later reads.
    /// </summary>
    TelopData _telopData = new TelopData();
    ProjectLanguage _lang = ProjectLanguage.Instance;

    public TelopGroupBox()
    {
        InitializeComponent();
    }

    public void Load()
    {            
        ComboItem<int>[] fontNames = ProjectUtility.GetFontNames();
        ComboItem<int>[] fontSizes = ProjectUtility.GetFontSizes();

        cmbFontName.Items.AddRange(fontNames);
        cmbFontSize.Items.AddRange(fontSizes);
                
        // Setting index 0 on an empty list throws, and the empty catch swallows it, which leaves
        // that combo box with no selection.
        try
        {
            cmbFontName.SelectedIndex = 0;
        }
        catch
        {
        }

        try
        {
            cmbFontSize.SelectedIndex = 0;
        }
        catch
        {
        }


        // Pushes the default object into the controls. Selecting entries and setting the text here
        // also fire their change handlers, so ValueChanged can be raised during Load.
        set_telop_data();
    }

    public bool IsInput
    {
        get { return txtText.Text.Length > 0; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public TelopData TelopData
    {
        get
        {
            _telopData.Text = txtText.Text;
            _telopData.FontName = cmbFontName.Text;
            _telopData.FontSize = UTIL.ToInt(cmbFontSize.Text);
            _telopData.FontColor = pctFontColor.BackColor;           
            _telopData.BackColor = pctBackColor.BackColor;
            _telopData.ScrollSpeed = trackScrollSpeed.Value;
            _telopData.BlinkFlag = chkBlink.Checked;
            return _telopData;
        }
        set
        {
            // The given object is kept by reference, and ValueChanged is raised once more after
            // the controls are updated.
            _telopData = value;
            set_telop_data();
            on_value_changed();
        }
    }

    void set_telop_data()
    {
        // The size is matched by its text, so 24 looks for an entry reading exactly "24". With no
        // match, the previous selection stays.
        int index = cmbFontSize.FindStringExact(_telopData.FontSize.ToString());
        if (index >= 0)
        {
            cmbFontSize.SelectedIndex = index;
        }

        index = cmbFontName.FindStringExact(_telopData.FontName);
        if (index >= 0)
        {
            cmbFontName.SelectedIndex = index;
        }
                
        pctBackColor.BackColor = _telopData.BackColor;
        pctFontColor.BackColor = _telopData.FontColor;            

        // The limited speed is written back into the held object before the slider takes it.
        _telopData.ScrollSpeed = UTIL.LimitMinMax(1, 100, _telopData.ScrollSpeed);
        trackScrollSpeed.Value = _telopData.ScrollSpeed;

        txtText.Text = _telopData.Text;
        chkBlink.Checked = _telopData.BlinkFlag;        
    }

    private void cmbFontName_SelectedIndexChanged(object sender, EventArgs e)
    {
        on_value_changed();
    }

    private void cmbFontSize_SelectedIndexChanged(object sender, EventArgs e)
    {
        on_value_changed();
    }

    private void trackScrollSpeed_Scroll(object sender, EventArgs e)
    {
        on_value_changed();
    }

    private void txtText_TextChanged(object sender, EventArgs e)
    {
        on_value_changed();
    }

    private void btnForeColor_Click(object sender, EventArgs e)
    {
        // Both colour buttons share one dialog. Cancelling leaves the swatch unchanged and raises
        // nothing.
        DialogResult ret = colorDialog.ShowDialog();
        if (ret != DialogResult.OK)
        {
            return;
        }

        pctFontColor.BackColor = colorDialog.Color;
        on_value_changed();
    }

    private void btnBackColor_Click(object sender, EventArgs e)
    {
        DialogResult ret = colorDialog.ShowDialog();
        if (ret != DialogResult.OK)
        {
            return;
        }

        pctBackColor.BackColor = colorDialog.Color;
        on_value_changed();
    }

    private void on_value_changed()
    {
        // With no subscribers nothing happens. Handlers receive null EventArgs, so they must not
        // read e.
        if (ValueChanged == null) return;
        ValueChanged(this, null);            
    }

    
}
