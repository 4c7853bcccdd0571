using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Bratadex.TeltaNix.Event
{
    /// <summary>
    /// VelrinixData 로딩 시 이벤트
    /// </summary>
    public class VelrinixDataLoadingEventArgs : EventArgs, IDisposable
    {
        /// <summary>
        /// 로딩 파일 명
        /// </summary>
        private string m_strFilePath;

        /// <summary>
        /// 총 크기
        /// </summary>
        private long m_nTotalSize;

        /// <summary>
        /// 로딩된 크기
        /// </summary>
        private long m_nLoadedSize;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="strFilePath">
        /// 로딩 파일 명
        /// </param>
        /// <param name="sr">
        /// StreamReader
        /// </param>
        public VelrinixDataLoadingEventArgs(string strFilePath, StreamReader sr)
        {
            // Clear first so a null reader leaves an empty path and zero sizes; the given path is
            // then dropped as well.
            this.Clear();
            if (sr != null)
            {
                m_strFilePath = strFilePath;
                // Length and Position are read once here, so the args are a snapshot. A 1000-byte
                // file read up to byte 400 gives TotalSize 1000 and LoadedSize 400. Length throws
                // on a stream that cannot seek.
                m_nTotalSize = sr.BaseStream.Length;
                // This is the byte position of the underlying stream. Because the reader buffers,
                // it can run ahead of the text the reader has returned so far.
                m_nLoadedSize = sr.BaseStream.Position;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="strFilePath">
        /// 로딩 파일 명
        /// </param>
        /// <param name="fs">
        /// FileStream
        /// </param>
        public VelrinixDataLoadingEventArgs(string strFilePath, FileStream fs)
        {
            this.Clear();
            if (fs != null)
            {
                m_strFilePath = strFilePath;
                m_nTotalSize = fs.Length;
                m_nLoadedSize = fs.Position;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public VelrinixDataLoadingEventArgs()
        {
            this.Clear();
        }

        /// <summary>
        /// 소멸 시 내용 지움
        /// </summary>
        private void Destroy()
        {
            this.Clear();
        }


        /// <summary>
        /// 내용 지움
        /// </summary>
        public void Clear()
        {
            // String.Empty rather than null, so FilePath is not null unless a caller sets it so.
            m_strFilePath = String.Empty;
            m_nTotalSize = 0;
            m_nLoadedSize = 0;
        }

        /// <summary>
        /// 로딩 파일 명
        /// </summary>
        public string FilePath
        {
            get { return m_strFilePath; }
            set { m_strFilePath = value; }
        }

        /// <summary>
        /// 총 크기
        /// </summary>
        public long TotalSize
        {
            get { return m_nTotalSize; }
            set { m_nTotalSize = value; }
        }

        /// <summary>
        /// 로딩된 크기
        /// </summary>
        public long LoadedSize
        {
            get { return m_nLoadedSize; }
            set { m_nLoadedSize = value; }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">
        /// Dispose 여부
        /// </param>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only managed fields are reset, so a call with disposing false does nothing.
            if (disposing)
                this.Destroy();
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
