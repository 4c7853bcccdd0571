/*
 * Keeps an ordered list of HistoryData records in memory and reads or writes it as one file, in
 * UTF-8 or SJIS form. Load and Save check the path and raise the inherited m_bLoading or m_bSaving
 * flag for the length of the call. They then hand one of the File_On callbacks to a BinaryFile,
 * and each callback passes exactly one stream on to LoadList or SaveList. Subclasses supply only a
 * class name and a log line base, which go into every error log entry. A successful load refills
 * the current list object in place, so a reference taken from HistoryDataList beforehand sees the
 * loaded records.
 */
using System;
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
	/// 履歴リストファイル (BackupHistoryList / RestoreHistoryList の共通部)
	/// </summary>
	[Serializable()]
	public abstract class HistoryListFile : VelrinixData {
		/// <summary>
		/// LoadList only clears and refills this list, and SaveList writes it in index order, index
		/// 0 first.
		/// </summary>
		private HistoryDataList m_lstHistoryData;            // 履歴データリスト
		private readonly string m_strClassName;              // ログ用クラス名
		private readonly int m_nLogLineBase;                 // ログ行番号の基数

		/// <summary>
		/// strClassName and nLogLineBase name the subclass in the log lines.
		/// </summary>
		protected HistoryListFile(string strClassName, int nLogLineBase) {
			m_strClassName = strClassName;
			m_nLogLineBase = nLogLineBase;
			// The list must exist before Clear runs, because Clear calls Clear on it.
			m_lstHistoryData = new HistoryDataList();
			Clear();
		}

		public void Clear() {
			m_lstHistoryData.Clear();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Load(string strFilePath, DatEncoding enumDatEncoding, ref int nRC) {
			// A null or empty path is rejected with nRC 1001 before any file is opened or any flag
			// changes.
			if (string.IsNullOrEmpty(strFilePath)) {
				nRC = 1001;   // パラメータが無効です。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::" + m_strClassName + "::Load", m_nLogLineBase + 110, BaseError.GetErrorMessage(1001));
				return false;
			}
			// The loading flag is set for the span of the file call, and every exit path below
			// resets it to false.
			m_bLoading = true;
			BinaryFile file = new BinaryFile();
			switch (enumDatEncoding) {
				case DatEncoding.UTF8:
					// This callback receives a StreamReader, while the SJIS branch below uses a
					// FileStream callback instead.
					if (!file.LoadUnicode(strFilePath, new File_OnLoadUnicode(File_OnLoadUnicode), ref nRC)) {
						m_bLoading = false;
						BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::" + m_strClassName + "::Load", m_nLogLineBase + 126, BaseError.GetErrorMessage(nRC));
						return false;
					}
					break;
				case DatEncoding.SJIS:
					if (!file.LoadMultiBytes(strFilePath, new File_OnLoadMultiBytes(File_OnLoadMultiBytes), ref nRC)) {
						m_bLoading = false;
						BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::" + m_strClassName + "::Load", m_nLogLineBase + 134, BaseError.GetErrorMessage(nRC));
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
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::" + m_strClassName + "::Save", m_nLogLineBase + 160, BaseError.GetErrorMessage(1001));
				return false;
			}
			// Mirrors the loading flag: it is true only while the save call runs and is reset on
			// both outcomes.
			m_bSaving = true;
			BinaryFile file = new BinaryFile();
			switch (enumDatEncoding) {
				case DatEncoding.UTF8:
					if (!file.SaveUnicode(strFilePath, new File_OnSaveUnicode(File_OnSaveUnicode), ref nRC)) {
						m_bSaving = false;
						BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::" + m_strClassName + "::Save", m_nLogLineBase + 176, BaseError.GetErrorMessage(nRC));
						return false;
					}
					break;
				case DatEncoding.SJIS:
					if (!file.SaveMultiBytes(strFilePath, new File_OnSaveMultiBytes(File_OnSaveMultiBytes), ref nRC)) {
						m_bSaving = false;
						BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::" + m_strClassName + "::Save", m_nLogLineBase + 184, BaseError.GetErrorMessage(nRC));
						return false;
					}
					break;
			}
			m_bSaving = false;
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			// sr is passed as null, so LoadList reads every record through the FileStream form.
			return LoadList(strFilePath, fs, null, "File_OnLoadMultiBytes", ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			return SaveList(strFilePath, fs, null, "File_OnSaveMultiBytes", ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadUnicode(string strFilePath, StreamReader sr, ref int nRC) {
			// fs is passed as null, so LoadList takes the StreamReader branch for every record.
			return LoadList(strFilePath, null, sr, "File_OnLoadUnicode", ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveUnicode(string strFilePath, StreamWriter sw, ref int nRC) {
			return SaveList(strFilePath, null, sw, "File_OnSaveUnicode", ref nRC);
		}

		/// <summary>
		/// Layout: Int32 count, then that many HistoryData records, newest first. The list is
		/// replaced only when every record was read.
		/// </summary>
		private bool LoadList(string strFilePath, FileStream fs, StreamReader sr, string strMethod, ref int nRC) {
			// If both streams are null, the callback was reached without an open stream, so it
			// fails with 1001.
			if (fs == null && sr == null) {
				nRC = 1001;
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::" + m_strClassName + "::" + strMethod, m_nLogLineBase + 230, BaseError.GetErrorMessage(1001));
				return false;
			}
			int nCount = 0;
			// The count is the first field in the file; if it cannot be read, nRC becomes 1102 and
			// the list is left unchanged.
			if (!DatRecord.ReadInt32(this, strFilePath, fs, sr, ref nCount)) {
				nRC = 1102;   // 履歴データ数 の読込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::" + m_strClassName + "::" + strMethod, m_nLogLineBase + 236, BaseError.GetErrorMessage(1102));
				return false;
			}
			// Records collect in a temporary list, so a failure at, say, record 3 of 5 returns
			// false with the current list untouched.
			HistoryDataList lstHistoryData = new HistoryDataList();
			for (int i = 0; i < nCount; i++) {
				HistoryData data = new HistoryData();
				bool bResult = (fs != null) ? data.File_OnLoadMultiBytes(strFilePath, fs, ref nRC) : data.File_OnLoadUnicode(strFilePath, sr, ref nRC);
				if (!bResult) {
					// nRC was already set by HistoryData's own read, so it is logged and returned
					// as is.
					BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::" + m_strClassName + "::" + strMethod, m_nLogLineBase + 244, BaseError.GetErrorMessage(nRC));
					return false;
				}
				DatRecord.Raise(this, strFilePath, fs, sr);
				lstHistoryData.Add(data);
			}
			// The contents are replaced in place rather than by assigning the new list, so the
			// list object callers hold stays the same.
			m_lstHistoryData.Clear();
			m_lstHistoryData.AddRange(lstHistoryData);
			return true;
		}

		/// <summary>
		/// Mirror of LoadList.
		/// </summary>
		private bool SaveList(string strFilePath, FileStream fs, StreamWriter sw, string strMethod, ref int nRC) {
			if (fs == null && sw == null) {
				nRC = 1001;
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::" + m_strClassName + "::" + strMethod, m_nLogLineBase + 260, BaseError.GetErrorMessage(1001));
				return false;
			}
			// The count is taken once before the loop, so the number written matches the records
			// that follow it.
			int nCount = m_lstHistoryData.Count;
			if (!DatRecord.WriteInt32(fs, sw, nCount)) {
				nRC = 1103;   // 履歴データ数 の書込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::" + m_strClassName + "::" + strMethod, m_nLogLineBase + 266, BaseError.GetErrorMessage(1103));
				return false;
			}
			for (int i = 0; i < nCount; i++) {
				HistoryData data = m_lstHistoryData[i];
				bool bResult = (fs != null) ? data.File_OnSaveMultiBytes(strFilePath, fs, ref nRC) : data.File_OnSaveUnicode(strFilePath, sw, ref nRC);
				if (!bResult) {
					BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::" + m_strClassName + "::" + strMethod, m_nLogLineBase + 273, BaseError.GetErrorMessage(nRC));
					return false;
				}
			}
			return true;
		}

		[Description("履歴データリスト")]
		public virtual HistoryDataList HistoryDataList {
			// The live list: entries inserted through it are saved with the next Save.
			get { return m_lstHistoryData; }
			// Once the object is replaced here, later loads refill the new list and saves write
			// it.
			set { m_lstHistoryData = value; }
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing) {
			if (bDisposing) {
				try {
					// Clear sits inside try so that base.Dispose(true) still runs if Clear throws.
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
