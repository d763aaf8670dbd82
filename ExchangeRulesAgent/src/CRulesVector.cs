/*
 * A list of disclaimer rules, filled from any sequence, with an order-insensitive comparison
 * against another list.
 */
using System;
using System.Collections.Generic;
using ExchangeRulesLib;

namespace ExchangeRulesAgent
{
    class CRulesVector
        :List<CRuleDescDisclaimer>
    {
        public CRulesVector(IEnumerable<CRuleDescDisclaimer> rules)
        {
            foreach (var rule in rules)
            {
                this.Add(rule);
            }
        } // end of constructor

        /// <summary>
        /// Counts must match, and each rule here must be found in other by IndexOf, which uses the
        /// rules' own Equals. Order is ignored, so [A,B] equals [B,A].
        /// </summary>
        public bool Equals(CRulesVector other)
        {
            if (this.Count != other.Count)
            {
                return false;
            }
            foreach (var rule in this)
            {
                if (other.IndexOf(rule) < 0)
                {   // Rule not found
                    return false;
                }
            } // rof
            return true;
        } // end of Equals
    } // end of class
}
