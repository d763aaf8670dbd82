/*
 * Shows the parent chain of a selected object as a row of buttons, from the root down to the
 * selection. Assigning SelectedObject rebuilds the buttons. Each button keeps its descriptor in
 * Tag, and the mouse and click handlers read it back to raise the highlight and selection events.
 * Disposal clears the stored descriptor and every event subscription.
 */
using System;
using Telerik.WinControls.UI;
using Telerik.WinControls;

namespace JalreRia
{
    public class CControlHtmlTagStrip : RadStatusStrip
    {
        public delegate void ActionOnHtmlTag(JalreRia.Common.ISelectedObjectDesc selectedObject);
        public event ActionOnHtmlTag OnHtmlTagSelected;
        public event ActionOnHtmlTag OnHtmlTagHighlightOn;
        public event ActionOnHtmlTag OnHtmlTagHighlightOff;

        public CControlHtmlTagStrip()
        {
            Disposed += new EventHandler(This_Disposed);
        }

        private void This_Disposed(object sender, EventArgs e)
        {
            m_value = null;
            OnHtmlTagSelected = null;
            OnHtmlTagHighlightOff = null;
            OnHtmlTagHighlightOn = null;
        }

        #region public section

        public JalreRia.Common.ISelectedObjectDesc SelectedObject
        {
            set
            {
                m_value = value;
                // Old buttons are removed first, so repeated assignments never pile up buttons,
                // and assigning null leaves the strip empty.
                Items.Clear();

                JalreRia.Common.ISelectedObjectDesc objectDesc = m_value;
                // Walks up through Parent until it reaches null. Each button is inserted at index
                // 0, so ancestors end up on the left: for td under tr under table, table is
                // inserted last and the strip reads <table> <tr> <td>.
                while (objectDesc != null)
                {
                    Type type = objectDesc.GetType();
                    // The label comes from a Tag property found by reflection. Descriptors without
                    // one are labelled {DYNAMIC FIELD}, and the tooltip shows the ID.
                    System.Reflection.PropertyInfo tagProperty = type.GetProperty("Tag");

                    string name = "{DYNAMIC FIELD}";
                    if (tagProperty != null) name = "<" + (string)tagProperty.GetValue(objectDesc, null) + ">";
                    RadButtonElement btn = new RadButtonElement();
                    btn.Text = name;
                    btn.ToolTipText = objectDesc.ID.ToString();
                    btn.DefaultSize = new System.Drawing.Size(60, 30);
                    // Stored so the shared handlers can tell which level was hovered or clicked.
                    btn.Tag = objectDesc;
                    btn.Click += new EventHandler(OnButtonClick);
                    btn.MouseLeave += new EventHandler(OnButtonMouseLeave);
                    btn.MouseEnter += new EventHandler(OnButtonMouseEnter);
                    Items.Insert(0, btn);

                    JalreRia.Common.ISelectedObjectDesc tmp = objectDesc.Parent;
                    objectDesc = tmp;
                }
            }
        }

        #endregion

        #region private section

        /// <summary>
        /// Raises the highlight-on event for the hovered button's descriptor and silently swallows
        /// any exception.
        /// </summary>
        private void OnButtonMouseEnter(object sender, EventArgs e)
        {
            try
            {
                RadButtonElement btn = sender as RadButtonElement;
                if (btn == null) return;

                 JalreRia.Common.ISelectedObjectDesc selectedObj = btn.Tag as JalreRia.Common.ISelectedObjectDesc;
                if (selectedObj == null) return;
                if (OnHtmlTagHighlightOn == null) return;
                OnHtmlTagHighlightOn(selectedObj);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Counterpart of the enter handler, with the same checks and the same silent exception
        /// handling.
        /// </summary>
        private void OnButtonMouseLeave(object sender, EventArgs e)
        {
            try
            {
                RadButtonElement btn = sender as RadButtonElement;
                if (btn == null) return;

                 JalreRia.Common.ISelectedObjectDesc selectedObj = btn.Tag as JalreRia.Common.ISelectedObjectDesc;
                if (selectedObj == null) return;
                if (OnHtmlTagHighlightOff == null) return;
                OnHtmlTagHighlightOff(selectedObj);
            }
            catch
            {
            }
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
            try
            {
                RadButtonElement btn = sender as RadButtonElement;
                if (btn == null) return;

                 JalreRia.Common.ISelectedObjectDesc selectedObj = btn.Tag as JalreRia.Common.ISelectedObjectDesc;
                if (selectedObj == null) return;
                // Without a selection subscriber the click does nothing. Otherwise the highlight
                // is turned off before selecting, so the hovered element is not left highlighted.
                // Failures here are shown in the error report dialog.
                if (OnHtmlTagSelected == null) return;
                if (OnHtmlTagHighlightOff != null) OnHtmlTagHighlightOff(selectedObj);
                OnHtmlTagSelected(selectedObj);
            }
            catch (Exception ex)
            {
                C2WinControls.CDlgErrorReport.Show("Failed to select content.", ex);
            }
        }

        #endregion

        #region private members

         private JalreRia.Common.ISelectedObjectDesc m_value;

        #endregion
    }
}
