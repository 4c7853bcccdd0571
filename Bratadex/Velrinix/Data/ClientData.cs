/*
 * Holds a client's application version, OS version and screen resolution in a plain value object
 * with assign, compare and reset methods. Create returns null and writes to the error log when
 * allocation fails. The constructors run Clear first so the strings start empty rather than null,
 * and the copy constructor then calls op_Assign. Dispose just runs Clear, which leaves the object
 * in the same state as a newly built one.
 */
using System;

using System.Diagnostics;

using Bratadex.Utils;

namespace Bratadex.Velrinix.Data
{
    using Debug = System.Diagnostics.Debug;
    public class ClientData : IDisposable
    {
        #region  レイアウト
        private string m_strAppVersion;
        private string m_strOSVersion;
        private uint m_nResolutionWidth;
        private uint m_nResolutionHeight;
        #endregion

        #region  ルーチン
        /// <summary>
        /// A null result means the OutOfMemoryException was caught and logged. The exception is not
        /// rethrown.
        /// </summary>
        public static ClientData
        Create()
        {
            // 戻り値
            ClientData pData = null;
            try
            {
                pData = new ClientData();
            }
            catch (OutOfMemoryException E)
            {
                Debug.WriteLine(E);
                BaseLog.WriteErrorLogWithException(
                    "ClientData.cpp",
                    "Bratadex::Velrinix::Data::ClientData::Create",
                    44,
                    BaseError.GetErrorMessage((int)BaseError.Error.ALLOC),
                    E);
            }
            return pData;
        }
        public ClientData(
            ClientData data)
        {
            Clear();
            op_Assign(data);
        }
        public ClientData()
        {
            Clear();
        }

        protected virtual void
            Dispose(
            bool disposing)
        {
            if (disposing)
            {
                __VelrinixDataClientData();
            }
        }

        public void
        Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void
        __VelrinixDataClientData()
        {
            Clear();
        }
        //		代入演算子
        public ClientData
        op_Assign(
            ClientData data)
        {
            // Strings are immutable, so sharing the references still leaves the two objects
            // independent of each other.
            m_strAppVersion = data.m_strAppVersion;
            m_strOSVersion = data.m_strOSVersion;
            m_nResolutionWidth = data.m_nResolutionWidth;
            m_nResolutionHeight = data.m_nResolutionHeight;

            return this;
        }
        //		等価演算子
        public bool
        op_Equality(
            ClientData data)
        {
            // The fields are compared in declaration order, and the first difference returns
            // false. The string != operator compares contents ordinally, so two separately built
            // "1.0" strings count as equal.
            if (m_strAppVersion != data.m_strAppVersion)
            {
                return false;
            }
            if (m_strOSVersion != data.m_strOSVersion)
            {
                return false;
            }
            if (m_nResolutionWidth != data.m_nResolutionWidth)
            {
                return false;
            }
            // Height is the last check, so reaching this line means the other three fields already
            // matched.
            return m_nResolutionHeight != data.m_nResolutionHeight ? false : true;
        }
        //		不等価演算子
        public bool
        op_Inequality(
            ClientData data)
        {
            return !op_Equality(data) ? true : false;
        }

        public void
        Clear()
        {
            // Clear uses empty strings, not null, so two cleared objects compare equal and their
            // versions can be read without a null check until a setter stores null.
            m_strAppVersion = string.Empty;
            m_strOSVersion = string.Empty;
            m_nResolutionWidth = 0;
            m_nResolutionHeight = 0;
        }
        #endregion
        #region  アクセス
        public string AppVersion
        {
            get
            {
                return m_strAppVersion;
            }
            set
            {
                m_strAppVersion = value;
            }
        }
        public string OSVersion
        {
            get
            {
                return m_strOSVersion;
            }
            set
            {
                m_strOSVersion = value;
            }
        }
        /// <summary>
        /// Any uint is accepted, and Clear resets both width and height to 0.
        /// </summary>
        public uint ResolutionWidth
        {
            get
            {
                return m_nResolutionWidth;
            }
            set
            {
                m_nResolutionWidth = value;
            }
        }
        public uint ResolutionHeight
        {
            get
            {
                return m_nResolutionHeight;
            }
            set
            {
                m_nResolutionHeight = value;
            }
        }
        #endregion

    }
}
