/*
 * Supplies the external-users filter, which takes no input: creating it always yields a one-item
 * list holding a new filter, and its icon is read from an embedded bitmap resource.
 */
using System.Collections.Generic;

using ExchangeRulesLib;

using System.Windows.Forms;
using System.Drawing;
using System.Reflection;

namespace ExchangeRulesAdministrator.Filters
{
    class UserFilterEditorExternalUsers : IUserFilterEditor
    {
        #region IUserFilterEditor Members

        public IEnumerable<IUserFilter> CreateFilter(Control parent)
        {
            List<IUserFilter> result = new List<IUserFilter>();
            result.Add(new CUserFilterExternalUser());
            return result;
        }

        public bool EditFilter(Control parent, IUserFilter filter)
        {
            // There is nothing to edit, so this always reports that the filter was not changed.
            return false;
        }

        public Image UserFilterImage
        {
            get
            {
                return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ExchangeRulesAdministrator.Res.filterExternalUsers.bmp"));
            }
        }

        #endregion
    }
}
