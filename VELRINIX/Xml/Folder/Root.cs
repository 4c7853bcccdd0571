/*
 * Parses a response document carrying one file_id element into a Root through XmlSerializer. Load
 * returns the filled object, or reports the exception and returns null. Clear and Dispose only
 * reset FileId to an empty string.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace VELRINIX.Xml.Folder
{
    /// <summary>
    /// XML出力用ルートクラス
    /// </summary>
    [XmlRoot("response")]
    public class Root : IDisposable
    {
        /// <summary>
        /// ファイルID
        /// </summary>
        private string m_strFileId = null;

        /// <summary>
        /// Xmlデータをロードする
        /// </summary>
        /// <param name="strXml">Xml文字列</param>
        public static Root Load(string strXml)
        {
            Root objResult = null;

            try
            {
                StringReader objStream = new StringReader(strXml);
                // The root must be response in no namespace. Null input, any other root or
                // malformed text throws and is handled by the catch below.
                objResult = new XmlSerializer(typeof(Root)).Deserialize(objStream) as Root;
            }
            catch (Exception objException)
            {
                Bratadex.Utils.BaseLog.WriteErrorLogWithException(
                    "c:\\users\\developer\\repos\\wfbs.pctool.win\\src\\velrinix\\syvario\\Utils/XmlData.h",
                    "VELRINIX::Xml::Folder::Root::Load", 2009, Bratadex.Utils.BaseError.GetErrorMessage(Bratadex.Utils.BaseError.ErrorCode.Flets_XmlParse), objException);

                System.Diagnostics.Debug.WriteLine(objException);
                // Parse failures come back as null rather than as an exception.
                return null;
            }

            return objResult;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Root()
        {
            // Starting at empty means a response without file_id yields an empty FileId, not null.
            m_strFileId = string.Empty;
        }

        /// <summary>
        /// データ初期化
        /// </summary>
        public void Clear()
        {
            m_strFileId = string.Empty;
        }

        /// <summary>
        /// ファイルID
        /// </summary>
        [XmlElement("file_id")]
        public string FileId
        {
            get { return m_strFileId; }
            set { m_strFileId = value; }
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄するときtrue</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // This is the same reset as Clear, and nothing else is released.
                m_strFileId = string.Empty;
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
