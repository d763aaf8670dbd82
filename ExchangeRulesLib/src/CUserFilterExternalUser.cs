/*
 * Matches any user whom CUserFilterHelpers.IsAddressInternal does not treat as internal, and holds
 * no settings of its own. It reports OnlyOneInstanceAllowed as true and Editable as false, and
 * Clone simply makes a new instance.
 */
using System;

using ADDNAMESPACE = ExchangeRulesSupport;

namespace ExchangeRulesLib
{
		[Serializable]
		public class CUserFilterExternalUser:IUserFilter
		{
			#region IUserFilter Members
			public string DisplayName
			{
				get { return "External Users"; }
			}

			public string CondtionString()
			{
				return "External Users";
			}

			public IUserFilter Clone()
			{
				CUserFilterExternalUser retVal = new CUserFilterExternalUser();
				return retVal;
			}

			public bool MatchActiveDirectoryUser(ADDNAMESPACE.UserAddress userAddress
				, ADDNAMESPACE.ADCache cache
				, CUserFilterOptions options
				, CTreeNode<CSelectionTrackItem> selectionTrack
				, ADDNAMESPACE.IAgentLogFile logFile)
			{
				CTreeNode<CSelectionTrackItem> nodeCurrent = selectionTrack.AddChild(new CSelectionTrackItem());
				string strMessage = String.Format("Checking if user '{0}' is external one.", userAddress.SmtpAddress);
				logFile.LogInfo(strMessage, ADDNAMESPACE.EnumAgentLogLevel.usual);
				nodeCurrent.Data.AddMessage(strMessage);

				// The helper receives this node, so its own messages nest under this check.
				if (!CUserFilterHelpers.IsAddressInternal(userAddress, cache, options, logFile, nodeCurrent))
				{
					nodeCurrent.Data.AddMessage("User is external one.");
					return true;

				}
				nodeCurrent.Data.AddMessage("User is not external one.");
				return false;
			}

			public bool OnlyOneInstanceAllowed
			{
				get { return true; }
			}

			public bool Editable
			{
				get { return false; }
			}
			#endregion
		}
}
