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
	/// Notice settings of one account. Layout in both encodings: NoticeEnable flag byte.
	/// </summary>
	[Serializable()]
	public class NoticeSettings : VelrinixData {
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
				BaseLog.WriteErrorLogWithException("TeltaNix.cpp", "Bratadex::Velrinix::Dat::NoticeSettings::Create", 15025, BaseError.GetErrorMessage(1002), e);
			}
			return r;
		}

		public NoticeSettings() {
			Clear();
		}

		public void Clear() {
			this.m_bNoticeEnable = true;                           // お知らせを表示するか
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Load(string strFilePath, DatEncoding enumDatEncoding, ref int nRC) {
			if (string.IsNullOrEmpty(strFilePath))
				return Fail("Load", 15101, 1001, ref nRC);   // パラメータが無効です。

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
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::NoticeSettings::Load", 15133, BaseError.GetErrorMessage(nRC));
			return bResult;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Save(string strFilePath, DatEncoding enumDatEncoding, ref int nRC) {
			if (string.IsNullOrEmpty(strFilePath))
				return Fail("Save", 15151, 1001, ref nRC);   // パラメータが無効です。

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
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::NoticeSettings::Save", 15183, BaseError.GetErrorMessage(nRC));
			return bResult;
		}

		/// <summary>
		/// Reads into locals and assigns the members only after the last field, so a failed read
		/// leaves the current settings as they were.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			if (fs == null)
				return Fail("File_OnLoadMultiBytes", 15201, 1001, ref nRC);
			byte bNoticeEnable = 0x00;

			// お知らせを表示するか
			if (!BinaryFile.ReadByte(fs, ref bNoticeEnable))
				return Fail("File_OnLoadMultiBytes", 15210, 1102, ref nRC);
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, fs));

			// Only the byte '1' gives true.
			this.m_bNoticeEnable = (bNoticeEnable == (byte)'1');
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			if (fs == null)
				return Fail("File_OnSaveMultiBytes", 15251, 1001, ref nRC);
			// お知らせを表示するか
			if (!BinaryFile.WriteByte(fs, System.Convert.ToByte(m_bNoticeEnable ? '1' : '0')))
				return Fail("File_OnSaveMultiBytes", 15255, 1103, ref nRC);
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadUnicode(string strFilePath, StreamReader sr, ref int nRC) {
			if (sr == null)
				return Fail("File_OnLoadUnicode", 15301, 1001, ref nRC);
			byte bNoticeEnable = 0x00;

			// お知らせを表示するか
			if (!BinaryFile.ReadByte(sr, ref bNoticeEnable))
				return Fail("File_OnLoadUnicode", 15310, 1102, ref nRC);
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, sr));

			this.m_bNoticeEnable = (bNoticeEnable == (byte)'1');
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveUnicode(string strFilePath, StreamWriter sw, ref int nRC) {
			if (sw == null)
				return Fail("File_OnSaveUnicode", 15351, 1001, ref nRC);
			// お知らせを表示するか
			if (!BinaryFile.WriteByte(sw, System.Convert.ToByte(m_bNoticeEnable ? '1' : '0')))
				return Fail("File_OnSaveUnicode", 15355, 1103, ref nRC);
			return true;
		}

		/// <summary>
		/// Sets nRC to nCode, logs it and returns false.
		/// </summary>
		private static bool Fail(string strMethod, int nLine, int nCode, ref int nRC) {
			nRC = nCode;
			BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::NoticeSettings::" + strMethod, nLine, BaseError.GetErrorMessage(nCode));
			return false;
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
			if (bDisposing)
				Clear();
			base.Dispose(bDisposing);
		}
	}
}
