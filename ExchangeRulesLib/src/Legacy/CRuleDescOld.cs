using System;
using System.Xml.Serialization;
using ExchangeRulesSupport;

namespace ExchangeRulesLib.Legacy
{
    // base class for rules

    /// <summary>
    /// describes Ex2k3 rule
    /// </summary>
    [Serializable()]
    public class CRuleDescOld
    {

        /// <summary>
        /// general constructor
        /// </summary>
        public CRuleDescOld()
        {
        }

        /// <summary>
        /// general constructor
        /// </summary>
        public CRuleDescOld(string strName)
        {
            // A rule created by name starts active. The parameterless constructor leaves Active
            // false.
            m_strName = strName;
            m_bActive = true;
        }

        /// <summary>
        /// we have this just to display the rule at the rule list view
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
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

    }
}
