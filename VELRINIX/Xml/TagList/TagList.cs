/*
 * Maps a response document onto a Root that holds one Tags. Tags holds the count attribute as a
 * decimal and one Tag per tag element, and each Tag keeps its tag_name and use_time texts without
 * conversion. Root.Load parses a string through XmlSerializer and returns the tree, or reports the
 * exception and returns null. Clear and Dispose at each level reset values in place: strings
 * become empty, the count zero and the list empty, and no nested object is replaced.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace VELRINIX.Xml.TagList
{
    /// <summary>
    /// 世代管理リスト情報
    /// </summary>
    public class Tag : IDisposable
    {
        /// <summary>
        /// 世代管理名
        /// </summary>
        private string m_strTagName = null;
        /// <summary>
        /// 保存期間
        /// </summary>
        private string m_strUseTime = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Tag()
        {
            // Empties both fields, so a tag element missing either child reads as an empty string.
            this.Clear();
        }

        /// <summary>
        /// データ初期化
        /// </summary>
        public void Clear()
        {
            m_strTagName = string.Empty;
            m_strUseTime = string.Empty;
        }

        /// <summary>
        /// 世代管理名
        /// </summary>
        [XmlElement("tag_name")]
        public string TagName
        {
            get { return m_strTagName; }
            set { m_strTagName = value; }
        }

        /// <summary>
        /// 保存期間
        /// </summary>
        [XmlElement("use_time")]
        public string UseTime
        {
            // UseTime stays as the raw element text, and no unit or number parsing happens here.
            get { return m_strUseTime; }
            set { m_strUseTime = value; }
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
    /// <summary>
    /// 世代管理リスト
    /// </summary>
    public class Tags : IDisposable
    {
        /// <summary>
        /// 世代管理件数
        /// </summary>
        private decimal m_nCount = 0;
        /// <summary>
        /// Tagリスト
        /// </summary>
        private List<Tag> m_lstTag = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Tags()
        {
            // TagList is not created here and stays null until the serializer or the setter
            // assigns it.
            this.Clear();
        }

        /// <summary>
        /// データ初期化
        /// </summary>
        public void Clear()
        {
            m_nCount = (decimal)0;
            // The list is emptied in place rather than replaced, and the Tag objects it held are
            // dropped without being cleared.
            if (m_lstTag != null)
            {
                m_lstTag.Clear();
            }
        }

        /// <summary>
        /// 世代管理件数
        /// </summary>
        [XmlAttribute("count")]
        public decimal Count
        {
            // The serializer reads the count attribute as a decimal, separately from the tag
            // elements. For example, count="2" with three tag elements gives Count 2 and three
            // entries. A non-numeric count makes Load return null.
            get { return m_nCount; }
            set { m_nCount = value; }
        }

        /// <summary>
        /// Tagリスト
        /// </summary>
        [XmlElement("tag")]
        public List<Tag> TagList
        {
            // Each tag element directly under tags becomes one entry, kept in document order.
            get { return m_lstTag; }
            set { m_lstTag = value; }
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄するときtrue</param>
        protected virtual void Dispose(bool disposing)
        {
            // Disposing Tags empties the list but never disposes the Tag entries.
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
        /// 世代管理
        /// </summary>
        private Tags m_Tags = null;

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
                // The root must be response in no namespace. Null input, another root, a
                // non-numeric count or malformed XML throws into the catch.
                objResult = new XmlSerializer(typeof(Root)).Deserialize(objStream) as Root;
            }
            catch (Exception objException)
            {
                Bratadex.Utils.BaseLog.WriteErrorLogWithException(
                    "c:\\users\\developer\\repos\\wfbs.pctool.win\\src\\velrinix\\syvario\\Utils/XmlData.h",
                    "VELRINIX::Xml::TagList::Root::Load", 1524, Bratadex.Utils.BaseError.GetErrorMessage(Bratadex.Utils.BaseError.ErrorCode.Flets_XmlParse), objException);

                System.Diagnostics.Debug.WriteLine(objException);
                // Callers receive null instead of an exception and must check for it before using
                // Tags.
                return null;
            }

            return objResult;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Root()
        {
            // Tags stays null until it is assigned, so a response with no tags element leaves it
            // null.
            if (m_Tags != null)
            {
                m_Tags.Clear();
            }
        }

        /// <summary>
        /// データ初期化
        /// </summary>
        public void Clear()
        {
            if (m_Tags != null)
            {
                m_Tags.Clear();
            }
        }

        /// <summary>
        /// 世代管理
        /// </summary>
        [XmlElement("tags")]
        public Tags Tags
        {
            get { return m_Tags; }
            set { m_Tags = value; }
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄するときtrue</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_Tags != null)
                {
                    // This clears the nested Tags in place, which is what Tags.Dispose as written
                    // would also do.
                    m_Tags.Clear();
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
