using System;
using System.Data;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

using Bratadex.Utils;

using Bratadex.File.Handler;

namespace Bratadex.File
{
    using Debug = System.Diagnostics.Debug;
    /// <summary>
    /// 이진 파일 관련 클래스
    /// </summary>
    [Serializable]
    public partial class BinaryFile : IDisposable
    {
        #region 멤버 함수 - 상수

        /// <summary>
        /// 바이너리 데이터[*.Dat] 파일 확장자
        /// </summary>
        public static string DatExt
        {
            get { return "dat"; }
        }

        /// <summary>
        /// 바이너리 데이터[*.Tmp] 파일 확장자
        /// </summary>
        public static string TmpExt
        {
            get { return "tmp"; }
        }

        /// <summary>
        /// 바이너리 데이터[*.Old] 파일 확장자
        /// </summary>
        public static string OldExt
        {
            get { return "old"; }
        }

        #endregion

        #region 멤버 함수 - public

        /// <summary>
        /// [스트림읽기]Byte를 읽는다.(TPIL 연동기준)
        /// </summary>
        /// <param name="sr">System.IO.StreamReader 개체</param>
        /// <param name="bytValue">파일에서 읽은 Byte 값</param>
        /// <returns>성공(true), 실패(false)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ReadByte(StreamReader sr, ref byte bytValue)
        {
            if (sr == null)
                return false;

            try
            {
                char[] chrValue = new char[1];

                int nRead = sr.Read(chrValue, 0, 1);
                if (nRead < 1)
                    return false;

                string strHexString = string.Format("{0:X2}", (int) chrValue[0]);

                if (string.IsNullOrEmpty(strHexString))                
                    return false;

                bytValue = Convert.ToByte(strHexString, 16);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
                BaseLog.WriteErrorLogWithException("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::ReadByte", 417, BaseError.GetErrorMessage(9999), ex);
	            return false;
            }

            return true;
        }

        /// <summary>
        /// [내부저장소읽기]Byte를 읽는다.
        /// </summary>
        /// <param name="fs">System.IO.FileStream 개체</param>
        /// <param name="bytValue">파일에서 읽은 Byte 값</param>
        /// <returns>성공(true), 실패(false)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ReadByte(FileStream fs, ref byte bytValue)
        {
            if (fs == null)
                return false;

            try
            {
                byte[] bytValue2 = new byte[1];

                int nRead = fs.Read(bytValue2, 0, 1);
                if (nRead < 1)
                    return false;

                string strHexString = String.Format("{0:X2}", (int) bytValue2[0]);

                if (string.IsNullOrEmpty(strHexString))
                    return false;

                bytValue = Convert.ToByte(strHexString, 16);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
                BaseLog.WriteFileErrorLogWithException("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::ReadByte", 74, BaseError.GetErrorMessage(9999), ex, fs.Name);
                return false;
            }

            return true;
        }

        /// <summary>
        /// [스트림저장]Byte를 파일에 저장한다.(TPIL 연동기준)
        /// </summary>
        /// <param name="sw">System.IO.StreamWriter 개체</param>
        /// <param name="bytValue">파일에 저장할 Byte 값</param>
        /// <returns>성공(true), 실패(false)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool WriteByte(StreamWriter sw, byte bytValue)
        {
            if (sw == null)                
                return false;

            try
            {
                sw.Write((char) bytValue);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
                BaseLog.WriteErrorLogWithException("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::WriteByte", 443, BaseError.GetErrorMessage(9999), ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// [내부저장소저장]Byte를 파일에 저장한다.
        /// </summary>
        /// <param name="fs">System.IO.FileStream 개체</param>
        /// <param name="bytValue">파일에 저장할 Byte 값</param>
        /// <returns>성공(true), 실패(false)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool WriteByte(FileStream fs, byte bytValue)
        {
            if (fs == null)
                return false;

            try
            {
                fs.WriteByte(bytValue);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
                BaseLog.WriteFileErrorLogWithException("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::WriteByte", 99, BaseError.GetErrorMessage(9999), ex, fs.Name);
                return false;
            }

            return true;
        }

        /// <summary>
        /// [스트림읽기]Int(4 Byte)를 읽는다.(TPIL 연동기준)
        /// </summary>
        /// <param name="sr">System.IO.StreamReader 개체</param>
        /// <param name="nValue">파일에서 읽은 int 값</param>
        /// <returns>성공(true), 실패(false)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ReadInt32(StreamReader sr, ref int nValue)
        {
            if (sr == null)
                return false;

            try
            {                
                char[] chrValue = new char[4];

                int nRead = sr.Read(chrValue, 0, 4);
                if (nRead < 4)
                    return false;

                string strHexString = String.Format("{0:X2}{1:X2}{2:X2}{3:X2}", (int) chrValue[0], (int) chrValue[1], (int) chrValue[2], (int) chrValue[3]);

                if (string.IsNullOrEmpty(strHexString))
                    return false;

                nValue = Convert.ToInt32(strHexString, 16);                
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
                BaseLog.WriteErrorLogWithException("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::ReadInt32", 475, BaseError.GetErrorMessage(9999), ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// [내부저장소읽기]Int(4 Byte)를 읽는다.
        /// </summary>
        /// <param name="fs">System.IO.FileStream 개체</param>
        /// <param name="nValue">파일에서 읽은 int 값</param>
        /// <returns>성공(true), 실패(false)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ReadInt32(FileStream fs, ref int nValue)
        {
            if (fs == null)
                return false;

            try
            {
                byte[] bytValue = new byte[4];

                int nRead = fs.Read(bytValue, 0, 4);
                if (nRead < 4)
                    return false;

                string strHexString = String.Format("{0:X2}{1:X2}{2:X2}{3:X2}", (int) bytValue[0], (int) bytValue[1], (int) bytValue[2], (int) bytValue[3]);

                if (string.IsNullOrEmpty(strHexString))
                    return false;

                nValue = Convert.ToInt32(strHexString, 16);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
                BaseLog.WriteFileErrorLogWithException("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::ReadInt32", 131, BaseError.GetErrorMessage(9999), ex, fs.Name);
                return false;
            }

            return true;
        }

        /// <summary>
        /// [스트림저장]Int(4 Byte)를 파일에 저장한다.(TPIL 연동기준)
        /// </summary>
        /// <param name="sw">System.IO.StreamWriter 개체</param>
        /// <param name="nValue">파일에 저장할 int 값</param>
        /// <returns>성공(true), 실패(false)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool WriteInt32(StreamWriter sw, int nValue)
        {
            if (sw == null)
                return false;
            
            try
            {
                int iIndex;

                // 빅 엔디안으로 저장한다
                byte[] bytValue = BitConverter.GetBytes(nValue);
                Array.Reverse(bytValue);

                char[] chrValue = new Char[bytValue.Length];

                for (iIndex = 0; iIndex < bytValue.Length; iIndex++)
                    chrValue[iIndex] = (char) bytValue[iIndex];

                sw.Write(chrValue);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
                BaseLog.WriteErrorLogWithException("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::WriteInt32", 506, BaseError.GetErrorMessage(9999), ex);
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// [내부저장소저장]Int(4 Byte)를 파일에 저장한다.
        /// </summary>
        /// <param name="fs">System.IO.FileStream 개체</param>
        /// <param name="nValue">파일에 저장할 int 값</param>
        /// <returns>성공(true), 실패(false)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool WriteInt32(FileStream fs, int nValue)
        {
            if (fs == null)
                return false;
            
            try
            {
                // 빅 엔디안으로 저장한다
                byte[] bytValue = BitConverter.GetBytes(nValue);
                Array.Reverse(bytValue);

                fs.Write(bytValue, 0, bytValue.Length);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
                BaseLog.WriteFileErrorLogWithException("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::WriteInt32", 158, BaseError.GetErrorMessage(9999), ex, fs.Name);
                return false;
            }

            return true;
        }

        /// <summary>
        /// [스트림읽기]Long Int(8 Byte)를 읽는다.(TPIL 연동기준)
        /// </summary>
        /// <param name="sr">StreamReader 개체</param>
        /// <param name="nValue">파일에서 읽은 long int 값</param>
        /// <returns>성공(true), 실패(false)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ReadInt64(StreamReader sr, ref long nValue)
        {
            if (sr == null)
                return false;
            
            try
            {                
                char[] chrValue = new char[8];

                int nRead = sr.Read(chrValue, 0, 8);
                if (nRead < 8)
                    return false;

                string strHexString = String.Format("{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}{5:X2}{6:X2}{7:X2}"
                                                        , (int) chrValue[0]
                                                        , (int) chrValue[1]
                                                        , (int) chrValue[2]
                                                        , (int) chrValue[3]
                                                        , (int) chrValue[4]
                                                        , (int) chrValue[5]
                                                        , (int) chrValue[6]
                                                        , (int) chrValue[7]
                                                        );

                if (string.IsNullOrEmpty(strHexString))
                    return false;

                nValue = Convert.ToInt64(strHexString, 16);                
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
                BaseLog.WriteErrorLogWithException("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::ReadInt64", 540, BaseError.GetErrorMessage(9999), ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// [내부저장소읽기]Long Int(8 Byte)를 읽는다.
        /// </summary>
        /// <param name="fs">System.IO.FileStream 개체</param>
        /// <param name="nValue">파일에서 읽은 long int 값</param>
        /// <returns>성공(true), 실패(false)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ReadInt64(FileStream fs, ref long nValue)
        {
            if (fs == null)
                return false;
            
            try
            {
                byte[] bytValue = new byte[8];

                int nRead = fs.Read(bytValue, 0, 8);
                if (nRead < 8)
                    return false;

                string strHexString = String.Format("{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}{5:X2}{6:X2}{7:X2}"
                                                       , (int) bytValue[0]
                                                       , (int) bytValue[1]
                                                       , (int) bytValue[2]
                                                       , (int) bytValue[3]
                                                       , (int) bytValue[4]
                                                       , (int) bytValue[5]
                                                       , (int) bytValue[6]
                                                       , (int) bytValue[7]
                                                        );

                if (string.IsNullOrEmpty(strHexString))
                    return false;
                
                nValue = Convert.ToInt64(strHexString, 16);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
                BaseLog.WriteFileErrorLogWithException("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::ReadInt64", 192, BaseError.GetErrorMessage(9999), ex, fs.Name);
                return false;
            }

            return true;
        }

        /// <summary>
        /// [스트림저장]Long Int(8 Byte)를 파일에 저장한다.(TPIL 연동기준)
        /// </summary>
        /// <param name="sw">System.IO.StreamWriter 개체</param>
        /// <param name="nValue">파일에 저장할 long int 값</param>
        /// <returns>성공(true), 실패(false)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool WriteInt64(StreamWriter sw, long nValue)
        {
            if (sw == null)
                return false;

            try
            {
                int iIndex;

                // 빅 엔디안으로 저장한다
                byte[] bytValue = BitConverter.GetBytes(nValue);
                Array.Reverse(bytValue);

                char[] chrValue = new Char[bytValue.Length];

                for (iIndex = 0; iIndex < bytValue.Length; iIndex++)
                    chrValue[iIndex] = (char) bytValue[iIndex];

                sw.Write(chrValue);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
                BaseLog.WriteErrorLogWithException("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::WriteInt64", 571, BaseError.GetErrorMessage(9999), ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// [내부저장소저장]Long Int(8 Byte)를 파일에 저장한다.
        /// </summary>
        /// <param name="fs">System.IO.FileStream 개체</param>
        /// <param name="nValue">파일에 저장할 long int 값</param>
        /// <returns>성공(true), 실패(false)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool WriteInt64(FileStream fs, long nValue)
        {
            if (fs == null)
                return false;
            
            try
            {
                // 빅 엔디안으로 저장한다
                byte[] bytValue = BitConverter.GetBytes(nValue);
                Array.Reverse(bytValue);

                fs.Write(bytValue, 0, bytValue.Length);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
                BaseLog.WriteFileErrorLogWithException("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::WriteInt64", 219, BaseError.GetErrorMessage(9999), ex, fs.Name);
                return false;
            }

            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ReadString(StreamReader sr, ref string strValue)
        {
            // 1st Length(레코드 문자열 길이)
            int nLength = 0;
            if (ReadInt32(sr, ref nLength) == false)
                return false;

            if (ReadString(sr, nLength, ref strValue) == false)
                return false;

            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ReadString(FileStream fs, ref string strValue)
        {
            // 1st Length(레코드 문자열 길이)
            int nLength = 0;
            if (ReadInt32(fs, ref nLength) == false)
                return false;

            if (ReadString(fs, nLength, ref strValue) == false)
                return false;

            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool WriteString(StreamWriter sw, string strValue)
        {
            int nLength = 0;
            if (string.IsNullOrEmpty(strValue) == false)
                nLength = strValue.Length;

            // 1st Length(레코드 문자열 길이)
            if (WriteInt32(sw, nLength) == false)
                return false;

            if (WriteString(sw, nLength, strValue) == false)
                return false;

            return true;
        }

        /// <summary>
        /// 스트림파일에서 문자열을 기록한다.
        /// (IDL적으로 처리되는 스트림 문자열 처리이다.)       
        /// strValue.Length가 nCount보다 작을 수 있으니 strValue.Length로 기록시 처리됨을 유의해야 한다.
        /// StreamWriter.WriteLine은 CR+LF(Carrage Return + Line Feed)가 추가되니 ★★★유의★★★해서 사용할 것.
        /// </summary>
        /// <param name="sw">StreamWriter 개체</param>
        /// <param name="nCount">문자 길이</param>
        /// <param name="strValue">기록할 문자열</param>
        /// <returns>성공(true), 실패(false)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool WriteString(StreamWriter sw, int nCount, string strValue)
        {
            if (sw == null)
                return false;

            if (nCount <= 0)
                return true;

            if (string.IsNullOrEmpty(strValue))
                return true;
            
            try
            {
                int iIndex;

                char[] strTemp = new char[nCount];

                for (iIndex = 0; iIndex < nCount; iIndex++)
                    strTemp[iIndex] = '\0';

                if (string.IsNullOrEmpty(strValue) == false)
                {
                    int iCompareLength = 0;

                    if (strValue.Length < nCount)
                        iCompareLength = strValue.Length;
                    else
                        iCompareLength = nCount;

                    strValue.CopyTo(0, strTemp, 0, iCompareLength);    // iIndex 0 부터(세그먼트 값)                                       
                }

                sw.Write(strTemp);
            }
            catch (Exception ex)
            {
                BaseLog.WriteErrorLogWithException("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::WriteString", 659, BaseError.GetErrorMessage(9999), ex);
                throw ex;
            }

            return true;
        }

        /// <summary>
        /// 생성자
        /// </summary>
        public BinaryFile()
        {
        }

        /// <summary>
        /// 멤버 변수 초기화
        /// </summary>
        private void InitMemberVariable()
        {
        }

        #region LoadMultiBytes

        /// <summary>
        /// 바이너리 데이터[*.Dat] 파일에서 야진 데이터를 연속으로 읽는다.
        /// </summary>
        /// <param name="strDatMainFilePath">바이너리 데이터[*.Dat] 경로1</param>
        /// <param name="strDatSubFilePath">바이너리 데이터[*.Dat] 경로2</param>
        /// <param name="hFile_OnLoad">바이너리 데이터[*.Dat] 처리 이벤트 핸들러</param>
        /// <param name="nOffset">바이너리 데이터[*.Dat] 경로의 Offset</param>
        /// <param name="nLimit">바이너리 데이터[*.Dat] 경로의 Limit</param>
        /// <param name="nCountOnLoad">이벤트 핸들러의 처리 개수</param>
        /// <param name="nRC">에러 코드</param>
        /// <remarks>
        /// [최대한 성능 향상]
        /// ListView에 기록하거나 고속의 검색 환경을 구축해야 할 때 유용하게 활용된다.
        /// </remarks>
        /// <returns>성공(true), 실패(false)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool LoadMultiBytes(string strDatMainFilePath, string strDatSubFilePath, TwinFile_OnLoadMultiBytes hFile_OnLoad, int nOffset, int nLimit, ref int nCountOnLoad, ref int nRC)
        {
            FileStream fsMain = null;
            FileStream fsSub = null;

            if (string.IsNullOrEmpty(strDatMainFilePath))
                return false;

            if (string.IsNullOrEmpty(strDatSubFilePath))
                return false;

            if (System.IO.File.Exists(strDatMainFilePath) == false)
                return false;

            if (System.IO.File.Exists(strDatSubFilePath) == false)
                return false;

            if (hFile_OnLoad == null)
                return false;

            fsMain = null;
            if (this.BeforeDeserialize(strDatMainFilePath, ref fsMain, ref nRC) == false)
            {
                if (fsMain != null)
                    fsMain.Close();

                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::LoadMultiBytes", 1149, BaseError.GetErrorMessage(nRC), null, "filePath", strDatMainFilePath);
                return false;
            }

            fsSub = null;
            if (this.BeforeDeserialize(strDatSubFilePath, ref fsSub, ref nRC) == false)
            {
                if (fsMain != null)
                    fsMain.Close();

                if (fsSub != null)
                    fsSub.Close();

                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::LoadMultiBytes", 1163, BaseError.GetErrorMessage(nRC), null, "filePath", strDatSubFilePath);
                return false;
            }

            try
            {
                if (hFile_OnLoad(strDatMainFilePath, strDatSubFilePath, fsMain, fsSub, nOffset, nLimit, ref nCountOnLoad, ref nRC) == false)
                {
                    if (fsMain != null)
                        fsMain.Close();

                    if (fsSub != null)
                        fsSub.Close();

                    BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::LoadMultiBytes", 1182, BaseError.GetErrorMessage(nRC), null, "filePath1", strDatMainFilePath, "filePath2", strDatSubFilePath);
                    return false;
                }
            }
            catch (Exception ex)
            {
                if (fsMain != null)
                    fsMain.Close();

                if (fsSub != null)
                    fsSub.Close();

                nRC = 1102;
                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::LoadMultiBytes", 1197, BaseError.GetErrorMessage(1102), null, "filePath1", strDatMainFilePath, "filePath2", strDatSubFilePath);
                Debug.WriteLine(ex);
                return false;
            }

            if (fsMain != null)
                fsMain.Close();

            if (fsSub != null)
                fsSub.Close();

            return true;
        }

        /// <summary>
        /// 바이너리 데이터[*.Dat] 파일에서 야진 데이터를 연속으로 읽는다.
        /// </summary>
        /// <param name="strDatFilePath">바이너리 데이터[*.Dat] 경로</param>
        /// <param name="hFile_OnLoad">바이너리 데이터[*.Dat] 처리 이벤트 핸들러</param>
        /// <param name="nOffset">바이너리 데이터[*.Dat] 경로의 Offset</param>
        /// <param name="nLimit">바이너리 데이터[*.Dat] 경로의 Limit</param>
        /// <param name="nCountOnLoad">이벤트 핸들러의 처리 개수</param>
        /// <param name="nRC">에러 코드</param>
        /// <remarks>
        /// [최대한 성능 향상]
        /// ListView에 기록하거나 고속의 검색 환경을 구축해야 할 때 유용하게 활용된다.
        /// </remarks>
        /// <returns>성공(true), 실패(false)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool LoadMultiBytes(string strDatFilePath, File_OnLoadMultiBytesPart hFile_OnLoad, int nOffset, int nLimit, ref int nCountOnLoad, ref int nRC)
        {
            FileStream fs = null;

            if (string.IsNullOrEmpty(strDatFilePath))
                return false;

            if (System.IO.File.Exists(strDatFilePath) == false)
                return false;

            if (hFile_OnLoad == null)
                return false;

            fs = null;
            if (this.BeforeDeserialize(strDatFilePath, ref fs, ref nRC) == false)
            {
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }

                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::LoadMultiBytes", 795, BaseError.GetErrorMessage(nRC), null, "filePath", strDatFilePath);
                return false;
            }

            try
            {
                if (hFile_OnLoad(strDatFilePath, fs, nOffset, nLimit, ref nCountOnLoad, ref nRC) == false)
                {
                    if (fs != null)
                    {
                        fs.Close();
                        fs = null;
                    }

                    BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::LoadMultiBytes", 807, BaseError.GetErrorMessage(nRC), null, "filePath", strDatFilePath);
                    return false;
                }
            }
            catch (Exception ex)
            {
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }

                Debug.WriteLine(ex);
                nRC = 1102;
                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::LoadMultiBytes", 817, BaseError.GetErrorMessage(1102), null, "filePath", strDatFilePath);
                return false;
            }

            if (fs != null)
                fs.Close();

            return true;
        }

        /// <summary>
        /// 바이너리 데이터[*.Dat] 파일에서 야진 데이터를 연속으로 읽는다.
        /// </summary>
        /// <param name="strDatFilePath">바이너리 데이터[*.Dat] 경로</param>
        /// <param name="hFile_OnLoad">바이너리 데이터[*.Dat] 처리 이벤트 핸들러</param>
        /// <param name="nRC">에러 코드</param>
        /// <remarks>
        /// [최대한 성능 향상]
        /// ListView에 기록하거나 고속의 검색 환경을 구축해야 할 때 유용하게 활용된다.
        /// </remarks>
        /// <returns>성공(true), 실패(false)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool LoadMultiBytes(string strDatFilePath, File_OnLoadMultiBytes hFile_OnLoad, ref int nRC)
        {
            FileStream fs = null;

            if (string.IsNullOrEmpty(strDatFilePath))
                return false;

            if (System.IO.File.Exists(strDatFilePath) == false)
                return false;

            if (hFile_OnLoad == null)
                return false;

            fs = null;
            if (this.BeforeDeserialize(strDatFilePath, ref fs, ref nRC) == false)
            {
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }

                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::LoadMultiBytes", 723, BaseError.GetErrorMessage(nRC), null, "filePath", strDatFilePath);
                return false;
            }

            try
            {
                if (hFile_OnLoad(strDatFilePath, fs, ref nRC) == false)
                {
                    if (fs != null)
                    {
                        fs.Close();
                        fs = null;
                    }

                    BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::LoadMultiBytes", 735, BaseError.GetErrorMessage(nRC), null, "filePath", strDatFilePath);
                    return false;
                }
            }
            catch (Exception ex)
            {
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }

                Debug.WriteLine(ex);
                nRC = 1102;
                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::LoadMultiBytes", 745, BaseError.GetErrorMessage(1102), null, "filePath", strDatFilePath);
                return false;
            }

            if (fs != null)
                fs.Close();

            return true;
        }

        /// <summary>
        /// 바이너리 데이터[*.Dat] 파일에서 야진 데이터를 저장한다.
        /// </summary>
        /// <param name="strDatMainFilePath">바이너리 데이터[*.Dat] 경로1</param>
        /// <param name="strDatSubFilePath">바이너리 데이터[*.Dat] 경로2</param>
        /// <param name="hFile_OnSave">이벤트 핸들러</param>
        /// <param name="nRC">에러 코드</param>
        /// <returns>성공(true), 실패(false)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool SaveMultiBytes(string strDatMainFilePath, string strDatSubFilePath, TwinFile_OnSaveMultiBytes hFile_OnSave, ref int nRC)
        {
            FileStream fsMain = null;
            FileStream fsSub = null;

            if (string.IsNullOrEmpty(strDatMainFilePath))
                return false;

            if (string.IsNullOrEmpty(strDatSubFilePath))
                return false;

            if (hFile_OnSave == null)
                return false;

            string strTmpMainFilePath = null;
            string strOldMainFilePath = null;
            fsMain = null;
            strTmpMainFilePath = string.Empty;
            strOldMainFilePath = string.Empty;
            if (this.BeforeSerialize(strDatMainFilePath, ref strTmpMainFilePath, ref strOldMainFilePath, ref fsMain, ref nRC) == false)
            {
                if (fsMain != null)
                    fsMain.Close();

                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::SaveMultiBytes", 1252, BaseError.GetErrorMessage(nRC), null, "filePath", strDatMainFilePath);
                return false;
            }

            string strTmpSubFilePath = null;
            string strOldSubFilePath = null;
            fsSub = null;
            strTmpSubFilePath = string.Empty;
            strOldSubFilePath = string.Empty;
            if (this.BeforeSerialize(strDatSubFilePath, ref strTmpSubFilePath, ref strOldSubFilePath, ref fsSub, ref nRC) == false)
            {
                if (fsMain != null)
                    fsMain.Close();

                if (fsSub != null)
                    fsSub.Close();

                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::SaveMultiBytes", 1273, BaseError.GetErrorMessage(nRC), null, "filePath", strDatSubFilePath);
                return false;
            }

            try
            {
                if (hFile_OnSave(strDatMainFilePath, strDatSubFilePath, fsMain, fsSub, ref nRC) == false)
                {
                    if (fsMain != null)
                        fsMain.Close();

                    if (fsSub != null)
                        fsSub.Close();

                    BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::SaveMultiBytes", 1291, BaseError.GetErrorMessage(nRC), null, "filePath1", strDatMainFilePath, "filePath2", strDatSubFilePath);
                    return false;
                }
            }
            catch (Exception ex)
            {
                if (fsMain != null)
                    fsMain.Close();

                if (fsSub != null)
                    fsSub.Close();

                nRC = 1103;
                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::SaveMultiBytes", 1306, BaseError.GetErrorMessage(1103), null, "filePath1", strDatMainFilePath, "filePath2", strDatSubFilePath);
                Debug.WriteLine(ex);
                return false;
            }

            if (fsMain != null)
                fsMain.Close();

            if (fsSub != null)
                fsSub.Close();

            if (this.AfterSerialize(strDatMainFilePath, strTmpMainFilePath, strOldMainFilePath, ref nRC) == false)
            {
                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::SaveMultiBytes", 1327, BaseError.GetErrorMessage(nRC), null, "filePath", strDatMainFilePath);
                return false;
            }

            if (this.AfterSerialize(strDatSubFilePath, strTmpSubFilePath, strOldSubFilePath, ref nRC) == false)
            {
                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::SaveMultiBytes", 1338, BaseError.GetErrorMessage(nRC), null, "filePath", strDatSubFilePath);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 바이너리 데이터[*.Dat] 파일에서 야진 데이터를 저장한다.
        /// </summary>
        /// <param name="strDatFilePath">바이너리 데이터[*.Dat] 경로</param>
        /// <param name="hFile_OnSave">이벤트 핸들러</param>
        /// <param name="nRC">에러 코드</param>
        /// <returns>성공(true), 실패(false)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool SaveMultiBytes(string strDatFilePath, File_OnSaveMultiBytes hFile_OnSave, ref int nRC)
        {
            FileStream fs = null;

            if (string.IsNullOrEmpty(strDatFilePath))
                return false;

            if (hFile_OnSave == null)
                return false;

            string strTmpFilePath = null;
            string strOldFilePath = null;
            fs = null;
            strTmpFilePath = string.Empty;
            strOldFilePath = string.Empty;
            if (this.BeforeSerialize(strDatFilePath, ref strTmpFilePath, ref strOldFilePath, ref fs, ref nRC) == false)
            {
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }

                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::SaveMultiBytes", 862, BaseError.GetErrorMessage(nRC), null, "filePath", strDatFilePath);
                return false;
            }

            try
            {
                if (hFile_OnSave(strDatFilePath, fs, ref nRC) == false)
                {
                    if (fs != null)
                    {
                        fs.Close();
                        fs = null;
                    }

                    BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::SaveMultiBytes", 874, BaseError.GetErrorMessage(nRC), null, "filePath", strDatFilePath);
                    return false;
                }
            }
            catch (Exception ex)
            {
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }

                nRC = 1103;
                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::SaveMultiBytes", 883, BaseError.GetErrorMessage(1103), null, "filePath", strDatFilePath);
                Debug.WriteLine(ex);
                return false;
            }

            if (fs != null)
            {
                fs.Close();
                fs = null;
            }

            if (this.AfterSerialize(strDatFilePath, strTmpFilePath, strOldFilePath, ref nRC) == false)
            {
                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::SaveMultiBytes", 898, BaseError.GetErrorMessage(nRC), null, "filePath", strDatFilePath);
                return false;
            }

            return true;
        }
        #endregion

        #region LoadUnicode

        /// <summary>
        /// 바이너리 데이터[*.Dat] 파일에서 야진 데이터를 연속으로 읽는다.
        /// </summary>
        /// <param name="strDatMainFilePath">바이너리 데이터[*.Dat] 경로1</param>
        /// <param name="strDatSubFilePath">바이너리 데이터[*.Dat] 경로2</param>
        /// <param name="hFile_OnLoad">바이너리 데이터[*.Dat] 처리 이벤트 핸들러</param>
        /// <param name="nOffset">바이너리 데이터[*.Dat] 경로의 Offset</param>
        /// <param name="nLimit">바이너리 데이터[*.Dat] 경로의 Limit</param>
        /// <param name="nCountOnLoad">이벤트 핸들러의 처리 개수</param>
        /// <param name="nRC">에러 코드</param>
        /// <remarks>
        /// [최대한 성능 향상]
        /// ListView에 기록하거나 고속의 검색 환경을 구축해야 할 때 유용하게 활용된다.
        /// </remarks>
        /// <returns>성공(true), 실패(false)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool LoadUnicode(string strDatMainFilePath, string strDatSubFilePath, TwinFile_OnLoadUnicode hFile_OnLoad, int nOffset, int nLimit, ref int nCountOnLoad, ref int nRC)
        {
            StreamReader srMain = null;
            StreamReader srSub = null;

            if (string.IsNullOrEmpty(strDatMainFilePath))
                return false;

            if (string.IsNullOrEmpty(strDatSubFilePath))
                return false;

            if (System.IO.File.Exists(strDatMainFilePath) == false)
                return false;

            if (System.IO.File.Exists(strDatSubFilePath) == false)
                return false;

            if (hFile_OnLoad == null)
                return false;

            srMain = null;
            if (this.BeforeDeserialize(strDatMainFilePath, ref srMain, ref nRC) == false)
            {
                if (srMain != null)
                    srMain.Close();

                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::LoadUnicode", 1384, BaseError.GetErrorMessage(nRC), null, "filePath", strDatMainFilePath);
                return false;
            }

            srSub = null;
            if (this.BeforeDeserialize(strDatSubFilePath, ref srSub, ref nRC) == false)
            {
                if (srMain != null)
                    srMain.Close();

                if (srSub != null)
                    srSub.Close();

                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::LoadUnicode", 1398, BaseError.GetErrorMessage(nRC), null, "filePath", strDatSubFilePath);
                return false;
            }

            try
            {
                if (hFile_OnLoad(strDatMainFilePath, strDatSubFilePath, srMain, srSub, nOffset, nLimit, ref nCountOnLoad, ref nRC) == false)
                {
                    if (srMain != null)
                        srMain.Close();

                    if (srSub != null)
                        srSub.Close();

                    BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::LoadUnicode", 1417, BaseError.GetErrorMessage(nRC), null, "filePath1", strDatMainFilePath, "filePath2", strDatSubFilePath);
                    return false;
                }
            }
            catch (Exception ex)
            {
                if (srMain != null)
                    srMain.Close();

                if (srSub != null)
                    srSub.Close();

                nRC = 1102;
                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::LoadUnicode", 1432, BaseError.GetErrorMessage(1102), null, "filePath1", strDatMainFilePath, "filePath2", strDatSubFilePath);
                Debug.WriteLine(ex);
                return false;
            }

            if (srMain != null)
                srMain.Close();

            if (srSub != null)
                srSub.Close();

            return true;
        }

        /// <summary>
        /// 바이너리 데이터[*.Dat] 파일에서 야진 데이터를 연속으로 읽는다.
        /// </summary>
        /// <param name="strDatFilePath">바이너리 데이터[*.Dat] 경로</param>
        /// <param name="hFile_OnLoad">바이너리 데이터[*.Dat] 처리 이벤트 핸들러</param>
        /// <param name="nOffset">바이너리 데이터[*.Dat] 경로의 Offset</param>
        /// <param name="nLimit">바이너리 데이터[*.Dat] 경로의 Limit</param>
        /// <param name="nCountOnLoad">이벤트 핸들러의 처리 개수</param>
        /// <param name="nRC">에러 코드</param>
        /// <remarks>
        /// [최대한 성능 향상]
        /// ListView에 기록하거나 고속의 검색 환경을 구축해야 할 때 유용하게 활용된다.
        /// </remarks>
        /// <returns>성공(true), 실패(false)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool LoadUnicode(string strDatFilePath, File_OnLoadUnicodePart hFile_OnLoad, int nOffset, int nLimit, ref int nCountOnLoad, ref int nRC)
        {
            StreamReader sr = null;

            if (string.IsNullOrEmpty(strDatFilePath))
                return false;

            if (System.IO.File.Exists(strDatFilePath) == false)
                return false;

            if (hFile_OnLoad == null)
                return false;

            sr = null;
            if (this.BeforeDeserialize(strDatFilePath, ref sr, ref nRC) == false)
            {
                if (sr != null)
                    sr.Close();

                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::LoadUnicode", 1002, BaseError.GetErrorMessage(nRC), null, "filePath", strDatFilePath);
                return false;
            }

            try
            {
                if (hFile_OnLoad(strDatFilePath, sr, nOffset, nLimit, ref nCountOnLoad, ref nRC) == false)
                {
                    if (sr != null)
                        sr.Close();

                    BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::LoadUnicode", 1013, BaseError.GetErrorMessage(nRC), null, "filePath", strDatFilePath);
                    return false;
                }
            }
            catch (Exception ex)
            {
                if (sr != null)
                    sr.Close();

                nRC = 1102;
                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::LoadUnicode", 1021, BaseError.GetErrorMessage(1102), null, "filePath", strDatFilePath);
                Debug.WriteLine(ex);
                return false;
            }

            if (sr != null)
                sr.Close();

            return true;
        }

        /// <summary>
        /// 바이너리 데이터[*.Dat] 파일에서 야진 데이터를 연속으로 읽는다.
        /// </summary>
        /// <param name="strDatFilePath">바이너리 데이터[*.Dat] 경로</param>
        /// <param name="hFile_OnLoad">바이너리 데이터[*.Dat] 처리 이벤트 핸들러</param>
        /// <param name="nRC">에러 코드</param>
        /// <remarks>
        /// [최대한 성능 향상]
        /// ListView에 기록하거나 고속의 검색 환경을 구축해야 할 때 유용하게 활용된다.
        /// </remarks>
        /// <returns>성공(true), 실패(false)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool LoadUnicode(string strDatFilePath, File_OnLoadUnicode hFile_OnLoad, ref int nRC)
        {
            StreamReader sr = null;

            if (string.IsNullOrEmpty(strDatFilePath))
                return false;

            if (System.IO.File.Exists(strDatFilePath) == false)
                return false;

            if (hFile_OnLoad == null)
                return false;

            sr = null;
            if (this.BeforeDeserialize(strDatFilePath, ref sr, ref nRC) == false)
            {
                if (sr != null)
                    sr.Close();

                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::LoadUnicode", 934, BaseError.GetErrorMessage(nRC), null, "filePath", strDatFilePath);
                return false;
            }

            try
            {
                if (hFile_OnLoad(strDatFilePath, sr, ref nRC) == false)
                {
                    if (sr != null)
                        sr.Close();

                    BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::LoadUnicode", 945, BaseError.GetErrorMessage(nRC), null, "filePath", strDatFilePath);
                    return false;
                }
            }
            catch (Exception ex)
            {
                if (sr != null)
                    sr.Close();

                nRC = 1102;
                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::LoadUnicode", 953, BaseError.GetErrorMessage(1102), null, "filePath", strDatFilePath);
                Debug.WriteLine(ex);
                return false;
            }

            if (sr != null)
                sr.Close();

            return true;
        }

        /// <summary>
        /// 바이너리 데이터[*.Dat] 파일에서 야진 데이터를 저장한다.
        /// </summary>
        /// <param name="strDatMainFilePath">바이너리 데이터[*.Dat] 경로1</param>
        /// <param name="strDatSubFilePath">바이너리 데이터[*.Dat] 경로2</param>
        /// <param name="hFile_OnSave">이벤트 핸들러</param>
        /// <param name="nRC">에러 코드</param>
        /// <returns>성공(true), 실패(false)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool SaveUnicode(string strDatMainFilePath, string strDatSubFilePath, TwinFile_OnSaveUnicode hFile_OnSave, ref int nRC)
        {
            StreamWriter swMain = null;
            StreamWriter swSub = null;

            if (string.IsNullOrEmpty(strDatMainFilePath))
                return false;

            if (string.IsNullOrEmpty(strDatSubFilePath))
                return false;

            if (hFile_OnSave == null)
                return false;

            string strTmpMainFilePath = null;
            string strOldMainFilePath = null;
            swMain = null;
            strTmpMainFilePath = string.Empty;
            strOldMainFilePath = string.Empty;
            if (this.BeforeSerialize(strDatMainFilePath, ref strTmpMainFilePath, ref strOldMainFilePath, ref swMain, ref nRC) == false)
            {
                if (swMain != null)
                    swMain.Close();

                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::SaveUnicode", 1487, BaseError.GetErrorMessage(nRC), null, "filePath", strDatMainFilePath);
                return false;
            }

            string strTmpSubFilePath = null;
            string strOldSubFilePath = null;
            swSub = null;
            strTmpSubFilePath = string.Empty;
            strOldSubFilePath = string.Empty;
            if (this.BeforeSerialize(strDatSubFilePath, ref strTmpSubFilePath, ref strOldSubFilePath, ref swSub, ref nRC) == false)
            {
                if (swMain != null)
                    swMain.Close();

                if (swSub != null)
                    swSub.Close();

                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::SaveUnicode", 1508, BaseError.GetErrorMessage(nRC), null, "filePath", strDatSubFilePath);
                return false;
            }

            try
            {
                if (hFile_OnSave(strDatMainFilePath, strDatSubFilePath, swMain, swSub, ref nRC) == false)
                {
                    if (swMain != null)
                        swMain.Close();

                    if (swSub != null)
                        swSub.Close();

                    BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::SaveUnicode", 1526, BaseError.GetErrorMessage(nRC), null, "filePath1", strDatMainFilePath, "filePath2", strDatSubFilePath);
                    return false;
                }
            }
            catch (Exception ex)
            {
                if (swMain != null)
                    swMain.Close();

                if (swSub != null)
                    swSub.Close();

                nRC = 1103;
                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::SaveUnicode", 1541, BaseError.GetErrorMessage(1103), null, "filePath1", strDatMainFilePath, "filePath2", strDatSubFilePath);
                Debug.WriteLine(ex);
                return false;
            }

            if (swMain != null)
                swMain.Close();

            if (swSub != null)
                swSub.Close();

            if (this.AfterSerialize(strDatMainFilePath, strTmpMainFilePath, strOldMainFilePath, ref nRC) == false)
            {
                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::SaveUnicode", 1562, BaseError.GetErrorMessage(nRC), null, "filePath", strDatMainFilePath);
                return false;
            }

            if (this.AfterSerialize(strDatSubFilePath, strTmpSubFilePath, strOldSubFilePath, ref nRC) == false)
            {
                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::SaveUnicode", 1573, BaseError.GetErrorMessage(nRC), null, "filePath", strDatSubFilePath);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 바이너리 데이터[*.Dat] 파일에서 야진 데이터를 저장한다.
        /// </summary>
        /// <param name="strDatFilePath">바이너리 데이터[*.Dat] 경로</param>
        /// <param name="hFile_OnSave">이벤트 핸들러</param>
        /// <param name="nRC">에러 코드</param>
        /// <returns>성공(true), 실패(false)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool SaveUnicode(string strDatFilePath, File_OnSaveUnicode hFile_OnSave, ref int nRC)
        {
            StreamWriter sw = null;

            if (string.IsNullOrEmpty(strDatFilePath))
                return false;

            if (hFile_OnSave == null)
                return false;

            string strTmpFilePath = null;
            string strOldFilePath = null;
            sw = null;
            strTmpFilePath = string.Empty;
            strOldFilePath = string.Empty;
            if (this.BeforeSerialize(strDatFilePath, ref strTmpFilePath, ref strOldFilePath, ref sw, ref nRC) == false)
            {
                if (sw != null)
                    sw.Close();

                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::SaveUnicode", 1065, BaseError.GetErrorMessage(nRC), null, "filePath", strDatFilePath);
                return false;
            }

            try
            {
                if (hFile_OnSave(strDatFilePath, sw, ref nRC) == false)
                {
                    if (sw != null)
                        sw.Close();

                    BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::SaveUnicode", 1076, BaseError.GetErrorMessage(nRC), null, "filePath", strDatFilePath);
                    return false;
                }
            }
            catch (Exception ex)
            {
                if (sw != null)
                    sw.Close();

                nRC = 1103;
                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::SaveUnicode", 1084, BaseError.GetErrorMessage(1103), null, "filePath", strDatFilePath);
                Debug.WriteLine(ex);
                return false;
            }

            if (sw != null)
                sw.Close();

            if (this.AfterSerialize(strDatFilePath, strTmpFilePath, strOldFilePath, ref nRC) == false)
            {
                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::SaveUnicode", 1098, BaseError.GetErrorMessage(nRC), null, "filePath", strDatFilePath);
                return false;
            }

            return true;
        }
        #endregion
        #endregion

        #region 멤버 함수 - protected

        /// <summary>
        /// 바이너리 데이터[*.Dat] 로딩 전
        /// </summary>
        /// <param name="strDatFilePath">바이너리 데이터[*.Dat] 경로</param>
        /// <param name="sr">StreamReader 개체</param>
        /// <param name="nRC">에러 코드</param>        
        /// <returns>성공(true), 실패(false)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool BeforeDeserialize(string strDatFilePath, ref StreamReader sr, ref int nRC)
        {
            try
            {
                sr = new StreamReader(strDatFilePath, new UnicodeEncoding(false, false));
            }
            catch (Exception ex)
            {
                nRC = 1101;
                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::BeforeDeserialize", 1638, BaseError.GetErrorMessage(1101), null, "filePath", strDatFilePath);
                Debug.WriteLine(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 바이너리 데이터[*.Dat] 로딩 전
        /// </summary>
        /// <param name="strDatFilePath">바이너리 데이터[*.Dat] 경로</param>
        /// <param name="fs">FileStream 개체</param>
        /// <param name="nRC">에러 코드</param>        
        /// <returns>성공(true), 실패(false)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool BeforeDeserialize(string strDatFilePath, ref FileStream fs, ref int nRC)
        {
            nRC = 0;

            try
            {
                fs = new FileStream(strDatFilePath, FileMode.Open, FileAccess.Read);
            }
            catch (Exception ex)
            {
                nRC = 1101;
                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::BeforeDeserialize", 1608, BaseError.GetErrorMessage(1101), null, "filePath", strDatFilePath);
                Debug.WriteLine(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 바이너리 데이터[*.Dat] 저장 전
        /// </summary>
        /// <param name="strDatFilePath">바이너리 데이터[*.Dat] 경로</param>
        /// <param name="strTmpFilePath">바이너리 임시 데이터[*.Dat] 경로</param>
        /// <param name="strOldFilePath">바이너리 잠시 데이터[*.Dat] 경로</param>
        /// <param name="sw">StreamWrtier 개체</param>
        /// <param name="nRC">에러 코드</param>
        /// <returns>성공(true), 실패(false)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool BeforeSerialize(string strDatFilePath, ref string strTmpFilePath, ref string strOldFilePath, ref StreamWriter sw, ref int nRC)
        {
            if (string.IsNullOrEmpty(strDatFilePath))
                return false;

            string strPath = Path.GetDirectoryName(strDatFilePath);
            string strName = Path.GetFileNameWithoutExtension(strDatFilePath);
            string strExt = Path.GetExtension(strDatFilePath);

            // 1) 경로 Import
            string strOldName = strName + "." + OldExt;
            string strTmpName = strName + "." + TmpExt;
            strOldFilePath = Path.Combine(strPath, strOldName);
            strTmpFilePath = Path.Combine(strPath, strTmpName);

            // 2) 디렉토리가 없다면 생성
            if (string.IsNullOrEmpty(strPath) == false && Directory.Exists(strPath) == false)
                Directory.CreateDirectory(strPath);

            // 3) 기존 오래된 파일이 존재하면 삭제(이전 버전 파일의 무결성)
            if (System.IO.File.Exists(strOldFilePath) == true)
            {
                if (Bratadex.Api.Path.DeleteFile(strOldFilePath) == false)
                {
                    nRC = 1104;
                    BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::BeforeSerialize", 1782, BaseError.GetErrorMessage(1104), null, "filePath", strOldFilePath);
                    return false;
                }
            }

            // 4) 현재 파일이 존재하면 지금 파일로 예전 파일을 만든다.
            if (System.IO.File.Exists(strDatFilePath) == true)
            {
                if (Bratadex.Api.Path.CopyFile(strDatFilePath, strOldFilePath) == false)
                {
                    nRC = 1105;
                    BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::BeforeSerialize", 1796, BaseError.GetErrorMessage(1105), null, "srcFilePath", strDatFilePath, "dstFilePath", strOldFilePath);
                    return false;
                }
            }

            // 5) 기존 임시 파일이 존재하면 삭제
            if (System.IO.File.Exists(strTmpFilePath) == true)
            {
                if (Bratadex.Api.Path.DeleteFile(strTmpFilePath) == false)
                {
                    nRC = 1104;
                    BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::BeforeSerialize", 1806, BaseError.GetErrorMessage(1104), null, "filePath", strTmpFilePath);
                    return false;
                }
            }

            // 6) 임시파일을 생성한다.
            try
            {
                sw = new StreamWriter(strTmpFilePath, false, new UnicodeEncoding(false, false));
            }
            catch (Exception ex)
            {
                nRC = 1101;
                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::BeforeSerialize", 1820, BaseError.GetErrorMessage(1101), null, "filePath", strTmpFilePath);
                Debug.WriteLine(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 바이너리 데이터[*.Dat] 저장 전
        /// </summary>
        /// <param name="strDatFilePath">바이너리 데이터[*.Dat] 경로</param>
        /// <param name="strTmpFilePath">바이너리 임시 데이터[*.Dat] 경로</param>
        /// <param name="strOldFilePath">바이너리 잠시 데이터[*.Dat] 경로</param>
        /// <param name="fs">FileStream 개체</param>
        /// <param name="nRC">에러 코드</param>
        /// <returns>성공(true), 실패(false)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool BeforeSerialize(string strDatFilePath, ref string strTmpFilePath, ref string strOldFilePath, ref FileStream fs, ref int nRC)
        {
            if (string.IsNullOrEmpty(strDatFilePath))
                return false;

            string strPath = Path.GetDirectoryName(strDatFilePath);
            string strName = Path.GetFileNameWithoutExtension(strDatFilePath);
            string strExt = Path.GetExtension(strDatFilePath);

            // 1) 경로 Import
            string strOldName = strName + "." + OldExt;
            string strTmpName = strName + "." + TmpExt;
            strOldFilePath = Path.Combine(strPath, strOldName);
            strTmpFilePath = Path.Combine(strPath, strTmpName);

            // 2) 디렉토리가 없다면 생성
            if (string.IsNullOrEmpty(strPath) == false && Directory.Exists(strPath) == false)
                Directory.CreateDirectory(strPath);

            // 3) 기존 오래된 파일이 존재하면 삭제(이전 버전 파일의 무결성)
            if (System.IO.File.Exists(strOldFilePath) == true)
            {
                if (Bratadex.Api.Path.DeleteFile(strOldFilePath) == false)
                {
                    nRC = 1104;
                    BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::BeforeSerialize", 1691, BaseError.GetErrorMessage(1104), null, "filePath", strOldFilePath);
                    return false;
                }
            }

            // 4) 현재 파일이 존재하면 지금 파일로 예전 파일을 만든다.
            if (System.IO.File.Exists(strDatFilePath) == true)
            {
                if (Bratadex.Api.Path.CopyFile(strDatFilePath, strOldFilePath) == false)
                {
                    nRC = 1105;
                    BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::BeforeSerialize", 1705, BaseError.GetErrorMessage(1105), null, "srcFilePath", strDatFilePath, "dstFilePath", strOldFilePath);
                    return false;
                }
            }

            // 5) 기존 임시 파일이 존재하면 삭제
            if (System.IO.File.Exists(strTmpFilePath) == true)
            {
                if (Bratadex.Api.Path.DeleteFile(strTmpFilePath) == false)
                {
                    nRC = 1104;
                    BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::BeforeSerialize", 1715, BaseError.GetErrorMessage(1104), null, "filePath", strTmpFilePath);
                    return false;
                }
            }

            // 6) 임시파일을 생성한다.
            try
            {
                fs = new FileStream(strTmpFilePath, FileMode.Create, FileAccess.Write);
            }
            catch (Exception ex)
            {
                nRC = 1101;
                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::BeforeSerialize", 1729, BaseError.GetErrorMessage(1101), null, "filePath", strTmpFilePath);
                Debug.WriteLine(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 바이너리 데이터[*.Dat] 저장 후
        /// </summary>
        /// <param name="strDatFilePath">바이너리 데이터[*.Dat] 경로</param>
        /// <param name="strTmpFilePath">바이너리 데이터[*.Dat] 임시 파일 경로</param>
        /// <param name="strOldFilePath">바이너리 데이터[*.Dat] 예전 파일 경로</param>
        /// <param name="nRC">에러 코드</param>
        /// <returns>성공(true), 실패(false)</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool AfterSerialize(string strDatFilePath, string strTmpFilePath, string strOldFilePath, ref int nRC)
        {
            if (string.IsNullOrEmpty(strDatFilePath))
                return false;

            if (string.IsNullOrEmpty(strTmpFilePath))
                return false;

            if (string.IsNullOrEmpty(strOldFilePath))
                return false;

            // 1) 기존 Dat 파일이 존재하면 삭제
            if (System.IO.File.Exists(strDatFilePath) == true)
            {
                if (Bratadex.Api.Path.DeleteFile(strDatFilePath) == false)
                {
                    nRC = 1104;
                    BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::AfterSerialize", 1857, BaseError.GetErrorMessage(1104), null, "filePath", strDatFilePath);
                    return false;
                }
            }

            if (System.IO.File.Exists(strTmpFilePath) == false)
            {
                nRC = 1106;
                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::AfterSerialize", 1870, BaseError.GetErrorMessage(1106), null, "srcFilePath", strTmpFilePath, "dstFilePath", strDatFilePath);
                return false;
            }

            // 2) 파일 이동
            if (Bratadex.Api.Path.MoveFile(strTmpFilePath, strDatFilePath) == false)
            {
                nRC = 1106;
                BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::AfterSerialize", 1879, BaseError.GetErrorMessage(1106), null, "srcFilePath", strTmpFilePath, "dstFilePath", strDatFilePath);
                return false;
            }

            // 3) 기존 오래된 파일이 존재하면 삭제(이전 버전 파일의 무결성)
            if (System.IO.File.Exists(strOldFilePath) == true)
            {
                if (Bratadex.Api.Path.DeleteFile(strOldFilePath) == false)
                {
                    nRC = 1104;
                    BaseLog2.WriteErrorLog("BratadexBinaryFile.cpp", "Bratadex::File::BinaryFile::AfterSerialize", 1888, BaseError.GetErrorMessage(1104), null, "filePath", strOldFilePath);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Dispose 처리
        /// </summary>
        /// <param name="bDisposing">명시적 호출(true), 명시적 호출 불가(false)</param>
        /// <returns>void</returns>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            if (bDisposing == true)
            {
                // Managed Resource Release Code ...
                InitMemberVariable();
            }
        }
        #endregion

        /////////////////////////////////////////////////////////////////////////////////////////////
        #region annotation : IDisposable 상속 : Dispose 관련
        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// 소비자가 명시적으로 Dispose 메소드를 호출
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
