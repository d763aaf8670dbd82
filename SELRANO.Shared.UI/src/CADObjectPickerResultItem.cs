using System;

namespace SELRANO.Shared.UI
{
    /// <summary>
    /// Results of the ObjectPicker UI coming back to us.
    /// Items chosen by user for whatever purpose. Eg: Group Selections.
    /// </summary>
    public class CADObjectPickerResultItem
    {
        /// <summary>
        /// Fields are protected so a derived item can fill them; the public properties are
        /// read-only, so an item does not change after construction.
        /// </summary>
        protected string m_strName;
        protected string m_strAdsPath;
        protected string m_strClass;
        protected string m_strUserPrincipalName;


        /// <summary>
        /// Arguments are stored as given, with no null or format checks, so any of the four values,
        /// including the UPN, may be null.
        /// </summary>
        public CADObjectPickerResultItem(string strName, string strAdsPath, string strClass, string strUserPrincipalName)
        {
            m_strName = strName;
            m_strAdsPath = strAdsPath;
            m_strClass = strClass;
            m_strUserPrincipalName = strUserPrincipalName;
        }

        ///<summary>
        ///     Object name - used in the Name (RDN) column.  
        ///     
        ///     Example: CN=Foo1
        ///</summary>
        public string Name { get { return m_strName; } }

        ///<summary>
        ///     Object ADsPath  for use in binding the object  through ADSI. This enables direct access to an object.
        ///</summary>
        public string AdsPath { get { return m_strAdsPath; } }

        ///<summary>
        ///     Object class - used in the Type, Class and Object Class columns of the results.
        ///</summary>
        public string Class { get { return m_strClass; } }


        /// <summary>
        /// Get UPN - User Principal Name for that ADObject.
        /// </summary>
        public string UserPrincipalName { get { return m_strUserPrincipalName; } }
    }
}
