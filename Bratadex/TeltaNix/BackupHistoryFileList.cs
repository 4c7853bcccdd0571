/*
 * Keeps the file list of one backup run across two files. The main file holds the folder, file and
 * size totals followed by BackupFileData records; the sub file lists only records carrying an
 * error status. Load and Save check both paths, pick Shift-JIS or UTF-8, and hand a File_On*
 * callback to BinaryFile, which calls back with one stream per file. The callbacks reject null
 * streams and share LoadFiles and SaveFiles. Loading can keep one page of records while still
 * recording the file's total count. nRC reports 1001 for bad arguments, 1102 for reads and 1103
 * for writes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Bratadex.File;
using Bratadex.File.Handler;
using Bratadex.TeltaNix.Enum;
using Bratadex.Utils;

namespace Bratadex.TeltaNix {
	/// <summary>
	/// バックアップ 1回分のファイルリスト (2ファイル構成)
	/// メインファイル: Int32 フォルダ数, Int32 ファイル数, Int64 ファイルサイズ, Int32 件数, BackupFileData レコード
	/// サブファイル(エラーステータスリスト): Int32 件数, (Int32 レコード番号, エラーステータス 1バイト) の並び
	/// </summary>
	[Serializable()]
	public class BackupHistoryFileList : VelrinixData {
		private List<BackupFileData> m_lstBackupFileData;    // ファイルデータリスト
		/// <summary>
		/// This is the header record count from the last successful load, not the list size; the
		/// two differ after a paged load, and Clear resets it to 0.
		/// </summary>
		private int m_nBackupFileDataCountOnLoad;            // 読込時のファイル全件数
		private int m_nFolderCount;                          // フォルダ数
		private int m_nFileCount;                            // ファイル数
		private long m_nFileSize;                            // ファイルサイズ合計

		public static string FileBaseMultiBytes1 {
			get { return "VELRINIXBackupHistoryFileList"; }
		}

		public static string FileBaseMultiBytes2 {
			get { return "VELRINIXBackupHistoryFileErrorStatusList"; }
		}

		/// <summary>
		/// Returns null instead of throwing when construction runs out of memory.
		/// </summary>
		public static BackupHistoryFileList Create() {
			BackupHistoryFileList r = null;
			try {
				r = new BackupHistoryFileList();
			}
			catch (System.OutOfMemoryException e) {
				System.Diagnostics.Debug.WriteLine(e);
				// Only OutOfMemoryException is caught here; the ALLOC message is logged and null
				// is returned.
				BaseLog.WriteErrorLogWithException("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupHistoryFileList::Create", 16041, BaseError.GetErrorMessage((int)BaseError.Error.ALLOC), e);
			}
			return r;
		}

		public BackupHistoryFileList() {
			// The list is created once; Clear and LoadFiles only empty and refill it, so the same
			// List object is kept unless the BackupFileDataList setter replaces it.
			m_lstBackupFileData = new List<BackupFileData>();
			Clear();
		}

		public void Clear() {
			m_lstBackupFileData.Clear();
			m_nBackupFileDataCountOnLoad = 0;
			m_nFolderCount = 0;
			m_nFileCount = 0;
			m_nFileSize = 0;
		}

		/// <summary>
		/// Loads the records nOffset .. nOffset+nLimit-1 (a negative nOffset means 0, a negative
		/// nLimit means to the end; -1,-1 loads all) with their error statuses from the sub file.
		/// BackupFileDataCountOnLoad is set to the file's total record count.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool Load(string strMainFilePath, string strSubFilePath, DatEncoding enumDatEncoding, int nOffset, int nLimit, ref int nRC) {
			// Both paths are needed for either encoding, because the error statuses always live in
			// the separate sub file.
			if (string.IsNullOrEmpty(strMainFilePath) || string.IsNullOrEmpty(strSubFilePath)) {
				nRC = 1001;   // パラメータが無効です。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupHistoryFileList::Load", 16110, BaseError.GetErrorMessage(1001));
				return false;
			}
			// m_bLoading is inherited state that stays set for the whole BinaryFile call and is
			// cleared on the failure and success returns below.
			m_bLoading = true;
			// Filled through the ref argument during loading; Load keeps it local, and LoadFiles
			// stores the same count in BackupFileDataCountOnLoad.
			int nCountOnLoad = 0;
			BinaryFile file = new BinaryFile();
			// A DatEncoding other than UTF8 or SJIS matches no case, so nothing is read and true
			// is returned.
			switch (enumDatEncoding) {
				case DatEncoding.UTF8:
					// The delegate wraps this instance's callback, so the data read by BinaryFile
					// lands in this object; nOffset and nLimit pass through unchanged.
					if (!file.LoadUnicode(strMainFilePath, strSubFilePath, new TwinFile_OnLoadUnicode(File_OnLoadUnicode), nOffset, nLimit, ref nCountOnLoad, ref nRC)) {
						m_bLoading = false;
						// nRC already holds the code the failed call left, so only the log line is
						// added here.
						BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupHistoryFileList::Load", 16126, BaseError.GetErrorMessage(nRC));
						return false;
					}
					break;
				case DatEncoding.SJIS:
					if (!file.LoadMultiBytes(strMainFilePath, strSubFilePath, new TwinFile_OnLoadMultiBytes(File_OnLoadMultiBytes), nOffset, nLimit, ref nCountOnLoad, ref nRC)) {
						m_bLoading = false;
						BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupHistoryFileList::Load", 16134, BaseError.GetErrorMessage(nRC));
						return false;
					}
					break;
			}
			m_bLoading = false;
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Save(string strMainFilePath, string strSubFilePath, DatEncoding enumDatEncoding, ref int nRC) {
			if (string.IsNullOrEmpty(strMainFilePath) || string.IsNullOrEmpty(strSubFilePath)) {
				nRC = 1001;   // パラメータが無効です。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupHistoryFileList::Save", 16160, BaseError.GetErrorMessage(1001));
				return false;
			}
			// Mirrors Load: m_bSaving brackets the BinaryFile call and is cleared on every return
			// path.
			m_bSaving = true;
			BinaryFile file = new BinaryFile();
			switch (enumDatEncoding) {
				case DatEncoding.UTF8:
					if (!file.SaveUnicode(strMainFilePath, strSubFilePath, new TwinFile_OnSaveUnicode(File_OnSaveUnicode), ref nRC)) {
						m_bSaving = false;
						BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupHistoryFileList::Save", 16176, BaseError.GetErrorMessage(nRC));
						return false;
					}
					break;
				case DatEncoding.SJIS:
					if (!file.SaveMultiBytes(strMainFilePath, strSubFilePath, new TwinFile_OnSaveMultiBytes(File_OnSaveMultiBytes), ref nRC)) {
						m_bSaving = false;
						BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupHistoryFileList::Save", 16184, BaseError.GetErrorMessage(nRC));
						return false;
					}
					break;
			}
			m_bSaving = false;
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadMultiBytes(string strMainFilePath, string strSubFilePath, FileStream fsMain, FileStream fsSub, int nOffset, int nLimit, ref int nCountOnLoad, ref int nRC) {
			// Both streams are required, because LoadFiles reads the error list from the sub file
			// after the records; a missing one fails with 1001 before anything is read.
			if (fsMain == null || fsSub == null) {
				nRC = 1001;
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupHistoryFileList::File_OnLoadMultiBytes", 16210, BaseError.GetErrorMessage(1001));
				return false;
			}
			// The FileStream pair goes in with null readers; LoadFiles tests fsMain to choose the
			// Shift-JIS or the Unicode record reader.
			return LoadFiles(strMainFilePath, strSubFilePath, fsMain, fsSub, null, null, nOffset, nLimit, "File_OnLoadMultiBytes", ref nCountOnLoad, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveMultiBytes(string strMainFilePath, string strSubFilePath, FileStream fsMain, FileStream fsSub, ref int nRC) {
			if (fsMain == null || fsSub == null) {
				nRC = 1001;
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupHistoryFileList::File_OnSaveMultiBytes", 16220, BaseError.GetErrorMessage(1001));
				return false;
			}
			// Only the main path is passed on, since it is used solely to name records in logs;
			// the sub path is not needed for writing.
			return SaveFiles(strMainFilePath, fsMain, fsSub, null, null, "File_OnSaveMultiBytes", ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadUnicode(string strMainFilePath, string strSubFilePath, StreamReader srMain, StreamReader srSub, int nOffset, int nLimit, ref int nCountOnLoad, ref int nRC) {
			if (srMain == null || srSub == null) {
				nRC = 1001;
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupHistoryFileList::File_OnLoadUnicode", 16230, BaseError.GetErrorMessage(1001));
				return false;
			}
			// The readers go in with null FileStreams, so fsMain == null inside LoadFiles selects
			// File_OnLoadUnicode for each record.
			return LoadFiles(strMainFilePath, strSubFilePath, null, null, srMain, srSub, nOffset, nLimit, "File_OnLoadUnicode", ref nCountOnLoad, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveUnicode(string strMainFilePath, string strSubFilePath, StreamWriter swMain, StreamWriter swSub, ref int nRC) {
			if (swMain == null || swSub == null) {
				nRC = 1001;
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupHistoryFileList::File_OnSaveUnicode", 16240, BaseError.GetErrorMessage(1001));
				return false;
			}
			return SaveFiles(strMainFilePath, null, null, swMain, swSub, "File_OnSaveUnicode", ref nRC);
		}

		/// <summary>
		/// Reads the header and the records up to the end of the page (records before nOffset are
		/// read and dropped), then the whole error status list, whose entries are applied to the
		/// records of the page. Members are set only when everything was read.
		/// </summary>
		private bool LoadFiles(string strMainFilePath, string strSubFilePath, FileStream fsMain, FileStream fsSub, StreamReader srMain, StreamReader srSub, int nOffset, int nLimit, string strMethod, ref int nCountOnLoad, ref int nRC) {
			// The header holds folder count, file count, total size and record count, in the same
			// order SaveFiles writes them.
			int nFolderCount = 0, nFileCount = 0, nCount = 0;
			long nFileSize = 0;
			if (!DatRecord.ReadInt32(this, strMainFilePath, fsMain, srMain, ref nFolderCount)
				|| !DatRecord.ReadInt32(this, strMainFilePath, fsMain, srMain, ref nFileCount)
				|| !DatRecord.ReadInt64(this, strMainFilePath, fsMain, srMain, ref nFileSize)
				|| !DatRecord.ReadInt32(this, strMainFilePath, fsMain, srMain, ref nCount)) {
				nRC = 1102;   // ヘッダ の読込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupHistoryFileList::" + strMethod, 16270, BaseError.GetErrorMessage(1102));
				return false;
			}

			// Clamps the page. nOffset -1 gives 0. With nCount 12, nOffset 10 and nLimit 5, nEnd
			// is Math.Min(12, 15) = 12, so records 10 and 11 are kept. A negative nLimit keeps
			// every record from nStart to nCount.
			int nStart = (nOffset < 0) ? 0 : nOffset;
			int nEnd = (nLimit < 0) ? nCount : Math.Min(nCount, nStart + nLimit);
			List<BackupFileData> lstBackupFileData = new List<BackupFileData>();
			// The loop starts at 0, not nStart, because reading each earlier record is what moves
			// the stream to the first kept one; records before nStart are parsed and then dropped.
			for (int i = 0; i < nEnd; i++) {
				// Each record gets a fresh object, so its ErrorStatus and ErrorStatusFlag start
				// cleared and only the sub-file pass below sets them.
				BackupFileData data = new BackupFileData();
				bool bResult = (fsMain != null) ? data.File_OnLoadMultiBytes(strMainFilePath, fsMain, ref nRC) : data.File_OnLoadUnicode(strMainFilePath, srMain, ref nRC);
				if (!bResult) {
					BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupHistoryFileList::" + strMethod, 16282, BaseError.GetErrorMessage(nRC));
					return false;
				}
				// Called after every successfully read record, including those dropped before
				// nStart.
				DatRecord.Raise(this, strMainFilePath, fsMain, srMain);
				if (i >= nStart)
					lstBackupFileData.Add(data);
			}

			int nErrorCount = 0;
			// The sub file is read only after the page is built, because its entries index into
			// lstBackupFileData.
			if (!DatRecord.ReadInt32(this, strSubFilePath, fsSub, srSub, ref nErrorCount)) {
				nRC = 1102;   // エラーステータス数 の読込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupHistoryFileList::" + strMethod, 16294, BaseError.GetErrorMessage(1102));
				return false;
			}
			// Every entry is read, even those outside the page, since each must be consumed to
			// reach the next; a zero or negative count skips the loop.
			for (int i = 0; i < nErrorCount; i++) {
				int nIndex = 0;
				char cErrorStatus = '\0';
				if (!DatRecord.ReadInt32(this, strSubFilePath, fsSub, srSub, ref nIndex)
					|| !DatRecord.ReadChar(this, strSubFilePath, fsSub, srSub, ref cErrorStatus)) {
					nRC = 1102;   // エラーステータス の読込に失敗。
					BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupHistoryFileList::" + strMethod, 16303, BaseError.GetErrorMessage(1102));
					return false;
				}
				// Maps a record number in the file to a list slot. With nStart 10, an entry for
				// record 11 goes to index 1; entries before nStart or at or after nEnd are
				// ignored.
				if (nIndex >= nStart && nIndex < nEnd) {
					lstBackupFileData[nIndex - nStart].ErrorStatus = cErrorStatus;
					lstBackupFileData[nIndex - nStart].ErrorStatusFlag = true;
				}
			}

			// Clear followed by AddRange keeps the same List object, so references taken earlier
			// from BackupFileDataList see the new page.
			m_lstBackupFileData.Clear();
			m_lstBackupFileData.AddRange(lstBackupFileData);
			m_nFolderCount = nFolderCount;
			m_nFileCount = nFileCount;
			m_nFileSize = nFileSize;
			// Stores the header total, not the page size, so callers can tell how many records the
			// file holds beyond the loaded page.
			m_nBackupFileDataCountOnLoad = nCount;
			nCountOnLoad = nCount;
			return true;
		}

		/// <summary>
		/// Mirror of LoadFiles: the main file gets the header and every record, the sub file the
		/// record number and error status of each record whose ErrorStatus is set.
		/// </summary>
		private bool SaveFiles(string strMainFilePath, FileStream fsMain, FileStream fsSub, StreamWriter swMain, StreamWriter swSub, string strMethod, ref int nRC) {
			// Uses the in-memory list size, so after a paged load only that page is written, the
			// header count becomes the page size, and records are numbered from 0.
			int nCount = m_lstBackupFileData.Count;
			// The folder count, file count and total size are written as stored; they are not
			// recomputed from the list.
			if (!DatRecord.WriteInt32(fsMain, swMain, m_nFolderCount)
				|| !DatRecord.WriteInt32(fsMain, swMain, m_nFileCount)
				|| !DatRecord.WriteInt64(fsMain, swMain, m_nFileSize)
				|| !DatRecord.WriteInt32(fsMain, swMain, nCount)) {
				nRC = 1103;   // ヘッダ の書込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupHistoryFileList::" + strMethod, 16330, BaseError.GetErrorMessage(1103));
				return false;
			}
			int nErrorCount = 0;
			// This first pass writes the records and counts nonzero statuses, because the sub file
			// needs that count ahead of its entries.
			for (int i = 0; i < nCount; i++) {
				BackupFileData data = m_lstBackupFileData[i];
				bool bResult = (fsMain != null) ? data.File_OnSaveMultiBytes(strMainFilePath, fsMain, ref nRC) : data.File_OnSaveUnicode(strMainFilePath, swMain, ref nRC);
				if (!bResult) {
					BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupHistoryFileList::" + strMethod, 16338, BaseError.GetErrorMessage(nRC));
					return false;
				}
				if (data.ErrorStatus != '\0')
					nErrorCount++;
			}

			// bWritten ends the loop at the first failed write. For example, statuses '\0', 'x',
			// '\0' produce a count of 1 followed by the pair (1, 'x').
			bool bWritten = DatRecord.WriteInt32(fsSub, swSub, nErrorCount);
			for (int i = 0; bWritten && i < nCount; i++) {
				char cErrorStatus = m_lstBackupFileData[i].ErrorStatus;
				// i is the record's position in the main file, which is the nIndex that LoadFiles
				// maps back to a list slot.
				if (cErrorStatus != '\0')
					bWritten = DatRecord.WriteInt32(fsSub, swSub, i) && DatRecord.WriteChar(fsSub, swSub, cErrorStatus);
			}
			if (!bWritten) {
				// A failure on the count and a failure on an entry share code 1103.
				nRC = 1103;   // エラーステータス の書込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupHistoryFileList::" + strMethod, 16352, BaseError.GetErrorMessage(1103));
				return false;
			}
			return true;
		}

		#region Public Properties
		[Category("バックアップ履歴ファイルリスト")]
		[Description("ファイルデータリスト")]
		public List<BackupFileData> BackupFileDataList {
			// The setter swaps in a different list object; Clear, SaveFiles and later loads then
			// act on that list.
			get { return m_lstBackupFileData; }
			set { m_lstBackupFileData = value; }
		}

		[Category("バックアップ履歴ファイルリスト")]
		[Description("読込時のファイル全件数")]
		public int BackupFileDataCountOnLoad {
			// Read-only; set by LoadFiles and reset by Clear.
			get { return m_nBackupFileDataCountOnLoad; }
		}

		[Category("バックアップ履歴ファイルリスト")]
		[Description("フォルダ数")]
		public int FolderCount {
			get { return m_nFolderCount; }
			set { m_nFolderCount = value; }
		}

		[Category("バックアップ履歴ファイルリスト")]
		[Description("ファイル数")]
		public int FileCount {
			get { return m_nFileCount; }
			set { m_nFileCount = value; }
		}

		[Category("バックアップ履歴ファイルリスト")]
		[Description("ファイルサイズ合計")]
		public long FileSize {
			get { return m_nFileSize; }
			set { m_nFileSize = value; }
		}
		#endregion

		/// <summary>
		/// When disposing, the list is cleared before base cleanup, and the finally ensures
		/// base.Dispose(true) runs even if Clear throws; the other path skips Clear and only calls
		/// base.Dispose(false).
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing) {
			if (bDisposing) {
				try {
					Clear();
				}
				finally {
					base.Dispose(true);
				}
			}
			else
				base.Dispose(false);
		}
	}
}
