/*
 * Provides file-system helpers for attributes, listings, path splitting and timestamps. Each
 * returns an int code where 0 means success. GetFileAttribute and the recursive GetFileList read
 * every entry through ReadAttribute, which turns any exception into false; the callers map that to
 * 1403 or 1101 and record it in the ErrorInfo. GetFileList passes its cancel flag, counters and
 * result list by ref through every recursion level, so the totals add up over the whole tree.
 * Times are whole seconds since 1970 UTC in both directions.
 */
using System;
using System.IO;
using Bratadex.Utils;
using Bratadex.Velrinix.Data;
using Bratadex.Velrinix.Status;

namespace Bratadex.Velrinix.Utils
{
    using File = System.IO.File;
    /// <summary>
    /// ファイル・フォルダの属性、一覧、パス、日時を扱う共通関数のクラスです。
    /// 戻り値はエラーコード (0 = 正常) です。
    /// </summary>
    public static class Common
    {
        /// <summary>ユーザによるキャンセル</summary>
        private const int ERR_CANCEL = 1803;

        /// <summary>
        /// ファイルまたはフォルダの属性 (パス、フォルダか否か、サイズ、アクセス・更新日時 (1970 年からの秒)、隠し属性) を取得します。
        /// 取得できない場合は 1403 を返し、ei に設定します。
        /// </summary>
        public static int GetFileAttribute(string strPath, FileAttribute fa, ErrorInfo ei)
        {
            // Bad arguments return 1001 without touching ei. ei is written only on the 1403 path.
            if (string.IsNullOrEmpty(strPath) || fa == null) return 1001;
            if (!ReadAttribute(strPath, fa))
            {
                ei.SetErrorInfo(1403, "Utils\\Common.cpp", "Bratadex::Velrinix::Utils::Common::GetFileAttribute", 62, null);
                return 1403;
            }
            return 0;
        }

        /// <summary>
        /// フォルダ直下 (bRecursive が true なら配下すべて) のファイルとフォルダを lstFileData に追加します。
        /// </summary>
        public static int GetFileList(string strDir, bool bHidden, bool bRecursive, FileDataList lstFileData, ErrorInfo ei)
        {
            // The cancel flag stays false and the counters are dropped, so this overload can only
            // end with 0, 1001, 1201 or 1101. It always lists folders as well.
            bool bCancel = false;
            int nFileCount = 0;
            long nFileSize = 0;
            return GetFileList(strDir, bHidden, bRecursive, true, ref bCancel, ref nFileCount, ref nFileSize, lstFileData, ei);
        }

        /// <summary>
        /// フォルダ配下のファイル (bFolder が true ならフォルダも) を lstFileData に追加し、ファイル数とサイズの合計を
        /// nFileCount と nFileSize に加算します。bHidden が false なら隠しファイル・フォルダを除きます。
        /// 各エントリの前に bCancel を確認し、立っていれば 1803 を返します。
        /// フォルダを開けない場合は 1201、エントリの属性を取得できない場合は 1101 を返し、ei に設定します。
        /// </summary>
        public static int GetFileList(string strDir, bool bHidden, bool bRecursive, bool bFolder, ref bool bCancel, ref int nFileCount, ref long nFileSize, FileDataList lstFileData, ErrorInfo ei)
        {
            if (string.IsNullOrEmpty(strDir) || lstFileData == null) return 1001;

            string[] arrEntry;
            try
            {
                // The entries come back as paths prefixed with strDir. ReadAttribute and the
                // recursive call receive those paths.
                arrEntry = Directory.GetFileSystemEntries(strDir);
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e);
                ei.SetErrorInfo(1201, "Utils\\Common.cpp", "Bratadex::Velrinix::Utils::Common::GetFileList", 131, null);
                return 1201;
            }
            // Sorted by name as NTFS lists them; the order of other file systems is unspecified.
            Array.Sort(arrEntry, StringComparer.OrdinalIgnoreCase);

            // The walk is depth first: a folder's contents follow right after the folder itself,
            // before its next sibling.
            foreach (string strEntry in arrEntry)
            {
                // bCancel is a ref to the caller's flag, so this check also runs inside every
                // recursive level. Entries added before the flag was seen stay in lstFileData.
                if (bCancel) return ERR_CANCEL;

                FileAttribute fa = new FileAttribute();
                // One unreadable entry ends the whole listing with 1101, through every level of
                // recursion, and entries already added stay in the list.
                if (!ReadAttribute(strEntry, fa))
                {
                    ei.SetErrorInfo(1101, "Utils\\Common.cpp", "Bratadex::Velrinix::Utils::Common::GetFileList", 148, null);
                    return 1101;
                }
                // A hidden folder is skipped along with everything inside it, since the recursion
                // below is never reached.
                if (fa.Hidden && !bHidden) continue;

                // With bFolder false and bRecursive true, a folder is not added but its files are.
                // With both false, folders are neither added nor entered.
                if (!fa.Dir || bFolder) lstFileData.Add(FileData.FromFileAttribute(fa));
                if (!fa.Dir)
                {
                    // Only files that passed the hidden filter are counted and sized; folders
                    // never add to nFileCount or nFileSize.
                    nFileCount++;
                    nFileSize += fa.FileSize;
                }
                else if (bRecursive)
                {
                    // Any non-zero code from a deeper level, 1803 included, is returned straight
                    // up.
                    int nRet = GetFileList(strEntry, bHidden, true, bFolder, ref bCancel, ref nFileCount, ref nFileSize, lstFileData, ei);
                    if (nRet != 0) return nRet;
                }
            }
            return 0;
        }

        /// <summary>
        /// パスを最後の区切り文字 strSep で親フォルダと名前に分けます。区切り文字がない場合はパス全体が名前です。
        /// </summary>
        public static int GetNameFromPath(string strPath, string strSep, ref string strDirPath, ref string strLastName)
        {
            if (string.IsNullOrEmpty(strPath) || string.IsNullOrEmpty(strSep)) return 1001;

            // The callers pass "\\"; the platform's own separator is taken too, so that paths on
            // Linux ("/home/user/data") split the same way.
            int nSepIndex = strPath.LastIndexOf(strSep, StringComparison.Ordinal);
            int nSepLength = strSep.Length;
            // With strSep "\\" on Linux, "/home/user/data" has no backslash (index -1), but the
            // native '/' is last at 10, so the split gives "/home/user" and "data". On Windows
            // both searches look for the same char.
            int nNativeIndex = strPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            if (nNativeIndex > nSepIndex)
            {
                nSepIndex = nNativeIndex;
                // The native separator is one char while strSep may be longer, so the name starts
                // just after whichever separator was chosen.
                nSepLength = 1;
            }
            if (nSepIndex < 0)
            {
                strDirPath = string.Empty;
                strLastName = strPath;
                return 0;
            }
            // A trailing separator gives an empty name: "C:\\dir\\" splits into "C:\\dir" and "".
            // A leading one gives an empty folder part.
            strDirPath = strPath.Substring(0, nSepIndex);
            strLastName = strPath.Substring(nSepIndex + nSepLength);
            return 0;
        }

        /// <summary>
        /// ファイルのサイズを取得します。取得できない場合は 1403 を返し、ei に設定します。
        /// </summary>
        public static int GetSize(string strPath, ref long nSize, ErrorInfo ei)
        {
            try
            {
                // FileInfo.Length throws for a missing file or a folder, which leads to 1403. In
                // that case nSize keeps its earlier value.
                nSize = new FileInfo(strPath).Length;
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e);
                ei.SetErrorInfo(1403, "Utils\\Common.cpp", "Bratadex::Velrinix::Utils::Common::GetSize", 240, null);
                return 1403;
            }
            return 0;
        }

        /// <summary>
        /// アクセス・更新日時 (1970 年からの秒) と隠し属性をファイルまたはフォルダに設定します。失敗した場合は 1404 を返します。
        /// </summary>
        public static int SetFileAttribute(string strPath, int t32Atime, int t32Mtime, bool bHidden, bool bFolder)
        {
            // The t32 values are seconds since the UTC epoch, the same scale ReadAttribute gets
            // from GetTime32. For example, 86400 sets a time one day after the epoch.
            DateTime dtEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            try
            {
                if (bFolder)
                {
                    Directory.SetLastAccessTimeUtc(strPath, dtEpoch.AddSeconds(t32Atime));
                    Directory.SetLastWriteTimeUtc(strPath, dtEpoch.AddSeconds(t32Mtime));
                }
                else
                {
                    File.SetLastAccessTimeUtc(strPath, dtEpoch.AddSeconds(t32Atime));
                    File.SetLastWriteTimeUtc(strPath, dtEpoch.AddSeconds(t32Mtime));
                }
                // The read-modify-write changes only the Hidden bit and keeps every other
                // attribute, such as read-only or system.
                FileAttributes attr = File.GetAttributes(strPath);
                File.SetAttributes(strPath, bHidden ? (attr | FileAttributes.Hidden) : (attr & ~FileAttributes.Hidden));
            }
            catch (Exception e)
            {
                // A failure in any of the time setters or in the attribute update returns 1404.
                // Times set before the failure stay applied.
                System.Diagnostics.Debug.WriteLine(e);
                BaseLog2.WriteErrorLog("Common.cpp", "Bratadex::Velrinix::Utils::Common::SetFileAttribute", 301, BaseError.GetErrorMessage(1404), (string)null, "filePath", strPath);
                return 1404;
            }
            return 0;
        }

        /// <summary>
        /// 現在の日時 (ローカル時刻) を yyyyMMddHHmmss 形式で返します。
        /// </summary>
        public static int GetNowDate(ref string strNow)
        {
            // This uses local time, not the UTC epoch seconds used elsewhere in this class.
            strNow = DateTime.Now.ToString("yyyyMMddHHmmss");
            return 0;
        }

        /// <summary>
        /// 日時（yyyyMMddHHmmss）を表示用の日時文字列（yyyy/MM/dd HH:mm:ss）に変換します。
        /// 空の場合は空文字列、形式が正しくない場合は 1501 を返します。
        /// </summary>
        public static int ConvDateTimeToDateTimeStr(string strDateTime, ref string strDisp)
        {
            // Null or empty input is not an error: it gives an empty display string and 0.
            if (string.IsNullOrEmpty(strDateTime))
            {
                strDisp = string.Empty;
                return 0;
            }
            // GetDateTime yields either null or a boxed DateTime, so the result is held as
            // ValueType and unboxed only after the null check.
            ValueType dt = Bratadex.Api.Time.GetDateTime(strDateTime);
            if (dt == null)
            {
                BaseLog2.WriteErrorLog("Common.cpp", "Bratadex::Velrinix::Utils::Common::ConvDateTimeToDateTimeStr", 352, BaseError.GetErrorMessage(1501), (string)null, "dateTime", strDateTime);
                return 1501;
            }
            // InvariantCulture keeps '/' and ':' literal. Under the current culture, '/' would
            // become that culture's date separator.
            strDisp = ((DateTime)dt).ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            return 0;
        }

        /// <summary>
        /// GetFileAttribute と GetFileList が使う属性の読み取りです。存在しない、または読めない場合は false です。
        /// </summary>
        private static bool ReadAttribute(string strPath, FileAttribute fa)
        {
            try
            {
                // A folder is recognized first and gets a DirectoryInfo. Anything else, a missing
                // path included, becomes a FileInfo whose Exists then reports false.
                FileSystemInfo fsi = Directory.Exists(strPath) ? (FileSystemInfo)new DirectoryInfo(strPath) : new FileInfo(strPath);
                if (!fsi.Exists) return false;
                fa.FilePath = strPath;
                fa.Dir = fsi is DirectoryInfo;
                // Folders always get size 0.
                fa.FileSize = fa.Dir ? 0 : ((FileInfo)fsi).Length;
                fa.Atime = Bratadex.Api.Time.GetTime32(fsi.LastAccessTimeUtc);
                fa.Mtime = Bratadex.Api.Time.GetTime32(fsi.LastWriteTimeUtc);
                fa.Hidden = (fsi.Attributes & FileAttributes.Hidden) != 0;
            }
            catch (Exception e)
            {
                // Any exception, such as access denied, becomes false, and the caller chooses the
                // error code.
                System.Diagnostics.Debug.WriteLine(e);
                return false;
            }
            return true;
        }
    }
}
