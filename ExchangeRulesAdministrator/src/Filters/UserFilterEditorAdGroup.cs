/*
 * Lets the user pick Active Directory groups in a picker dialog and turns each chosen group's path
 * into a group filter, or points an existing group filter at the first chosen group. Both paths
 * stop early when the picker's Proceed returns false. The icon is read from an embedded bitmap
 * resource.
 */
using System;
using System.Collections.Generic;

using ExchangeRulesLib;

using ExchangeRulesSupport;
using ExchangeRulesClientSupport;

using System.Windows.Forms;
using System.Drawing;
using System.Reflection;

namespace ExchangeRulesAdministrator.Filters
{
    class UserFilterEditorAdGroup : IUserFilterEditor
    {
        #region IUserFilterEditor Members

        public IEnumerable<IUserFilter> CreateFilter(Control parent)
        {
            CADGroupPicker picker = new CADGroupPicker();
            // If Proceed returns false, the result is null rather than an empty list, so callers
            // must check for null.
            if (!picker.Proceed(parent))
                return null;

            List<IUserFilter> result = new List<IUserFilter>();
            List<CADObjectPickerResultItem> pickerResultItems = picker.Result;
            foreach (CADObjectPickerResultItem pickerItem in pickerResultItems)
            {
                CUserFilterAdGroup userFilterAdGroup = new CUserFilterAdGroup(pickerItem.AdsPath);
                result.Add(userFilterAdGroup);
            }
            return result;
        }

        public bool EditFilter(Control parent, IUserFilter filter)
        {
            // Only group filters are edited; any other filter type, or null, returns false without
            // opening the picker.
            CUserFilterAdGroup userFilterAdGroup = filter as CUserFilterAdGroup;
            if (userFilterAdGroup == null)
                return false;

            CADGroupPicker picker = new CADGroupPicker();
            if (!picker.Proceed(parent))
                return false;
            List<CADObjectPickerResultItem> pickerResultItems = picker.Result;
            if (pickerResultItems == null ||
                pickerResultItems.Count < 1)
            {
                return false;
            }

            // Only the first selected group is used; any further selections are ignored.
            CADObjectPickerResultItem pickerItem = pickerResultItems[0];
            userFilterAdGroup.GroupDistinguishedName = new ADDistinguishedName(pickerItem.AdsPath);
            return true;
        }

        public Image UserFilterImage
        {
            get
            {
                return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ExchangeRulesAdministrator.Res.filterUsers.bmp"));
            }
        }

        #endregion
    }
}
