/*
 * Matches a user against one chosen Active Directory user by resolving the user's distinguished
 * name through CUserFilterHelpers and comparing it with the stored DN. Unlike the group filter, it
 * keeps no cached result. Each call logs the start and adds a track node with a start and a result
 * message.
 */
using System;
using System.IO;
using ADDNAMESPACE = ExchangeRulesSupport;

namespace ExchangeRulesLib
{
		[Serializable]
		/// <summary>
		/// This class is used to check weather the user has been chosen in Active Directory browser
		/// </summary>
		public class CUserFilterAdUser : IUserFilter
		{
			ADDNAMESPACE.ADDistinguishedName m_dn;
			public CUserFilterAdUser()
			{
				m_dn = new ADDNAMESPACE.ADDistinguishedName();
			}

			public CUserFilterAdUser(string strUserDn)
			{
				m_dn = new ADDNAMESPACE.ADDistinguishedName(strUserDn);
			}

			public ADDNAMESPACE.ADDistinguishedName DistinguishedName
			{
				get { return m_dn;}
				set { m_dn = value; }
			}
			
			public string DisplayName
			{
				get { return "Active Directory User"; }
			}

			public string CondtionString()
			{
				return m_dn.ToCanonicalName();
			}

			/// <summary>
			/// The copy is rebuilt from the DN string, so it gets its own DN object.
			/// </summary>
			public IUserFilter Clone()
			{
				return new CUserFilterAdUser(m_dn.Value());
			}

			public bool MatchActiveDirectoryUser(ADDNAMESPACE.UserAddress userAddress
				, ADDNAMESPACE.ADCache cache
				, CUserFilterOptions options
				, CTreeNode<CSelectionTrackItem> selectionTrack
				, ADDNAMESPACE.IAgentLogFile logFile)
			{
				bool bRetVal = false;
				CTreeNode<CSelectionTrackItem> nodeRoot = selectionTrack.AddChild(new CSelectionTrackItem());
				string strMessage = String.Format("Checking if user '{0}' matches ActiveDirecory user '{1}'"
					, userAddress.SmtpAddress, m_dn.ToCanonicalName());
				logFile.LogInfo(strMessage, ADDNAMESPACE.EnumAgentLogLevel.usual);
				nodeRoot.Data.AddMessage(strMessage);

				// An empty DN, given when the user cannot be resolved, leaves the result false.
				string strObjectDN = CUserFilterHelpers.GetObjectDN(userAddress, cache, options, logFile);
				if (strObjectDN.Length > 0)
				{
					ADDNAMESPACE.ADDistinguishedName dnTest = new ADDNAMESPACE.ADDistinguishedName(strObjectDN);
					// The comparison rules belong to ADDistinguishedName.Equals; this filter adds
					// none of its own.
					if (dnTest.Equals(m_dn))
						bRetVal = true;
				}

				if (bRetVal)
					nodeRoot.Data.AddMessage(String.Format("User '{0}', '{1}' matches ActiveDirectory user {2}.", userAddress.SmtpAddress, strObjectDN, m_dn.ToString()));
				else
					nodeRoot.Data.AddMessage(String.Format("User '{0}', '{1}' does not match ActiveDirector user. {2}", userAddress.SmtpAddress, strObjectDN, m_dn.ToString()));

				return bRetVal;
			}

			public bool OnlyOneInstanceAllowed
			{
				get {return false; }
			}

			public bool Editable
			{
				get { return true; }
			}
		}
}
