/*
 * Parses a response document carrying one autobackup_id element into a Root through XmlSerializer.
 * Load returns the filled object, or reports the exception and returns null. Clear and Dispose
 * only reset the ID to an empty string.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace VELRINIX.Xml.AutobackupStart
{
    /// <summary>
    /// XML出力用ルートクラス
    /// </summary>
    [XmlRoot("response")]
    public class Root : IDisposable
    {
        /// <summary>
        /// 自動バックアップID
        /// </summary>
        private string m_strAutobackupId = null;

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
                // The root must be response in no namespace. Null input, a different root or
                // malformed text throws here and is handled by the catch below.
                objResult = new XmlSerializer(typeof(Root)).Deserialize(objStream) as Root;
            }
            catch (Exception objException)
            {
                Bratadex.Utils.BaseLog.WriteErrorLogWithException(
                    "c:\\users\\developer\\repos\\wfbs.pctool.win\\src\\velrinix\\syvario\\Utils/XmlData.h",
                    "VELRINIX::Xml::AutobackupStart::Root::Load", 2153, Bratadex.Utils.BaseError.GetErrorMessage(Bratadex.Utils.BaseError.ErrorCode.Flets_XmlParse), objException);

                System.Diagnostics.Debug.WriteLine(objException);
                // Parse failures reach callers as null, not as an exception.
                return null;
            }

            return objResult;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Root()
        {
            // Starting at empty means a response lacking autobackup_id gives an empty AutobackupId
            // rather than null.
            m_strAutobackupId = string.Empty;
        }

        /// <summary>
        /// データ初期化
        /// </summary>
        public void Clear()
        {
            m_strAutobackupId = string.Empty;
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
        /// 破棄処理
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄するときtrue</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // This is the same reset as Clear, and the instance remains usable after disposal.
                m_strAutobackupId = string.Empty;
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
