using System;

namespace Bratadex.TeltaNix.Enum
{
    /// <summary>
    /// 바이너리 데이터[*.Dat] 파일의 인코딩
    /// </summary>
    public enum DatEncoding
    {
        /// <summary>
        /// 이전 형식 (Shift-JIS, FileStream)
        /// </summary>
        SJIS = 0,

        /// <summary>
        /// 현재 형식 (StreamReader/StreamWriter)
        /// </summary>
        UTF8 = 1,
    }
}
