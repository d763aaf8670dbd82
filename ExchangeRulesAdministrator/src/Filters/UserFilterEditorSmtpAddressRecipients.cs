/*
 * Lets the user create or edit an SMTP-address recipients filter through a modal dialog, and
 * supplies this filter type's icon. Creating returns the dialog's filter in a one-item list, while
 * editing copies only the dialog's addresses back onto the given filter.
 */
using System.Collections.Generic;

using System.Drawing;
using System.Drawing.Drawing2D;

using System.Reflection;
using System.Windows.Forms;

using ExchangeRulesLib;

namespace ExchangeRulesAdministrator.Filters {
	class UserFilterEditorSmtpAddressRecipients: IUserFilterEditor {
		public IEnumerable<IUserFilter> CreateFilter(Control parent) {
			CUserFilterSmtpAddressRecipients clvToAdd = new CUserFilterSmtpAddressRecipients();
			DlgUserFilterSmtpAddressRecipients dlgProps = new DlgUserFilterSmtpAddressRecipients (clvToAdd);
            // A cancelled dialog yields null, not an empty list.
            if (dlgProps.ShowDialog() != DialogResult.OK) {
                return null;
            }
            List<IUserFilter> filters = new List<IUserFilter>();
            filters.Add(dlgProps.Filter);
            return filters;
		}

		public bool EditFilter(Control parent, IUserFilter filter) {
			// Filters of any other type are refused without opening the dialog.
			CUserFilterSmtpAddressRecipients clvToEdit = filter as CUserFilterSmtpAddressRecipients;
			if (null == clvToEdit) {
				return false;
			}
			DlgUserFilterSmtpAddressRecipients dlgProps = new DlgUserFilterSmtpAddressRecipients(clvToEdit);
			if (dlgProps.ShowDialog() != DialogResult.OK) {
				return false;
			}
		    clvToEdit.Addresses = dlgProps.Filter.Addresses;
            return true;
		}

		public Image UserFilterImage {
			get {
				// Each read builds a new bitmap from the embedded resource stream.
				return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ExchangeRulesAdministrator.Res.filterSmtpAddress.bmp"));
			}
		}
	}
}
