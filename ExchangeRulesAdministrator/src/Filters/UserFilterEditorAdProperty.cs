using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

using ExchangeRulesLib;

namespace ExchangeRulesAdministrator.Filters
{
    /// <summary>
    /// UserRule Editor for Filter based on ADProperties
    /// </summary>
    class UserFilterEditorAdProperty : IUserFilterEditor
    {
        /// <summary>
        /// Shows a dialog creating a new Filter and returns it
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        public IEnumerable<IUserFilter> CreateFilter(Control parent)
        {
            CUserFilterAdProperty newFilter = new CUserFilterAdProperty();

            // The dialog fills in newFilter directly.
            DlgUserFilterAdProperty fDlg = new DlgUserFilterAdProperty(newFilter);
            // Cancelling discards the new filter and returns null rather than an empty list, so
            // callers must check for null.
            if (DialogResult.OK != fDlg.ShowDialog())
                return null;

            List<IUserFilter> Collection = new List<IUserFilter>();
            Collection.Add(newFilter);

            return Collection;
        }

        /// <summary>
        /// Shows a dialog to edit the Filter; returns false if the filter is not of this type, otherwise true
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public bool EditFilter(Control parent, IUserFilter filter)
        {
            CUserFilterAdProperty MyFilter = filter as CUserFilterAdProperty;
            if (MyFilter == null)
                return false;

            DlgUserFilterAdProperty fDlg = new DlgUserFilterAdProperty(MyFilter);
            // The dialog edits MyFilter in place; true is returned whatever the user chose, since
            // it only reports that this editor handles the type.
            fDlg.ShowDialog();
            return true;

        }

        /// <summary>
        /// Property for getting the Image
        /// </summary>
        public Image UserFilterImage
        {
            // Each get builds a new Bitmap over the embedded resource stream, so callers receive a
            // separate image every time. The resource name must match the embedded file's
            // namespace-qualified name exactly.
            get { return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ExchangeRulesAdministrator.Res.filterAdAttributes.bmp")); }
        }


    }
}
