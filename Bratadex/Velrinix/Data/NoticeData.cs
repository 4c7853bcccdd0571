/*
 * Holds one notice as a flat set of fields that cover plan details, capacity use, a message with
 * an optional image, and a display period. Every instance starts from Clear, which sets the
 * strings to empty and the numbers, chars and flags to zero. The copy constructor then runs
 * op_Assign over those defaults. op_Equality and op_Inequality compare two instances field by
 * field. Dispose only calls Clear again, so a disposed instance can still be filled and used.
 * NoticeDataList is a bare List of these records and adds nothing to it.
 */
using System;
using System.Collections.Generic;

using System.Diagnostics;

using Bratadex.Utils;

namespace Bratadex.Velrinix.Data
{
    using Debug = System.Diagnostics.Debug;
    /// <summary>
    /// Notice record covering plan, capacity use and message content in one type. Capacity values
    /// are kept as text and rates as doubles; Clear resets strings to empty and numbers and flags
    /// to zero.
    /// </summary>
    public class NoticeData : IDisposable
    {
        #region  レイアウト
        /// <summary>
        /// Every field below is read and written only through its property, op_Assign, op_Equality
        /// and Clear, so a new field must be added to all four or copies and comparisons will
        /// silently ignore it.
        /// </summary>
        private string m_strNoticeId;
        private char m_cNoticeType;
        private bool m_bNoticeRead;
        private string m_strPlanName;
        private string m_strPlanChangeUrl;
        /// <summary>
        /// Capacity values are plain text and are never parsed, so "100" and "100 " count as
        /// different values in op_Equality.
        /// </summary>
        private string m_strCapacity;
        private string m_strUsedCapacity;
        private string m_strFreeSpace;
        /// <summary>
        /// Rates are stored exactly as set, with no range check. Clear puts them back to 0, so two
        /// cleared notices compare equal.
        /// </summary>
        private double m_dUsedRate;
        private int m_nThreshold;
        private string m_strMyUsedCapacity;
        private double m_dMyUsedRate;
        private string m_strOtherUsedCapacity;
        private double m_dOtherUsedRate;
        private string m_strMessageId;
        private string m_strTitle;
        private string m_strContents;
        private string m_strImage;
        private string m_strUrl;

        /// <summary>
        /// The image size is a signed int, so the setters accept negative values. Clear resets both
        /// to 0.
        /// </summary>
        private int m_nImageWidth;
        private int m_nImageHeight;

        private bool m_bNext;
        /// <summary>
        /// The start and end times are kept as text. The same moment written in two formats makes
        /// two notices unequal.
        /// </summary>
        private string m_strStartDateTime;
        private string m_strEndDateTime;
        private string m_strArea;
        #endregion

        #region  ルーチン
        /// <summary>
        /// Returns null when allocation fails with OutOfMemoryException, after writing to the debug
        /// output and the error log.
        /// </summary>
        public static NoticeData
        Create()
        {
            // 戻り値
            NoticeData pData = null;
            // Only OutOfMemoryException is caught here. Any other exception from construction
            // reaches the caller.
            try
            {
                pData = new NoticeData();
            }
            catch (OutOfMemoryException E)
            {
                // Debug.WriteLine is conditional on the DEBUG symbol, so release builds keep only
                // the error log entry below.
                Debug.WriteLine(E);
                // The location arguments are fixed literals passed straight to the log. The log
                // call comes before the null return, so every null result from Create has a
                // matching log entry.
                BaseLog.WriteErrorLogWithException(
                    "NoticeData.cpp",
                    "Bratadex::Velrinix::Data::NoticeData::Create",
                    45,
                    BaseError.GetErrorMessage((int)BaseError.Error.ALLOC),
                    E);
            }
            // The result is null only when the catch above ran. Otherwise it is a fully cleared
            // instance.
            return pData;
        }

        /// <summary>
        /// There are no list members, so Clear can run before any field is set.
        /// </summary>
        public NoticeData(
            NoticeData data)
        {
            // Clear runs before op_Assign, and op_Assign then overwrites every field. If data is
            // null, the copy fails with NullReferenceException after the fields were already
            // cleared.
            Clear();
            op_Assign(data);
        }
        /// <summary>
        /// After this constructor no string field is null. Two fresh instances therefore compare
        /// equal.
        /// </summary>
        public NoticeData()
        {
            Clear();
        }

        /// <summary>
        /// The class declares no finalizer, so nothing here calls Dispose(false), and a false
        /// argument does nothing.
        /// </summary>
        protected virtual void
            Dispose(
            bool disposing)
        {
            // Calling Dispose twice is harmless: the second call clears fields that are already at
            // their defaults.
            if (disposing)
            {
                __VelrinixDataNoticeData();
            }
        }

        public void
        Dispose()
        {
            Dispose(true);
            // The class has no finalizer of its own, so this call matters only for a subclass that
            // adds one.
            GC.SuppressFinalize(this);
        }

        private void
        __VelrinixDataNoticeData()
        {
            // Only resets the fields; nothing else is held.
            Clear();
        }

        //		代入演算子
        public NoticeData
        op_Assign(
            NoticeData data)
        {
            // Copies every field from data, which must not be null. Strings are immutable, so
            // sharing them with the source gives an independent copy.
            m_strNoticeId = data.m_strNoticeId;
            // Assigning an instance to itself is harmless, because each field receives its own
            // value.
            m_cNoticeType = data.m_cNoticeType;
            m_bNoticeRead = data.m_bNoticeRead;
            m_strPlanName = data.m_strPlanName;
            m_strPlanChangeUrl = data.m_strPlanChangeUrl;
            m_strCapacity = data.m_strCapacity;
            m_strUsedCapacity = data.m_strUsedCapacity;
            m_strFreeSpace = data.m_strFreeSpace;
            m_dUsedRate = data.m_dUsedRate;
            m_nThreshold = data.m_nThreshold;
            m_strMyUsedCapacity = data.m_strMyUsedCapacity;
            m_dMyUsedRate = data.m_dMyUsedRate;
            m_strOtherUsedCapacity = data.m_strOtherUsedCapacity;
            m_dOtherUsedRate = data.m_dOtherUsedRate;
            m_strMessageId = data.m_strMessageId;
            m_strTitle = data.m_strTitle;
            m_strContents = data.m_strContents;
            m_strImage = data.m_strImage;
            m_strUrl = data.m_strUrl;

            // The image size is copied as plain ints, with no check against the image string.
            m_nImageWidth = data.m_nImageWidth;
            m_nImageHeight = data.m_nImageHeight;

            m_bNext = data.m_bNext;
            m_strStartDateTime = data.m_strStartDateTime;
            m_strEndDateTime = data.m_strEndDateTime;
            m_strArea = data.m_strArea;

            return this;
        }

        //		等価演算子
        public bool
        op_Equality(
            NoticeData data)
        {
            // Compares fields in declaration order and returns at the first difference. The rate
            // fields use exact double comparison, so values that differ only by rounding are
            // unequal, and a NaN rate is never equal, even to itself.
            if (m_strNoticeId != data.m_strNoticeId)
            {
                return false;
            }
            // The type char is compared exactly, so a type that was never set ('\0') matches only
            // another unset type.
            if (m_cNoticeType != data.m_cNoticeType)
            {
                return false;
            }
            if (m_bNoticeRead != data.m_bNoticeRead)
            {
                return false;
            }
            if (m_strPlanName != data.m_strPlanName)
            {
                return false;
            }
            if (m_strPlanChangeUrl != data.m_strPlanChangeUrl)
            {
                return false;
            }
            if (m_strCapacity != data.m_strCapacity)
            {
                return false;
            }
            if (m_strUsedCapacity != data.m_strUsedCapacity)
            {
                return false;
            }
            if (m_strFreeSpace != data.m_strFreeSpace)
            {
                return false;
            }
            // The comparison is exact: a rate computed as 0.1 + 0.2 is not equal to a rate stored
            // as 0.3.
            if (m_dUsedRate != data.m_dUsedRate)
            {
                return false;
            }
            // The threshold is compared as a plain int, independently of the rates.
            if (m_nThreshold != data.m_nThreshold)
            {
                return false;
            }
            if (m_strMyUsedCapacity != data.m_strMyUsedCapacity)
            {
                return false;
            }
            if (m_dMyUsedRate != data.m_dMyUsedRate)
            {
                return false;
            }
            if (m_strOtherUsedCapacity != data.m_strOtherUsedCapacity)
            {
                return false;
            }
            if (m_dOtherUsedRate != data.m_dOtherUsedRate)
            {
                return false;
            }
            if (m_strMessageId != data.m_strMessageId)
            {
                return false;
            }
            if (m_strTitle != data.m_strTitle)
            {
                return false;
            }
            if (m_strContents != data.m_strContents)
            {
                return false;
            }
            if (m_strImage != data.m_strImage)
            {
                return false;
            }
            if (m_strUrl != data.m_strUrl)
            {
                return false;
            }
            // The image size takes part in equality even when the image string is empty.
            if (m_nImageWidth != data.m_nImageWidth)
            {
                return false;
            }
            if (m_nImageHeight != data.m_nImageHeight)
            {
                return false;
            }
            if (m_bNext != data.m_bNext)
            {
                return false;
            }
            // The times are compared as text, so "10:00" and "10:00:00" are unequal.
            if (m_strStartDateTime != data.m_strStartDateTime)
            {
                return false;
            }
            if (m_strEndDateTime != data.m_strEndDateTime)
            {
                return false;
            }
            // Area is the last field compared; the result is true only when it matches too.
            return m_strArea != data.m_strArea ? false : true;
        }
        //		不等価演算子
        public bool
        op_Inequality(
            NoticeData data)
        {
            // Plain negation of op_Equality.
            return !op_Equality(data) ? true : false;
        }

        /// <summary>
        /// Clear is also what the constructors and Dispose rely on, so its defaults define a blank
        /// notice for op_Equality.
        /// </summary>
        public void
        Clear()
        {
            // Strings are reset to empty rather than null. A null string set through a property
            // therefore differs from a cleared one, because null != "" is true.
            m_strNoticeId = string.Empty;
            // '\0' marks an unset notice type.
            m_cNoticeType = '\0';
            m_bNoticeRead = false;
            m_strPlanName = string.Empty;
            m_strPlanChangeUrl = string.Empty;
            m_strCapacity = string.Empty;
            m_strUsedCapacity = string.Empty;
            m_strFreeSpace = string.Empty;
            // The rates reset to 0 rather than NaN, so cleared instances stay equal to each other.
            m_dUsedRate = 0;
            m_nThreshold = 0;
            m_strMyUsedCapacity = string.Empty;
            m_dMyUsedRate = 0;
            m_strOtherUsedCapacity = string.Empty;
            m_dOtherUsedRate = 0;
            m_strMessageId = string.Empty;
            m_strTitle = string.Empty;
            m_strContents = string.Empty;
            m_strImage = string.Empty;
            m_strUrl = string.Empty;
            m_nImageWidth = 0;
            m_nImageHeight = 0;

            // Next resets to false along with the date range.
            m_bNext = false;
            m_strStartDateTime = string.Empty;
            m_strEndDateTime = string.Empty;
            m_strArea = string.Empty;
        }
        #endregion
        #region  アクセス
        /// <summary>
        /// The setters store what they are given, including null, with no trimming or validation.
        /// </summary>
        public string NoticeId
        {
            get
            {
                return m_strNoticeId;
            }
            set
            {
                m_strNoticeId = value;
            }
        }
        public char NoticeType
        {
            get
            {
                return m_cNoticeType;
            }
            set
            {
                m_cNoticeType = value;
            }
        }
        public bool NoticeRead
        {
            get
            {
                return m_bNoticeRead;
            }
            set
            {
                m_bNoticeRead = value;
            }
        }
        public string PlanName
        {
            get
            {
                return m_strPlanName;
            }
            set
            {
                m_strPlanName = value;
            }
        }
        public string PlanChangeUrl
        {
            get
            {
                return m_strPlanChangeUrl;
            }
            set
            {
                m_strPlanChangeUrl = value;
            }
        }
        /// <summary>
        /// Capacity text is stored as given, and any unit or number format inside it is left to the
        /// caller.
        /// </summary>
        public string Capacity
        {
            get
            {
                return m_strCapacity;
            }
            set
            {
                m_strCapacity = value;
            }
        }
        public string UsedCapacity
        {
            get
            {
                return m_strUsedCapacity;
            }
            set
            {
                m_strUsedCapacity = value;
            }
        }
        public string FreeSpace
        {
            get
            {
                return m_strFreeSpace;
            }
            set
            {
                m_strFreeSpace = value;
            }
        }
        /// <summary>
        /// Any double is accepted here, including negative values and NaN. A NaN rate makes
        /// op_Equality false even when an instance is compared with itself.
        /// </summary>
        public double UsedRate
        {
            get
            {
                return m_dUsedRate;
            }
            set
            {
                m_dUsedRate = value;
            }
        }
        /// <summary>
        /// No range check is done, so the threshold can hold any int, including negatives.
        /// </summary>
        public int Threshold
        {
            get
            {
                return m_nThreshold;
            }
            set
            {
                m_nThreshold = value;
            }
        }
        public string MyUsedCapacity
        {
            get
            {
                return m_strMyUsedCapacity;
            }
            set
            {
                m_strMyUsedCapacity = value;
            }
        }
        public double MyUsedRate
        {
            get
            {
                return m_dMyUsedRate;
            }
            set
            {
                m_dMyUsedRate = value;
            }
        }
        public string OtherUsedCapacity
        {
            get
            {
                return m_strOtherUsedCapacity;
            }
            set
            {
                m_strOtherUsedCapacity = value;
            }
        }
        public double OtherUsedRate
        {
            get
            {
                return m_dOtherUsedRate;
            }
            set
            {
                m_dOtherUsedRate = value;
            }
        }
        public string MessageId
        {
            get
            {
                return m_strMessageId;
            }
            set
            {
                m_strMessageId = value;
            }
        }
        public string Title
        {
            get
            {
                return m_strTitle;
            }
            set
            {
                m_strTitle = value;
            }
        }
        public string Contents
        {
            get
            {
                return m_strContents;
            }
            set
            {
                m_strContents = value;
            }
        }
        public string Image
        {
            get
            {
                return m_strImage;
            }
            set
            {
                m_strImage = value;
            }
        }
        public string Url
        {
            get
            {
                return m_strUrl;
            }
            set
            {
                m_strUrl = value;
            }
        }
        /// <summary>
        /// Negative widths are accepted because the field is signed.
        /// </summary>
        public int ImageWidth
        {
            get
            {
                return m_nImageWidth;
            }
            set
            {
                m_nImageWidth = value;
            }
        }
        public int ImageHeight
        {
            get
            {
                return m_nImageHeight;
            }
            set
            {
                m_nImageHeight = value;
            }
        }

        public bool Next
        {
            get
            {
                return m_bNext;
            }
            set
            {
                m_bNext = value;
            }
        }
        /// <summary>
        /// The value is kept as text and is never parsed, so an unreadable date is stored without
        /// error.
        /// </summary>
        public string StartDateTime
        {
            get
            {
                return m_strStartDateTime;
            }
            set
            {
                m_strStartDateTime = value;
            }
        }
        public string EndDateTime
        {
            get
            {
                return m_strEndDateTime;
            }
            set
            {
                m_strEndDateTime = value;
            }
        }
        /// <summary>
        /// Area is the last field that op_Equality compares.
        /// </summary>
        public string Area
        {
            get
            {
                return m_strArea;
            }
            set
            {
                m_strArea = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Plain list with no totals and no Dispose; its entries are not disposed when it is dropped.
    /// </summary>
    public class NoticeDataList : List<NoticeData>
    {
    }
}
