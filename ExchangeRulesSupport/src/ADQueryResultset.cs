namespace ExchangeRulesSupport
{
    using System.Collections.Generic;
    using System.Reflection;

    [DefaultMember("Item")]
    public class ADQueryResultset : Dictionary<string, IADValue>
    {
        /// <summary>
        /// Directory attribute names are compared without case, as the directory compares them.
        /// </summary>
        public ADQueryResultset() : base(System.StringComparer.OrdinalIgnoreCase)
        {
        }

        /// <summary>
        /// Returns null for an unknown name rather than throwing as the indexer does.
        /// </summary>
        public IADValue FindValue(string strValueName)
        {
            IADValue value;
            base.TryGetValue(strValueName, out value);
            return value;
        }
    }
}
