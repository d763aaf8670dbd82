/*
 * Checks which senders and recipients the directory-backed user filters choose, against a live
 * LDAP directory. The class fixture either uses a directory already named in the environment
 * setting or starts a local slapd through a bash script. It then publishes the server's address in
 * that setting and stops the server on dispose. Each test wraps one filter in a container holding
 * one active disclaimer rule and asks the container for the rules that match a sender and a single
 * recipient. A non-empty answer means the filter chose the address.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ExchangeRulesLib;
using ExchangeRulesSupport;
using Xunit;

namespace ExchangeRules.Tests
{
    /// <summary>
    /// The directory the filters ask: the one EXCHANGERULES_DIRECTORY names (.ci/run starts it),
    /// else slapd started here from stubs/ldap with the data of stubs/ldap/data.ldif.
    /// </summary>
    public class DirectoryFixture : IDisposable
    {
        /// <summary>
        /// Path of the start/stop script; it stays null when an outside directory was already
        /// configured, and Dispose relies on that to decide whether there is anything to stop.
        /// </summary>
        readonly string m_strScript;

        public DirectoryFixture()
        {
            // A preset setting means the fixture owns no server, so it neither starts one nor
            // clears the setting afterwards.
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable(ADDirectory.SettingName)))
                return;
            // Resolved from the test assembly's base directory two levels up, so the path depends
            // on the build output layout.
            m_strScript = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "stubs", "ldap", "slapd.sh"));
            // Trim drops the trailing newline so Last returns the final text line rather than an
            // empty one; everything after its first '=' becomes the setting, e.g. "KEY=VALUE"
            // gives "VALUE", and a line with no '=' is used whole because IndexOf returns -1.
            string strLine = Run("start").Trim().Split('\n').Last();
            Environment.SetEnvironmentVariable(ADDirectory.SettingName, strLine.Substring(strLine.IndexOf('=') + 1));
        }

        string Run(string strCommand)
        {
            // The script path is quoted so a base directory with spaces survives; only standard
            // output is redirected, so the script's error output is not captured.
            var info = new ProcessStartInfo("bash", "\"" + m_strScript + "\" " + strCommand) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(info))
            {
                // Output is read to the end before waiting; waiting first could block for good
                // once the child fills the pipe buffer.
                string strOutput = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return strOutput;
            }
        }

        public void Dispose()
        {
            // Only a server this fixture started is stopped, and the setting is cleared so a later
            // fixture in the same process starts its own server again.
            if (m_strScript != null)
            {
                Run("stop");
                Environment.SetEnvironmentVariable(ADDirectory.SettingName, null);
            }
        }
    }

    public class DirectoryFilterTests : IClassFixture<DirectoryFixture>
    {
        const string Alice = "alice.smith@example.com", Bob = "bob.jones@example.com", Carol = "carol.white@example.com";
        const string Nobody = "nobody@example.com";

        /// <summary>
        /// Default options for every lookup: both the sender and the recipients are resolved in the
        /// directory; the shallow test below turns the recipient side off.
        /// </summary>
        static readonly CUserFilterOptions DeepSearch = new CUserFilterOptions { DeepSenderAdSearch = true, DeepRecipientAdSearch = true };

        /// <summary>
        /// A null filter leaves that list empty, so Rules(null, filter) gives a rule that
        /// constrains recipients only.
        /// </summary>
        static CRuleDescContainer Rules(IUserFilter acceptedSender, IUserFilter acceptedRecipient = null)
        {
            var rule = new CRuleDescDisclaimer("Rule") { Active = true };
            if (acceptedSender != null) rule.AcceptedSenders.Add(acceptedSender);
            if (acceptedRecipient != null) rule.AcceptedRecipients.Add(acceptedRecipient);
            var rules = new CRuleDescContainer();
            rules.Add(rule);
            return rules;
        }

        /// <summary>
        /// The default recipient lies outside the directory's domain, and a fresh ADCache per call
        /// keeps one case's lookups from answering another's; true means at least one rule was
        /// returned.
        /// </summary>
        static bool Chosen(CRuleDescContainer rules, string sender, string recipient = "partner@other.org", CUserFilterOptions options = null)
        {
            return rules.FindDisclaimerRules(
                new UserAddress(sender, UserAddress.EnumAddressType.typeSender),
                new[] { new UserAddress(recipient, UserAddress.EnumAddressType.typeRecipient) },
                new ADCache(), options ?? DeepSearch,
                new CTreeNode<CSelectionTrackItem>(new CSelectionTrackItem()), new TestLogFile()).Any();
        }

        /// <summary>
        /// Each tuple is an LDAP attribute name, a comparison and a string value; Single throws
        /// unless exactly one known property carries that LDAP name, and bAnd decides whether all
        /// or any criteria must hold.
        /// </summary>
        static CUserFilterAdProperty Properties(bool bAnd, params Tuple<string, EnumComparsionType, string>[] criteria)
        {
            var set = new ADPropertyCompareCriteria { AndCondition = bAnd };
            foreach (var c in criteria)
            {
                var value = new ADValueString(); value.Add(c.Item3);
                set.Add(new ADPropertyCompareCriterion(ADPropertyNamesContainer.Instance().Single(n => n.LdapName == c.Item1), value, c.Item2));
            }
            return new CUserFilterAdProperty(set);
        }

        /// <summary>
        /// An unknown group and an unknown sender both simply yield no match; the second case shows
        /// a sender given by another of its addresses still resolves to its entry.
        /// </summary>
        [Theory]
        [InlineData(Alice, "CN=Sales Team,CN=Users,DC=example,DC=com", true)]
        [InlineData("alice@sales.example.com", "CN=Managers,CN=Users,DC=example,DC=com", true)]
        [InlineData(Bob, "CN=Managers,CN=Users,DC=example,DC=com", false)]
        [InlineData(Carol, "CN=Sales Team,CN=Users,DC=example,DC=com", false)]
        [InlineData(Alice, "CN=No Such Group,CN=Users,DC=example,DC=com", false)]
        [InlineData(Nobody, "CN=Sales Team,CN=Users,DC=example,DC=com", false)]
        public void AdGroupFilterChoosesTheGroupsMembers(string sender, string groupDn, bool expected)
        {
            Assert.Equal(expected, Chosen(Rules(new CUserFilterAdGroup(groupDn)), sender));
        }

        [Theory]
        [InlineData(Bob, "OU=Sales,DC=example,DC=com", true)]
        [InlineData("cw@example.com", "OU=Engineering,DC=example,DC=com", true)]
        [InlineData(Carol, "OU=Sales,DC=example,DC=com", false)]
        [InlineData(Nobody, "DC=example,DC=com", false)]
        public void OrganizationalUnitFilterChoosesTheUsersBelowIt(string sender, string ouDn, bool expected)
        {
            Assert.Equal(expected, Chosen(Rules(new CUserFilterOrganizationalUnit(ouDn)), sender));
        }

        [Theory]
        [InlineData("cw@example.com", true)]
        [InlineData(Alice, false)]
        [InlineData(Nobody, false)]
        public void AdUserFilterChoosesTheOneUser(string sender, bool expected)
        {
            Assert.Equal(expected, Chosen(Rules(new CUserFilterAdUser("CN=Carol White,OU=Engineering,DC=example,DC=com")), sender));
        }

        /// <summary>
        /// With AND only a sender meeting both criteria is chosen; the OR cases show Bob meets
        /// exactly one, so he fails under AND and passes under OR, and an unknown sender fails both
        /// ways.
        /// </summary>
        [Theory]
        [InlineData(true, Alice, true)]
        [InlineData(true, Bob, false)]
        [InlineData(false, Bob, true)]
        [InlineData(false, Carol, false)]
        [InlineData(false, Nobody, false)]
        public void AdPropertyFilterComparesEqualsAndContainsJoinedByAndOr(bool bAnd, string sender, bool expected)
        {
            var filter = Properties(bAnd,
                Tuple.Create("department", EnumComparsionType.typeEquals, "sales"),
                Tuple.Create("title", EnumComparsionType.typeContains, "Manager"));
            Assert.Equal(expected, Chosen(Rules(filter), sender));
        }

        [Fact]
        public void SmtpAddressFilterSeesAllTheSendersAddresses()
        {
            // The sender is given by its primary address yet matches a filter naming a different
            // address, so the comparison runs over every address on the directory entry.
            Assert.True(Chosen(Rules(new CUserFilterSmtpAddress("alice@sales.example.com", false)), Alice));
            Assert.False(Chosen(Rules(new CUserFilterSmtpAddress("alice@sales.example.com", false)), Bob));
        }

        [Theory]
        [InlineData(Carol, true, false)]
        [InlineData("cw@example.com", true, false)]
        [InlineData(Nobody, false, true)]
        [InlineData("partner@other.org", false, true)]
        public void InternalAndExternalRecipientsAreTheOnesInTheDirectory(string recipient, bool bInternal, bool bExternal)
        {
            // Both filters run against the same recipient: a directory entry, found by any of its
            // addresses, is internal, and anything absent is external.
            Assert.Equal(bInternal, Chosen(Rules(null, new CUserFilterInternalUser()), Alice, recipient));
            Assert.Equal(bExternal, Chosen(Rules(null, new CUserFilterExternalUser()), Alice, recipient));
        }

        [Fact]
        public void WithoutDeepRecipientSearchEveryRecipientIsExternal()
        {
            // Only deep sender search stays on, so the recipient is never looked up and even a
            // directory user counts as external.
            var shallow = new CUserFilterOptions { DeepRecipientAdSearch = false };
            Assert.False(Chosen(Rules(null, new CUserFilterInternalUser()), Alice, Carol, shallow));
            Assert.True(Chosen(Rules(null, new CUserFilterExternalUser()), Alice, Carol, shallow));
        }
    }
}
