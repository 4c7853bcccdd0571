namespace VELRINIX
{
    /// <summary>
    /// 復元履歴の処理状況（一覧の状態表示 ID_STATUS_*）
    /// </summary>
    public enum SYORI_JOUKYOU
    {
        /// <summary>実行中（履歴状態 '0'）</summary>
        TAIKI = VELRINIXGlobal.ID_STATUS_RUNNING,
        /// <summary>正常終了（履歴状態 '1'）</summary>
        CHUUDAN = VELRINIXGlobal.ID_STATUS_DONE,
        /// <summary>エラー</summary>
        ERROR = VELRINIXGlobal.ID_STATUS_ERROR
    }
}
