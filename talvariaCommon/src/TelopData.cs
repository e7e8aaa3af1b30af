using System;
using System.Data;
using System.Drawing;
using ZalraRia.Utility;

/// <summary>
/// テロップデータクラス（D_TELOP の1行）
/// </summary>
[Serializable]
public class TelopData : ICloneable
{
    public long ID;
    public string Name;
    public long ClientID;
    public string Text;
    public string FontName;
    public int FontSize;
    public Color BackColor;
    public Color FontColor;
    public int ScrollSpeed;
    public bool InterruptFlag;
    public bool BlinkFlag;

    public TelopData()
    {
    }

    public TelopData(IDataReader data)
    {
        ID = UTIL.ToLong(data["telop_id"]);
        Name = UTIL.ToString(data["telop_name"]);
        ClientID = UTIL.ToLong(data["client_id"]);
        Text = UTIL.ToString(data["telop_text"]);
        FontName = UTIL.ToString(data["font_name"]);
        FontSize = UTIL.ToInt(data["font_size"]);
        BackColor = ColorTranslator.FromWin32(UTIL.ToInt(data["back_color"]));
        FontColor = ColorTranslator.FromWin32(UTIL.ToInt(data["font_color"]));
        ScrollSpeed = UTIL.ToInt(data["scroll_speed"]);
        InterruptFlag = UTIL.ToBoolean(data["interrupt_flag"]);
        BlinkFlag = UTIL.ToBoolean(data["blink_flag"]);
    }

    public object Clone()
    {
        return this.MemberwiseClone();
    }
}
