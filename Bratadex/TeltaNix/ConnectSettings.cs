/*
 * Keeps the proxy flag, host and port and moves them to and from a data file. Load and Save hand
 * both per-encoding callbacks to the base LoadFile or SaveFile, together with a log line base.
 * Each callback forwards to LoadRecord or SaveRecord with its own method name and line base. Those
 * two add 1 to the base for a missing stream, and 10 or 5 for a failed field. Create returns null
 * after logging if construction runs out of memory, and Dispose clears the fields.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using Bratadex.TeltaNix.Enum;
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

		/// <summary>
		/// Matches the SJIS file name that Path.GetFilePath builds for this type; the Unicode name
		/// below adds the "U" suffix.
		/// </summary>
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
			// Stays null when the constructor throws OutOfMemoryException, so callers of Create
			// must check for null.
			ConnectSettings r = null;
			try {
				r = new ConnectSettings();
			}
			catch (System.OutOfMemoryException e) {
				System.Diagnostics.Debug.WriteLine(e);
				BaseLog.WriteErrorLogWithException("TeltaNix.cpp", "Bratadex::Velrinix::Dat::ConnectSettings::Create", 13025, BaseError.GetErrorMessage((int)BaseError.Error.ALLOC), e);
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
			return LoadFile(strFilePath, enumDatEncoding, File_OnLoadMultiBytes, File_OnLoadUnicode, 13100, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Save(string strFilePath, DatEncoding enumDatEncoding, ref int nRC) {
			return SaveFile(strFilePath, enumDatEncoding, File_OnSaveMultiBytes, File_OnSaveUnicode, 13150, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			// Each callback has its own base, so a logged line number shows which path failed; a
			// failed field read in File_OnLoadUnicode reports 13310.
			return LoadRecord(strFilePath, fs, null, "File_OnLoadMultiBytes", 13200, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			return SaveRecord(fs, null, "File_OnSaveMultiBytes", 13250, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadUnicode(string strFilePath, StreamReader sr, ref int nRC) {
			return LoadRecord(strFilePath, null, sr, "File_OnLoadUnicode", 13300, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveUnicode(string strFilePath, StreamWriter sw, ref int nRC) {
			return SaveRecord(null, sw, "File_OnSaveUnicode", 13350, ref nRC);
		}

		/// <summary>
		/// Reads into locals and assigns the members only after the last field, so a failed read
		/// leaves the current settings as they were. The stream given is fs or sr; nLine is the
		/// caller's log line base.
		/// </summary>
		private bool LoadRecord(string strFilePath, FileStream fs, StreamReader sr, string strMethod, int nLine, ref int nRC) {
			// Fails with 1001 before any field is touched when neither stream is given.
			if (fs == null && sr == null)
				return Fail(strMethod, nLine + 1, 1001, ref nRC);
			bool bUseProxy = false;
			string strProxyHost = string.Empty;
			int nProxyPort = 0;
			// The read order (flag, host, port) must match the write order in SaveRecord; the
			// first failed read ends the chain.
			if (!DatRecord.ReadBool(this, strFilePath, fs, sr, ref bUseProxy)          // プロキシを使用するか
				|| !DatRecord.ReadString(this, strFilePath, fs, sr, ref strProxyHost)  // プロキシホスト
				|| !DatRecord.ReadInt32(this, strFilePath, fs, sr, ref nProxyPort))    // プロキシポート
				return Fail(strMethod, nLine + 10, 1102, ref nRC);

			this.m_bUseProxy = bUseProxy;
			this.m_strProxyHost = strProxyHost;
			this.m_nProxyPort = nProxyPort;
			return true;
		}

		private bool SaveRecord(FileStream fs, StreamWriter sw, string strMethod, int nLine, ref int nRC) {
			if (fs == null && sw == null)
				return Fail(strMethod, nLine + 1, 1001, ref nRC);
			// A failed write leaves the fields written so far in the output before returning.
			if (!DatRecord.WriteBool(fs, sw, m_bUseProxy)             // プロキシを使用するか
				|| !DatRecord.WriteString(fs, sw, m_strProxyHost)     // プロキシホスト
				|| !DatRecord.WriteInt32(fs, sw, m_nProxyPort))       // プロキシポート
				return Fail(strMethod, nLine + 5, 1103, ref nRC);
			return true;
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

		/// <summary>
		/// Fields are cleared only on an explicit dispose (bDisposing true), before the base class
		/// runs its own dispose.
		/// </summary>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing) {
			if (bDisposing)
				Clear();
			base.Dispose(bDisposing);
		}
	}
}
