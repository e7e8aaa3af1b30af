/// <summary>
/// 編集画面のモード。画面ごとに呼び名が違うため同じ値の別名を持つ
/// </summary>
public enum FormEditMode
{
    /// <summary>
    /// Insert, Add and AddMode all share the value 1, so a switch over FormEditMode may list only
    /// one of them per case.
    /// </summary>
    New = 1,
    Insert = New,
    Add = New,
    AddMode = New,
    Edit = 2,
    Update = Edit,
    EditMode = Edit,
    /// <summary>他クライアントの予約など、参照のみ</summary>
    ReadOnly = 3,
    View = ReadOnly,
    Start = ReadOnly,
    EditLockMode = ReadOnly,
}

/// <summary>
/// ダイアログの結果（閉じただけなら None）
/// </summary>
public enum FormResult
{
    /// <summary>
    /// None is 0, the enum's default value, so an unset FormResult reads as None.
    /// </summary>
    None = 0,
    OK = 1,
    Add = OK,
    Choice = OK,
    Update = 2,
    Delete = 3,
    Cancel = 4,
}

/// <summary>
/// 一覧画面のモード
/// </summary>
public enum FormListMode
{
    /// <summary>一覧の表示と編集（モードレス、閉じると隠れる）</summary>
    View,
    /// <summary>1件を選んで返す（モーダル）</summary>
    SelectMode,
    /// <summary>1件を選んで返す（割込テロップの元に戻せる選択）</summary>
    Revertible,
}
