/*
 * Collects trace records and appends them in batches to CSV-style log files. A Log captures a call
 * site, the current thread, its start time, a caller history string and a message. A LogManager
 * holds Log entries in a locked queue and appends them to a UTF-8 file that it names with a
 * millisecond timestamp. SurvivalWatcher wraps a ScopeLog, enqueues it on the shared
 * Buffer.ScopeLogManager, creating that manager on first use, and stamps an end time on Dispose.
 * LogQueueWatcher runs a timer that takes one Performance sample and flushes both Buffer managers
 * with it, so entries reach disk only when the timer fires and they report printable.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Web;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Timers;

using Exception = System.Exception;

#endregion

namespace Bratadex.Debug
{
	using File = System.IO.File;
	#region Log

	/// <summary>
	/// One trace record; its ToString emits the fields in the same column order that TraceHeader
	/// names.
	/// </summary>
	[Serializable]
	public class Log : ICloneable, IDisposable
	{
		#region Members

		protected string m_strSourceFile;
		protected int m_nSourceLine;
		protected string m_strFunction;
		protected string m_strFuncSig;
		protected int m_nManagedThreadId;
		protected DateTime m_dtStart;
		protected string m_strCallerHistory;
		protected string m_strMessage;

        protected Performance m_Performance;

		#endregion

		#region Initializations

		/// <summary>
		/// The header reads Start, then the Performance columns, then ThreadId, then the caller
		/// history columns for six levels, then the call-site fields and Message. This matches the
		/// argument order in ToString.
		/// </summary>
		public static string TraceHeader()
		{
			string strMetadata = "Start,{0},ThreadId,{1},SourceFile,SourceLine,Function,FuncSig,Message";
			string strPerfCount = "MeasurementTime,WorkingSet,ProcessorTime";

			return String.Format(strMetadata, strPerfCount, Bratadex.Debug.CallerHistory.TraceHeader(6));
		}

		/// <summary>
		/// Clear runs first so any field not assigned below starts from its empty value. The caller
		/// history is composed from nLevelStart for six levels, the same depth that TraceHeader
		/// uses.
		/// </summary>
		public Log(int nLevelStart, string strSourceFile, int nSourceLine, string strFunction, string strFuncSig, string strMessage)
		{
			Clear();

			m_strSourceFile = strSourceFile;
			m_nSourceLine = nSourceLine;
			m_strFunction = strFunction;
			m_strFuncSig = strFuncSig;
			m_nManagedThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
			// A non-MinValue start time is what makes IsPrintable return true.
			m_dtStart = DateTime.Now;
			m_strCallerHistory = Bratadex.Debug.CallerHistory.Compose(nLevelStart, 6);
			m_strMessage = strMessage;
		}

		/// <summary>
		/// Resetting m_dtStart to MinValue makes the entry unprintable. The attached Performance is
		/// cleared in place rather than detached, and the local copy guards against the field being
		/// swapped between the check and the call.
		/// </summary>
		public virtual void Clear()
		{
			m_strSourceFile = String.Empty;
			m_nSourceLine = 0;
			m_strFunction = String.Empty;
			m_strFuncSig = String.Empty;
			m_nManagedThreadId = 0;
			m_dtStart = DateTime.MinValue;
			m_strCallerHistory = String.Empty;
			m_strMessage = String.Empty;

			Performance p = m_Performance;

			if (p != null)
			{
				p.Clear();
			}
		}

		public virtual object Clone()
		{
			return Api.Object.Clone(this);
		}

		#endregion

		#region Implementations

		/// <summary>
		/// LogManager.WriteLog uses this to decide whether to write an entry or put it back in the
		/// queue.
		/// </summary>
		public virtual bool IsPrintable()
		{
			return (m_dtStart != DateTime.MinValue);
		}

		/// <summary>
		/// If m_Performance is null, calling its ToString throws. The catch then reports the error
		/// and the method returns an empty string, so the caller writes a blank line.
		/// </summary>
		public override string ToString()
		{
			string s = string.Empty, strFormat = "yyyy/MM/dd HH:mm:ss.fff";
			Exception ex = null;

			try
			{
                s = string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8}",
                    m_dtStart.ToString(strFormat), m_Performance.ToString(), m_nManagedThreadId, 
					m_strCallerHistory, m_strSourceFile, m_nSourceLine, m_strFunction, m_strFuncSig, m_strMessage);
			}
			catch (Exception e)
			{
				ex = e;

				System.Diagnostics.Debug.WriteLine(ex);

				Utils.BaseLog.WriteErrorLogWithException("BratadexDebug.cpp", "Bratadex::Debug::Log::ToString", 519, Utils.BaseError.GetErrorMessage(9999), ex);
			}

			return s;
		}

		#endregion

		#region Properties

		public string SourceFile
		{
			set { m_strSourceFile = value; }
			get { return m_strSourceFile; }
		}

		public int SourceLine
		{
			set { m_nSourceLine = value; }
			get { return m_nSourceLine; }
		}

		public string Function
		{
			set { m_strFunction = value; }
			get { return m_strFunction; }
		}

		public string FuncSig
		{
			set { m_strFuncSig = value; }
			get { return m_strFuncSig; }
		}

		public int ManagedThreadId
		{
			set { m_nManagedThreadId = value; }
			get { return m_nManagedThreadId; }
		}

		public DateTime StartTime
		{
			set { m_dtStart = value; }
			get { return m_dtStart; }
		}

		public string CallerHistory
		{
			set { m_strCallerHistory = value; }
			get { return m_strCallerHistory; }
		}

		public string Message
		{
			set { m_strMessage = value; }
			get { return m_strMessage; }
		}

		public Performance Performance
		{
			set { m_Performance = value; }
			get { return m_Performance; }
		}

		#endregion


		#region IDisposable Members

		/// <summary>
		/// Disposing only clears the fields. No unmanaged resources are released here.
		/// </summary>
		protected virtual void Dispose(bool bDisposing)
		{
			if (bDisposing)
			{
				Clear();
			}
		}

		public void Dispose()
		{
			Dispose(true);

			GC.SuppressFinalize(this);
		}

		#endregion
	}

	#endregion

	#region LogManager

	/// <summary>
	/// Queues Log entries and appends them to one file. The queue is locked for Enqueue and for the
	/// drain inside WriteLog, so producers and the timer thread can share it.
	/// </summary>
	public class LogManager : IDisposable
	{
		#region Members

		protected Queue<Log> m_qLog;

		protected string m_strLogDirPath;
		protected string m_strLogFileName;
		protected string m_strLogHeader;

		#endregion

		#region Initializations

		/// <summary>
		/// A null, empty or nonexistent directory falls back to the startup directory. The file
		/// name is the given name, or the process name if none is given, followed by an underscore,
		/// a 17-digit local timestamp and ".log". Any existing file with that name is deleted
		/// before the header is written.
		/// </summary>
		public LogManager(string strLogDirPath, string strLogFileName, string strLogHeader)
		{
			if (!string.IsNullOrEmpty(strLogDirPath))
			{
				if (Directory.Exists(strLogDirPath))
				{
					m_strLogDirPath = strLogDirPath;
				}
				else
				{
					m_strLogDirPath = Api.Path.GetStartupDirPath();
				}
			}
			else
			{
				m_strLogDirPath = Api.Path.GetStartupDirPath();
			}

			string strDate = string.Empty;
			string strPName = string.Empty, strFmt = "yyyyMMddHHmmssfff";

			if (!string.IsNullOrEmpty(strLogFileName))
			{
				strPName = strLogFileName;
			}
			else
			{
				strPName = Process.GetCurrentProcess().ProcessName;
			}

			strDate = DateTime.Now.ToString(strFmt);

			m_strLogFileName = string.Format("{0}_{1}.log", strPName, strDate);
			m_strLogHeader = strLogHeader;
			m_qLog = new Queue<Log>();

			DeleteLogFile();
			WriteHeader();
		}

		#endregion

		#region Implementations

		/// <summary>
		/// Returns false and drops the entry when the queue or the entry is null.
		/// </summary>
		public bool Enqueue(Log log)
		{
			if (m_qLog == null)
			{
				return false;
			}

			if (log == null)
			{
				return false;
			}

			lock (m_qLog)
			{
				m_qLog.Enqueue(log);
			}

			return true;
		}

		/// <summary>
		/// Opens the log file in append mode as UTF-8. The caller owns the writer and must close
		/// it. Returns null when the path or name is empty or when opening fails.
		/// </summary>
		public StreamWriter CreateStreamWriter()
		{
			Exception ex = null;

			if (string.IsNullOrEmpty(m_strLogDirPath))
			{
				return null;
			}

			if (string.IsNullOrEmpty(m_strLogFileName))
			{
				return null;
			}

			StreamWriter sw = null;
			Encoding en = Encoding.UTF8;

			try
			{
				string s = Path.Combine(m_strLogDirPath, m_strLogFileName);

				sw = new StreamWriter(s, true, en);
			}
			catch (Exception e)
			{
				ex = e;

				System.Diagnostics.Debug.WriteLine(ex);

				Utils.BaseLog.WriteFileErrorLogWithException("BratadexDebug.cpp", "Bratadex::Debug::LogManager::CreateStreamWriter", 727, Utils.BaseError.GetErrorMessage(9999), ex, m_strLogDirPath + "\\" + m_strLogFileName);
			}

			return sw;
		}

		public bool WriteHeader()
		{
			StreamWriter sw = CreateStreamWriter();

			if (sw == null)
			{
				return false;
			}

			try
			{
				sw.WriteLine(m_strLogHeader);
				sw.Close();
			}
			catch (Exception e)
			{
				System.Diagnostics.Debug.WriteLine(e);

				Utils.BaseLog.WriteErrorLogWithException("BratadexDebug.cpp", "Bratadex::Debug::LogManager::WriteHeader", 753, Utils.BaseError.GetErrorMessage(9999), e);

				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns false when the queue is empty, when the file cannot be opened or when writing
		/// throws. All written entries share the one Performance sample p.
		/// </summary>
		public bool WriteLog(Performance p)
		{
			if (m_qLog == null)
			{
				return false;
			}

			if (m_qLog.Count <= 0)
			{
				return false;
			}

			Log l = null;
			Exception ex = null;

			try
			{
				StreamWriter sw = CreateStreamWriter();

				if (sw == null)
				{
					return false;
				}

				string s = string.Empty;
				// The count is captured before the loop so that entries put back during this pass
				// are not revisited. For example, with a queue of A (printable), B (not printable)
				// and C (printable), the loop runs three times, writes A and C, and leaves only B
				// queued.
				lock (m_qLog)
				{
					int nLogCount = m_qLog.Count;

					for (int i = 0; i < nLogCount; i++)
					{
						l = m_qLog.Dequeue();

						if (l.IsPrintable())
						{
							// The sample is attached just before formatting, because ToString
							// needs a non-null Performance.
							l.Performance = p;
							s = l.ToString();
							sw.WriteLine(s);
						}
						else
						{
							m_qLog.Enqueue(l);
						}
					}
				}

				sw.Close();
			}
			catch (Exception e)
			{
				ex = e;

				System.Diagnostics.Debug.WriteLine(ex);

				Utils.BaseLog.WriteErrorLogWithException("BratadexDebug.cpp", "Bratadex::Debug::LogManager::WriteLog", 792, Utils.BaseError.GetErrorMessage(9999), ex);

				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns true when there is no file to delete, and false only when the delete throws.
		/// </summary>
		public bool DeleteLogFile()
		{
			string s = Path.Combine(m_strLogDirPath, m_strLogFileName);

			if ( !File.Exists(s) )
			{
				return true;
			}

			try
			{
				File.Delete(s);
			}
			catch (Exception e)
			{
				System.Diagnostics.Debug.WriteLine(e);

				Utils.BaseLog.WriteFileErrorLogWithException("BratadexDebug.cpp", "Bratadex::Debug::LogManager::DeleteLogFile", 817, Utils.BaseError.GetErrorMessage(9999), e, s);

				return false;
			}

			return true;
		}

		#endregion

		#region Properties

		public string LogDirPath
		{
			set { m_strLogDirPath = value; }
			get { return m_strLogDirPath; }
		}

		public string LogFileName
		{
			set { m_strLogFileName = value; }
			get { return m_strLogFileName; }
		}

		public string LogHeader
		{
			set { m_strLogHeader = value; }
			get { return m_strLogHeader; }
		}

		#endregion


		#region IDisposable Members

		/// <summary>
		/// Dispose() calls this method.
		/// </summary>
		protected virtual void Dispose(bool bDisposing)
		{
			if (bDisposing)
			{
			}
		}
		
		/// <summary>
		/// Implement IDisposable.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);

			GC.SuppressFinalize(this);
		}

		#endregion
	}

	#endregion

	#region SurvivalWatcher

	/// <summary>
	/// Meant for a using block. Construction records and enqueues a scope entry, and Dispose stamps
	/// its end time.
	/// </summary>
	public class SurvivalWatcher : IDisposable
	{
		#region Members

		private ScopeLog m_Log;

		#endregion

		#region Initializations

		public SurvivalWatcher(string strSourceFile, int nSourceLine, string strFunction, string strFuncSig)
		{
			try
			{
				// The ScopeLog is created before the manager check, so it exists even if the
				// enqueue below fails.
				m_Log = new ScopeLog(4, strSourceFile, nSourceLine, strFunction, strFuncSig);

				// The manager is created lazily under the name "<process>_Scope". LogManager then
				// adds its own timestamp and extension. The null check is not locked.
				if (Buffer.ScopeLogManager == null)
				{
					string s = string.Format("{0}_{1}", Process.GetCurrentProcess().ProcessName, "Scope");

					Buffer.ScopeLogManager = new LogManager(Buffer.LogDirPath, s, ScopeLog.TraceHeader());
				}

				Buffer.ScopeLogManager.Enqueue(m_Log);
			}
			catch (Exception ex)
			{
				Utils.BaseLog.WriteFileErrorLogWithException("BratadexDebug.cpp", "Bratadex::Debug::SurvivalWatcher::SurvivalWatcher", 859, Utils.BaseError.GetErrorMessage(9999), ex, strSourceFile);

				System.Diagnostics.Debug.WriteLine(ex);
			}
		}

		private void SetEndTime()
		{
			if (m_Log != null)
			{
				m_Log.EndTime = DateTime.Now;
			}
		}

		#endregion

		#region Properties

		public ScopeLog Log
		{
			get { return m_Log; }
		}

		#endregion


		#region IDisposable Members

		/// <summary>
		/// Disposing only sets EndTime on the entry. The entry stays in the manager's queue for the
		/// next timer flush.
		/// </summary>
		protected virtual void Dispose(bool bDisposing)
		{
			if (bDisposing)
			{
				SetEndTime();
			}
		}

		public void Dispose()
		{
			Dispose(true);

			GC.SuppressFinalize(this);
		}

		#endregion
	}

	#endregion

	#region LogQueueWatcher

	/// <summary>
	/// Flushes the shared scope and spot managers periodically on a System.Timers.Timer.
	/// </summary>
	public class LogQueueWatcher : IDisposable
	{
		#region Members

		private string m_strProcessName;
		private PerformanceCounter m_pcProcessorTime;

		private Timer m_AsyncTimer;

		#endregion

		#region Initializations

		public LogQueueWatcher()
		{
			string s = Process.GetCurrentProcess().ProcessName;

			m_strProcessName = s;

			// This is a read-only counter for the "% Processor Time" of this process, using the
			// process name as the instance name.
			m_pcProcessorTime = new PerformanceCounter("Process", "% Processor Time", s, true);

			m_AsyncTimer = new Timer();
			m_AsyncTimer.Elapsed += new ElapsedEventHandler( AsyncTimer_OnElapsed );
			// The timer is configured here but not started; Start must be called.
			m_AsyncTimer.Interval = Def.DEFAULT.INTERVAL;
		}

		#endregion

		#region Implementations

		/// <summary>
		/// Starting an already enabled timer is skipped, so repeated calls are harmless.
		/// </summary>
		public void Start()
		{
			if (m_AsyncTimer != null)
			{
				if ( !m_AsyncTimer.Enabled )
				{
					m_AsyncTimer.Start();
				}
			}
		}

		public void Stop()
		{
			if (m_AsyncTimer != null)
			{
				if ( m_AsyncTimer.Enabled )
				{
					m_AsyncTimer.Stop();
				}
			}
		}

		/// <summary>
		/// This runs on a thread-pool thread, which is why LogManager locks its queue. One sample
		/// is taken per tick and passed to both managers, so their lines for this tick carry the
		/// same figures.
		/// </summary>
		private void AsyncTimer_OnElapsed(object sender, ElapsedEventArgs e)
		{
			Performance p = new Performance(m_pcProcessorTime);

			if (Buffer.ScopeLogManager != null)
			{
				Buffer.ScopeLogManager.WriteLog(p);
			}

			if (Buffer.SpotLogManager != null)
			{
				Buffer.SpotLogManager.WriteLog(p);
			}
		}

		#endregion

		#region Properties

		public string ProcessName
		{
			set { m_strProcessName = value; }
			get { return m_strProcessName; }
		}

		public PerformanceCounter ProcessorTime
		{
			set { m_pcProcessorTime = value; }
			get { return m_pcProcessorTime; }
		}

		#endregion


		#region IDisposable Members

		protected virtual void Dispose(bool bDisposing)
		{
			if (bDisposing)
			{
			}
		}

		public void Dispose()
		{
			Dispose(true);

			GC.SuppressFinalize(this);
		}

		#endregion
	}

	#endregion
}
