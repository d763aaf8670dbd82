namespace ExchangeRulesSupport
{
    using System.Collections.Generic;
    using System.Reflection;

    [DefaultMember("Item")]
    public class ADQueryResultset : Dictionary<string, IADValue>
    {
        /// <summary>
        /// Returns null for an unknown name rather than throwing as the indexer does.
        /// </summary>
        public IADValue FindValue(string strValueName)
        {
            IADValue value = null;
            value = null;
            base.TryGetValue(strValueName, out value);
            IADValue ret = value;
            return ret;
        }
    }
}
