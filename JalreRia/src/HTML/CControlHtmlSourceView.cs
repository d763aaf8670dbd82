/*
 * Shows an HTML signature part as source text in a monospaced, non-wrapping rich-edit control.
 * Sync copies the text from the design view, and NotifyState reports the part's placement and its
 * undo and redo state to the Editor dispatcher as a CCmdStateHtmlSourceView.
 */
using JalreRia.Common;
using JalreRia.HTML.Commands;

namespace JalreRia.HTML
{
    /// <summary>
    /// An HTML signature part edited as source.
    /// </summary>
    public class CControlHtmlSourceView : CControlRichEdit
    {
        public CControlHtmlSourceView()
        {
            m_wndEdit.Font = new System.Drawing.Font("Courier New", 9F);
            m_wndEdit.WordWrap = false;
        }

        /// <summary>
        /// Takes the design view's source.
        /// </summary>
        public void Sync(CControlHtmlDesignView designView)
        {
            // A null Html from the design view becomes an empty editor instead of a null
            // assignment.
            Load(delegate { m_wndEdit.Text = designView.Html ?? ""; });
        }

        public string GetText()
        {
            return m_wndEdit.Text;
        }

        public void ClearText()
        {
            Clear();
        }

        protected override void NotifyState()
        {
            // The view is sent as the sender, and Placement tells listeners which part this state
            // belongs to.
            global::Common.CCommandDispatchers.Instance.Editor.SendCommand(this,
                new CCmdStateHtmlSourceView { Placement = Placement, CanUndo = CanUndo, CanRedo = CanRedo });
        }
    }
}
