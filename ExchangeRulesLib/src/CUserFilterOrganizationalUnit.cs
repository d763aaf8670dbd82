/*
 * Matches users whose distinguished name falls under one organizational unit. The user's DN is
 * resolved through CUserFilterHelpers and tested against the stored unit DN; an unresolved user,
 * given as an empty DN, never matches. Each call logs the start and adds a track node with a start
 * and a result message.
 */
using System;

using ADDNAMESPACE = ExchangeRulesSupport;

namespace ExchangeRulesLib
{
		[Serializable]
		/// <summary>
		/// This class is used to check weather the user belongs to the Active Directory OU
		/// </summary>
		public class CUserFilterOrganizationalUnit : IUserFilter
		{
			private ADDNAMESPACE.ADDistinguishedName m_dn;

			public CUserFilterOrganizationalUnit()
			{
				m_dn = new ADDNAMESPACE.ADDistinguishedName();
			}
			public CUserFilterOrganizationalUnit(string strDn)
			{
				m_dn = new ADDNAMESPACE.ADDistinguishedName(strDn);
			}

			public ADDNAMESPACE.ADDistinguishedName DistinguishedName
			{
				get { return m_dn; }
				set { m_dn = value; }
			}

			public string DisplayName
			{
				get { return "Organizational Unit"; }
			}

			public string CondtionString()
			{
				return m_dn.ToCanonicalName();
			}

			public IUserFilter Clone()
			{
				// string.Copy gives the new filter its own string, and the DN object is new in
				// either case.
				return new CUserFilterOrganizationalUnit(string.Copy(m_dn.Value()));
			}

			public bool MatchActiveDirectoryUser(ADDNAMESPACE.UserAddress userAddress
				, ADDNAMESPACE.ADCache cache
				, CUserFilterOptions options
				, CTreeNode<CSelectionTrackItem> selectionTrack
				, ADDNAMESPACE.IAgentLogFile logFile)
			{
				bool bRetVal = false;

				CTreeNode<CSelectionTrackItem> nodeRoot = selectionTrack.AddChild(new CSelectionTrackItem());
				string strMessage = String.Format("Checking if user '{0}' belongs to organizational unit '{1}'"
					, userAddress.SmtpAddress, m_dn.ToCanonicalName());
				logFile.LogInfo(strMessage, ADDNAMESPACE.EnumAgentLogLevel.usual);
				nodeRoot.Data.AddMessage(strMessage);

				string strObjectDN = CUserFilterHelpers.GetObjectDN(userAddress, cache, options, logFile);
				if (strObjectDN.Length > 0)
				{
					ADDNAMESPACE.ADDistinguishedName dnTest = new ADDNAMESPACE.ADDistinguishedName(strObjectDN);
					// Contains is called on the user's DN with the unit's DN as its argument; the
					// containment rule itself lives in ADDistinguishedName.
					if (dnTest.Contains(m_dn))
						bRetVal = true;
				}

				if (bRetVal)
					nodeRoot.Data.AddMessage("User matches ActiveDirectory user.");
				else
					nodeRoot.Data.AddMessage("User does not match ActiveDirector user.");

				return bRetVal;
			}

			public bool OnlyOneInstanceAllowed
			{
				get { return false; }
			}

			public bool Editable
			{
				get { return true; }
			}
		}
}
