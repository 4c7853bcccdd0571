using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using Bratadex.TeltaNix.Enum;
using Bratadex.Utils;

namespace Bratadex.TeltaNix {
	/// <summary>
	/// Ids of the notices one account has already read (held as NoticeList.ReadNotice). Layout in
	/// both encodings: Int32 count, then that many NoticeId strings.
	/// </summary>
	[Serializable()]
	public class ReadNotice : VelrinixData {
		private List<ReadNoticeData> m_lstReadNoticeData;    // 既読お知らせデータリスト

		public static string FileBaseMultiBytes {
			get { return "VELRINIXReadNotice"; }
		}

		public static string FileBaseUnicode {
			get { return "VELRINIXReadNoticeU"; }
		}

		/// <summary>
		/// Returns null instead of throwing when construction runs out of memory.
		/// </summary>
		public static ReadNotice Create() {
			ReadNotice r = null;
			try {
				r = new ReadNotice();
			}
			catch (System.OutOfMemoryException e) {
				System.Diagnostics.Debug.WriteLine(e);
				BaseLog.WriteErrorLogWithException("TeltaNix.cpp", "Bratadex::Velrinix::Dat::ReadNotice::Create", 16025, BaseError.GetErrorMessage((int)BaseError.Error.ALLOC), e);
			}
			return r;
		}

		public ReadNotice() {
			m_lstReadNoticeData = new List<ReadNoticeData>();
		}

		public void Clear() {
			this.m_lstReadNoticeData.Clear();                      // 既読お知らせデータリスト
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Load(string strFilePath, DatEncoding enumDatEncoding, ref int nRC) {
			return LoadFile(strFilePath, enumDatEncoding, File_OnLoadMultiBytes, File_OnLoadUnicode, 16100, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Save(string strFilePath, DatEncoding enumDatEncoding, ref int nRC) {
			return SaveFile(strFilePath, enumDatEncoding, File_OnSaveMultiBytes, File_OnSaveUnicode, 16150, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			return LoadRecord(strFilePath, fs, null, "File_OnLoadMultiBytes", 16200, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			return SaveRecord(fs, null, "File_OnSaveMultiBytes", 16250, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadUnicode(string strFilePath, StreamReader sr, ref int nRC) {
			return LoadRecord(strFilePath, null, sr, "File_OnLoadUnicode", 16300, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveUnicode(string strFilePath, StreamWriter sw, ref int nRC) {
			return SaveRecord(null, sw, "File_OnSaveUnicode", 16350, ref nRC);
		}

		/// <summary>
		/// Reads the whole list first and replaces the members only at the end, so a failed read
		/// leaves the current list as it was. The stream given is fs or sr; nLine is the caller's
		/// log line base.
		/// </summary>
		private bool LoadRecord(string strFilePath, FileStream fs, StreamReader sr, string strMethod, int nLine, ref int nRC) {
			if (fs == null && sr == null)
				return Fail(strMethod, nLine + 1, 1001, ref nRC);
			int nCount = 0;

			// 既読お知らせデータ数
			if (!DatRecord.ReadInt32(this, strFilePath, fs, sr, ref nCount))
				return Fail(strMethod, nLine + 10, 1102, ref nRC);

			// 既読お知らせデータ
			List<ReadNoticeData> lstReadNoticeDataTemp = new List<ReadNoticeData>();
			for (int i = 0; i < nCount; i++) {
				string strNoticeId = string.Empty;
				if (!DatRecord.ReadString(this, strFilePath, fs, sr, ref strNoticeId))
					return Fail(strMethod, nLine + 20, 1102, ref nRC);
				lstReadNoticeDataTemp.Add(new ReadNoticeData(strNoticeId));
			}

			this.m_lstReadNoticeData.Clear();
			this.m_lstReadNoticeData.AddRange(lstReadNoticeDataTemp);
			return true;
		}

		private bool SaveRecord(FileStream fs, StreamWriter sw, string strMethod, int nLine, ref int nRC) {
			if (fs == null && sw == null)
				return Fail(strMethod, nLine + 1, 1001, ref nRC);
			// 既読お知らせデータ数
			if (!DatRecord.WriteInt32(fs, sw, m_lstReadNoticeData.Count))
				return Fail(strMethod, nLine + 5, 1103, ref nRC);
			// 既読お知らせデータ
			foreach (ReadNoticeData data in m_lstReadNoticeData) {
				if (!DatRecord.WriteString(fs, sw, data.NoticeId))
					return Fail(strMethod, nLine + 10, 1103, ref nRC);
			}
			return true;
		}

		#region Public Properties
		[Category("既読お知らせ")]
		[Description("既読お知らせデータリスト")]
		public List<ReadNoticeData> ReadNoticeDataList {
			// Callers get the live list; NoticeList.CheckRead searches it.
			get { return m_lstReadNoticeData; }
			set { m_lstReadNoticeData = value; }
		}
		#endregion

		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing) {
			if (bDisposing)
				Clear();
			base.Dispose(bDisposing);
		}
	}
}
