/*
 * Records timed scope entries and routes spot entries into a lazily created queue manager.
 * ScopeLog extends Log with an end time: an entry counts as printable only once EndTime holds
 * something other than DateTime.MinValue. Its ToString then renders start, end, elapsed seconds,
 * resource figures, thread, caller history and source location as one comma-separated line. Buffer
 * keeps all logging state in static fields. LogDirPath and LogFileBaseName must be set before the
 * first SpotLog call, because that call builds the spot LogManager from them once and reuses it
 * afterwards.
 */
using System;

namespace Bratadex.Debug
{
    #region ScopeLog

    public class ScopeLog : Log
    {
        /// <summary>
        /// Stays DateTime.MinValue, the default for a DateTime field, until the scope ends;
        /// IsPrintable reads MinValue as "not finished yet".
        /// </summary>
        private System.DateTime m_dtEnd;

        /// <summary>
        /// The resource column names fill {0} and the header returned by
        /// CallerHistory.TraceHeader(6) fills {1}.
        /// </summary>
        public static String TraceHeader()
        {
            String strFormat = "Start,End,Term,{0},ThreadId,{1},SourceFile,SourceLine,Function,FuncSig";
            String strResourceInfo = "MeasurementTime,WorkingSet,ProcessorTime";
            String strCallerHistory = Bratadex.Debug.CallerHistory.TraceHeader(6);
            return String.Format(strFormat, strResourceInfo, strCallerHistory);
        }

        /// <summary>
        /// Passes the start level and an empty message to Log; the end time stays unset until
        /// EndTime is assigned.
        /// </summary>
        public ScopeLog(
            int nLevelStart,
            String strSourceFile,
            int nSourceLine,
            String strFunction,
            String strFuncSig
            )
            : base(
                nLevelStart,
                strSourceFile,
                nSourceLine,
                strFunction,
                strFuncSig,
                String.Empty
            )
        {
        }

        private void ReleaseManaged()
        {
        }

        #region "Log"

        public override void Clear()
        {
            base.Clear();
            // Resetting to MinValue makes IsPrintable return false again until a new end time is
            // set.
            m_dtEnd = DateTime.MinValue;
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override bool IsPrintable()
        {
            return (m_dtEnd != DateTime.MinValue);
        }

        public override String ToString()
        {
            String strLog = null;
            System.Exception exception = null;

            // Elapsed time is end minus start. For example, start 10:00:00.000 and end
            // 10:00:01.250 give 1.25 seconds, which {2:00000.00000} prints as 00001.25000.
            System.TimeSpan td = m_dtEnd - m_dtStart;

            String strFormat = "yyyy/MM/dd HH:mm:ss.fff";
            // Starts empty so that a formatting failure returns String.Empty rather than null.
            strLog = String.Empty;

            try
            {
                strLog = String.Format
                    (
                        "{0},{1},{2:00000.00000},{3},{4},{5},{6},{7},{8}",
                        m_dtStart.ToString(strFormat),
                        m_dtEnd.ToString(strFormat),
                        td.TotalSeconds,
                        m_Performance.ToString(),
                        m_nManagedThreadId,
                        m_strCallerHistory,
                        m_strSourceFile,
                        m_nSourceLine,
                        m_strFunction
                    );
            }
            catch (System.Exception ex)
            {
                // A failure goes both to the debugger output and to the daily error log through
                // BaseLog, and the empty string is then returned.
                exception = ex;
                System.Diagnostics.Debug.WriteLine(exception);
                Bratadex.Utils.BaseLog.WriteErrorLogWithException
                    (
                        "BratadexDebug.cpp",
                        "Bratadex::Debug::ScopeLog::ToString",
                        628,
                        Bratadex.Utils.BaseError.GetErrorMessage(9999),
                        exception
                    );
            }

            return strLog;
        }

        #endregion

        /// <summary>
        /// Any value other than DateTime.MinValue marks the scope finished for IsPrintable.
        /// </summary>
        public System.DateTime EndTime
        {
            get
            {
                return m_dtEnd;
            }

            set
            {
                m_dtEnd = value;
            }
        }

        #region IDisposable

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose
            (
                [System.Runtime.InteropServices.MarshalAs
                (
                    System.Runtime.InteropServices.UnmanagedType.U1
                )]
                bool bDisposing
            )
        {
            // ReleaseManaged runs only on an explicit Dispose; the finalizer path goes straight to
            // the base.
            if (bDisposing)
            {
                try
                {
                    ReleaseManaged();
                }
                finally
                {
                    // The finally makes the base always dispose, even if ReleaseManaged throws.
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        #endregion
    }

    #endregion

    #region Buffer

    /// <summary>
    /// Holds only static state, so every caller shares the same directory, managers and watcher.
    /// </summary>
    public class Buffer
    {
        private static String m_strLogDirPath;
        private static String m_strLogFileBaseName;

        /// <summary>
        /// The scope manager is only ever assigned through ScopeLogManager; unlike the spot
        /// manager, it is never created here.
        /// </summary>
        private static LogManager m_lmScope;
        private static LogManager m_lmSpot;

        private static LogQueueWatcher m_LogQueueWatcher;

        /// <summary>
        /// The watcher is created on the first call, and Start is called on every call, each time
        /// on that same instance.
        /// </summary>
        public static void StartLogging()
        {
            if (m_LogQueueWatcher == null)
            {
                m_LogQueueWatcher = new LogQueueWatcher();
            }

            m_LogQueueWatcher.Start();
        }


        public static Log SpotLog
            (
                String strSourceFile,
                int nSourceLine,
                String strFunction,
                String strFuncSig,
                String strMessage
            )
        {
            System.Exception exception = null;
            Log lg = null;
            Log ret = null;

            try
            {
                // Spot entries use level 3 and carry the caller's message.
                lg = new Log(3, strSourceFile, nSourceLine, strFunction, strFuncSig, strMessage);
                if (m_lmSpot == null)
                {
                    // Built on first use from the directory and base name current at that moment.
                    // Later changes to LogDirPath or LogFileBaseName do not reach this manager
                    // unless SpotLogManager is replaced.
                    m_lmSpot = new LogManager(m_strLogDirPath, m_strLogFileBaseName, Log.TraceHeader());
                }

                m_lmSpot.Enqueue(lg);

                // The caller receives the result of Clone, not the queued instance. If Clone
                // throws after Enqueue, the entry stays queued but null is returned.
                ret = lg.Clone() as Log;
            }
            catch (System.Exception ex)
            {
                exception = ex;
                // The caller's source file is reported as the file path, and the method returns
                // null after any failure.
                Bratadex.Utils.BaseLog.WriteFileErrorLogWithException
                    (
                        "BratadexDebug.cpp",
                        "Bratadex::Debug::Buffer::SpotLog",
                        1004,
                        Bratadex.Utils.BaseError.GetErrorMessage(9999),
                        exception,
                        strSourceFile
                    );
                System.Diagnostics.Debug.WriteLine(exception);
            }

            return ret;
        }

        public static void SetDebugLogFile(String strLogFilePath)
        {
            // Depends on a listener named Default of type DefaultTraceListener; the as-cast gives
            // null otherwise.
            System.Diagnostics.DefaultTraceListener dtl = System.Diagnostics.Debug.Listeners["Default"] as System.Diagnostics.DefaultTraceListener;
            dtl.LogFileName = strLogFilePath;
        }

        #region プロパティ

        public static String LogDirPath
        {
            get
            {
                return m_strLogDirPath;
            }

            set
            {
                m_strLogDirPath = value;
            }
        }

        public static String LogFileBaseName
        {
            get
            {
                return m_strLogFileBaseName;
            }

            set
            {
                m_strLogFileBaseName = value;
            }
        }

        public static LogManager ScopeLogManager
        {
            get
            {
                return m_lmScope;
            }

            set
            {
                m_lmScope = value;
            }
        }

        public static LogManager SpotLogManager
        {
            get
            {
                return m_lmSpot;
            }

            set
            {
                m_lmSpot = value;
            }
        }

        public static Bratadex.Debug.LogQueueWatcher LogQueueWatcher
        {
            get
            {
                return m_LogQueueWatcher;
            }

            set
            {
                m_LogQueueWatcher = value;
            }
        }

        #endregion
    }
    #endregion
}
