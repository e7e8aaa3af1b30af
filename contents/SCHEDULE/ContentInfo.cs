using System;
using ZalraRia.Hardware.Display;

namespace ZALDEFEN.ContentsViewer.Content
{
  /// <summary>
  /// 予約情報表示用コンテンツ
  /// </summary>
  public class ContentInfo : ContentBase, IContent
  {
    #region 定数
    /// <summary>コンテンツ識別子</summary>
    private const string _sKey = "SCHEDULE";
    #endregion

    #region 定義変数
    /// <summary>パラメーター名リスト</summary>
    private readonly string[] _sParamNames = new String[]
    {
    };
    #endregion

    #region コンストラクタ
    public ContentInfo()
      : base(_sKey)
    {
    }
    #endregion

    #region プロパティ
    /// <summary>
    /// コンテンツ識別子
    /// </summary>
    public string Key
    {
      get { return _sKey; }
    }

    /// <summary>
    /// コンテンツパラメーター名
    /// </summary>
    public string[] ParamNames
    {
      // Empty because this content takes no parameters.
      get { return _sParamNames; }
    }
    #endregion

    /// <summary>
    /// コンテンツ初期化
    /// </summary>
    public override void Load(ContentSettingData data)
    {
      base.Load(data);
    }

    /// <summary>
    /// コンテンツ終了化
    /// </summary>
    public override void UnLoad()
    {
      base.UnLoad();
    }

    /// <summary>
    /// コンテンツ開始
    /// </summary>
    /// <param name="data">コンテンツパラメーター</param>
    public void Start(ContentData data)
    {
      // _display is null when no display plug-in was loaded; then Start does nothing and the
      // display keeps its current state.
      if (_display != null)
      {
        // Power is sent before Input. Any exception from either call is swallowed, so a failed
        // power-on skips the input switch without telling the caller.
        try
        {
          // 電源ON
          _display.Power(true);
          // PCに切換え
          _display.Input(EnumInput.Input_PC);
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// コンテンツ停止
    /// </summary>
    public void Stop()
    {
      if (_display != null)
      {
        // Errors from powering off are swallowed, so Stop always returns normally.
        try
        {
          // 電源OFF
          _display.Power(false);
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// 表示情報から総称を取得
    /// </summary>
    /// <param name="data">コンテンツパラメーター</param>
    /// <returns>選択したデータの総称</returns>
    public string[] GetFileNames(ContentData data)
    {
      // Returns an empty array rather than null, so callers can iterate without a null check.
      return new string[] { };
    }

    /// <summary>
    /// 表示情報からデータ名を取得
    /// </summary>
    /// <param name="data">コンテンツパラメーター</param>
    /// <returns>選択したデータの名前</returns>
    public string GetDataName(ContentData data)
    {
      return "";
    }
  }
}
