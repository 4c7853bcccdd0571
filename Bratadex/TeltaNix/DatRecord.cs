/*
 * Reads and writes one record field at a time, so HistoryData and BackupTimingDateTime can express
 * a record as a plain sequence of calls. Each method chooses between BinaryFile's FileStream
 * overload and its StreamReader or StreamWriter overload by testing only fs. The reader or writer
 * argument is therefore ignored whenever fs is set. Bool and char travel as a single byte through
 * ReadByte and WriteByte, while integers and strings go straight to BinaryFile. Every successful
 * read raises the data object's DataLoading event once, while failed reads and all writes raise
 * none.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Bratadex.File;

namespace Bratadex.TeltaNix
{
    /// <summary>
    /// 레코드 1필드 단위 읽기/쓰기 (이력 레코드와 리스트 공용)
    /// fs가 null이 아니면 이전 형식(FileStream), null이면 현재 형식(StreamReader/StreamWriter)을 사용한다.
    /// 읽기에 성공할 때마다 data의 DataLoading 이벤트를 발생시킨다.
    /// </summary>
    internal static class DatRecord
    {
        /// <summary>
        /// 로딩 이벤트 발생 (읽은 스트림 기준)
        /// </summary>
        public static void Raise(VelrinixData data, string strFilePath, FileStream fs, StreamReader sr)
        {
            // Uses the same fs test as the reads, so a handler receives the FileStream in one
            // format and the StreamReader in the other.
            if (fs != null)
                data.RaiseDataLoading(strFilePath, fs);
            else
                data.RaiseDataLoading(strFilePath, sr);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ReadByte(VelrinixData data, string strFilePath, FileStream fs, StreamReader sr, ref byte bytValue)
        {
            // The event follows only a successful read. A failed read returns false without
            // raising it.
            if (!(fs != null ? BinaryFile.ReadByte(fs, ref bytValue) : BinaryFile.ReadByte(sr, ref bytValue)))
                return false;
            Raise(data, strFilePath, fs, sr);
            return true;
        }

        /// <summary>
        /// bool: 바이트 '1'(49)만 true
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ReadBool(VelrinixData data, string strFilePath, FileStream fs, StreamReader sr, ref bool bValue)
        {
            byte bytValue = 0;
            if (!ReadByte(data, strFilePath, fs, sr, ref bytValue))
                return false;
            // Example: byte 48 and byte 0 both give false, and byte 49 gives true. Once ReadByte
            // succeeded, no byte value makes this read fail.
            bValue = (bytValue == (byte)49);
            return true;
        }

        /// <summary>
        /// char: 1바이트 코드
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ReadChar(VelrinixData data, string strFilePath, FileStream fs, StreamReader sr, ref char cValue)
        {
            byte bytValue = 0;
            if (!ReadByte(data, strFilePath, fs, sr, ref bytValue))
                return false;
            // The cast maps byte values 0 to 255 onto char codes U+0000 to U+00FF, so the
            // single-character codes of the records arrive as their byte values.
            cValue = (char)bytValue;
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ReadInt32(VelrinixData data, string strFilePath, FileStream fs, StreamReader sr, ref int nValue)
        {
            if (!(fs != null ? BinaryFile.ReadInt32(fs, ref nValue) : BinaryFile.ReadInt32(sr, ref nValue)))
                return false;
            Raise(data, strFilePath, fs, sr);
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ReadInt64(VelrinixData data, string strFilePath, FileStream fs, StreamReader sr, ref long nValue)
        {
            if (!(fs != null ? BinaryFile.ReadInt64(fs, ref nValue) : BinaryFile.ReadInt64(sr, ref nValue)))
                return false;
            Raise(data, strFilePath, fs, sr);
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool ReadString(VelrinixData data, string strFilePath, FileStream fs, StreamReader sr, ref string strValue)
        {
            if (!(fs != null ? BinaryFile.ReadString(fs, ref strValue) : BinaryFile.ReadString(sr, ref strValue)))
                return false;
            Raise(data, strFilePath, fs, sr);
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool WriteByte(FileStream fs, StreamWriter sw, byte bytValue)
        {
            // Writes take no data object and raise no event. The result is BinaryFile's result
            // unchanged.
            return fs != null ? BinaryFile.WriteByte(fs, bytValue) : BinaryFile.WriteByte(sw, bytValue);
        }

        /// <summary>
        /// bool: '1'(49) 또는 '0'(48)
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool WriteBool(FileStream fs, StreamWriter sw, bool bValue)
        {
            return WriteByte(fs, sw, bValue ? (byte)49 : (byte)48);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool WriteChar(FileStream fs, StreamWriter sw, char cValue)
        {
            // Convert.ToByte throws OverflowException for a char above U+00FF, so such a char
            // raises an exception instead of returning false. The char '1' is written as byte 49.
            return WriteByte(fs, sw, Convert.ToByte(cValue));
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool WriteInt32(FileStream fs, StreamWriter sw, int nValue)
        {
            return fs != null ? BinaryFile.WriteInt32(fs, nValue) : BinaryFile.WriteInt32(sw, nValue);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool WriteInt64(FileStream fs, StreamWriter sw, long nValue)
        {
            return fs != null ? BinaryFile.WriteInt64(fs, nValue) : BinaryFile.WriteInt64(sw, nValue);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool WriteString(FileStream fs, StreamWriter sw, string strValue)
        {
            return fs != null ? BinaryFile.WriteString(fs, strValue) : BinaryFile.WriteString(sw, strValue);
        }
    }
}
