/*
 * Holds one version entry (a version string, a download URL and a port) with copy, value-equality
 * and reset operations, plus a static comparison of two dotted four-part version strings. Create
 * wraps construction so an allocation failure is logged and turned into a null result. Both
 * constructors run Clear, so fields start as empty strings and port 0 before any copy.
 * CheckVersion's return value says whether both strings parsed, while the ref argument carries the
 * comparison outcome. Disposal only resets the fields through Clear.
 */
using System;
using System.Diagnostics;
using Bratadex.Utils;
using System.Runtime.InteropServices;
namespace Bratadex.Velrinix.Data
{
	using Debug = System.Diagnostics.Debug;
	public class VersionData : IDisposable
	{
		/// <summary>
		/// Returns null on allocation failure; callers must check before use.
		/// </summary>
		public static VersionData Create()
		{
			VersionData versionData = null;
			try
			{
				versionData = new VersionData();
			}
			catch(OutOfMemoryException ex)
			{
				Debug.WriteLine(ex);

				// The exception is logged and swallowed, so versionData keeps its null initial
				// value and that is what the method returns.
				BaseLog.WriteErrorLogWithException(
					"VersionData.cpp",
					"Bratadex::Velrinix::Data::VersionData::Create",
					44,
					BaseError.GetErrorMessage((int)BaseError.Error.ALLOC),
					ex);
			}
			return versionData;
		}

		/// <summary>
		/// Returns false when either string is null, empty or unparsable, and then leaves bResult
		/// untouched. On success, bResult is true only if the server version is strictly newer.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool CheckVersion(ref bool bResult, string strClientVersion, string strServerVersion)
		{
			// Both emptiness checks run before any splitting, so Split is never reached with a
			// null string.
			if(string.IsNullOrEmpty(strClientVersion))
			{
				return false;
			}
			if(string.IsNullOrEmpty(strServerVersion))
			{
				return false;
			}

			string strClientVersionMajor = string.Empty;
			string strClientVersionMinor = string.Empty;
			string strClientVersionRevision = string.Empty;
			string strClientVersionBuild = string.Empty;
		
			// Parts past the fourth are ignored. A part that is not present stays empty, so
			// TryParse fails: "1.2.3" is rejected.
			string[] arrClientVersionSplit = strClientVersion.Split('.');
			for(int i = 0; i < arrClientVersionSplit.Length; i++)
			{
				switch(i)
				{
				case 0:
					strClientVersionMajor = arrClientVersionSplit[i];
					break;

				case 1:
					strClientVersionMinor = arrClientVersionSplit[i];
					break;

				case 2:
					strClientVersionRevision = arrClientVersionSplit[i];
					break;

				case 3:
					strClientVersionBuild = arrClientVersionSplit[i];
					break;
				}
			}
			int nClientVersionMajor = 0;
			int nClientVersionMinor = 0;
			int nClientVersionRevision = 0;
			int nClientVersionBuild = 0;
			// A part that is non-numeric or overflows int makes TryParse fail. For example,
			// "1.x.0.0" returns false.
			if(!int.TryParse(strClientVersionMajor, out nClientVersionMajor))
			{
				return false;
			}
			if(!int.TryParse(strClientVersionMinor, out nClientVersionMinor))
			{
				return false;
			}
			if(!int.TryParse(strClientVersionRevision, out nClientVersionRevision))
			{
				return false;
			}
			if(!int.TryParse(strClientVersionBuild, out nClientVersionBuild))
			{
				return false;
			}

			string strServerVersionMajor = string.Empty;
			string strServerVersionMinor = string.Empty;
			string strServerVersionRevision = string.Empty;
			string strServerVersionBuild = string.Empty;

			// The server string is split the same way; a trailing dot, as in "1.2.3.4.", yields an
			// empty fifth part that matches no case and is ignored.
			string[] arrServerVersionSplit = strServerVersion.Split('.');
			for(int j = 0; j < arrServerVersionSplit.Length; j++)
			{
				switch(j)
				{
				case 0:
					strServerVersionMajor = arrServerVersionSplit[j];
					break;

				case 1:
					strServerVersionMinor = arrServerVersionSplit[j];
					break;

				case 2:
					strServerVersionRevision = arrServerVersionSplit[j];
					break;

				case 3:
					strServerVersionBuild = arrServerVersionSplit[j];
					break;
				}
			}
			int nServerVersionMajor = 0;
			int nServerVersionMinor = 0;
			int nServerVersionRevision = 0;
			int nServerVersionBuild = 0;
			// These use the same rules as the client parts; int.TryParse with its default style
			// also accepts surrounding whitespace and a leading sign, so " 2" and "-1" count as
			// valid parts.
			if(!int.TryParse(strServerVersionMajor, out nServerVersionMajor))
			{
				return false;
			}
			if(!int.TryParse(strServerVersionMinor, out nServerVersionMinor))
			{
				return false;
			}
			if(!int.TryParse(strServerVersionRevision, out nServerVersionRevision))
			{
				return false;
			}
			if(!int.TryParse(strServerVersionBuild, out nServerVersionBuild))
			{
				return false;
			}

			if(nClientVersionMajor < nServerVersionMajor)
			{
				bResult = true;
			}
			else
			{
				if(nClientVersionMajor == nServerVersionMajor)
				{
					if(nClientVersionMinor < nServerVersionMinor)
					{
						bResult = true;
					}
					else
					{ 
						if(nClientVersionMinor == nServerVersionMinor)
						{
							if(nClientVersionRevision < nServerVersionRevision)
							{
								bResult = true;
							}
							else
							{
								if(nClientVersionRevision == nServerVersionRevision)
								{ 
									if(nClientVersionBuild < nServerVersionBuild)
									{
										bResult = true;
									}
									else
									{
										bResult = false;
									}
								}
								else
								{
									bResult = false;
								}
							}
						}
						else
						{
							bResult = false;
						}
					}
				}
				else
				{
					bResult = false;
				}
			}
			// Reached only after all eight parts parsed, and every branch above has set bResult.
			return true;
		}

		/// <summary>
		/// Clear runs before the copy so the fields are defined even before assignment.
		/// </summary>
		public VersionData(VersionData data)
		{
			Clear();
			op_Assign(data);
		}

		public VersionData()
		{
			Clear();
		}

		/// <summary>
		/// A shallow field copy; a null argument throws on the first dereference, before any field
		/// changes.
		/// </summary>
		public VersionData op_Assign(VersionData data)
		{
			m_strVersion = data.m_strVersion;
			m_strDownloadUrl = data.m_strDownloadUrl;
			m_nDownloadPort = data.m_nDownloadPort;
			return this;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool op_Equality(VersionData data)
		{
			// Strings compare by value, so distinct instances with equal text, URL and port are
			// equal; a null argument throws.
			return !(m_strVersion != data.m_strVersion)
				&& !(m_strDownloadUrl != data.m_strDownloadUrl)
				&& m_nDownloadPort == data.m_nDownloadPort;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool op_Inequality(VersionData data)
		{
			return !op_Equality(data);
		}

		/// <summary>
		/// Port 0 and empty strings mark an unset version entry.
		/// </summary>
		public void Clear()
		{
			m_strVersion = string.Empty;
			m_strDownloadUrl = string.Empty;
			m_nDownloadPort = 0;
		}

		public string Version
		{
			get { return m_strVersion; }
			set { m_strVersion = value; }
		}

		public string DownloadUrl
		{
			get { return m_strDownloadUrl; }
			set { m_strDownloadUrl = value; }
		}

		public int DownloadPort
		{
			get { return m_nDownloadPort; }
			set { m_nDownloadPort = value; }
		}

		/// <summary>
		/// Only clears the fields; the instance stays usable afterwards.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if(disposing) Clear();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private string m_strVersion;
		private string m_strDownloadUrl;
		private int m_nDownloadPort;
	}
}
