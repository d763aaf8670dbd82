using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Xsl;

namespace ExchangeRulesClientSupport
{
    //ObjectPickerResultsItem.
    //All properties of this class are read-only.
    public class CADObjectPickerResultItem
    {
        /// <summary>
        /// Fields are set only by the constructor and exposed through getters alone, so an item
        /// never changes after creation. Nulls are stored as given.
        /// </summary>
        protected string m_strName;
        protected string m_strAdsPath;
        protected string m_strClass;
        protected string m_strUserPrincipalName;

        //constructors
        public CADObjectPickerResultItem(string strName, string strAdsPath, string strClass, string strUserPrincipalName)
        {
            m_strName = strName;
            m_strAdsPath = strAdsPath;
            m_strClass = strClass;
            m_strUserPrincipalName = strUserPrincipalName;
        }

        //Attrs
        public string Name
        {
            get { return m_strName; }
        }
        public string AdsPath
        {
            get { return m_strAdsPath; }
        }
        public string Class
        {
            get { return m_strClass; }
        }
        public string UserPrincipalName
        {
            get { return m_strUserPrincipalName; }
        }
    }

    public class CADGroupPicker
    {
        //Result
        protected List<CADObjectPickerResultItem> m_listResult = new List<CADObjectPickerResultItem>();

        //constructor
        public CADGroupPicker()
        {
        }

        /// <summary>
        /// Returns the live list, not a copy; callers that add or clear entries change this
        /// picker's result directly. Starts empty, never null.
        /// </summary>
        public List<CADObjectPickerResultItem> Result
        {
            get { return m_listResult; }
        }
    }

    public class CADObjectPicker2
    {
        //Result
        protected List<CADObjectPickerResultItem> m_listResult = new List<CADObjectPickerResultItem>();

        //constructor
        public CADObjectPicker2()
        {
        }

        /// <summary>
        /// Same contract as the group picker: the live, initially empty list is handed out, so
        /// edits by callers persist.
        /// </summary>
        public List<CADObjectPickerResultItem> Result
        {
            get { return m_listResult; }
        }
    }

    public class CADOrganizationalUnitPicker
    {
        /// <summary>
        /// Empty strings rather than null, so callers can read these properties without null checks
        /// before anything is assigned.
        /// </summary>
        public CADOrganizationalUnitPicker() { ContainerDistinguishedName = ""; Caption=""; Description=""; }
        public string Caption { get; set; }
        public string Description { get; set; }
        public string ContainerDistinguishedName { get; set; }
    }
}
