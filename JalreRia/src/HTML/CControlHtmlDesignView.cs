using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C2Common;
using JalreRia.Common;
using JalreRia.HTML.Commands;

namespace JalreRia.HTML
{
    /// <summary>
    /// An HTML signature part edited as laid-out text (Mono has no HTML engine): the text shows
    /// bold, italic, underline, links and breaks; typing changes the text nodes of the HTML source
    /// in place and leaves all other markup as it was. Editing starts once the document's
    /// designMode is "On". The element at the caret is reported with the state command.
    /// </summary>
    public class CControlHtmlDesignView : CControlRichEdit
    {
        private CHtmlRender m_render = new CHtmlRender("");
        private readonly CHtmlDesignDocument m_document;
        private string m_strBaseUrl = "";

        public event WebBrowserDocumentCompletedEventHandler DocumentCompleted;
        public event CancelEventHandler RichTextPaste;

        public CControlHtmlDesignView()
        {
            m_document = new CHtmlDesignDocument(this);
            m_wndEdit.ReadOnly = true;
            m_wndEdit.BackColor = Color.White;
            m_wndEdit.Pasting += OnPasting;
        }

        public void Initialize()
        {
            m_wndEdit.Font = new Font("Arial", 10F);
        }

        public CHtmlDesignDocument Document
        {
            get { return m_document; }
        }

        internal bool DesignMode
        {
            get { return !m_wndEdit.ReadOnly; }
            set { m_wndEdit.ReadOnly = !value; m_wndEdit.BackColor = Color.White; }
        }

        /// <summary>
        /// The template file the part came from; relative image paths start there.
        /// </summary>
        public string BaseUrl
        {
            get { return m_strBaseUrl; }
            set { m_strBaseUrl = value ?? ""; }
        }

        public string Html
        {
            get { return m_render.Source; }
            set
            {
                Render(value);
                if (DocumentCompleted != null)
                {
                    DocumentCompleted(this, new WebBrowserDocumentCompletedEventArgs(new Uri("about:blank")));
                }
            }
        }

        private void Render(string strHtml)
        {
            m_render = new CHtmlRender(strHtml);
            LoadRtf(m_render.Rtf);
            if (m_wndEdit.Text != m_render.Text)
            {
                Load(delegate { m_wndEdit.Text = m_render.Text; });
            }
        }

        /// <summary>
        /// Puts the edit into the source; where the source then lays out otherwise than the box
        /// shows, the box is laid out again with the caret kept.
        /// </summary>
        protected override void OnEditTextChanged()
        {
            if (m_bLoading) return;
            string strShown = m_wndEdit.Text;
            CHtmlRender render = new CHtmlRender(m_render.ApplyEdit(strShown));
            if (render.Text != strShown)
            {
                int nCaret = m_wndEdit.SelectionStart;
                Render(render.Source);
                m_wndEdit.SelectionStart = Math.Min(nCaret, m_wndEdit.TextLength);
            }
            m_render = render;
            base.OnEditTextChanged();
        }

        public override void Clear()
        {
            Render("");
            IsDirty = true;
        }

        public override void ProcessCommand(object sender, ICmd command)
        {
            int nStart, nLength;
            CCmdHtmlElement elementCmd = command as CCmdHtmlElement;
            if (elementCmd != null && m_render.GetRange(elementCmd.Element, out nStart, out nLength))
            {
                if (command is CCmdSelectHtmlElement)
                {
                    m_wndEdit.Select(nStart, nLength);
                    m_wndEdit.Focus();
                }
                else
                {
                    Highlight(nStart, nLength, command is CCmdHighlightOnHtmlElement);
                }
                return;
            }
            base.ProcessCommand(sender, command);
        }

        /// <summary>
        /// Marks an element's text with a background colour while the tag path hovers over it.
        /// </summary>
        private void Highlight(int nStart, int nLength, bool bOn)
        {
            bool bDirty = IsDirty;
            int nSelStart = m_wndEdit.SelectionStart, nSelLength = m_wndEdit.SelectionLength;
            Load(delegate
            {
                m_wndEdit.Select(nStart, nLength);
                m_wndEdit.SelectionBackColor = bOn ? Color.LightSteelBlue : m_wndEdit.BackColor;
                m_wndEdit.Select(nSelStart, nSelLength);
            });
            IsDirty = bDirty;
        }

        private void OnPasting(object sender, CancelEventArgs e)
        {
            if (!Clipboard.ContainsData(DataFormats.Rtf) && !Clipboard.ContainsData(DataFormats.Html))
            {
                return;
            }
            if (RichTextPaste != null) RichTextPaste(this, e);
            if (!e.Cancel)
            {
                m_wndEdit.SelectedText = Clipboard.GetText();
                e.Cancel = true;
            }
        }

        protected override void NotifyState()
        {
            global::Common.CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdStateHtmlDesignView
            {
                Placement = Placement,
                CanUndo = CanUndo,
                CanRedo = CanRedo,
                SelectedObjectDesc = m_render.ElementAt(m_wndEdit.SelectionStart)
            });
        }
    }

    /// <summary>
    /// The design view's document, as the panel reaches it through DomDocument.
    /// </summary>
    public class CHtmlDesignDocument : mshtml.IHTMLDocument2
    {
        private readonly CControlHtmlDesignView m_view;

        internal CHtmlDesignDocument(CControlHtmlDesignView view)
        {
            m_view = view;
        }

        public object DomDocument
        {
            get { return this; }
        }

        /// <summary>
        /// "On" lets the user edit the part.
        /// </summary>
        public string designMode
        {
            get { return m_view.DesignMode ? "On" : "Off"; }
            set { m_view.DesignMode = string.Compare(value, "On", true) == 0; }
        }
    }
}
