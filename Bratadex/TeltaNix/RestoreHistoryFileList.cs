/*
 * Holds the BackupFileData records of one restore together with a stored total file size, and
 * reads or writes them as one file in UTF-8 or SJIS form. Load can read just one page of records.
 * It forwards an offset and a limit through BinaryFile to the part-load callbacks, which reach
 * LoadList and report the file's full record count back through nCountOnLoad. Save always writes
 * the whole in-memory list after the header. The size in the header is kept as read or as set
 * through FileSize; this class never computes it from the records.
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
	/// 復元 1回分のファイルリスト
	/// ファイル: Int64 ファイルサイズ合計, Int32 件数, BackupFileData レコード
	/// </summary>
	[Serializable()]
	public class RestoreHistoryFileList : VelrinixData {
		/// <summary>
		/// After a paged load this holds only the requested page, not every record in the file.
		/// </summary>
		private List<BackupFileData> m_lstBackupFileData;    // ファイルデータリスト
		/// <summary>
		/// Set from the header on a successful load, so a caller can tell the size of the page from
		/// the file's total; Save writes the list's own count instead.
		/// </summary>
		private int m_nBackupFileDataCountOnLoad;            // 読込時のファイル全件数
		/// <summary>
		/// Read and written as the first field of the header, an Int64.
		/// </summary>
		private long m_nFileSize;                            // ファイルサイズ合計

		public static string FileBaseMultiBytes {
			get { return "VELRINIXRestoreHistoryFileList"; }
		}

		/// <summary>
		/// Returns null instead of throwing when construction runs out of memory.
		/// </summary>
		public static RestoreHistoryFileList Create() {
			RestoreHistoryFileList r = null;
			try {
				r = new RestoreHistoryFileList();
			}
			catch (System.OutOfMemoryException e) {
				System.Diagnostics.Debug.WriteLine(e);
				BaseLog.WriteErrorLogWithException("TeltaNix.cpp", "Bratadex::Velrinix::Dat::RestoreHistoryFileList::Create", 17041, BaseError.GetErrorMessage((int)BaseError.Error.ALLOC), e);
			}
			return r;
		}

		public RestoreHistoryFileList() {
			m_lstBackupFileData = new List<BackupFileData>();
			Clear();
		}

		public void Clear() {
			m_lstBackupFileData.Clear();
			// Zeroed together with the list, so a cleared object reports no records and no size.
			m_nBackupFileDataCountOnLoad = 0;
			m_nFileSize = 0;
		}

		/// <summary>
		/// Loads the records nOffset .. nOffset+nLimit-1 (a negative nOffset means 0, a negative
		/// nLimit means to the end; -1,-1 loads all). BackupFileDataCountOnLoad is set to the
		/// file's total record count.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool Load(string strFilePath, DatEncoding enumDatEncoding, int nOffset, int nLimit, ref int nRC) {
			// A null or empty path fails with 1001 before the loading flag is touched.
			if (string.IsNullOrEmpty(strFilePath)) {
				nRC = 1001;   // パラメータが無効です。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::RestoreHistoryFileList::Load", 17110, BaseError.GetErrorMessage(1001));
				return false;
			}
			m_bLoading = true;
			// Receives the file's record count from the callback; after a successful load,
			// BackupFileDataCountOnLoad holds the same value.
			int nCountOnLoad = 0;
			BinaryFile file = new BinaryFile();
			switch (enumDatEncoding) {
				case DatEncoding.UTF8:
					// The offset and the limit reach BinaryFile unchanged, and LoadList applies
					// them.
					if (!file.LoadUnicode(strFilePath, new File_OnLoadUnicodePart(File_OnLoadUnicode), nOffset, nLimit, ref nCountOnLoad, ref nRC)) {
						m_bLoading = false;
						BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::RestoreHistoryFileList::Load", 17126, BaseError.GetErrorMessage(nRC));
						return false;
					}
					break;
				case DatEncoding.SJIS:
					if (!file.LoadMultiBytes(strFilePath, new File_OnLoadMultiBytesPart(File_OnLoadMultiBytes), nOffset, nLimit, ref nCountOnLoad, ref nRC)) {
						m_bLoading = false;
						BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::RestoreHistoryFileList::Load", 17134, BaseError.GetErrorMessage(nRC));
						return false;
					}
					break;
			}
			m_bLoading = false;
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Save(string strFilePath, DatEncoding enumDatEncoding, ref int nRC) {
			if (string.IsNullOrEmpty(strFilePath)) {
				nRC = 1001;   // パラメータが無効です。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::RestoreHistoryFileList::Save", 17160, BaseError.GetErrorMessage(1001));
				return false;
			}
			m_bSaving = true;
			BinaryFile file = new BinaryFile();
			switch (enumDatEncoding) {
				case DatEncoding.UTF8:
					if (!file.SaveUnicode(strFilePath, new File_OnSaveUnicode(File_OnSaveUnicode), ref nRC)) {
						m_bSaving = false;
						BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::RestoreHistoryFileList::Save", 17176, BaseError.GetErrorMessage(nRC));
						return false;
					}
					break;
				case DatEncoding.SJIS:
					if (!file.SaveMultiBytes(strFilePath, new File_OnSaveMultiBytes(File_OnSaveMultiBytes), ref nRC)) {
						m_bSaving = false;
						BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::RestoreHistoryFileList::Save", 17184, BaseError.GetErrorMessage(nRC));
						return false;
					}
					break;
			}
			m_bSaving = false;
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadMultiBytes(string strFilePath, FileStream fs, int nOffset, int nLimit, ref int nCountOnLoad, ref int nRC) {
			// Each callback checks only its own stream type, so LoadList and SaveList are always
			// given one non-null stream.
			if (fs == null) {
				nRC = 1001;
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::RestoreHistoryFileList::File_OnLoadMultiBytes", 17210, BaseError.GetErrorMessage(1001));
				return false;
			}
			return LoadList(strFilePath, fs, null, nOffset, nLimit, "File_OnLoadMultiBytes", ref nCountOnLoad, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			if (fs == null) {
				nRC = 1001;
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::RestoreHistoryFileList::File_OnSaveMultiBytes", 17220, BaseError.GetErrorMessage(1001));
				return false;
			}
			return SaveList(strFilePath, fs, null, "File_OnSaveMultiBytes", ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadUnicode(string strFilePath, StreamReader sr, int nOffset, int nLimit, ref int nCountOnLoad, ref int nRC) {
			if (sr == null) {
				nRC = 1001;
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::RestoreHistoryFileList::File_OnLoadUnicode", 17230, BaseError.GetErrorMessage(1001));
				return false;
			}
			return LoadList(strFilePath, null, sr, nOffset, nLimit, "File_OnLoadUnicode", ref nCountOnLoad, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveUnicode(string strFilePath, StreamWriter sw, ref int nRC) {
			if (sw == null) {
				nRC = 1001;
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::RestoreHistoryFileList::File_OnSaveUnicode", 17240, BaseError.GetErrorMessage(1001));
				return false;
			}
			return SaveList(strFilePath, null, sw, "File_OnSaveUnicode", ref nRC);
		}

		/// <summary>
		/// Reads the header and the records up to the end of the page; records before nOffset are
		/// read and dropped. Members are set only when everything was read.
		/// </summary>
		private bool LoadList(string strFilePath, FileStream fs, StreamReader sr, int nOffset, int nLimit, string strMethod, ref int nCountOnLoad, ref int nRC) {
			long nFileSize = 0;
			int nCount = 0;
			// The header is an Int64 size followed by an Int32 count; if either read fails, nRC is
			// 1102 and all members keep their values.
			if (!DatRecord.ReadInt64(this, strFilePath, fs, sr, ref nFileSize)
				|| !DatRecord.ReadInt32(this, strFilePath, fs, sr, ref nCount)) {
				nRC = 1102;   // ヘッダ の読込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::RestoreHistoryFileList::" + strMethod, 17270, BaseError.GetErrorMessage(1102));
				return false;
			}

			// Example: with 10 records, an nOffset of 3 and an nLimit of 4 give nStart 3 and nEnd
			// min(10, 7) = 7, so records 0 to 6 are read and 3 to 6 are kept. An nOffset of 12
			// gives nEnd 10 and an empty page.
			int nStart = (nOffset < 0) ? 0 : nOffset;
			int nEnd = (nLimit < 0) ? nCount : Math.Min(nCount, nStart + nLimit);
			List<BackupFileData> lstBackupFileData = new List<BackupFileData>();
			// Records before nStart are read only to move past them in the stream, and records
			// from nEnd onward are not read at all.
			for (int i = 0; i < nEnd; i++) {
				BackupFileData data = new BackupFileData();
				bool bResult = (fs != null) ? data.File_OnLoadMultiBytes(strFilePath, fs, ref nRC) : data.File_OnLoadUnicode(strFilePath, sr, ref nRC);
				if (!bResult) {
					BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::RestoreHistoryFileList::" + strMethod, 17282, BaseError.GetErrorMessage(nRC));
					return false;
				}
				DatRecord.Raise(this, strFilePath, fs, sr);
				if (i >= nStart)
					lstBackupFileData.Add(data);
			}

			// Members change only here, after every needed record was read, so a failure above
			// leaves the previous page, size and count intact.
			m_lstBackupFileData.Clear();
			m_lstBackupFileData.AddRange(lstBackupFileData);
			m_nFileSize = nFileSize;
			m_nBackupFileDataCountOnLoad = nCount;
			// The full count from the file, not the size of the page, goes back to the caller.
			nCountOnLoad = nCount;
			return true;
		}

		/// <summary>
		/// Mirror of LoadList.
		/// </summary>
		private bool SaveList(string strFilePath, FileStream fs, StreamWriter sw, string strMethod, ref int nRC) {
			// The list's current count is written, so saving after a paged load writes a file that
			// holds only that page.
			int nCount = m_lstBackupFileData.Count;
			if (!DatRecord.WriteInt64(fs, sw, m_nFileSize)
				|| !DatRecord.WriteInt32(fs, sw, nCount)) {
				nRC = 1103;   // ヘッダ の書込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::RestoreHistoryFileList::" + strMethod, 17310, BaseError.GetErrorMessage(1103));
				return false;
			}
			// Records are written in list order; on a failure, nRC comes from BackupFileData's own
			// write.
			for (int i = 0; i < nCount; i++) {
				BackupFileData data = m_lstBackupFileData[i];
				bool bResult = (fs != null) ? data.File_OnSaveMultiBytes(strFilePath, fs, ref nRC) : data.File_OnSaveUnicode(strFilePath, sw, ref nRC);
				if (!bResult) {
					BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::RestoreHistoryFileList::" + strMethod, 17318, BaseError.GetErrorMessage(nRC));
					return false;
				}
			}
			return true;
		}

		#region Public Properties
		[Category("復元履歴ファイルリスト")]
		[Description("ファイルデータリスト")]
		public List<BackupFileData> BackupFileDataList {
			get { return m_lstBackupFileData; }
			set { m_lstBackupFileData = value; }
		}

		[Category("復元履歴ファイルリスト")]
		[Description("読込時のファイル全件数")]
		public int BackupFileDataCountOnLoad {
			get { return m_nBackupFileDataCountOnLoad; }
		}

		[Category("復元履歴ファイルリスト")]
		[Description("ファイルサイズ合計")]
		public long FileSize {
			get { return m_nFileSize; }
			set { m_nFileSize = value; }
		}
		#endregion

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing) {
			if (bDisposing) {
				try {
					// try/finally makes base.Dispose(true) run even if Clear throws.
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
