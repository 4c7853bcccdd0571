/*
 * Keeps seven weekday flags for a weekly backup and moves them to and from a data file. The four
 * public File_On* methods each forward to one private LoadRecord or SaveRecord, passing either the
 * byte stream or the text reader/writer with the other set to null. Each also passes its own
 * method name and log line number, which Fail receives on error. The Mon to Sun properties,
 * EnableDate and the file layout all use the same array index order, so a change to one order must
 * be made in all three.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;

namespace Bratadex.TeltaNix {
	/// <summary>
	/// Weekdays selected for a weekly backup (BackupSettings timing '2'). Layout in both encodings:
	/// seven flag bytes, Monday to Sunday, '1' for a selected day.
	/// </summary>
	[Serializable()]
	public class BackupTimingDayOfWeek : VelrinixData {
		/// <summary>
		/// Length is always 7, index 0 Monday to index 6 Sunday; every loop and Array.Copy here
		/// relies on that length.
		/// </summary>
		private bool[] m_aryDays = new bool[7];                // 曜日(月火水木金土日)

		public BackupTimingDayOfWeek() {
			Clear();
		}

		public void Clear() {
			Array.Clear(m_aryDays, 0, m_aryDays.Length);
		}

		/// <summary>
		/// Copies the values rather than the array, so the two objects do not share flags
		/// afterwards; returns this so calls can be chained.
		/// </summary>
		public BackupTimingDayOfWeek op_Assign(BackupTimingDayOfWeek data) {
			Array.Copy(data.m_aryDays, m_aryDays, m_aryDays.Length);
			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool op_Equality(BackupTimingDayOfWeek data) {
			// Compares the days index by index; a null argument throws.
			for (int i = 0; i < m_aryDays.Length; i++) {
				if (m_aryDays[i] != data.m_aryDays[i]) return false;
			}
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool op_Inequality(BackupTimingDayOfWeek data) {
			return !op_Equality(data);
		}

		/// <summary>
		/// True when at least one day is selected.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool ValidSettings() {
			// An all-false array gives -1 and so false; with only Sun set, IndexOf returns 6 and
			// the result is true.
			return Array.IndexOf(m_aryDays, true) >= 0;
		}

		/// <summary>
		/// True when the weekday of dt is selected.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool EnableDate(DateTime dt) {
			// DayOfWeek counts from Sunday = 0; the array starts at Monday.
			return m_aryDays[((int)dt.DayOfWeek + 6) % 7];
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			return LoadRecord(strFilePath, fs, null, "File_OnLoadMultiBytes", 17210, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			return SaveRecord(fs, null, "File_OnSaveMultiBytes", 17255, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadUnicode(string strFilePath, StreamReader sr, ref int nRC) {
			return LoadRecord(strFilePath, null, sr, "File_OnLoadUnicode", 17310, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveUnicode(string strFilePath, StreamWriter sw, ref int nRC) {
			return SaveRecord(null, sw, "File_OnSaveUnicode", 17355, ref nRC);
		}

		/// <summary>
		/// Reads the seven flags from fs or sr into a local array and copies them only when all
		/// were read.
		/// </summary>
		private bool LoadRecord(string strFilePath, FileStream fs, StreamReader sr, string strMethod, int nLine, ref int nRC) {
			bool[] aryDays = new bool[7];
			for (int i = 0; i < aryDays.Length; i++) {
				// Stops at the first flag that fails to read; flags read before it are dropped
				// with the local array.
				if (!DatRecord.ReadBool(this, strFilePath, fs, sr, ref aryDays[i]))
					return Fail(strMethod, nLine, 1102, ref nRC);
			}
			// Reached only after all seven reads succeed, so a short file leaves the stored days
			// unchanged.
			Array.Copy(aryDays, m_aryDays, m_aryDays.Length);
			return true;
		}

		private bool SaveRecord(FileStream fs, StreamWriter sw, string strMethod, int nLine, ref int nRC) {
			// Writes in array order, Monday first, matching the order LoadRecord reads; a failed
			// write returns after the earlier flags were already written.
			foreach (bool bDay in m_aryDays) {
				if (!DatRecord.WriteBool(fs, sw, bDay))
					return Fail(strMethod, nLine, 1103, ref nRC);
			}
			return true;
		}

		#region Public Properties
		[Category("バックアップタイミング(曜日)")]
		[Description("月曜日")]
		public bool Mon {
			get { return m_aryDays[0]; }
			set { m_aryDays[0] = value; }
		}

		[Category("バックアップタイミング(曜日)")]
		[Description("火曜日")]
		public bool Tue {
			get { return m_aryDays[1]; }
			set { m_aryDays[1] = value; }
		}

		[Category("バックアップタイミング(曜日)")]
		[Description("水曜日")]
		public bool Wed {
			get { return m_aryDays[2]; }
			set { m_aryDays[2] = value; }
		}

		[Category("バックアップタイミング(曜日)")]
		[Description("木曜日")]
		public bool Thu {
			get { return m_aryDays[3]; }
			set { m_aryDays[3] = value; }
		}

		[Category("バックアップタイミング(曜日)")]
		[Description("金曜日")]
		public bool Fri {
			get { return m_aryDays[4]; }
			set { m_aryDays[4] = value; }
		}

		[Category("バックアップタイミング(曜日)")]
		[Description("土曜日")]
		public bool Sat {
			get { return m_aryDays[5]; }
			set { m_aryDays[5] = value; }
		}

		[Category("バックアップタイミング(曜日)")]
		[Description("日曜日")]
		public bool Sun {
			get { return m_aryDays[6]; }
			set { m_aryDays[6] = value; }
		}
		#endregion
	}
}
