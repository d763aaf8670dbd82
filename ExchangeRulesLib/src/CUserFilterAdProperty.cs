/*
 * A user filter that matches a user when their Active Directory properties meet a set of compare
 * criteria, combined either as all-must-match or any-may-match. MatchActiveDirectoryUser adds a
 * node to the selection trace and loads the user's properties through the AD cache. It then passes
 * them to CompareAdPropertyValues, which checks each criterion with ADValuesComparator. A user
 * missing from the cache, or without properties, does not match.
 */
using System;
using ExchangeRulesSupport;

namespace ExchangeRulesLib
{
    /// <summary>
    /// user filter which filters users on matching Active Directory property values
    /// </summary>
    [Serializable()]
    public class CUserFilterAdProperty : IUserFilter
    {
        public ADPropertyCompareCriteria Criteria
        {
            get;
            set;
        }

        /// <summary>
        /// default constructor
        /// </summary>
        public CUserFilterAdProperty()
        {
            Criteria = new ADPropertyCompareCriteria();
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="criteria"></param>
        public CUserFilterAdProperty(ADPropertyCompareCriteria criteria)
        {
            Criteria = criteria;
        }

        #region IUserFilter Members

        public string DisplayName
        {
            get { return "Active Directory Properties Filter"; }
        }

        public string CondtionString()
        {
            string strCondition = "";
            if (Criteria != null)
            {
                strCondition = Criteria.ToString();
            }
            return string.Format("AD Properties Filter: '{0}'", strCondition);
        }

        public IUserFilter Clone()
        {
            // Gives the clone its own copy of the criteria, so an edit to one filter's criteria
            // does not show in the other.
            CUserFilterAdProperty clone = new CUserFilterAdProperty(Criteria == null ? null : Criteria.Clone());
            return clone;
        }

        /// <summary>
        /// In AND mode, the first missing or failing criterion returns false. In OR mode, missing
        /// properties are skipped and the first match returns true. Falling out of the loop returns
        /// the mode flag: true when every AND criterion passed, false when no OR criterion did.
        /// With no criteria at all, AND gives true and OR gives false. Example: in OR mode with
        /// criteria title then department, a user with no title is skipped on title, and a matching
        /// department returns true.
        /// </summary>
        protected bool CompareAdPropertyValues(ADQueryResultset userProperties)
        {
            bool bAndCriterium = Criteria.AndCondition;
            foreach (ADPropertyCompareCriterion criterium in Criteria)
            {
                ADPropertyName name = criterium.PropertyName;
                IADValue userPropertyValue = userProperties.FindValue(name.LdapName);
                if( userPropertyValue == null )
                {
                    if (false == bAndCriterium)
                    {
                        continue;
                    }
                    else
                    {
                        return false;
                    }
                }
                bool bMatch = ADValuesComparator.Compare(userPropertyValue, criterium);
                if (bMatch && false == bAndCriterium)
                {
                    return true;
                }
                if (false == bMatch && bAndCriterium)
                {
                    return false;
                }
            }
            return bAndCriterium;
        }


        public bool MatchActiveDirectoryUser(UserAddress userAddress, ADCache cache, CUserFilterOptions options, CTreeNode<CSelectionTrackItem> selectionTrack, IAgentLogFile logFile)
        {
            CTreeNode<CSelectionTrackItem> nodeSelectionTrack = selectionTrack.AddChild(new CSelectionTrackItem());
            bool bMatch = false;

            // Criteria.ToString() here needs Criteria to be non-null, whereas CondtionString
            // accepts a null Criteria.
            string strMessage = string.Format("Checking if properties of '{0}' match criteria '{1}'", userAddress.SmtpAddress, Criteria.ToString());
            nodeSelectionTrack.Data.AddMessage(strMessage);
            logFile.LogInfo(strMessage, EnumAgentLogLevel.Info);

            UserAdData userData = cache.GetUser(userAddress, logFile);
            if (null != userData)
            {
                ADQueryResultset userProperties = userData.Properties;
                if (null != userProperties)
                {
                    bMatch = CompareAdPropertyValues(userProperties);
                }
            }
            // parse results
            if (bMatch)
            {
                nodeSelectionTrack.Data.AddMessage("Properties match the criteria.");
            }
            else
            {
                nodeSelectionTrack.Data.AddMessage("Properties do not match the criteria.");
            }
            return bMatch;
        }

        /// <summary>
        /// Several AD property filters may sit in one collection.
        /// </summary>
        public bool OnlyOneInstanceAllowed
        {
            get { return false; }
        }

        public bool Editable
        {
            get { return true; }
        }

        #endregion
    }
}
