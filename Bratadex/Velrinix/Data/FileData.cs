/*
 * Describes one file or folder entry: identifiers, path, name, times, size, URLs, flags and a list
 * of tags. FileDataList collects these entries and keeps folder, file and byte totals beside them.
 * FromFileAttribute builds an entry from a FileAttribute and sets the kind character to '1' for
 * directories and '2' otherwise. SetBackupFileData later copies an entry into a BackupFileData,
 * turning kind '1' into the folder flag and cutting a leading directory off the path to form a
 * relative path. Assignment, equality and Clear all work through every field, tag list included.
 * The constructors therefore create that list before they call Clear.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Diagnostics;

using Bratadex.Utils;
using DATA = Bratadex.TeltaNix;

namespace Bratadex.Velrinix.Data
{
    using Debug = System.Diagnostics.Debug;
    public class FileData : IDisposable
    {
        #region  レイアウト
        /// <summary>
        /// Kind character. FromFileAttribute writes '1' for a directory and '2' otherwise,
        /// SetBackupFileData treats only '1' as a folder, and Clear leaves '\0'.
        /// </summary>
        private char m_cType;
        private string m_strFileId;
        private string m_strFilePath;
        private char m_cFileType;
        /// <summary>
        /// Kept apart from m_cType. FromFileAttribute never sets it, and SetBackupFileData takes
        /// its folder flag from m_cType instead.
        /// </summary>
        private char m_cFolderFlag;
        private string m_strFileName;
        private string m_strSaveTime;
        private string m_strModifiedTime;
        private long m_nFileSize;
        private string m_strExtension;
        private string m_strThumbUrl;
        private string m_strPreviewUrl;
        private char m_cShareStatus;
        /// <summary>
        /// Access and modification times, held as 32-bit ints. They are copied unchanged from
        /// FileAttribute and passed unchanged into BackupFileData's LastAccess and LastModified.
        /// </summary>
        private int m_t32Atime;
        private int m_t32Mtime;
        private bool m_bHiddenFlag;
        /// <summary>
        /// Created by each constructor and otherwise replaced only through the TagDataList setter.
        /// Clear, op_Assign, op_Equality and Dispose all use it directly, with no null check.
        /// </summary>
        private TagDataList m_lstTagData;
        #endregion

        #region  ルーチン

        /// <summary>
        /// Returns null when construction throws OutOfMemoryException, after logging it.
        /// FromFileAttribute relies on this null to bail out.
        /// </summary>
        public static FileData
        Create()
        {
            // 戻り値
            FileData pData = null;
            try
            {
                pData = new FileData();
            }
            catch (OutOfMemoryException E)
            {
                Debug.WriteLine(E);
                BaseLog.WriteErrorLogWithException(
                    "FileData.cpp",
                    "Bratadex::Velrinix::Data::FileData::Create",
                    45,
                    BaseError.GetErrorMessage((int)BaseError.Error.ALLOC),
                    E);
            }
            return pData;
        }

        /// <summary>
        /// Returns null when fa is null or when Create failed. Only the kind, path, name, size,
        /// times and hidden flag come from fa. Every other string is set empty and every other
        /// character '\0', so the entry has no id, extension or URLs until something sets them.
        /// </summary>
        public static FileData
        FromFileAttribute(FileAttribute fa)
        {
            if (fa == null)
            {
                return null;
            }

            FileData fd = FileData.Create();
            if (fd == null)
            {
                return null;
            }

            // Path.GetFileName keeps what follows the last directory separator, so "docs/a.txt"
            // gives "a.txt", and a path ending in a separator gives an empty name.
            string strFileName = Path.GetFileName(fa.FilePath);

            char cType;
            if (fa.Dir)
            {
                cType = '1';
            }
            else
            {
                cType = '2';
            }
            // The folder flag and the tag list are not touched here, so they keep what Clear left:
            // '\0' and an empty list.
            fd.m_cType = cType;
            fd.m_strFileId = string.Empty;
            fd.m_strFilePath = fa.FilePath;
            fd.m_cFileType = '\0';
            fd.m_strFileName = strFileName;
            fd.m_strSaveTime = string.Empty;
            fd.m_strModifiedTime = string.Empty;
            fd.m_nFileSize = fa.FileSize;
            fd.m_strExtension = string.Empty;
            fd.m_strThumbUrl = string.Empty;
            fd.m_strPreviewUrl = string.Empty;
            fd.m_cShareStatus = '\0';
            fd.m_t32Atime = fa.Atime;
            fd.m_t32Mtime = fa.Mtime;
            fd.m_bHiddenFlag = fa.Hidden;

            return fd;
        }

        public FileData(
            FileData data)
        {
            // The list must exist before Clear runs, because Clear calls m_lstTagData.Clear() and
            // would throw NullReferenceException on a null field.
            m_lstTagData = new TagDataList();
            Clear();
            op_Assign(data);
        }
        public FileData()
        {
            // Same order as the copy constructor: create the list first, then Clear, which empties
            // it.
            m_lstTagData = new TagDataList();
            Clear();
        }

        protected virtual void
            Dispose(
            bool disposing)
        {
            if (disposing)
            {
                __VelrinixDataFileData();
            }
        }

        public void
        Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clear runs before the list is disposed, because Clear still calls into the list. The
        /// list is disposed only if its runtime type implements IDisposable, and the field keeps
        /// pointing at it afterwards.
        /// </summary>
        private void
        __VelrinixDataFileData()
        {
            // アンマネージ
            Clear();
            // マネージ
            IDisposable disposable = m_lstTagData as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        // 代入演算子
        public FileData
        op_Assign(
            FileData data)
        {
            // Characters, numbers and booleans are copied by value, and strings are immutable, so
            // none of these assignments ties the two objects together.
            m_cType = data.m_cType;
            m_strFileId = data.m_strFileId;
            m_strFilePath = data.m_strFilePath;
            m_cFileType = data.m_cFileType;
            m_cFolderFlag = data.m_cFolderFlag;
            m_strFileName = data.m_strFileName;
            m_strSaveTime = data.m_strSaveTime;
            m_strModifiedTime = data.m_strModifiedTime;
            m_nFileSize = data.m_nFileSize;
            m_strExtension = data.m_strExtension;
            m_strThumbUrl = data.m_strThumbUrl;
            m_strPreviewUrl = data.m_strPreviewUrl;
            m_cShareStatus = data.m_cShareStatus;
            m_t32Atime = data.m_t32Atime;
            m_t32Mtime = data.m_t32Mtime;
            m_bHiddenFlag = data.m_bHiddenFlag;
            // ---
            m_lstTagData.Clear();
            // This object keeps its own list object, which has just been emptied, and refills it
            // with data's entries. The TagData items are added as they are and are not rebuilt
            // here.
            m_lstTagData.AddRange(data.m_lstTagData);

            return this;
        }

        // 等価演算子
        public bool
        op_Equality(
            FileData data)
        {
            // Every field is checked in declaration order, and the first mismatch returns false.
            // Strings compare by content, and chars, numbers and flags compare by value.
            if (m_cType != data.m_cType)
            {
                return false;
            }
            if (m_strFileId != data.m_strFileId)
            {
                return false;
            }
            if (m_strFilePath != data.m_strFilePath)
            {
                return false;
            }
            if (m_cFileType != data.m_cFileType)
            {
                return false;
            }
            if (m_cFolderFlag != data.m_cFolderFlag)
            {
                return false;
            }
            if (m_strFileName != data.m_strFileName)
            {
                return false;
            }
            if (m_strSaveTime != data.m_strSaveTime)
            {
                return false;
            }
            if (m_strModifiedTime != data.m_strModifiedTime)
            {
                return false;
            }
            if (m_nFileSize != data.m_nFileSize)
            {
                return false;
            }
            if (m_strExtension != data.m_strExtension)
            {
                return false;
            }
            if (m_strThumbUrl != data.m_strThumbUrl)
            {
                return false;
            }
            if (m_strPreviewUrl != data.m_strPreviewUrl)
            {
                return false;
            }
            if (m_cShareStatus != data.m_cShareStatus)
            {
                return false;
            }
            if (m_t32Atime != data.m_t32Atime)
            {
                return false;
            }
            if (m_t32Mtime != data.m_t32Mtime)
            {
                return false;
            }
            if (m_bHiddenFlag != data.m_bHiddenFlag)
            {
                return false;
            }
            // Tag lists must have the same count and must match position by position, so the same
            // tags in a different order make two entries unequal.
            if (m_lstTagData.Count != data.m_lstTagData.Count)
            {
                return false;
            }
            for (int n = 0;
                n < m_lstTagData.Count;
                ++n)
            {
                TagData tagData_n = m_lstTagData[n];
                TagData data_tagData_n = data.m_lstTagData[n];
                // Each pair of tags is compared through TagData.op_Inequality. A true result for
                // any index ends the loop with false.
                if (tagData_n.op_Inequality(data_tagData_n))
                {
                    return false;
                }
            }

            return true;
        }
        public bool
        op_Inequality(
            FileData data)
        {
            return !op_Equality(data);
        }

        public void
        Clear()
        {
            // Clear resets to empty strings, '\0' characters, zero numbers and false, and it
            // empties the tag list in place rather than replacing it.
            m_cType = '\0';
            m_strFileId = string.Empty;
            m_strFilePath = string.Empty;
            m_cFileType = '\0';
            m_cFolderFlag = '\0';
            m_strFileName = string.Empty;
            m_strSaveTime = string.Empty;
            m_strModifiedTime = string.Empty;
            m_nFileSize = 0;
            m_strExtension = string.Empty;
            m_strThumbUrl = string.Empty;
            m_strPreviewUrl = string.Empty;
            m_cShareStatus = '\0';
            m_t32Atime = 0;
            m_t32Mtime = 0;
            m_bHiddenFlag = false;
            m_lstTagData.Clear();
        }

        /// <summary>
        /// Fills an existing BackupFileData from this entry and returns false only when that object
        /// is null. The parameter is passed by ref, but the reference itself is never replaced,
        /// only the object's members. Target is reset to false, Status and ErrorStatus to '\0', and
        /// both relative-path fields receive the same value.
        /// </summary>
        public bool SetBackupFileData(
            ref DATA.BackupFileData datBackupFileData, string strDirPath)
        {
            if (datBackupFileData == null)
            {
                return false;
            }

            string strFileRelativePath = string.Empty;
            // When strDirPath is non-empty and is a prefix of the file path, the prefix plus one
            // more character, the separator, is dropped. For example, directory "/data" and path
            // "/data/sub/a.txt" give "sub/a.txt". Otherwise the full path is used unchanged.
            if (false == string.IsNullOrEmpty(strDirPath) &&
                m_strFilePath.StartsWith(strDirPath))
            {
                strFileRelativePath = m_strFilePath.Substring(strDirPath.Length + 1);
            }
            else
            {
                strFileRelativePath = m_strFilePath;
            }

            datBackupFileData.FileId = m_strFileId;
            datBackupFileData.FilePath = m_strFilePath;
            datBackupFileData.FileName = m_strFileName;
            datBackupFileData.FileSize = m_nFileSize;
            // Only kind '1' counts as a folder. Kind '2', '\0' or any other character gives false,
            // and m_cFolderFlag plays no part.
            datBackupFileData.FolderFlag = ('1' == m_cType) ? true : false;
            datBackupFileData.LastAccess = m_t32Atime;
            datBackupFileData.LastModified = m_t32Mtime;
            datBackupFileData.HiddenFlag = m_bHiddenFlag;
            datBackupFileData.FileRelativePath = strFileRelativePath;
            datBackupFileData.ToRelativePath = strFileRelativePath;
            datBackupFileData.Target = false;
            datBackupFileData.Status = '\0';
            datBackupFileData.ErrorStatus = '\0';
            return true;
        }

        #endregion  ルーチン

        #region  アクセス

        public char Type
        {
            get
            {
                return m_cType;
            }
            set
            {
                m_cType = value;
            }
        }

        public string FileId
        {
            get
            {
                return m_strFileId;
            }
            set
            {
                m_strFileId = value;
            }
        }

        public string FilePath
        {
            get
            {
                return m_strFilePath;
            }
            set
            {
                m_strFilePath = value;
            }
        }

        public char FileType
        {
            get
            {
                return m_cFileType;
            }
            set
            {
                m_cFileType = value;
            }
        }

        public char FolderFlag
        {
            get
            {
                return m_cFolderFlag;
            }
            set
            {
                m_cFolderFlag = value;
            }
        }

        public string FileName
        {
            get
            {
                return m_strFileName;
            }
            set
            {
                m_strFileName = value;
            }
        }

        public string SaveTime
        {
            get
            {
                return m_strSaveTime;
            }
            set
            {
                m_strSaveTime = value;
            }
        }
        public string ModifiedTime
        {
            get
            {
                return m_strModifiedTime;
            }
            set
            {
                m_strModifiedTime = value;
            }
        }

        public long FileSize
        {
            get
            {
                return m_nFileSize;
            }
            set
            {
                m_nFileSize = value;
            }
        }
        public string Extension
        {
            get
            {
                return m_strExtension;
            }
            set
            {
                m_strExtension = value;
            }
        }

        public string ThumbUrl
        {
            get
            {
                return m_strThumbUrl;
            }
            set
            {
                m_strThumbUrl = value;
            }
        }
        public string PreviewUrl
        {
            get
            {
                return m_strPreviewUrl;
            }
            set
            {
                m_strPreviewUrl = value;
            }
        }

        public char ShareStatus
        {
            get
            {
                return m_cShareStatus;
            }
            set
            {
                m_cShareStatus = value;
            }
        }

        public int Atime
        {
            get
            {
                return m_t32Atime;
            }
            set
            {
                m_t32Atime = value;
            }
        }
        public int Mtime
        {
            get
            {
                return m_t32Mtime;
            }
            set
            {
                m_t32Mtime = value;
            }
        }

        public bool HiddenFlag
        {
            get
            {
                return m_bHiddenFlag;
            }
            set
            {
                m_bHiddenFlag = value;
            }
        }

        /// <summary>
        /// The setter can swap in a different list object. Clear, op_Assign, op_Equality and
        /// Dispose then act on whichever list is set at the time.
        /// </summary>
        public TagDataList TagDataList
        {
            get
            {
                return m_lstTagData;
            }
            set
            {
                m_lstTagData = value;
            }
        }
        #endregion  アクセス
    }

    /// <summary>
    /// A List of FileData that also keeps folder, file and byte totals. The totals are plain
    /// properties and are not recalculated when entries are added or removed.
    /// </summary>
    public class FileDataList :
        List<FileData>,
        IDisposable
    {
        #region  レイアウト
        int m_nFolderCount;
        int m_nFileCount;
        long m_nFileSize;
        #endregion  レイアウト

        #region  ルーチン

        /// <summary>
        /// Unlike the other Create methods, a caught OutOfMemoryException goes only to debug
        /// output, not to BaseLog, before null is returned.
        /// </summary>
        public new static FileDataList
        Create()
        {
            // 戻り値
            FileDataList pData = null;
            try
            {
                pData = new FileDataList();
            }
            catch (OutOfMemoryException E)
            {
                Debug.WriteLine(E);
            }

            return pData;
        }

        /// <summary>
        /// All three totals start at zero, and the list itself starts empty through the base
        /// constructor.
        /// </summary>
        public FileDataList() :
            base()
        {
            m_nFolderCount = 0;
            m_nFileCount = 0;
            m_nFileSize = 0;
        }

        protected virtual void
            Dispose(
    bool disposing)
        {
            if (disposing)
            {
                __VelrinixDataFileDataList();
            }
        }

        public void
        Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The body is empty, so disposing the list neither empties it nor disposes the FileData
        /// entries it holds.
        /// </summary>
        private void
        __VelrinixDataFileDataList()
        {
        }

        #endregion  ルーチン

        #region  アクセス

        public int FolderCount
        {
            get
            {
                return m_nFolderCount;
            }
            set
            {
                m_nFolderCount = value;
            }
        }
        public int FileCount
        {
            get
            {
                return m_nFileCount;
            }
            set
            {
                m_nFileCount = value;
            }
        }

        /// <summary>
        /// The total byte size is a long, matching FileData.FileSize, so a sum above int.MaxValue
        /// bytes still fits.
        /// </summary>
        public long FileSize
        {
            get
            {
                return m_nFileSize;
            }
            set
            {
                m_nFileSize = value;
            }
        }

        #endregion  アクセス
    }
}
