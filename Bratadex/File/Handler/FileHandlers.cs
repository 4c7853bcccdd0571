using System;
using System.IO;

namespace Bratadex.File.Handler
{
    /// <summary>
    /// 바이너리 데이터[*.Dat] 로드 이벤트 핸들러 (FileStream)
    /// </summary>
    public delegate bool File_OnLoadMultiBytes(string strDatFilePath, FileStream fs, ref int nRC);

    /// <summary>
    /// 바이너리 데이터[*.Dat] 부분 로드 이벤트 핸들러 (FileStream)
    /// </summary>
    public delegate bool File_OnLoadMultiBytesPart(string strDatFilePath, FileStream fs, int nOffset, int nLimit, ref int nCountOnLoad, ref int nRC);

    /// <summary>
    /// 바이너리 데이터[*.Dat] 두 파일 로드 이벤트 핸들러 (FileStream)
    /// </summary>
    public delegate bool TwinFile_OnLoadMultiBytes(string strDatMainFilePath, string strDatSubFilePath, FileStream fsMain, FileStream fsSub, int nOffset, int nLimit, ref int nCountOnLoad, ref int nRC);

    /// <summary>
    /// 바이너리 데이터[*.Dat] 저장 이벤트 핸들러 (FileStream)
    /// </summary>
    public delegate bool File_OnSaveMultiBytes(string strDatFilePath, FileStream fs, ref int nRC);

    /// <summary>
    /// 바이너리 데이터[*.Dat] 두 파일 저장 이벤트 핸들러 (FileStream)
    /// </summary>
    public delegate bool TwinFile_OnSaveMultiBytes(string strDatMainFilePath, string strDatSubFilePath, FileStream fsMain, FileStream fsSub, ref int nRC);

    /// <summary>
    /// 바이너리 데이터[*.Dat] 로드 이벤트 핸들러 (StreamReader)
    /// </summary>
    public delegate bool File_OnLoadUnicode(string strDatFilePath, StreamReader sr, ref int nRC);

    /// <summary>
    /// 바이너리 데이터[*.Dat] 부분 로드 이벤트 핸들러 (StreamReader)
    /// </summary>
    public delegate bool File_OnLoadUnicodePart(string strDatFilePath, StreamReader sr, int nOffset, int nLimit, ref int nCountOnLoad, ref int nRC);

    /// <summary>
    /// 바이너리 데이터[*.Dat] 두 파일 로드 이벤트 핸들러 (StreamReader)
    /// </summary>
    public delegate bool TwinFile_OnLoadUnicode(string strDatMainFilePath, string strDatSubFilePath, StreamReader srMain, StreamReader srSub, int nOffset, int nLimit, ref int nCountOnLoad, ref int nRC);

    /// <summary>
    /// 바이너리 데이터[*.Dat] 저장 이벤트 핸들러 (StreamWriter)
    /// </summary>
    public delegate bool File_OnSaveUnicode(string strDatFilePath, StreamWriter sw, ref int nRC);

    /// <summary>
    /// 바이너리 데이터[*.Dat] 두 파일 저장 이벤트 핸들러 (StreamWriter)
    /// </summary>
    public delegate bool TwinFile_OnSaveUnicode(string strDatMainFilePath, string strDatSubFilePath, StreamWriter swMain, StreamWriter swSub, ref int nRC);
}
