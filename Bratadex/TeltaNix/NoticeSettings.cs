/*
 * Holds one on/off setting for whether notices are shown, which defaults to on, and persists it as
 * a single bool field in either encoding. Load and Save pass the encoding-specific callbacks to
 * the inherited LoadFile and SaveFile. All four callbacks route into LoadRecord or SaveRecord with
 * one stream set. Each callback passes its own log line base (15200, 15250, 15300, 15350), and the
 * record methods add small offsets to it.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using Bratadex.TeltaNix.Enum;
using Bratadex.Utils;

namespace Bratadex.TeltaNix {
	/// <summary>
	/// Notice settings of one account. Layout in both encodings: NoticeEnable flag byte.
	/// </summary>
	[Serializable()]
	public class NoticeSettings : VelrinixData {
		/// <summary>
		/// This stays true unless a successful load reads false or a caller sets it; Clear restores
		/// it to true.
		/// </summary>
		private bool m_bNoticeEnable;                        // お知らせを表示するか

		public static string FileBaseMultiBytes {
			get { return "VELRINIXNoticeSettings"; }
		}

		public static string FileBaseUnicode {
			get { return "VELRINIXNoticeSettingsU"; }
		}

		/// <summary>
		/// Returns null instead of throwing when construction runs out of memory.
		/// </summary>
		public static NoticeSettings Create() {
			NoticeSettings r = null;
			try {
				r = new NoticeSettings();
			}
			catch (System.OutOfMemoryException e) {
				System.Diagnostics.Debug.WriteLine(e);
				BaseLog.WriteErrorLogWithException("TeltaNix.cpp", "Bratadex::Velrinix::Dat::NoticeSettings::Create", 15025, BaseError.GetErrorMessage((int)BaseError.Error.ALLOC), e);
			}
			return r;
		}

		public NoticeSettings() {
			Clear();
		}

		public void Clear() {
			// The default is on, so a new object shows notices until a loaded file or a caller
			// says otherwise.
			this.m_bNoticeEnable = true;                           // お知らせを表示するか
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Load(string strFilePath, DatEncoding enumDatEncoding, ref int nRC) {
			return LoadFile(strFilePath, enumDatEncoding, File_OnLoadMultiBytes, File_OnLoadUnicode, 15100, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Save(string strFilePath, DatEncoding enumDatEncoding, ref int nRC) {
			return SaveFile(strFilePath, enumDatEncoding, File_OnSaveMultiBytes, File_OnSaveUnicode, 15150, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			return LoadRecord(strFilePath, fs, null, "File_OnLoadMultiBytes", 15200, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			return SaveRecord(fs, null, "File_OnSaveMultiBytes", 15250, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadUnicode(string strFilePath, StreamReader sr, ref int nRC) {
			return LoadRecord(strFilePath, null, sr, "File_OnLoadUnicode", 15300, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveUnicode(string strFilePath, StreamWriter sw, ref int nRC) {
			return SaveRecord(null, sw, "File_OnSaveUnicode", 15350, ref nRC);
		}

		/// <summary>
		/// Assigns the member only when the field was read. The stream given is fs or sr; nLine is
		/// the caller's log line base.
		/// </summary>
		private bool LoadRecord(string strFilePath, FileStream fs, StreamReader sr, string strMethod, int nLine, ref int nRC) {
			if (fs == null && sr == null)
				return Fail(strMethod, nLine + 1, 1001, ref nRC);
			bool bNoticeEnable = false;
			// A read failure sets nRC to 1102 and logs base+10, for example 15310 from the Unicode
			// callback.
			if (!DatRecord.ReadBool(this, strFilePath, fs, sr, ref bNoticeEnable))   // お知らせを表示するか
				return Fail(strMethod, nLine + 10, 1102, ref nRC);

			this.m_bNoticeEnable = bNoticeEnable;
			return true;
		}

		private bool SaveRecord(FileStream fs, StreamWriter sw, string strMethod, int nLine, ref int nRC) {
			if (fs == null && sw == null)
				return Fail(strMethod, nLine + 1, 1001, ref nRC);
			// A write failure sets nRC to 1103 and logs base+5, for example 15255 from the
			// multibyte save.
			if (!DatRecord.WriteBool(fs, sw, m_bNoticeEnable))   // お知らせを表示するか
				return Fail(strMethod, nLine + 5, 1103, ref nRC);
			return true;
		}

		#region Public Properties
		[Category("お知らせ設定")]
		[Description("お知らせを表示するか")]
		public bool NoticeEnable {
			[return: MarshalAs(UnmanagedType.U1)]
			get { return m_bNoticeEnable; }
			[param: MarshalAs(UnmanagedType.U1)]
			set { m_bNoticeEnable = value; }
		}
		#endregion

		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing) {
			// The flag is reset to its default before the base class disposes.
			if (bDisposing)
				Clear();
			base.Dispose(bDisposing);
		}
	}
}
