/*
 * Holds a schedule time to the minute as five plain integers and reads or writes them as one
 * record through DatRecord, in either stream format. The four File_On* entry points only choose
 * the stream, method name and number, then share LoadRecord and SaveRecord. GetValues and
 * SetValues fix the field order that loading, saving and op_Assign all use. op_Assign, op_Equality
 * and op_Inequality copy and compare the five fields by value.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;

namespace Bratadex.TeltaNix {
	/// <summary>
	/// Date and time of the next automatic backup, to the minute. Layout in both encodings: five
	/// Int32 values, Year, Month, Day, Hour, Min.
	/// </summary>
	[Serializable()]
	public class BackupTimingDateTime : VelrinixData {
		private int m_nYear;                                 // 年
		private int m_nMonth;                                // 月
		private int m_nDay;                                  // 日
		private int m_nHour;                                 // 時
		private int m_nMin;                                  // 分

		public BackupTimingDateTime() {
			Clear();
		}

		/// <summary>
		/// Zero in every field is also the state right after construction. No field is ever checked
		/// against a calendar range.
		/// </summary>
		public void Clear() {
			m_nYear = 0;
			m_nMonth = 0;
			m_nDay = 0;
			m_nHour = 0;
			m_nMin = 0;
		}

		/// <summary>
		/// data must not be null. The values pass through the fresh array from GetValues, so
		/// assigning an instance to itself leaves it unchanged. Returning this lets calls chain.
		/// </summary>
		public BackupTimingDateTime op_Assign(BackupTimingDateTime data) {
			SetValues(data.GetValues());
			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool op_Equality(BackupTimingDateTime data) {
			// Compares raw fields with no normalising. For example, Hour 9 with Min 60 is unequal
			// to Hour 10 with Min 0.
			return m_nYear == data.m_nYear && m_nMonth == data.m_nMonth && m_nDay == data.m_nDay
				&& m_nHour == data.m_nHour && m_nMin == data.m_nMin;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool op_Inequality(BackupTimingDateTime data) {
			return !op_Equality(data);
		}

		/// <summary>
		/// The five values in file order.
		/// </summary>
		private int[] GetValues() {
			return new int[] { m_nYear, m_nMonth, m_nDay, m_nHour, m_nMin };
		}

		/// <summary>
		/// Needs at least five elements: extra elements are ignored, and fewer throw
		/// IndexOutOfRangeException.
		/// </summary>
		private void SetValues(int[] aryValue) {
			m_nYear = aryValue[0];
			m_nMonth = aryValue[1];
			m_nDay = aryValue[2];
			m_nHour = aryValue[3];
			m_nMin = aryValue[4];
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			return LoadRecord(strFilePath, fs, null, "File_OnLoadMultiBytes", 18210, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			return SaveRecord(fs, null, "File_OnSaveMultiBytes", 18255, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadUnicode(string strFilePath, StreamReader sr, ref int nRC) {
			return LoadRecord(strFilePath, null, sr, "File_OnLoadUnicode", 18310, ref nRC);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveUnicode(string strFilePath, StreamWriter sw, ref int nRC) {
			return SaveRecord(null, sw, "File_OnSaveUnicode", 18355, ref nRC);
		}

		/// <summary>
		/// Reads the five values from fs or sr into a local array and assigns them only when all
		/// were read.
		/// </summary>
		private bool LoadRecord(string strFilePath, FileStream fs, StreamReader sr, string strMethod, int nLine, ref int nRC) {
			// Reading into a separate array means a failure on, say, the third value leaves all
			// five fields of this unchanged. The values read before the failure have still raised
			// DataLoading.
			int[] aryValue = new int[5];
			for (int i = 0; i < aryValue.Length; i++) {
				// DatRecord chooses the format by fs alone, so when fs is null the StreamReader
				// overload is used.
				if (!DatRecord.ReadInt32(this, strFilePath, fs, sr, ref aryValue[i]))
					return Fail(strMethod, nLine, 1102, ref nRC);
			}
			SetValues(aryValue);
			return true;
		}

		private bool SaveRecord(FileStream fs, StreamWriter sw, string strMethod, int nLine, ref int nRC) {
			// Writes in the order LoadRecord reads. It stops at the first failed write, where
			// values already written stay in the stream and Fail's result is returned with code
			// 1103.
			foreach (int nValue in GetValues()) {
				if (!DatRecord.WriteInt32(fs, sw, nValue))
					return Fail(strMethod, nLine, 1103, ref nRC);
			}
			return true;
		}

		#region Public Properties
		[Category("バックアップタイミング")]
		[Description("年")]
		public int Year {
			get { return m_nYear; }
			set { m_nYear = value; }
		}

		[Category("バックアップタイミング")]
		[Description("月")]
		public int Month {
			get { return m_nMonth; }
			set { m_nMonth = value; }
		}

		[Category("バックアップタイミング")]
		[Description("日")]
		public int Day {
			get { return m_nDay; }
			set { m_nDay = value; }
		}

		[Category("バックアップタイミング")]
		[Description("時")]
		public int Hour {
			get { return m_nHour; }
			set { m_nHour = value; }
		}

		[Category("バックアップタイミング")]
		[Description("分")]
		public int Min {
			get { return m_nMin; }
			set { m_nMin = value; }
		}
		#endregion
	}
}
