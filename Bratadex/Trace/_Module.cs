/*
 * Provides throttled debug-trace output, errno-to-message lookup, deep cloning, Unix-time
 * conversion and date comparison, ANSI/UTF-16/UTF-8 string conversion through MapperActiveXDLL,
 * email format checking, and process listing, starting and killing. In the Trace namespace each
 * Output writer reads and then refreshes the static last-write time kept by Status, so a gap of
 * more than one second between writes is marked with a "..." line. The Api helpers are independent
 * static methods. Failures in cloning and process calls go to Debug output and to
 * Bratadex.Utils.BaseLog instead of being rethrown. The network-drive watcher keeps one static
 * timer and the ProcessState object it hands to its callback between start and end calls.
 */
using Bratadex.Api;
using Bratadex.Trace;
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Web;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using System.Data.SqlClient;
using Microsoft.Win32;

namespace Bratadex.Trace {
    using Debug = System.Diagnostics.Debug;
  /// <summary>
  /// Holds the single process-wide time of the last trace write, shared by every Output method; the
  /// field is static, so all callers see and move the same timestamp.
  /// </summary>
  public class Status {
    public static void UpdateLastWriteTime() {
      m_dtLastWrite = DateTime.Now;
    }
    /// <summary>
    /// Milliseconds since the last write, measured on local clock time, so a clock change can make
    /// it jump or go negative.
    /// </summary>
    public static double GetElapsedTime() {
      return (DateTime.Now - m_dtLastWrite).TotalMilliseconds;
    }
    /// <summary>
    /// True only when strictly more than dLimit milliseconds have passed; exactly dLimit counts as
    /// not over time.
    /// </summary>
    public static bool IsOverTime(double dLimit) {
      TimeSpan tsElapsed = DateTime.Now - m_dtLastWrite;
      if (tsElapsed.TotalMilliseconds > dLimit) {
        return true;
      }
      return false;
    }
    public static DateTime LastWrite {
      get { return m_dtLastWrite; }
      set { m_dtLastWrite = value; }
    }
    /// <summary>
    /// Starts at DateTime's default (year 1), so the first IsOverTime check after startup is always
    /// over any realistic limit and the first trace write is preceded by "...".
    /// </summary>
    private static DateTime m_dtLastWrite = new DateTime();
  }
  /// <summary>
  /// Every writer follows the same three steps: emit "..." if more than 1000 ms passed since the
  /// previous write, write the argument through its ToXml extension, then stamp the time; skipping
  /// the stamp would make every following write print the gap marker.
  /// </summary>
  public class Output {
    public static void WriteCallerHistory(string strSeparator) {
      if (Status.IsOverTime(1000)) {
        Debug.WriteLine("...");
      }
      // A null separator reaches the extension method as null; what happens then depends on that
      // extension.
      Debug.WriteLine(strSeparator.ToXmlCallerHistory());
      Status.UpdateLastWriteTime();
    }
    public static void WriteWindowMessage(Message m) {
      if (Status.IsOverTime(1000)) {
        Debug.WriteLine("...");
      }
      Debug.WriteLine(m.ToXmlWindowMessage());
      Status.UpdateLastWriteTime();
    }
    public static void WriteException(Exception e) {
      if (Status.IsOverTime(1000)) {
        Debug.WriteLine("...");
      }
      // The whole exception text, including inner exceptions and stack trace from ToString, is
      // what gets wrapped.
      Debug.WriteLine(e.ToString().ToXmlThrow());
      Status.UpdateLastWriteTime();
    }
    public static void WriteMessage(string strMessage) {
      if (Status.IsOverTime(1000)) {
        Debug.WriteLine("...");
      }
      Debug.WriteLine(strMessage.ToXmlMessage());
      Status.UpdateLastWriteTime();
    }
    public static void WriteLine(string strFunc, string strFuncSig, string strFile, int nLine) {
      if (Status.IsOverTime(1000)) {
        Debug.WriteLine("...");
      }
      // Callers pass the function name, its signature, the source file and line, which are all
      // handed to ToXmlLocation together.
      Debug.WriteLine(strFunc.ToXmlLocation(strFuncSig, strFile, nLine));
      Status.UpdateLastWriteTime();
    }
  }
}

namespace Bratadex.Api {
    using Debug = System.Diagnostics.Debug;
  /// <summary>
  /// Maps C runtime errno numbers to fixed Japanese messages.
  /// </summary>
  public class Error {
    public static string GetErrNoMessage(int nErrNo) {
      string str = string.Empty;
      // Numbers with no case, such as 15, 26, 35, 37, 43 to 79, anything above 80 and all
      // negatives, fall through to "Unknown".
      switch (nErrNo) {
        case 0:
          str = "この操作を正しく終了しました。";
          return str;
        case 1:
          str = "操作は許可されていません";
          return str;
        case 2:
          str = "該当するファイルまたはディレクトリがありません";
          return str;
        case 3:
          str = "該当するプロセスがありません";
          return str;
        case 4:
          str = "関数に割り込みがありました";
          return str;
        case 5:
          str = "I/O エラーです";
          return str;
        case 6:
          str = "該当するデバイスまたはアドレスがありません";
          return str;
        case 7:
          str = "引数が長すぎます";
          return str;
        case 8:
          str = "実行形式エラーです";
          return str;
        case 9:
          str = "ファイル番号が正しくありません";
          return str;
        case 10:
          str = "子プロセスが存在しません";
          return str;
        case 11:
          str = "これ以上プロセスを生成できないか、メモリが不足しているか、最大の入れ子レベルに達しました";
          return str;
        case 12:
          str = "メモリが不足しています";
          return str;
        case 13:
          str = "アクセス許可は拒否されました";
          return str;
        case 14:
          str = "アドレスが正しくありません";
          return str;
        case 16:
          str = "デバイスまたはリソースがビジー状態です";
          return str;
        case 17:
          str = "ファイルが存在します";
          return str;
        case 18:
          str = "クロス デバイス リンクがあります";
          return str;
        case 19:
          str = "該当するデバイスがありません";
          return str;
        case 20:
          str = "ディレクトリではありません";
          return str;
        case 21:
          str = "ディレクトリです";
          return str;
        case 22:
          str = "引数が無効です";
          return str;
        case 23:
          str = "システムで開いているファイルが多すぎます";
          return str;
        case 24:
          str = "開いているファイルが多すぎます";
          return str;
        case 25:
          str = "不適切な I/O 制御操作です";
          return str;
        case 27:
          str = "ファイルが大きすぎます";
          return str;
        case 28:
          str = "デバイスに空き領域がありません";
          return str;
        case 29:
          str = "シークが無効です";
          return str;
        case 30:
          str = "読み取り専用ファイル システムが使用されています";
          return str;
        case 31:
          str = "リンクが多すぎます";
          return str;
        case 32:
          str = "パイプが破壊されています";
          return str;
        case 33:
          str = "算術演算引数が使用されました";
          return str;
        case 34:
          str = "結果が大きすぎます";
          return str;
        case 36:
          str = "リソース デッドロックが発生します";
          return str;
        case 38:
          str = "ファイル名が長すぎます";
          return str;
        case 39:
          str = "ロックがありません";
          return str;
        case 40:
          str = "関数はサポートされていません";
          return str;
        case 41:
          str = "ディレクトリが空ではありません";
          return str;
        case 42:
          str = "無効なバイト シーケンスです";
          return str;
        case 80:
          str = "残りの文字列は切り詰められました";
          return str;
        default:
          str = "Unknown";
          return str;
      }
    }
  }
  /// <summary>
  /// Deep copy by serializing the whole object graph to memory and reading it back, so every object
  /// reachable from obj must be serializable.
  /// </summary>
  public class Object {
    public static object Clone(object obj) {
      // Null is returned as null without touching the formatter.
      if (obj == null) {
        return null;
      }
      System.Runtime.Serialization.Formatters.Binary.BinaryFormatter f = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
      MemoryStream mem = new MemoryStream();
      object obj2 = null;
      try {
        f.Serialize(mem, obj);
        // The stream must be rewound after writing, otherwise Deserialize would start reading at
        // the end.
        mem.Position = 0;
        obj2 = f.Deserialize(mem);
        mem.Close();
      } catch (Exception e) {
        Debug.WriteLine(e);
        Bratadex.Utils.BaseLog.WriteErrorLogWithException("BratadexApi.cpp", "Bratadex::Api::Object::Clone", 145, Bratadex.Utils.BaseError.GetErrorMessage((int)Bratadex.Utils.BaseError.Error.ALLOC), e);
      }
      return obj2;
    }
  }
  /// <summary>
  /// Plain holder for a list of process ids and a process-id-to-window-handle map; both start null
  /// until a caller assigns them.
  /// </summary>
  public class ProcessState {
    public List<int> ProcessIdList {
      get { return m_lstProcessId; }
      set { m_lstProcessId = value; }
    }
    public Dictionary<int, IntPtr> ProcessWndDictionary {
      get { return m_dicProcessWnd; }
      set { m_dicProcessWnd = value; }
    }
    private List<int> m_lstProcessId;
    private Dictionary<int, IntPtr> m_dicProcessWnd;
  }
  public class Time {
    /// <summary>
    /// FILETIME counts 100-ns ticks from 1601-01-01 UTC; subtracting the tick count at 1970-01-01
    /// and dividing by 10,000,000 gives whole Unix seconds, e.g. a FILETIME of 116444736000000000
    /// plus 25,000,000 gives 2.
    /// </summary>
    public static unsafe long GetTime(System.Runtime.InteropServices.ComTypes.FILETIME* ft) {
      // The low half is cast to uint before the OR so a low word with its top bit set is not
      // sign-extended over the high half.
      return ((((long)ft->dwHighDateTime << 32) | (uint)ft->dwLowDateTime) - (116444736000000000)) / 10000000;
    }
    public static long GetTime(DateTime dt) {
      DateTime dtOnlyDate = new DateTime(1970, 1, 1, 0, 0, 0, 0);
      // dt is converted to UTC first; the 1970 value has Unspecified kind, and DateTime
      // subtraction ignores kind, so it acts as the UTC epoch.
      TimeSpan elapsedTime = dt.ToUniversalTime() - dtOnlyDate;
      // The cast truncates toward zero, so 1,999 ms gives 1 and -1,500 ms gives -1.
      return (long)(elapsedTime.TotalMilliseconds / 1000);
    }
    public static unsafe int GetTime32(System.Runtime.InteropServices.ComTypes.FILETIME* ft) {
      // Same conversion as the 64-bit overload, narrowed to int after the division.
      return (int)(((((long)ft->dwHighDateTime << 32) | (uint)ft->dwLowDateTime) - (116444736000000000)) / 10000000);
    }
    public static int GetTime32(DateTime dt) {
      DateTime dtOnlyDate = new DateTime(1970, 1, 1, 0, 0, 0, 0);
      TimeSpan elapsedTime = dt.ToUniversalTime() - dtOnlyDate;
      return (int)(elapsedTime.TotalMilliseconds / 1000);
    }
    /// <summary>
    /// The current time as seconds since 1970-01-01 UTC, like C time(NULL).
    /// </summary>
    public static int GetTime32() {
      // Passing local Now is correct because GetTime32(DateTime) converts to UTC itself.
      return GetTime32(DateTime.Now);
    }
    /// <summary>
    /// Parses local time text in the yyyyMMddHHmmss form (history StartAt) into a boxed DateTime;
    /// empty or malformed text gives null.
    /// </summary>
    public static ValueType GetDateTime(string strDateTime) {
      DateTime dt;
      // Requires exactly fourteen digits in that order with invariant culture; the parsed value
      // has Unspecified kind, so later conversions treat it as local time.
      if (DateTime.TryParseExact(strDateTime, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dt)) {
        return dt;
      }
      return null;
    }
    /// <summary>
    /// Returns -1 when dtStandard is later, 1 when dtTarget is later and 0 when equal, the reverse
    /// of DateTime.Compare's sign; fields are compared from year downward and Kind is ignored. With
    /// bIgnoreSecond set, 10:05:59 and 10:05:01 compare equal, while 10:05 against 10:07 gives 1.
    /// </summary>
    public static int Compare(DateTime dtStandard, DateTime dtTarget, bool bIgnoreSecond) {
      if (dtStandard.Year > dtTarget.Year) return -1;
      if (dtStandard.Year < dtTarget.Year) return 1;
      if (dtStandard.Month > dtTarget.Month) return -1;
      if (dtStandard.Month < dtTarget.Month) return 1;
      if (dtStandard.Day > dtTarget.Day) return -1;
      if (dtStandard.Day < dtTarget.Day) return 1;
      if (dtStandard.Hour > dtTarget.Hour) return -1;
      if (dtStandard.Hour < dtTarget.Hour) return 1;
      if (dtStandard.Minute > dtTarget.Minute) return -1;
      if (dtStandard.Minute < dtTarget.Minute) return 1;
      if (!bIgnoreSecond) {
        if (dtStandard.Second > dtTarget.Second) return -1;
        if (dtStandard.Second < dtTarget.Second) return 1;
        if (dtStandard.Millisecond > dtTarget.Millisecond) return -1;
        if (dtStandard.Millisecond < dtTarget.Millisecond) return 1;
      }
      return 0;
    }
    /// <summary>
    /// Same ordering and signs as the DateTime overload, always down to whole seconds, with no
    /// millisecond field and no ignore option; both pointers must be valid.
    /// </summary>
    public static unsafe int Compare(S_DATETIME* sdtStandard, S_DATETIME* sdtTarget) {
      if (sdtStandard->Year > sdtTarget->Year) return -1;
      if (sdtStandard->Year < sdtTarget->Year) return 1;
      if (sdtStandard->Month > sdtTarget->Month) return -1;
      if (sdtStandard->Month < sdtTarget->Month) return 1;
      if (sdtStandard->Day > sdtTarget->Day) return -1;
      if (sdtStandard->Day < sdtTarget->Day) return 1;
      if (sdtStandard->Hour > sdtTarget->Hour) return -1;
      if (sdtStandard->Hour < sdtTarget->Hour) return 1;
      if (sdtStandard->Minute > sdtTarget->Minute) return -1;
      if (sdtStandard->Minute < sdtTarget->Minute) return 1;
      if (sdtStandard->Second > sdtTarget->Second) return -1;
      if (sdtStandard->Second < sdtTarget->Second) return 1;
      return 0;
    }
    public static string FormattedString(DateTime dt) {
      // In a custom format "/" is the culture's date separator, so under some cultures the slashes
      // come out as another character.
      return dt.ToString("yyyy/MM/dd HH:mm:ss.fff");
    }
    /// <summary>
    /// Formats the pointed-to value, not the pointer address.
    /// </summary>
    public static unsafe string ToString(int* t) {
      return string.Format("{0}", *t);
    }
    public static unsafe string ToString(long* t) {
      return string.Format("{0}", *t);
    }
  }
  public class String {
    /// <summary>
    /// Calling the conversion with length -1 and a null, zero-sized buffer asks only for the size;
    /// the count covers the whole null-terminated source. Zero means failure, and pRequiredBytes is
    /// left unchanged on every false return.
    /// </summary>
    public static unsafe bool RequiredBytesOnLPSTR(char* lpszSource, uint* pRequiredBytes) {
      if (lpszSource == null) {
        return false;
      }
      int dwRequiredBytes = MapperActiveXDLL.WideCharToMultiByte(MapperActiveXDLL.CP_ACP, 0, lpszSource, -1, null, 0, 0, 0);
      if (dwRequiredBytes == 0) {
        return false;
      }
      *pRequiredBytes = (uint)dwRequiredBytes;
      return true;
    }
    public static unsafe bool RequiredBytesOnLPTSTR(sbyte* lpszSource, uint* pRequiredBytes) {
      if (lpszSource == null) {
        return false;
      }
      int nRequiredCount = MapperActiveXDLL.MultiByteToWideChar(MapperActiveXDLL.CP_ACP, 0, lpszSource, -1, null, 0);
      if (nRequiredCount == 0) {
        return false;
      }
      *pRequiredBytes = (uint)(nRequiredCount * 2) + 2;
      return true;
    }
    /// <summary>
    /// Unlike the two methods above, this returns the raw count with no null check, so 0 stands for
    /// failure.
    /// </summary>
    public static unsafe int RequiredBytesUTF16ToUTF8(char* lpszUtf16Source) {
      return MapperActiveXDLL.WideCharToMultiByte(MapperActiveXDLL.CP_UTF8, 0, lpszUtf16Source, -1, null, 0, 0, 0);
    }
    public static unsafe int RequiredCountUTF8ToUTF16(sbyte* lpszUtf8Source) {
      return MapperActiveXDLL.MultiByteToWideChar(MapperActiveXDLL.CP_UTF8, 0, lpszUtf8Source, -1, null, 0);
    }
    /// <summary>
    /// nDestSize is the destination capacity in bytes; a too-small buffer makes the conversion
    /// return 0 and this method false.
    /// </summary>
    public static unsafe bool ToLPSTR(char* lpszSource, sbyte* lpszDestination, uint nDestSize) {
      if (lpszSource == null) {
        return false;
      }
      if (lpszDestination == null) {
        return false;
      }
      if (MapperActiveXDLL.WideCharToMultiByte(MapperActiveXDLL.CP_ACP, 0, lpszSource, -1, lpszDestination, (int)nDestSize, 0, 0) == 0) {
        return false;
      }
      return true;
    }
    /// <summary>
    /// Here nDestSize is handed to the conversion as a count of UTF-16 characters.
    /// </summary>
    public static unsafe bool ToLPTSTR(sbyte* lpszSource, char* lpszDestination, uint nDestSize) {
      if (lpszSource == null) {
        return false;
      }
      if (lpszDestination == null) {
        return false;
      }
      if (MapperActiveXDLL.MultiByteToWideChar(MapperActiveXDLL.CP_ACP, 0, lpszSource, -1, lpszDestination, (int)nDestSize) == 0) {
        return false;
      }
      return true;
    }
    /// <summary>
    /// Goes through an ANSI copy of the managed string so the text follows the system code page
    /// before widening; null or empty input and a zero size are rejected before any allocation.
    /// </summary>
    public static unsafe bool ToLPTSTR1(string strSource, char* lpszDestination, uint nDestSize) {
      if (string.IsNullOrEmpty(strSource)) {
        return false;
      }
      if (lpszDestination == null) {
        return false;
      }
      if (nDestSize < 1) {
        return false;
      }
      sbyte* lpszSourceTmp = (sbyte*)Marshal.StringToHGlobalAnsi(strSource).ToPointer();
      if (lpszSourceTmp == null) {
        return false;
      }
      // nReqiured uses the same bytes formula as RequiredBytesOnLPTSTR, and nDestSize is compared
      // against it as a byte count.
      uint nReqiured = 0;
      int nRequiredCount = MapperActiveXDLL.MultiByteToWideChar(MapperActiveXDLL.CP_ACP, 0, lpszSourceTmp, -1, null, 0);
      if (nRequiredCount != 0) {
        nReqiured = (uint)(nRequiredCount * 2) + 2;
      } else {
        // Every exit after StringToHGlobalAnsi frees the unmanaged copy, so any new early return
        // must free it too.
        Marshal.FreeHGlobal((IntPtr)lpszSourceTmp);
        return false;
      }
      if (nReqiured > nDestSize) {
        Marshal.FreeHGlobal((IntPtr)lpszSourceTmp);
        return false;
      }
      if (MapperActiveXDLL.MultiByteToWideChar(MapperActiveXDLL.CP_ACP, 0, lpszSourceTmp, -1, lpszDestination, (int)nReqiured) == 0) {
        Marshal.FreeHGlobal((IntPtr)lpszSourceTmp);
        return false;
      }
      Marshal.FreeHGlobal((IntPtr)lpszSourceTmp);
      return true;
    }
    /// <summary>
    /// Copies the managed string directly as UTF-16 through wcscpy_s, with nDestSize as the
    /// destination capacity.
    /// </summary>
    public static unsafe bool ToLPTSTR2(string strSource, char* lpszDestination, uint nDestSize) {
      if (string.IsNullOrEmpty(strSource)) {
        return false;
      }
      if (lpszDestination == null) {
        return false;
      }
      if (nDestSize < 1) {
        return false;
      }
      char* lpszSourceTmp = (char*)Marshal.StringToHGlobalUni(strSource).ToPointer();
      if (lpszSourceTmp == null) {
        return false;
      }
      int nResult = MapperActiveXDLL.wcscpy_s(lpszDestination, nDestSize, lpszSourceTmp);
      // The temporary copy is freed before the result is checked, so both outcomes release it.
      Marshal.FreeHGlobal((IntPtr)lpszSourceTmp);
      if (nResult != 0) {
        return false;
      }
      return true;
    }
    public static string ToString(char cSource) {
      // The NUL character maps to an empty string instead of a one-character string holding '\0'.
      if (cSource == 0x0000) {
        return "";
      }
      return cSource.ToString();
    }
    public static unsafe bool MD5(char* lpszSource, char* lpszMD5, uint nMD5Size) {
      // The ANSI scratch buffer is sized from the byte count the source needs, and a failed
      // conversion returns false.
      int nSourceBytes = MapperActiveXDLL.WideCharToMultiByte(MapperActiveXDLL.CP_ACP, 0, lpszSource, -1, null, 0, 0, 0);
      if (nSourceBytes == 0) {
        return false;
      }
      // The buffer comes from malloc, so it has to be released with the matching free on every
      // path after this point.
      sbyte* szSource = (sbyte*)MapperActiveXDLL.malloc((uint)nSourceBytes);
      if (szSource == null) {
        return false;
      }
      if (MapperActiveXDLL.WideCharToMultiByte(MapperActiveXDLL.CP_ACP, 0, lpszSource, -1, szSource, nSourceBytes, 0, 0) == 0) {
        MapperActiveXDLL.free(szSource);
        return false;
      }
      // The digest is computed over the ANSI bytes, so the same text can hash differently under
      // another system code page.
      sbyte* szMD5 = MapperActiveXDLL.MD5String(szSource);
      // The digest text is widened into lpszMD5 with nMD5Size as the character limit, and true is
      // returned once hashing has run.
      MapperActiveXDLL.MultiByteToWideChar(MapperActiveXDLL.CP_ACP, 0, szMD5, -1, lpszMD5, (int)nMD5Size);
      MapperActiveXDLL.free(szSource);
      return true;
    }
    /// <summary>
    /// Builds an RFC 5322–style regular expression from parts: a local part that is a dot-atom or a
    /// quoted string, "@", and a domain of letter-digit-hyphen labels with at least one dot.
    /// Addresses whose domain is only digits and dots are then rejected.
    /// </summary>
    public static bool IsValidEmailFormat(string strEmail, bool bSupportPeculiarFormat) {
      if (string.IsNullOrEmpty(strEmail)) return false;
      string strWhiteSpace = "[\\x20\\x09]";
      string strVisibleChar = "[\\x21-\\x7e]";
      string strCommon_qpair = "\\\\(?:" + strVisibleChar + "|" + strWhiteSpace + ")";
      string strQtext = "[\\x21\\x23-\\x5b\\x5d-\\x7e]";
      string strQtextAndQpair = "(?:" + strQtext + "|" + strCommon_qpair + ")";
      // Quoted text allows any visible character except '"' and '\', plus backslash pairs, so
      // "\"a\\ b\"@example.com" is accepted but an unescaped space inside the quotes is not.
      string strQuotedString = "\"" + strQtextAndQpair + "+\"";
      string strAtext = "[a-zA-Z0-9!#$%&\\'*+\\-\\/\\=?^_`{|}~]";
      string strDotAtomText = strAtext + "+(?:[.]" + strAtext + "+)*";
      string strLocalPart = "(?:" + strDotAtomText + "|" + strQuotedString + ")";
      string strLetDig = "[a-zA-Z0-9]";
      string strLDHString = strLetDig + "+(?:-" + strLetDig + "+)*";
      // The trailing group needs one or more dotted labels, so "user@localhost" fails, and labels
      // may not start or end with a hyphen.
      string strDomain = strLDHString + "(?:[.]" + strLDHString + ")+";
      string strIPv4 = "";
      string rt_Common = "^" + strLocalPart + "[@]" + strDomain + strIPv4;
      // 特殊なフォーマットに対応したい場合はこっち使ってください。
      string strPeculiarLocalPart = strAtext + "+(?:[.]|" + strAtext + ")*";
      string strIPv6 = "";
      string rt_PeculiarFormat = "^" + strPeculiarLocalPart + "[@]" + strDomain + strIPv6;
      // フォーマットチェック
      string strRetEx = "[@][0-9\\.]+$";
      string strRt = bSupportPeculiarFormat ? $"{rt_PeculiarFormat}" : $"{rt_Common}";
      string strPattern = "^" + strRt + "$";
      Regex objRet = new Regex(strPattern);
      if (objRet.IsMatch(strEmail) == false) {
        return false;
      }
      Regex objRetEx = new Regex(strRetEx);
      if (objRetEx.IsMatch(strEmail) == true) {
        return false;
      }
      return true;
    }
  }
  public partial class Process : IDisposable {
    public Process() {
    }
    private void ReleaseResources() {
    }
    /// <summary>
    /// Returns ids of processes with the given name that are not in lstLastProcessId, so successive
    /// calls can detect newly started instances. A null list gives an empty result, and a lookup
    /// failure is logged and also gives an empty list.
    /// </summary>
    public static List<int> CollectProcessId(string strProcessName, List<int> lstLastProcessId) {
      List<int> lstRet = new List<int>();
      if (lstLastProcessId == null) {
        return lstRet;
      }
      System.Diagnostics.Process[] arrProcess = null;
      try {
        arrProcess = System.Diagnostics.Process.GetProcessesByName(strProcessName);
      } catch (Exception e) {
        Debug.WriteLine(e);
        Bratadex.Utils.BaseLog.WriteErrorLogWithException("BratadexApi.cpp", "Bratadex::Api::Process::CollectProcessId", 1681, Bratadex.Utils.BaseError.GetErrorMessage(9999), e);
        return lstRet;
      }
      for (int i = 0; i < arrProcess.Length; i++) {
        System.Diagnostics.Process process = arrProcess[i];
        // Contains is a linear scan, so the cost grows with both the current and the previous
        // list.
        if (!lstLastProcessId.Contains(process.Id)) {
          lstRet.Add(process.Id);
        }
      }
      return lstRet;
    }
    /// <summary>
    /// A failure while reading one Id is logged and returns the ids gathered up to that point, not
    /// an empty list.
    /// </summary>
    public static List<int> CollectProcessId(string strProcessName) {
      List<int> lstRet = new List<int>();
      System.Diagnostics.Process[] arrProcess = null;
      try {
        arrProcess = System.Diagnostics.Process.GetProcessesByName(strProcessName);
      } catch (Exception e) {
        Debug.WriteLine(e);
        Bratadex.Utils.BaseLog.WriteErrorLogWithException("BratadexApi.cpp", "Bratadex::Api::Process::CollectProcessId", 1643, Bratadex.Utils.BaseError.GetErrorMessage(9999), e);
        return lstRet;
      }
      foreach (System.Diagnostics.Process process in arrProcess) {
        try {
          lstRet.Add(process.Id);
        } catch (Exception e) {
          Debug.WriteLine(e);
          Bratadex.Utils.BaseLog.WriteErrorLogWithException("BratadexApi.cpp", "Bratadex::Api::Process::CollectProcessId", 1653, Bratadex.Utils.BaseError.GetErrorMessage(9999), e);
          return lstRet;
        }
      }
      return lstRet;
    }
    /// <summary>
    /// Starts the module with a hidden window. It returns Process.Start's result, which is false
    /// when no new process resource is started, and returns false after logging if Start throws.
    /// </summary>
    public static bool StartProcess(string strModuleName, string strArguments) {
      System.Diagnostics.Process objProcess = new System.Diagnostics.Process();
      objProcess.StartInfo.FileName = strModuleName;
      objProcess.StartInfo.Arguments = strArguments;
      objProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
      bool bRet = false;
      try {
        bRet = objProcess.Start();
      } catch (Exception e) {
        Debug.WriteLine(e);
        Bratadex.Utils.BaseLog.WriteErrorLogWithException("BratadexApi.cpp", "Bratadex::Api::Process::StartProcess", 1745, Bratadex.Utils.BaseError.GetErrorMessage(9999), e);
        return false;
      }
      return bRet;
    }
    /// <summary>
    /// Returns false when no process has that id, because GetProcessById throws and that is logged,
    /// or when Kill throws. Otherwise it blocks until the process has exited, with no timeout.
    /// </summary>
    public static unsafe bool TerminateProcess(uint dwProcessId) {
      System.Diagnostics.Process objProcess = null;
      try {
        objProcess = System.Diagnostics.Process.GetProcessById((int)dwProcessId);
      } catch (Exception e) {
        Debug.WriteLine(e);
        Bratadex.Utils.BaseLog.WriteErrorLogWithException("BratadexApi.cpp", "Bratadex::Api::Process::TerminateProcess", 1769, Bratadex.Utils.BaseError.GetErrorMessage(9999), e);
        return false;
      }
      try {
        if (objProcess.HasExited == false) {
          // Process.Kill replaces TerminateProcess(handle, 1), which Mono does not provide. A
          // failure here returns false without writing to the error log.
          objProcess.Kill();
        }
      } catch (Exception e) {
        Debug.WriteLine(e);
        return false;
      }
      if (objProcess.HasExited == false) {
        // DoEvents pumps the Windows Forms message queue on each pass, so the caller's UI stays
        // responsive while this waits for the exit.
        do {
          System.Windows.Forms.Application.DoEvents();
        } while (objProcess.HasExited == false);
      }
      return true;
    }
    /// <summary>
    /// Creates a new ProcessState and a timer that fires at once and then every 100 ms, passing
    /// that state object to the callback. While a timer exists, further calls do nothing.
    /// </summary>
    public static void StartNetworkDriveErrorWatcher() {
      if (m_Timer == null) {
        m_ProcessState = new ProcessState();
        TimerCallback objCallback = new TimerCallback(TerminateFailedExplorer);
        int nPeriod = 100;
        m_Timer = new System.Threading.Timer(objCallback, m_ProcessState, 0, nPeriod);
      }
    }
    public static void EndNetworkDriveErrorWatcher() {
      if (m_Timer != null) {
        // Stops further callbacks and clears the field so a later Start can create a fresh timer;
        // m_ProcessState is kept until that Start replaces it.
        m_Timer.Change(Timeout.Infinite, Timeout.Infinite);
        m_Timer = null;
      }
    }
    private static System.Threading.Timer m_Timer = null;
    private static ProcessState m_ProcessState = null;
    /// <summary>
    /// Timer callback of StartNetworkDriveErrorWatcher. Finding and closing the explorer windows
    /// that report an unreachable network drive needs the Windows shell and user32, so this port
    /// (which runs under Mono on Linux) does nothing here.
    /// </summary>
    private static void TerminateFailedExplorer(object state) {
    }
    /// <summary>
    /// Exposes the watcher's shared state. Assigning a new object here does not change the state
    /// argument an already running timer passes to its callback.
    /// </summary>
    public static ProcessState ProcessState {
      get { return m_ProcessState; }
      set { m_ProcessState = value; }
    }
    /// <summary>
    /// Standard dispose pattern: managed cleanup through ReleaseResources runs only when called
    /// from Dispose, not from a finalizer path.
    /// </summary>
    protected virtual void Dispose(bool bDisposing) {
      if (bDisposing) {
        ReleaseResources();
      }
    }
    public void Dispose() {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}
