/*
 * Holds a list of property-compare criteria joined by one shared AND/OR flag, and renders the
 * whole set as text by joining each criterion's text with that operator. Clone gives an
 * independent copy by cloning every criterion and carrying the flag over, so edits to the copy
 * leave the source untouched.
 */
namespace ExchangeRulesSupport
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Runtime.InteropServices;

    [Serializable, DefaultMember("Item")]
    public class ADPropertyCompareCriteria : List<ADPropertyCompareCriterion>
    {
        public ADPropertyCompareCriteria()
        {
        }

        /// <summary>
        /// Deep copy: each entry goes through ADPropertyCompareCriterion.Clone, so entries must not
        /// be null here, whereas ToString simply skips null entries.
        /// </summary>
        public ADPropertyCompareCriteria Clone()
        {
            ADPropertyCompareCriteria criteria = new ADPropertyCompareCriteria();
            foreach (ADPropertyCompareCriterion criterion in this)
            {
                criteria.Add(criterion.Clone());
            }

            criteria.AndCondition = AndCondition;
            return criteria;
        }

        public bool AndCondition
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_bAndCondition;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                m_bAndCondition = value;
            }
        }

        /// <summary>
        /// With AndCondition true and two criteria, their texts are joined with " AND " through
        /// Module1.AppendWithSeparator; with it false, " OR " is used, and null entries are left
        /// out.
        /// </summary>
        public string ToString()
        {
            string strResult = null;
            ADPropertyCompareCriterion criterion;
            string strSeparator = null;
            criterion = null;
            strResult = "";
            if (m_bAndCondition)
            {
                strSeparator = " AND ";
            }
            else
            {
                strSeparator = " OR ";
            }

            foreach (ADPropertyCompareCriterion item in this)
            {
                criterion = item;
                if (criterion == null)
                {
                    continue;
                }

                strResult = Module1.AppendWithSeparator(strResult, criterion.ToString(), strSeparator);
            }

            return strResult;
        }

        /// <summary>
        /// Starts as false, so a new list joins with OR until AndCondition is set.
        /// </summary>
        protected bool m_bAndCondition;
    }
}
