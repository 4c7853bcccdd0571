namespace VELRINIX
{
    /// <summary>
    /// 画面ID（タブ遷移先）
    /// </summary>
    public enum TOP_FROM
    {
        /// <summary>バックアップ設定</summary>
        BACKUP_SETTINGS = 1,
        /// <summary>バックアップ状況</summary>
        BACKUP_LIST = 2,
        /// <summary>復元設定</summary>
        RESTORE_SETTINGS = 3,
        /// <summary>メインメニュー</summary>
        TOP = 6
    }
}
