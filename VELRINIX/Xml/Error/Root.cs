/*
 * Turns an XML error reply whose root is "response" into its error_code and error_message strings.
 * Load feeds the text through an XmlSerializer built for this type; the serializer calls the
 * public constructor and then sets each property whose element is present. Any exception is logged
 * and swallowed, so callers get null and must check for it before reading the properties.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace VELRINIX.Xml.Error
{
    /// <summary>
    /// エラーレスポンス（200以外のHTTPステータスと共に返る）
    /// </summary>
    [XmlRoot("response")]
    public class Root : IDisposable
    {
        /// <summary>
        /// エラーコード
        /// </summary>
        private string m_strErrorCode = null;
        /// <summary>
        /// エラーメッセージ
        /// </summary>
        private string m_strErrorMessage = null;

        /// <summary>
        /// Xmlデータをロードする
        /// </summary>
        /// <param name="strXml">Xml文字列</param>
        public static Root Load(string strXml)
        {
            // Returns null on a null string, malformed XML or a root other than "response".
            Root objResult = null;

            try
            {
                StringReader objStream = new StringReader(strXml);
                objResult = new XmlSerializer(typeof(Root)).Deserialize(objStream) as Root;
            }
            catch (Exception objException)
            {
                Bratadex.Utils.BaseLog.WriteErrorLogWithException(
                    "Utils/XmlData.h",
                    "VELRINIX::Xml::Error::Root::Load", 44, Bratadex.Utils.BaseError.GetErrorMessage(Bratadex.Utils.BaseError.ErrorCode.Flets_XmlParse), objException);

                System.Diagnostics.Debug.WriteLine(objException);
                // The exception goes no further than the log and the debug output, so every kind
                // of parse failure looks the same to the caller.
                return null;
            }

            return objResult;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Root()
        {
            // Starting from empty strings means an element missing from the reply leaves its
            // property empty instead of null.
            Clear();
        }

        /// <summary>
        /// データ初期化
        /// </summary>
        public void Clear()
        {
            m_strErrorCode = string.Empty;
            m_strErrorMessage = string.Empty;
        }

        /// <summary>
        /// エラーコード
        /// </summary>
        [XmlElement("error_code")]
        public string ErrorCode
        {
            get { return m_strErrorCode; }
            set { m_strErrorCode = value; }
        }

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        [XmlElement("error_message")]
        public string ErrorMessage
        {
            get { return m_strErrorMessage; }
            set { m_strErrorMessage = value; }
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄するときtrue</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the two strings are reset; the instance holds nothing else to release and
                // can still be read afterwards, giving empty values.
                Clear();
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
