using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using JalreRia;
using JalreRia.Common.Commands;
using JalreRia.HTML;
using Xunit;

namespace ExchangeRules.Tests
{
    /// <summary>
    /// Runs an editor test's body on a thread and in an application domain of its own, so its
    /// windows and Mono's window-system state go with them and meet no other test.
    /// </summary>
    internal static class EditorDomain
    {
        public static void Run(object test, string strDir, string strBody)
        {
            AppDomain domain = AppDomain.CreateDomain(strBody, null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.SetData("type", test.GetType().FullName);
                domain.SetData("dir", strDir);
                domain.SetData("body", strBody);
                Exception error = null;
                System.Threading.Thread thread = new System.Threading.Thread(() =>
                {
                    try { domain.DoCallBack(RunBody); }
                    catch (Exception ex) { error = ex; }
                });
                thread.SetApartmentState(System.Threading.ApartmentState.STA);
                thread.Start();
                thread.Join();
                if (error != null) throw new Xunit.Sdk.XunitException(error.ToString());
                string strError = (string)domain.GetData("error");
                if (strError != null) throw new Xunit.Sdk.XunitException(strError);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        static void RunBody()
        {
            const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public;
            Type type = typeof(EditorDomain).Assembly.GetType((string)AppDomain.CurrentDomain.GetData("type"));
            object test = Activator.CreateInstance(type, flags, null, new object[] { AppDomain.CurrentDomain.GetData("dir") }, null);
            try
            {
                type.GetMethod((string)AppDomain.CurrentDomain.GetData("body"), flags).Invoke(test, null);
            }
            catch (System.Reflection.TargetInvocationException ex)
            {
                AppDomain.CurrentDomain.SetData("error", ex.InnerException.ToString());
            }
            finally
            {
                EditorTests.DisposeForms();
            }
        }
    }

    /// <summary>
    /// The disclaimer editor as the administrator starts it: JalreRia.exe -h html -t text.
    /// </summary>
    public class EditorTests : IDisposable
    {
        readonly string m_dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        readonly string m_html;
        readonly string m_text;

        public EditorTests()
        {
            Directory.CreateDirectory(m_dir);
            m_html = Path.Combine(m_dir, "rule.htm");
            m_text = Path.Combine(m_dir, "rule.txt");
            File.WriteAllText(m_html, "<html><body><p>Kind regards, <b>Ann</b></p><img src=\"logo.png\"></body></html>", Encoding.Unicode);
            File.WriteAllText(m_text, "Kind regards, Ann", Encoding.Unicode);
        }

        EditorTests(string strDir)
        {
            m_dir = strDir;
            m_html = Path.Combine(m_dir, "rule.htm");
            m_text = Path.Combine(m_dir, "rule.txt");
        }

        public void Dispose()
        {
            DisposeForms();
            Directory.Delete(m_dir, true);
        }

        /// <summary>
        /// The windows a test leaves (the hidden preview) go, so no later test meets them.
        /// </summary>
        internal static void DisposeForms()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
            Application.DoEvents();
        }

        internal static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in AllControls(child)) yield return grandChild;
            }
        }

        internal static T Find<T>(Form wnd, Func<T, bool> match) where T : Control
        {
            return AllControls(wnd).OfType<T>().First(match);
        }

        /// <summary>
        /// Types at the end of the text, as a user would.
        /// </summary>
        internal static void Type(RichTextBox box, int nAt, string strText)
        {
            box.Focus();
            box.Select(nAt, 0);
            box.SelectedText = strText;
            Application.DoEvents();
        }

        internal static CDlgMainWindow Open(CEditorStartupConfig config)
        {
            CDlgMainWindow wnd = Program.CreateWindow(config);
            wnd.Show();
            Application.DoEvents();
            return wnd;
        }

        static bool IsUtf16(string strPath)
        {
            byte[] bytes = File.ReadAllBytes(strPath);
            return bytes.Length >= 2 && bytes[0] == 0xFF && bytes[1] == 0xFE;
        }

        /// <summary>
        /// Closes the window, answering a save question with No; the question's text, if any.
        /// </summary>
        internal static string Close(Form wnd)
        {
            Timer timer;
            Func<string> question = AnswerMessageBox(DialogResult.No, out timer);
            wnd.Close();
            Application.DoEvents();
            timer.Stop();
            return question();
        }

        /// <summary>
        /// Answers the next message box with the button given and returns its text.
        /// </summary>
        internal static Func<string> AnswerMessageBox(DialogResult answer)
        {
            Timer timer;
            return AnswerMessageBox(answer, out timer);
        }

        internal static Func<string> AnswerMessageBox(DialogResult answer, out Timer timer)
        {
            string strText = null;
            timer = new Timer { Interval = 200 };
            Timer thisTimer = timer;
            timer.Tick += delegate
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
                if (box == null) return;
                thisTimer.Stop();
                strText = string.Join(" ", AllControls(box).Select(c => c.Text).Concat(new[] { box.Text }))
                    + " " + (string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.GetValue(box);
                box.DialogResult = answer;
            };
            thisTimer.Start();
            return () => strText;
        }

        [Fact]
        public void SaveAndCloseWritesBothFilesAsUtf16WithTheEdits()
        {
            EditorDomain.Run(this, m_dir, nameof(SaveAndCloseWritesBothFilesAsUtf16WithTheEditsBody));
        }

        internal void SaveAndCloseWritesBothFilesAsUtf16WithTheEditsBody()
        {
            CEditorStartupConfig config = new CEditorStartupConfig(m_html, m_text);
            CDlgMainWindow wnd = Open(config);
            RichTextBox design = Find<CControlHtmlDesignView>(wnd, v => v.Placement == JalreRia.Common.SignaturePart.Bottom).EditBox;
            Assert.False(design.ReadOnly);
            Type(design, design.Text.IndexOf("Ann") + 3, " Lee");
            RichTextBox text = Find<CControlPanelText>(wnd, v => v.Placement == JalreRia.Common.SignaturePart.Bottom).EditBox;
            Type(text, text.TextLength, "\nSales");

            global::Common.CCommandDispatchers.Instance.Editor.SendCommand(null, new CCmdSaveAndClose());
            Application.DoEvents();

            Assert.True(wnd.IsDisposed || !wnd.Visible);
            Assert.True(IsUtf16(m_html));
            Assert.True(IsUtf16(m_text));
            string strHtml = File.ReadAllText(m_html);
            Assert.Contains("<b>Ann Lee</b>", strHtml);
            Assert.Contains("<img src=\"logo.png\">", strHtml);
            Assert.Equal("Kind regards, Ann" + Environment.NewLine + "Sales", File.ReadAllText(m_text));
        }

        [Fact]
        public void AutoSaveConvertsAFileThatIsNotUtf16()
        {
            EditorDomain.Run(this, m_dir, nameof(AutoSaveConvertsAFileThatIsNotUtf16Body));
        }

        internal void AutoSaveConvertsAFileThatIsNotUtf16Body()
        {
            File.WriteAllText(m_text, "Grüße, Ann", new UTF8Encoding(false));
            Timer close = new Timer { Interval = 1500 };
            close.Tick += delegate
            {
                close.Stop();
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Close();
            };
            close.Start();

            Assert.Equal(0, Program.Main(new[] { "-h", m_html, "-t", m_text, "-autosave" }));

            Assert.True(IsUtf16(m_text));
            Assert.Equal("Grüße, Ann", File.ReadAllText(m_text));
            Assert.True(IsUtf16(m_html));
        }

        [Fact]
        public void ClosingWithChangesAsksToSave()
        {
            EditorDomain.Run(this, m_dir, nameof(ClosingWithChangesAsksToSaveBody));
        }

        internal void ClosingWithChangesAsksToSaveBody()
        {
            CEditorStartupConfig config = new CEditorStartupConfig(m_html, m_text);
            CDlgMainWindow wnd = Open(config);
            RichTextBox text = Find<CControlPanelText>(wnd, v => v.Placement == JalreRia.Common.SignaturePart.Bottom).EditBox;
            Type(text, 0, "Best wishes. ");
            Func<string> question = AnswerMessageBox(DialogResult.No);

            wnd.Close();
            Application.DoEvents();

            Assert.Contains("Do you want to save changes?", question());
            Assert.Equal("Kind regards, Ann", File.ReadAllText(m_text));
        }
    }
}
