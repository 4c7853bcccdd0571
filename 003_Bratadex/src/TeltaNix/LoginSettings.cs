using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using Bratadex.File;
using Bratadex.File.Handler;
using Bratadex.TeltaNix.Enum;
using Bratadex.TeltaNix.Event;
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
				BaseLog.WriteErrorLogWithException("TeltaNix.cpp", "Bratadex::Velrinix::Dat::LoginSettings::Create", 12025, BaseError.GetErrorMessage(1002), e);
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
			if (string.IsNullOrEmpty(strFilePath))
				return Fail("Load", 12101, 1001, ref nRC);   // パラメータが無効です。

			m_bLoading = true;
			BinaryFile file = new BinaryFile();
			bool bResult = false;
			switch (enumDatEncoding) {
				case DatEncoding.UTF8:
					bResult = file.LoadUnicode(strFilePath, new File_OnLoadUnicode(File_OnLoadUnicode), ref nRC);
					break;
				case DatEncoding.SJIS:
					bResult = file.LoadMultiBytes(strFilePath, new File_OnLoadMultiBytes(File_OnLoadMultiBytes), ref nRC);
					break;
				default:
					nRC = 1001;
					break;
			}
			m_bLoading = false;
			if (!bResult)
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::LoginSettings::Load", 12133, BaseError.GetErrorMessage(nRC));
			return bResult;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Save(string strFilePath, DatEncoding enumDatEncoding, ref int nRC) {
			if (string.IsNullOrEmpty(strFilePath))
				return Fail("Save", 12151, 1001, ref nRC);   // パラメータが無効です。

			m_bSaving = true;
			BinaryFile file = new BinaryFile();
			bool bResult = false;
			switch (enumDatEncoding) {
				case DatEncoding.UTF8:
					bResult = file.SaveUnicode(strFilePath, new File_OnSaveUnicode(File_OnSaveUnicode), ref nRC);
					break;
				case DatEncoding.SJIS:
					bResult = file.SaveMultiBytes(strFilePath, new File_OnSaveMultiBytes(File_OnSaveMultiBytes), ref nRC);
					break;
				default:
					nRC = 1001;
					break;
			}
			m_bSaving = false;
			if (!bResult)
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::LoginSettings::Save", 12183, BaseError.GetErrorMessage(nRC));
			return bResult;
		}

		/// <summary>
		/// Reads into locals and assigns the members only after the last field, so a failed read
		/// leaves the current settings as they were.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			if (fs == null)
				return Fail("File_OnLoadMultiBytes", 12201, 1001, ref nRC);
			string strUserName = string.Empty;
			string strPassword = string.Empty;

			// ユーザー名
			if (!BinaryFile.ReadString(fs, ref strUserName))
				return Fail("File_OnLoadMultiBytes", 12210, 1102, ref nRC);
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, fs));

			// パスワード
			if (!BinaryFile.ReadString(fs, ref strPassword))
				return Fail("File_OnLoadMultiBytes", 12218, 1102, ref nRC);
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, fs));

			this.m_strUserName = strUserName;
			this.m_strPassword = strPassword;
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			if (fs == null)
				return Fail("File_OnSaveMultiBytes", 12251, 1001, ref nRC);
			// ユーザー名
			if (!BinaryFile.WriteString(fs, m_strUserName))
				return Fail("File_OnSaveMultiBytes", 12255, 1103, ref nRC);
			// パスワード
			if (!BinaryFile.WriteString(fs, m_strPassword))
				return Fail("File_OnSaveMultiBytes", 12259, 1103, ref nRC);
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadUnicode(string strFilePath, StreamReader sr, ref int nRC) {
			if (sr == null)
				return Fail("File_OnLoadUnicode", 12301, 1001, ref nRC);
			string strUserName = string.Empty;
			string strPassword = string.Empty;

			// ユーザー名
			if (!BinaryFile.ReadString(sr, ref strUserName))
				return Fail("File_OnLoadUnicode", 12310, 1102, ref nRC);
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, sr));

			// パスワード
			if (!BinaryFile.ReadString(sr, ref strPassword))
				return Fail("File_OnLoadUnicode", 12318, 1102, ref nRC);
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, sr));

			this.m_strUserName = strUserName;
			this.m_strPassword = strPassword;
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveUnicode(string strFilePath, StreamWriter sw, ref int nRC) {
			if (sw == null)
				return Fail("File_OnSaveUnicode", 12351, 1001, ref nRC);
			// ユーザー名
			if (!BinaryFile.WriteString(sw, m_strUserName))
				return Fail("File_OnSaveUnicode", 12355, 1103, ref nRC);
			// パスワード
			if (!BinaryFile.WriteString(sw, m_strPassword))
				return Fail("File_OnSaveUnicode", 12359, 1103, ref nRC);
			return true;
		}

		/// <summary>
		/// Sets nRC to nCode, logs it and returns false.
		/// </summary>
		private static bool Fail(string strMethod, int nLine, int nCode, ref int nRC) {
			nRC = nCode;
			BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::LoginSettings::" + strMethod, nLine, BaseError.GetErrorMessage(nCode));
			return false;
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
