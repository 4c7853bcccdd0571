namespace VELRINIX
{
    /// <summary>
    /// 画面ID（タブ遷移先）
    /// </summary>
    public enum AutobackupReportPanel
    {
        /// <summary>バックアップ設定</summary>
        AutobackupReportPanelBackupSettings = 1,
        /// <summary>バックアップ状況</summary>
        AutobackupReportPanelBackupState = 2,
        /// <summary>復元状況</summary>
        AutobackupReportPanelRestoreState = 4,
        /// <summary>メインメニュー</summary>
        AutobackupReportPanelTop = 6
    }
}
