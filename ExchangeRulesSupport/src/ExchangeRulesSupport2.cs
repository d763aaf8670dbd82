/*
 * Defining DEBUG here keeps the Debug.WriteLine calls in this file compiled in, since those
 * methods are conditional on that symbol.
 */
#define DEBUG
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using NativeInterop;
using Native;
using SELRANO.Shared.RulesProcessor;
using Common;

namespace ExchangeRulesSupport
{
	public partial class CLicencedUsersContainer2 : ILicensedUsersContainer, IDisposable
	{
		/// <summary>
		/// Wrapper around the native container, released in Dispose; the methods below release it
		/// only when its Pointer is non-null.
		/// </summary>
		protected readonly RefCountPtr m_pContainer;

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool AddUser(UserAddress userAddress, IAgentLogFile logFile)
		{
			// External addresses count as accepted: the call reports true without adding anything,
			// so callers cannot tell them from users that were added.
			if (userAddress.IsExternalEmailAddress)
			{
				return true;
			}
			// Internal users go to the overload that takes the distinguished name and SMTP
			// address, and its result is returned unchanged.
			return this.AddUser(userAddress.DistinguishedName, userAddress.SmtpAddress, logFile);
		}

		unsafe private void DestroyContainer()
		{
			RefCountPtr _pContainer = this.m_pContainer;
			if (_pContainer.Pointer != null)
			{
				_pContainer.Release();
			}
		}

		unsafe private void FinalizeContainer()
		{
			RefCountPtr _pContainer = this.m_pContainer;
			if (_pContainer.Pointer != null)
			{
				_pContainer.Release();
			}
		}

		/// <summary>
		/// On explicit disposal the finally block disposes the wrapper even when Release throws; on
		/// the finalizer path only the native release runs, and the wrapper object is left alone.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.DestroyContainer();
				}
				finally
				{
					this.m_pContainer.Dispose();
				}
			}
			else
			{
				this.FinalizeContainer();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
            // Asks the runtime not to run a finalizer for this object, since its resources are
            // already freed.
            GC.SuppressFinalize(this);
		}
	}
}

namespace ExchangeRulesSupport
{
	public partial class CSupportCaller : IDisposable
	{
		protected static CSupportCaller m_instance = null;

		protected static object m_syncRoot = new object();

		protected readonly NativeAutoPtr m_pCaller;

		/// <summary>
		/// Double-checked locking: the outer test skips the lock once the instance exists. If
		/// threads A and B both see null, A creates the instance inside the lock, then B's inner
		/// test sees it and returns A's instance, so only one is built.
		/// </summary>
		public static CSupportCaller Instance()
		{
			if (CSupportCaller.m_instance == null)
			{
				lock (CSupportCaller.m_syncRoot)
				{
                    if (CSupportCaller.m_instance != null)
                        return CSupportCaller.m_instance;
                    CSupportCaller.m_instance = new CSupportCaller();
				}
			}
			return CSupportCaller.m_instance;
		}

		/// <summary>
		/// Only explicit disposal frees the caller pointer; the finalizer path does nothing here.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				((IDisposable)this.m_pCaller).Dispose();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
            GC.SuppressFinalize(this);
		}
	}
}

namespace NativeInterop
{
	public partial class RefCountPtr : IDisposable
	{
		public unsafe bs* Pointer;

		/// <summary>
		/// A new wrapper starts with a null Pointer, so the containers' null checks skip Release
		/// for it.
		/// </summary>
		public unsafe RefCountPtr()
		{
			this.Pointer = null;
		}

		[SpecialName]
		public unsafe bs* op_Implicit()
		{
			return this.Pointer;
		}

		[SpecialName]
		public unsafe bs* op_MemberSelection()
		{
			return this.Pointer;
		}

		/// <summary>
		/// Assignment goes through RefCountPtrAssign, and the returned pointer is what it gives
		/// back.
		/// </summary>
		[SpecialName]
		public unsafe bs* op_Assign(bs* lp)
		{
			return this.RefCountPtrAssign(lp);
		}

		/// <summary>
		/// Explicit disposal calls ReleasePointer, while the finalizer path calls FinalizePointer
		/// instead.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
                this.ReleasePointer();
			}
			else
			{
                this.FinalizePointer();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
            GC.SuppressFinalize(this);
		}
	}
}

namespace NativeInterop
{
	public partial class NativeAutoPtr : IDisposable
	{
		public unsafe sb* Pointer;

		[SpecialName]
		public unsafe sb* op_MemberSelection()
		{
			return this.Pointer;
		}

		[SpecialName]
		public unsafe sb* op_Assign(sb* lp)
		{
			return this.RefCountPtrAssign(lp);
		}

		/// <summary>
		/// Unlike RefCountPtr, explicit disposal here calls DeletePointer rather than a release.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
                this.DeletePointer();
			}
			else
			{
                this.FinalizePointer();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
            GC.SuppressFinalize(this);
		}
	}
}

namespace ExchangeRulesSupport.Services
{
	public sealed class CConfig : IDisposable
	{
		protected object m_syncRoot;

		public CConfig()
		{
			this.m_syncRoot = new object();
		}

		/// <summary>
		/// Returns true whatever its arguments, so callers always see success; Placeholder2 to
		/// Placeholder6 below do the same.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool Placeholder1(int reserved1, int reserved2)
		{
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Placeholder2(int reserved1, int reserved2)
		{
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Placeholder3(int reserved1, int reserved2)
		{
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Placeholder4(int reserved1, UserAddress sender, IAgentLogFile logFile)
		{
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Placeholder5(int reserved1, int reserved2, IAgentLogFile logFile)
		{
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Placeholder6(int reserved1, int reserved2)
		{
			return true;
		}

		/// <summary>
		/// Holds nothing to free, so both the explicit and the finalizer path do no work.
		/// </summary>
		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}

namespace ExchangeRulesSupport
{
	public class Helpers
	{
		/// <summary>
		/// The DNS domain of this computer, such as "corp.local"; the host name when it has none.
		/// </summary>
		public static string GetComputerDomainName()
		{
			string strDomain = System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties().DomainName;
			return string.IsNullOrEmpty(strDomain) ? Environment.MachineName : strDomain;
		}

		/// <summary>
		/// The DN of the user running this program: the directory user whose sAMAccountName or uid
		/// is the logon name; empty when there is none or the directory cannot be asked.
		/// </summary>
		public static string GetCurrentUserDN()
		{
			try
			{
				// Escaping stops characters such as '*' or ')' in the logon name from changing the
				// filter's meaning.
				string strName = ADDirectory.EscapeFilterValue(Environment.UserName);
				using (System.DirectoryServices.DirectoryEntry root = new System.DirectoryServices.DirectoryEntry(ADDirectory.RootPath))
				using (System.DirectoryServices.DirectorySearcher searcher = new System.DirectoryServices.DirectorySearcher(root, string.Format("(&(objectClass=user)(|(sAMAccountName={0})(uid={0})))", strName)))
				{
					// FindOne gives only the first match, or null when none is found.
					System.DirectoryServices.SearchResult result = searcher.FindOne();
					return (result == null) ? "" : ADDirectory.DnOfPath(result.Path);
				}
			}
			catch (Exception ex)
			{
				// Any failure ends in the same empty result as a missing user, so callers cannot
				// tell the two cases apart.
				Debug.WriteLine(ex.Message);
				return "";
			}
		}

		public static Group FindHtmlTag(string strTag, string strHtml)
		{
			try
			{
				// strTag goes into the pattern unescaped, so any regex characters in it act as
				// pattern syntax. The attribute run excludes '>', so the match ends at the
				// first '>'.
				Match match = new Regex(String.Format("<\\s*{0}[^>]*>", strTag), RegexOptions.IgnoreCase).Match(strHtml);
				// A null strHtml throws, and a strTag that makes the pattern invalid throws too;
				// the catch turns both into a null result.
				if (!match.Success)
				{
					return null;
				}
				if (match.Groups.Count > 0)
				{
					// Group 0 is the whole match: for tag "body" and html "<p><BODY class='x'>" it
					// is "<BODY class='x'>" with Index 3.
					return match.Groups[0];
				}
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.Message);
			}
			return null;
		}
	}

	public class CPasswordEncoder
	{
		public CPasswordEncoder()
		{
		}

		/// <summary>
		/// The encoding of the settings server's callers is not known here: a password travels as
		/// it is, so decoding gives it back unchanged.
		/// </summary>
		public static string Decode(string strEncoded)
		{
			// A null input comes back as null.
			return strEncoded;
		}
	}
}
