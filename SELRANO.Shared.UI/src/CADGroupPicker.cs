using System.Collections.Generic;

namespace SELRANO.Shared.UI
{
    /// <summary>
    /// Allow user to use AD Group Picker.
    /// </summary>
    public class CADGroupPicker
    {
        /// <summary>
        /// The list is created here and never replaced, so Result is never null and reads empty
        /// until items are added.
        /// </summary>
        protected List<CADObjectPickerResultItem> m_listResult = new List<CADObjectPickerResultItem>();

        public CADGroupPicker()
        {
        }

     
        public List<CADObjectPickerResultItem> Result
        {
            // The live list is returned, not a copy; callers that add or clear change the picker's
            // own results.
            get { return m_listResult; }
        }
    }
}
