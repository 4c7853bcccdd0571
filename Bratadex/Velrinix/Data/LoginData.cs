/*
 * Holds one signed-in user's session, account, login, nickname and e-mail strings plus three
 * single-character codes, with copy, field-by-field comparison and reset. Every constructor goes
 * through Clear, so a new instance holds empty strings and '\0' codes rather than nulls, and
 * Dispose just resets them again.
 */
using System;
using System.Diagnostics;
using Bratadex.Utils;
using System.Runtime.InteropServices;
namespace Bratadex.Velrinix.Data
{
	using Debug = System.Diagnostics.Debug;
	public class LoginData : IDisposable
	{
		/// <summary>
		/// Returns null instead of throwing when allocation fails with OutOfMemoryException, after
		/// writing the exception to debug output and the error log, so callers must check the
		/// result.
		/// </summary>
		public static LoginData Create()
		{
			LoginData loginData = null;
			try
			{
				loginData = new LoginData();
			}
			catch(OutOfMemoryException ex)
			{
				Debug.WriteLine(ex);

				BaseLog.WriteErrorLogWithException(
					"LoginData.cpp", 
					"Bratadex::Velrinix::Data::LoginData::Create", 
					45, 
					BaseError.GetErrorMessage((int)BaseError.Error.ALLOC), 
					ex);
			}
			return loginData;
		}

		/// <summary>
		/// Clear runs first so the fields hold defined values; op_Assign then overwrites all eight,
		/// and a null argument throws NullReferenceException.
		/// </summary>
		public LoginData(LoginData data)
		{
			Clear();
			op_Assign(data);
		}

		public LoginData()
		{
			Clear();
		}

		/// <summary>
		/// Strings are immutable, so sharing the source's references still yields an independent
		/// copy; returning this lets calls chain.
		/// </summary>
		public LoginData op_Assign(LoginData data)
		{
			m_strSessionId = data.m_strSessionId;
			m_strAccountId = data.m_strAccountId;
			m_strLoginId = data.m_strLoginId;
			m_strNickname = data.m_strNickname;
			m_strEmail = data.m_strEmail;
			this.m_cRegistration = data.m_cRegistration;
			this.m_cAuthority = data.m_cAuthority;
			this.m_cUserStatus = data.m_cUserStatus;
			return this;
		}

		/// <summary>
		/// This is an ordinary method, so == on two LoginData references still compares identity;
		/// strings compare by ordinal value, codes by code unit.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool op_Equality(LoginData data)
		{
			return !(m_strSessionId != data.m_strSessionId)
				&& !(m_strAccountId != data.m_strAccountId)
				&& !(m_strLoginId != data.m_strLoginId)
				&& !(m_strNickname != data.m_strNickname)
				&& !(m_strEmail != data.m_strEmail)
				&& this.m_cRegistration == data.m_cRegistration
				&& this.m_cAuthority == data.m_cAuthority
				&& this.m_cUserStatus == data.m_cUserStatus;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool op_Inequality(LoginData data)
		{
			return !op_Equality(data);
		}

		public void Clear()
		{
			m_strSessionId = string.Empty;
			m_strAccountId = string.Empty;
			m_strLoginId = string.Empty;
			m_strNickname = string.Empty;
			m_strEmail = string.Empty;
			this.m_cRegistration = '\0';
			this.m_cAuthority = '\0';
			this.m_cUserStatus = '\0';
		}

		public string SessionId
		{
			get { return m_strSessionId; }
			set { m_strSessionId = value; }
		}

		public string AccountId
		{
			get { return m_strAccountId; }
			set { m_strAccountId = value; }
		}

		public string LoginId
		{
			get { return m_strLoginId; }
			set { m_strLoginId = value; }
		}

		public string Nickname
		{
			get { return m_strNickname; }
			set { m_strNickname = value; }
		}

		public string Email
		{
			get { return m_strEmail; }
			set { m_strEmail = value; }
		}

		/// <summary>
		/// MarshalAs U2 makes each code cross interop as an unsigned 16-bit value.
		/// </summary>
		public char Registration
		{
			[return: MarshalAs(UnmanagedType.U2)]
			get { return this.m_cRegistration; }
			[param: MarshalAs(UnmanagedType.U2)]
			set { this.m_cRegistration = value; }
		}

		public char Authority
		{
			[return: MarshalAs(UnmanagedType.U2)]
			get { return this.m_cAuthority; }
			[param: MarshalAs(UnmanagedType.U2)]
			set { this.m_cAuthority = value; }
		}

		public char UserStatus
		{
			[return: MarshalAs(UnmanagedType.U2)]
			get { return this.m_cUserStatus; }
			[param: MarshalAs(UnmanagedType.U2)]
			set { this.m_cUserStatus = value; }
		}

		/// <summary>
		/// Nothing is released; disposing only resets the fields through Clear, and the object
		/// stays usable afterward.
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

		private string m_strSessionId;
		private string m_strAccountId;
		private string m_strLoginId;
		private string m_strNickname;
		private string m_strEmail;
		private char m_cRegistration;
		private char m_cAuthority;
		private char m_cUserStatus;
	}
}
