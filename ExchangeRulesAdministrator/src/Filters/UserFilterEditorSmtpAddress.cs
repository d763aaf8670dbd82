/*
 * Runs the dialog-based editing of SMTP address user filters. CreateFilter has
 * DlgUserFilterSmtpAddress fill in a fresh filter and returns it only if the dialog closes with
 * OK. EditFilter reopens the same dialog on an existing filter. UserFilterImage loads this filter
 * type's bitmap from an embedded resource.
 */
using System.Collections.Generic;
using ExchangeRulesClientSupport;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using ExchangeRulesLib;

namespace ExchangeRulesAdministrator.Filters
{
    class UserFilterEditorSmtpAddress : IUserFilterEditor
    {        
        #region IUserFilterEditor implementation
                
        public IEnumerable<IUserFilter> CreateFilter(Control parent)
        {
            // The dialog is given this object, so the values it accepts end up here.
            CUserFilterSmtpAddress clientCopy = new CUserFilterSmtpAddress();
            DlgUserFilterSmtpAddress dlg = new DlgUserFilterSmtpAddress(clientCopy);
            dlg.ShowDialog();

            // Cancelling or closing the dialog yields null rather than an empty list.
            if (dlg.DialogResult != DialogResult.OK)
                return null;

            List<IUserFilter> res = new List<IUserFilter>();
            res.Add(clientCopy);

            return res;
        }

        //------------------------------------------------------------
        public bool EditFilter(Control parent, IUserFilter filter)
        {            
            // Filters of any other type are left untouched and reported with false.
            CUserFilterSmtpAddress smtpAddres = filter as CUserFilterSmtpAddress;
            if (smtpAddres == null)
                return false;

            DlgUserFilterSmtpAddress dlg = new DlgUserFilterSmtpAddress(smtpAddres);
            // The dialog result is not checked, so true is returned however the dialog closed.
            dlg.ShowDialog();
           
            return true;
        }

        //------------------------------------------------------------
        public Image UserFilterImage
        {
            get 
            {
                // Each read builds a new Bitmap from the manifest resource stream.
                return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ExchangeRulesAdministrator.Res.filterSmtpAddress.bmp"));
            }
        }

        #endregion
        
                                  
    }
}
