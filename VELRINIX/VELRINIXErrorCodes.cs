namespace VELRINIX
{
    /// <summary>
    /// 警告メッセージ番号
    /// </summary>
    public enum VELRINIXErrorCodes
    {
        /// <summary>ログアウト前確認（バックアップ中）</summary>
        W_VELRINIX_9008_BEFORE_LOGOUT = 9008,
        /// <summary>ログアウト前確認（復元中）</summary>
        W_VELRINIX_9009_BEFORE_LOGOUT = 9009
    }
}
