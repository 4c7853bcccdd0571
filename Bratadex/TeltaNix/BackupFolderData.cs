using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using Bratadex.Utils;

namespace Bratadex.TeltaNix {
	/// <summary>
	/// One folder to back up. BackupSettings stores FolderPath, AddDate and ClientAutobackupId
	/// (strings, in that order); AutobackupNextSchedule stores FolderPath and AddDate only, because
	/// a missed scheduled run gets a fresh ClientAutobackupId.
	/// </summary>
	[Serializable()]
	public class BackupFolderData : VelrinixData {
		private string m_strFolderPath;                      // フォルダパス
		private string m_strAddDate;                         // 追加日時
		private string m_strClientAutobackupId;              // クライアント自動バックアップ ID

		/// <summary>
		/// Returns null instead of throwing when construction runs out of memory.
		/// </summary>
		public static BackupFolderData Create() {
			BackupFolderData r = null;
			try {
				r = new BackupFolderData();
			}
			catch (System.OutOfMemoryException e) {
				System.Diagnostics.Debug.WriteLine(e);
				BaseLog.WriteErrorLogWithException("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupFolderData::Create", 19025, BaseError.GetErrorMessage((int)BaseError.Error.ALLOC), e);
			}
			return r;
		}

		public BackupFolderData() {
			Clear();
		}

		public void Clear() {
			m_strFolderPath = string.Empty;
			m_strAddDate = string.Empty;
			m_strClientAutobackupId = string.Empty;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool op_Equality(BackupFolderData data) {
			return m_strFolderPath == data.m_strFolderPath && m_strAddDate == data.m_strAddDate
				&& m_strClientAutobackupId == data.m_strClientAutobackupId;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool op_Inequality(BackupFolderData data) {
			return !op_Equality(data);
		}

		/// <summary>
		/// Makes a new run id: local time to the millisecond plus eight random hex digits. It names
		/// the run's history folder, so it holds only digits, a-f and '_'. Does not change
		/// ClientAutobackupId; the caller stores the id where it needs it.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool MakeClientAutobackupId(ref string strClientAutobackupId) {
			strClientAutobackupId = DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + Guid.NewGuid().ToString("N").Substring(0, 8);
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadMultiBytes_ForBackupSettings(string strFilePath, FileStream fs, ref int nRC) {
			return LoadRecord(strFilePath, fs, null, true, "File_OnLoadMultiBytes_ForBackupSettings", 19210, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveMultiBytes_ForBackupSettings(string strFilePath, FileStream fs, ref int nRC) {
			return SaveRecord(fs, null, true, "File_OnSaveMultiBytes_ForBackupSettings", 19255, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadUnicode_ForBackupSettings(string strFilePath, StreamReader sr, ref int nRC) {
			return LoadRecord(strFilePath, null, sr, true, "File_OnLoadUnicode_ForBackupSettings", 19310, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveUnicode_ForBackupSettings(string strFilePath, StreamWriter sw, ref int nRC) {
			return SaveRecord(null, sw, true, "File_OnSaveUnicode_ForBackupSettings", 19355, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadMultiBytes_ForAutobackupNextSchedule(string strFilePath, FileStream fs, ref int nRC) {
			return LoadRecord(strFilePath, fs, null, false, "File_OnLoadMultiBytes_ForAutobackupNextSchedule", 19410, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveMultiBytes_ForAutobackupNextSchedule(string strFilePath, FileStream fs, ref int nRC) {
			return SaveRecord(fs, null, false, "File_OnSaveMultiBytes_ForAutobackupNextSchedule", 19455, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadUnicode_ForAutobackupNextSchedule(string strFilePath, StreamReader sr, ref int nRC) {
			return LoadRecord(strFilePath, null, sr, false, "File_OnLoadUnicode_ForAutobackupNextSchedule", 19510, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveUnicode_ForAutobackupNextSchedule(string strFilePath, StreamWriter sw, ref int nRC) {
			return SaveRecord(null, sw, false, "File_OnSaveUnicode_ForAutobackupNextSchedule", 19555, ref nRC);
		}

		/// <summary>
		/// FolderPath, AddDate and, when bWithId, ClientAutobackupId, from fs or sr. The members
		/// are assigned only when every field was read.
		/// </summary>
		private bool LoadRecord(string strFilePath, FileStream fs, StreamReader sr, bool bWithId, string strMethod, int nLine, ref int nRC) {
			string strFolderPath = string.Empty;
			string strAddDate = string.Empty;
			string strClientAutobackupId = string.Empty;
			if (!DatRecord.ReadString(this, strFilePath, fs, sr, ref strFolderPath) || !DatRecord.ReadString(this, strFilePath, fs, sr, ref strAddDate)
				|| (bWithId && !DatRecord.ReadString(this, strFilePath, fs, sr, ref strClientAutobackupId)))
				return Fail(strMethod, nLine, 1102, ref nRC);
			m_strFolderPath = strFolderPath;
			m_strAddDate = strAddDate;
			if (bWithId)
				m_strClientAutobackupId = strClientAutobackupId;
			return true;
		}

		private bool SaveRecord(FileStream fs, StreamWriter sw, bool bWithId, string strMethod, int nLine, ref int nRC) {
			if (!DatRecord.WriteString(fs, sw, m_strFolderPath) || !DatRecord.WriteString(fs, sw, m_strAddDate)
				|| (bWithId && !DatRecord.WriteString(fs, sw, m_strClientAutobackupId)))
				return Fail(strMethod, nLine, 1103, ref nRC);
			return true;
		}

		#region Public Properties
		[Category("バックアップフォルダデータ")]
		[Description("フォルダパス")]
		public string FolderPath {
			get { return m_strFolderPath; }
			set { m_strFolderPath = value; }
		}

		[Category("バックアップフォルダデータ")]
		[Description("フォルダ名")]
		public string FolderName {
			// The last element of FolderPath; a drive root such as "C:\" gives "C:".
			get {
				string strPath = (m_strFolderPath ?? string.Empty).TrimEnd('\\', '/');
				int nPos = strPath.LastIndexOfAny(new char[] { '\\', '/' });
				return (nPos < 0) ? strPath : strPath.Substring(nPos + 1);
			}
		}

		[Category("バックアップフォルダデータ")]
		[Description("追加日時")]
		public string AddDate {
			get { return m_strAddDate; }
			set { m_strAddDate = value; }
		}

		[Category("バックアップフォルダデータ")]
		[Description("クライアント自動バックアップ ID")]
		public string ClientAutobackupId {
			get { return m_strClientAutobackupId; }
			set { m_strClientAutobackupId = value; }
		}
		#endregion
	}
}
