using JalreRia.Common;
using JalreRia.RTF.Commands;

namespace JalreRia.RTF
{
    /// <summary>
    /// One RTF signature part.
    /// </summary>
    public class CControlPanelRtf : CControlRichEdit
    {
        public string RTF
        {
            get { return m_wndEdit.Rtf; }
            set
            {
                Load(delegate
                {
                    if (CConverter.IsRtf(value)) m_wndEdit.Rtf = value;
                    else m_wndEdit.Text = value ?? "";
                });
            }
        }

        protected override void NotifyState()
        {
            global::Common.CCommandDispatchers.Instance.Editor.SendCommand(this,
                new CCmdStateRtf { Placement = Placement, CanUndo = CanUndo, CanRedo = CanRedo, SelectedObject = null });
        }
    }
}
