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
	/// Proxy used to reach the service, shared by all accounts; Transmission reads it. Layout in
	/// both encodings: UseProxy flag byte, ProxyHost string, ProxyPort Int32.
	/// </summary>
	[Serializable()]
	public class ConnectSettings : VelrinixData {
		private bool m_bUseProxy;                            // プロキシを使用するか
		private string m_strProxyHost;                       // プロキシホスト
		private int m_nProxyPort;                            // プロキシポート

		public static string FileBaseMultiBytes {
			get { return "VELRINIXConnectSettings"; }
		}

		public static string FileBaseUnicode {
			get { return "VELRINIXConnectSettingsU"; }
		}

		/// <summary>
		/// Returns null instead of throwing when construction runs out of memory.
		/// </summary>
		public static ConnectSettings Create() {
			ConnectSettings r = null;
			try {
				r = new ConnectSettings();
			}
			catch (System.OutOfMemoryException e) {
				System.Diagnostics.Debug.WriteLine(e);
				BaseLog.WriteErrorLogWithException("TeltaNix.cpp", "Bratadex::Velrinix::Dat::ConnectSettings::Create", 13025, BaseError.GetErrorMessage(1002), e);
			}
			return r;
		}

		public ConnectSettings() {
			Clear();
		}

		public void Clear() {
			this.m_bUseProxy = false;                              // プロキシを使用するか
			this.m_strProxyHost = string.Empty;                    // プロキシホスト
			this.m_nProxyPort = 0;                                 // プロキシポート
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Load(string strFilePath, DatEncoding enumDatEncoding, ref int nRC) {
			if (string.IsNullOrEmpty(strFilePath))
				return Fail("Load", 13101, 1001, ref nRC);   // パラメータが無効です。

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
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::ConnectSettings::Load", 13133, BaseError.GetErrorMessage(nRC));
			return bResult;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Save(string strFilePath, DatEncoding enumDatEncoding, ref int nRC) {
			if (string.IsNullOrEmpty(strFilePath))
				return Fail("Save", 13151, 1001, ref nRC);   // パラメータが無効です。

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
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::ConnectSettings::Save", 13183, BaseError.GetErrorMessage(nRC));
			return bResult;
		}

		/// <summary>
		/// Reads into locals and assigns the members only after the last field, so a failed read
		/// leaves the current settings as they were.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			if (fs == null)
				return Fail("File_OnLoadMultiBytes", 13201, 1001, ref nRC);
			byte bUseProxy = 0x00;
			string strProxyHost = string.Empty;
			int nProxyPort = 0;

			// プロキシを使用するか
			if (!BinaryFile.ReadByte(fs, ref bUseProxy))
				return Fail("File_OnLoadMultiBytes", 13210, 1102, ref nRC);
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, fs));

			// プロキシホスト
			if (!BinaryFile.ReadString(fs, ref strProxyHost))
				return Fail("File_OnLoadMultiBytes", 13218, 1102, ref nRC);
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, fs));

			// プロキシポート
			if (!BinaryFile.ReadInt32(fs, ref nProxyPort))
				return Fail("File_OnLoadMultiBytes", 13226, 1102, ref nRC);
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, fs));

			// Only the byte '1' gives true.
			this.m_bUseProxy = (bUseProxy == (byte)'1');
			this.m_strProxyHost = strProxyHost;
			this.m_nProxyPort = nProxyPort;
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			if (fs == null)
				return Fail("File_OnSaveMultiBytes", 13251, 1001, ref nRC);
			// プロキシを使用するか
			if (!BinaryFile.WriteByte(fs, System.Convert.ToByte(m_bUseProxy ? '1' : '0')))
				return Fail("File_OnSaveMultiBytes", 13255, 1103, ref nRC);
			// プロキシホスト
			if (!BinaryFile.WriteString(fs, m_strProxyHost))
				return Fail("File_OnSaveMultiBytes", 13259, 1103, ref nRC);
			// プロキシポート
			if (!BinaryFile.WriteInt32(fs, m_nProxyPort))
				return Fail("File_OnSaveMultiBytes", 13263, 1103, ref nRC);
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadUnicode(string strFilePath, StreamReader sr, ref int nRC) {
			if (sr == null)
				return Fail("File_OnLoadUnicode", 13301, 1001, ref nRC);
			byte bUseProxy = 0x00;
			string strProxyHost = string.Empty;
			int nProxyPort = 0;

			// プロキシを使用するか
			if (!BinaryFile.ReadByte(sr, ref bUseProxy))
				return Fail("File_OnLoadUnicode", 13310, 1102, ref nRC);
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, sr));

			// プロキシホスト
			if (!BinaryFile.ReadString(sr, ref strProxyHost))
				return Fail("File_OnLoadUnicode", 13318, 1102, ref nRC);
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, sr));

			// プロキシポート
			if (!BinaryFile.ReadInt32(sr, ref nProxyPort))
				return Fail("File_OnLoadUnicode", 13326, 1102, ref nRC);
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, sr));

			this.m_bUseProxy = (bUseProxy == (byte)'1');
			this.m_strProxyHost = strProxyHost;
			this.m_nProxyPort = nProxyPort;
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveUnicode(string strFilePath, StreamWriter sw, ref int nRC) {
			if (sw == null)
				return Fail("File_OnSaveUnicode", 13351, 1001, ref nRC);
			// プロキシを使用するか
			if (!BinaryFile.WriteByte(sw, System.Convert.ToByte(m_bUseProxy ? '1' : '0')))
				return Fail("File_OnSaveUnicode", 13355, 1103, ref nRC);
			// プロキシホスト
			if (!BinaryFile.WriteString(sw, m_strProxyHost))
				return Fail("File_OnSaveUnicode", 13359, 1103, ref nRC);
			// プロキシポート
			if (!BinaryFile.WriteInt32(sw, m_nProxyPort))
				return Fail("File_OnSaveUnicode", 13363, 1103, ref nRC);
			return true;
		}

		/// <summary>
		/// Sets nRC to nCode, logs it and returns false.
		/// </summary>
		private static bool Fail(string strMethod, int nLine, int nCode, ref int nRC) {
			nRC = nCode;
			BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::ConnectSettings::" + strMethod, nLine, BaseError.GetErrorMessage(nCode));
			return false;
		}

		#region Public Properties
		[Category("接続設定")]
		[Description("プロキシを使用するか")]
		public bool UseProxy {
			[return: MarshalAs(UnmanagedType.U1)]
			get { return m_bUseProxy; }
			[param: MarshalAs(UnmanagedType.U1)]
			set { m_bUseProxy = value; }
		}

		[Category("接続設定")]
		[Description("プロキシホスト")]
		public string ProxyHost {
			get { return m_strProxyHost; }
			set { m_strProxyHost = value; }
		}

		[Category("接続設定")]
		[Description("プロキシポート")]
		public int ProxyPort {
			get { return m_nProxyPort; }
			set { m_nProxyPort = value; }
		}
		#endregion

		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing) {
			if (bDisposing)
				Clear();
			base.Dispose(bDisposing);
		}
	}
}
