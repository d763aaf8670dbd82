using System;
using System.Collections.Generic;

namespace SELRANO.Shared.UI
{
    /// <summary>
    /// Allow user to use AD Object Picker.
    /// </summary>
    public class CADObjectPicker2
    {
        /// <summary>
        /// Created once and never reassigned, so Result is never null and starts empty.
        /// </summary>
        protected List<CADObjectPickerResultItem> m_listResult = new List<CADObjectPickerResultItem>();

        public CADObjectPicker2()
        {
        }

     
        public List<CADObjectPickerResultItem> Result
        {
            // Returns the stored list itself, so edits by callers show up in the picker.
            get { return m_listResult; }
        }
    }
}
