/*
 * Holds one account's backup schedule, its destination folder and a list of folders to back up,
 * and stores them in a binary settings file in either a multibyte or a Unicode form. Load and Save
 * open the file through BinaryFile and pass the stream to the matching File_On* callback. That
 * callback reads or writes the fields in one fixed order. The readers fill local variables and
 * commit them to the fields only after every read succeeds. The schedule is either a day of the
 * month or a set of weekdays, plus an hour and minute; ValidSettings checks it, and EnableDate,
 * NextTiming and PrevTiming turn it into concrete instants. CreateMember must run before Clear,
 * op_Assign or any loader, because all of them call into the day-of-week object and the folder
 * list it allocates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Bratadex.File;
using Bratadex.File.Handler;
using Bratadex.TeltaNix.Enum;
using Bratadex.TeltaNix.Event;
using Bratadex.Utils;

namespace Bratadex.TeltaNix {
	/// <summary>
	/// Value-like settings object: copy it with op_Assign, compare it with op_Equality, and release
	/// it through Dispose, which clears the fields before disposing the day-of-week object. The
	/// account ID and save directory path exist only in memory. The File_On* readers and writers
	/// never touch them, so a loaded object keeps whatever values it was constructed with.
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(BackupSettingsConverter))]
	public class BackupSettings : VelrinixData {
		#region Private Properties
		private string m_strAccountId;                       // アカウント ID
		private bool m_bAutoBackupFlag;                      // 自動バックアップフラグ
		/// <summary>
		/// Any value other than '1' or '2' fails ValidSettings and CheckInitializeCompleted, and
		/// Clear sets it to '\0'. It is stored as a single byte in the file, so it must be a
		/// character below 256.
		/// </summary>
		private char m_cBackupTiming;                        // バックアップタイミング(1:日/2:曜日)
		/// <summary>
		/// Zero means unset and fails ValidSettings when the timing is monthly. A value larger than
		/// the month's length is clamped by EnableDate to the last day of that month.
		/// </summary>
		private int m_nBackupTimingDayOfMonth;               // バックアップタイミング(月の日付)
		/// <summary>
		/// Exposed by reference through the BackupTimingDayOfWeek property. Clear, op_Assign and
		/// both loaders update this object in place, so it must not be null while they run.
		/// </summary>
		private BackupTimingDayOfWeek m_BackupTimingDayOfWeek;      // バックアップタイミング(曜日)
		private int m_nBackupTimingHour;                     // バックアップタイミング(時)
		private int m_nBackupTimingMin;                      // バックアップタイミング(分)
		private bool m_bBackupHiddenFiles;                   // 隠しファイルをバックアップするか
		private string m_strToFolderId;                      // バックアップ先フォルダ ID
		private string m_strToFolderPath;                    // バックアップ先フォルダパス
		/// <summary>
		/// Order matters here: op_Equality compares entries pairwise by index, and the file stores
		/// them in list order after a count.
		/// </summary>
		private List<BackupFolderData> m_lstBackupFolderData;       // バックアップフォルダデータリスト
		#endregion

		/// <summary>
		/// Never written to or read from the settings file. It is set only by the two-argument
		/// constructor, the SaveDirPath property or op_Assign.
		/// </summary>
		private string m_strSaveDirPath;                     // 保存ディレクトリパス

		[SpecialName]
		public BackupSettings op_Assign(BackupSettings data) {
			this.m_strAccountId = data.m_strAccountId;
			this.m_bAutoBackupFlag = data.m_bAutoBackupFlag;
			this.m_cBackupTiming = data.m_cBackupTiming;
			this.m_nBackupTimingDayOfMonth = data.m_nBackupTimingDayOfMonth;
			this.m_BackupTimingDayOfWeek.op_Assign(data.m_BackupTimingDayOfWeek);
			this.m_nBackupTimingHour = data.m_nBackupTimingHour;
			this.m_nBackupTimingMin = data.m_nBackupTimingMin;
			this.m_bBackupHiddenFiles = data.m_bBackupHiddenFiles;
			this.m_strToFolderId = data.m_strToFolderId;
			this.m_strToFolderPath = data.m_strToFolderPath;
			this.m_lstBackupFolderData.Clear();
			this.m_lstBackupFolderData.AddRange(data.m_lstBackupFolderData);
			this.m_strSaveDirPath = data.m_strSaveDirPath;
			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		[SpecialName]
		public bool op_Equality(BackupSettings data) {
			if (this.m_strAccountId != data.m_strAccountId) return false;  // アカウント ID
			if (this.m_bAutoBackupFlag != data.m_bAutoBackupFlag) return false; // 自動バックアップフラグ
			if (this.m_cBackupTiming != data.m_cBackupTiming) return false;    // バックアップタイミング(1:日/2:曜日)
			if (this.m_nBackupTimingDayOfMonth != data.m_nBackupTimingDayOfMonth) return false; // バックアップタイミング(月の日付)
			if (!this.m_BackupTimingDayOfWeek.op_Equality(data.m_BackupTimingDayOfWeek)) return false;    // バックアップタイミング(曜日)
			if (this.m_nBackupTimingHour != data.m_nBackupTimingHour) return false; // バックアップタイミング(時)
			if (this.m_nBackupTimingMin != data.m_nBackupTimingMin) return false;  // バックアップタイミング(分)
			if (this.m_bBackupHiddenFiles != data.m_bBackupHiddenFiles) return false; // 隠しファイルをバックアップするか
			if (this.m_strToFolderId != data.m_strToFolderId) return false;    // バックアップ先フォルダ ID
			if (this.m_strToFolderPath != data.m_strToFolderPath) return false;   // バックアップ先フォルダパス
			int nCount = this.m_lstBackupFolderData.Count;
			if (nCount != data.m_lstBackupFolderData.Count) return false; // バックアップフォルダデータリスト
			for (int i = 0; i < nCount; i++) {
			   BackupFolderData folderData1 = this.m_lstBackupFolderData[i];
			   BackupFolderData folderData2 = data.m_lstBackupFolderData[i];
			   if (!folderData1.op_Equality(folderData2)) return false;
			}
			// The save directory is compared too, so two objects holding identical file contents
			// still differ when they were built with different save paths.
			if (this.m_strSaveDirPath != data.m_strSaveDirPath) return false;  // 保存ディレクトリパス
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		[SpecialName]
		public bool op_Inequality(BackupSettings data) {
			return (!this.op_Equality(data));
		}

		/// <summary>
		/// The two recognized base names for the settings file; ValidFileBase accepts either one.
		/// </summary>
		public static string FileBaseMultiBytes {
			get { return "VELRINIXBackupSettings"; }
		}

		public static string FileBaseUnicode {
			get { return "VELRINIXBackupSettingsU"; }
		}

		/// <summary>
		/// Returns null, after logging an allocation error, only when construction throws
		/// OutOfMemoryException. Any other exception propagates to the caller.
		/// </summary>
		public static BackupSettings Create(string strAccountId, string strSaveDirPath) {
			BackupSettings r = null;
			try {
				r = new BackupSettings(strAccountId, strSaveDirPath);
			}
			catch (System.OutOfMemoryException e) {
				System.Diagnostics.Debug.WriteLine(e);
				BaseLog.WriteErrorLogWithException("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::Create", 10125, BaseError.GetErrorMessage((int)BaseError.Error.ALLOC), e);
			}
			return r;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool ValidFileBase(string strFileBase) {
			if (string.Compare(FileBaseMultiBytes, strFileBase, true) == 0) return true;
			return (string.Compare(FileBaseUnicode, strFileBase, true) == 0);
		}

		/// <summary>
		/// Allocates the day-of-week object and the folder list. Every constructor calls this
		/// before Clear, which would otherwise dereference null.
		/// </summary>
		public void CreateMember() {
			m_BackupTimingDayOfWeek = new BackupTimingDayOfWeek();
			m_lstBackupFolderData = new List<BackupFolderData>();
		}

		/// <summary>
		/// Disposes the day-of-week object after Dispose has already cleared it. The field still
		/// references the disposed object once this has run.
		/// </summary>
		public void DestroyMember() {
			List<BackupFolderData> lstBackupFolderData = m_lstBackupFolderData;
			if (lstBackupFolderData != null) {
				System.IDisposable dsp = lstBackupFolderData as System.IDisposable;
				if (dsp != null)
					dsp.Dispose();
			}
			BackupTimingDayOfWeek BackupTimingDayOfWeek = m_BackupTimingDayOfWeek;
			if (BackupTimingDayOfWeek != null)
				BackupTimingDayOfWeek.Dispose();
		}

		/// <summary>
		/// Resets every field to empty, false or zero and sets the timing to '\0', so ValidSettings
		/// and CheckInitializeCompleted return false until a timing is set. It reuses the existing
		/// list and day-of-week object instead of replacing them.
		/// </summary>
		public void Clear() {
			this.m_strAccountId = string.Empty;                        // アカウント ID
			this.m_bAutoBackupFlag = false;                       // 自動バックアップフラグ
			this.m_cBackupTiming = '\0';                          // バックアップタイミング(1:日/2:曜日)
			this.m_nBackupTimingDayOfMonth = 0;                   // バックアップタイミング(月の日付)
			this.m_BackupTimingDayOfWeek.Clear();                        // バックアップタイミング(曜日)
			this.m_nBackupTimingHour = 0;                         // バックアップタイミング(時)
			this.m_nBackupTimingMin = 0;                          // バックアップタイミング(分)
			this.m_bBackupHiddenFiles = false;                    // 隠しファイルをバックアップするか
			this.m_strToFolderId = string.Empty;                       // バックアップ先フォルダ ID
			this.m_strToFolderPath = string.Empty;                     // バックアップ先フォルダパス
			this.m_lstBackupFolderData.Clear();                        // バックアップフォルダデータリスト
			this.m_strSaveDirPath = string.Empty;                      // 保存ディレクトリパス
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Load(string strFilePath, DatEncoding enumDatEncoding, ref int nRC) {
			if (string.IsNullOrEmpty(strFilePath)) {
				nRC = 1001;   // パラメータが無効です。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::Load", 10317, BaseError.GetErrorMessage(1001));
				return false;
			}

			// Base-class flag that stays true only while the load runs. Each failure exit below
			// resets it before returning.
			m_bLoading = true;
			BinaryFile file = new BinaryFile();

			switch(enumDatEncoding) {
				case DatEncoding.UTF8:
					File_OnLoadUnicode onLoadUnicode = new File_OnLoadUnicode(File_OnLoadUnicode);
					if (!file.LoadUnicode(strFilePath, onLoadUnicode, ref nRC)) {
						m_bLoading = false;
						BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::Load", 10345, BaseError.GetErrorMessage(nRC));
						return false;
					}
					break;
				case DatEncoding.SJIS:
					File_OnLoadMultiBytes onLoadMultiBytes = new File_OnLoadMultiBytes(File_OnLoadMultiBytes);
					if (!file.LoadMultiBytes(strFilePath, onLoadMultiBytes, ref nRC)) {
						m_bLoading = false;
						BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::Load", 10333, BaseError.GetErrorMessage(nRC));
						return false;
					}
					break;
			}
			m_bLoading = false;
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Save(string strFilePath, DatEncoding enumDatEncoding, ref int nRC) {
			if (string.IsNullOrEmpty(strFilePath)) {
				nRC = 1001;   // パラメータが無効です。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::Save", 10376, BaseError.GetErrorMessage(1001));
				return false;
			}
			m_bSaving = true;

			BinaryFile file = new BinaryFile();
			switch(enumDatEncoding) {
				case DatEncoding.UTF8:
					File_OnSaveUnicode onSaveUnicode = new File_OnSaveUnicode(File_OnSaveUnicode);
					if (!file.SaveUnicode(strFilePath, onSaveUnicode, ref nRC)) {
						m_bSaving = false;
						BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::Save", 10404, BaseError.GetErrorMessage(nRC));
						return false;
					}
					break;
				case DatEncoding.SJIS:
					File_OnSaveMultiBytes onSaveMultiBytes = new File_OnSaveMultiBytes(File_OnSaveMultiBytes);
					if (!file.SaveMultiBytes(strFilePath, onSaveMultiBytes, ref nRC)) {
						m_bSaving = false;
						BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::Save", 10392, BaseError.GetErrorMessage(nRC));
						return false;
					}
					break;
			}

			m_bSaving = false;
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool ValidSettings() {
			switch((int)this.m_cBackupTiming) {
				case (int)'1':
					if (this.m_nBackupTimingDayOfMonth == 0) return false;
					break;
				case (int)'2':
					if (!this.m_BackupTimingDayOfWeek.ValidSettings()) return false;
					break;
				default:
					return false;
			}
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool EnableDate(DateTime dt) {
			switch((int)this.m_cBackupTiming) {
				case (int)'1':
					if (this.m_nBackupTimingDayOfMonth == 0) return false;
					int nDays = DateTime.DaysInMonth(dt.Year, dt.Month);
					int nDay = m_nBackupTimingDayOfMonth;
					if (nDay > nDays) {
						nDay = nDays;
					}
					if (dt.Day != nDay) return false;
					return true;

				case (int)'2':
					// Weekly timing defers to the day-of-week object. A rejected day falls through
					// to return false, as does any unknown timing.
					if (!this.m_BackupTimingDayOfWeek.EnableDate(dt)) break;
					return true;
			}
			return false;
		}

		/// <summary>
		/// The first backup instant strictly after dtNow: a day that EnableDate accepts, at
		/// BackupTimingHour:BackupTimingMin. False, with dtNext unchanged, when ValidSettings fails.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool NextTiming(DateTime dtNow, ref DateTime dtNext) {
			if (!ValidSettings()) return false;
			// A monthly day recurs within 31 days and a weekday within 7, so 62 days always find one.
			for (int i = 0; i <= 62; i++) {
				// Day 0 is dtNow's own date, so a backup later on the same day is found first.
				// Example: monthly day 15 at 3:30 with dtNow on the 15th at 10:00 rejects today
				// because 3:30 is not after 10:00, and the loop moves on to the 15th of the next
				// month. The strict comparison also rejects today when dtNow is exactly 3:30.
				DateTime dtDay = dtNow.Date.AddDays(i);
				// The candidate instant is that date's midnight plus the configured hour and
				// minute.
				DateTime dtTiming = dtDay.AddHours(m_nBackupTimingHour).AddMinutes(m_nBackupTimingMin);
				if (EnableDate(dtDay) && dtTiming > dtNow) {
					dtNext = dtTiming;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The latest backup instant at or before dtNow, by the same rule as NextTiming.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool PrevTiming(DateTime dtNow, ref DateTime dtPrev) {
			if (!ValidSettings()) return false;
			for (int i = 0; i <= 62; i++) {
				// Walks backwards from dtNow's own date. Because the test is <=, a dtNow exactly
				// at the scheduled instant returns that same instant. Example: monthly day 15 at
				// 3:30 with dtNow on the 20th returns the 15th of the same month at 3:30.
				DateTime dtDay = dtNow.Date.AddDays(-i);
				DateTime dtTiming = dtDay.AddHours(m_nBackupTimingHour).AddMinutes(m_nBackupTimingMin);
				if (EnableDate(dtDay) && dtTiming <= dtNow) {
					dtPrev = dtTiming;
					return true;
				}
			}
			return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool CheckInitializeCompleted() {
			switch((int)m_cBackupTiming) {
				case 0:
					return false;
				default:
					switch((int)m_cBackupTiming) {
						case (int)'1':
							return true;
						case (int)'2':
							return true;
						default:
							return false;
					}
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool GetBackupTimingText(ref string strTiming) {
			if (strTiming == null) return false;
			switch((int)this.m_cBackupTiming) {
				case (int)'1':
					strTiming = string.Format("毎月{0}日 {1}時{2:D2}分", this.m_nBackupTimingDayOfMonth,
						this.m_nBackupTimingHour, this.m_nBackupTimingMin);
					break;
				case (int)'2':
					// Lists only the selected weekdays, in Monday-to-Sunday order and with no
					// separator. With no weekday selected, only the hour and minute follow the
					// prefix.
					strTiming = string.Format("毎週{0}{1}{2}{3}{4}{5}{6} {7}時{8:D2}分",
						this.m_BackupTimingDayOfWeek.Mon ? "月" : string.Empty,
						this.m_BackupTimingDayOfWeek.Tue ? "火" : string.Empty,
						this.m_BackupTimingDayOfWeek.Wed ? "水" : string.Empty,
						this.m_BackupTimingDayOfWeek.Thu ? "木" : string.Empty,
						this.m_BackupTimingDayOfWeek.Fri ? "金" : string.Empty,
						this.m_BackupTimingDayOfWeek.Sat ? "土" : string.Empty,
						this.m_BackupTimingDayOfWeek.Sun ? "日" : string.Empty,
						this.m_nBackupTimingHour, this.m_nBackupTimingMin);
					break;
				default:
					strTiming = string.Empty;
					break;
			}

			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool RemoveBackupFolderData(int nIndex) {
			if (m_lstBackupFolderData == null) return false;
			if (m_lstBackupFolderData.Count == 0) return false;  // これは存在しない

			int nLast = m_lstBackupFolderData.Count - 1;
			if (0 <= nIndex && nIndex <= nLast) {
				try {
					m_lstBackupFolderData.RemoveAt(nIndex);
				}
				catch(System.Exception e) {
					System.Diagnostics.Debug.WriteLine(e);
					BaseLog.WriteErrorLogWithException("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::RemoveBackupFolderData", 10663, BaseError.GetErrorMessage(9999), e);
					return false;
				}
				return true;
			}

			return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			if (fs == null) {
				nRC = 1001;   // パラメータが無効です。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnLoadMultiBytes", 10696, BaseError.GetErrorMessage(1001));
				return false;
			}

			bool bAutoBackupFlagTemp = false;
			byte bBackupTiming = 0x00;
			int nBackupTimingDayOfMonth = 0;
			BackupTimingDayOfWeek BackupTimingDayOfWeekTemp = new BackupTimingDayOfWeek();
			int nBackupTimingHour = 0;
			int nBackupTimingMin = 0;
			byte bBackupHiddenFiles = 0x00;
			string strToFolderId = string.Empty;
			string strToFolderPath = string.Empty;
			int nCount = 0;
            byte bTemp = 0;

			// 自動バックアップフラグ
			if (!BinaryFile.ReadByte(fs, ref bTemp)) {
				nRC = 1102;   // 自動バックアップフラグ の読込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnLoadMultiBytes", 10718, BaseError.GetErrorMessage(1102));
				return false;  // 読込失敗
			}
			// DataLoading is raised after each successful read, with the same stream, before
			// anything is committed. Handlers therefore still see the previous field values.
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, fs));
			// Only the character '1' means true; '0' or any other byte reads as false.
			bAutoBackupFlagTemp = (bTemp == (byte)'1') ? true : false;

			// バックアップタイミング
			if (!BinaryFile.ReadByte(fs, ref bTemp)) {
				nRC = 1102;   // バックアップタイミング の読込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnLoadMultiBytes", 10734, BaseError.GetErrorMessage(1102));
				return false;  // 読込失敗
			}
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, fs));
			bBackupTiming = bTemp;

			// バックアップタイミング(月の日付)
			if (!BinaryFile.ReadInt32(fs, ref nBackupTimingDayOfMonth)) {
				nRC = 1102;   // バックアップタイミング(月の日付) の読込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnLoadMultiBytes", 10747, BaseError.GetErrorMessage(1102));
				return false;  // 読込失敗
			}
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, fs));

			// バックアップタイミング(曜日)
			if (!BackupTimingDayOfWeekTemp.File_OnLoadMultiBytes(strFilePath, fs, ref nRC)) {
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnLoadMultiBytes", 10759, BaseError.GetErrorMessage(nRC));
				return false;
			}

			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, fs));

			// バックアップタイミング(時)
			if (!BinaryFile.ReadInt32(fs, ref nBackupTimingHour)) {
				nRC = 1102;   // バックアップタイミング(時) の読込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnLoadMultiBytes", 10772, BaseError.GetErrorMessage(1102));
				return false;  // 読込失敗
			}
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, fs));

			// バックアップタイミング(分)
			if (!BinaryFile.ReadInt32(fs, ref nBackupTimingMin)) {
				nRC = 1102;   // バックアップタイミング(分) の読込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnLoadMultiBytes", 10785, BaseError.GetErrorMessage(1102));
				return false;  // 読込失敗
			}
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, fs));

			// 隠しファイルをバックアップするか
			if (!BinaryFile.ReadByte(fs, ref bTemp)) {
				nRC = 1102;   // 隠しファイルをバックアップするか の読込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnLoadMultiBytes", 10798, BaseError.GetErrorMessage(1102));
				return false;  // 読込失敗
			}
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, fs));
			bBackupHiddenFiles = bTemp;

			// バックアップ先フォルダ ID
			if (!BinaryFile.ReadString(fs, ref strToFolderId)) {
				nRC = 1102;   // バックアップ先フォルダ ID の読込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnLoadMultiBytes", 10811, BaseError.GetErrorMessage(1102));
				return false;  // 読込失敗
			}

			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, fs));

			// バックアップ先フォルダパス
			if (!BinaryFile.ReadString(fs, ref strToFolderPath)) {
				nRC = 1102;   // バックアップ先フォルダパス の読込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnLoadMultiBytes", 10824, BaseError.GetErrorMessage(1102));
				return false;  // 読込失敗
			}

			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, fs));

			// バックアップフォルダデータ数
			if (!BinaryFile.ReadInt32(fs, ref nCount)) {
				nRC = 1102;   // バックアップフォルダデータ数 の読込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnLoadMultiBytes", 10837, BaseError.GetErrorMessage(1102));
				return false;  // 読込失敗
			}

			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, fs));

			// バックアップフォルダデータ
			List<BackupFolderData> lstBackupFolderDataTemp = new List<BackupFolderData>();
			// The count is used exactly as read. Zero or a negative value reads no folder records
			// and leaves the list empty.
			for (int i = 0; i < nCount; i++) {
				BackupFolderData BackupFolderData = new BackupFolderData();
				if (!BackupFolderData.File_OnLoadMultiBytes_ForBackupSettings(strFilePath, fs, ref nRC)) {
					BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnLoadMultiBytes", 10852, BaseError.GetErrorMessage(nRC));
					return false;
				}
				this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, fs));

				lstBackupFolderDataTemp.Add(BackupFolderData);
			}

			// Commit phase, reached only after every read has succeeded. Convert.ToChar on a byte
			// cannot fail, so any stored timing byte becomes a char whether it is a valid timing
			// or not; ValidSettings is not called here.
			bool bBackupHiddenFilesTemp = (System.Convert.ToChar(bBackupHiddenFiles) == '1') ? true : false;
			this.m_bAutoBackupFlag = bAutoBackupFlagTemp;
			this.m_cBackupTiming = System.Convert.ToChar(bBackupTiming);
			this.m_nBackupTimingDayOfMonth = nBackupTimingDayOfMonth;
			this.m_BackupTimingDayOfWeek.op_Assign(BackupTimingDayOfWeekTemp);
			this.m_nBackupTimingHour = nBackupTimingHour;
			this.m_nBackupTimingMin = nBackupTimingMin;
			this.m_bBackupHiddenFiles = bBackupHiddenFilesTemp;
			this.m_strToFolderId = strToFolderId;
			this.m_strToFolderPath = strToFolderPath;
			// The list is emptied and refilled rather than replaced, so callers holding
			// BackupFolderDataList see the loaded contents.
			this.m_lstBackupFolderData.Clear();
			this.m_lstBackupFolderData.AddRange(lstBackupFolderDataTemp);

			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveMultiBytes(string strFilePath, FileStream fs, ref int nRC) {
			if (fs == null) {
				nRC = 1001;   // パラメータが無効です。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnSaveMultiBytes", 10902, BaseError.GetErrorMessage(1001));
				return false;
			}

			// Booleans are stored as the characters '1' and '0'. Convert.ToByte throws
			// OverflowException for a char above 255, so an out-of-range timing throws here,
			// before any byte is written.
			byte bAutoBackupFlag = System.Convert.ToByte(m_bAutoBackupFlag ? '1' : '0');
			byte bBackupTiming = System.Convert.ToByte(m_cBackupTiming);
			byte bBackupHiddenFiles = System.Convert.ToByte(m_bBackupHiddenFiles ? '1' : '0');
			// 自動バックアップフラグ
			if (!BinaryFile.WriteByte(fs, bAutoBackupFlag)) {
				nRC = 1103;   // 自動バックアップフラグ の書込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnSaveMultiBytes", 10920, BaseError.GetErrorMessage(1103));
				return false;
			}

			// バックアップタイミング
			if (!BinaryFile.WriteByte(fs, bBackupTiming)) {
				nRC = 1103;   // バックアップタイミング の書込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnSaveMultiBytes", 10928, BaseError.GetErrorMessage(1103));
				return false;
			}

			// バックアップタイミング(月の日付)
			if (!BinaryFile.WriteInt32(fs, m_nBackupTimingDayOfMonth)) {
				nRC = 1103;   // バックアップタイミング(月の日付) の書込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnSaveMultiBytes", 10936, BaseError.GetErrorMessage(1103));
				return false;
			}

			// バックアップタイミング(曜日)
			if (!m_BackupTimingDayOfWeek.File_OnSaveMultiBytes(strFilePath, fs, ref nRC)) {
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnSaveMultiBytes", 10943, BaseError.GetErrorMessage(nRC));
				return false;
			}

			// バックアップタイミング(時)
			if (!BinaryFile.WriteInt32(fs, m_nBackupTimingHour)) {
				nRC = 1103;   // バックアップタイミング(時) の書込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnSaveMultiBytes", 10951, BaseError.GetErrorMessage(1103));
				return false;
			}

			// バックアップタイミング(分)
			if (!BinaryFile.WriteInt32(fs, m_nBackupTimingMin)) {
				nRC = 1103;   // バックアップタイミング(分) の書込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnSaveMultiBytes", 10959, BaseError.GetErrorMessage(1103));
				return false;
			}

			// 隠しファイルをバックアップするか
			if (!BinaryFile.WriteByte(fs, bBackupHiddenFiles)) {
				nRC = 1103;   // 隠しファイルをバックアップするか の書込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnSaveMultiBytes", 10967, BaseError.GetErrorMessage(1103));
				return false;
			}

			// バックアップ先フォルダ ID
			if (!BinaryFile.WriteString(fs, m_strToFolderId)) {
				nRC = 1103;   // バックアップ先フォルダ ID の書込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnSaveMultiBytes", 10975, BaseError.GetErrorMessage(1103));
				return false;
			}

			// バックアップ先フォルダパス
			if (!BinaryFile.WriteString(fs, m_strToFolderPath)) {
				nRC = 1103;   // バックアップ先フォルダパス の書込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnSaveMultiBytes", 10983, BaseError.GetErrorMessage(1103));
				return false;
			}

			// バックアップフォルダデータ数
			int nCount = this.m_lstBackupFolderData.Count;
			if (!BinaryFile.WriteInt32(fs, nCount)) {
				nRC = 1103;   // バックアップフォルダデータ数 の書込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnSaveMultiBytes", 10992, BaseError.GetErrorMessage(1103));
				return false;
			}

			// バックアップフォルダデータ
			for (int i = 0; i < nCount; i++) {
				// Each folder record is written by BackupFolderData itself; its nRC is logged and
				// returned unchanged.
				if (!this.m_lstBackupFolderData[i].File_OnSaveMultiBytes_ForBackupSettings(strFilePath, fs, ref nRC)) {
					BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnSaveMultiBytes", 11001, BaseError.GetErrorMessage(nRC));
					return false;
				}
			}
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnLoadUnicode(string strFilePath, StreamReader sr, ref int nRC) {
			if (sr == null) {
				nRC = 1001;   // パラメータが無効です。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnLoadUnicode", 11029, BaseError.GetErrorMessage(1001));
				return false;
			}

			bool bAutoBackupFlagTemp = false;
			byte bBackupTiming = 0x00;
			int nBackupTimingDayOfMonth = 0;
			BackupTimingDayOfWeek BackupTimingDayOfWeekTemp = new BackupTimingDayOfWeek();
			int nBackupTimingHour = 0;
			int nBackupTimingMin = 0;
			byte bBackupHiddenFiles = 0x00;
			string strToFolderId = string.Empty;
			string strToFolderPath = string.Empty;
			int nCount = 0;
            byte bTemp = 0;

			// 自動バックアップフラグ
			if (!BinaryFile.ReadByte(sr, ref bTemp)) {
				nRC = 1102;   // 自動バックアップフラグ の読込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnLoadUnicode", 11051, BaseError.GetErrorMessage(1102));
				return false;  // 読込失敗
			}
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, sr));
			// As in the multibyte reader, only '1' yields true.
			bAutoBackupFlagTemp = (bTemp == (byte)'1') ? true : false;

			// バックアップタイミング
			if (!BinaryFile.ReadByte(sr, ref bTemp)) {
				nRC = 1102;   // バックアップタイミング の読込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnLoadUnicode", 11067, BaseError.GetErrorMessage(1102));
				return false;  // 読込失敗
			}
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, sr));
			bBackupTiming = bTemp;

			// バックアップタイミング(月の日付)
			if (!BinaryFile.ReadInt32(sr, ref nBackupTimingDayOfMonth)) {
				nRC = 1102;   // バックアップタイミング(月の日付) の読込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnLoadUnicode", 11080, BaseError.GetErrorMessage(1102));
				return false;  // 読込失敗
			}
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, sr));

			// バックアップタイミング(曜日)
			if (!BackupTimingDayOfWeekTemp.File_OnLoadUnicode(strFilePath, sr, ref nRC)) {
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnLoadUnicode", 11092, BaseError.GetErrorMessage(nRC));
				return false;
			}

			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, sr));

			// バックアップタイミング(時)
			if (!BinaryFile.ReadInt32(sr, ref nBackupTimingHour)) {
				nRC = 1102;   // バックアップタイミング(時) の読込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnLoadUnicode", 11105, BaseError.GetErrorMessage(1102));
				return false;  // 読込失敗
			}
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, sr));

			// バックアップタイミング(分)
			if (!BinaryFile.ReadInt32(sr, ref nBackupTimingMin)) {
				nRC = 1102;   // バックアップタイミング(分) の読込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnLoadUnicode", 11118, BaseError.GetErrorMessage(1102));
				return false;  // 読込失敗
			}
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, sr));

			// 隠しファイルをバックアップするか
			if (!BinaryFile.ReadByte(sr, ref bTemp)) {
				nRC = 1102;   // 隠しファイルをバックアップするか の読込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnLoadUnicode", 11131, BaseError.GetErrorMessage(1102));
				return false;  // 読込失敗
			}
			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, sr));
			bBackupHiddenFiles = bTemp;

			// バックアップ先フォルダ ID
			if (!BinaryFile.ReadString(sr, ref strToFolderId)) {
				nRC = 1102;   // バックアップ先フォルダ ID の読込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnLoadUnicode", 11144, BaseError.GetErrorMessage(1102));
				return false;  // 読込失敗
			}

			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, sr));

			// バックアップ先フォルダパス
			if (!BinaryFile.ReadString(sr, ref strToFolderPath)) {
				nRC = 1102;   // バックアップ先フォルダパス の読込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnLoadUnicode", 11157, BaseError.GetErrorMessage(1102));
				return false;  // 読込失敗
			}

			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, sr));

			// バックアップフォルダデータ数
			if (!BinaryFile.ReadInt32(sr, ref nCount)) {
				nRC = 1102;   // バックアップフォルダデータ数 の読込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnLoadUnicode", 11170, BaseError.GetErrorMessage(1102));
				return false;  // 読込失敗
			}

			this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, sr));

			// バックアップフォルダデータ
			List<BackupFolderData> lstBackupFolderDataTemp = new List<BackupFolderData>();
			// The count is taken as read; a value of zero or less leaves the list empty.
			for (int i = 0; i < nCount; i++) {
				BackupFolderData BackupFolderData = new BackupFolderData();
				if (!BackupFolderData.File_OnLoadUnicode_ForBackupSettings(strFilePath, sr, ref nRC)) {
					BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnLoadUnicode", 11185, BaseError.GetErrorMessage(nRC));
					return false;
				}

				this.raise_DataLoading(this, new VelrinixDataLoadingEventArgs(strFilePath, sr));

				lstBackupFolderDataTemp.Add(BackupFolderData);
			}

			// Fields are assigned only here, after every read has succeeded, so an earlier failure
			// leaves the previous settings intact.
			bool bBackupHiddenFilesTemp = (System.Convert.ToChar(bBackupHiddenFiles) == '1') ? true : false;
			this.m_bAutoBackupFlag = bAutoBackupFlagTemp;
			this.m_cBackupTiming = System.Convert.ToChar(bBackupTiming);
			this.m_nBackupTimingDayOfMonth = nBackupTimingDayOfMonth;
			this.m_BackupTimingDayOfWeek.op_Assign(BackupTimingDayOfWeekTemp);
			this.m_nBackupTimingHour = nBackupTimingHour;
			this.m_nBackupTimingMin = nBackupTimingMin;
			this.m_bBackupHiddenFiles = bBackupHiddenFilesTemp;
			this.m_strToFolderId = strToFolderId;
			this.m_strToFolderPath = strToFolderPath;
			this.m_lstBackupFolderData.Clear();
			this.m_lstBackupFolderData.AddRange(lstBackupFolderDataTemp);

			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool File_OnSaveUnicode(string strFilePath, StreamWriter sw, ref int nRC) {
			if (sw == null) {
				nRC = 1001;   // パラメータが無効です。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnSaveUnicode", 11235, BaseError.GetErrorMessage(1001));
				return false;
			}

			byte bAutoBackupFlag = System.Convert.ToByte(m_bAutoBackupFlag ? '1' : '0');
			// Convert.ToByte throws OverflowException for a timing char above 255, before anything
			// is written.
			byte bBackupTiming = System.Convert.ToByte(m_cBackupTiming);
			byte bBackupHiddenFiles = System.Convert.ToByte(m_bBackupHiddenFiles ? '1' : '0');
			// 自動バックアップフラグ
			if (!BinaryFile.WriteByte(sw, bAutoBackupFlag)) {
				nRC = 1103;   // 自動バックアップフラグ の書込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnSaveUnicode", 11253, BaseError.GetErrorMessage(1103));
				return false;
			}

			// バックアップタイミング
			if (!BinaryFile.WriteByte(sw, bBackupTiming)) {
				nRC = 1103;   // バックアップタイミング の書込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnSaveUnicode", 11261, BaseError.GetErrorMessage(1103));
				return false;
			}

			// バックアップタイミング(月の日付)
			if (!BinaryFile.WriteInt32(sw, m_nBackupTimingDayOfMonth)) {
				nRC = 1103;   // バックアップタイミング(月の日付) の書込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnSaveUnicode", 11269, BaseError.GetErrorMessage(1103));
				return false;
			}

			// バックアップタイミング(曜日)
			if (!m_BackupTimingDayOfWeek.File_OnSaveUnicode(strFilePath, sw, ref nRC)) {
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnSaveUnicode", 11276, BaseError.GetErrorMessage(nRC));
				return false;
			}

			// バックアップタイミング(時)
			if (!BinaryFile.WriteInt32(sw, m_nBackupTimingHour)) {
				nRC = 1103;   // バックアップタイミング(時) の書込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnSaveUnicode", 11284, BaseError.GetErrorMessage(1103));
				return false;
			}

			// バックアップタイミング(分)
			if (!BinaryFile.WriteInt32(sw, m_nBackupTimingMin)) {
				nRC = 1103;   // バックアップタイミング(分) の書込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnSaveUnicode", 11292, BaseError.GetErrorMessage(1103));
				return false;
			}

			// 隠しファイルをバックアップするか
			if (!BinaryFile.WriteByte(sw, bBackupHiddenFiles)) {
				nRC = 1103;   // 隠しファイルをバックアップするか の書込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnSaveUnicode", 11300, BaseError.GetErrorMessage(1103));
				return false;
			}

			// バックアップ先フォルダ ID
			if (!BinaryFile.WriteString(sw, m_strToFolderId)) {
				nRC = 1103;   // バックアップ先フォルダ ID の書込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnSaveUnicode", 11308, BaseError.GetErrorMessage(1103));
				return false;
			}

			// バックアップ先フォルダパス
			if (!BinaryFile.WriteString(sw, m_strToFolderPath)) {
				nRC = 1103;   // バックアップ先フォルダパス の書込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnSaveUnicode", 11316, BaseError.GetErrorMessage(1103));
				return false;
			}

			// バックアップフォルダデータ数
			int nCount = this.m_lstBackupFolderData.Count;
			if (!BinaryFile.WriteInt32(sw, nCount)) {
				nRC = 1103;   // バックアップフォルダデータ数 の書込に失敗。
				BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnSaveUnicode", 11325, BaseError.GetErrorMessage(1103));
				return false;
			}

			// バックアップフォルダデータ
			for (int i = 0; i < nCount; i++) {
				if (!this.m_lstBackupFolderData[i].File_OnSaveUnicode_ForBackupSettings(strFilePath, sw, ref nRC)) {
					BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::BackupSettings::File_OnSaveUnicode", 11334, BaseError.GetErrorMessage(nRC));
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// CreateMember runs first because Clear calls into the objects it allocates.
		/// </summary>
		public BackupSettings() {
			CreateMember();
			Clear();
		}

		/// <summary>
		/// A null or empty account ID or save path leaves that field as the empty string set by
		/// Clear.
		/// </summary>
		public BackupSettings(string strAccountId, string strSaveDirPath) {
			CreateMember();
			Clear();
			if (!string.IsNullOrEmpty(strAccountId)) {
				this.m_strAccountId = strAccountId;
			}
			if (string.IsNullOrEmpty(strSaveDirPath)) return;
			this.m_strSaveDirPath = strSaveDirPath;
		}

		/// <summary>
		/// Builds fresh members and then copies data into them with op_Assign, so the new instance
		/// has its own list and day-of-week object. The folder entries are added as they appear in
		/// data's list.
		/// </summary>
		public BackupSettings(BackupSettings data) {
			CreateMember();
			Clear();
			this.op_Assign(data);
		}

		#region Public Properties
		[Category("バックアップ設定")]
		[Description("アカウント ID")]
		public string AccountId {
			get { return m_strAccountId; }
			set { m_strAccountId = value; }
		}

		[Category("バックアップ設定")]
		[Description("自動バックアップフラグ")]
		public bool AutoBackupFlag {
			[return: MarshalAs(UnmanagedType.U1)]
			get { return m_bAutoBackupFlag; }
			[param: MarshalAs(UnmanagedType.U1)]
			set { m_bAutoBackupFlag = value; }
		}

		[Category("バックアップ設定")]
		[Description("バックアップタイミング(1:日/2:曜日)")]
		public char BackupTiming {
			[return: MarshalAs(UnmanagedType.U2)]
			get { return m_cBackupTiming; }
			[param: MarshalAs(UnmanagedType.U2)]
			set { m_cBackupTiming = value; }
		}

		[Category("バックアップ設定")]
		[Description("バックアップタイミング(月の日付)")]
		public int BackupTimingDayOfMonth {
			get { return m_nBackupTimingDayOfMonth; }
			set { m_nBackupTimingDayOfMonth = value; }
		}

		[Category("バックアップ設定")]
		[Description("バックアップタイミング(曜日)")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public BackupTimingDayOfWeek BackupTimingDayOfWeek {
			// Replacing this object changes what Clear, op_Assign, the validators and the File_On*
			// methods act on. Assigning null makes those calls throw NullReferenceException.
			get { return m_BackupTimingDayOfWeek; }
			set { m_BackupTimingDayOfWeek = value; }
		}

		[Category("バックアップ設定")]
		[Description("バックアップタイミング(時)")]
		public int BackupTimingHour {
			get { return m_nBackupTimingHour; }
			set { m_nBackupTimingHour = value; }
		}

		[Category("バックアップ設定")]
		[Description("バックアップタイミング(分)")]
		public int BackupTimingMin {
			get { return m_nBackupTimingMin; }
			set { m_nBackupTimingMin = value; }
		}

		[Category("バックアップ設定")]
		[Description("隠しファイルをバックアップするか")]
		public bool BackupHiddenFiles {
			[return: MarshalAs(UnmanagedType.U1)]
			get { return m_bBackupHiddenFiles; }
			[param: MarshalAs(UnmanagedType.U1)]
			set { m_bBackupHiddenFiles = value; }
		}

		[Category("バックアップ設定")]
		[Description("バックアップ先フォルダ ID")]
		public string ToFolderId {
			get { return m_strToFolderId; }
			set { m_strToFolderId = value; }
		}

		[Category("バックアップ設定")]
		[Description("バックアップ先フォルダパス")]
		public string ToFolderPath {
			get { return m_strToFolderPath; }
			set { m_strToFolderPath = value; }
		}

		[Category("バックアップ設定")]
		[Description("バックアップフォルダデータリスト")]
		public List<BackupFolderData> BackupFolderDataList {
			// The setter installs the caller's list; later loads and op_Assign clear and refill
			// that same list.
			get { return m_lstBackupFolderData; }
			set { m_lstBackupFolderData = value; }
		}

		[Category("バックアップ設定")]
		[Description("保存ディレクトリパス")]
		public string SaveDirPath {
			get { return m_strSaveDirPath; }
			set { m_strSaveDirPath = value; }
		}
		#endregion

		/// <summary>
		/// Clear runs before DestroyMember so the day-of-week object is cleared while it is still
		/// usable.
		/// </summary>
		private void ReleaseMembers() {
			Clear();
			DestroyMember();
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing) {
			if (bDisposing) {
				try {
					ReleaseMembers();
				}
				finally {
					base.Dispose(true);
				}
			}
			else {
				base.Dispose(false);
			}
		}
	}
}
