namespace VELRINIX
{
    /// <summary>
    /// 処理結果コード
    /// </summary>
    public enum VELRINIXResult
    {
        /// <summary>セッションIDなし</summary>
        ResultSessionIdNotFound = 1802,
        /// <summary>システムエラー</summary>
        ResultSystemError = 9999
    }
}
