/*
 * Lets the user pick directory users through CADObjectPicker2 and turns the picks into
 * CUserFilterAdUser filters, either new ones or an update of an existing one. Both paths open a
 * fresh picker and read the AdsPath of its result items.
 */
using System.Collections.Generic;

using ExchangeRulesLib;

using ExchangeRulesSupport;
using ExchangeRulesClientSupport;

using System.Windows.Forms;
using System.Drawing;
using System.Reflection;

namespace ExchangeRulesAdministrator.Filters
{
    class UserFilterEditorAdUser : IUserFilterEditor
    {
        #region IUserFilterEditor Members

        /// <summary>
        /// One user filter per picked user; null when the picker is cancelled.
        /// </summary>
        public IEnumerable<IUserFilter> CreateFilter(Control parent)
        {
            CADObjectPicker2 picker = new CADObjectPicker2();
            if (!picker.Proceed(parent))
                return null;

            List<IUserFilter> result = new List<IUserFilter>();
            foreach (CADObjectPickerResultItem pickerItem in picker.Result)
            {
                // Each item becomes its own filter; if the picker succeeds with no items, an empty
                // list comes back, not null.
                result.Add(new CUserFilterAdUser(pickerItem.AdsPath));
            }
            return result;
        }

        /// <summary>
        /// The first picked user replaces the filter's user in place.
        /// </summary>
        public bool EditFilter(Control parent, IUserFilter filter)
        {
            CUserFilterAdUser userFilterAdUser = filter as CUserFilterAdUser;
            // Any other filter type returns false without showing the picker.
            if (userFilterAdUser == null)
                return false;

            CADObjectPicker2 picker = new CADObjectPicker2();
            if (!picker.Proceed(parent) || picker.Result.Count < 1)
                return false;

            // Any further picks are ignored, and only this line changes the filter.
            userFilterAdUser.DistinguishedName = new ADDistinguishedName(picker.Result[0].AdsPath);
            return true;
        }

        public Image UserFilterImage
        {
            get
            {
                // A new Bitmap is built on every read, so each caller gets its own image; the name
                // must match the embedded resource's manifest name.
                return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ExchangeRulesAdministrator.Res.filterAdUser.bmp"));
            }
        }

        #endregion
    }
}
