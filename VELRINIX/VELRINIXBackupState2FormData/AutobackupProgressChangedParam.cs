/*
 * Holds one snapshot of automatic-backup progress as plain mutable values: integer step, file
 * index, status codes and progress-bar value, plus texts for start and end times, folders, file
 * count and size. The constructor and Dispose both reset the fields through Clear, so a new or
 * disposed instance reads zero for most integers, -1 for the file index and empty strings. Callers
 * set the properties and read them back.
 */
using System;
using System.Windows.Forms;

namespace VELRINIX.VELRINIXBackupState2FormData
{
	public class AutobackupProgressChangedParam : IDisposable
	{
		public AutobackupProgressChangedParam()
		{
			this.Clear();
		}
		/// <summary>
		/// Guards Dispose so Clear runs at most once per instance; the properties never check this
		/// flag and stay usable afterwards.
		/// </summary>
		bool disposed = false;

		int m_nStep;
		int m_nFileIndex;
		int m_nStatusLabelStatus;
		int m_nStatusLabelErrorStatus;
		int m_nProgressBarValue;
		string m_strStartAt;
		string m_strEndAt;
		string m_strFromFolder;
		string m_strToFolder;
		string m_strBackupFileCount;
		string m_strBackupFileSizeText;
		public void Clear()
		{
			m_nStep = 0;
			// Starts at -1 rather than 0, so a cleared instance does not point at the first file.
			m_nFileIndex = -1;
			m_nStatusLabelStatus = 0;
			m_nStatusLabelErrorStatus = 0;
			m_nProgressBarValue = 0;
			m_strStartAt = string.Empty;
			m_strEndAt = string.Empty;
			m_strFromFolder = string.Empty;
			m_strToFolder = string.Empty;
			m_strBackupFileCount = string.Empty;
			m_strBackupFileSizeText = string.Empty;
		}
		public int Step
		{
			get
			{
				return m_nStep;
			}
			set
			{
				m_nStep = value;
			}
		}
		public int FileIndex
		{
			get
			{
				return m_nFileIndex;
			}
			set
			{
				m_nFileIndex = value;
			}
		}
		public int StatusLabelStatus
		{
			get
			{
				return m_nStatusLabelStatus;
			}
			set
			{
				m_nStatusLabelStatus = value;
			}
		}
		public int StatusLabelErrorStatus
		{
			get
			{
				return m_nStatusLabelErrorStatus;
			}
			set
			{
				m_nStatusLabelErrorStatus = value;
			}
		}
		public int ProgressBarValue
		{
			get
			{
				return m_nProgressBarValue;
			}
			set
			{
				m_nProgressBarValue = value;
			}
		}
		public string StartAt
		{
			get
			{
				return m_strStartAt;
			}
			set
			{
				m_strStartAt = value;
			}
		}
		public string EndAt
		{
			get
			{
				return m_strEndAt;
			}
			set
			{
				m_strEndAt = value;
			}
		}
		public string FromFolder
		{
			get
			{
				return m_strFromFolder;
			}
			set
			{
				m_strFromFolder = value;
			}
		}
		public string ToFolder
		{
			get
			{
				return m_strToFolder;
			}
			set
			{
				m_strToFolder = value;
			}
		}
		public string BackupFileCount
		{
			get
			{
				return m_strBackupFileCount;
			}
			set
			{
				m_strBackupFileCount = value;
			}
		}
		public string BackupFileSizeText
		{
			get
			{
				return m_strBackupFileSizeText;
			}
			set
			{
				m_strBackupFileSizeText = value;
			}
		}
		/// <summary>
		/// Only the disposing=true path resets the fields; the false path just marks the instance
		/// disposed.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposed)
				return;

			if (disposing)
			{
				Clear();
			}

			disposed = true;
		}

		/// <summary>
		/// A second call does nothing because the disposed flag is already set.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
