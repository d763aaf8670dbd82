/*
 * List type for old-format rules, read from version 1 settings files and converted by
 * CRuleDescContainer.
 */
using System;
using System.Collections.Generic;

namespace ExchangeRulesLib.Legacy
{
	[Serializable]
	public class CRuleDescContainerOld:List<CRuleDescOld>
	{
		public CRuleDescContainerOld()
		{}

		public bool HasRule(string strName)
		{
			return false;
		}

		public void FindRule(object ruleSelectionCriteria)
		{ }
	}
}
