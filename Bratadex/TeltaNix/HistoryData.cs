/*
 * Holds one backup or restore run as nineteen fields of strings, integers and single-character
 * codes, and converts it to and from a record in either stream format. The four File_On* entry
 * points reject a null stream, then pass it to LoadRecord or SaveRecord, which walk the fields
 * through DatRecord in one fixed order. Loading reads every field into locals first and commits
 * them only when the whole record was read, so a short or broken record leaves the object as it
 * was. GetStatusAndErrorStatusText turns the status and error codes into display text.
 * MakeClientRestoreId builds a new id from the clock and a GUID without storing it.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using Bratadex.Utils;

namespace Bratadex.TeltaNix {
	/// <summary>
	/// バックアップ／復元 1回分の履歴データ (BackupHistoryList / RestoreHistoryList の要素)
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(HistoryDataConverter))]
	public class HistoryData : VelrinixData {
		#region Private Properties
		private string m_strAutobackupId;          // 自動バックアップ ID (サーバ)
		private string m_strClientAutobackupId;    // クライアント自動バックアップ ID
		private string m_strClientRestoreId;       // クライアント復元 ID
		private string m_strStartAt;               // 開始日時 (yyyyMMddHHmmss)
		private string m_strEndAt;                 // 終了日時 (yyyyMMddHHmmss)
		private string m_strFromFolder;            // 元フォルダ
		private string m_strFromFileId;            // 元ファイル ID
		private char m_cFromFolderFlag;            // 元フォルダフラグ
		private string m_strToFolder;              // 先フォルダ
		private string m_strToFileId;              // 先ファイル ID
		private char m_cToFolderFlag;              // 先フォルダフラグ
		private int m_nFileCount;                  // ファイル数
		private long m_nFileSize;                  // ファイルサイズ
		/// <summary>
		/// Kept separately from m_nFileSize: nothing in this class derives one from the other, so
		/// setting one leaves the other as it was.
		/// </summary>
		private string m_strFileSizeText;          // ファイルサイズ(表示用テキスト)
		private char m_cStatus;                    // ステータス('\0'/'0':実行中 '1':完了 '2':未完了 '3':未実行)
		private char m_cErrorStatus;               // エラーステータス
		private char m_cExecMode;                  // 実行モード(1:自動/2:手動)
		private string m_strTargetDate;            // 復元対象日時
		private bool m_bNotExistDownloadFlag;      // 存在しないファイルもダウンロードするか
		#endregion

		/// <summary>
		/// Returns null instead of throwing when construction runs out of memory.
		/// </summary>
		public static HistoryData Create() {
			// Only OutOfMemoryException is caught. It is written to Debug output and the error log
			// and turned into a null result that callers must check; any other exception from the
			// constructor propagates.
			HistoryData r = null;
			try {
				r = new HistoryData();
			}
			catch (System.OutOfMemoryException e) {
				System.Diagnostics.Debug.WriteLine(e);
				BaseLog.WriteErrorLogWithException("TeltaNix.cpp", "Bratadex::Velrinix::Dat::HistoryData::Create", 12041, BaseError.GetErrorMessage((int)BaseError.Error.ALLOC), e);
			}
			return r;
		}

		public HistoryData() {
			Clear();
		}

		/// <summary>
		/// Strings become empty rather than null and chars become '\0'. A cleared record therefore
		/// has status '\0', which GetStatusAndErrorStatusText treats like '0'.
		/// </summary>
		public void Clear() {
			m_strAutobackupId = string.Empty;
			m_strClientAutobackupId = string.Empty;
			m_strClientRestoreId = string.Empty;
			m_strStartAt = string.Empty;
			m_strEndAt = string.Empty;
			m_strFromFolder = string.Empty;
			m_strFromFileId = string.Empty;
			m_cFromFolderFlag = '\0';
			m_strToFolder = string.Empty;
			m_strToFileId = string.Empty;
			m_cToFolderFlag = '\0';
			m_nFileCount = 0;
			m_nFileSize = 0;
			m_strFileSizeText = string.Empty;
			m_cStatus = '\0';
			m_cErrorStatus = '\0';
			m_cExecMode = '\0';
			m_strTargetDate = string.Empty;
			m_bNotExistDownloadFlag = false;
		}

		/// <summary>
		/// ステータス表示文字列 (例: "未完了(中断)")。'\0' と '0' は実行中。
		/// 未知のステータスでは false を返す。
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool GetStatusAndErrorStatusText(ref string strText) {
			string strStatus;
			switch (m_cStatus) {
				case '\0':
				case '0': strStatus = "実行中"; break;
				case '1': strStatus = "完了"; break;
				case '2': strStatus = "未完了"; break;
				case '3': strStatus = "未実行"; break;
				// Any other status code, such as '4', returns false before strText is assigned, so
				// the caller's value stays as it was.
				default: return false;
			}
			string strError = null;
			// Error codes not listed, including '\0' and '0', add no suffix, and '7', '8' and '9'
			// all give the same text.
			switch (m_cErrorStatus) {
				case '1': strError = "不慮の事態"; break;
				case '6': strError = "ファイルパス長256文字超過"; break;
				case '7':
				case '8':
				case '9': strError = "中断"; break;
			}
			// Example: status '3' with error '6' gives the status text followed by the path-length
			// text in parentheses. Status '1' with error '0' gives the status text alone.
			strText = (strError == null) ? strStatus : strStatus + "(" + strError + ")";
			return true;
		}

		/// <summary>
		/// 新しいクライアント復元 ID を作る。ディレクトリ名になるので英数字だけ
		/// (現在日時 + GUID)。
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool MakeClientRestoreId(ref string strClientRestoreId) {
			// The 17-digit local timestamp, down to milliseconds, is followed by the 32 lowercase
			// hex digits of format N, which has no hyphens or braces, giving 49 characters. The
			// GUID part distinguishes ids made within the same millisecond. The result is always
			// true, and ClientRestoreId is not changed.
			strClientRestoreId = DateTime.Now.ToString("yyyyMMddHHmmssfff") + Guid.NewGuid().ToString("N");
			return true;
		}

		#region Load Save
		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			// DatRecord chooses the format by whether fs is null. Without this check, a null fs
			// would be read through the StreamReader path with a null reader; instead the method
			// sets 1001, logs it and leaves the fields untouched.
			if (fs == null) {
				nRC = 1001;
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::HistoryData::File_OnLoadMultiBytes", 12210, BaseError.GetErrorMessage(1001));
				return false;
			}
			return LoadRecord(strFilePath, fs, null, "File_OnLoadMultiBytes", ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			// The same guard for saving: without it, a null fs would send every write to the
			// StreamWriter overloads with a null writer.
			if (fs == null) {
				nRC = 1001;
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::HistoryData::File_OnSaveMultiBytes", 12260, BaseError.GetErrorMessage(1001));
				return false;
			}
			return SaveRecord(fs, null, "File_OnSaveMultiBytes", ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadUnicode(string strFilePath, StreamReader sr, ref int nRC) {
			// Here sr must be non-null. LoadRecord then gets fs as null, which makes DatRecord
			// take the StreamReader overloads.
			if (sr == null) {
				nRC = 1001;
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::HistoryData::File_OnLoadUnicode", 12310, BaseError.GetErrorMessage(1001));
				return false;
			}
			return LoadRecord(strFilePath, null, sr, "File_OnLoadUnicode", ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveUnicode(string strFilePath, StreamWriter sw, ref int nRC) {
			if (sw == null) {
				nRC = 1001;
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::HistoryData::File_OnSaveUnicode", 12360, BaseError.GetErrorMessage(1001));
				return false;
			}
			return SaveRecord(null, sw, "File_OnSaveUnicode", ref nRC);
		}

		/// <summary>
		/// Record layout (both encodings, HistoryDataConverter order): AutobackupId,
		/// ClientAutobackupId, ClientRestoreId, StartAt, EndAt, FromFolder, FromFileId (strings),
		/// FromFolderFlag (byte), ToFolder, ToFileId (strings), ToFolderFlag (byte), FileCount
		/// (Int32), FileSize (Int64), FileSizeText (string), Status, ErrorStatus, ExecMode (bytes),
		/// TargetDate (string), NotExistDownloadFlag ('1'/'0'). Fields are read into locals and
		/// assigned only when all of them were read.
		/// </summary>
		private bool LoadRecord(string strFilePath, FileStream fs, StreamReader sr, string strMethod, ref int nRC) {
			// The locals start at the values Clear uses, and C# requires a ref argument to be
			// definitely assigned before the call.
			string strAutobackupId = string.Empty, strClientAutobackupId = string.Empty, strClientRestoreId = string.Empty;
			string strStartAt = string.Empty, strEndAt = string.Empty, strFromFolder = string.Empty, strFromFileId = string.Empty;
			string strToFolder = string.Empty, strToFileId = string.Empty, strFileSizeText = string.Empty, strTargetDate = string.Empty;
			char cFromFolderFlag = '\0', cToFolderFlag = '\0', cStatus = '\0', cErrorStatus = '\0', cExecMode = '\0';
			int nFileCount = 0;
			long nFileSize = 0;
			bool bNotExistDownloadFlag = false;

			// The || chain stops at the first failed read, so later fields are not read, while
			// each field already read has raised DataLoading. Fields are read back purely by
			// position, so this order must match SaveRecord exactly.
			if (!DatRecord.ReadString(this, strFilePath, fs, sr, ref strAutobackupId)
				|| !DatRecord.ReadString(this, strFilePath, fs, sr, ref strClientAutobackupId)
				|| !DatRecord.ReadString(this, strFilePath, fs, sr, ref strClientRestoreId)
				|| !DatRecord.ReadString(this, strFilePath, fs, sr, ref strStartAt)
				|| !DatRecord.ReadString(this, strFilePath, fs, sr, ref strEndAt)
				|| !DatRecord.ReadString(this, strFilePath, fs, sr, ref strFromFolder)
				|| !DatRecord.ReadString(this, strFilePath, fs, sr, ref strFromFileId)
				|| !DatRecord.ReadChar(this, strFilePath, fs, sr, ref cFromFolderFlag)
				|| !DatRecord.ReadString(this, strFilePath, fs, sr, ref strToFolder)
				|| !DatRecord.ReadString(this, strFilePath, fs, sr, ref strToFileId)
				|| !DatRecord.ReadChar(this, strFilePath, fs, sr, ref cToFolderFlag)
				|| !DatRecord.ReadInt32(this, strFilePath, fs, sr, ref nFileCount)
				|| !DatRecord.ReadInt64(this, strFilePath, fs, sr, ref nFileSize)
				|| !DatRecord.ReadString(this, strFilePath, fs, sr, ref strFileSizeText)
				|| !DatRecord.ReadChar(this, strFilePath, fs, sr, ref cStatus)
				|| !DatRecord.ReadChar(this, strFilePath, fs, sr, ref cErrorStatus)
				|| !DatRecord.ReadChar(this, strFilePath, fs, sr, ref cExecMode)
				|| !DatRecord.ReadString(this, strFilePath, fs, sr, ref strTargetDate)
				|| !DatRecord.ReadBool(this, strFilePath, fs, sr, ref bNotExistDownloadFlag)) {
				nRC = 1102;   // 履歴データの読込に失敗。
				// The logged method name is built from strMethod, so the log names whichever
				// File_On* entry point failed; the number is the same for both formats.
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::HistoryData::" + strMethod, 12420, BaseError.GetErrorMessage(1102));
				return false;
			}

			// Reached only after all nineteen reads succeeded. Assigning here, and not during the
			// reads, is what keeps a failed load from leaving a half-updated object.
			m_strAutobackupId = strAutobackupId;
			m_strClientAutobackupId = strClientAutobackupId;
			m_strClientRestoreId = strClientRestoreId;
			m_strStartAt = strStartAt;
			m_strEndAt = strEndAt;
			m_strFromFolder = strFromFolder;
			m_strFromFileId = strFromFileId;
			m_cFromFolderFlag = cFromFolderFlag;
			m_strToFolder = strToFolder;
			m_strToFileId = strToFileId;
			m_cToFolderFlag = cToFolderFlag;
			m_nFileCount = nFileCount;
			m_nFileSize = nFileSize;
			m_strFileSizeText = strFileSizeText;
			m_cStatus = cStatus;
			m_cErrorStatus = cErrorStatus;
			m_cExecMode = cExecMode;
			m_strTargetDate = strTargetDate;
			m_bNotExistDownloadFlag = bNotExistDownloadFlag;
			return true;
		}

		/// <summary>
		/// Mirror of LoadRecord.
		/// </summary>
		private bool SaveRecord(FileStream fs, StreamWriter sw, string strMethod, ref int nRC) {
			// Writes in the order LoadRecord reads. The chain stops at the first failed write, and
			// the fields written before it stay in the stream. A char field above U+00FF makes
			// WriteChar throw OverflowException rather than return false.
			if (!DatRecord.WriteString(fs, sw, m_strAutobackupId)
				|| !DatRecord.WriteString(fs, sw, m_strClientAutobackupId)
				|| !DatRecord.WriteString(fs, sw, m_strClientRestoreId)
				|| !DatRecord.WriteString(fs, sw, m_strStartAt)
				|| !DatRecord.WriteString(fs, sw, m_strEndAt)
				|| !DatRecord.WriteString(fs, sw, m_strFromFolder)
				|| !DatRecord.WriteString(fs, sw, m_strFromFileId)
				|| !DatRecord.WriteChar(fs, sw, m_cFromFolderFlag)
				|| !DatRecord.WriteString(fs, sw, m_strToFolder)
				|| !DatRecord.WriteString(fs, sw, m_strToFileId)
				|| !DatRecord.WriteChar(fs, sw, m_cToFolderFlag)
				|| !DatRecord.WriteInt32(fs, sw, m_nFileCount)
				|| !DatRecord.WriteInt64(fs, sw, m_nFileSize)
				|| !DatRecord.WriteString(fs, sw, m_strFileSizeText)
				|| !DatRecord.WriteChar(fs, sw, m_cStatus)
				|| !DatRecord.WriteChar(fs, sw, m_cErrorStatus)
				|| !DatRecord.WriteChar(fs, sw, m_cExecMode)
				|| !DatRecord.WriteString(fs, sw, m_strTargetDate)
				|| !DatRecord.WriteBool(fs, sw, m_bNotExistDownloadFlag)) {
				// The read path uses 1102, so the two failure codes tell a load failure from a
				// save failure.
				nRC = 1103;   // 履歴データの書込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::HistoryData::" + strMethod, 12480, BaseError.GetErrorMessage(1103));
				return false;
			}
			return true;
		}
		#endregion

		#region Public Properties
		[Category("履歴データ")]
		[Description("自動バックアップ ID")]
		public string AutobackupId {
			get { return m_strAutobackupId; }
			set { m_strAutobackupId = value; }
		}

		[Category("履歴データ")]
		[Description("クライアント自動バックアップ ID")]
		public string ClientAutobackupId {
			get { return m_strClientAutobackupId; }
			set { m_strClientAutobackupId = value; }
		}

		[Category("履歴データ")]
		[Description("クライアント復元 ID")]
		public string ClientRestoreId {
			get { return m_strClientRestoreId; }
			set { m_strClientRestoreId = value; }
		}

		[Category("履歴データ")]
		[Description("開始日時")]
		public string StartAt {
			get { return m_strStartAt; }
			set { m_strStartAt = value; }
		}

		[Category("履歴データ")]
		[Description("終了日時")]
		public string EndAt {
			get { return m_strEndAt; }
			set { m_strEndAt = value; }
		}

		[Category("履歴データ")]
		[Description("元フォルダ")]
		public string FromFolder {
			get { return m_strFromFolder; }
			set { m_strFromFolder = value; }
		}

		[Category("履歴データ")]
		[Description("元ファイル ID")]
		public string FromFileId {
			get { return m_strFromFileId; }
			set { m_strFromFileId = value; }
		}

		[Category("履歴データ")]
		[Description("元フォルダフラグ")]
		public char FromFolderFlag {
			// MarshalAs U2 makes interop callers see the char as a two-byte unsigned value, and
			// the U1 attributes do the same for a bool as one byte.
			[return: MarshalAs(UnmanagedType.U2)]
			get { return m_cFromFolderFlag; }
			[param: MarshalAs(UnmanagedType.U2)]
			set { m_cFromFolderFlag = value; }
		}

		[Category("履歴データ")]
		[Description("先フォルダ")]
		public string ToFolder {
			get { return m_strToFolder; }
			set { m_strToFolder = value; }
		}

		[Category("履歴データ")]
		[Description("先ファイル ID")]
		public string ToFileId {
			get { return m_strToFileId; }
			set { m_strToFileId = value; }
		}

		[Category("履歴データ")]
		[Description("先フォルダフラグ")]
		public char ToFolderFlag {
			[return: MarshalAs(UnmanagedType.U2)]
			get { return m_cToFolderFlag; }
			[param: MarshalAs(UnmanagedType.U2)]
			set { m_cToFolderFlag = value; }
		}

		[Category("履歴データ")]
		[Description("ファイル数")]
		public int FileCount {
			get { return m_nFileCount; }
			set { m_nFileCount = value; }
		}

		[Category("履歴データ")]
		[Description("ファイルサイズ")]
		public long FileSize {
			get { return m_nFileSize; }
			set { m_nFileSize = value; }
		}

		[Category("履歴データ")]
		[Description("ファイルサイズ(表示用テキスト)")]
		public string FileSizeText {
			get { return m_strFileSizeText; }
			set { m_strFileSizeText = value; }
		}

		[Category("履歴データ")]
		[Description("ステータス")]
		public char Status {
			[return: MarshalAs(UnmanagedType.U2)]
			get { return m_cStatus; }
			[param: MarshalAs(UnmanagedType.U2)]
			set { m_cStatus = value; }
		}

		[Category("履歴データ")]
		[Description("エラーステータス")]
		public char ErrorStatus {
			[return: MarshalAs(UnmanagedType.U2)]
			get { return m_cErrorStatus; }
			[param: MarshalAs(UnmanagedType.U2)]
			set { m_cErrorStatus = value; }
		}

		[Category("履歴データ")]
		[Description("実行モード(1:自動/2:手動)")]
		public char ExecMode {
			[return: MarshalAs(UnmanagedType.U2)]
			get { return m_cExecMode; }
			[param: MarshalAs(UnmanagedType.U2)]
			set { m_cExecMode = value; }
		}

		[Category("履歴データ")]
		[Description("復元対象日時")]
		public string TargetDate {
			get { return m_strTargetDate; }
			set { m_strTargetDate = value; }
		}

		[Category("履歴データ")]
		[Description("存在しないファイルもダウンロードするか")]
		public bool NotExistDownloadFlag {
			[return: MarshalAs(UnmanagedType.U1)]
			get { return m_bNotExistDownloadFlag; }
			[param: MarshalAs(UnmanagedType.U1)]
			set { m_bNotExistDownloadFlag = value; }
		}
		#endregion
	}
}
