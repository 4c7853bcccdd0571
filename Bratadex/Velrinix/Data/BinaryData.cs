/*
 * Holds a byte array together with a separately stored unsigned size, and offers methods that
 * assign, compare and reset the pair. Create wraps construction so that an allocation failure is
 * logged and gives null instead of an exception. Both constructors start from Clear, and the copy
 * constructor then hands off to op_Assign. Dispose only resets the fields, so a disposed instance
 * looks the same as a new one.
 */
using System;

using System.Diagnostics;

using Bratadex.Utils;

namespace Bratadex.Velrinix.Data
{
    using Debug = System.Diagnostics.Debug;
    public class BinaryData : IDisposable
    {
        #region  ルーチン
        /// <summary>
        /// Returns null when construction throws OutOfMemoryException, after writing the exception
        /// to debug output and to BaseLog, so callers must test the result for null.
        /// </summary>
        public static BinaryData
        Create()
        {
            // 戻り値
            BinaryData pData = null;
            try
            {
                pData = new BinaryData();
            }
            catch (OutOfMemoryException E)
            {
                Debug.WriteLine(E);
                BaseLog.WriteErrorLogWithException(
                    "BinaryData.cpp",
                    "Bratadex::Velrinix::Data::BinaryData::Create",
                    45,
                    BaseError.GetErrorMessage((int)BaseError.Error.ALLOC),
                    E);
            }
            return pData;
        }
        /// <summary>
        /// The new object ends up sharing data's byte array, because op_Assign copies the array
        /// reference, not its bytes.
        /// </summary>
        public BinaryData(
            BinaryData data)
        {
            Clear();
            op_Assign(data);
        }
        public BinaryData()
        {
            Clear();
        }

        protected virtual void
            Dispose(
            bool disposing)
        {
            if (disposing)
            {
                __VelrinixDataBinaryData();
            }
        }

        public void
        Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void
        __VelrinixDataBinaryData()
        {
            Clear();
        }
        //		代入演算子
        public BinaryData
        op_Assign(
            BinaryData data)
        {
            // Arrays are reference types, so after this line both objects point at the same byte
            // array, and a byte changed through one is seen through the other.
            m_aryData = data.m_aryData;
            m_nSize = data.m_nSize;
            return this;
        }
        //		等価演算子
        public bool
        op_Equality(
            BinaryData data)
        {
            // Two null buffers count as matching here, one null and one non-null do not, and two
            // arrays must agree in length and in every byte. Size is compared only after that, so
            // equal bytes with sizes 4 and 8 are still unequal.
            byte[] left = m_aryData;
            byte[] right = data.m_aryData;
            if (left != null && right == null)
            {
                return false;
            }
            if (left == null && right != null)
            {
                return false;
            }
            if (left != null && right != null)
            {
                int l = left.Length;
                if (l != right.Length)
                {
                    return false;
                }
                for (int i = 0; i < l; ++i)
                {
                    if (left[i] != right[i])
                    {
                        return false;
                    }
                }
            }

            return m_nSize == data.m_nSize ? true : false;
        }

        //		不等価演算子
        public bool
        op_Inequality(
            BinaryData data)
        {
            return !op_Equality(data) ? true : false;
        }

        public void
        Clear()
        {
            if (m_aryData != null)
            {
                m_aryData = null;
            }
            m_nSize = 0;
        }
        #endregion
        #region  アクセス
        public byte[] Data
        {
            get
            {
                return m_aryData;
            }
            set
            {
                m_aryData = value;
            }
        }
        /// <summary>
        /// Size is stored on its own and is never derived from or checked against Data.Length, so
        /// nothing here keeps the two in step.
        /// </summary>
        public uint Size
        {
            get
            {
                return m_nSize;
            }
            set
            {
                m_nSize = value;
            }
        }
        #endregion
        #region  レイアウト
        private byte[] m_aryData;
        private uint m_nSize;
        #endregion
    }
}
