/*
 * Lets a user pick an Active Directory organizational unit in a picker dialog to create or change
 * a rule's user filter. CreateFilter wraps the chosen container's distinguished name in a
 * one-element filter list. EditFilter rewrites an existing organizational-unit filter in place.
 * Cancelling the dialog yields null or false.
 */
namespace ExchangeRulesAdministrator.Filters
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Reflection;
    using System.Drawing;

    using ExchangeRulesSupport;
    using ExchangeRulesLib;
    using ExchangeRulesClientSupport;

    class UserFilterEditorOrganizationalUnit : IUserFilterEditor
    {
        public IEnumerable<IUserFilter> CreateFilter(Control parent)
        {
            CADOrganizationalUnitPicker cs = new CADOrganizationalUnitPicker();

            cs.Caption = "Select Organizational Unit";
            cs.Description = "The rule will apply to all users included in the selected organizational unit.";

            if (!cs.Proceed(parent))
            {
                // Cancelling gives null, not an empty list, so callers must check for null.
                return null;
            }

            string groupDN = cs.ContainerDistinguishedName;

            List<IUserFilter> filters = new List<IUserFilter>();

            CUserFilterOrganizationalUnit ouFilter = new CUserFilterOrganizationalUnit(groupDN);

            filters.Add(ouFilter);

            return filters;
        }

        public bool EditFilter(Control parent, IUserFilter filter)
        {
            CUserFilterOrganizationalUnit ouFilter = filter as CUserFilterOrganizationalUnit;

            if (ouFilter == null)
            {
                // A filter of any other type is left alone, and false reports that nothing
                // changed.
                return false;
            }

            CADOrganizationalUnitPicker cs = new CADOrganizationalUnitPicker();

            cs.Caption = "Select Organizational Unit";
            cs.Description = "The rule will apply to all users included in the selected organizational unit.";

            if (!cs.Proceed(parent))
            {
                return false;
            }

            string groupDN = cs.ContainerDistinguishedName;

            // The filter is changed only after the dialog was confirmed, so a cancel leaves the
            // old unit in place.
            ouFilter.DistinguishedName = new ADDistinguishedName(groupDN);

            return true;
        }

        public Image UserFilterImage
        {
            get
            {
                // Each read builds a new Bitmap from the embedded resource stream.
                return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(@"ExchangeRulesAdministrator.Res.filterOU.bmp"));
            }
        }
    }
}
