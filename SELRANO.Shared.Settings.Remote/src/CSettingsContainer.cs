using System;
using ExchangeRulesLib;

namespace SELRANO.Shared.Settings.Remote
{
    /// <summary>
    /// The rules of the settings file, as they travel between the settings server and its clients.
    /// </summary>
    [Serializable]
    public class CSettingsContainer
    {
        private CRuleDescContainer m_rules;

        public CSettingsContainer(CRuleDescContainer rules)
        {
            m_rules = rules;
        }

        public CRuleDescContainer RulesContainer
        {
            get { return m_rules; }
        }
    }
}
