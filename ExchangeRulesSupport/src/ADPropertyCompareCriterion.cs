/*
 * Describes one test of a directory property: which property, the value to compare against, and
 * whether to match by equality or containment. ToString builds a readable phrase from these three
 * parts and prefers the property's display name. Clone duplicates the name and value objects so
 * the copy shares no objects with the source.
 */
namespace ExchangeRulesSupport
{
    using System;

    [Serializable]
    public class ADPropertyCompareCriterion
    {
        /// <summary>
        /// Stores the given references as they are, with no copies, so the caller's name and value
        /// objects are shared with this criterion.
        /// </summary>
        public ADPropertyCompareCriterion(ADPropertyName propertyName, IADValue valueToCompare, EnumComparsionType typeComparsion)
        {
            m_propertyName = propertyName;
            m_valueToCompare = valueToCompare;
            m_typeComparsion = typeComparsion;
        }

        /// <summary>
        /// Leaves name and value null. Clone dereferences both, and ToString dereferences the name,
        /// so those calls need a criterion built with the other constructor.
        /// </summary>
        public ADPropertyCompareCriterion()
        {
            m_propertyName = null;
            m_valueToCompare = null;
            m_typeComparsion = EnumComparsionType.typeContains;
        }

        public ADPropertyCompareCriterion Clone()
        {
            return new ADPropertyCompareCriterion(
                m_propertyName.Clone(),
                m_valueToCompare.Clone(),
                m_typeComparsion);
        }


        public ADPropertyName PropertyName
        {
            get
            {
                return m_propertyName;
            }
        }

        public IADValue PropertyValue
        {
            get
            {
                return m_valueToCompare;
            }
        }

        public EnumComparsionType ComparsionType
        {
            get
            {
                return m_typeComparsion;
            }
        }

        /// <summary>
        /// Example: display name "Department", typeEquals and a value whose text is Sales give the
        /// pieces "[Department]", "equals" and "'Sales'". These are joined one by one through
        /// Module1.AppendWithSeparator with a single space as separator.
        /// </summary>
        public string ToString()
        {
            string strName = null;
            string strSeparator = null;
            string strComparsion = null;
            string strValue = null;
            string strResult = null;
            strSeparator = null;
            strName = null;
            // An empty display name falls back to the LDAP name; brackets are added only when a
            // name was found.
            strName = m_propertyName.DisplayName;
            if (strName.Length < 1)
            {
                strName = m_propertyName.LdapName;
            }

            if (strName.Length > 0)
            {
                strName = "[" + strName + "]";
            }

            strComparsion = "";
            // Only typeEquals and typeContains get a word; any other value leaves the comparison
            // text empty.
            switch (m_typeComparsion)
            {
                case EnumComparsionType.typeEquals:
                    strComparsion = "equals";
                    break;

                case EnumComparsionType.typeContains:
                    strComparsion = "contains";
                    break;
            }

            // A null value prints as the bare word empty. A set value is wrapped in single quotes,
            // so a value with empty text shows as '' and stays distinct from no value.
            strValue = "empty";
            if (m_valueToCompare != null)
            {
                strValue = "'" + m_valueToCompare.ToString() + "'";
            }

            strSeparator = " ";
            strResult = Module1.AppendWithSeparator("", strName, strSeparator);
            strResult = Module1.AppendWithSeparator(strResult, strComparsion, strSeparator);
            strResult = Module1.AppendWithSeparator(strResult, strValue, strSeparator);
            return strResult;
        }


        protected ADPropertyName m_propertyName;
        protected IADValue m_valueToCompare;
        protected EnumComparsionType m_typeComparsion;
    }
}
