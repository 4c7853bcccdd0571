/*
 * Holds one file entry of a backup or restore run and reads or writes it as a fixed sequence of
 * fields. The binary form uses Shift-JIS through a FileStream, and the Unicode form uses
 * StreamReader and StreamWriter. The four File_On* entry points reject a null stream with code
 * 1001, then share LoadRecord and SaveRecord. Those two call the DatRecord helpers field by field
 * in the same order and report 1102 or 1103 on the first failure. The error status stays on the
 * object but is left out of the record, so the owning list stores and restores it separately.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using Bratadex.Utils;

namespace Bratadex.TeltaNix {
	/// <summary>
	/// バックアップ／復元 1回分の中の 1ファイル
	/// (BackupHistoryFileList / RestoreHistoryFileList の要素)
	/// </summary>
	[Serializable()]
	public class BackupFileData : VelrinixData {
		#region Private Properties
		private string m_strFileId;                // ファイル ID
		private string m_strFilePath;              // ファイルパス
		private string m_strFileName;              // ファイル名
		private string m_strFileRelativePath;      // 元の相対パス
		private string m_strToRelativePath;        // 先の相対パス
		private long m_nFileSize;                  // ファイルサイズ
		private int m_nLastAccess;                 // 最終アクセス日時 (time32)
		private int m_nLastModified;               // 最終更新日時 (time32)
		private bool m_bFolderFlag;                // フォルダか
		private bool m_bHiddenFlag;                // 隠しファイルか
		private bool m_bTarget;                    // 処理対象か
		private char m_cStatus;                    // ステータス
		private char m_cErrorStatus;               // エラーステータス (BackupHistoryFileList ではサブファイルに保存)
		private bool m_bErrorStatusFlag;           // エラーステータスをサブファイルから読み込んだか
		#endregion

		/// <summary>
		/// Returns null instead of throwing when construction runs out of memory.
		/// </summary>
		public static BackupFileData Create() {
			BackupFileData r = null;
			try {
				r = new BackupFileData();
			}
			catch (System.OutOfMemoryException e) {
				System.Diagnostics.Debug.WriteLine(e);
				// Only OutOfMemoryException is caught and logged with the allocation message; any
				// other exception from the constructor reaches the caller.
				BaseLog.WriteErrorLogWithException("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupFileData::Create", 13041, BaseError.GetErrorMessage((int)BaseError.Error.ALLOC), e);
			}
			return r;
		}

		public BackupFileData() {
			// Starting from Clear means a fresh object hands string.Empty, not null, to SaveRecord
			// and to the string properties.
			Clear();
		}

		/// <summary>
		/// Resets every field, including ErrorStatus and ErrorStatusFlag, which LoadRecord never
		/// assigns; clear an object before reusing it for another record so no status carries over.
		/// </summary>
		public void Clear() {
			m_strFileId = string.Empty;
			m_strFilePath = string.Empty;
			m_strFileName = string.Empty;
			m_strFileRelativePath = string.Empty;
			m_strToRelativePath = string.Empty;
			m_nFileSize = 0;
			m_nLastAccess = 0;
			m_nLastModified = 0;
			m_bFolderFlag = false;
			m_bHiddenFlag = false;
			m_bTarget = false;
			m_cStatus = '\0';
			m_cErrorStatus = '\0';
			m_bErrorStatusFlag = false;
		}

		#region Load Save
		/// <summary>
		/// Matches the File_OnLoadMultiBytes handler signature, so it can be passed where that
		/// delegate is taken; the null check sits here because LoadRecord does not check its
		/// streams.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			if (fs == null) {
				nRC = 1001;
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupFileData::File_OnLoadMultiBytes", 13210, BaseError.GetErrorMessage(1001));
				return false;
			}
			// Passes the FileStream with a null reader; strMethod only lets LoadRecord's log line
			// name the real entry point.
			return LoadRecord(strFilePath, fs, null, "File_OnLoadMultiBytes", ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			if (fs == null) {
				nRC = 1001;
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupFileData::File_OnSaveMultiBytes", 13260, BaseError.GetErrorMessage(1001));
				return false;
			}
			// The FileStream goes in with a null writer, the opposite pairing from
			// File_OnSaveUnicode.
			return SaveRecord(fs, null, "File_OnSaveMultiBytes", ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadUnicode(string strFilePath, StreamReader sr, ref int nRC) {
			if (sr == null) {
				nRC = 1001;
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupFileData::File_OnLoadUnicode", 13310, BaseError.GetErrorMessage(1001));
				return false;
			}
			// Same layout as the Shift-JIS path, with the roles swapped: the reader is passed and
			// the FileStream is null.
			return LoadRecord(strFilePath, null, sr, "File_OnLoadUnicode", ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveUnicode(string strFilePath, StreamWriter sw, ref int nRC) {
			if (sw == null) {
				nRC = 1001;
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupFileData::File_OnSaveUnicode", 13360, BaseError.GetErrorMessage(1001));
				return false;
			}
			return SaveRecord(null, sw, "File_OnSaveUnicode", ref nRC);
		}

		/// <summary>
		/// Record layout (both encodings): FileId, FilePath, FileName, FileRelativePath,
		/// ToRelativePath (strings), FileSize (Int64), LastAccess, LastModified (Int32),
		/// FolderFlag, HiddenFlag, Target ('1'/'0'), Status (byte). ErrorStatus is not in the
		/// record: BackupHistoryFileList keeps it in its sub file. Fields are assigned only when
		/// all of them were read.
		/// </summary>
		private bool LoadRecord(string strFilePath, FileStream fs, StreamReader sr, string strMethod, ref int nRC) {
			// The initial values only satisfy definite assignment for the ref arguments; each one
			// is overwritten by its read before anything is copied into the members.
			string strFileId = string.Empty, strFilePathValue = string.Empty, strFileName = string.Empty;
			string strFileRelativePath = string.Empty, strToRelativePath = string.Empty;
			long nFileSize = 0;
			int nLastAccess = 0, nLastModified = 0;
			bool bFolderFlag = false, bHiddenFlag = false, bTarget = false;
			char cStatus = '\0';

			// The read order must match SaveRecord field for field; the || chain stops at the
			// first failed read, so later helpers are skipped and the stream is left partway
			// through the record.
			if (!DatRecord.ReadString(this, strFilePath, fs, sr, ref strFileId)
				|| !DatRecord.ReadString(this, strFilePath, fs, sr, ref strFilePathValue)
				|| !DatRecord.ReadString(this, strFilePath, fs, sr, ref strFileName)
				|| !DatRecord.ReadString(this, strFilePath, fs, sr, ref strFileRelativePath)
				|| !DatRecord.ReadString(this, strFilePath, fs, sr, ref strToRelativePath)
				|| !DatRecord.ReadInt64(this, strFilePath, fs, sr, ref nFileSize)
				|| !DatRecord.ReadInt32(this, strFilePath, fs, sr, ref nLastAccess)
				|| !DatRecord.ReadInt32(this, strFilePath, fs, sr, ref nLastModified)
				|| !DatRecord.ReadBool(this, strFilePath, fs, sr, ref bFolderFlag)
				|| !DatRecord.ReadBool(this, strFilePath, fs, sr, ref bHiddenFlag)
				|| !DatRecord.ReadBool(this, strFilePath, fs, sr, ref bTarget)
				|| !DatRecord.ReadChar(this, strFilePath, fs, sr, ref cStatus)) {
				// Every failing field gives the same code 1102, so nRC does not tell which field
				// failed.
				nRC = 1102;   // ファイルデータの読込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupFileData::" + strMethod, 13420, BaseError.GetErrorMessage(1102));
				return false;
			}

			// ErrorStatus and ErrorStatusFlag are not assigned here; BackupHistoryFileList sets
			// them afterwards from its sub file.
			m_strFileId = strFileId;
			m_strFilePath = strFilePathValue;
			m_strFileName = strFileName;
			m_strFileRelativePath = strFileRelativePath;
			m_strToRelativePath = strToRelativePath;
			m_nFileSize = nFileSize;
			m_nLastAccess = nLastAccess;
			m_nLastModified = nLastModified;
			m_bFolderFlag = bFolderFlag;
			m_bHiddenFlag = bHiddenFlag;
			m_bTarget = bTarget;
			m_cStatus = cStatus;
			return true;
		}

		/// <summary>
		/// Mirror of LoadRecord.
		/// </summary>
		private bool SaveRecord(FileStream fs, StreamWriter sw, string strMethod, ref int nRC) {
			// Writes in exactly the order LoadRecord reads. Adding, removing or reordering a field
			// here needs the same change there, or files written before the change will no longer
			// load.
			if (!DatRecord.WriteString(fs, sw, m_strFileId)
				|| !DatRecord.WriteString(fs, sw, m_strFilePath)
				|| !DatRecord.WriteString(fs, sw, m_strFileName)
				|| !DatRecord.WriteString(fs, sw, m_strFileRelativePath)
				|| !DatRecord.WriteString(fs, sw, m_strToRelativePath)
				|| !DatRecord.WriteInt64(fs, sw, m_nFileSize)
				|| !DatRecord.WriteInt32(fs, sw, m_nLastAccess)
				|| !DatRecord.WriteInt32(fs, sw, m_nLastModified)
				|| !DatRecord.WriteBool(fs, sw, m_bFolderFlag)
				|| !DatRecord.WriteBool(fs, sw, m_bHiddenFlag)
				|| !DatRecord.WriteBool(fs, sw, m_bTarget)
				|| !DatRecord.WriteChar(fs, sw, m_cStatus)) {
				// As with loading, any failed field maps to 1103, and the fields before it have
				// already been written to the stream.
				nRC = 1103;   // ファイルデータの書込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupFileData::" + strMethod, 13480, BaseError.GetErrorMessage(1103));
				return false;
			}
			return true;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Category and Description only group and label the property in a property grid; they have
		/// no effect on loading or saving.
		/// </summary>
		[Category("ファイルデータ")]
		[Description("ファイル ID")]
		public string FileId {
			get { return m_strFileId; }
			set { m_strFileId = value; }
		}

		[Category("ファイルデータ")]
		[Description("ファイルパス")]
		public string FilePath {
			get { return m_strFilePath; }
			set { m_strFilePath = value; }
		}

		[Category("ファイルデータ")]
		[Description("ファイル名")]
		public string FileName {
			get { return m_strFileName; }
			set { m_strFileName = value; }
		}

		[Category("ファイルデータ")]
		[Description("元の相対パス")]
		public string FileRelativePath {
			get { return m_strFileRelativePath; }
			set { m_strFileRelativePath = value; }
		}

		[Category("ファイルデータ")]
		[Description("先の相対パス")]
		public string ToRelativePath {
			get { return m_strToRelativePath; }
			set { m_strToRelativePath = value; }
		}

		/// <summary>
		/// Stored as Int64 in the record, so sizes beyond the Int32 range survive a save and load.
		/// </summary>
		[Category("ファイルデータ")]
		[Description("ファイルサイズ")]
		public long FileSize {
			get { return m_nFileSize; }
			set { m_nFileSize = value; }
		}

		/// <summary>
		/// Read and written as Int32, with LastAccess placed before LastModified in the record.
		/// </summary>
		[Category("ファイルデータ")]
		[Description("最終アクセス日時")]
		public int LastAccess {
			get { return m_nLastAccess; }
			set { m_nLastAccess = value; }
		}

		[Category("ファイルデータ")]
		[Description("最終更新日時")]
		public int LastModified {
			get { return m_nLastModified; }
			set { m_nLastModified = value; }
		}

		[Category("ファイルデータ")]
		[Description("フォルダフラグ")]
		public bool FolderFlag {
			[return: MarshalAs(UnmanagedType.U1)]
			get { return m_bFolderFlag; }
			[param: MarshalAs(UnmanagedType.U1)]
			set { m_bFolderFlag = value; }
		}

		[Category("ファイルデータ")]
		[Description("隠しファイルフラグ")]
		public bool HiddenFlag {
			[return: MarshalAs(UnmanagedType.U1)]
			get { return m_bHiddenFlag; }
			[param: MarshalAs(UnmanagedType.U1)]
			set { m_bHiddenFlag = value; }
		}

		[Category("ファイルデータ")]
		[Description("処理対象か")]
		public bool Target {
			[return: MarshalAs(UnmanagedType.U1)]
			get { return m_bTarget; }
			[param: MarshalAs(UnmanagedType.U1)]
			set { m_bTarget = value; }
		}

		/// <summary>
		/// Written to the record as a single char through DatRecord.WriteChar; '\0' is the cleared
		/// value.
		/// </summary>
		[Category("ファイルデータ")]
		[Description("ステータス")]
		public char Status {
			[return: MarshalAs(UnmanagedType.U2)]
			get { return m_cStatus; }
			[param: MarshalAs(UnmanagedType.U2)]
			set { m_cStatus = value; }
		}

		/// <summary>
		/// SaveRecord leaves this field out. BackupHistoryFileList.SaveFiles writes it to the sub
		/// file only when it is not '\0', so '\0' means the record has no error entry.
		/// </summary>
		[Category("ファイルデータ")]
		[Description("エラーステータス")]
		public char ErrorStatus {
			[return: MarshalAs(UnmanagedType.U2)]
			get { return m_cErrorStatus; }
			[param: MarshalAs(UnmanagedType.U2)]
			set { m_cErrorStatus = value; }
		}

		/// <summary>
		/// Set to true only by BackupHistoryFileList.LoadFiles when the sub file has an entry for
		/// this record; neither save routine writes it, and Clear resets it.
		/// </summary>
		[Category("ファイルデータ")]
		[Description("エラーステータスをサブファイルから読み込んだか")]
		public bool ErrorStatusFlag {
			[return: MarshalAs(UnmanagedType.U1)]
			get { return m_bErrorStatusFlag; }
			[param: MarshalAs(UnmanagedType.U1)]
			set { m_bErrorStatusFlag = value; }
		}
		#endregion
	}
}
