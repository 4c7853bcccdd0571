/*
 * Turns a login-session check reply, an XML document whose root is "response", into an object
 * holding its session_status text. Load deserializes it with XmlSerializer and turns any failure
 * into a logged null. Clear and Dispose both reset the status to empty.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace VELRINIX.Xml.CheckLogin
{
    /// <summary>
    /// ログインセッション状態チェックのレスポンス
    /// </summary>
    [XmlRoot("response")]
    public class Root : IDisposable
    {
        /// <summary>
        /// セッション状態（1:有効 0:無効）
        /// </summary>
        private string m_strSessionStatus = null;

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
                // XmlSerializer first builds the object through the public parameterless
                // constructor, then sets SessionStatus from the session_status element if one is
                // present.
                objResult = new XmlSerializer(typeof(Root)).Deserialize(objStream) as Root;
            }
            catch (Exception objException)
            {
                Bratadex.Utils.BaseLog.WriteErrorLogWithException(
                    "Utils/XmlData.h",
                    "VELRINIX::Xml::CheckLogin::Root::Load", 40, Bratadex.Utils.BaseError.GetErrorMessage(Bratadex.Utils.BaseError.ErrorCode.Flets_XmlParse), objException);

                System.Diagnostics.Debug.WriteLine(objException);
                // The exception is swallowed here, so callers only ever see null and must check
                // for it.
                return null;
            }

            return objResult;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Root()
        {
            // A reply without session_status keeps this empty string, so test for empty, not null.
            m_strSessionStatus = string.Empty;
        }

        /// <summary>
        /// データ初期化
        /// </summary>
        public void Clear()
        {
            m_strSessionStatus = string.Empty;
        }

        /// <summary>
        /// セッション状態
        /// </summary>
        [XmlElement("session_status")]
        public string SessionStatus
        {
            // The value is the reply text as sent; nothing here checks its form or range.
            get { return m_strSessionStatus; }
            set { m_strSessionStatus = value; }
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄するときtrue</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposing only resets the field, so a disposed instance still reads as an empty
                // status.
                m_strSessionStatus = string.Empty;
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
