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
	/// Widget display and quick-upload settings of one account. Layout in both encodings:
	/// WidgetVisible flag byte, WidgetTheme, WidgetPos and UploadSetting char bytes, ToFolderId
	/// string. A first start shows the widget topmost in theme 1 and asks before each upload.
	/// </summary>
	[Serializable()]
	public class WidgetSettings : VelrinixData {
		private bool m_bWidgetVisible;                       // ウィジェットを表示するか
		private char m_cWidgetTheme;                         // ウィジェットテーマ(1/2/3)
		private char m_cWidgetPos;                           // ウィジェット位置(1:最前面)
		private char m_cUploadSetting;                       // 転送設定(1:入力画面を表示/2:表示しない)
		private string m_strToFolderId;                      // 転送先フォルダ ID

		public static string FileBaseMultiBytes {
			get { return "VELRINIXWidgetSettings"; }
		}

		public static string FileBaseUnicode {
			get { return "VELRINIXWidgetSettingsU"; }
		}

		/// <summary>
		/// Returns null instead of throwing when construction runs out of memory.
		/// </summary>
		public static WidgetSettings Create() {
			WidgetSettings r = null;
			try {
				r = new WidgetSettings();
			}
			catch (System.OutOfMemoryException e) {
				System.Diagnostics.Debug.WriteLine(e);
				BaseLog.WriteErrorLogWithException("TeltaNix.cpp", "Bratadex::Velrinix::Dat::WidgetSettings::Create", 14025, BaseError.GetErrorMessage(1002), e);
			}
			return r;
		}

		public WidgetSettings() {
			Clear();
		}

		public void Clear() {
			this.m_bWidgetVisible = true;                          // ウィジェットを表示するか
			this.m_cWidgetTheme = '1';                             // ウィジェットテーマ(1/2/3)
			this.m_cWidgetPos = '1';                               // ウィジェット位置(1:最前面)
			this.m_cUploadSetting = '1';                           // 転送設定(1:入力画面を表示/2:表示しない)
			this.m_strToFolderId = string.Empty;                   // 転送先フォルダ ID
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Load(string strFilePath, DatEncoding enumDatEncoding, ref int nRC) {
			if (string.IsNullOrEmpty(strFilePath))
				return Fail("Load", 14101, 1001, ref nRC);   // パラメータが無効です。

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
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::WidgetSettings::Load", 14133, BaseError.GetErrorMessage(nRC));
			return bResult;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Save(string strFilePath, DatEncoding enumDatEncoding, ref int nRC) {
			if (string.IsNullOrEmpty(strFilePath))
				return Fail("Save", 14151, 1001, ref nRC);   // パラメータが無効です。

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
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::WidgetSettings::Save", 14183, BaseError.GetErrorMessage(nRC));
			return bResult;
		}

		/// <summary>
		/// Reads into locals and assigns the members only after the last field, so a failed read
		/// leaves the current settings as they were.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			if (fs == null)
				return Fail("File_OnLoadMultiBytes", 14201, 1001, ref nRC);
			byte bWidgetVisible = 0x00;
			byte bWidgetTheme = 0x00;
			byte bWidgetPos = 0x00;
			byte bUploadSetting = 0x00;
			string strToFolderId = string.Empty;

			// ウィジェットを表示するか
			if (!BinaryFile.ReadByte(fs, ref bWidgetVisible))
				return Fail("File_OnLoadMultiBytes", 14210, 1102, ref nRC);
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, fs));

			// ウィジェットテーマ(1/2/3)
			if (!BinaryFile.ReadByte(fs, ref bWidgetTheme))
				return Fail("File_OnLoadMultiBytes", 14218, 1102, ref nRC);
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, fs));

			// ウィジェット位置(1:最前面)
			if (!BinaryFile.ReadByte(fs, ref bWidgetPos))
				return Fail("File_OnLoadMultiBytes", 14226, 1102, ref nRC);
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, fs));

			// 転送設定(1:入力画面を表示/2:表示しない)
			if (!BinaryFile.ReadByte(fs, ref bUploadSetting))
				return Fail("File_OnLoadMultiBytes", 14234, 1102, ref nRC);
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, fs));

			// 転送先フォルダ ID
			if (!BinaryFile.ReadString(fs, ref strToFolderId))
				return Fail("File_OnLoadMultiBytes", 14242, 1102, ref nRC);
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, fs));

			// Only the byte '1' gives true.
			this.m_bWidgetVisible = (bWidgetVisible == (byte)'1');
			this.m_cWidgetTheme = System.Convert.ToChar(bWidgetTheme);
			this.m_cWidgetPos = System.Convert.ToChar(bWidgetPos);
			this.m_cUploadSetting = System.Convert.ToChar(bUploadSetting);
			this.m_strToFolderId = strToFolderId;
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			if (fs == null)
				return Fail("File_OnSaveMultiBytes", 14251, 1001, ref nRC);
			// ウィジェットを表示するか
			if (!BinaryFile.WriteByte(fs, System.Convert.ToByte(m_bWidgetVisible ? '1' : '0')))
				return Fail("File_OnSaveMultiBytes", 14255, 1103, ref nRC);
			// ウィジェットテーマ(1/2/3)
			if (!BinaryFile.WriteByte(fs, System.Convert.ToByte(m_cWidgetTheme)))
				return Fail("File_OnSaveMultiBytes", 14259, 1103, ref nRC);
			// ウィジェット位置(1:最前面)
			if (!BinaryFile.WriteByte(fs, System.Convert.ToByte(m_cWidgetPos)))
				return Fail("File_OnSaveMultiBytes", 14263, 1103, ref nRC);
			// 転送設定(1:入力画面を表示/2:表示しない)
			if (!BinaryFile.WriteByte(fs, System.Convert.ToByte(m_cUploadSetting)))
				return Fail("File_OnSaveMultiBytes", 14267, 1103, ref nRC);
			// 転送先フォルダ ID
			if (!BinaryFile.WriteString(fs, m_strToFolderId))
				return Fail("File_OnSaveMultiBytes", 14271, 1103, ref nRC);
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadUnicode(string strFilePath, StreamReader sr, ref int nRC) {
			if (sr == null)
				return Fail("File_OnLoadUnicode", 14301, 1001, ref nRC);
			byte bWidgetVisible = 0x00;
			byte bWidgetTheme = 0x00;
			byte bWidgetPos = 0x00;
			byte bUploadSetting = 0x00;
			string strToFolderId = string.Empty;

			// ウィジェットを表示するか
			if (!BinaryFile.ReadByte(sr, ref bWidgetVisible))
				return Fail("File_OnLoadUnicode", 14310, 1102, ref nRC);
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, sr));

			// ウィジェットテーマ(1/2/3)
			if (!BinaryFile.ReadByte(sr, ref bWidgetTheme))
				return Fail("File_OnLoadUnicode", 14318, 1102, ref nRC);
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, sr));

			// ウィジェット位置(1:最前面)
			if (!BinaryFile.ReadByte(sr, ref bWidgetPos))
				return Fail("File_OnLoadUnicode", 14326, 1102, ref nRC);
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, sr));

			// 転送設定(1:入力画面を表示/2:表示しない)
			if (!BinaryFile.ReadByte(sr, ref bUploadSetting))
				return Fail("File_OnLoadUnicode", 14334, 1102, ref nRC);
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, sr));

			// 転送先フォルダ ID
			if (!BinaryFile.ReadString(sr, ref strToFolderId))
				return Fail("File_OnLoadUnicode", 14342, 1102, ref nRC);
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, sr));

			this.m_bWidgetVisible = (bWidgetVisible == (byte)'1');
			this.m_cWidgetTheme = System.Convert.ToChar(bWidgetTheme);
			this.m_cWidgetPos = System.Convert.ToChar(bWidgetPos);
			this.m_cUploadSetting = System.Convert.ToChar(bUploadSetting);
			this.m_strToFolderId = strToFolderId;
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveUnicode(string strFilePath, StreamWriter sw, ref int nRC) {
			if (sw == null)
				return Fail("File_OnSaveUnicode", 14351, 1001, ref nRC);
			// ウィジェットを表示するか
			if (!BinaryFile.WriteByte(sw, System.Convert.ToByte(m_bWidgetVisible ? '1' : '0')))
				return Fail("File_OnSaveUnicode", 14355, 1103, ref nRC);
			// ウィジェットテーマ(1/2/3)
			if (!BinaryFile.WriteByte(sw, System.Convert.ToByte(m_cWidgetTheme)))
				return Fail("File_OnSaveUnicode", 14359, 1103, ref nRC);
			// ウィジェット位置(1:最前面)
			if (!BinaryFile.WriteByte(sw, System.Convert.ToByte(m_cWidgetPos)))
				return Fail("File_OnSaveUnicode", 14363, 1103, ref nRC);
			// 転送設定(1:入力画面を表示/2:表示しない)
			if (!BinaryFile.WriteByte(sw, System.Convert.ToByte(m_cUploadSetting)))
				return Fail("File_OnSaveUnicode", 14367, 1103, ref nRC);
			// 転送先フォルダ ID
			if (!BinaryFile.WriteString(sw, m_strToFolderId))
				return Fail("File_OnSaveUnicode", 14371, 1103, ref nRC);
			return true;
		}

		/// <summary>
		/// Sets nRC to nCode, logs it and returns false.
		/// </summary>
		private static bool Fail(string strMethod, int nLine, int nCode, ref int nRC) {
			nRC = nCode;
			BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::WidgetSettings::" + strMethod, nLine, BaseError.GetErrorMessage(nCode));
			return false;
		}

		#region Public Properties
		[Category("ウィジェット設定")]
		[Description("ウィジェットを表示するか")]
		public bool WidgetVisible {
			[return: MarshalAs(UnmanagedType.U1)]
			get { return m_bWidgetVisible; }
			[param: MarshalAs(UnmanagedType.U1)]
			set { m_bWidgetVisible = value; }
		}

		[Category("ウィジェット設定")]
		[Description("ウィジェットテーマ(1/2/3)")]
		public char WidgetTheme {
			[return: MarshalAs(UnmanagedType.U2)]
			get { return m_cWidgetTheme; }
			[param: MarshalAs(UnmanagedType.U2)]
			set { m_cWidgetTheme = value; }
		}

		[Category("ウィジェット設定")]
		[Description("ウィジェット位置(1:最前面)")]
		public char WidgetPos {
			[return: MarshalAs(UnmanagedType.U2)]
			get { return m_cWidgetPos; }
			[param: MarshalAs(UnmanagedType.U2)]
			set { m_cWidgetPos = value; }
		}

		[Category("ウィジェット設定")]
		[Description("転送設定(1:入力画面を表示/2:表示しない)")]
		public char UploadSetting {
			[return: MarshalAs(UnmanagedType.U2)]
			get { return m_cUploadSetting; }
			[param: MarshalAs(UnmanagedType.U2)]
			set { m_cUploadSetting = value; }
		}

		[Category("ウィジェット設定")]
		[Description("転送先フォルダ ID")]
		public string ToFolderId {
			get { return m_strToFolderId; }
			set { m_strToFolderId = value; }
		}
		#endregion

		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing) {
			if (bDisposing)
				Clear();
			base.Dispose(bDisposing);
		}
	}
}
