/*
 * Maps a response document onto three levels of objects through XmlSerializer. Root keeps the
 * backup_file_count, backup_file_size and backup_file_size_text texts and one BackupFiles.
 * BackupFiles keeps the count attribute as a decimal and one BackupFile per backup_file element.
 * Each BackupFile keeps nine element texts. Root.Load is the entry point and returns null after
 * reporting the exception when parsing fails. Except for the count attribute, all values stay as
 * raw strings, and the constructors reset fields so missing elements read as empty strings or
 * zero. Clear and Dispose empty nested data in place rather than releasing it.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace VELRINIX.Xml.RestoreFileList
{
    /// <summary>
    /// バックアップファイル情報
    /// </summary>
    public class BackupFile : IDisposable
    {
        /// <summary>
        /// バックアップファイルID
        /// </summary>
        private string m_strFileId = null;
        /// <summary>
        /// ファイルパス
        /// </summary>
        private string m_strFilePath = null;
        /// <summary>
        /// ファイル相対パス
        /// </summary>
        private string m_strFileRelativePath = null;
        /// <summary>
        /// ファイル名
        /// </summary>
        private string m_strFileName = null;
        /// <summary>
        /// ファイルサイズ
        /// </summary>
        private string m_strFileSize = null;
        /// <summary>
        /// フォルダフラグ(0:ファイル、1:フォルダ)
        /// </summary>
        private string m_strFolderFlg = null;
        /// <summary>
        /// 最終アクセス日時
        /// </summary>
        private string m_strAtime = null;
        /// <summary>
        /// 最終更新日時
        /// </summary>
        private string m_strMtime = null;
        /// <summary>
        /// 隠しファイルフラグ(0:表示、1:隠し)
        /// </summary>
        private string m_strHiddenFlg = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BackupFile()
        {
            // Empties every field, so elements missing from a backup_file entry read as empty
            // strings after deserialization.
            this.Clear();
        }

        /// <summary>
        /// データ初期化
        /// </summary>
        public void Clear()
        {
            m_strFileId = string.Empty;
            m_strFilePath = string.Empty;
            m_strFileRelativePath = string.Empty;
            m_strFileName = string.Empty;
            m_strFileSize = string.Empty;
            // Flags, sizes and times are stored as text with no conversion, so comparisons must
            // use strings. For example, test FolderFlg == "1" rather than a number; no date
            // parsing happens for Atime or Mtime either.
            m_strFolderFlg = string.Empty;
            m_strAtime = string.Empty;
            m_strMtime = string.Empty;
            m_strHiddenFlg = string.Empty;
        }

        /// <summary>
        /// バックアップファイルID
        /// </summary>
        [XmlElement("file_id")]
        public string FileId
        {
            get { return m_strFileId; }
            set { m_strFileId = value; }
        }

        /// <summary>
        /// ファイルパス
        /// </summary>
        [XmlElement("file_path")]
        public string FilePath
        {
            get { return m_strFilePath; }
            set { m_strFilePath = value; }
        }

        /// <summary>
        /// ファイル相対パス
        /// </summary>
        [XmlElement("file_relative_path")]
        public string FileRelativePath
        {
            get { return m_strFileRelativePath; }
            set { m_strFileRelativePath = value; }
        }

        /// <summary>
        /// ファイル名
        /// </summary>
        [XmlElement("file_name")]
        public string FileName
        {
            get { return m_strFileName; }
            set { m_strFileName = value; }
        }

        /// <summary>
        /// ファイルサイズ
        /// </summary>
        [XmlElement("file_size")]
        public string FileSize
        {
            get { return m_strFileSize; }
            set { m_strFileSize = value; }
        }

        /// <summary>
        /// フォルダフラグ(0:ファイル、1:フォルダ)
        /// </summary>
        [XmlElement("folder_flg")]
        public string FolderFlg
        {
            get { return m_strFolderFlg; }
            set { m_strFolderFlg = value; }
        }

        /// <summary>
        /// 最終アクセス日時
        /// </summary>
        [XmlElement("atime")]
        public string Atime
        {
            get { return m_strAtime; }
            set { m_strAtime = value; }
        }

        /// <summary>
        /// 最終更新日時
        /// </summary>
        [XmlElement("mtime")]
        public string Mtime
        {
            get { return m_strMtime; }
            set { m_strMtime = value; }
        }

        /// <summary>
        /// 隠しファイルフラグ(0:表示、1:隠し)
        /// </summary>
        [XmlElement("hidden_flg")]
        public string HiddenFlg
        {
            get { return m_strHiddenFlg; }
            set { m_strHiddenFlg = value; }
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
    /// バックアップファイル情報リスト
    /// </summary>
    public class BackupFiles : IDisposable
    {
        /// <summary>
        /// 件数
        /// </summary>
        private decimal m_nCount = 0;
        /// <summary>
        /// バックアップファイル情報リスト
        /// </summary>
        private List<BackupFile> m_lstBackupFile = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BackupFiles()
        {
            // Clear never creates the list, so it stays null after this until the serializer or
            // the BackupFileList setter assigns one.
            this.Clear();
        }

        /// <summary>
        /// データ初期化
        /// </summary>
        public void Clear()
        {
            m_nCount = (decimal)0;
            // The list is emptied in place, not replaced, and its BackupFile entries are dropped
            // without being cleared themselves.
            if (m_lstBackupFile != null)
            {
                m_lstBackupFile.Clear();
            }
        }

        /// <summary>
        /// 件数
        /// </summary>
        [XmlAttribute("count")]
        public decimal Count
        {
            // The serializer parses the count attribute as a decimal, and a non-numeric value
            // makes Deserialize throw, so Root.Load returns null. The value is taken as given and
            // is not derived from the list. For example, count="3" with two backup_file elements
            // gives Count 3 and two entries.
            get { return m_nCount; }
            set { m_nCount = value; }
        }

        /// <summary>
        /// バックアップファイルリスト
        /// </summary>
        [XmlElement("backup_file")]
        public List<BackupFile> BackupFileList
        {
            // Because XmlElement is on a list, backup_file elements sit directly under
            // backup_files with no wrapper. Each one becomes one entry, in document order.
            get { return m_lstBackupFile; }
            set { m_lstBackupFile = value; }
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄するときtrue</param>
        protected virtual void Dispose(bool disposing)
        {
            // Dispose runs Clear, so disposing BackupFiles empties the list but never calls
            // Dispose on its entries.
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
        /// バックアップファイル件数
        /// </summary>
        private string m_strBackupFileCount = null;
        /// <summary>
        /// 復元したいファイルのサイズ(バイト)
        /// </summary>
        private string m_strBackupFileSize = null;
        /// <summary>
        /// 復元したいファイルのサイズ(表示用テキスト)
        /// </summary>
        private string m_strBackupFileSizeText = null;

        /// <summary>
        /// バックアップファイル情報
        /// </summary>
        private BackupFiles m_BackupFiles = null;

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
                // The root must be response in no namespace. Null input makes the StringReader
                // throw, and a different root, a non-numeric count or malformed XML makes
                // Deserialize throw; all of these land in the catch.
                objResult = new XmlSerializer(typeof(Root)).Deserialize(objStream) as Root;
            }
            catch (Exception objException)
            {
                // The XML-parse error message and the exception are passed to
                // WriteErrorLogWithException. The string and number arguments are fixed for this
                // method.
                Bratadex.Utils.BaseLog.WriteErrorLogWithException(
                    "c:\\users\\developer\\repos\\wfbs.pctool.win\\src\\velrinix\\syvario\\Utils/XmlData.h",
                    "VELRINIX::Xml::RestoreFileList::Root::Load", 1914, Bratadex.Utils.BaseError.GetErrorMessage(Bratadex.Utils.BaseError.ErrorCode.Flets_XmlParse), objException);

                System.Diagnostics.Debug.WriteLine(objException);
                // Parse failures become a null return, so callers must test for null before
                // walking BackupFiles.
                return null;
            }

            return objResult;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Root()
        {
            // This resets the three texts to empty. BackupFiles is still null here and stays null
            // if the response has no backup_files element.
            this.Clear();
        }

        /// <summary>
        /// データ初期化
        /// </summary>
        public void Clear()
        {
            m_strBackupFileCount = string.Empty;
            m_strBackupFileSize = string.Empty;
            m_strBackupFileSizeText = string.Empty;

            // Only the nested object is emptied. The reference survives, so a caller holding it
            // sees the cleared list.
            if (m_BackupFiles != null)
            {
                m_BackupFiles.Clear();
            }
        }

        /// <summary>
        /// バックアップファイル件数
        /// </summary>
        [XmlElement("backup_file_count")]
        public string BackupFileCount
        {
            // This text and BackupFiles.Count both come from the document, and nothing here checks
            // that they agree. One is a string element and the other a decimal attribute.
            get { return m_strBackupFileCount; }
            set { m_strBackupFileCount = value; }
        }

        /// <summary>
        /// 復元したいファイルのサイズ(バイト)
        /// </summary>
        [XmlElement("backup_file_size")]
        public string BackupFileSize
        {
            get { return m_strBackupFileSize; }
            set { m_strBackupFileSize = value; }
        }

        /// <summary>
        /// 復元したいファイルのサイズ(表示用テキスト)
        /// </summary>
        [XmlElement("backup_file_size_text")]
        public string BackupFileSizeText
        {
            get { return m_strBackupFileSizeText; }
            set { m_strBackupFileSizeText = value; }
        }

        /// <summary>
        /// バックアップファイル情報
        /// </summary>
        [XmlElement("backup_files")]
        public BackupFiles BackupFiles
        {
            get { return m_BackupFiles; }
            set { m_BackupFiles = value; }
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄するときtrue</param>
        protected virtual void Dispose(bool disposing)
        {
            // Disposal only runs Clear, so the Root can be reused afterwards.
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
