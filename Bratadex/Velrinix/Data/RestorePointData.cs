/*
 * Wraps a single target-date string with copy, comparison and reset; a new instance starts with an
 * empty string, and Clear and Dispose both return it to that state.
 */
using System;
using System.Diagnostics;
using Bratadex.Utils;
using System.Runtime.InteropServices;
namespace Bratadex.Velrinix.Data
{
	using Debug = System.Diagnostics.Debug;
	public class RestorePointData : IDisposable
	{
		/// <summary>
		/// Returns null rather than throwing when allocation fails with OutOfMemoryException, after
		/// logging the exception.
		/// </summary>
		public static RestorePointData Create()
		{
			RestorePointData restorePointData = null;
			try
			{
				restorePointData = new RestorePointData();
			}
			catch(OutOfMemoryException ex)
			{
				Debug.WriteLine(ex);

				BaseLog.WriteErrorLogWithException(
					"RestorePointData.cpp", 
					"Bratadex::Velrinix::Data::RestorePointData::Create", 
					44, 
					BaseError.GetErrorMessage((int)BaseError.Error.ALLOC), 
					ex);
			}
			return restorePointData;
		}

		public RestorePointData(RestorePointData data)
		{
			// Copies the string reference directly, which is enough because strings are immutable;
			// a null argument throws NullReferenceException.
			m_strTargetDate = data.m_strTargetDate;
		}

		public RestorePointData()
		{
			m_strTargetDate = string.Empty;
		}

		public RestorePointData op_Assign(RestorePointData data)
		{
			m_strTargetDate = data.m_strTargetDate;
			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool op_Equality(RestorePointData data)
		{
			return !(m_strTargetDate != data.m_strTargetDate);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool op_Inequality(RestorePointData data)
		{
			// Compares directly instead of negating op_Equality, yet gives the opposite result for
			// every pair, null dates included, since string == handles null.
			return m_strTargetDate != data.m_strTargetDate;
		}

		public void Clear()
		{
			m_strTargetDate = string.Empty;
		}

		public string TargetDate
		{
			get { return m_strTargetDate; }
			set { m_strTargetDate = value; }
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if(disposing) m_strTargetDate = string.Empty;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private string m_strTargetDate;
	}
}
