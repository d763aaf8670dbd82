using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ExchangeRulesLib;

namespace ExchangeRulesAdministrator.Filters
{
    /// <summary>
    /// Editor of one user filter type: creates new filters, edits an existing one and gives the
    /// image shown beside its filters.
    /// </summary>
    interface IUserFilterEditor
    {
        IEnumerable<IUserFilter> CreateFilter(Control parent);
        bool EditFilter(Control parent, IUserFilter filter);
        Image UserFilterImage { get; }
    }
}
