/*
 * Maps a response document onto a Root that holds one RestorePoints. RestorePoints holds the count
 * attribute as a decimal and one RestorePoint per restore_point element, and each RestorePoint
 * keeps its target_date text unparsed. Root.Load parses a string through XmlSerializer and returns
 * the tree, or reports the exception and returns null. Clear and Dispose at each level reset
 * values in place: the date becomes empty, the count zero and the list empty, while the references
 * stay.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace VELRINIX.Xml.RestorePointList
{
    /// <summary>
    /// 復元可能世代情報取得情報
    /// </summary>
    public class RestorePoint : IDisposable
    {
        /// <summary>
        /// RestorePoint日時
        /// </summary>
        private string m_strTargetDate = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RestorePoint()
        {
            // Starting at empty means a restore_point without target_date reads as an empty
            // string.
            m_strTargetDate = string.Empty;
        }

        /// <summary>
        /// データ初期化
        /// </summary>
        public void Clear()
        {
            m_strTargetDate = string.Empty;
        }

        /// <summary>
        /// RestorePoint日時
        /// </summary>
        [XmlElement("target_date")]
        public string TargetDate
        {
            // The date is kept as the element's raw text, and no date format is enforced or parsed
            // here.
            get { return m_strTargetDate; }
            set { m_strTargetDate = value; }
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄するときtrue</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_strTargetDate = string.Empty;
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
    /// <summary>
    /// 復元可能世代情報リスト
    /// </summary>
    public class RestorePoints : IDisposable
    {
        /// <summary>
        /// 世代管理件数
        /// </summary>
        private decimal m_nCount = 0;
        /// <summary>
        /// RestorePointリスト
        /// </summary>
        private List<RestorePoint> m_lstRestorePoint = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RestorePoints()
        {
            // The list is not created here, so RestorePointList stays null until the serializer or
            // the setter assigns it.
            this.Clear();
        }

        /// <summary>
        /// データ初期化
        /// </summary>
        public void Clear()
        {
            // The null check covers an instance whose list was never assigned. Otherwise the list
            // is emptied in place and its entries are dropped without being cleared.
            m_nCount = (decimal)0;
            if (m_lstRestorePoint != null)
            {
                m_lstRestorePoint.Clear();
            }
        }

        /// <summary>
        /// 世代管理件数
        /// </summary>
        [XmlAttribute("count")]
        public decimal Count
        {
            // The serializer parses this from the count attribute as a decimal, independently of
            // the list, so it need not equal RestorePointList.Count. A non-numeric attribute makes
            // Load return null.
            get { return m_nCount; }
            set { m_nCount = value; }
        }

        /// <summary>
        /// RestorePointリスト
        /// </summary>
        [XmlElement("restore_point")]
        public List<RestorePoint> RestorePointList
        {
            // Each restore_point element directly under restore_points becomes one entry, in
            // document order.
            get { return m_lstRestorePoint; }
            set { m_lstRestorePoint = value; }
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄するときtrue</param>
        protected virtual void Dispose(bool disposing)
        {
            // Disposing empties the list but does not call Dispose on the RestorePoint entries.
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
        private RestorePoints m_RestorePoints = null;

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
                // The root must be response in no namespace. Null input, another root, a bad count
                // attribute or malformed XML throws into the catch below.
                objResult = new XmlSerializer(typeof(Root)).Deserialize(objStream) as Root;
            }
            catch (Exception objException)
            {
                Bratadex.Utils.BaseLog.WriteErrorLogWithException(
                    "c:\\users\\developer\\repos\\wfbs.pctool.win\\src\\velrinix\\syvario\\Utils/XmlData.h",
                    "VELRINIX::Xml::RestorePointList::Root::Load", 1691, Bratadex.Utils.BaseError.GetErrorMessage(Bratadex.Utils.BaseError.ErrorCode.Flets_XmlParse), objException);

                System.Diagnostics.Debug.WriteLine(objException);
                // Parse failures surface only as this null, so callers must check it before
                // reading RestorePoints.
                return null;
            }

            return objResult;
        }


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Root()
        {
            // RestorePoints stays null until it is assigned, so a response without restore_points
            // yields a Root whose RestorePoints is null.
            if (m_RestorePoints != null)
            {
                m_RestorePoints.Clear();
            }
        }

        /// <summary>
        /// データ初期化
        /// </summary>
        public void Clear()
        {
            // The nested object is emptied, not replaced, so earlier readers of the property see
            // the cleared state.
            if (m_RestorePoints != null)
            {
                m_RestorePoints.Clear();
            }
        }

        /// <summary>
        /// 世代管理
        /// </summary>
        [XmlElement("restore_points")]
        public RestorePoints RestorePoints
        {
            get { return m_RestorePoints; }
            set { m_RestorePoints = value; }
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄するときtrue</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_RestorePoints != null)
                {
                    // This clears the nested object without calling its Dispose. The effect is the
                    // same, because RestorePoints.Dispose as written only runs Clear.
                    m_RestorePoints.Clear();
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
