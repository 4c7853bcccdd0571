/*
 * Holds three strings (ContentType, SessionId, AutobackupId) and three longs (FileOffset,
 * FileSize, FilePartSize), which callers fill through the properties or the Set overloads. The
 * constructor and Clear set the strings to empty and the longs to -1. The three shorter Set
 * overloads each call the six-argument one, passing null and -1 for the values they leave out.
 * That method writes a field only when its argument is non-null or non-negative, so a call changes
 * just the fields it supplies. Dispose only runs Clear, which leaves the instance at its initial
 * state and still usable.
 */
using System;

namespace VELRINIX
{
    /// <summary>
    /// リクエストのヘッダ情報
    /// </summary>
    public class S_REQUEST_HEADER_INFO : IDisposable
    {
        /// <summary>
        /// ContentType
        /// </summary>
        private string m_strContentType = null;
        /// <summary>
        /// セッションID
        /// </summary>
        private string m_strSessionId = null;
        /// <summary>
        /// バックアップID
        /// </summary>
        private string m_strAutobackupId = null;
        /// <summary>
        /// ファイル位置
        /// </summary>
        private long m_nFileOffset = -1;
        /// <summary>
        /// ファイルサイズ
        /// </summary>
        private long m_nFileSize = -1;
        /// <summary>
        /// 分割ファイルサイズ
        /// </summary>
        private long m_nFilePartSize = -1;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public S_REQUEST_HEADER_INFO()
        {
            // The field initializers leave the strings null, so this call is what makes a new
            // instance report empty strings rather than null.
            this.Clear();
        }

        /// <summary>
        /// データを初期化する
        /// </summary>
        public void Clear()
        {
            m_strContentType = string.Empty;
            m_strSessionId = string.Empty;
            m_strAutobackupId = string.Empty;
            // The six-argument Set never stores -1 because it accepts only values of 0 or more. A
            // reset field therefore stays at -1 until a non-negative number is supplied.
            m_nFileOffset = -1;
            m_nFileSize = -1;
            m_nFilePartSize = -1;
        }

        #region セッターメソッド

        /// <summary>
        /// セット
        /// </summary>
        /// <param name="strContentType"></param>
        /// <param name="strSessionId"></param>
        /// <param name="strAutobackupId"></param>
        public void Set(string strContentType, string strSessionId, string strAutobackupId)
        {
            this.Set(strContentType, strSessionId, strAutobackupId, -1, -1, -1);
        }

        /// <summary>
        /// セット
        /// </summary>
        /// <param name="strContentType"></param>
        /// <param name="strSessionId"></param>
        public void Set(string strContentType, string strSessionId)
        {
            // Passing null for AutobackupId keeps its current value. For example, after Set("a",
            // "b", "c"), a later Set("x", "y") leaves AutobackupId as "c".
            this.Set(strContentType, strSessionId, null, -1, -1, -1);
        }

        /// <summary>
        /// セット
        /// </summary>
        /// <param name="strContentType"></param>
        public void Set(string strContentType)
        {
            this.Set(strContentType, null, null, -1, -1, -1);
        }

        /// <summary>
        /// セット
        /// </summary>
        /// <param name="strContentType"></param>
        /// <param name="strSessionId"></param>
        /// <param name="strAutobackupId"></param>
        /// <param name="nFileOffset"></param>
        /// <param name="nFileSize"></param>
        /// <param name="nFilePartSize"></param>
        public void Set(string strContentType, string strSessionId, string strAutobackupId,
            long nFileOffset, long nFileSize, long nFilePartSize)
        {
            // Only null is skipped and an empty string is stored, so passing "" empties a field
            // while null leaves it as it was.
            if (strContentType != null)
            {
                m_strContentType = strContentType;
            }
            if (strSessionId != null)
            {
                m_strSessionId = strSessionId;
            }
            if (strAutobackupId != null)
            {
                m_strAutobackupId = strAutobackupId;
            }
            // Zero passes the test: Set(ct, null, null, 0, 2048, -1) stores offset 0 and size 2048
            // and keeps the current part size.
            if (0 <= nFileOffset)
            {
                m_nFileOffset = nFileOffset;
            }
            if (0 <= nFileSize)
            {
                m_nFileSize = nFileSize;
            }
            if (0 <= nFilePartSize)
            {
                m_nFilePartSize = nFilePartSize;
            }
        }


        #endregion

        #region プロパティー

        /// <summary>
        /// These setters write straight to the fields and bypass Set's filters, so they can store
        /// null or a negative number.
        /// </summary>
        public string ContentType
        {
            get { return m_strContentType; }
            set { m_strContentType = value; }
        }
        public string SessionId
        {
            get { return m_strSessionId; }
            set { m_strSessionId = value; }
        }
        public string AutobackupId
        {
            get { return m_strAutobackupId; }
            set { m_strAutobackupId = value; }
        }
        public long FileOffset
        {
            get { return m_nFileOffset; }
            set { m_nFileOffset = value; }
        }
        public long FileSize
        {
            get { return m_nFileSize; }
            set { m_nFileSize = value; }
        }
        public long FilePartSize
        {
            get { return m_nFilePartSize; }
            set { m_nFilePartSize = value; }
        }

        #endregion
        #region IDisposable メンバー

        /// <summary>
        /// 破棄処理
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄するときtrue</param>
        protected virtual void Dispose(bool disposing)
        {
            // When disposing is false nothing runs, since the object holds only managed strings
            // and numbers.
            if (disposing)
                this.Clear();
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
