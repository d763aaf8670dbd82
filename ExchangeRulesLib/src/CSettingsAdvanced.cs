using System;


namespace ExchangeRulesLib
{
    /// <summary>
	/// This part of the CSettings class contains advanced settings
	/// This class is stored in the next section of CSettings object and as a serialization consequence this class cannot be inherited from CSettings class
	/// </summary>
    [Serializable]
    public class CSettingsAdvanced
    {
        /// <summary>
        /// Off by default. Clone copies it, so changing the copy leaves the original unchanged.
        /// </summary>
        public bool SplitMessages { get; set; }

        public CSettingsAdvanced()
        {
            SplitMessages = false;
        }

        public CSettingsAdvanced Clone()
        {
            CSettingsAdvanced retVal = new CSettingsAdvanced();
            retVal.SplitMessages = this.SplitMessages;
            return retVal;
        }
    }
}
