/*
 * Matches a user against membership in one Active Directory group given by its distinguished name.
 * The user's cache record of group results is checked first. On a miss, the user's DN is looked
 * up, the group object is bound and asked whether that DN belongs to it, and the result, true or
 * false, is stored back into the user's cache record when one exists. Each call logs the start and
 * adds a track node that collects the start message, any bind error and the final result.
 */
using System;
using System.IO;

using ADDNAMESPACE = ExchangeRulesSupport;

namespace ExchangeRulesLib
{
		[Serializable]
		/// <summary>
		/// This class is used to check weather the user belongs to the Active Directory Group
		/// </summary>
		public class CUserFilterAdGroup : IUserFilter
		{
			ADDNAMESPACE.ADDistinguishedName m_dn;

			public CUserFilterAdGroup()
			{
				m_dn = new ADDNAMESPACE.ADDistinguishedName();
			}

			public CUserFilterAdGroup(string strGroupDn)
			{
				m_dn = new ADDNAMESPACE.ADDistinguishedName(strGroupDn);
			}

			public ADDNAMESPACE.ADDistinguishedName GroupDistinguishedName
			{
				get { return m_dn; }
				set { m_dn = value; }
			}

			public string DisplayName
			{
				get { return "Active Directory Group"; }
			}

			public string CondtionString()
			{
				return m_dn.ToCanonicalName();
			}

			public bool MatchActiveDirectoryUser(ADDNAMESPACE.UserAddress userAddress
				, ADDNAMESPACE.ADCache cache
				, CUserFilterOptions options
				, CTreeNode<CSelectionTrackItem> selectionTrack
				, ADDNAMESPACE.IAgentLogFile logFile)
			{
				bool bRetVal = false;

				CTreeNode<CSelectionTrackItem> nodeRoot = selectionTrack.AddChild(new CSelectionTrackItem());
				string strMessage = String.Format("Checking if user '{0}' belongs to group '{1}'"
					, userAddress.SmtpAddress, m_dn.ToCanonicalName());
				logFile.LogInfo(strMessage, ADDNAMESPACE.EnumAgentLogLevel.usual);
				nodeRoot.Data.AddMessage(strMessage);

				string strUserDn = "";
				bool bCached = false;

				ADDNAMESPACE.UserAdData aduser = cache.GetUser(userAddress, logFile);

				if (aduser != null)
				{
					// On a hit, bRetVal already holds the cached answer and no directory call is
					// made.
					if (aduser.Groups.FindRecord(m_dn.Value(), out bRetVal))
					{
						logFile.LogInfo(string.Format("AD Group Filter: info about '{0}' membership in '{1}' found in cache. Result: {2}"
							, userAddress.SmtpAddress
							, m_dn.ToString()
							, bRetVal)
							, ADDNAMESPACE.EnumAgentLogLevel.usual);
						bCached = true;
					}
				}

				if (!bCached)
				{
					// Get user's dn
					strUserDn = CUserFilterHelpers.GetObjectDN(userAddress, cache, options, logFile);

					// No group is bound or queried when the user's DN is empty.
					if (strUserDn.Length > 0)
					{
						ADDNAMESPACE.ADGroup adGroup = null;
						// A failure to bind the group is not rethrown; its message is flattened to
						// one line and placed in the track, and no membership query is made.
						try { adGroup = ADDNAMESPACE.ADGroup.ADsGetObject(m_dn.Value()); }
						catch (Exception ex)
						{
							string strError = ex.Message;
							strError = strError.Replace("\n", " ");
							strError = strError.Replace("\r", "");
							nodeRoot.Data.AddMessage(strError);
						}
						if (adGroup != null)
							bRetVal = adGroup.UserBelongsToGroup(strUserDn);
					}
					// Save result of this check in cache
					if (aduser != null)
						aduser.Groups.AddItem(m_dn.Value(), bRetVal);
				}

				if (bRetVal)
					nodeRoot.Data.AddMessage(String.Format("User '{0}', '{1}' belongs to group {2}.", userAddress.SmtpAddress, strUserDn, m_dn.ToString()));
				else
					nodeRoot.Data.AddMessage(String.Format("User '{0}', '{1}' does not belong to group {2}.", userAddress.SmtpAddress, strUserDn, m_dn.ToString()));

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

			/// <summary>
			/// The copy is rebuilt from the DN string, so it gets its own DN object.
			/// </summary>
			public IUserFilter Clone()
			{
				CUserFilterAdGroup retVal 
					= new CUserFilterAdGroup(m_dn.Value());
				return retVal;
			}
		}
}
