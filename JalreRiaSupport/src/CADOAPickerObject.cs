/*
 * Holds settings and results for picker classes: the group picker exposes a result list, and the
 * organizational unit picker keeps caption, description and container name strings that start
 * empty.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace JalreRiaSupport
{
    public class CADGroupPicker
    {
        protected List<CADObjectPickerResultItem> m_listResult = new List<CADObjectPickerResultItem>();

        /// <summary>
        /// Returns the field's own list rather than a copy, so callers can change it in place.
        /// </summary>
        public List<CADObjectPickerResultItem> Result { get { return m_listResult; } }
    }

    public class CADOrganizationalUnitPicker
    {
        private string _caption;
        public string Caption { get { return _caption; } set { _caption = value; } }

        private string _description;
        public string Description { get { return _description; } set { _description = value; } }

        private string _containerdistinguishedname;
        public string ContainerDistinguishedName { get { return _containerdistinguishedname; } set { _containerdistinguishedname = value; } }

        /// <summary>
        /// Sets each string to empty so it reads as empty rather than null until assigned.
        /// </summary>
        public CADOrganizationalUnitPicker()
        {
            ContainerDistinguishedName="";
            Caption="";
            Description="";

        }

    }
}
