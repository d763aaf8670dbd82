/*
 * Holds one sender address and a list of recipient addresses, both set only by the constructor;
 * the list is kept by reference, so later changes made by the caller show through
 * RecipientAddresses.
 */
using System.Collections.Generic;

namespace ExchangeRulesLib
{
	public class CRuleSelectionCriteriaDisclaimer
	{
		string m_strSenderAddress;
		List<string> m_listRecipientAddresses;

		public CRuleSelectionCriteriaDisclaimer(string strSenderAddress, List<string> listRecipientAddresses)
		{
			m_strSenderAddress = strSenderAddress;
			m_listRecipientAddresses = listRecipientAddresses;
		}

		public string SenderAddress
		{
			get { return m_strSenderAddress; }
		}

		public List<string> RecipientAddresses
		{
			get { return m_listRecipientAddresses; }
		}
	}
}
