/*
 * Tests the disclaimer rules library without any window: a settings store and load round trip, and
 * rule selection by sender and recipients. FindDisclaimerRules goes through the container's rules
 * in the order they were added and collects those that match. A rule whose
 * ContinueProcessingAfterMe is false ends the search once it matches. The helpers build a minimal
 * active rule that accepts one sender address pattern, and call the search with a fresh cache,
 * filter options, tracking tree and log each time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ExchangeRulesLib;
using ExchangeRulesSupport;
using Xunit;

namespace ExchangeRules.Tests
{
    public class RulesLibTests
    {
        static CRuleDescDisclaimer SmtpRule(string name, string sender, bool continueAfter)
        {
            // Active is set so that only the sender filter decides whether the rule matches.
            var rule = new CRuleDescDisclaimer(name) { Active = true, ContinueProcessingAfterMe = continueAfter };
            rule.AcceptedSenders.Add(new CUserFilterSmtpAddress(sender, true));
            return rule;
        }

        static ICollection<CRuleDescDisclaimer> Find(CRuleDescContainer rules, string sender, params string[] recipients)
        {
            // A fresh ADCache and tracking tree on every call keep one test's lookups from
            // affecting another's.
            return rules.FindDisclaimerRules(
                new UserAddress(sender, UserAddress.EnumAddressType.typeSender),
                recipients.Select(r => new UserAddress(r, UserAddress.EnumAddressType.typeRecipient)),
                new ADCache(), new CUserFilterOptions(),
                new CTreeNode<CSelectionTrackItem>(new CSelectionTrackItem()), new TestLogFile());
        }

        [Fact]
        public void StoreAndLoadKeepEveryFilterKind()
        {
            // A unique temp file, deleted in the finally block whether the asserts pass or not.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dat");
            try
            {
                var settings = new CSettings { ConfigFilePath = path };
                // One rule carrying every filter kind, so a kind that Store or Load drops or
                // alters shows up in the comparison.
                var rule = new CRuleDescDisclaimer("All kinds") { Active = true, DisclaimerInsertOptions = EnumInsertOption.insertAfterResponse };
                var value = new ADValueString(); value.Add("Sales");
                var criteria = new ADPropertyCompareCriteria { AndCondition = true };
                criteria.Add(new ADPropertyCompareCriterion(new ADPropertyName("department", EnumADPropertyType.typeString, "Department"), value, EnumComparsionType.typeContains));
                rule.AcceptedSenders.Add(new CUserFilterSmtpAddress("*@example.com", false));
                rule.AcceptedSenders.Add(new CUserFilterAdGroup("CN=Sales,OU=Groups,DC=example,DC=com"));
                rule.AcceptedSenders.Add(new CUserFilterAdUser("CN=Ann,OU=Staff,DC=example,DC=com"));
                rule.AcceptedSenders.Add(new CUserFilterAdProperty(criteria));
                rule.ExcludedSenders.Add(new CUserFilterOrganizationalUnit("OU=Staff,DC=example,DC=com"));
                rule.AcceptedRecipients.Add(new CUserFilterExternalUser());
                rule.ExcludedRecipients.Add(new CUserFilterInternalUser());
                rule.ExcludedRecipients.Add(new CUserFilterSmtpAddressRecipients("boss@example.com", true));
                rule.ContentFilter.Add(new ContentFilter("confidential", ContentFilterSearchType.searchInSubject, false));
                settings.RulesContainer.Add(rule);
                settings.LogFile.LogLevel = EnumAgentLogLevel.Detailed;
                settings.Store();

                // A second CSettings reads the file back, so the checks go through Load and not
                // through objects still held in memory.
                var loaded = new CSettings { ConfigFilePath = path };
                loaded.Load();

                var back = (CRuleDescDisclaimer)loaded.RulesContainer.Single();
                Assert.Equal("All kinds", back.Name);
                Assert.Equal(EnumAgentLogLevel.Detailed, loaded.LogFile.LogLevel);
                // Filters are compared by their CondtionString output, in order.
                Assert.Equal(rule.AcceptedSenders.Select(f => f.CondtionString()), back.AcceptedSenders.Select(f => f.CondtionString()));
                Assert.Equal(rule.ExcludedSenders.Select(f => f.CondtionString()), back.ExcludedSenders.Select(f => f.CondtionString()));
                // Recipient filters of these kinds are compared by type alone.
                Assert.Equal(rule.AcceptedRecipients.Select(f => f.GetType()), back.AcceptedRecipients.Select(f => f.GetType()));
                Assert.Equal(rule.ExcludedRecipients.Select(f => f.CondtionString()), back.ExcludedRecipients.Select(f => f.CondtionString()));
                // The distinguished name converts to a canonical name: the DC parts joined by dots
                // give "example.com", then the OU "Groups", then the CN "Sales".
                Assert.Equal("example.com/Groups/Sales", ((CUserFilterAdGroup)back.AcceptedSenders[1]).GroupDistinguishedName.ToCanonicalName());
                Assert.Equal("confidential", back.ContentFilter.Single().Phrase);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void FindDisclaimerRulesPicksBySenderAddressAndStopsWhereARuleSaysSo()
        {
            var rules = new CRuleDescContainer();
            rules.Add(SmtpRule("Sales", "*@sales.example.com", true));
            rules.Add(SmtpRule("Everyone", "*@*", false));
            rules.Add(SmtpRule("Never reached", "*@*", true));

            // A sender in sales.example.com matches "Sales", which continues, then "Everyone",
            // which stops, so "Never reached" is not examined.
            Assert.Equal(new[] { "Sales", "Everyone" }, Find(rules, "ann@sales.example.com", "x@other.org").Select(r => r.Name));
            // Another sender skips "Sales", and the search still stops at "Everyone".
            Assert.Equal(new[] { "Everyone" }, Find(rules, "bob@example.com", "x@other.org").Select(r => r.Name));
        }

        [Fact]
        public void ExcludedRecipientsAndInactiveRulesAreNotChosen()
        {
            var rules = new CRuleDescContainer();
            var rule = SmtpRule("Outside only", "*@*", true);
            rule.ExcludedRecipients.Add(new CUserFilterSmtpAddressRecipients("*@example.com", true));
            rules.Add(rule);
            var inactive = SmtpRule("Off", "*@*", true);
            inactive.Active = false;
            rules.Add(inactive);

            // Every recipient is excluded, so the rule is not chosen, and the inactive rule never
            // is; the result is empty but not null.
            Assert.Empty(Find(rules, "ann@example.com", "bob@example.com"));
            // One recipient outside the excluded domain is enough for the rule to be chosen.
            Assert.Equal(new[] { "Outside only" }, Find(rules, "ann@example.com", "bob@example.com", "x@other.org").Select(r => r.Name));
            // An empty container gives null rather than an empty collection.
            Assert.Null(Find(new CRuleDescContainer(), "ann@example.com", "x@other.org"));
        }
    }
}
