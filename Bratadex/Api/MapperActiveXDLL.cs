using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Bratadex.Api
{
    /// <summary>
    /// Win32 の文字コード変換と C ランタイム関数をマネージドコードで置き換えたクラスです (Mono でも動作します)。
    /// 変換関数は Win32 と同じサイズの取り決めに従います。長さ -1 は NUL 終端を表し、戻り値は NUL を含みます。
    /// 出力先が null またはサイズ 0 なら必要なサイズを返し、出力先が小さすぎる場合は 0 を返します。
    /// </summary>
    public static unsafe class MapperActiveXDLL
    {
        /// <summary>ANSI コードページ (日本語 Windows の 932、Shift-JIS) です。</summary>
        public const uint CP_ACP = 0;
        public const uint CP_UTF8 = 65001;

        private static Encoding GetEncoding(uint nCodePage)
        {
            // Encoding.Default is UTF-8 under Mono on Linux, so CP_ACP is mapped to 932 explicitly.
            return nCodePage == CP_ACP ? Encoding.GetEncoding(932) : nCodePage == CP_UTF8 ? new UTF8Encoding(false) : Encoding.GetEncoding((int)nCodePage);
        }

        /// <summary>UTF-16 から指定コードページへ変換します。戻り値は出力 (または必要な) バイト数、失敗時は 0 です。</summary>
        public static int WideCharToMultiByte(uint nCodePage, uint dwFlags, char* lpWideCharStr, int cchWideChar, sbyte* lpMultiByteStr, int cbMultiByte, int lpDefaultChar, int lpUsedDefaultChar)
        {
            if (lpWideCharStr == null || cchWideChar == 0 || cbMultiByte < 0) return 0;
            if (cchWideChar < 0) { cchWideChar = 0; while (lpWideCharStr[cchWideChar] != 0) cchWideChar++; cchWideChar++; }
            Encoding enc = GetEncoding(nCodePage);
            int nBytes = enc.GetByteCount(lpWideCharStr, cchWideChar);
            if (lpMultiByteStr == null || cbMultiByte == 0) return nBytes;
            if (cbMultiByte < nBytes) return 0;
            return enc.GetBytes(lpWideCharStr, cchWideChar, (byte*)lpMultiByteStr, cbMultiByte);
        }

        /// <summary>指定コードページから UTF-16 へ変換します。戻り値は出力 (または必要な) 文字数、失敗時は 0 です。</summary>
        public static int MultiByteToWideChar(uint nCodePage, uint dwFlags, sbyte* lpMultiByteStr, int cbMultiByte, char* lpWideCharStr, int cchWideChar)
        {
            if (lpMultiByteStr == null || cbMultiByte == 0 || cchWideChar < 0) return 0;
            if (cbMultiByte < 0) { cbMultiByte = 0; while (lpMultiByteStr[cbMultiByte] != 0) cbMultiByte++; cbMultiByte++; }
            Encoding enc = GetEncoding(nCodePage);
            int nChars = enc.GetCharCount((byte*)lpMultiByteStr, cbMultiByte);
            if (lpWideCharStr == null || cchWideChar == 0) return nChars;
            if (cchWideChar < nChars) return 0;
            return enc.GetChars((byte*)lpMultiByteStr, cbMultiByte, lpWideCharStr, cchWideChar);
        }

        /// <summary>NUL を含めて文字列をコピーします。戻り値は errno (0 = 成功、22 = 引数不正、34 = バッファ不足) です。</summary>
        public static int wcscpy_s(char* strDestination, uint nNumberOfElements, char* strSource)
        {
            if (strDestination == null || nNumberOfElements == 0) return 22;
            if (strSource == null) { strDestination[0] = '\0'; return 22; }
            uint n = 0;
            while (strSource[n] != 0) n++;
            if (n + 1 > nNumberOfElements) { strDestination[0] = '\0'; return 34; }
            for (uint i = 0; i <= n; i++) strDestination[i] = strSource[i];
            return 0;
        }

        public static void* malloc(uint nSize)
        {
            return (void*)Marshal.AllocHGlobal((int)nSize);
        }

        public static void free(void* p)
        {
            Marshal.FreeHGlobal((IntPtr)p);
        }

        [ThreadStatic]
        private static IntPtr m_pMD5Buffer;

        /// <summary>
        /// NUL 終端の ANSI 文字列の MD5 を、小文字 16 進 32 桁の NUL 終端文字列で返します。
        /// 戻り値はスレッドごとの内部バッファで、次の呼び出しで上書きされます (解放不要)。
        /// </summary>
        public static sbyte* MD5String(sbyte* szSource)
        {
            int n = 0;
            while (szSource[n] != 0) n++;
            byte[] arrSource = new byte[n];
            Marshal.Copy((IntPtr)szSource, arrSource, 0, n);
            byte[] arrHash;
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create()) arrHash = md5.ComputeHash(arrSource);
            if (m_pMD5Buffer == IntPtr.Zero) m_pMD5Buffer = Marshal.AllocHGlobal(33);
            byte[] arrHex = Encoding.ASCII.GetBytes(BitConverter.ToString(arrHash).Replace("-", "").ToLowerInvariant() + "\0");
            Marshal.Copy(arrHex, 0, m_pMD5Buffer, arrHex.Length);
            return (sbyte*)m_pMD5Buffer;
        }
    }
}
