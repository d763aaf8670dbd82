/*
 * Holds the ordered rule list and picks the disclaimer rules that apply to one message.
 * FindDisclaimerRules walks the rules in list order, skips inactive and non-disclaimer rules,
 * requires the sender to avoid the blocked senders and match the accepted senders, and requires at
 * least one recipient to pass MatchRecipients. Each selected rule is added to the result, and a
 * selected rule whose ContinueProcessingAfterMe is false ends the search. Every check writes its
 * steps into the selection-track tree passed in, which records why each rule was taken or skipped.
 */
using System;
using System.Collections.Generic;

using ADDNAMESPACE = ExchangeRulesSupport;
using ExchangeRulesLib.Legacy;

namespace ExchangeRulesLib
{
		[Serializable]
		public class CRuleDescContainer : List<CRuleDesc>
		{
			public CRuleDescContainer()
			{}

			/// <summary>
			/// Null entries are dropped; the rest are converted one by one and keep their original
			/// order.
			/// </summary>
			public CRuleDescContainer(CRuleDescContainerOld rules)
			: base()
			{
				foreach (CRuleDescDisclaimerOld rule in rules)
				{
					if (rule == null) continue;
					CRuleDescDisclaimer ruleDisclaimer = new CRuleDescDisclaimer(rule);
					this.Add(ruleDisclaimer);
				}
			}

			/// <summary>
			/// Stops at the first rule whose name equals the one given.
			/// </summary>
			public bool HasRule(string strName)
			{
				foreach(CRuleDesc rule in this)
				{
					if (rule.Name == strName) return true;
				}
				return false;
			}

            /// <summary>
            /// Returns true as soon as one recipient is accepted, so the remaining recipients are
            /// neither checked nor tracked. A recipient matched by the blocked list is skipped
            /// before the accepted list is consulted, so blocking wins over acceptance, and an
            /// empty accepted list accepts the first recipient that is not blocked. Example: with
            /// recipients A, which is blocked, and B, which is in the accepted list, A is skipped
            /// and B gives true; with A alone the result is false, as it is for no recipients at
            /// all.
            /// </summary>
            protected bool MatchRecipients(CRuleDescDisclaimer ruleDisclaimer
                , IEnumerable<ADDNAMESPACE.UserAddress> recipients
                , ADDNAMESPACE.ADCache cache
                , CUserFilterOptions options
                , CTreeNode<CSelectionTrackItem> nodeRoot
				, ADDNAMESPACE.IAgentLogFile logFile)
			{
				bool bRetVal = false;
				// Check recipients
				CUserFiltersCollection colIgnoredRecipients = ruleDisclaimer.ExcludedRecipients;
				CUserFiltersCollection colAcceptedRecipients = ruleDisclaimer.AcceptedRecipients;

				foreach (ADDNAMESPACE.UserAddress recipient in recipients)
				{
					CTreeNode<CSelectionTrackItem> nodeRecipientCheck 
						= nodeRoot.AddChild(new CSelectionTrackItem(String.Format("Checking recipient '{0}'.", recipient.SmtpAddress)));
					CTreeNode<CSelectionTrackItem> nodeExcludedRecipients
						= nodeRecipientCheck.AddChild(new CSelectionTrackItem("Checking blocked recipients"));
					// The empty check only chooses the track message; an empty collection matches
					// nobody anyway.
					if (colIgnoredRecipients.IsEmpty())
						nodeExcludedRecipients.AddChild(new CSelectionTrackItem("No blocked recipients defined. Recipient is not blocked."));
					else
					{
						if (colIgnoredRecipients.MatchActiveDirectoryUser(recipient, cache, options, nodeExcludedRecipients, logFile))
						{
							// Current recipient is excluded so go to the next one.
							nodeRecipientCheck.AddChild(new CSelectionTrackItem("Recipient is not accepted."));
							continue;
						}
					}
					CTreeNode<CSelectionTrackItem> nodeAcceptedRecipients
						= nodeRecipientCheck.AddChild(new CSelectionTrackItem("Checking accepted recipients."));
					// If there are no accepted recipient addresses defined than all of them are accepted
					if (colAcceptedRecipients.IsEmpty())
					{
						nodeAcceptedRecipients.AddChild(new CSelectionTrackItem(String.Format(" '{0}' matches accepted recipients list because the list is empty.", recipient.SmtpAddress)));
						nodeRecipientCheck.AddChild(new CSelectionTrackItem("Recipient is accepted."));
						bRetVal = true;
						break;
					}
					bool bMatchRecipients = colAcceptedRecipients.MatchActiveDirectoryUser(recipient, cache, options, nodeAcceptedRecipients, logFile);
					if (bMatchRecipients)
					{
						nodeRecipientCheck.AddChild(new CSelectionTrackItem("Recipient is accepted."));
						bRetVal = true;
						break;
					}
					nodeRecipientCheck.AddChild(new CSelectionTrackItem("Recipient is not accepted."));
				}
				return bRetVal;
			}

			public ICollection<CRuleDescDisclaimer> FindDisclaimerRules(
				ADDNAMESPACE.UserAddress senderAddress,
				IEnumerable<ADDNAMESPACE.UserAddress> recipients,
				ADDNAMESPACE.ADCache cache,
				CUserFilterOptions options,
				CTreeNode<CSelectionTrackItem> selectionTrack,
				ADDNAMESPACE.IAgentLogFile logFile)
			{
				// An empty container yields null rather than an empty list, so callers must handle
				// both null and an empty result.
				if (Count < 1) return null;

				List<CRuleDescDisclaimer> retVal = new List<CRuleDescDisclaimer>();

				foreach (CRuleDesc rule in this)
				{
					try
					{
						if (!rule.Active)
						{
							selectionTrack.AddChild(new CSelectionTrackItem(String.Format("'{0}': rule is not active.", rule.Name)));
							continue;
						}

						// Config data of Disclaimer rule.
						CRuleDescDisclaimer ruleDisclaimer = rule as CRuleDescDisclaimer;
						// If this is not disclaimer rule go to the next rule.
						if (ruleDisclaimer == null) continue;

						// Non-disclaimer rules are skipped above without a track entry; only
						// disclaimer rules get a node, and the sender and recipient checks nest
						// under it.
						CTreeNode<CSelectionTrackItem> nodeRuleCheck 
							= selectionTrack.AddChild(new CSelectionTrackItem(String.Format("Checking rule '{0}'", rule.Name)));

						#region Check sender matching
						// Check senders
						CTreeNode<CSelectionTrackItem> nodeExcludedSenders
							= nodeRuleCheck.AddChild(new CSelectionTrackItem("Checking blocked senders."));
						
						CUserFiltersCollection colExcludedSenders = ruleDisclaimer.ExcludedSenders;

						// A sender matched by the blocked list drops the rule before the accepted
						// senders are checked.
						if (colExcludedSenders.IsEmpty())
							nodeExcludedSenders.AddChild(new CSelectionTrackItem("No blocked sender defined."));
						else
						{
							// If this sender is excluded go to the next rule
							if (colExcludedSenders.MatchActiveDirectoryUser(senderAddress, cache, options, nodeExcludedSenders, logFile))
								continue;
						}

						CTreeNode<CSelectionTrackItem> nodeAcceptedSenders = 
							nodeRuleCheck.AddChild(new CSelectionTrackItem("Checking accepted senders."));
						CUserFiltersCollection colAcceptedSenders = ruleDisclaimer.AcceptedSenders;
						if (colAcceptedSenders.IsEmpty())
							nodeAcceptedSenders.AddChild(new CSelectionTrackItem("This rule accepts any sender."));
						else
						{
							// if this sender does not match then go to the next rule
							if (!colAcceptedSenders.MatchActiveDirectoryUser(senderAddress
								, cache
								, options
								, nodeAcceptedSenders
								, logFile))
								continue;
						}
						#endregion

						// Check recipients
						bool bRecipientsMatch = MatchRecipients(ruleDisclaimer
                            ,recipients
                            ,cache
                            ,options
                            ,nodeRuleCheck
							,logFile);

						if (!bRecipientsMatch) continue;

						// Sender and recipient match the rule so put it to the colection.
						selectionTrack.AddChild(new CSelectionTrackItem(String.Format("Rule '{0}' selected.", rule.Name)));
						// Rules that fail the checks never stop the search. Example: with R1
						// (continue true), R2 (continue false) and R3, where R1 and R2 both match,
						// the result is R1 then R2, and R3 is never checked.
						retVal.Add(ruleDisclaimer);

						// If this is the last rule to check then return.
						if (!rule.ContinueProcessingAfterMe)
							return retVal;
					}
					catch (Exception ex)
					{
						// Any failure while checking a rule is rethrown with the rule's name
						// attached and ends the whole search, so later rules go unchecked.
						throw new Exception(String.Format("Error checking selection criteria for rule '{0}'", rule.Name), ex);
					}
				}
				return retVal;
			}
		}

}
