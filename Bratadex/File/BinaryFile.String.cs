using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

using Bratadex.Utils;

namespace Bratadex.File
{
    using Debug = System.Diagnostics.Debug;

    public partial class BinaryFile
    {
        /// <summary>
        /// 이전 형식[*.Dat] 파일의 문자열 인코딩 (Shift-JIS, 코드 페이지 932)
        /// </summary>
        private static Encoding MultiBytesEncoding
        {
            get { return Encoding.GetEncoding(932); }
        }

        /// <summary>
        /// [스트림읽기]문자열을 nLength 문자만큼 읽는다.
        /// </summary>
        /// <param name="sr">System.IO.StreamReader 개체</param>
        /// <param name="nLength">문자 길이</param>
        /// <param name="strValue">파일에서 읽은 문자열</param>
        /// <returns>성공(true), 실패(false: 파일 끝에 도달한 경우 포함)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ReadString(StreamReader sr, int nLength, ref string strValue)
        {
            if (sr == null)
                return false;

            if (nLength <= 0)
            {
                strValue = string.Empty;
                return true;
            }

            try
            {
                char[] chrValue = new char[nLength];
                int nRead = 0;
                while (nRead < nLength)
                {
                    int n = sr.Read(chrValue, nRead, nLength - nRead);
                    if (n <= 0)
                        return false;
                    nRead += n;
                }
                strValue = new string(chrValue);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
                BaseLog.WriteErrorLogWithException("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::ReadString", 593, BaseError.GetErrorMessage(9999), ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// [내부저장소읽기]문자열을 nLength 바이트만큼 읽어 Shift-JIS로 디코딩한다.
        /// </summary>
        /// <param name="fs">System.IO.FileStream 개체</param>
        /// <param name="nLength">바이트 길이</param>
        /// <param name="strValue">파일에서 읽은 문자열</param>
        /// <returns>성공(true), 실패(false: 파일 끝에 도달한 경우 포함)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ReadString(FileStream fs, int nLength, ref string strValue)
        {
            if (fs == null)
                return false;

            if (nLength <= 0)
            {
                strValue = string.Empty;
                return true;
            }

            try
            {
                byte[] bytValue = new byte[nLength];
                int nRead = 0;
                while (nRead < nLength)
                {
                    int n = fs.Read(bytValue, nRead, nLength - nRead);
                    if (n <= 0)
                        return false;
                    nRead += n;
                }
                strValue = MultiBytesEncoding.GetString(bytValue);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
                BaseLog.WriteFileErrorLogWithException("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::ReadString", 152, BaseError.GetErrorMessage(9999), ex, fs.Name);
                return false;
            }

            return true;
        }

        /// <summary>
        /// [내부저장소저장]문자열을 Shift-JIS 바이트 길이(Int32)와 함께 기록한다.
        /// </summary>
        /// <param name="fs">System.IO.FileStream 개체</param>
        /// <param name="strValue">기록할 문자열</param>
        /// <returns>성공(true), 실패(false)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool WriteString(FileStream fs, string strValue)
        {
            int nLength = 0;
            if (string.IsNullOrEmpty(strValue) == false)
                nLength = MultiBytesEncoding.GetByteCount(strValue);

            // 1st Length(레코드 문자열 바이트 길이)
            if (WriteInt32(fs, nLength) == false)
                return false;

            if (WriteString(fs, nLength, strValue) == false)
                return false;

            return true;
        }

        /// <summary>
        /// [내부저장소저장]문자열을 Shift-JIS로 인코딩해 정확히 nCount 바이트로 기록한다.
        /// 인코딩 결과가 nCount보다 짧으면 0x00으로 채우고, 길면 잘라서 기록한다.
        /// </summary>
        /// <param name="fs">System.IO.FileStream 개체</param>
        /// <param name="nCount">바이트 길이</param>
        /// <param name="strValue">기록할 문자열</param>
        /// <returns>성공(true), 실패(false)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool WriteString(FileStream fs, int nCount, string strValue)
        {
            if (fs == null)
                return false;

            if (nCount <= 0)
                return true;

            try
            {
                byte[] bytTemp = new byte[nCount];
                if (string.IsNullOrEmpty(strValue) == false)
                {
                    byte[] bytValue = MultiBytesEncoding.GetBytes(strValue);
                    Array.Copy(bytValue, bytTemp, Math.Min(bytValue.Length, nCount));
                }
                fs.Write(bytTemp, 0, nCount);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
                BaseLog.WriteFileErrorLogWithException("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::WriteString", 180, BaseError.GetErrorMessage(9999), ex, fs.Name);
                return false;
            }

            return true;
        }
    }
}
