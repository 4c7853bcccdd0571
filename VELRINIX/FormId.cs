namespace VELRINIX
{
    /// <summary>
    /// 画面ID（CloseSelf に渡し OpenFormId で受け取る）
    /// </summary>
    public static class FormId
    {
        /// <summary>なし</summary>
        public const int NONE = 0;
        /// <summary>バックアップ設定</summary>
        public const int BackupSetting = 1;
        /// <summary>バックアップ状況</summary>
        public const int BackupState = 2;
        /// <summary>復元設定</summary>
        public const int RestoreSetting = 3;
        /// <summary>復元状況</summary>
        public const int RestoreState = 4;
        /// <summary>ウィジェット表示</summary>
        public const int WidgetOpen = 5;
        /// <summary>メインメニュー（各画面のトップボタン）</summary>
        public const int Widget = 6;
        /// <summary>セッション切れ（ログアウト状態へ戻す）</summary>
        public const int SessionMgmtError = 7;
        /// <summary>接続設定</summary>
        public const int ConnectSettings = 8;
        /// <summary>初期設定 バックアップ先フォルダ入力</summary>
        public const int ToFolderInput = 10;
        /// <summary>初期設定 バックアップ元フォルダ入力</summary>
        public const int FromFolderInput = 11;
        /// <summary>初期設定 バックアップタイミング入力</summary>
        public const int BackupTimingInput = 12;
        /// <summary>ログイン完了</summary>
        public const int LoginCompleted = 13;
    }
}
