namespace VELRINIX
{
    /// <summary>
    /// ツリー表示アイコンのイメージリスト番号
    /// </summary>
    public enum ImageListIndex
    {
        /// <summary>フォルダ</summary>
        ImageListIndexIconFolder = 0,
        /// <summary>ファイル</summary>
        ImageListIndexIconFile = 1
    }
}
