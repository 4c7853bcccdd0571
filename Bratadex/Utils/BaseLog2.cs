/*
 * Builds one tab-separated error log line from a source location, a message, an optional login ID
 * and up to nine item/value pairs, then writes it to a log file. Each public WriteErrorLog
 * overload and WriteFileErrorLogWithException turns its numeric arguments into text and pads the
 * unused pair slots with nulls before calling the private WriteLog. WriteLog checks its arguments,
 * composes the line with ComposeItemValue, asks BaseLogUtil for the file path, makes sure the
 * folder exists, calls BaseLogUtil.execRotation when the file is missing, and saves through
 * TextFile.Save. Callers get back 0, an error code from this class or a code from GetFilePath.
 */
using System;
using System.IO;
using System.Web;
using Bratadex.File;

namespace Bratadex.Utils
{
    /// <summary>
    /// Has only static members and holds no state, so calls share nothing except the log folder on
    /// disk.
    /// </summary>
    public class BaseLog2
    {
        /// <summary>
        /// Passed to BaseLogUtil.GetFilePath as the log type, so every entry point here writes to
        /// the path chosen for type 2.
        /// </summary>
        private const int LogTypeError = 2;
        /// <summary>
        /// Returned when WriteLog's argument checks fail; nothing is written in that case.
        /// </summary>
        private const int ErrArgValue = 1001;
        /// <summary>
        /// Returned when TextFile.Save reports failure.
        /// </summary>
        private const int ErrWriteFile = 1101;

        /// <summary>
        /// Handles five pairs, three of them long values; slots six to nine go to WriteLog as null,
        /// and ComposeItemValue drops those slots.
        /// </summary>
        public static int WriteErrorLog(string strFile,
            string strFunction,
            int nLine,
            string strMessage,
            string strLoginId,
            string strItem1,
            string strValue1,
            string strItem2,
            long nValue2,
            string strItem3,
            string strValue3,
            string strItem4,
            long nValue4,
            string strItem5,
            long nValue5)
        {
            string strValue2;
            string strValue4;
            string strValue5;

            // "{0}" prints a long in plain digits, for example -42 becomes "-42", so a numeric
            // value is never empty and is never dropped on its own.
            strValue2 = string.Format("{0}", nValue2);
            strValue4 = string.Format("{0}", nValue4);
            strValue5 = string.Format("{0}", nValue5);

            return WriteLog(LogTypeError, strFile, strFunction, nLine, strMessage, strLoginId, strItem1, strValue1, strItem2, strValue2, strItem3, strValue3, strItem4, strValue4, strItem5, strValue5, null, null, null, null, null, null, null, null);
        }

        /// <summary>
        /// Two long pairs after a string pair; the rest of the overloads follow the same
        /// convert-then-pad pattern with different mixes of string and long values.
        /// </summary>
        public static int WriteErrorLog(string strFile,
            string strFunction,
            int nLine,
            string strMessage,
            string strLoginId,
            string strItem1,
            string strValue1,
            string strItem2,
            long nValue2,
            string strItem3,
            long nValue3)
        {
            string strValue2;
            string strValue3;

            strValue2 = string.Format("{0}", nValue2);
            strValue3 = string.Format("{0}", nValue3);

            return WriteLog(LogTypeError, strFile, strFunction, nLine, strMessage, strLoginId, strItem1, strValue1, strItem2, strValue2, strItem3, strValue3, null, null, null, null, null, null, null, null, null, null, null, null);
        }

        public static int WriteErrorLog(string strFile,
            string strFunction,
            int nLine,
            string strMessage,
            string strLoginId,
            string strItem1,
            string strValue1,
            string strItem2,
            long nValue2,
            string strItem3,
            string strValue3)
        {
            string strValue2;

            strValue2 = string.Format("{0}", nValue2);

            return WriteLog(LogTypeError, strFile, strFunction, nLine, strMessage, strLoginId, strItem1, strValue1, strItem2, strValue2, strItem3, strValue3, null, null, null, null, null, null, null, null, null, null, null, null);
        }

        public static int WriteErrorLog(string strFile,
            string strFunction,
            int nLine,
            string strMessage,
            string strLoginId,
            string strItem1,
            string strValue1,
            string strItem2,
            long nValue2)
        {
            string strValue2;
            strValue2 = string.Format("{0}", nValue2);

            return WriteLog(LogTypeError, strFile, strFunction, nLine, strMessage, strLoginId, strItem1, strValue1, strItem2, strValue2, null, null, null, null, null, null, null, null, null, null, null, null, null, null);
        }


        public static int WriteErrorLog(string strFile,
            string strFunction,
            int nLine,
            string strMessage,
            string strLoginId,
            string strItem1,
            long nValue1,
            string strItem2,
            long nValue2)
        {
            string strValue1;
            string strValue2;

            strValue1 = string.Format("{0}", nValue1);
            strValue2 = string.Format("{0}", nValue2);

            return WriteLog(LogTypeError, strFile, strFunction, nLine, strMessage, strLoginId, strItem1, strValue1, strItem2, strValue2, null, null, null, null, null, null, null, null, null, null, null, null, null, null);
        }


        /// <summary>
        /// Needs no conversion, but a null or empty value here makes its pair disappear from the
        /// line.
        /// </summary>
        public static int WriteErrorLog(string strFile,
            string strFunction,
            int nLine,
            string strMessage,
            string strLoginId,
            string strItem1,
            string strValue1,
            string strItem2,
            string strValue2)
        {
            return WriteLog(LogTypeError, strFile, strFunction, nLine, strMessage, strLoginId, strItem1, strValue1, strItem2, strValue2, null, null, null, null, null, null, null, null, null, null, null, null, null, null);
        }



        public static int WriteErrorLog(string strFile, 
            string strFunction,
            int nLine,
            string strMessage,
            string strLoginId,
            string strItem1,
            long nValue1)
        {
            string strValue1;

            strValue1 = string.Format("{0}", nValue1);

            return WriteLog(LogTypeError, strFile, strFunction, nLine, strMessage, strLoginId, strItem1, strValue1, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);
        }

        /// <summary>
        /// The shortest overload: a single string pair.
        /// </summary>
        public static int WriteErrorLog(string strFile,
            string strFunction,
            int nLine,
            string strMessage,
            string strLoginId,
            string strItem1,
            string strValue1)
        {
            return WriteLog(LogTypeError, strFile, strFunction, nLine, strMessage, strLoginId, strItem1, strValue1, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);
        }

        /// <summary>
        /// Item names and values given in turn (up to 9 pairs); each one is turned into text with
        /// "{0}", so long values and strings can be mixed.
        /// </summary>
        public static int WriteErrorLog(string strFile, string strFunction, int nLine, string strMessage, string strLoginId, params object[] arrItemValue)
        {
            // Eighteen slots give nine name/value pairs, matching WriteLog's parameters.
            string[] s = new string[18];
            // Stops at the shorter of the array and the slots: a null array leaves every slot
            // null, and any arguments past the eighteenth are dropped.
            for (int i = 0; arrItemValue != null && i < arrItemValue.Length && i < s.Length; i++)
            {
                // A null element becomes "", so its pair is skipped. For ("id", 7, "name", null)
                // the slots are id, 7, name and "", and only "\tid:7" is added. With an odd count,
                // the last name has no value and is skipped as well.
                s[i] = string.Format("{0}", arrItemValue[i]);
            }
            return WriteLog(LogTypeError, strFile, strFunction, nLine, strMessage, strLoginId, s[0], s[1], s[2], s[3], s[4], s[5], s[6], s[7], s[8], s[9], s[10], s[11], s[12], s[13], s[14], s[15], s[16], s[17]);
        }

        /// <summary>
        /// Logs four fixed pairs (filePath, fileSize, exceptionMessage, stackTrace) for a failed
        /// file operation.
        /// </summary>
        public static int WriteFileErrorLogWithException(string strFile,
            string strFunction,
            int iLine,
            string strMessage,
            string strLoginId,
            Exception exception,
            string filePath,
            long fileSize)
        {
            string strExceptionMessage;
            string strExceptionStackTrace;
            string strFileSize;

            string strFilePath = string.Format("{0}", filePath);
            strFileSize = string.Format("{0}", fileSize);
            strExceptionMessage = string.Format("{0}", exception.Message);
            // StackTrace is null for an exception that was never thrown, so it formats to "" and
            // the stackTrace pair is left out of the line.
            strExceptionStackTrace = string.Format("{0}", exception.StackTrace);



            return WriteLog(LogTypeError, strFile, strFunction, iLine, strMessage, strLoginId,
                "filePath", strFilePath, 
                "fileSize", strFileSize, 
                "exceptionMessage", strExceptionMessage, 
                "stackTrace", strExceptionStackTrace, 
                null, null, 
                null, null, 
                null, null, 
                null, null, 
                null, null);
        }


        /// <summary>
        /// Writes "\t{name}:{value}" into strEntry and returns true only when both parts are
        /// non-empty; otherwise strEntry keeps the value it had on entry.
        /// </summary>
        static bool ComposeItemValue(string strItem,
            string strValue,
            ref string strEntry)
        {
            if (string.IsNullOrEmpty(strItem)) return false;
            if (string.IsNullOrEmpty(strValue)) return false;

            // The leading tab joins each pair to the line without extra separators, so a skipped
            // pair leaves no empty field.
            string strArg = "\t{0}:{1}";

            strEntry = string.Format(strArg, strItem, strValue);
            return true;
        }

        /// <summary>
        /// ＴＡＢ区切りのログを作成し、ログフォルダのファイルに追記する
        /// </summary>
        /// <param name="nType">ログ区分</param>
        /// <param name="strFile">ソースファイル名</param>
        /// <param name="strFunction">ソースファイルに記載された関数名</param>
        /// <param name="nLine">ソースファイルの行番号</param>
        /// <param name="strMessage">ログメッセージ</param>
        /// <param name="strLoginId">処理を実行したユーザーのログインＩＤ</param>
        /// <returns>エラーコード</returns>
        private static int WriteLog(int nType,
                string strFile,
                string strFunction,
                int nLine,
                string strMessage,
                string strLoginId,
                string strItem1,
                string strValue1,
                string strItem2,
                string strValue2,
                string strItem3,
                string strValue3,
                string strItem4,
                string strValue4,
                string strItem5,
                string strValue5,
                string strItem6,
                string strValue6,
                string strItem7,
                string strValue7,
                string strItem8,
                string strValue8,
                string strItem9,
                string strValue9)
        {
            //引数チェック
            if (string.IsNullOrEmpty(strFile)) return ErrArgValue;
            // Checks run before any formatting, so a call with an empty function name, an empty
            // message or a line number below 1 writes nothing and returns 1001.
            if (string.IsNullOrEmpty(strFunction)) return ErrArgValue;
            if (nLine < 1) return ErrArgValue;
            if (string.IsNullOrEmpty(strMessage)) return ErrArgValue;

            string strLog;
            int iRet;

            string strEntry1;
            string strEntry2;
            string strEntry3;
            string strEntry4;
            string strEntry5;
            string strEntry6;
            string strEntry7;
            string strEntry8;
            string strEntry9;

            strEntry1 = null;
            strEntry2 = null;
            strEntry3 = null;
            strEntry4 = null;
            strEntry5 = null;
            strEntry6 = null;
            strEntry7 = null;
            strEntry8 = null;
            strEntry9 = null;

            //ログの文字列を作る
            //更新時刻
            string strArg;
            // Local time, not UTC, is stamped on the line.
            DateTime nowDT = DateTime.Now;

            // In a custom format, "/" is replaced by the current culture's date separator, so the
            // stamp can differ between machines.
            string strUpdateTime = nowDT.ToString("yyyy/MM/dd HH:mm:ss");

            strArg = "[{0}]\t{1}\t{2}\t";
            strLog = string.Format(strArg, strUpdateTime, strFunction, nLine);

            if (!string.IsNullOrEmpty(strMessage))
            {
                strLog = strLog + strMessage;
            }

            // The login field is optional and is added only when it is non-empty.
            if (!string.IsNullOrEmpty(strLoginId))
            {
                strArg = "\tloginId:{0}";
                strLog = strLog + string.Format(strArg, strLoginId);
            }

            // Each of the nine slots follows this pattern: reset the entry, then append it only if
            // ComposeItemValue accepts the pair. Pairs therefore keep their argument order.
            strEntry1 = string.Empty;
            if (ComposeItemValue(strItem1, strValue1, ref strEntry1))
            {
                strLog = strLog + strEntry1;
            }

            strEntry2 = string.Empty;
            if (ComposeItemValue(strItem2, strValue2, ref strEntry2))
            {
                strLog = strLog + strEntry2;
            }

            strEntry3 = string.Empty;
            if (ComposeItemValue(strItem3, strValue3, ref strEntry3))
            {
                strLog = strLog + strEntry3;
            }
            strEntry4 = string.Empty;
            if (ComposeItemValue(strItem4, strValue4, ref strEntry4))
            {
                strLog = strLog + strEntry4;
            }
            strEntry5 = string.Empty;
            if (ComposeItemValue(strItem5, strValue5, ref strEntry5))
            {
                strLog = strLog + strEntry5;
            }
            strEntry6 = string.Empty;
            if (ComposeItemValue(strItem6, strValue6, ref strEntry6))
            {
                strLog = strLog + strEntry6;
            }
            strEntry7 = string.Empty;
            if (ComposeItemValue(strItem7, strValue7, ref strEntry7))
            {
                strLog = strLog + strEntry7;
            }
            strEntry8 = string.Empty;
            if (ComposeItemValue(strItem8, strValue8, ref strEntry8))
            {
                strLog = strLog + strEntry8;
            }
            strEntry9 = string.Empty;
            if (ComposeItemValue(strItem9, strValue9, ref strEntry9))
            {
                strLog = strLog + strEntry9;
            }

            //改行を付加する
            strLog = strLog + "\r\n";

            //ログを書き込むファイルのパス
            string strFilePath;
            strFilePath = string.Empty;
            // GetFilePath fills strFilePath from the log folder and the log type; a non-zero
            // result is returned unchanged, and nothing is written.
            iRet = BaseLogUtil.GetFilePath(ref strFilePath, BaseLogUtil.DirPath, nType);
            if (iRet != 0) return iRet;
            string dirPath = System.IO.Path.GetDirectoryName(strFilePath);
            // Creates the folder on first use. Exceptions from these IO calls are not caught here,
            // so they reach the caller instead of becoming an error code.
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
            // Rotation is triggered only when the target file does not exist yet, which happens
            // just before the first line of a new file is written.
            if (!System.IO.File.Exists(strFilePath))
            {
                BaseLogUtil.execRotation();
            }
            // The line is passed with the flag set to true; a false result from Save becomes 1101.
            if (!TextFile.Save(strFilePath, strLog, true))
            {
                return ErrWriteFile;
            }

            // iRet can only be 0 here, because a non-zero result from GetFilePath has already
            // returned.
            return iRet;
        }

    }
}
