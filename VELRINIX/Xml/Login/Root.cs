/*
 * Turns a login response XML document, whose root element is "response", into an object holding
 * eight string fields of account and session details. Load parses the text with XmlSerializer. The
 * serializer calls the public constructor, so Clear runs first, and then sets each property from
 * the child element of the same name. Any element missing from the XML leaves its field as an
 * empty string. If parsing fails, Load logs the error and returns null, so callers must check the
 * result. Dispose only empties the fields.
 */
namespace VELRINIX.Xml.Login
{
    using System;
    using System.IO;
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <summary>
    /// ログインレスポンス
    /// </summary>
    [XmlRoot("response")]
    public class Root : IDisposable
    {
        /// <summary>
        /// Clear sets every backing field to string.Empty. A field is null only if a setter is
        /// given null.
        /// </summary>
        private string m_strAccountId;          // アカウントID
        private string m_strLoginId;            // ログインID
        private string m_strNickname;           // ニックネーム
        private string m_strEmail;              // メールアドレス
        private string m_strRegistration;       // 登録日
        private string m_strAuthority;          // 権限
        private string m_strUserStatus;         // ユーザーステータス
        private string m_strSessionId;          // セッションID

        /// <summary>
        /// ロード
        /// </summary>
        /// <param name="strXml">XML文字列</param>
        /// <returns>ロード内容</returns>
        public static Root Load(string strXml)
        {
            Root objResult = null;

            try
            {
                // XML解析開始
                StringReader objStream = new StringReader(strXml);
                // The serializer expects the root element "response". Malformed text or a
                // different root element makes it throw, and the catch below handles that.
                objResult = new XmlSerializer(typeof(Root)).Deserialize(objStream) as Root;

            }
            catch (Exception e)
            {
                // The error is logged with the XML parse error code and the exception. Load then
                // returns null instead of rethrowing, so callers see a bad response only as a null
                // result.
                Bratadex.Utils.BaseLog.WriteErrorLogWithException(
                    "c:\\users\\developer\\repos\\wfbs.pctool.win\\src\\velrinix\\syvario\\Utils/XmlData.h",
                    "VELRINIX::Xml::Login::Root::Load",
                    43,
                    Bratadex.Utils.BaseError.GetErrorMessage(Bratadex.Utils.BaseError.ErrorCode.Flets_XmlParse),
                    e);
                Debug.WriteLine(e);
                return null;
            }

            return objResult;
        }

        /// <summary>
        /// Rootクラスのコンストラクタ
        /// </summary>
        public Root()
        {
            // 初期化
            Clear();
        }

        /// <summary>
        /// Dispose解放用メソッド
        /// </summary>
        /// <param name="bDisposing">Disposingを実行するか</param>
        protected virtual void Dispose(bool bDisposing)
        {
            // Dispose処理
            if (bDisposing)
            {
                // Disposing just resets the fields to empty strings. A disposed instance can still
                // be used and reads back empty values.
                Clear();
            }
        }

        /// <summary>
        /// 解放
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The standard dispose pattern: it stops a derived class that adds a finalizer from
            // running cleanup a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// クリア
        /// </summary>
        public void Clear()
        {
            m_strAccountId = string.Empty;          // アカウントID
            m_strLoginId = string.Empty;            // ログインID
            m_strNickname = string.Empty;           // ニックネーム
            m_strEmail = string.Empty;              // メールアドレス
            m_strRegistration = string.Empty;       // 登録日
            m_strAuthority = string.Empty;          // 権限
            m_strUserStatus = string.Empty;         // ユーザーステータス
            m_strSessionId = string.Empty;          // セッションID
        }

        /// <summary>
        /// XmlSerializer matches element names exactly and is case-sensitive. A name that differs
        /// leaves the property at the empty value Clear set.
        /// </summary>
        [XmlElement("account_id")]
        public string AccountId
        {
            get { return m_strAccountId; }
            set { m_strAccountId = value; }
        }

        [XmlElement("login_id")]
        public string LoginId
        {
            get { return m_strLoginId; }
            set { m_strLoginId = value; }
        }

        [XmlElement("nickname")]
        public string Nickname
        {
            get { return m_strNickname; }
            set { m_strNickname = value; }
        }

        [XmlElement("email")]
        public string Email
        {
            get { return m_strEmail; }
            set { m_strEmail = value; }
        }

        [XmlElement("registration")]
        public string Registration
        {
            get { return m_strRegistration; }
            set { m_strRegistration = value; }
        }

        [XmlElement("authority")]
        public string Authority
        {
            get { return m_strAuthority; }
            set { m_strAuthority = value; }
        }

        [XmlElement("user_status")]
        public string UserStatus
        {
            get { return m_strUserStatus; }
            set { m_strUserStatus = value; }
        }

        /// <summary>
        /// 以降の要求でヘッダに載せるセッションID
        /// </summary>
        [XmlElement("session_id")]
        public string SessionId
        {
            // This reads back as an empty string when the response had no session_id element.
            get { return m_strSessionId; }
            set { m_strSessionId = value; }
        }
    }
} // namespace VELRINIX.Xml.Login
