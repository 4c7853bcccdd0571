/*
 * Builds diagnostic text for logs: Japanese messages for C runtime errno codes, system text for
 * Win32 error codes, a combined string from the current errno and last Win32 error, display text
 * for log status values and exceptions, and comma-separated lists of caller method names read from
 * the stack. ComposeErrorMessage reads errno through the C runtime's _errno pointer and passes
 * both codes to the two lookup methods, and LogException takes its prefix from LogStatus.
 * CallerHistory.TraceHeader yields as many Method1, Method2 names as Compose yields entries for
 * the same nCount. Every method is static and no state is shared.
 */
using System;
using Bratadex.Utils;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Bratadex.Debug
{
    #region< Error >
    public partial class Error
    {
        /// <summary>
        /// Holds the P/Invoke declaration for msvcrt.dll's _errno, which returns a pointer to the
        /// calling thread's errno value in that runtime.
        /// </summary>
        private static class NativeMethods
        {
            [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern unsafe int* _errno();
        }

        /// <summary>
        /// エラー文字列を返すメソッドです。
        /// </summary>
        /// <param name="nErrNo"></param>
        /// <returns></returns>
        /// <remarks>処理詳細		
        /// 指定 errno エラーのメッセージ文字列を返す。該当しない場合は "Unknown"。		
        /// </remarks>
        public static string GetErrNoMessage(int nErrNo)
        {
            // Every code without its own text keeps this initial value, including cases that only
            // break such as 15, 26 and 43 to 79; e.g. GetErrNoMessage(15) returns Unknown.
            string strErrMsg = "Unknown";

            switch (nErrNo)
            {
                case 0: //0	この操作を正しく終了しました。
                    strErrMsg = "この操作を正しく終了しました。";
                    break;
                case 1: //1	操作は許可されていません
                    strErrMsg = "操作は許可されていません";
                    break;
                case 2: //2	該当するファイルまたはディレクトリがありません
                    strErrMsg = "該当するファイルまたはディレクトリがありません";
                    break;
                case 3: //3	該当するプロセスがありません
                    strErrMsg = "該当するプロセスがありません";
                    break;
                case 4: //4	関数に割り込みがありました
                    strErrMsg = "関数に割り込みがありました";
                    break;
                case 5: //5	I/O エラーです
                    strErrMsg = "I/O エラーです";
                    break;
                case 6: //6	該当するデバイスまたはアドレスがありません
                    strErrMsg = "該当するデバイスまたはアドレスがありません";
                    break;
                case 7: //7	引数が長すぎます
                    strErrMsg = "引数が長すぎます";
                    break;
                case 8: //8	実行形式エラーです
                    strErrMsg = "実行形式エラーです";
                    break;
                case 9: //9	ファイル番号が正しくありません
                    strErrMsg = "ファイル番号が正しくありません";
                    break;
                case 10://10	子プロセスが存在しません
                    strErrMsg = "子プロセスが存在しません";
                    break;
                case 11://11	これ以上プロセスを生成できないか、メモリが不足しているか、最大の入れ子レベルに達しました
                    strErrMsg = "これ以上プロセスを生成できないか、メモリが不足しているか、最大の入れ子レベルに達しました";
                    break;
                case 12://12	メモリが不足しています
                    strErrMsg = "メモリが不足しています";
                    break;
                case 13://13	アクセス許可は拒否されました
                    strErrMsg = "アクセス許可は拒否されました";
                    break;
                case 14://14	アドレスが正しくありません
                    strErrMsg = "アドレスが正しくありません";
                    break;
                case 15://15
                    break;
                case 16://16	デバイスまたはリソースがビジー状態です
                    strErrMsg = "デバイスまたはリソースがビジー状態です";
                    break;
                case 17://17	ファイルが存在します
                    strErrMsg = "ファイルが存在します";
                    break;
                case 18://18	クロス デバイス リンクがあります
                    strErrMsg = "クロス デバイス リンクがあります";
                    break;
                case 19://19	該当するデバイスがありません
                    strErrMsg = "該当するデバイスがありません";
                    break;
                case 20://20	ディレクトリではありません
                    strErrMsg = "ディレクトリではありません";
                    break;
                case 21://21	ディレクトリです
                    strErrMsg = "ディレクトリです";
                    break;
                case 22://22	引数が無効です
                    strErrMsg = "引数が無効です";
                    break;
                case 23://23	システムで開いているファイルが多すぎます
                    strErrMsg = "システムで開いているファイルが多すぎます";
                    break;
                case 24://24	開いているファイルが多すぎます
                    strErrMsg = "開いているファイルが多すぎます";
                    break;
                case 25://25	不適切な I/O 制御操作です
                    strErrMsg = "不適切な I/O 制御操作です";
                    break;
                case 26://26
                    break;
                case 27://27	ファイルが大きすぎます
                    strErrMsg = "ファイルが大きすぎます";
                    break;
                case 28://28	デバイスに空き領域がありません
                    strErrMsg = "デバイスに空き領域がありません";
                    break;
                case 29://29	シークが無効です
                    strErrMsg = "シークが無効です";
                    break;
                case 30://30	読み取り専用ファイル システムが使用されています
                    strErrMsg = "読み取り専用ファイル システムが使用されています";
                    break;
                case 31://31	リンクが多すぎます
                    strErrMsg = "リンクが多すぎます";
                    break;
                case 32://32	パイプが壊れています
                    strErrMsg = "パイプが破壊されています";
                    break;
                case 33://33	算術演算引数を使用しました
                    strErrMsg = "算術演算引数が使用されました";
                    break;
                case 34://34	結果が大きすぎます
                    strErrMsg = "結果が大きすぎます";
                    break;
                case 35://35
                    break;
                case 36://36	リソース デッドロックが発生します
                    strErrMsg = "リソース デッドロックが発生します";
                    break;
                case 37://37
                    break;
                case 38://38	ファイル名が長すぎます
                    strErrMsg = "ファイル名が長すぎます";
                    break;
                case 39://39	ロックがありません
                    strErrMsg = "ロックがありません";
                    break;
                case 40://40	関数はサポートされていません
                    strErrMsg = "関数はサポートされていません";
                    break;
                case 41://41	ディレクトリが空ではありません
                    strErrMsg = "ディレクトリが空ではありません";
                    break;
                case 42://42	無効なバイト シーケンスです
                    strErrMsg = "無効なバイト シーケンスです";
                    break;
                case 43://43
                    break;
                case 44://44
                    break;
                case 45://45
                    break;
                case 46://46
                    break;
                case 47://47
                    break;
                case 48://48
                    break;
                case 49://49
                    break;
                case 50://50
                    break;
                case 51://51
                    break;
                case 52://52
                    break;
                case 53://53
                    break;
                case 54://54
                    break;
                case 55://55
                    break;
                case 56://56
                    break;
                case 57://57
                    break;
                case 58://58
                    break;
                case 59://59
                    break;
                case 60://60
                    break;
                case 61://61
                    break;
                case 62://62
                    break;
                case 63://63
                    break;
                case 64://64
                    break;
                case 65://65
                    break;
                case 66://66
                    break;
                case 67://67
                    break;
                case 68://68
                    break;
                case 69://69
                    break;
                case 70://70
                    break;
                case 71://71
                    break;
                case 72://72
                    break;
                case 73://73
                    break;
                case 74://74
                    break;
                case 75://75
                    break;
                case 76://76
                    break;
                case 77://77
                    break;
                case 78://78
                    break;
                case 79://79
                    break;
                case 80://80	残りの文字列は切り詰められました
                    strErrMsg = "残りの文字列は切り詰められました";
                    break;
                // Negative codes and codes above 80 end up here.
                default://<その他>Unknown
                    strErrMsg = "Unknown";
                    break;
            }

            return strErrMsg;
        }
        /// <summary>
        /// GetLastError のエラーコードに対応するシステムのメッセージ文字列を返すメソッドです。
        /// </summary>
        public static string GetLastErrorMessage(int nErrorCode)
        {
            // Win32Exception builds the system message for the code, so the text follows the
            // system's display language.
            return new System.ComponentModel.Win32Exception(nErrorCode).Message;
        }
        /// <summary>
        /// デバグメッセージを合成するメソッドです
        /// </summary>
        /// <returns></returns>
        /// <remarks>処理詳細		
        /// errno と GetLastError の値を取得する。		
        /// どちらも 0 の場合は空文字列を返す。		
        /// GetErrNoMessageメソッドを呼出し、戻り値をstrErrMessageにする		
        /// GetLastErrorMessageメソッドを呼出し、戻り値をstrErrMessage2にする		
        /// errno が 0 でなければ errno の情報を先頭に設定		
        /// GetLastError が 0 でなければ GetLastError の情報を後ろに連結		
        /// </remarks>
        public static unsafe string ComposeErrorMessage()
        {
            string strErrMsg = string.Empty;

            // _errno belongs to msvcrt.dll, so this value reflects only C runtime calls made
            // through that DLL on the current thread.
            int errno = *NativeMethods._errno();
            // The code is a signed int, so codes of 0x80000000 and above show as negative numbers.
            int uErr = Marshal.GetLastWin32Error();

            // When both codes are zero nothing was recorded, and an empty string is returned
            // without either lookup.
            if (errno == 0 && uErr == 0) return string.Empty;

            //---<エラー文字列取得>----------------------------------------------
            string strErrMessage = GetErrNoMessage(errno);
            // Both lookups run even when one code is zero; the text for a zero code is then left
            // out below.
            string strErrMessage2 = GetLastErrorMessage(uErr);
            //-------------------------------------------------------------------

            //---<エラー合成>----------------------------------------------------
            strErrMsg = string.Empty;
            // Example: errno 2 with last error 0 gives errno: [2] followed by the quoted text for
            // 2; a last error of 5 appends ::GetLastError(): [5] with its system text, and with
            // errno 0 the string starts at ::GetLastError().
            if (errno != 0) { strErrMsg = string.Format("errno: [{0}]\"{1}\"", errno, strErrMessage); }
            if (uErr != 0) { strErrMsg += string.Format("::GetLastError(): [{0}]\"{1}\"", uErr, strErrMessage2); }
            //-------------------------------------------------------------------

            return strErrMsg;
        }
    }
    #endregion

    #region< LogStatus >
    public class LogStatus
    {
        public static string ToString(Enum.LogStatus enumLogStatus)
        {
            string strStatus = string.Empty;
            // Values without a case here reach default and give an empty string.
            switch (enumLogStatus)
            {
                case Enum.LogStatus.Default:
                    strStatus = "未定義";
                    break;
                case Enum.LogStatus.Success:
                    strStatus = "成功";
                    break;
                case Enum.LogStatus.InvalidArgment:
                    strStatus = "無効な引数";
                    break;
                case Enum.LogStatus.Exception:
                    strStatus = "例外発生";
                    break;
                default:
                    break;
            }
            return strStatus;
        }
    }
    #endregion

    #region< LogException >
    public class LogException
    {
        /// <summary>
        /// 例外情報を文字列にして返すメソッドです。
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        /// <remarks>処理詳細		
        /// 例外が null の場合は空文字列を返す。		
        /// LogStatus.ToString で例外発生を表す文字列を取得する。		
        /// 例外の文字列の改行を"/"に置き換え、"状態:例外文字列"の形式で返す。		
        /// </remarks>
        public static string ToString(System.Exception ex)
        {
            if (ex == null) return string.Empty;
            // Only CRLF pairs are replaced, so the message and stack trace fit on one log line;
            // e.g. text A, CRLF, then at B becomes the status text, a colon, then A/at B, and a
            // bare LF is kept.
            const string CHANGE_KEY = "\r\n";
            string strStatus = LogStatus.ToString(Enum.LogStatus.Exception);
            string ret = ex.ToString();
            ret = ret.Replace(CHANGE_KEY, "/");
            return (string.Format("{0}:{1}", strStatus, ret));
        }
    }
    #endregion

    #region< CallerHistory >
    public class CallerHistory
    {
        /// <summary>
        /// 引数で渡したスタックフレーム数分の
        /// ヘッダー文字列を求めるメソッドです。
        /// </summary>
        /// <param name="nCount">[Method1][Method2][Method3]...合成するスタックフレーム数</param>
        /// <returns></returns>
        /// <remarks>処理詳細		
        /// 引数で渡した数だけ "Method1,Method2,..." の形式でヘッダー文字列を合成する		
        /// </remarks>
        public static string TraceHeader(int nCount)
        {
            string strMethods = string.Empty;

            const string PREFIX = "Method{0}";
            string strSeparate = string.Empty;
            string strAdd = null;
            int counter = 0;
            // Example: nCount 3 gives Method1,Method2,Method3, and zero or a negative count gives
            // an empty string; the separator is empty only on the first pass.
            for (counter = 0; counter < nCount; counter++)
            {
                if (counter > 0) strSeparate = ",";
                strAdd = String.Format(PREFIX, counter + 1);
                strMethods += strSeparate + strAdd;
            }
            return strMethods;
        }
        /// <summary>
        /// スタックを辿って呼び出し元メソッド名の一覧を合成するメソッドです。
        /// </summary>
        /// <param name="nStart">開始スタックフレーム</param>
        /// <param name="nCount">合成するスタックフレーム数</param>
        /// <returns></returns>
        /// <remarks>処理詳細		
        /// 開始フレームから指定数のスタックフレームを順に取得する。		
        /// フレームのメソッドが NULL でなければ、ReflectedType の完全名とメソッド名を取得する。		
        /// 2 つ目以降はカンマで区切り、"型名.メソッド名" の形式で連結する。		
        /// 例外発生時はログを出力し、それまでに合成した文字列を返す。		
        /// </remarks>
        public static string Compose(int nStart, int nCount)
        {
            //---<初期化>----------------------------------------------
            System.String strMethods = null;
            //---------------------------------------------------------


            //---<変数定義>--------------------------------------------
            System.Diagnostics.StackFrame f = null;
            System.Reflection.MethodBase method = null;
            System.String name = null;
            System.String strNameSpace = null;
            //--------------------------------------------------------

            //---<関数呼出し処理>------------------------------------------
            int nFrame = 0;
            int nEndFrame = 0;

            strMethods = string.Empty;
            try
            {
                nFrame = nStart;
                // nEndFrame is exclusive, so frames nStart through nStart + nCount - 1 are read;
                // frame 0 is Compose itself, so nStart 1 begins at its caller.
                nEndFrame = nStart + nCount;
                for (; nFrame < nEndFrame; nFrame++)
                {
                    f = new System.Diagnostics.StackFrame(nFrame);
                    method = f.GetMethod();

                    strNameSpace = string.Empty;
                    name = string.Empty;

                    // A frame with no method information contributes an empty name but still
                    // receives its comma, so the result always has nCount entries.
                    if (method != null)
                    {
                        // When ReflectedType is null, only the bare method name is written,
                        // without a type prefix.
                        if (method.ReflectedType != null)
                        {
                            strNameSpace = method.ReflectedType.FullName;
                        }
                        name = method.Name;
                    }

                    // The comma goes before every entry after the first, so nCount entries produce
                    // nCount - 1 commas, matching TraceHeader for the same count.
                    if (nFrame > nStart) strMethods += ",";

                    if (string.IsNullOrEmpty(strNameSpace) == false)
                    {
                        strMethods += strNameSpace + ".";
                    }

                    strMethods += name;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
                BaseLog.WriteErrorLogWithException(
                    "BratadexDebug.cpp",
                    "Bratadex::Debug::CallerHistory::Compose",
                    281,
                    BaseError.GetErrorMessage(9999),
                    ex);
                // After logging, the partial list built before the exception is returned rather
                // than an empty string.
                return strMethods;
            }
            //----------------------------------------------------------

            return strMethods;
        }
    }
    #endregion
}
