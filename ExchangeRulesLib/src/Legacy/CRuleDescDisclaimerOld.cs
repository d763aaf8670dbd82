/*
 * The older form of the disclaimer rule, read when converting saved rules. It holds plain address
 * lists for senders, recipients and their exclusions, plus template paths, an insert option and a
 * don't-add-if-exists flag. CAddressesList stores addresses or wildcard patterns and can match one
 * email address against them with a regular expression built on each call. A new old-style rule
 * starts with a sender pattern for the computer's domain and a "*" recipient entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;


using System.Xml.Serialization;
using ExchangeRulesSupport;

namespace ExchangeRulesLib.Legacy
{
    [Serializable()]
    public class CAddressesList
    {
        /// <summary>
        /// Entries from FromString are trimmed, lowercase and unique. Add appends its argument as
        /// given, with none of those rules applied.
        /// </summary>
        private List<string> m_data = new List<string>();

        public string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (string strAddress in m_data)
            {
                if (strAddress.Trim().Length > 0)
                {
                    sb.Append(strAddress);
                    sb.Append("; ");
                }
            }
            return sb.ToString();
        }

        public void FromString(string strData)
        {
            m_data.Clear();
            // Spaces, semicolons and line breaks all separate entries, so one-per-line and
            // semicolon-separated text parse the same. Empty pieces from consecutive separators
            // are dropped below.
            string[] analized = strData.Split(new char[] { ' ', ';', '\r', '\n' });
            foreach (string _strAddress in analized)
            {
                string strAddress = _strAddress.Trim().ToLower();
                if (strAddress.Length > 0
                    &&
                    -1 == m_data.IndexOf(strAddress)
                    )
                {
                    m_data.Add(strAddress);
                }
            }
        }

        public void Add(string strAddress)
        {
            m_data.Add(strAddress);
        }


        public string MatchEmailAddress(string strEmailAddress)
        {
            if (m_data.Count < 1)
            {
                return null;
            }
            StringBuilder sb = new StringBuilder();
            List<string> origAddresses = new List<string>();
            foreach (string _strSimpleAddress in m_data)
            {
                string strSimpleAddress = _strSimpleAddress.Trim();
                if (strSimpleAddress.Length < 1)
                {
                    continue;
                }
                // produce regexp
                strSimpleAddress = strSimpleAddress.Replace("*", @"[@\d\w\.]*");
                strSimpleAddress = strSimpleAddress.Replace(".", @"\.");
                // Group numbers follow origAddresses.Count, so groupN always names
                // origAddresses[N-1] even when blank entries were skipped. The untrimmed original
                // entry is what gets returned.
                origAddresses.Add(_strSimpleAddress);
                string strGroup = string.Format(@"((?<group{0}>{1})$)", origAddresses.Count, strSimpleAddress);
                if (sb.Length > 0)
                {
                    sb.Append(@"|");
                }
                sb.Append(strGroup);
            }

            // parse email address
            Regex objRegex = new Regex(sb.ToString(), RegexOptions.IgnoreCase);
            // Match searches the whole address, not only from its start. A successful match in
            // which no named group succeeded falls through the loop to null.
            Match objMatch = objRegex.Match(strEmailAddress);
            if (false == objMatch.Success || objMatch.Groups.Count < 1)
            {
                return null;
            }
            for (int i = 0; i < origAddresses.Count; i++)
            {
                string strGroupName = string.Format("group{0}", i + 1);
                Group _group = objMatch.Groups[strGroupName];
                if (null == _group)
                {
                    continue;
                }
                if (true == _group.Success)
                {
                    return origAddresses[i];
                }
            }
            return null;
        }

        /// <summary>
        /// True only when no entry is stored; blank entries added through Add still count.
        /// </summary>
        public bool Empty
        {
            get { return m_data.Count < 1; }
        }

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public List<string> GetAllItems()
        {
            return m_data;
        }
    }



    // describes Ex2k3 rule which sets up automatic disclaimers
    [Serializable()]
    public class CRuleDescDisclaimerOld : CRuleDescOld
    {

        /// <summary>
        /// general constructor
        /// </summary>
        public CRuleDescDisclaimerOld()
        {
            CommonContstruct();
        }

        /// <summary>
        /// general purpose constructor
        /// </summary>
        public CRuleDescDisclaimerOld(string strName) :
            base(strName)
        {
            CommonContstruct();
        }

        private void CommonContstruct()
        {

            m_senders = new CAddressesList();
            m_sendersExcluded = new CAddressesList();
            m_recipients = new CAddressesList();
            m_recipientsExcluded = new CAddressesList();

            // The default sender pattern is "*@" followed by the computer's domain name in
            // lowercase, so a domain "Example.Local" gives "*@example.local". Recipients start
            // with the single entry "*".
            string strDefaultSenders = Helpers.GetComputerDomainName();
            strDefaultSenders = strDefaultSenders.Insert(0, "*@").ToLower();
            m_senders.Add(strDefaultSenders);
            m_recipients.Add("*");

            // The template paths start as the Templates folder beside the executing assembly, the
            // same default the current rule class uses.
            string strCommonAppData = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            m_strTextDisclPath = System.IO.Path.Combine(strCommonAppData, "Templates\\");
            m_strHtmlDisclPath = System.IO.Path.Combine(strCommonAppData, "Templates\\");
        }

        /// <summary>
        /// checks if message matches criteria for adding this disclaimer
        /// </summary>
        /// <param name="criteria">selection criteria</param>
        /// <param name="strSelectionTraceSuccess">check trace report if success</param>
        /// <param name="strSelectionTraceFailure">check trace report if failure</param>
        /// <returns>true if matches</returns>
        private bool LegacyMatchRecipients(CRuleSelectionCriteriaDisclaimer criteria, ref string strSelectionTraceSuccess, ref string strSelectionTraceFailure)
        {
            return false;
        }
        

        /// <summary>
        /// checks if message matches criteria for adding this disclaimer
        /// </summary>
        /// <param name="criteria">selection criteria</param>
        /// <param name="strSelectionTraceSuccess">check trace report if success</param>
        /// <param name="strSelectionTraceFailure">check trace report if failure</param>
        /// <returns>true if matches</returns>
        private bool MatchRecipients(CRuleSelectionCriteriaDisclaimer criteria, ref string strSelectionTraceSuccess, ref string strSelectionTraceFailure)
        {
            return false;
        }

        /// <summary>
        /// matches the criteria
        /// </summary>
        /// <param name="selectionCriteria">criteria</param>
        public override void MatchSelection(object selectionCriteria)
        {
        }


        // addresses which triggers this rule
        private CAddressesList m_senders;
        public CAddressesList Senders
        {
            get { return m_senders; }
            set { m_senders = value; }
        }
        
        // excluded senders
        private CAddressesList m_sendersExcluded;
        public CAddressesList ExcludedSenders
        {
            get { return m_sendersExcluded; }
            set { m_sendersExcluded = value; }
        }

        // recipients which triggers this rule
        private CAddressesList m_recipients;
        public CAddressesList Recipients
        {
            get { return m_recipients; }
            set { m_recipients = value; }
        }

        // excluded recipients
        private CAddressesList m_recipientsExcluded;
        public CAddressesList ExcludedRecipients
        {
            get { return m_recipientsExcluded; }
            set { m_recipientsExcluded = value; }
        }


        // path to pure text template
        private string m_strTextDisclPath = "";
        public string PureTextDisclaimerTemplatePath
        {
            get { return m_strTextDisclPath; }
            set { m_strTextDisclPath = value; }
        }
        // path to html template
        private string m_strHtmlDisclPath = "";
        public string HtmlDisclaimerTemplatePath
        {
            get { return m_strHtmlDisclPath; }
            set { m_strHtmlDisclPath = value; }
        }

        private EnumInsertOption m_disclInsertOption = EnumInsertOption.insertAtVeryEnd;
        public EnumInsertOption DisclaimerInsertOptions
        {
            get { return m_disclInsertOption; }
            set { m_disclInsertOption = value; }
        }

        private bool m_bDontAddIfExists = true;
        public bool DontAddIfExists
        {
            get { return m_bDontAddIfExists; }
            set { m_bDontAddIfExists = value; }
        }
    }
}
