/*
 * Resolves where daily log files live and appends formatted text entries to them. BaseLogUtil
 * builds paths under the roaming folder: daily files named FBSU_yyyyMMdd.log go in a logs
 * subfolder, and a single FBSU.log sits one level up. MoveV1050LogFile moves that FBSU.log into
 * the logs folder under yesterday's name. Every public writer in BaseLog funnels into WriteLog,
 * which validates its arguments, resolves today's path through BaseLogUtil, prunes old files when
 * a new daily file is about to start, and appends one line. WriteLog and the path helpers return 0
 * on success and 1001 for bad arguments, and WriteLog returns 1101 when saving fails.
 */
using System;
using System.Text;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using System.Diagnostics;
using Bratadex.Utils;

namespace Bratadex.Utils
{
    public partial class BaseLogUtil {
        public static String GroupFolderName
        {
            get
            {
                return "CALTEVEX west";
            }
        }
        public static String AppFolderName
        {
            get
            {
                return "DalbeNoWestBackupTool";
            }
        }
        /// <summary>
        /// Daily files go in &lt;roaming&gt;/&lt;group&gt;/&lt;app&gt;/logs; V1050DirPath is the
        /// same path without the logs level.
        /// </summary>
        public static String DirPath
        {
            get
            {
                String strRoaming = Bratadex.Api.Path.GetRoamingDirPath();
                String strGroupFolderName = GroupFolderName;
                String strAppFolderName = AppFolderName;

                return System.IO.Path.Combine(strRoaming, strGroupFolderName, strAppFolderName, "logs");
            }
        }

        public static String V1050DirPath
        {
            get
            {
                String strRoaming = Bratadex.Api.Path.GetRoamingDirPath();
                String strGroupFolderName = GroupFolderName;
                String strAppFolderName = AppFolderName;

                return System.IO.Path.Combine(strRoaming, strGroupFolderName, strAppFolderName);
            }
        }

        /// <summary>
        /// Only the directory of today's path is used here. For example, a run on day D renames
        /// &lt;V1050DirPath&gt;/FBSU.log to FBSU_&lt;D-1 as yyyyMMdd&gt;.log in the logs folder.
        /// </summary>
        public static int MoveV1050LogFile() {
            String strFilePath = null;
            String strV1050FilePath = null;

            String strTodayLogFilePath = null;
            String strPrevDayLogFileName = null;

            strTodayLogFilePath = String.Empty;
            BaseLogUtil.GetFilePath(ref strTodayLogFilePath, 1);
            String dayLogFileDir = System.IO.Path.GetDirectoryName(strTodayLogFilePath);

            DateTime dtPrevDay = DateTime.Now.AddDays(-1);
            strPrevDayLogFileName = "FBSU_" + dtPrevDay.ToString("yyyyMMdd") + ".log";
            strFilePath = System.IO.Path.Combine(dayLogFileDir, strPrevDayLogFileName);

            strV1050FilePath = String.Empty;
            BaseLogUtil.GetV1050FilePath(ref strV1050FilePath, V1050DirPath, 1);
            // Exceptions from File.Move, such as a missing source or an existing target, reach the
            // caller; otherwise the method returns 0.
            System.IO.File.Move(strV1050FilePath, strFilePath);

            return 0;
        }

        public static int GetFilePath(ref String strFilePath, int nLogType)
        {
            return GetFilePath(ref strFilePath, DirPath, nLogType);
        }

        /// <summary>
        /// strFilePath must be non-null on entry (callers pass String.Empty), or 1001 is returned.
        /// It is overwritten only when GetFileName succeeds; for an unknown log type it keeps its
        /// input value and the 1001 code passes through.
        /// </summary>
        public static int GetFilePath(ref String strFilePath, String dirPath, int nLogType)
        {
            int nRet;

            String strFileName = null;

            if(strFilePath == null)
            {
                return 1001;
            }

            strFileName = String.Empty;
            nRet = GetFileName(ref strFileName, nLogType);
            if(nRet == 0)
            {
                strFilePath = System.IO.Path.Combine(dirPath, strFileName);
            }

            return nRet;
        }

        public static int GetV1050FilePath(ref String strFilePath, int nLogType)
        {
            return GetV1050FilePath(ref strFilePath, V1050DirPath, nLogType);
        }

        public static int GetV1050FilePath(ref String strFilePath, String dirPath, int nLogType)
        {
            int nRet;

            String strFileName = null;

            if (strFilePath == null)
            {
                return 1001;
            }

            strFileName = String.Empty;
            nRet = GetV1050FileName(ref strFileName, nLogType);
            if (nRet == 0)
            {
                strFilePath = System.IO.Path.Combine(dirPath, strFileName);
            }

            return nRet;
        }

        /// <summary>
        /// Types 1 and 2 both map to FBSU.log; other types leave the name as passed and still
        /// return 0.
        /// </summary>
        public static int GetV1050FileName(ref String strFileName, int nLogType)
        {
            if (strFileName == null)
            {
                return 1001;
            }

            switch (nLogType)
            {
                case 1:
                    strFileName = "FBSU.log";
                    break;
                case 2:
                    strFileName = "FBSU.log";
                    break;
            }

            return 0;
        }

        /// <summary>
        /// Both log types write to one daily file, FBSU_yyyyMMdd.log (today's local date); any
        /// other type returns 1001 and leaves the name unchanged.
        /// </summary>
        public static int GetFileName(ref String strFileName, int nLogType)
        {
            if (strFileName == null || (nLogType != 1 && nLogType != 2))
            {
                return 1001;
            }

            strFileName = "FBSU_" + DateTime.Now.ToString("yyyyMMdd") + ".log";
            return 0;
        }

        /// <summary>
        /// Deletes the daily log files whose date is more than LogRotateTerm days (preference,
        /// default 90) before today. BaseLog and BaseLog2 call this before the first entry of a new
        /// daily file, so it logs nothing through them and never throws; it always returns 0.
        /// </summary>
        public static int execRotation()
        {
            try
            {
                // There is nothing to prune while the logs folder does not exist.
                if (!System.IO.Directory.Exists(DirPath)) return 0;
                ValueType objTerm = BasePreference.GetPreference().LogRotateTerm;
                // LogRotateTerm arrives as a ValueType; anything other than a boxed int falls back
                // to parsing the first entry of BasePreference.DefaultValues.
                int nTerm = (objTerm is int) ? (int)objTerm : int.Parse(BasePreference.DefaultValues[0]);
                // The cutoff is midnight today minus the term. With a term of 90, a file dated 91
                // days ago is deleted, while one dated exactly 90 days ago is kept because the
                // comparison is strict.
                DateTime dtLimit = DateTime.Today.AddDays(-nTerm);

                foreach (String strPath in System.IO.Directory.GetFiles(DirPath, "FBSU_*.log"))
                {
                    DateTime dtLog;
                    // Substring(5) drops the five-character FBSU_ prefix; a file whose remainder
                    // is not exactly yyyyMMdd fails TryParseExact and is left alone.
                    String strDate = System.IO.Path.GetFileNameWithoutExtension(strPath).Substring(5);
                    if (DateTime.TryParseExact(strDate, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dtLog) && dtLog < dtLimit)
                    {
                        System.IO.File.Delete(strPath);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a file that cannot be deleted, ends the loop early, so
                // the remaining files wait for the next rotation.
                System.Diagnostics.Debug.WriteLine(ex);
            }
            return 0;
        }
    }

	/// <summary>
	/// This class's own DirPath is the app folder without the logs level, while WriteLog writes
	/// under BaseLogUtil.DirPath.
	/// </summary>
	public class BaseLog
    {
        public static String GroupFolderName
        {
            get
            {
                return "CALTEVEX west";
            }
        }
        public static String AppFolderName
        {
            get
            {
                return "DalbeNoWestBackupTool";
            }
        }
        public static String DirPath
        {
            get
            {
                String strRoaming = Bratadex.Api.Path.GetRoamingDirPath();
                String strGroupFolderName = GroupFolderName;
                String strAppFolderName = AppFolderName;

                return System.IO.Path.Combine(strRoaming, strGroupFolderName, strAppFolderName);
            }
        }


        /// <summary>
        /// Types 1 and 2 resolve to the same daily file, and the written line carries no type, so
        /// normal and error entries differ only in their text.
        /// </summary>
        public static int WriteNormalLog
            (
				String strFile, 
				String strFunction,
				int nLine, 
				String strMessgae
			)
        {
            return WriteLog(1, strFile, strFunction, nLine, strMessgae, null);
        }

        public static int WriteErrorLog(
				String strFile, 
				String strFunction,
				int nLine, 
				String strMessgae,
                String strAddMessage
			)
        {
            return WriteLog(2, strFile, strFunction, nLine, strMessgae, strAddMessage);
        }

        public static int WriteErrorLog
            (
				String strFile, 
				String strFunction,
				int nLine, 
				String strMessgae,
                long nAddMessage1, 
				long nAddMessage2
			)
        {
            // The two numbers are joined with a space; for example, 12 and 34 give the extra text
            // "12 34".
            String strAddMessage = String.Format("{0} {1}", nAddMessage1, nAddMessage2);
            return WriteLog(2, strFile, strFunction, nLine, strMessgae, strAddMessage);
        }

        public static int WriteErrorLog
            (
                String strFile,
                String strFunction,
                int nLine,
                String strMessgae,
                long nAddMessage
            )
        {
            String strAddMessage = String.Format("{0}", nAddMessage);
            return WriteLog(2, strFile, strFunction, nLine, strMessgae, strAddMessage);
        }

        public static int WriteErrorLog(
				String strFile, 
				String strFunction,
				int nLine, 
				String strMessgae
			)
        {
            return WriteLog(2, strFile, strFunction, nLine, strMessgae, null);
        }


        public static int WriteErrorLogWithException
            (
				String strFile, 
				String strFunction,
				int nLine, 
				String strMessage,
                System.Exception exception
			)
        {
            // The exception's message and stack trace become multi-line extra text, appended after
            // the main message in the same entry.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("exceptionMessage: " + exception.Message);
            sb.AppendLine("stackTrace: " + exception.StackTrace);
            String strAddMessage = sb.ToString();

            return WriteLog(2, strFile, strFunction, nLine, strMessage, strAddMessage);
        }
                
        public static int WriteFileErrorLogWithException
            (
				String strFile, 
				String strFunction,
				int nLine, 
				String strMessage,
                System.Exception exception,
				String filePath,
                long fileSize
			)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("filePath: " + filePath);
            sb.AppendFormat("fileSize: {0}\n", fileSize);
            sb.AppendLine("exceptionMessage: " + exception.Message);
            sb.AppendLine("stackTrace: " + exception.StackTrace);
            String strAddMessage = sb.ToString();

            return WriteLog(2, strFile, strFunction, nLine, strMessage, strAddMessage);
        }


        public static int WriteFileErrorLogWithException
            (
				String strFile, 
				String strFunction,
				int nLine, 
				String strMessage,
                System.Exception exception,
				String filePath
			)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("filePath: " + filePath);
            // This overload is used where only the path is known, so the size line is fixed text
            // instead of a number.
            sb.AppendLine("fileSize: is no data because the file pointer opened by write mode");
            sb.AppendLine("exceptionMessage: " + exception.Message);
            sb.AppendLine("stackTrace: " + exception.StackTrace);
            String strAddMessage = sb.ToString();

            return WriteLog(2, strFile, strFunction, nLine, strMessage, strAddMessage);
        }
        
        #region プライベートメソッド

        /// <summary>
        /// Empty file, function or message, or a line below 1, is rejected with 1001 before any
        /// disk access; strFile is checked but not written into the entry.
        /// </summary>
        private static int WriteLog
            (
				int nType, 
				String strFile, 
				String strFunction,
				int nLine, 
				String strMessgae,
                String strAddMessage
			)
        {
            if(String.IsNullOrEmpty(strFile))
            {
                return 1001;
            }
            if (String.IsNullOrEmpty(strFunction))
            {
                return 1001;
            }
            if(nLine < 1)
            {
                return 1001;
            }
            if(String.IsNullOrEmpty(strMessgae))
            {
                return 1001;
            }

            String strFilePath = null;
            int nRet;

            strFilePath = String.Empty;
            // Types 1 and 2 both give today's FBSU_yyyyMMdd.log under the logs folder; any other
            // type returns 1001 from GetFileName and the write is skipped.
            nRet = BaseLogUtil.GetFilePath(ref strFilePath, BaseLogUtil.DirPath, nType);
            if(nRet == 0)
            {
                String directory = System.IO.Path.GetDirectoryName(strFilePath);
                // Creates the logs folder on first use; an I/O failure here propagates instead of
                // becoming a return code.
                if (!System.IO.Directory.Exists(directory))
                {
                    System.IO.Directory.CreateDirectory(directory);
                }

                // A missing file means this is the first entry of the day, so old daily files are
                // pruned before it is created.
                if (!System.IO.File.Exists(strFilePath))
                {
                    BaseLogUtil.execRotation();
                }

                // Log書込み
                String strMsg = null;
                String strFormat = "yyyy/MM/dd HH:mm:ss";

                // Timestamps have one-second resolution, so entries written within the same second
                // share one.
                DateTime dtStart = DateTime.Now;
                String strTimestamp = dtStart.ToString(strFormat);

                if(String.IsNullOrEmpty(strAddMessage))
                {
                    strMsg = String.Format
                        (
                            "[{0}] {1}:{2} {3}\r\n",
                            strTimestamp, 
                            strFunction,
                            nLine,
                            strMessgae
                        );
                }
                else
                {
                    strMsg = String.Format
                        (
                            "[{0}] {1}:{2} {3} {4}\r\n",
                            strTimestamp, 
                            strFunction,
                            nLine,
                            strMessgae,
                            strAddMessage
                        );
                }

                    
                // true is passed as Bratadex.File.TextFile.Save's third argument, and a false
                // result maps to 1101.
                if (Bratadex.File.TextFile.Save(strFilePath, strMsg, true))
                {
                    nRet = 0;
                }
                else
                {
                    nRet = 1101;
                }
            }

            return nRet;
        }

        #endregion
	}
}
