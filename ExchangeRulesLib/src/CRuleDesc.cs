using System;
using System.Xml.Serialization;
using ExchangeRulesSupport;

namespace ExchangeRulesLib
{
    // base class for rules

    /// <summary>
    /// describes Ex2k3 rule
    /// </summary>
    [Serializable()]
    public class CRuleDesc
    {
        public CRuleDesc()
        {
        }

        /// <summary>
        /// Copies the base fields, including the dirty flag, so a duplicated rule keeps the edit
        /// state of its source.
        /// </summary>
        public CRuleDesc(CRuleDesc other)
        {
            m_strName = other.m_strName;
            m_bActive = other.m_bActive;
            m_strDescription = other.m_strDescription;
            m_bContinueProcessingAfterMe = other.m_bContinueProcessingAfterMe;
            m_bIsDirty = other.m_bIsDirty;
        }

        /// <summary>
        /// Converts a legacy rule. Only name, active state and description exist in the old format,
        /// so ContinueProcessingAfterMe stays false and IsDirty stays false.
        /// </summary>
        public CRuleDesc(ExchangeRulesLib.Legacy.CRuleDescOld ruleOld)
        {
            m_strName = ruleOld.Name;
            m_bActive = ruleOld.Active;
            m_strDescription = ruleOld.Description;
        }

        /// <summary>
        /// general constructor
        /// </summary>
        public CRuleDesc(string strName)
        {
            // A rule created by name starts active, unlike the parameterless constructor, which
            // leaves Active false.
            m_strName = strName;
            m_bActive = true;
        }
        /// <summary>
        /// we have this just to display the rule at the rule list view
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The rule list view shows this value, so a rule with an empty name shows as a blank
            // entry.
            return m_strName;
        }
        /// <summary>
        /// basic derived implementation of this function (it does nothing)
        /// </summary>
        /// <param name="selectionCriteria">selection criteria</param>
        public virtual void MatchSelection(object selectionCriteria)
        {
        }

        // rule name in MS Exchange 2003 rule manager
        protected string m_strName = "";
        public string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        // rule description in MS Exchange 2003 rule manager
        protected string m_strDescription = "";
        public string Description
        {
            get { return m_strDescription; }
            set { m_strDescription = value; }
        }

        // whether the rule is active in MS Exchange 2003 rule manager 
        protected bool m_bActive = false;
        public bool Active
        {
            get { return m_bActive; }
            set { m_bActive = value; }
        }

        // dirty flag (if this is a new rule or it was edited recently)
        [field: NonSerialized()]
        private bool m_bIsDirty = false;
        public bool IsDirty
        {
            get { return m_bIsDirty; }
            set { m_bIsDirty = value; }
        }

        // whether we should stop processing of other message delivery rules after this rule
        protected bool m_bContinueProcessingAfterMe = false;
        /// <summary>
        /// Defaults to false. The flag is only stored and copied here; the code that reads it is
        /// outside this class.
        /// </summary>
        public bool ContinueProcessingAfterMe
        {
            get { return m_bContinueProcessingAfterMe; }
            set { m_bContinueProcessingAfterMe = value; }
        }
    }
}
