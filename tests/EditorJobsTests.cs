/*
 * Tests for the signature editor's jobs, run against its open main window. Each [Fact] passes the
 * name of its internal Body method to EditorProcess.Run. Each body opens the window from a
 * configuration pointing at the two rule files the constructor writes, sends commands through the
 * editor's command dispatcher with Send, then checks the parts' controls, the files on disk and
 * the open forms. The fixture owns a fresh temp folder and the window a body opened, and Dispose
 * tears both down. Two nested configurations switch RTF on or keep the library in a file inside
 * the test's folder, and AnswerNameDialog answers the library-name dialog a later command shows.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using C2Common;
using JalreRia;
using JalreRia.Common;
using JalreRia.Common.Commands;
using JalreRia.HTML;
using JalreRia.HTML.Commands;
using JalreRia.ImportExport;
using JalreRia.Preview;
using JalreRia.Library;
using JalreRia.RTF;
using JalreRia.Settings;
using Xunit;
using static ExchangeRules.Tests.EditorTests;

namespace ExchangeRules.Tests
{
    /// <summary>
    /// The editor's jobs, each run through the open window's command dispatcher.
    /// </summary>
    public class EditorJobsTests : IDisposable
    {
        /// <summary>
        /// Each fixture instance gets its own folder, named by a GUID in "N" format (32 hex digits,
        /// no dashes), so tests never share rule or library files; Dispose deletes it recursively.
        /// </summary>
        readonly string m_dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        readonly string m_html;
        readonly string m_text;
        /// <summary>
        /// Set by each body when it opens the window; Dispose closes it only while it is non-null
        /// and not yet disposed, so a body that closed and reopened it leaves the last one to
        /// close.
        /// </summary>
        CDlgMainWindow m_wnd;

        /// <summary>
        /// The administrator's configuration with RTF on.
        /// </summary>
        class CRtfConfig : CEditorStartupConfig, IEditorStartupConfig
        {
            public CRtfConfig(string strHtml, string strText) : base(strHtml, strText) { }
            /// <summary>
            /// Because the class lists IEditorStartupConfig again, interface mapping picks this
            /// hiding property over the base's, so code reading RTFEnabled through the interface
            /// gets true; through a CEditorStartupConfig reference it would still reach the base
            /// member.
            /// </summary>
            public new bool RTFEnabled { get { return true; } }
        }

        /// <summary>
        /// The administrator's configuration with the library in a file of the test's own.
        /// </summary>
        class CLibraryConfig : CEditorStartupConfig, ILibraryStartupConfig, ILibraryItemsLoader
        {
            /// <summary>
            /// The library path lies under the test's folder, and the configuration serves as its
            /// own items loader, so the editor reads and writes exactly that file.
            /// </summary>
            public CLibraryConfig(string strHtml, string strText, string strLibrary) : base(strHtml, strText) { ConfFilePath = strLibrary; }
            public ILibraryItemsLoader LibraryItemsLoader { get { return this; } }
            public bool UseEmptyMailFakeForPreview { get { return false; } }
            public string ConfFilePath { get; private set; }
            /// <summary>
            /// Load and Store both go through CLibraryItems with ConfFilePath, so what the editor
            /// saves can be read back in the tests with CLibraryItems.LoadFrom on the same path.
            /// </summary>
            public CLibraryItems Load() { return CLibraryItems.LoadFrom(ConfFilePath); }
            public void Store(CLibraryItems items) { items.StoreTo(ConfFilePath); }
        }

        /// <summary>
        /// Fills in the next library-name dialog and presses OK.
        /// </summary>
        static void AnswerNameDialog(string strName)
        {
            // Must be armed before the command that shows the dialog; the WinForms timer ticks on
            // the UI thread every 200 ms until a dialog turns up.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                CDlgEnterLibraryItemName dlg = Application.OpenForms.OfType<CDlgEnterLibraryItemName>().FirstOrDefault();
                // No dialog yet: wait for the next tick.
                if (dlg == null) return;
                // Stopped before answering, so one call answers only the first
                // CDlgEnterLibraryItemName that appears.
                timer.Stop();
                dlg.ItemName = strName;
                ((Button)dlg.AcceptButton).PerformClick();
            };
            timer.Start();
        }

        /// <summary>
        /// Both rule files are written in UTF-16 (Encoding.Unicode); the HTML holds a bold word and
        /// the %%department%% placeholder, whose survival through conversions, previews and edits
        /// the bodies check.
        /// </summary>
        public EditorJobsTests()
        {
            Directory.CreateDirectory(m_dir);
            m_html = Path.Combine(m_dir, "rule.htm");
            m_text = Path.Combine(m_dir, "rule.txt");
            File.WriteAllText(m_html, "<html><body><p>Kind regards, <b>Ann</b> %%department%%</p></body></html>", Encoding.Unicode);
            File.WriteAllText(m_text, "Kind regards, Ann", Encoding.Unicode);
        }

        /// <summary>
        /// Window first, then the remaining forms, then the folder, so no open form still holds a
        /// file in it when it is deleted.
        /// </summary>
        public void Dispose()
        {
            if (m_wnd != null && !m_wnd.IsDisposed) EditorTests.Close(m_wnd);
            DisposeForms();
            Directory.Delete(m_dir, true);
        }

        static void Send(ICmd cmd)
        {
            // The command goes to the editor dispatcher with a null sender; DoEvents then runs the
            // queued window messages, so the command's effects are in place before the next
            // assertion.
            global::Common.CCommandDispatchers.Instance.Editor.SendCommand(null, cmd);
            Application.DoEvents();
        }

        /// <summary>
        /// Picks, through Find, the control of type T whose Placement is the given signature part,
        /// e.g. the bottom part's text panel.
        /// </summary>
        T Part<T>(SignaturePart part) where T : CControlRichEdit
        {
            return Find<T>(m_wnd, v => v.Placement == part);
        }

        CDlgMainWindow OpenRtf()
        {
            // Stored in m_wnd so Dispose closes this window too.
            return m_wnd = Open(new CRtfConfig(m_html, m_text));
        }

        [Fact]
        public void ConvertsTheVisiblePartsBetweenHtmlAndPlainText()
        {
            // Every test follows this pattern: the [Fact] only names its Body method, and
            // EditorProcess.Run is given this instance and that name.
            EditorProcess.Run(this, nameof(ConvertsTheVisiblePartsBetweenHtmlAndPlainTextBody));
        }

        internal void ConvertsTheVisiblePartsBetweenHtmlAndPlainTextBody()
        {
            m_wnd = Open(new CEditorStartupConfig(m_html, m_text));
            // The top part is given its own text first, so the assertion after the conversion
            // shows the top part was left as it was.
            Part<CControlPanelText>(SignaturePart.Top).EditBox.Text = "old top";

            Send(new CCmdConvertSignatureTo(CCmdConvertSignatureTo.ConversionType.HtmlToPureText));

            Assert.Equal("Kind regards, Ann %%department%%", Part<CControlPanelText>(SignaturePart.Bottom).EditBox.Text);
            Assert.Equal("old top", Part<CControlPanelText>(SignaturePart.Top).EditBox.Text);

            Send(new CCmdSwitchToEditor(CCmdSwitchToEditor.EditorType.Text));
            // The angle brackets and the newline check the escaping: expected HTML has &lt;, &gt;
            // and a <br> where the newline was.
            Part<CControlPanelText>(SignaturePart.Bottom).EditBox.Text = "Best <wishes>\nBob";
            Send(new CCmdConvertSignatureTo(CCmdConvertSignatureTo.ConversionType.PureTextToHtml));

            Assert.Contains("Best &lt;wishes&gt;<br>Bob", Part<CControlHtmlDesignView>(SignaturePart.Bottom).Html);
        }

        [Fact]
        public void ConvertsBetweenRtfAndTheOtherFormats()
        {
            EditorProcess.Run(this, nameof(ConvertsBetweenRtfAndTheOtherFormatsBody));
        }

        internal void ConvertsBetweenRtfAndTheOtherFormatsBody()
        {
            OpenRtf();
            Send(new CCmdConvertSignatureTo(CCmdConvertSignatureTo.ConversionType.HtmlToRtf));
            RichTextBox rtf = Part<CControlPanelRtf>(SignaturePart.Bottom).EditBox;
            Assert.Equal("Kind regards, Ann %%department%%", rtf.Text);
            // Selecting the three-letter bold word and reading SelectionFont shows the conversion
            // kept its bold formatting, not just the text.
            rtf.Select(rtf.Text.IndexOf("Ann"), 3);
            Assert.True(rtf.SelectionFont.Bold);

            Send(new CCmdSwitchToEditor(CCmdSwitchToEditor.EditorType.Rtf));
            Send(new CCmdConvertSignatureTo(CCmdConvertSignatureTo.ConversionType.RtfToPureText));
            Assert.Equal("Kind regards, Ann %%department%%", Part<CControlPanelText>(SignaturePart.Bottom).EditBox.Text);

            // The HTML is emptied first, so the bold tag found afterwards can only have come from
            // the RTF conversion.
            Part<CControlHtmlDesignView>(SignaturePart.Bottom).Html = "";
            Send(new CCmdConvertSignatureTo(CCmdConvertSignatureTo.ConversionType.RtfToHtml));
            Assert.Contains("Kind regards, <b>Ann</b> %%department%%", Part<CControlHtmlDesignView>(SignaturePart.Bottom).Html);

            Send(new CCmdSwitchToEditor(CCmdSwitchToEditor.EditorType.Html));
            // This first conversion refills the RTF from the regenerated HTML, so the empty RTF
            // after the second one is caused by converting empty HTML.
            Send(new CCmdConvertSignatureTo(CCmdConvertSignatureTo.ConversionType.HtmlToRtf));
            Part<CControlHtmlDesignView>(SignaturePart.Bottom).Html = "";
            Send(new CCmdConvertSignatureTo(CCmdConvertSignatureTo.ConversionType.HtmlToRtf));
            Assert.Equal("", rtf.Text);
        }

        [Fact]
        public void ImportsAnHtmlFileIntoThePartChosenWithAbsoluteImagePaths()
        {
            EditorProcess.Run(this, nameof(ImportsAnHtmlFileIntoThePartChosenWithAbsoluteImagePathsBody));
        }

        internal void ImportsAnHtmlFileIntoThePartChosenWithAbsoluteImagePathsBody()
        {
            m_wnd = Open(new CEditorStartupConfig(m_html, m_text));
            string strFile = Path.Combine(m_dir, "imported.html");
            File.WriteAllText(strFile, "<html><body>Imported <img src=\"logo.png\"> <img src=\"img/sign.png\"></body></html>");
            // Proceed must succeed before DisclaimerType and Result are read; the file's relative
            // image paths are expected to come back absolute, combined with the imported file's
            // folder (here m_dir).
            CDisclaimerImporter importer = new CDisclaimerImporter(strFile);

            Assert.True(importer.Proceed());
            Assert.Equal(DisclaimerFormat.Html, importer.DisclaimerType);
            Send(new CCmdImportSignature(importer.DisclaimerType, SignaturePart.Left, importer.Result));

            CControlPanelDisclaimerHtml html = Find<CControlPanelDisclaimerHtml>(m_wnd, p => true);
            Assert.Contains("src=\"" + Path.Combine(m_dir, "logo.png") + "\"", html.DisclaimerLeft);
            Assert.Contains("<img src=\"" + Path.Combine(m_dir, "img/sign.png") + "\"", html.DisclaimerLeft);
            Assert.True(html.LeftVisible);
            Assert.False(html.BottomVisible);

            // A plain-text file imported into the hidden top part is the one part shown.
            strFile = Path.Combine(m_dir, "imported.txt");
            File.WriteAllText(strFile, "Imported line");
            importer = new CDisclaimerImporter(strFile);
            Assert.True(importer.Proceed());
            Send(new CCmdImportSignature(importer.DisclaimerType, SignaturePart.Top, importer.Result));
            // splitContainer1 is a private control of the text panel, read through
            // AdministratorTests.Get; Panel1 is expected open and Panel2 collapsed.
            SplitContainer text = AdministratorTests.Get<SplitContainer>(Find<CControlPanelDisclaimerText>(m_wnd, p => true), "splitContainer1");
            Assert.False(text.Panel1Collapsed);
            Assert.True(text.Panel2Collapsed);
        }

        [Fact]
        public void InsertsTheChosenPlaceholderAtTheCaret()
        {
            EditorProcess.Run(this, nameof(InsertsTheChosenPlaceholderAtTheCaretBody));
        }

        internal void InsertsTheChosenPlaceholderAtTheCaretBody()
        {
            m_wnd = Open(new CEditorStartupConfig(m_html, m_text));
            IPlaceholderDesc phone = new CDirectoryPlaceholders().First(p => p.DisplayName == "Telephone Number");
            RichTextBox design = Part<CControlHtmlDesignView>(SignaturePart.Bottom).EditBox;
            design.Focus();
            // The caret goes to the end of the text, after the placeholder; focus and DoEvents
            // first, so the control has the caret in place when the command arrives.
            design.Select(design.TextLength, 0);
            Application.DoEvents();

            Send(new CCmdInsertPlaceholder(phone));

            // The inserted placeholder uses the directory attribute name, telephoneNumber, not the
            // display name, and lands inside the paragraph right after %%department%%.
            Assert.Contains("%%department%%%%telephoneNumber%%</p>", Part<CControlHtmlDesignView>(SignaturePart.Bottom).Html);
        }

        [Fact]
        public void PreviewShowsEachFormatWithThePlaceholdersFilled()
        {
            EditorProcess.Run(this, nameof(PreviewShowsEachFormatWithThePlaceholdersFilledBody));
        }

        internal void PreviewShowsEachFormatWithThePlaceholdersFilledBody()
        {
            OpenRtf();
            Send(new CCmdConvertSignatureTo(CCmdConvertSignatureTo.ConversionType.HtmlToRtf));

            // The preview is opened for plain text and then switched to its HTML tab, so one
            // dialog is checked for all three formats.
            Send(new CCmdSignaturesPreview(DisclaimerFormat.PlainText));

            CDlgSignaturesPreview preview = Application.OpenForms.OfType<CDlgSignaturesPreview>().Single();
            Assert.True(preview.Visible);
            preview.SwitchToHtmlTab();
            Application.DoEvents();
            RichTextBox html = Find<RichTextBox>(preview, b => b.Parent is CControlHtmlViewer);
            // LastIndexOf picks the last occurrence of the word in the preview text, the one whose
            // bold formatting is checked.
            html.Select(html.Text.LastIndexOf("Ann"), 3);
            Assert.True(html.SelectionFont.Bold);
            // %%department%% is filled with an empty value here, leaving only the space before
            // </p>.
            Assert.Contains("Kind regards, <b>Ann</b> </p>", preview.HtmlPreview);
            Assert.Contains("Thank you for your order", preview.HtmlPreview);
            Assert.DoesNotContain("%%", preview.RtfPreview);
            Assert.Contains("Kind regards, Ann", preview.TextPreview);

            // Sending the preview command again, with another format, is expected to hide the open
            // preview.
            Send(new CCmdSignaturesPreview(DisclaimerFormat.Html));
            Assert.False(preview.Visible);
        }

        /// <summary>
        /// Whether the screen shows the box as it draws itself again, left of its last character
        /// (the caret after it blinks).
        /// </summary>
        static bool ShowsWhatItDraws(RichTextBox box)
        {
            // The captured area runs from the box's left edge to the x position of its last
            // character, over the full client height, so the blinking caret after that character
            // is outside it.
            System.Drawing.Rectangle r = box.RectangleToScreen(new System.Drawing.Rectangle(0, 0, box.GetPositionFromCharIndex(box.TextLength - 1).X, box.ClientSize.Height));
            Func<byte[]> screen = () =>
            {
                using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(r.Width, r.Height))
                using (MemoryStream stream = new MemoryStream())
                {
                    // Screen pixels, not the control's own drawing, so the check sees what was
                    // actually shown.
                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp)) g.CopyFromScreen(r.Location, System.Drawing.Point.Empty, r.Size);
                    bmp.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
                    return stream.ToArray();
                }
            };
            byte[] shown = screen();
            box.Refresh();
            // Equal bytes before and after Refresh mean the screen already showed what a fresh
            // paint draws.
            return shown.SequenceEqual(screen());
        }

        [Fact]
        public void UndoRedoNewAndPartVisibility()
        {
            EditorProcess.Run(this, nameof(UndoRedoNewAndPartVisibilityBody));
        }

        internal void UndoRedoNewAndPartVisibilityBody()
        {
            m_wnd = Open(new CEditorStartupConfig(m_html, m_text));
            RichTextBox text = Part<CControlPanelText>(SignaturePart.Bottom).EditBox;
            Send(new CCmdSwitchToEditor(CCmdSwitchToEditor.EditorType.Text));
            // Typing then undo and redo must restore the text exactly, first in the text editor
            // and then in the design view.
            Type(text, text.TextLength, "!");
            Send(new CCmdUndoRedo(UndoRedoCmd.Undo));
            Assert.Equal("Kind regards, Ann", text.Text);
            Send(new CCmdUndoRedo(UndoRedoCmd.Redo));
            Assert.Equal("Kind regards, Ann!", text.Text);

            RichTextBox design = Part<CControlHtmlDesignView>(SignaturePart.Bottom).EditBox;
            Send(new CCmdSwitchToEditor(CCmdSwitchToEditor.EditorType.Html));
            Type(design, design.TextLength, " Lee");
            Send(new CCmdUndoRedo(UndoRedoCmd.Undo));
            Send(new CCmdUndoRedo(UndoRedoCmd.Redo));
            Assert.Contains("%%department%% Lee", Part<CControlHtmlDesignView>(SignaturePart.Bottom).Html);
            // After the redo the design view must show on screen what it draws, checked by
            // ShowsWhatItDraws.
            Assert.True(ShowsWhatItDraws(design));

            CControlPanelDisclaimerHtml html = Find<CControlPanelDisclaimerHtml>(m_wnd, p => true);
            // The first request to hide the bottom leaves it visible; once the top is shown, the
            // same request hides it, as the assertions expect.
            Send(new CCmdSignaturePartView(SignaturePart.Bottom, false));
            Assert.True(html.BottomVisible);
            Send(new CCmdSignaturePartView(SignaturePart.Top, true));
            Send(new CCmdSignaturePartView(SignaturePart.Bottom, false));
            Assert.False(html.BottomVisible);
            Assert.True(html.TopVisible);

            // New clears both the text part and the design view of the bottom part.
            Send(new CCmdNew());
            Assert.Equal("", text.Text);
            Assert.Equal("", Part<CControlHtmlDesignView>(SignaturePart.Bottom).EditBox.Text);
        }

        [Fact]
        public void CaretShowsTheElementInThePropertiesPanelAndTheTagPath()
        {
            EditorProcess.Run(this, nameof(CaretShowsTheElementInThePropertiesPanelAndTheTagPathBody));
        }

        internal void CaretShowsTheElementInThePropertiesPanelAndTheTagPathBody()
        {
            m_wnd = Open(new CEditorStartupConfig(m_html, m_text));
            RichTextBox design = Part<CControlHtmlDesignView>(SignaturePart.Bottom).EditBox;
            design.Focus();
            // Caret one character into the bold word, with no selection, so the element under it
            // is the <b>.
            design.Select(design.Text.IndexOf("Ann") + 1, 0);
            Application.DoEvents();

            PropertyGrid grid = Find<PropertyGrid>(m_wnd, g => true);
            Assert.Equal("b", ((CHtmlElementDesc)grid.SelectedObject).Tag);
            StatusStrip strip = Find<StatusStrip>(m_wnd, s => true);
            // The status strip lists the tag path from the root down to the caret's element, one
            // item per tag.
            Assert.Equal(new[] { "<html>", "<p>", "<b>" }, strip.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray());

            // Clicking the <p> item selects that element's whole text in the design view.
            strip.Items[1].PerformClick();
            Application.DoEvents();
            Assert.Equal("Kind regards, Ann %%department%%", design.SelectedText);
        }
    
        [Fact]
        public void LibraryExportsListsPreviewsLoadsRenamesAndDeletes()
        {
            EditorProcess.Run(this, nameof(LibraryExportsListsPreviewsLoadsRenamesAndDeletesBody));
        }

        internal void LibraryExportsListsPreviewsLoadsRenamesAndDeletesBody()
        {
            string strLibrary = Path.Combine(m_dir, "Library", "Library.xml");
            m_wnd = Open(new CLibraryConfig(m_html, m_text, strLibrary));
            // Armed before the export, which asks for the library item's name.
            AnswerNameDialog("Sales");

            Send(new CCmdExportTemplateToLibrary());

            Assert.Equal(new[] { "Sales" }, CLibraryItems.LoadFrom(strLibrary).GetItemsNameList());
            CControlPanelLibrary library = Find<CControlPanelLibrary>(m_wnd, c => true);
            Assert.True(library.Visible);
            // After the export the library panel shows and its visible viewer previews the saved
            // signature.
            Assert.Contains("Kind regards, Ann", Find<CControlHtmlViewer>(m_wnd, v => v.Visible).ShownText);

            Send(new CCmdNew());
            // After New cleared the parts, loading from the library restores both the HTML and the
            // plain-text part.
            Send(new CCmdLoadSignatureFromLibrary());
            Assert.Contains("Kind regards, <b>Ann</b>", Part<CControlHtmlDesignView>(SignaturePart.Bottom).Html);
            Assert.Equal("Kind regards, Ann", Part<CControlPanelText>(SignaturePart.Bottom).EditBox.Text);

            AnswerNameDialog("Sales EU");
            ((Telerik.WinControls.RadItem)typeof(CControlPanelLibrary).GetField("m_menuItemRename", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(library)).PerformClick();
            Application.DoEvents();
            Assert.Equal(new[] { "Sales EU" }, CLibraryItems.LoadFrom(strLibrary).GetItemsNameList());

            Send(new CCmdDeleteSelectedTemplate());
            // Deleting the selected template leaves the library file with no items.
            Assert.Empty(CLibraryItems.LoadFrom(strLibrary));
        }

        [Fact]
        public void AMissingOrEmptyLibraryFileIsAnEmptyLibrary()
        {
            EditorProcess.Run(this, nameof(AMissingOrEmptyLibraryFileIsAnEmptyLibraryBody));
        }

        internal void AMissingOrEmptyLibraryFileIsAnEmptyLibraryBody()
        {
            string strLibrary = Path.Combine(m_dir, "Library.xml");
            // A library file that does not exist loads as an empty collection; the same is then
            // expected of an existing empty file opened by the editor.
            Assert.Empty(CLibraryItems.LoadFrom(strLibrary));
            File.WriteAllText(strLibrary, "");
            m_wnd = Open(new CLibraryConfig(m_html, m_text, strLibrary));
            Send(new CCmdSwitchToTab("Library"));
            Assert.Empty(Find<Telerik.WinControls.UI.RadListControl>(m_wnd, c => true).Items);
        }
    
        [Fact]
        public void TheWindowOpensWhereItWasClosed()
        {
            EditorProcess.Run(this, nameof(TheWindowOpensWhereItWasClosedBody));
        }

        internal void TheWindowOpensWhereItWasClosedBody()
        {
            m_wnd = Open(new CEditorStartupConfig(m_html, m_text));
            m_wnd.Bounds = new System.Drawing.Rectangle(40, 30, 820, 610);
            // Closing stores the bounds, and the reopened window must come up with them.
            EditorTests.Close(m_wnd);

            m_wnd = Open(new CEditorStartupConfig(m_html, m_text));

            Assert.Equal(new System.Drawing.Rectangle(40, 30, 820, 610), m_wnd.Bounds);

            // Hidden and shown again, it comes back where it was when hidden.
            m_wnd.Bounds = new System.Drawing.Rectangle(60, 50, 700, 500);
            // The bounds change while the window is hidden; Show is expected to restore those it
            // had when hidden.
            m_wnd.Hide();
            m_wnd.Bounds = new System.Drawing.Rectangle(80, 70, 640, 480);
            m_wnd.Show();
            Application.DoEvents();
            Assert.Equal(new System.Drawing.Rectangle(60, 50, 700, 500), m_wnd.Bounds);
        }
    
        [Fact]
        public void DesignViewEditsChangeOnlyTheTextOfTheSource()
        {
            EditorProcess.Run(this, nameof(DesignViewEditsChangeOnlyTheTextOfTheSourceBody));
        }

        internal void DesignViewEditsChangeOnlyTheTextOfTheSourceBody()
        {
            File.WriteAllText(m_html, "<html><body><p>Ann <b>Lee</b><br><i>Sales</i></p></body></html>", Encoding.Unicode);
            m_wnd = Open(new CEditorStartupConfig(m_html, m_text));
            CControlHtmlDesignView view = Part<CControlHtmlDesignView>(SignaturePart.Bottom);
            RichTextBox design = view.EditBox;

            design.Focus();
            // One character before the italic word is replaced, so in the expected source the <br>
            // is gone, the ampersand becomes &amp; and the first space &nbsp;, while the <b> and
            // <i> tags stay.
            design.Select(design.Text.IndexOf("Sales") - 1, 1);
            design.SelectedText = " & ";
            Application.DoEvents();
            Assert.Equal("<html><body><p>Ann <b>Lee</b>&nbsp;&amp; <i>Sales</i></p></body></html>", view.Html);

            // Typed angle brackets are escaped as text, not taken as a tag.
            Type(design, 0, "<to> ");
            Assert.Equal("<html><body><p>&lt;to&gt; Ann <b>Lee</b>&nbsp;&amp; <i>Sales</i></p></body></html>", view.Html);

            // An empty part edited in the design view yields bare text, with no tags wrapped
            // around it.
            Part<CControlHtmlDesignView>(SignaturePart.Top).Html = "";
            Send(new CCmdSignaturePartView(SignaturePart.Top, true));
            Type(Part<CControlHtmlDesignView>(SignaturePart.Top).EditBox, 0, "Top");
            Assert.Equal("Top", Part<CControlHtmlDesignView>(SignaturePart.Top).Html);

            Part<CControlHtmlDesignView>(SignaturePart.Left).Html = "<HTML>\r\n</HTML>\r\n";
            Send(new CCmdSignaturePartView(SignaturePart.Left, true));
            RichTextBox left = Part<CControlHtmlDesignView>(SignaturePart.Left).EditBox;
            // Typed one character at a time at the current caret, so each lands after the previous
            // one and the text ends up inside the <HTML> element.
            foreach (char c in "Sent by Alpha rule") Type(left, left.SelectionStart, c.ToString());
            Assert.Equal("<HTML>Sent by Alpha rule </HTML>\r\n", Part<CControlHtmlDesignView>(SignaturePart.Left).Html);
        }
    
        [Fact]
        public void PastingRichTextAsksFirst()
        {
            EditorProcess.Run(this, nameof(PastingRichTextAsksFirstBody));
        }

        internal void PastingRichTextAsksFirstBody()
        {
            m_wnd = Open(new CEditorStartupConfig(m_html, m_text));
            RichTextBox design = Part<CControlHtmlDesignView>(SignaturePart.Bottom).EditBox;
            DataObject data = new DataObject();
            // The clipboard holds both RTF and plain text, so the editor must choose which to
            // paste.
            data.SetData(DataFormats.Rtf, @"{\rtf1 {\b Bold} text}");
            data.SetData(DataFormats.Text, "Bold text");
            Clipboard.SetDataObject(data, true);
            design.Focus();
            design.Select(0, 0);
            Func<bool> paste = () =>
            {
                // 0x0100 is WM_KEYDOWN; ProcessCmdKey is protected, so it is invoked by reflection
                // with Ctrl+V as the key data.
                Message msg = Message.Create(design.Handle, 0x0100, (IntPtr)Keys.V, IntPtr.Zero);
                object[] args = { msg, Keys.Control | Keys.V };
                return (bool)typeof(CRichEditBox).GetMethod("ProcessCmdKey", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(design, args);
            };

            // Answering No: the function AnswerMessageBox returns is read after the paste to prove
            // a question was shown, and nothing may be pasted.
            Func<string> question = AnswerMessageBox(DialogResult.No);
            paste();
            Application.DoEvents();
            Assert.False(string.IsNullOrEmpty(question()));
            Assert.DoesNotContain("Bold text", design.Text);

            // Answering Yes pastes the plain text at the start, inside the paragraph, without its
            // RTF bold.
            AnswerMessageBox(DialogResult.Yes);
            paste();
            Application.DoEvents();
            Assert.StartsWith("Bold text", design.Text);
            Assert.Contains("<p>Bold textKind regards", Part<CControlHtmlDesignView>(SignaturePart.Bottom).Html);
        }
    }
}
