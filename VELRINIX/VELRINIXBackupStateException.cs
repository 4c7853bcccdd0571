using System;
using System.Collections.Generic;

namespace VELRINIX
{
    /// <summary>
    /// バックアップ処理の失敗を通知する例外
    /// </summary>
    public class VELRINIXBackupStateException : Exception
    {
        /// <summary>
        /// 発生したエラーの種類（メッセージが "-1" のとき）
        /// </summary>
        private readonly List<int> m_lstOccurredErrors = new List<int>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="strMessage">エラーコード（文字列）</param>
        public VELRINIXBackupStateException(string strMessage) : base(strMessage)
        {
        }

        /// <summary>
        /// 発生したエラーの種類
        /// </summary>
        public List<int> OccurredErrors
        {
            get { return m_lstOccurredErrors; }
        }
    }
}
