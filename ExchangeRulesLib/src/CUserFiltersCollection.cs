/*
 * Treats a list of user filters as an OR: MatchActiveDirectoryUser returns true at the first
 * filter that matches, so later filters are not run and add nothing to the selection track, and an
 * empty list matches nobody. Clone copies each filter through that filter's own Clone.
 */
using System;
using System.Collections.Generic;

using ADDNAMESPACE = ExchangeRulesSupport;

namespace ExchangeRulesLib
{
		[Serializable]
		public class CUserFiltersCollection : List<IUserFilter>
		{
			public void Add(IUserFilter filter)
			{
				base.Add(filter);
			}

			public void Add(IEnumerable<IUserFilter> filters)
			{
				this.AddRange(filters);
			}

			public void Remove(IUserFilter filter)
			{
				base.Remove(filter);
			}

			public bool IsEmpty()
			{
				return this.Count < 1;
			}

			public CUserFiltersCollection Clone()
			{
				CUserFiltersCollection retVal = new CUserFiltersCollection();
				foreach (IUserFilter filter in this)
				{
					retVal.Add(filter.Clone());
				}
				return retVal;
			}

			public bool MatchActiveDirectoryUser(ADDNAMESPACE.UserAddress userAddress
				, ADDNAMESPACE.ADCache cache
				, CUserFilterOptions options
				, CTreeNode<CSelectionTrackItem> selectionTrack
				, ADDNAMESPACE.IAgentLogFile logFile)
			{
				foreach (IUserFilter filter in this)
				{
					if (filter.MatchActiveDirectoryUser(userAddress, cache, options, selectionTrack, logFile))
						return true;
				}
				return false;
			}
			
		}
}
