/*
 * Describes a disclaimer rule. Four user filter collections pick the senders and recipients it
 * applies to (accepted and excluded), and a content filter collection narrows it further. Two
 * template paths, an insert option and a don't-add-if-exists flag say what gets inserted. The new
 * and named constructors build empty collections and default template folders through
 * CommonContstruct. The copy constructor clones each collection, so edits to the copy do not reach
 * the source. The legacy constructor starts from those defaults and then turns each non-empty
 * address list of the old rule into one SMTP address filter.
 */
using System;
using System.Xml.Serialization;
using ExchangeRulesSupport;

namespace ExchangeRulesLib
{
    // describes Ex2k3 rule which sets up automatic disclaimers
    [Serializable()]
    public class CRuleDescDisclaimer : CRuleDesc
    {

        /// <summary>
        /// general constructor
        /// </summary>
        public CRuleDescDisclaimer()
        {
            CommonContstruct();
        }

        /// <summary>
        /// general purpose constructor
        /// </summary>
        public CRuleDescDisclaimer(string strName)
            : base(strName)
        {
            CommonContstruct();
        }

        /// <summary>
        /// Does not call CommonContstruct, so every collection on other must be non-null. Clone on
        /// each gives the copy its own collections, while the path strings are shared. Name,
        /// description, active state and the dirty flag come from the base copy constructor.
        /// </summary>
        public CRuleDescDisclaimer(CRuleDescDisclaimer other)
            : base(other)
        {
            m_sendersAccepted = other.m_sendersAccepted.Clone();
            m_sendersExcluded = other.m_sendersExcluded.Clone();
            m_recipientsAccepted = other.m_recipientsAccepted.Clone();
            m_recipientsExcluded = other.m_recipientsExcluded.Clone();
            m_contentFilter = other.m_contentFilter.Clone();
            m_strTextDisclPath = other.m_strTextDisclPath;
            m_strHtmlDisclPath = other.m_strHtmlDisclPath;
            m_disclInsertOption = other.m_disclInsertOption;
            m_bDontAddIfExists = other.m_bDontAddIfExists;
        }

        public CRuleDescDisclaimer(ExchangeRulesLib.Legacy.CRuleDescDisclaimerOld ruleOld)
            : base(ruleOld)
        {
            // Runs first so that every collection exists before the Add calls below, and so the
            // content filter, which the old rule lacks, starts empty. The template paths it sets
            // are replaced at the end by the old rule's paths.
            CommonContstruct();
            // senders
            if (ruleOld.Senders.GetAllItems().Count > 0)
            {
                // The whole legacy list becomes one filter whose second argument is true, so only
                // a sender's main SMTP address is compared with it. An empty legacy list adds no
                // filter and leaves the collection empty.
                m_sendersAccepted.Add(new CUserFilterSmtpAddress(ruleOld.Senders.GetAllItems(), true));
            }
            // excluded senders
            if (ruleOld.ExcludedSenders.GetAllItems().Count > 0)
            {
                m_sendersExcluded.Add(new CUserFilterSmtpAddress(ruleOld.ExcludedSenders.GetAllItems(), true));
            }
            // recipients
            if (ruleOld.Recipients.GetAllItems().Count > 0)
            {
                // Recipient lists use the recipients subclass, which also compares only the main
                // address.
                m_recipientsAccepted.Add(new CUserFilterSmtpAddressRecipients(ruleOld.Recipients.GetAllItems(), true));
            }
            // excluded recipients
            if (ruleOld.ExcludedRecipients.GetAllItems().Count > 0)
            {
                m_recipientsExcluded.Add(new CUserFilterSmtpAddressRecipients(ruleOld.ExcludedRecipients.GetAllItems(), true));
            }
            m_strTextDisclPath = ruleOld.PureTextDisclaimerTemplatePath;
            m_strHtmlDisclPath = ruleOld.HtmlDisclaimerTemplatePath;
            m_disclInsertOption = (EnumInsertOption)ruleOld.DisclaimerInsertOptions;
            m_bDontAddIfExists = ruleOld.DontAddIfExists;
        }

        
        
        private void CommonContstruct()
        {
            m_sendersAccepted = new CUserFiltersCollection();
            m_sendersExcluded = new CUserFiltersCollection();
            m_recipientsAccepted = new CUserFiltersCollection();
            m_recipientsExcluded = new CUserFiltersCollection();
            m_contentFilter = new ContentFilterCollection();


            // Uses the directory of the executing assembly, so a new rule points at a Templates
            // folder next to the DLL. The combined path ends with a separator.
            string strCommonAppData = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            m_strTextDisclPath = System.IO.Path.Combine(strCommonAppData, "Templates\\");
            m_strHtmlDisclPath = System.IO.Path.Combine(strCommonAppData, "Templates\\");
        }

        public CRuleDescDisclaimer Clone()
        {
            CRuleDescDisclaimer clone = new CRuleDescDisclaimer(this);
            return clone;
        }

        // senders' addresses which triggers this rule
        private CUserFiltersCollection m_sendersAccepted;
        public CUserFiltersCollection AcceptedSenders
        {
            get { return m_sendersAccepted; }
            set { m_sendersAccepted = value; }
        }
        
        // excluded senders
        private CUserFiltersCollection m_sendersExcluded;
        public CUserFiltersCollection ExcludedSenders
        {
            get { return m_sendersExcluded; }
            set { m_sendersExcluded = value; }
        }

        // recipients' addresses which triggers this rule
        private CUserFiltersCollection m_recipientsAccepted;
        public CUserFiltersCollection AcceptedRecipients
        {
            get { return m_recipientsAccepted; }
            set { m_recipientsAccepted = value; }
        }

        // excluded recipients' addresses
        private CUserFiltersCollection m_recipientsExcluded;
        public CUserFiltersCollection ExcludedRecipients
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

        // content filter
        private ContentFilterCollection m_contentFilter;
        public ContentFilterCollection ContentFilter
        {
            get { return m_contentFilter; }
            set { m_contentFilter = value; }
        }

    }
}
