namespace SELRANO.Shared.UI
{
    /// <summary>
    /// Allow user to Pick an Organizational Unit 
    /// </summary>
    public class CADOrganizationalUnitPicker
    {
        /// <summary>
        /// Caption, description and container name start as empty strings rather than null.
        /// </summary>
        private string m_strCaption="";
        private string m_strDescription = "";
        private string m_ContainerDistinguishedName = "";

        public CADOrganizationalUnitPicker()
        {
        }

        /// <summary>
        /// Set before browsing to update caption when displaying options to user.
        /// </summary>
        public string Caption
        {
            get { return m_strCaption; }
            // The setter accepts null, so the getter can return null afterwards.
            set { m_strCaption = value; }
        }


        /// <summary>
        /// Set before browsing to update description when displaying options to user.
        /// </summary>
        public string Description
        {
            get { return m_strDescription; }
            set { m_strDescription = value; }
        }


        public string ContainerDistinguishedName
        {
            // Holds the chosen container's distinguished name; it stays empty until a value is
            // set.
            get { return m_ContainerDistinguishedName; }
            set { m_ContainerDistinguishedName = value; }
        }
    }
}
