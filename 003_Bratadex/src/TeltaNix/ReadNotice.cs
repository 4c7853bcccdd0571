using System;
using System.Collections.Generic;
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
				BaseLog.WriteErrorLogWithException("TeltaNix.cpp", "Bratadex::Velrinix::Dat::ReadNotice::Create", 16025, BaseError.GetErrorMessage(1002), e);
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
			if (string.IsNullOrEmpty(strFilePath))
				return Fail("Load", 16101, 1001, ref nRC);   // パラメータが無効です。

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
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::ReadNotice::Load", 16133, BaseError.GetErrorMessage(nRC));
			return bResult;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Save(string strFilePath, DatEncoding enumDatEncoding, ref int nRC) {
			if (string.IsNullOrEmpty(strFilePath))
				return Fail("Save", 16151, 1001, ref nRC);   // パラメータが無効です。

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
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::ReadNotice::Save", 16183, BaseError.GetErrorMessage(nRC));
			return bResult;
		}

		/// <summary>
		/// Reads the whole list first and replaces the members only at the end, so a failed read
		/// leaves the current list as it was.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			if (fs == null)
				return Fail("File_OnLoadMultiBytes", 16201, 1001, ref nRC);
			int nCount = 0;

			// 既読お知らせデータ数
			if (!BinaryFile.ReadInt32(fs, ref nCount))
				return Fail("File_OnLoadMultiBytes", 16210, 1102, ref nRC);
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, fs));

			// 既読お知らせデータ
			List<ReadNoticeData> lstReadNoticeDataTemp = new List<ReadNoticeData>();
			for (int i = 0; i < nCount; i++) {
				string strNoticeId = string.Empty;
				if (!BinaryFile.ReadString(fs, ref strNoticeId))
					return Fail("File_OnLoadMultiBytes", 16220, 1102, ref nRC);
				this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, fs));
				lstReadNoticeDataTemp.Add(new ReadNoticeData(strNoticeId));
			}

			this.m_lstReadNoticeData.Clear();
			this.m_lstReadNoticeData.AddRange(lstReadNoticeDataTemp);
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			if (fs == null)
				return Fail("File_OnSaveMultiBytes", 16251, 1001, ref nRC);
			// 既読お知らせデータ数
			if (!BinaryFile.WriteInt32(fs, m_lstReadNoticeData.Count))
				return Fail("File_OnSaveMultiBytes", 16255, 1103, ref nRC);
			// 既読お知らせデータ
			foreach (ReadNoticeData data in m_lstReadNoticeData) {
				if (!BinaryFile.WriteString(fs, data.NoticeId))
					return Fail("File_OnSaveMultiBytes", 16260, 1103, ref nRC);
			}
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadUnicode(string strFilePath, StreamReader sr, ref int nRC) {
			if (sr == null)
				return Fail("File_OnLoadUnicode", 16301, 1001, ref nRC);
			int nCount = 0;

			// 既読お知らせデータ数
			if (!BinaryFile.ReadInt32(sr, ref nCount))
				return Fail("File_OnLoadUnicode", 16310, 1102, ref nRC);
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, sr));

			// 既読お知らせデータ
			List<ReadNoticeData> lstReadNoticeDataTemp = new List<ReadNoticeData>();
			for (int i = 0; i < nCount; i++) {
				string strNoticeId = string.Empty;
				if (!BinaryFile.ReadString(sr, ref strNoticeId))
					return Fail("File_OnLoadUnicode", 16320, 1102, ref nRC);
				this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, sr));
				lstReadNoticeDataTemp.Add(new ReadNoticeData(strNoticeId));
			}

			this.m_lstReadNoticeData.Clear();
			this.m_lstReadNoticeData.AddRange(lstReadNoticeDataTemp);
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveUnicode(string strFilePath, StreamWriter sw, ref int nRC) {
			if (sw == null)
				return Fail("File_OnSaveUnicode", 16351, 1001, ref nRC);
			// 既読お知らせデータ数
			if (!BinaryFile.WriteInt32(sw, m_lstReadNoticeData.Count))
				return Fail("File_OnSaveUnicode", 16355, 1103, ref nRC);
			// 既読お知らせデータ
			foreach (ReadNoticeData data in m_lstReadNoticeData) {
				if (!BinaryFile.WriteString(sw, data.NoticeId))
					return Fail("File_OnSaveUnicode", 16360, 1103, ref nRC);
			}
			return true;
		}

		/// <summary>
		/// Sets nRC to nCode, logs it and returns false.
		/// </summary>
		private static bool Fail(string strMethod, int nLine, int nCode, ref int nRC) {
			nRC = nCode;
			BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::ReadNotice::" + strMethod, nLine, BaseError.GetErrorMessage(nCode));
			return false;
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
