using System.Collections.Generic;
using ExchangeRulesSupport;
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

        /// <summary>
        /// Shows the directory's groups; true when the user chose one or more, which Result then
        /// holds.
        /// </summary>
        public bool Proceed(IWin32Window owner)
        {
            return CADPickerSupport.Pick(owner, "Select Groups", "Select one or more groups.", "(objectClass=group)", "group", m_listResult);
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

        /// <summary>
        /// Shows the directory's users; true when the user chose one or more, which Result then
        /// holds.
        /// </summary>
        public bool Proceed(IWin32Window owner)
        {
            return CADPickerSupport.Pick(owner, "Select Users", "Select one or more users.", "(objectClass=user)", "user", m_listResult);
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

        /// <summary>
        /// Shows the directory's organizational units; true when the user chose one, whose name
        /// ContainerDistinguishedName then holds.
        /// </summary>
        public bool Proceed(IWin32Window owner)
        {
            List<CADObjectPickerResultItem> result = new List<CADObjectPickerResultItem>();
            if (!CADPickerSupport.Pick(owner, Caption, Description, "(objectClass=organizationalUnit)", "organizationalUnit", result, false))
                return false;
            ContainerDistinguishedName = ADDirectory.DnOfPath(result[0].AdsPath);
            return true;
        }
    }

    internal static class CADPickerSupport
    {
        /// <summary>
        /// Fills result with the objects chosen in the picker window; false when cancelled.
        /// </summary>
        public static bool Pick(IWin32Window owner, string strCaption, string strDescription, string strFilter, string strClass, List<CADObjectPickerResultItem> result, bool bMultiSelect = true)
        {
            using (CADDirectoryPickerDialog dlg = new CADDirectoryPickerDialog(strCaption, strDescription, strFilter, bMultiSelect))
            {
                if (dlg.ShowDialog(owner) != DialogResult.OK)
                    return false;
                result.Clear();
                foreach (string strPath in dlg.SelectedPaths)
                    result.Add(new CADObjectPickerResultItem(ADDirectory.DnOfPath(strPath), strPath, strClass, ""));
                return result.Count > 0;
            }
        }
    }
}
