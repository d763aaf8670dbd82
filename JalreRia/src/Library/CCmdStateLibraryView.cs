/*
 * Holds the import and delete enable flags as plain settable properties, both false until a caller
 * sets them.
 */
using JalreRia.Common.Commands;

namespace JalreRia.Library
{
    public class CCmdStateLibraryView : ICmdBackground
    {
        #region ICmdBackground Members

        public bool EnableImport
        {
            get;
            set;
        }

        public bool EnableDelete
        {
            get;
            set;
        }

        #endregion
    }
}
