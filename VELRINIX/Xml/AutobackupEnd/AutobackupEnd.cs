/*
 * Maps an XML document whose root element is response, holding one history element, onto a Root
 * that owns a History, using XmlSerializer. Root.Load is the entry point: it parses a string and
 * returns the filled Root, or reports the exception and returns null when parsing fails. Every
 * history value, including counts, sizes and times, is kept as the raw element text with no
 * conversion. History's constructor empties all fields, so elements missing from the document read
 * as empty strings. Clear and Dispose on Root empty the History in place rather than dropping it.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace VELRINIX.Xml.AutobackupEnd
{
    /// <summary>
    /// バックアップ履歴情報
    /// </summary>
    public class History : IDisposable
    {
        /// <summary>
        /// 自動バックアップID
        /// </summary>
        private string m_strAutobackupId = null;
        /// <summary>
        /// Each of these fields backs the property with the same stem and holds the text of the
        /// matching snake_case element unchanged. For example, a backup_file_size of "1024" stays
        /// the string "1024".
        /// </summary>
        private string m_strClientAutobackupId = null;
        private string m_strBackupStartAt = null;
        private string m_strBackupEndAt = null;
        private string m_strFromFolder = null;
        private string m_strToFolder = null;
        private string m_strBackupFileCount = null;
        private string m_strBackupFileSize = null;
        private string m_strBackupFileSizeText = null;
        private string m_strStatus = null;
        private string m_strErrorStatus = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public History()
        {
            this.Clear();
        }

        /// <summary>
        /// データ初期化
        /// </summary>
        public void Clear()
        {
            // Empty rather than null lets callers read any property without a null check, unless a
            // setter has assigned null.
            m_strAutobackupId = string.Empty;
            m_strClientAutobackupId = string.Empty;
            m_strBackupStartAt = string.Empty;
            m_strBackupEndAt = string.Empty;
            m_strFromFolder = string.Empty;
            m_strToFolder = string.Empty;
            m_strBackupFileCount = string.Empty;
            m_strBackupFileSize = string.Empty;
            m_strBackupFileSizeText = string.Empty;
            m_strStatus = string.Empty;
            m_strErrorStatus = string.Empty;
        }


        /// <summary>
        /// 自動バックアップID
        /// </summary>
        [XmlElement("autobackup_id")]
        public string AutobackupId
        {
            get { return m_strAutobackupId; }
            set { m_strAutobackupId = value; }
        }

        /// <summary>
        /// XmlSerializer matches child elements by these names exactly. If a name differs from the
        /// incoming element, that element is ignored by default and the property keeps its empty
        /// value.
        /// </summary>
        [XmlElement("client_autobackup_id")]
        public string ClientAutobackupId
        {
            get { return m_strClientAutobackupId; }
            set { m_strClientAutobackupId = value; }
        }

        [XmlElement("backup_start_at")]
        public string BackupStartAt
        {
            get { return m_strBackupStartAt; }
            set { m_strBackupStartAt = value; }
        }

        [XmlElement("backup_end_at")]
        public string BackupEndAt
        {
            get { return m_strBackupEndAt; }
            set { m_strBackupEndAt = value; }
        }

        [XmlElement("from_folder")]
        public string FromFolder
        {
            get { return m_strFromFolder; }
            set { m_strFromFolder = value; }
        }

        [XmlElement("to_folder")]
        public string ToFolder
        {
            get { return m_strToFolder; }
            set { m_strToFolder = value; }
        }

        [XmlElement("backup_file_count")]
        public string BackupFileCount
        {
            get { return m_strBackupFileCount; }
            set { m_strBackupFileCount = value; }
        }

        [XmlElement("backup_file_size")]
        public string BackupFileSize
        {
            get { return m_strBackupFileSize; }
            set { m_strBackupFileSize = value; }
        }

        [XmlElement("backup_file_size_text")]
        public string BackupFileSizeText
        {
            get { return m_strBackupFileSizeText; }
            set { m_strBackupFileSizeText = value; }
        }

        [XmlElement("status")]
        public string Status
        {
            get { return m_strStatus; }
            set { m_strStatus = value; }
        }

        [XmlElement("error_status")]
        public string ErrorStatus
        {
            get { return m_strErrorStatus; }
            set { m_strErrorStatus = value; }
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄するときtrue</param>
        protected virtual void Dispose(bool disposing)
        {
            // Disposing only empties the strings, so the instance can be filled and read again
            // afterwards.
            if (disposing)
                Clear();
        }
        /// <summary>
        /// 破棄処理
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// XML出力用ルートクラス
    /// </summary>
    [XmlRoot("response")]
    public class Root : IDisposable
    {
        /// <summary>
        /// バックアップ履歴情報
        /// </summary>
        private History m_History = null;

        /// <summary>
        /// Xmlデータをロードする
        /// </summary>
        /// <param name="strXml">Xml文字列</param>
        public static Root Load(string strXml)
        {
            Root objResult = null;

            try
            {
                // A null strXml makes the StringReader constructor throw, and the catch below
                // turns that into a null return.
                StringReader objStream = new StringReader(strXml);
                // The document's root must be a response element in no namespace. Any other root,
                // or text that is not well-formed XML, makes Deserialize throw.
                objResult = new XmlSerializer(typeof(Root)).Deserialize(objStream) as Root;
            }
            catch (Exception objException)
            {
                // On failure, the XML-parse error message and the exception are passed to
                // WriteErrorLogWithException. The string and number arguments are fixed for this
                // method.
                Bratadex.Utils.BaseLog.WriteErrorLogWithException(
                    "c:\\users\\developer\\repos\\wfbs.pctool.win\\src\\velrinix\\syvario\\Utils/XmlData.h",
                    "VELRINIX::Xml::AutobackupEnd::Root::Load", 2338, Bratadex.Utils.BaseError.GetErrorMessage(Bratadex.Utils.BaseError.ErrorCode.Flets_XmlParse), objException);

                System.Diagnostics.Debug.WriteLine(objException);
                // Parse failures surface as a null return rather than an exception, so callers
                // must check for null before reading History.
                return null;
            }

            return objResult;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Root()
        {
            // History stays null until the serializer or a caller assigns it, so a response
            // without a history element yields a Root whose History is null.
            if (m_History != null)
            {
                m_History.Clear();
            }
        }

        /// <summary>
        /// データ初期化
        /// </summary>
        public void Clear()
        {
            // The History object is emptied but kept, so anyone still holding the reference from
            // the property sees the same empty values.
            if (m_History != null)
            {
                m_History.Clear();
            }
        }

        /// <summary>
        /// バックアップ履歴情報
        /// </summary>
        [XmlElement("history")]
        public History History
        {
            get { return m_History; }
            set { m_History = value; }
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄するときtrue</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_History != null)
                {
                    // This only clears the History, which has the same effect as History.Dispose
                    // as written, because that method just runs Clear.
                    m_History.Clear();
                }
            }
        }
        /// <summary>
        /// 破棄処理
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
