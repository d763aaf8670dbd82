/*
 * Decides whether an Active Directory property value satisfies one compare criterion by looking up
 * a comparer delegate keyed on the value's runtime type. The static constructor fills the map
 * once, before any call. Compare is the entry point and hands the work to the registered delegate;
 * the only one registered is the string comparer. A value whose type has no entry never matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ExchangeRulesSupport;

namespace ExchangeRulesLib
{
    /// <summary>
    /// The class compares AD property values wrapped by classes inherited from IADValue with Ex2k7 property compare criteria
    /// Values are stored in dictionary.
    /// Keys are ValueType- inherited classes.
    /// Values are delegates with comparators.
    /// </summary>
    static class ADValuesComparator
    {
        delegate bool DelegateComparer(IADValue value, ADPropertyCompareCriterion criterion);

        static private Dictionary<Type, DelegateComparer> m_mapComparators;
        
        static ADValuesComparator()
        {
            m_mapComparators = new Dictionary<Type, DelegateComparer>();
            // The key is the exact type, because Compare looks up value.GetType(). A class derived
            // from ADValueString would find no entry.
            m_mapComparators[typeof(ADValueString)] = InternComparatorString;
        }
        
        public static bool Compare(IADValue value, ADPropertyCompareCriterion criterion)
        {
            DelegateComparer comparer = null;
            // TryGetValue leaves comparer null when the type is absent, so the null test below
            // turns an unregistered type into a plain false.
            m_mapComparators.TryGetValue(value.GetType(), out comparer);
            if (null == comparer)
            {
                return false;
            }
            return comparer(value, criterion);
        }

        public static bool InternComparatorString(IADValue value, ADPropertyCompareCriterion criterion)
        {
            if (null == value || null == criterion)
            {
                return false;
            }

            ADValueString sValue = (value as ADValueString);
            if (null == sValue)
            {
                return false;
            }

            ADValueString sCriterion = criterion.PropertyValue as ADValueString;
            if (null == sCriterion || sCriterion.Empty)
            {
                return false;
            }
            // Only the first entry of the criterion value is used. The value under test may hold
            // several entries, and any one of them matching is enough.
            string strCriterionValue = sCriterion[0].Trim();
            foreach (string _strValue in sValue)
            {
                string strValue = _strValue.Trim();
                switch (criterion.ComparsionType)
                {
                    case EnumComparsionType.equalsTo:
                        {
                            if (0 == StringComparer.InvariantCultureIgnoreCase.Compare(strValue, strCriterionValue))
                            {
                                return true;
                            }
                        }
                        break;
                    case EnumComparsionType.containst:
                        {
                            // For containst, both sides are lowercased with the invariant culture.
                            // So value "Sales Dept" with criterion "sales" matches here, while
                            // equalsTo on the same pair does not.
                            string strValueLower = strValue.ToLowerInvariant();
                            string strCriterionLower = strCriterionValue.ToLowerInvariant();
                            if (strValueLower.IndexOf(strCriterionLower) >= 0)
                            {
                                return true;
                            }
                        }
                        break;
                }
            }
            // Reached when no entry matched, or when the comparison type is neither equalsTo nor
            // containst.
            return false;
        }
    }
}
