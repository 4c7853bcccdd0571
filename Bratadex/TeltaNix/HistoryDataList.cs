using System;
using System.Collections.Generic;

namespace Bratadex.TeltaNix
{
    /// <summary>
    /// 履歴データリスト (新しい順: 新しい履歴は先頭に挿入する)
    /// </summary>
    [Serializable]
    public class HistoryDataList : List<HistoryData>
    {
    }
}
