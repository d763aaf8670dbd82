/*
 * Contract for one user condition: a match test that records its steps in the selection track,
 * text describing the condition, a copy, and flags for list limits and editing.
 */
using ADDNAMESPACE = ExchangeRulesSupport;

namespace ExchangeRulesLib
{
	public interface IUserFilter
	{
		string DisplayName { get; }

		string CondtionString();

		IUserFilter Clone();

		bool MatchActiveDirectoryUser(ADDNAMESPACE.UserAddress userAddress
			, ADDNAMESPACE.ADCache cache
			, CUserFilterOptions options
			, CTreeNode<CSelectionTrackItem> selectionTrack
			, ADDNAMESPACE.IAgentLogFile logFile);

		bool OnlyOneInstanceAllowed { get; }

		bool Editable { get; }
	}
}
