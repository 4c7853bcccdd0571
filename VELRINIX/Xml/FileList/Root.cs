/*
 * Parses a response document with a folders element and a files element into a Root through
 * XmlSerializer, holding them as a Folders object and a Files object. Load returns the filled
 * Root, or reports the exception and returns null. Clear and Dispose call Clear on whichever of
 * the two objects is present instead of dropping them.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace VELRINIX.Xml.FileList
{
    /// <summary>
    /// XML出力用ルートクラス
    /// </summary>
    [XmlRoot("response")]
    public class Root : IDisposable
    {
        /// <summary>
        /// ディレクトリリスト
        /// </summary>
        private Folders m_Folders = null;
        /// <summary>
        /// ファイルリスト
        /// </summary>
        private Files m_Files = null;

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
                // The root must be a response element in no namespace. Null input, another root or
                // malformed XML makes this throw into the catch below.
                objResult = new XmlSerializer(typeof(Root)).Deserialize(objStream) as Root;
            }
            catch (Exception objException)
            {
                Bratadex.Utils.BaseLog.WriteErrorLogWithException(
                    "c:\\users\\developer\\repos\\wfbs.pctool.win\\src\\velrinix\\syvario\\Utils/XmlData.h",
                    "VELRINIX::Xml::FileList::Root::Load", 1340, Bratadex.Utils.BaseError.GetErrorMessage(Bratadex.Utils.BaseError.ErrorCode.Flets_XmlParse), objException);

                System.Diagnostics.Debug.WriteLine(objException);
                // Null is the only failure signal Load gives, so callers must check for it.
                return null;
            }

            return objResult;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Root()
        {
            // Both references start null and are assigned only by the serializer or the setters,
            // so a response missing folders or files leaves that property null.
            this.Clear();
        }

        /// <summary>
        /// データ初期化
        /// </summary>
        public void Clear()
        {
            // Each child is tested separately because either one can be absent.
            if (m_Folders != null)
            {
                m_Folders.Clear();
            }
            if (m_Files != null)
            {
                m_Files.Clear();
            }
        }

        /// <summary>
        /// ディレクトリリスト
        /// </summary>
        [XmlElement("folders")]
        public Folders Folders
        {
            get { return m_Folders; }
            set { m_Folders = value; }
        }

        /// <summary>
        /// ファイルリスト
        /// </summary>
        [XmlElement("files")]
        public Files Files
        {
            get { return m_Files; }
            set { m_Files = value; }
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄するときtrue</param>
        protected virtual void Dispose(bool disposing)
        {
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
}
