namespace Bratadex.Api
{
    /// <summary>
    /// 日時を年月日時分秒のフィールドで持つ構造体です (Time.Compare でポインタ経由で使用します)。
    /// </summary>
    public struct S_DATETIME
    {
        public int Year;
        public int Month;
        public int Day;
        public int Hour;
        public int Minute;
        public int Second;
    }
}
