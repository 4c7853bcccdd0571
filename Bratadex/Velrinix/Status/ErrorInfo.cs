/*
 * Holds the details of one error: error code, source location, login id, and optionally a file
 * path and size, parent id and response codes. It writes them as a single structured error log
 * entry. Fill it through SetErrorInfo and the properties, then call WriteErrorLog. Clear, and
 * Dispose through Release, reset every field to empty strings or zero so the instance can be
 * reused.
 */
namespace Bratadex.Velrinix.Status
{
	#region References
	using System;
	using Bratadex.Utils;
	#endregion

	#region Class ErrorInfo
	public class ErrorInfo : System.IDisposable
	{
		//인스턴스를 생성한다.
		public static ErrorInfo Create()
		{
			// Returns null instead of throwing when allocation fails, so callers must check the
			// result before use.
			ErrorInfo obj = null;

			try { obj = new ErrorInfo(); }
			catch(OutOfMemoryException ex)
			{
				System.Diagnostics.Debug.WriteLine(ex);
				BaseLog.WriteErrorLogWithException("ErrorInfo.cpp", "Bratadex::Velrinix::Status::ErrorInfo::Create", 45, BaseError.GetErrorMessage((int)BaseError.Error.ALLOC), ex);
			}

			return obj;
		}

		/// <summary>
		/// Clear runs here so every string field starts as string.Empty rather than null.
		/// </summary>
		public ErrorInfo() { Clear(); }

		private void Release() { Clear(); }
		
		//인스턴스를 초기화한다.
		public void Clear()
		{
			m_nErrorCode = 0;
			m_strFile = string.Empty;
			m_strFunction = string.Empty;	
			m_nLine = 0;
			m_strLoginId = string.Empty;
			m_strFilePath = string.Empty;
			m_nFileSize = 0;
			m_strParentId = string.Empty;
			m_nResponseStatusCode = 0;
			m_nResponseErrorCode = 0;
		}

		//인스턴스 정보를 설정한다.
		public void SetErrorInfo(int nErrorCode, string strFile, string strFunction, int nLine, string strLoginId)
		{
			// Only the five identifying fields change here; file path, size, parent id and
			// response codes keep their earlier values and must be set through the properties.
			m_nErrorCode = nErrorCode;
			m_strFile = strFile;
			m_strFunction = strFunction;
			m_nLine = nLine;
			m_strLoginId = strLoginId;
		}

		//오류 로그를 생성한다.
		public void WriteErrorLog()
		{
			// Picks one of three log shapes by which fields are set. If FilePath is empty, nothing
			// is written at all. For example, FilePath "a.txt" with an empty ParentId goes to the
			// last branch and logs only filePath and fileSize.
			if(!string.IsNullOrEmpty(m_strFilePath) && !string.IsNullOrEmpty(m_strParentId))
			{
				// Both response codes must be nonzero to be logged. A status code of 404 with an
				// error code of 0 takes the else branch, which omits both codes.
				if(0 != m_nResponseStatusCode && 0 != m_nResponseErrorCode)
				{
					// The response codes are widened to long for the name/value pairs passed to
					// the logger.
					BaseLog2.WriteErrorLog(m_strFile, 
												m_strFunction, 
												m_nLine, 
												BaseError.GetErrorMessage(m_nErrorCode), 
												m_strLoginId, 
												"filePath", m_strFilePath, 
												"fileSize", m_nFileSize,
												"parentId", m_strParentId,
												"statusCode", (long)m_nResponseStatusCode,
												"errorCode", (long)m_nResponseErrorCode);
				}
				else
				{
					BaseLog2.WriteErrorLog(m_strFile, 
												m_strFunction, 
												m_nLine, 
												BaseError.GetErrorMessage(m_nErrorCode), 
												m_strLoginId, 
												"filePath", m_strFilePath, 
												"fileSize", m_nFileSize,
												"parentId", m_strParentId);
				}
			}
			else if(!string.IsNullOrEmpty(m_strFilePath))
			{
				BaseLog2.WriteErrorLog(m_strFile, 
											m_strFunction, 
											m_nLine, 
											BaseError.GetErrorMessage(m_nErrorCode), 
											m_strLoginId, 
											"filePath", m_strFilePath, 
											"fileSize", m_nFileSize);
			}
		}

		#region Properties
		public int ErrorCode
		{
			get { return m_nErrorCode; }
			set { m_nErrorCode = value; }
		}

		public string File
		{
			get { return m_strFile; }
			set { m_strFile = value; }
		}

		public string Function
		{
			get { return m_strFunction; }
			set { m_strFunction = value; }
		}

		public int Line
		{
			get { return m_nLine; }
			set { m_nLine = value; }
		}
		
		public string LoginId
		{
			get { return m_strLoginId; }
			set { m_strLoginId = value; }
		}
		
		public string FilePath
		{
			get { return m_strFilePath; }
			set { m_strFilePath = value; }
		}

		public long FileSize
		{
			get { return m_nFileSize; }
			set { m_nFileSize = value; }
		}

		public string ParentId
		{
			get { return m_strParentId; }
			set { m_strParentId = value; }
		}

		public int ResponseStatusCode
		{
			get { return m_nResponseStatusCode; }
			set { m_nResponseStatusCode = value; }
		}

		public int ResponseErrorCode
		{
			get { return m_nResponseErrorCode; }
			set { m_nResponseErrorCode = value; }
		}
		#endregion

		#region Interface
		protected virtual void Dispose(bool disposing)
		{
			// When disposing is false, nothing is reset.
			if(disposing)
			{
				this.Release();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			// GC.SuppressFinalize tells the runtime that this object needs no finalization after
			// an explicit Dispose.
			GC.SuppressFinalize(this);
		}
		#endregion

		#region Field
		private int m_nErrorCode;
		private string m_strFile;
		private string m_strFunction;
		private int m_nLine;
		private string m_strLoginId;
		private string m_strFilePath;
		private long m_nFileSize;
		private string m_strParentId;
		private int m_nResponseStatusCode;
		private int m_nResponseErrorCode;
		#endregion
	}
	#endregion
}
