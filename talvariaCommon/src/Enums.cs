/// <summary>
/// スケジュールの優先度。値は priority 列と schema.sql のビューの条件に一致させる
/// </summary>
public enum Priority
{
    Stop = 1,
    Emergency = 2,
    InterruptServer = 3,
    InterruptClient = 4,
    LockServer = 5,
    NormalServer = 6,
    NormalClient = 7,
}

/// <summary>
/// コンテンツ種別（content_kind_id）。画面ごとに呼び名が違うため同じ値の別名を持つ
/// </summary>
public enum ContentKind
{
    File = 1,
    FILE = File,
    JpegGif = File,
    Image = File,
    Web = 2,
    URL = Web,
    Url = Web,
    Video = 3,
    Movie = Video,
}

/// <summary>
/// 表示モード（ZalraRia.Hardware.Display.EnumDisplay と同じ並び）
/// </summary>
public enum DisplayAspect
{
    Normal = 0,
    Zoom = 1,
    Full = 2,
    Just = 3,
    Self = 4,
}

/// <summary>
/// ユーザー権限（user_grant）
/// </summary>
public enum UserGrant
{
    User = 0,
    Administrator = 1,
}
