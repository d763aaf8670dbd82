/*
 * Runs editor window tests in a child process each, drives the editor windows the way a user
 * would, and checks what is saved to disk. A [Fact] method calls EditorProcess.Run, which finds no
 * marker variable, starts the test runner again for that single test with the variable set to the
 * body's name, and fails with the child's output when the child exits nonzero. In the child, the
 * same [Fact] calls Run again, which now sees the variable and invokes the body. The helpers find
 * controls by type and predicate, type text, deliver window messages, and answer message boxes
 * with a polling timer.
 */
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
    /// Runs each editor window test in a process of its own, so its windows and Mono's
    /// window-system state meet no other test (dialogs other tests show from other threads hang
    /// after windows of this process).
    /// </summary>
    internal static class EditorProcess
    {
        /// <summary>
        /// Its value is the body method's name, so only the child started for that body runs it;
        /// any other value starts a child.
        /// </summary>
        const string ProcessVariable = "EXCHANGERULES_EDITOR_TEST";

        /// <summary>
        /// In the test's own process (the runner started again for this test alone) runs the
        /// body; otherwise starts that process and fails with its output when the test fails.
        /// </summary>
        public static void Run(object test, string strBody)
        {
            if (Environment.GetEnvironmentVariable(ProcessVariable) == strBody)
            {
                try
                {
                    // The flags include NonPublic because the bodies are internal; the call passes
                    // no arguments, so a body must take none.
                    test.GetType().GetMethod(strBody, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).Invoke(test, null);
                }
                catch (System.Reflection.TargetInvocationException ex)
                {
                    // Rethrowing the inner exception with its captured stack makes the child
                    // report the real assertion failure rather than the reflection wrapper.
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                }
                finally
                {
                    // Runs even when the body throws, so the body's windows are disposed before
                    // the child process ends.
                    EditorTests.DisposeForms();
                }
                return;
            }
            // Strips the "Body" suffix to name the [Fact], e.g.
            // "AClickIntoAPartTakesTheKeyboardBody" gives
            // "...EditorTests.AClickIntoAPartTakesTheKeyboard"; a body name must end in "Body" or
            // Substring throws.
            string strTest = test.GetType().FullName + "." + strBody.Substring(0, strBody.Length - "Body".Length);
            // Restarts the running test runner (argument 0 of this process) under mono on this
            // test assembly, limited to the one method and with parallel runs turned off.
            System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo("mono",
                string.Format("\"{0}\" \"{1}\" -noshadow -parallel none -method \"{2}\"", Environment.GetCommandLineArgs()[0], typeof(EditorProcess).Assembly.Location, strTest));
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            start.EnvironmentVariables[ProcessVariable] = strBody;
            using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(start))
            {
                // Both redirected streams are read asynchronously before waiting, since a child
                // that fills an unread pipe blocks and would never exit.
                System.Threading.Tasks.Task<string> output = process.StandardOutput.ReadToEndAsync();
                System.Threading.Tasks.Task<string> error = process.StandardError.ReadToEndAsync();
                // 120000 ms is two minutes; a child still running then is killed and reported as
                // timed out rather than left hanging the run.
                if (!process.WaitForExit(120000))
                {
                    process.Kill();
                    throw new Xunit.Sdk.XunitException(strTest + " timed out");
                }
                process.WaitForExit();
                // A nonzero exit code means the test failed in the child, and its stdout and
                // stderr become this test's failure message.
                if (process.ExitCode != 0)
                {
                    throw new Xunit.Sdk.XunitException(output.Result + error.Result);
                }
            }
        }
    }

    /// <summary>
    /// The disclaimer editor as the administrator starts it: JalreRia.exe -h html -t text.
    /// </summary>
    public class EditorTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance; xUnit creates a new instance for each test, so every test gets
        /// its own folder.
        /// </summary>
        readonly string m_dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        readonly string m_html;
        readonly string m_text;

        public EditorTests()
        {
            Directory.CreateDirectory(m_dir);
            m_html = Path.Combine(m_dir, "rule.htm");
            m_text = Path.Combine(m_dir, "rule.txt");
            // Both files are written as UTF-16 to begin with, so later checks on the encoding test
            // what a save writes.
            File.WriteAllText(m_html, "<html><body><p>Kind regards, <b>Ann</b></p><img src=\"logo.png\"></body></html>", Encoding.Unicode);
            File.WriteAllText(m_text, "Kind regards, Ann", Encoding.Unicode);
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
            // ToList copies the open forms first, because disposing a form removes it from
            // Application.OpenForms during the loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
            Application.DoEvents();
        }

        /// <summary>
        /// Yields depth first, each control before its children, so a search reaches nested panels
        /// and edit boxes.
        /// </summary>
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
            // First throws when no control matches, which fails the test at the lookup.
            return AllControls(wnd).OfType<T>().First(match);
        }

        /// <summary>
        /// Types at the end of the text, as a user would.
        /// </summary>
        internal static void Type(RichTextBox box, int nAt, string strText)
        {
            box.Focus();
            // A zero-length selection at nAt makes the SelectedText assignment an insertion at
            // that position rather than a replacement.
            box.Select(nAt, 0);
            box.SelectedText = strText;
            Application.DoEvents();
        }

        internal static CDlgMainWindow Open(CEditorStartupConfig config)
        {
            CDlgMainWindow wnd = Program.CreateWindow(config);
            wnd.Show();
            // Pumps pending messages so the window has created its handles and laid out its
            // controls before the test touches them.
            Application.DoEvents();
            return wnd;
        }

        static bool IsUtf16(string strPath)
        {
            byte[] bytes = File.ReadAllBytes(strPath);
            // FF FE at the start is the little-endian UTF-16 byte order mark that Encoding.Unicode
            // writes; a shorter file counts as not UTF-16.
            return bytes.Length >= 2 && bytes[0] == 0xFF && bytes[1] == 0xFE;
        }

        /// <summary>
        /// Closes the window, answering a save question with No; the question's text, if any.
        /// </summary>
        internal static string Close(Form wnd)
        {
            Timer timer;
            // The timer has to be running before Close, because the save question runs its own
            // modal loop during Close.
            Func<string> question = AnswerMessageBox(DialogResult.No, out timer);
            wnd.Close();
            Application.DoEvents();
            // Stopped here so that, when no question appeared, the timer cannot answer a message
            // box shown later by the test.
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
            // A local copy is needed because C# does not allow an out parameter to be captured
            // inside the anonymous method.
            Timer thisTimer = timer;
            timer.Tick += delegate
            {
                // The timer ticks on the UI message loop, which the modal box keeps running, so
                // every 200 ms it looks for an open form whose type name contains "MessageBox".
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
                if (box == null) return;
                thisTimer.Stop();
                // Gathers the text of every control, the title, and the private field msgbox_text
                // read by reflection; when that field is absent, the ?. yields null and only the
                // control texts remain.
                strText = string.Join(" ", AllControls(box).Select(c => c.Text).Concat(new[] { box.Text }))
                    + " " + (string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.GetValue(box);
                // Setting DialogResult on the modal box closes it and returns that answer to the
                // code that showed it.
                box.DialogResult = answer;
            };
            thisTimer.Start();
            // The returned function gives null until a box has been answered.
            return () => strText;
        }

        [Fact]
        public void SaveAndCloseWritesBothFilesAsUtf16WithTheEdits()
        {
            EditorProcess.Run(this, nameof(SaveAndCloseWritesBothFilesAsUtf16WithTheEditsBody));
        }

        internal void SaveAndCloseWritesBothFilesAsUtf16WithTheEditsBody()
        {
            CEditorStartupConfig config = new CEditorStartupConfig(m_html, m_text);
            CDlgMainWindow wnd = Open(config);
            // The design view placed at the bottom holds the HTML body; it must be editable for
            // the typing below to count.
            RichTextBox design = Find<CControlHtmlDesignView>(wnd, v => v.Placement == JalreRia.Common.SignaturePart.Bottom).EditBox;
            Assert.False(design.ReadOnly);
            // Inserts right after the name inside <b>, so the saved HTML must contain "<b>Ann
            // Lee</b>" with the bold tag kept.
            Type(design, design.Text.IndexOf("Ann") + 3, " Lee");
            RichTextBox text = Find<CControlPanelText>(wnd, v => v.Placement == JalreRia.Common.SignaturePart.Bottom).EditBox;
            // Appends a bare "\n"; the check below expects the file to hold Environment.NewLine
            // there instead.
            Type(text, text.TextLength, "\nSales");

            // Sent with a null sender through the shared editor dispatcher, the same path the
            // user's save-and-close command takes.
            global::Common.CCommandDispatchers.Instance.Editor.SendCommand(null, new CCmdSaveAndClose());
            Application.DoEvents();

            Assert.True(wnd.IsDisposed || !wnd.Visible);
            Assert.True(IsUtf16(m_html));
            Assert.True(IsUtf16(m_text));
            string strHtml = File.ReadAllText(m_html);
            Assert.Contains("<b>Ann Lee</b>", strHtml);
            // The image tag must survive the round trip unchanged even though the test never
            // touched it.
            Assert.Contains("<img src=\"logo.png\">", strHtml);
            Assert.Equal("Kind regards, Ann" + Environment.NewLine + "Sales", File.ReadAllText(m_text));
        }

        /// <summary>
        /// Hands a window message to the control as the window system does.
        /// </summary>
        static void Deliver(Control control, int msg, IntPtr wParam, IntPtr lParam)
        {
            // WndProc is protected, so it is invoked by reflection; reading control.Handle creates
            // the handle when none exists yet.
            typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(control, new object[] { Message.Create(control.Handle, msg, wParam, lParam) });
        }

        /// <summary>
        /// Clicks into the control at the point given, as the mouse does.
        /// </summary>
        static void Click(Control control, int x, int y)
        {
            // The point is packed with y in the high 16 bits and x in the low, e.g. x=300, y=100
            // gives 100*65536+300 = 6553900; a button-down message and then a button-up message
            // are delivered.
            Deliver(control, 0x0201, (IntPtr)1, (IntPtr)((y << 16) | x));
            Deliver(control, 0x0202, IntPtr.Zero, (IntPtr)((y << 16) | x));
            Application.DoEvents();
        }

        /// <summary>
        /// Types as the keyboard does: into the window that has the focus.
        /// </summary>
        static void Keyboard(string strText)
        {
            // Asks Mono's internal XplatUI for the window that holds the focus, so the keys go
            // where a click put the focus and not to a control the test chose.
            Control focused = Control.FromHandle((IntPtr)typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod("GetFocus", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).Invoke(null, null));
            if (focused != null)
            {
                // One character message per char; when no control has the focus, nothing is typed.
                foreach (char c in strText) Deliver(focused, 0x0102, (IntPtr)c, IntPtr.Zero);
            }
            Application.DoEvents();
        }

        [Fact]
        public void AClickIntoAPartTakesTheKeyboard()
        {
            EditorProcess.Run(this, nameof(AClickIntoAPartTakesTheKeyboardBody));
        }

        internal void AClickIntoAPartTakesTheKeyboardBody()
        {
            CDlgMainWindow wnd = Open(new CEditorStartupConfig(m_html, m_text));
            // Switching to the plain-text part first checks that a click into a part moves the
            // keyboard focus to it.
            Click(Find<RadioButton>(wnd, c => c.Text == "Plain Text"), 5, 5);
            // The point (300, 100) lies past the end of the short text, so the typed words land at
            // the end.
            Click(Find<CControlPanelText>(wnd, v => v.Placement == JalreRia.Common.SignaturePart.Bottom).EditBox, 300, 100);
            Keyboard(" text-typed");
            Click(Find<RadioButton>(wnd, c => c.Text == "HTML"), 5, 5);
            // Preview is switched on and then off again before the click into the design view,
            // which must still take the keyboard afterward.
            Click(Find<CheckBox>(wnd, c => c.Text == "Preview"), 5, 5);
            Click(Find<CheckBox>(wnd, c => c.Text == "Preview"), 5, 5);
            Click(Find<CControlHtmlDesignView>(wnd, v => v.Placement == JalreRia.Common.SignaturePart.Bottom).EditBox, 300, 100);
            Keyboard(" html-typed");
            global::Common.CCommandDispatchers.Instance.Editor.SendCommand(null, new CCmdSaveAndClose());

            // Only the text typed while the plain-text part had the focus may appear in the text
            // file.
            Assert.Equal("Kind regards, Ann text-typed", File.ReadAllText(m_text));
            Assert.Contains("html-typed", File.ReadAllText(m_html));
        }

        [Fact]
        public void AutoSaveConvertsAFileThatIsNotUtf16()
        {
            EditorProcess.Run(this, nameof(AutoSaveConvertsAFileThatIsNotUtf16Body));
        }

        internal void AutoSaveConvertsAFileThatIsNotUtf16Body()
        {
            // Written as UTF-8 without a byte order mark, with non-ASCII characters, so a
            // conversion that loses them fails the text check below.
            File.WriteAllText(m_text, "Grüße, Ann", new UTF8Encoding(false));
            // Program.Main does not return while its window is open, so this timer closes all
            // forms after 1.5 s to let it finish.
            Timer close = new Timer { Interval = 1500 };
            close.Tick += delegate
            {
                close.Stop();
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Close();
            };
            close.Start();

            // Started with the same arguments an administrator would use, plus -autosave; an exit
            // code of 0 is required.
            Assert.Equal(0, Program.Main(new[] { "-h", m_html, "-t", m_text, "-autosave" }));

            Assert.True(IsUtf16(m_text));
            Assert.Equal("Grüße, Ann", File.ReadAllText(m_text));
            Assert.True(IsUtf16(m_html));
        }

        [Fact]
        public void ClosingWithChangesAsksToSave()
        {
            EditorProcess.Run(this, nameof(ClosingWithChangesAsksToSaveBody));
        }

        internal void ClosingWithChangesAsksToSaveBody()
        {
            CEditorStartupConfig config = new CEditorStartupConfig(m_html, m_text);
            CDlgMainWindow wnd = Open(config);
            RichTextBox text = Find<CControlPanelText>(wnd, v => v.Placement == JalreRia.Common.SignaturePart.Bottom).EditBox;
            // Typing at position 0 leaves unsaved changes, which is what makes closing ask the
            // question.
            Type(text, 0, "Best wishes. ");
            Func<string> question = AnswerMessageBox(DialogResult.No);

            wnd.Close();
            Application.DoEvents();

            // The answer No must leave the file exactly as the constructor wrote it.
            Assert.Contains("Do you want to save changes?", question());
            Assert.Equal("Kind regards, Ann", File.ReadAllText(m_text));

            // A save that fails keeps the window and its changes open.
            wnd = Open(config);
            Type(Find<CControlPanelText>(wnd, v => v.Placement == JalreRia.Common.SignaturePart.Bottom).EditBox, 0, "Best wishes. ");
            File.Delete(m_text);
            // A directory now has the text file's path, so writing the text file fails.
            Directory.CreateDirectory(m_text);
            Dialogs.Answer(DialogResult.Yes);
            Dialogs.Answer(DialogResult.OK);
            wnd.Close();
            Dialogs.AssertDone();
            // After the failed save, the window must still be shown.
            Assert.True(wnd.Visible);
        }
    }
}
