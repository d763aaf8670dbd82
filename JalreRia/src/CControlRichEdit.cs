using System;
using System.ComponentModel;
using System.Windows.Forms;
using C2Common;
using JalreRia.Common;
using JalreRia.Common.Commands;

namespace JalreRia
{
    /// <summary>
    /// One signature part edited in a rich-text box: undo/redo, placeholders, clear, the dirty
    /// flag, and a state command to the ribbon and panels whenever the caret or text moves.
    /// The HTML design and source views, the RTF panel and the plain-text panel build on it.
    /// </summary>
    public abstract class CControlRichEdit : UserControl, global::Common.IDirtyIndicatorClient
    {
        protected readonly CRichEditBox m_wndEdit = new CRichEditBox();
        protected bool m_bLoading;
        private bool m_bDirty;
        private string m_strRtfToRestore;

        protected CControlRichEdit()
        {
            m_wndEdit.Dock = DockStyle.Fill;
            m_wndEdit.BorderStyle = BorderStyle.None;
            m_wndEdit.DetectUrls = false;
            m_wndEdit.HideSelection = false;
            m_wndEdit.TextChanged += delegate { OnEditTextChanged(); };
            m_wndEdit.SelectionChanged += delegate { NotifyStateIfActive(); };
            m_wndEdit.Enter += delegate { NotifyState(); };
            m_wndEdit.VisibleChanged += delegate { RestoreRtf(); };
            // Mono's click only makes the box its container's active control; when it already was,
            // the focus stays where it was and the keys typed go there.
            m_wndEdit.MouseDown += delegate { if (!m_wndEdit.Focused) m_wndEdit.Focus(); };
            Controls.Add(m_wndEdit);
            // Mono lays a rich-text box's text out again when its window is made; text of two
            // fonts that hash alike then fails there. Made now, the window starts empty.
            m_wndEdit.Handle.ToString();
        }

        public SignaturePart Placement { get; set; }

        public bool IsDirty
        {
            get { return m_bDirty; }
            set { m_bDirty = value; }
        }

        public global::Common.IDirtyIndicatorClient DirtyIndicator
        {
            get { return this; }
        }

        /// <summary>
        /// The edit box (for the tests and the panels that place the caret).
        /// </summary>
        public RichTextBox EditBox
        {
            get { return m_wndEdit; }
        }

        /// <summary>
        /// Sets the content without counting it as a change.
        /// </summary>
        protected void Load(Action load)
        {
            m_bLoading = true;
            try
            {
                load();
                m_wndEdit.ClearUndo();
            }
            finally
            {
                m_bLoading = false;
            }
        }

        /// <summary>
        /// Sets RTF (plain text when the value is not RTF) without counting it as a change.
        /// Mono's rich-text box drops the formatting of text set while it is hidden once its
        /// fonts change, so that RTF is set again when the box is shown.
        /// </summary>
        protected void LoadRtf(string strValue)
        {
            Load(delegate
            {
                if (CConverter.IsRtf(strValue))
                {
                    m_wndEdit.Rtf = strValue;
                    // The paragraph mark that ends the last paragraph is no line of its own.
                    if (m_wndEdit.Text.EndsWith("\n"))
                    {
                        m_wndEdit.Select(m_wndEdit.TextLength - 1, 1);
                        m_wndEdit.SelectedText = "";
                        m_wndEdit.Select(0, 0);
                    }
                }
                else m_wndEdit.Text = strValue ?? "";
            });
            m_strRtfToRestore = m_wndEdit.Visible || !CConverter.IsRtf(strValue) ? null : strValue;
        }

        private void RestoreRtf()
        {
            if (!m_wndEdit.Visible || m_strRtfToRestore == null) return;
            string strRtf = m_strRtfToRestore;
            bool bDirty = m_bDirty;
            LoadRtf(strRtf);
            m_bDirty = bDirty;
        }

        protected virtual void OnEditTextChanged()
        {
            if (m_bLoading) return;
            m_bDirty = true;
            NotifyStateIfActive();
        }

        public virtual void ProcessCommand(object sender, ICmd command)
        {
            if (command is CCmdNew)
            {
                Clear();
            }
            else if (command is CCmdUndoRedo)
            {
                if (((CCmdUndoRedo)command).Command == UndoRedoCmd.Undo)
                {
                    if (m_wndEdit.CanUndo) m_wndEdit.Undo();
                }
                else if (m_wndEdit.CanRedo)
                {
                    // Mono's redo changes the text without drawing it again.
                    m_wndEdit.Redo();
                    m_wndEdit.Invalidate();
                }
                NotifyState();
            }
            else if (command is CCmdInsertPlaceholder)
            {
                m_wndEdit.SelectedText = ((CCmdInsertPlaceholder)command).Placeholder.Value;
                m_wndEdit.Focus();
            }
        }

        /// <summary>
        /// Empties the part; counts as a change.
        /// </summary>
        public virtual void Clear()
        {
            m_strRtfToRestore = null;
            m_wndEdit.Clear();
            m_bDirty = true;
        }

        private void NotifyStateIfActive()
        {
            if (m_wndEdit.Focused) NotifyState();
        }

        /// <summary>
        /// Sends this part's state command.
        /// </summary>
        protected abstract void NotifyState();

        protected bool CanUndo { get { return m_wndEdit.CanUndo; } }
        protected bool CanRedo { get { return m_wndEdit.CanRedo; } }
    }

    /// <summary>
    /// A rich-text box that reports a paste before it happens.
    /// </summary>
    public class CRichEditBox : RichTextBox
    {
        public event CancelEventHandler Pasting;

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if ((keyData == (Keys.Control | Keys.V) || keyData == (Keys.Shift | Keys.Insert)) && Pasting != null)
            {
                CancelEventArgs e = new CancelEventArgs();
                Pasting(this, e);
                if (e.Cancel) return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
