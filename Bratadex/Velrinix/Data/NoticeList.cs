/*
 * Pairs a list of notices with a record of which notices have been read, offering copy,
 * comparison, reset and a read-status lookup by notice id. Both members are built in the
 * constructors by CreateMember before Clear, which dereferences them; Dispose clears them and then
 * disposes them through DestoryMember.
 */
using System;
using System.Diagnostics;
using Bratadex.Utils;
using Bratadex.TeltaNix;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Bratadex.Velrinix.Data
{
	using Debug = System.Diagnostics.Debug;
	public class NoticeList : IDisposable
	{
		public static NoticeList Create()
		{
			NoticeList noticeList = null;
			try
			{
				noticeList = new NoticeList();
			}
			catch(OutOfMemoryException ex)
			{
				Debug.WriteLine(ex);

				BaseLog.WriteErrorLogWithException(
					"NoticeList.cpp", 
					"Bratadex::Velrinix::Data::NoticeList::Create", 
					45, 
					BaseError.GetErrorMessage((int)BaseError.Error.ALLOC), 
					ex);
			}
			return noticeList;
		}

		public NoticeList(NoticeList data)
		{
			// CreateMember must run before Clear, otherwise Clear dereferences null members.
			CreateMember();
			Clear();
			op_Assign(data);
		}

		public NoticeList()
		{
			CreateMember();
			Clear();
		}

		/// <summary>
		/// The lists are emptied and refilled, so they end up holding the same element references
		/// as the source's.
		/// </summary>
		public NoticeList op_Assign(NoticeList data)
		{
			m_lstNoticeData.Clear();
			m_lstNoticeData.AddRange(data.m_lstNoticeData);
			m_ReadNotice.Clear();
			m_ReadNotice.ReadNoticeDataList.AddRange(data.m_ReadNotice.ReadNoticeDataList);
			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool op_Equality(NoticeList data)
		{
			// A length mismatch ends early and two empty lists are equal; notice elements use
			// their type's != operator, whereas read entries go through SequenceEqual and the
			// default equality comparer.
			if(m_lstNoticeData.Count != data.m_lstNoticeData.Count)
			{
				return false;
			}
			for(int i = 0; i < m_lstNoticeData.Count; i++)
			{
				if(m_lstNoticeData[i] != data.m_lstNoticeData[i])
				{
					return false;
				}
			}
			return m_ReadNotice.ReadNoticeDataList.SequenceEqual(data.m_ReadNotice.ReadNoticeDataList);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool op_Inequality(NoticeList data)
		{
			return !op_Equality(data);
		}

		/// <summary>
		/// Replaces both members with new instances without disposing the previous ones.
		/// </summary>
		public void CreateMember()
		{
			m_lstNoticeData = new NoticeDataList();
			m_ReadNotice = new Bratadex.TeltaNix.ReadNotice();
		}

		/// <summary>
		/// The notice list is disposed only if its type implements IDisposable.
		/// </summary>
		public void DestoryMember()
		{
			IDisposable disposable = m_lstNoticeData as IDisposable;
			if(disposable != null) disposable.Dispose();
			if(m_ReadNotice != null) m_ReadNotice.Dispose();
		}

		public void Clear()
		{
			m_lstNoticeData.Clear();
			m_ReadNotice.Clear();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool CheckRead(string strNoticeId)
		{
			bool result = false;
			for(int i = 0; i < m_ReadNotice.ReadNoticeDataList.Count; i++)
			{
				if(m_ReadNotice.ReadNoticeDataList[i].NoticeId == strNoticeId)
				{
					result = true;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Getters hand out the live instances and setters swap them without disposing the old
		/// ones; assigning null makes Clear and Dispose throw.
		/// </summary>
		public Bratadex.Velrinix.Data.NoticeDataList NoticeDataList
		{
			get { return m_lstNoticeData; }
			set { m_lstNoticeData = value; }
		}
		public Bratadex.TeltaNix.ReadNotice ReadNotice
		{
			get { return m_ReadNotice; }
			set { m_ReadNotice = value; }
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if(disposing)
			{
				// Clear runs while the members still exist, before DestoryMember disposes them.
				Clear();
				DestoryMember();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private NoticeDataList m_lstNoticeData;
		private ReadNotice m_ReadNotice;
	}
}
