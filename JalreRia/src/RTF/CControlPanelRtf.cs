/*
 * Holds one RTF signature part in a rich-edit control, exposing its raw RTF and reporting its
 * placement and undo and redo state to the Editor dispatcher as a CCmdStateRtf.
 */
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
            // Reading returns the control's RTF directly, but writing goes through the base
            // LoadRtf.
            set { LoadRtf(value); }
        }

        protected override void NotifyState()
        {
            global::Common.CCommandDispatchers.Instance.Editor.SendCommand(this,
                new CCmdStateRtf { Placement = Placement, CanUndo = CanUndo, CanRedo = CanRedo, SelectedObject = null });
        }
    }
}
