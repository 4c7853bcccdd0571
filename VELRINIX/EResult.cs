namespace VELRINIX
{
    /// <summary>
    /// 処理結果コード（BaseError のメッセージ番号）
    /// </summary>
    public enum EResult
    {
        /// <summary>内部エラー</summary>
        GeneralInternalError = 1001,
        /// <summary>リソース不足</summary>
        GeneralResourceError = 1002,
        /// <summary>データ移行失敗</summary>
        MigratingDataFromDat = 1704,
        /// <summary>終了確認（バックアップ中）</summary>
        AlertOnBackup = 1705,
        /// <summary>終了確認（復元中）</summary>
        AlertOnRestore = 1706,
        /// <summary>終了確認（アップロード中）</summary>
        AlertOnUpload = 1708,
        /// <summary>未ログイン（セッション切れ）</summary>
        NotLogin = 1802,
        /// <summary>自動バックアップ予定の調整</summary>
        AutoBackupAdjusted = 8022,
        /// <summary>不正</summary>
        Invalid = 9999
    }
}
