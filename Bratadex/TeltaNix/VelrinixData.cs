/*
 * Base for file-backed data objects. LoadFile and SaveFile choose the BinaryFile routine from the
 * encoding and pass on the caller's callbacks. They set m_bLoading or m_bSaving around that call
 * so IsLoading and IsSaving can report it. Each failure goes through Fail, which sets the return
 * code, writes an error log naming the runtime type and method, and returns false. The
 * RaiseDataLoading overloads report progress through DataLoading by snapshotting a stream's length
 * and position, and Dispose(true) clears both flags.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Bratadex.Api;
using Bratadex.File;
using Bratadex.File.Handler;
using Bratadex.Velrinix;
using Bratadex.TeltaNix.Enum;
using Bratadex.TeltaNix.Event;
using Bratadex.Utils;

namespace Bratadex.TeltaNix
{
    /// <summary>
    /// 파일 관리 객체
    /// </summary>
    [Serializable()]
    public class VelrinixData : ICloneable, IDisposable
    {
        /// <summary>
        /// Both flags start false and are set true only while LoadFile or SaveFile is inside its
        /// BinaryFile call.
        /// </summary>
        public VelrinixData()
        {
            m_bLoading = false;
            m_bSaving = false;
        }

        /// <summary>
        /// 소멸 시 상태 초기화
        /// </summary>
        private void Destroy()
        {
            m_bLoading = false;
            m_bSaving = false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool RaiseDataLoading(string strFilePath, StreamReader sr)
        {
            // A null stream returns false without raising the event; otherwise true is returned
            // whether or not anyone has subscribed.
            if (sr == null)
                return false;

            // Sizes are read at this moment, so a 1000-byte stream at position 250 gives TotalSize
            // 1000 and LoadedSize 250; handlers see that snapshot, not the live stream.
            VelrinixDataLoadingEventArgs e = new VelrinixDataLoadingEventArgs(strFilePath, sr);
            // Copying the delegate before the null check keeps an unsubscribe between the check
            // and the call from invoking null.
            VelrinixDataLoadingEventHandler handler = DataLoading;
            if (handler != null)
                handler(this, e);

            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool RaiseDataLoading(string strFilePath, FileStream fs)
        {
            // Works like the StreamReader overload but reads Length and Position straight from the
            // FileStream.
            if (fs == null)
                return false;

            VelrinixDataLoadingEventArgs e = new VelrinixDataLoadingEventArgs(strFilePath, fs);
            VelrinixDataLoadingEventHandler handler = DataLoading;
            if (handler != null)
                handler(this, e);

            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsLoading()
        {
            return m_bLoading;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsSaving()
        {
            return m_bSaving;
        }

        /// <summary>
        /// Object 복사
        /// </summary>
        /// <returns>
        /// Object 복사본
        /// </returns>
        public virtual object Clone()
        {
            return Bratadex.Api.Object.Clone(this);
        }

        /// <summary>
        /// VelrinixData 로딩 시 이벤트
        /// </summary>
        public event VelrinixDataLoadingEventHandler DataLoading;

        /// <summary>
        /// VelrinixData 로딩 이벤트 발생
        /// </summary>
        /// <param name="sender">
        /// 이벤트 발생 객체
        /// </param>
        /// <param name="e">
        /// 이벤트 정보
        /// </param>
        protected void raise_DataLoading(object sender, VelrinixDataLoadingEventArgs e)
        {
            VelrinixDataLoadingEventHandler handler = DataLoading;
            if (handler != null)
                handler(sender, e);
        }

        /// <summary>
        /// 파일 로드 공통: enumDatEncoding의 형식으로 읽고, 실패하면 "&lt;클래스&gt;::Load" 로그를 남긴다
        /// (빈 경로는 nLine + 1, 읽기 실패는 nLine + 33).
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool LoadFile(string strFilePath, DatEncoding enumDatEncoding, File_OnLoadMultiBytes onLoadMultiBytes, File_OnLoadUnicode onLoadUnicode, int nLine, ref int nRC)
        {
            if (string.IsNullOrEmpty(strFilePath))
                return Fail("Load", nLine + 1, 1001, ref nRC);   // パラメータが無効です。

            // The flag is true only while the BinaryFile call runs.
            m_bLoading = true;
            BinaryFile file = new BinaryFile();
            bool bResult = false;
            // UTF8 uses only the Unicode callback and SJIS only the multibyte one, so the other
            // callback is never passed on; any other encoding sets code 1001 and falls through to
            // the failure log.
            switch (enumDatEncoding)
            {
                case DatEncoding.UTF8:
                    bResult = file.LoadUnicode(strFilePath, onLoadUnicode, ref nRC);
                    break;
                case DatEncoding.SJIS:
                    bResult = file.LoadMultiBytes(strFilePath, onLoadMultiBytes, ref nRC);
                    break;
                default:
                    nRC = 1001;
                    break;
            }
            m_bLoading = false;
            // Fail runs only when bResult is false: it stores nRC again as the code and logs line
            // nLine + 33, which is 133 for nLine 100.
            return bResult || Fail("Load", nLine + 33, nRC, ref nRC);
        }

        /// <summary>
        /// 파일 저장 공통: LoadFile 과 같은 방식 ("&lt;클래스&gt;::Save" 로그)
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool SaveFile(string strFilePath, DatEncoding enumDatEncoding, File_OnSaveMultiBytes onSaveMultiBytes, File_OnSaveUnicode onSaveUnicode, int nLine, ref int nRC)
        {
            // Mirrors LoadFile: an empty path logs nLine + 1 with code 1001 before m_bSaving is
            // set.
            if (string.IsNullOrEmpty(strFilePath))
                return Fail("Save", nLine + 1, 1001, ref nRC);   // パラメータが無効です。

            m_bSaving = true;
            BinaryFile file = new BinaryFile();
            bool bResult = false;
            switch (enumDatEncoding)
            {
                case DatEncoding.UTF8:
                    bResult = file.SaveUnicode(strFilePath, onSaveUnicode, ref nRC);
                    break;
                case DatEncoding.SJIS:
                    bResult = file.SaveMultiBytes(strFilePath, onSaveMultiBytes, ref nRC);
                    break;
                default:
                    nRC = 1001;
                    break;
            }
            m_bSaving = false;
            // On failure it logs the BinaryFile code, or 1001 for an unknown encoding, at line
            // nLine + 33.
            return bResult || Fail("Save", nLine + 33, nRC, ref nRC);
        }

        /// <summary>
        /// nRC에 nCode를 넣고 "Bratadex::Velrinix::Dat::&lt;클래스&gt;::&lt;strMethod&gt;" 로그를 남긴 뒤 false를 반환한다.
        /// </summary>
        protected bool Fail(string strMethod, int nLine, int nCode, ref int nRC)
        {
            // GetType().Name gives the runtime type, so a derived class logs under its own name;
            // the message text comes from BaseError for nCode.
            nRC = nCode;
            BaseLog.WriteErrorLog("TeltaNix.cpp", "Bratadex::Velrinix::Dat::" + GetType().Name + "::" + strMethod, nLine, BaseError.GetErrorMessage(nCode));
            return false;
        }

        /// <summary>
        /// 로딩 중 여부
        /// </summary>
        protected bool m_bLoading;

        /// <summary>
        /// 저장 중 여부
        /// </summary>
        protected bool m_bSaving;

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">
        /// Dispose 여부
        /// </param>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only the disposing path clears the flags, and the public Dispose always passes true.
            if (disposing)
            {
                m_bLoading = false;
                m_bSaving = false;
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
