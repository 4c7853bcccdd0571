/*
 * Keeps one account's widget and quick-upload settings and saves or loads them through the
 * VelrinixData base class. Load and Save give LoadFile and SaveFile one callback per encoding.
 * Each callback passes exactly one stream to the shared LoadRecord or SaveRecord, so both
 * encodings use the same field order. Clear sets the defaults and is used by both the constructor
 * and Dispose.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using Bratadex.TeltaNix.Enum;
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

		/// <summary>
		/// The base file names of the two encodings differ only by the trailing U of the Unicode
		/// one.
		/// </summary>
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
				// 14025 is the line number written to the error log. Load, Save and the four
				// callbacks use their own bases (14100, 14150, 14200 to 14350), so each logged
				// failure can be told apart.
				BaseLog.WriteErrorLogWithException("TeltaNix.cpp", "Bratadex::Velrinix::Dat::WidgetSettings::Create", 14025, BaseError.GetErrorMessage((int)BaseError.Error.ALLOC), e);
			}
			return r;
		}

		public WidgetSettings() {
			// Clear sets every field, so a new object starts from the defaults rather than '\0'
			// chars and a null folder id.
			Clear();
		}

		/// <summary>
		/// Dispose also runs this. ToFolderId becomes an empty string, not null.
		/// </summary>
		public void Clear() {
			this.m_bWidgetVisible = true;                          // ウィジェットを表示するか
			this.m_cWidgetTheme = '1';                             // ウィジェットテーマ(1/2/3)
			this.m_cWidgetPos = '1';                               // ウィジェット位置(1:最前面)
			this.m_cUploadSetting = '1';                           // 転送設定(1:入力画面を表示/2:表示しない)
			this.m_strToFolderId = string.Empty;                   // 転送先フォルダ ID
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Load(string strFilePath, DatEncoding enumDatEncoding, ref int nRC) {
			// LoadFile gets both load callbacks along with enumDatEncoding, and 14100 is its log
			// line base. nRC is passed by ref down to Fail, which reports the error code through
			// it.
			return LoadFile(strFilePath, enumDatEncoding, File_OnLoadMultiBytes, File_OnLoadUnicode, 14100, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Save(string strFilePath, DatEncoding enumDatEncoding, ref int nRC) {
			// Save mirrors Load with base 14150 and the two save callbacks.
			return SaveFile(strFilePath, enumDatEncoding, File_OnSaveMultiBytes, File_OnSaveUnicode, 14150, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			// The multibyte path passes the FileStream and a null reader. LoadRecord only requires
			// that one of the two is set.
			return LoadRecord(strFilePath, fs, null, "File_OnLoadMultiBytes", 14200, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			return SaveRecord(fs, null, "File_OnSaveMultiBytes", 14250, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadUnicode(string strFilePath, StreamReader sr, ref int nRC) {
			return LoadRecord(strFilePath, null, sr, "File_OnLoadUnicode", 14300, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveUnicode(string strFilePath, StreamWriter sw, ref int nRC) {
			return SaveRecord(null, sw, "File_OnSaveUnicode", 14350, ref nRC);
		}

		/// <summary>
		/// Reads into locals and assigns the members only after the last field, so a failed read
		/// leaves the current settings as they were. The stream given is fs or sr; nLine is the
		/// caller's log line base.
		/// </summary>
		private bool LoadRecord(string strFilePath, FileStream fs, StreamReader sr, string strMethod, int nLine, ref int nRC) {
			// With no stream at all, the failure is logged at nLine + 1 with 1001. For
			// File_OnLoadUnicode nLine is 14300, so this logs at 14301 and a read failure at
			// 14310.
			if (fs == null && sr == null)
				return Fail(strMethod, nLine + 1, 1001, ref nRC);
			bool bWidgetVisible = false;
			char cWidgetTheme = '\0';
			char cWidgetPos = '\0';
			char cUploadSetting = '\0';
			string strToFolderId = string.Empty;
			// The || chain stops at the first read that fails, so no later field is read. The
			// order here must match SaveRecord's write order exactly, or values land in the wrong
			// fields.
			if (!DatRecord.ReadBool(this, strFilePath, fs, sr, ref bWidgetVisible)      // ウィジェットを表示するか
				|| !DatRecord.ReadChar(this, strFilePath, fs, sr, ref cWidgetTheme)     // ウィジェットテーマ(1/2/3)
				|| !DatRecord.ReadChar(this, strFilePath, fs, sr, ref cWidgetPos)       // ウィジェット位置(1:最前面)
				|| !DatRecord.ReadChar(this, strFilePath, fs, sr, ref cUploadSetting)   // 転送設定(1:入力画面を表示/2:表示しない)
				|| !DatRecord.ReadString(this, strFilePath, fs, sr, ref strToFolderId)) // 転送先フォルダ ID
				return Fail(strMethod, nLine + 10, 1102, ref nRC);

			this.m_bWidgetVisible = bWidgetVisible;
			this.m_cWidgetTheme = cWidgetTheme;
			this.m_cWidgetPos = cWidgetPos;
			this.m_cUploadSetting = cUploadSetting;
			this.m_strToFolderId = strToFolderId;
			return true;
		}

		/// <summary>
		/// If one write fails, the fields before it are already in the stream. The failure is
		/// logged at nLine + 5 with 1103.
		/// </summary>
		private bool SaveRecord(FileStream fs, StreamWriter sw, string strMethod, int nLine, ref int nRC) {
			if (fs == null && sw == null)
				return Fail(strMethod, nLine + 1, 1001, ref nRC);
			if (!DatRecord.WriteBool(fs, sw, m_bWidgetVisible)        // ウィジェットを表示するか
				|| !DatRecord.WriteChar(fs, sw, m_cWidgetTheme)       // ウィジェットテーマ(1/2/3)
				|| !DatRecord.WriteChar(fs, sw, m_cWidgetPos)         // ウィジェット位置(1:最前面)
				|| !DatRecord.WriteChar(fs, sw, m_cUploadSetting)     // 転送設定(1:入力画面を表示/2:表示しない)
				|| !DatRecord.WriteString(fs, sw, m_strToFolderId))   // 転送先フォルダ ID
				return Fail(strMethod, nLine + 5, 1103, ref nRC);
			return true;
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

		/// <summary>
		/// The setters store any char as given. Nothing here limits WidgetTheme to '1' to '3' or
		/// UploadSetting to '1' and '2'.
		/// </summary>
		[Category("ウィジェット設定")]
		[Description("ウィジェットテーマ(1/2/3)")]
		public char WidgetTheme {
			// U2 marshals the char as a two-byte unsigned value for interop callers, as U1 does
			// for the bool as one byte.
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
			// Clear sets this to an empty string, but the setter stores whatever it gets, null
			// included.
			get { return m_strToFolderId; }
			set { m_strToFolderId = value; }
		}
		#endregion

		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing) {
			// Only an explicit Dispose (bDisposing true) resets the fields to their defaults. On
			// the finalizer path they are left as they are, and the base class disposes in both
			// cases.
			if (bDisposing)
				Clear();
			base.Dispose(bDisposing);
		}
	}
}
