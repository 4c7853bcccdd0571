namespace VELRINIX
{
    /// <summary>
    /// アプリケーションコンテキストが開くフォームの種類
    /// </summary>
    public enum EFormType
    {
        /// <summary>ログイン</summary>
        LOGIN = 1,
        /// <summary>バックアップ先フォルダ入力（初期設定）</summary>
        TO_FOLDER_INPUT,
        /// <summary>メインメニュー</summary>
        TOP,
        /// <summary>接続設定</summary>
        CONNECT_SETTINGS,
        /// <summary>ウィジェット</summary>
        WIDGET
    }
}
