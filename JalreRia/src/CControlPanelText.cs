using System;
using JalreRia.Common;
using JalreRia.PureText.Commands;

namespace JalreRia
{
    /// <summary>
    /// One plain-text signature part. Its markup (RTF) is what the editor keeps; the parser reads
    /// the plain text.
    /// </summary>
    public class CControlPanelText : CControlRichEdit
    {
        public CControlPanelText()
        {
            m_wndEdit.Font = new System.Drawing.Font("Courier New", 10F);
        }

        /// <summary>
        /// The markup; plain text set here is taken as it is.
        /// </summary>
        public string RTF
        {
            get { return m_wndEdit.Rtf; }
            set { LoadRtf(value); }
        }

        public string PlainText
        {
            set { Load(delegate { m_wndEdit.Text = value ?? ""; }); }
        }

        /// <summary>
        /// The text with Windows line breaks, placeholders as typed.
        /// </summary>
        public string ParserReadyPlainText
        {
            get { return m_wndEdit.Text.Replace("\r\n", "\n").Replace("\n", Environment.NewLine); }
        }

        protected override void NotifyState()
        {
            global::Common.CCommandDispatchers.Instance.Editor.SendCommand(this,
                new CCmdStateText { Placement = Placement, CanUndo = CanUndo, CanRedo = CanRedo, SelectedObject = null });
        }
    }
}
