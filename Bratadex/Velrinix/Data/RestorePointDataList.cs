using System;
using System.Collections.Generic;
using Bratadex.Utils;

namespace Bratadex.Velrinix.Data
{
	using Debug = System.Diagnostics.Debug;
	/// <summary>
	/// A list of restore points, filled by Api.GetRestorePointList. Dispose only empties the list.
	/// </summary>
	public class RestorePointDataList : List<RestorePointData>, IDisposable
	{
		/// <summary>
		/// Logs and returns null when construction runs out of memory, so callers must check for
		/// null.
		/// </summary>
		public static RestorePointDataList Create()
		{
			RestorePointDataList pObj = null;
			try
			{
				pObj = new RestorePointDataList();
			}
			catch (OutOfMemoryException e)
			{
				Debug.WriteLine(e);
				BaseLog.WriteErrorLogWithException("RestorePointDataList.cpp", "Bratadex::Velrinix::Data::RestorePointDataList::Create", 28, BaseError.GetErrorMessage((int)BaseError.Error.ALLOC), e);
			}
			return pObj;
		}

		public void Dispose()
		{
			Clear();
		}
	}
}
