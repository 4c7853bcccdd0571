using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using Bratadex.TeltaNix.Enum;
using Bratadex.Utils;

namespace Bratadex.TeltaNix {
	/// <summary>
	/// Login name and password kept for the next start, shared by all accounts. Layout in both
	/// encodings: UserName string, Password string.
	/// </summary>
	[Serializable()]
	public class LoginSettings : VelrinixData {
		private string m_strUserName;                        // ユーザー名
		private string m_strPassword;                        // パスワード

		public static string FileBaseMultiBytes {
			get { return "VELRINIXLoginSettings"; }
		}

		public static string FileBaseUnicode {
			get { return "VELRINIXLoginSettingsU"; }
		}

		/// <summary>
		/// Returns null instead of throwing when construction runs out of memory.
		/// </summary>
		public static LoginSettings Create() {
			LoginSettings r = null;
			try {
				r = new LoginSettings();
			}
			catch (System.OutOfMemoryException e) {
				System.Diagnostics.Debug.WriteLine(e);
				BaseLog.WriteErrorLogWithException("TeltaNix.cpp", "Bratadex::Velrinix::Dat::LoginSettings::Create", 12025, BaseError.GetErrorMessage((int)BaseError.Error.ALLOC), e);
			}
			return r;
		}

		public LoginSettings() {
			Clear();
		}

		public void Clear() {
			this.m_strUserName = string.Empty;                     // ユーザー名
			this.m_strPassword = string.Empty;                     // パスワード
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Load(string strFilePath, DatEncoding enumDatEncoding, ref int nRC) {
			return LoadFile(strFilePath, enumDatEncoding, File_OnLoadMultiBytes, File_OnLoadUnicode, 12100, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Save(string strFilePath, DatEncoding enumDatEncoding, ref int nRC) {
			return SaveFile(strFilePath, enumDatEncoding, File_OnSaveMultiBytes, File_OnSaveUnicode, 12150, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			return LoadRecord(strFilePath, fs, null, "File_OnLoadMultiBytes", 12200, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			return SaveRecord(fs, null, "File_OnSaveMultiBytes", 12250, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadUnicode(string strFilePath, StreamReader sr, ref int nRC) {
			return LoadRecord(strFilePath, null, sr, "File_OnLoadUnicode", 12300, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveUnicode(string strFilePath, StreamWriter sw, ref int nRC) {
			return SaveRecord(null, sw, "File_OnSaveUnicode", 12350, ref nRC);
		}

		/// <summary>
		/// Reads into locals and assigns the members only after the last field, so a failed read
		/// leaves the current settings as they were. The stream given is fs or sr; nLine is the
		/// caller's log line base.
		/// </summary>
		private bool LoadRecord(string strFilePath, FileStream fs, StreamReader sr, string strMethod, int nLine, ref int nRC) {
			if (fs == null && sr == null)
				return Fail(strMethod, nLine + 1, 1001, ref nRC);
			string strUserName = string.Empty;
			string strPassword = string.Empty;
			if (!DatRecord.ReadString(this, strFilePath, fs, sr, ref strUserName)       // ユーザー名
				|| !DatRecord.ReadString(this, strFilePath, fs, sr, ref strPassword))   // パスワード
				return Fail(strMethod, nLine + 10, 1102, ref nRC);

			this.m_strUserName = strUserName;
			this.m_strPassword = strPassword;
			return true;
		}

		private bool SaveRecord(FileStream fs, StreamWriter sw, string strMethod, int nLine, ref int nRC) {
			if (fs == null && sw == null)
				return Fail(strMethod, nLine + 1, 1001, ref nRC);
			if (!DatRecord.WriteString(fs, sw, m_strUserName)       // ユーザー名
				|| !DatRecord.WriteString(fs, sw, m_strPassword))   // パスワード
				return Fail(strMethod, nLine + 5, 1103, ref nRC);
			return true;
		}

		#region Public Properties
		[Category("ログイン設定")]
		[Description("ユーザー名")]
		public string UserName {
			get { return m_strUserName; }
			set { m_strUserName = value; }
		}

		[Category("ログイン設定")]
		[Description("パスワード")]
		public string Password {
			get { return m_strPassword; }
			set { m_strPassword = value; }
		}
		#endregion

		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing) {
			if (bDisposing)
				Clear();
			base.Dispose(bDisposing);
		}
	}
}
