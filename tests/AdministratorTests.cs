/*
 * Drives the administrator's WinForms windows in the test process. Each test opens the main window
 * or a dialog and reaches its private controls through reflection (Get, Set, Click). It queues an
 * action for every modal dialog in Dialogs before the click that opens it, then checks with
 * Dialogs.AssertDone that every step was taken. Saved rules live in ExchangeRules.dat beside the
 * library assembly; the constructor and Dispose delete that file so each test starts without saved
 * rules. Templates and copies go to a fresh temp folder per test, and Dispose stops Dialogs before
 * it disposes every window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ExchangeRulesAdministrator;
using ExchangeRulesLib;
using Xunit;
using Xunit.Abstractions;

[assembly: TestCollectionOrderer("ExchangeRules.Tests.BrowserWindowsLast", "ExchangeRules.Tests")]

namespace ExchangeRules.Tests
{
    /// <summary>
    /// Runs the collection of tests that create Mono's browser control after all others: once the
    /// control exists in the process, a download in a dialog on another thread (the update
    /// client's tests) no longer finishes. The other collections keep their order.
    /// </summary>
    public class BrowserWindowsLast : ITestCollectionOrderer
    {
        /// <summary>
        /// The key that ties AdministratorTests to this orderer. The same string is used in its
        /// [Collection] attribute and compared with DisplayName below, so renaming only one side
        /// silently drops the ordering.
        /// </summary>
        public const string Name = "Windows with a browser control";

        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            // OrderBy is a stable sort, so every collection keyed 0 keeps its given order and only
            // the named one moves to the end.
            return testCollections.OrderBy(c => c.DisplayName == Name ? 1 : 0);
        }
    }

    /// <summary>
    /// The administrator's jobs through its main window and rule editor. Modal dialogs are driven
    /// by a timer that acts on each dialog as it opens (Dialogs.Expect), so the handlers run as the
    /// program joins them.
    /// </summary>
    [Collection(BrowserWindowsLast.Name)]
    public class AdministratorTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own folder; Dispose deletes
        /// it recursively.
        /// </summary>
        readonly string m_dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        /// <summary>
        /// The tests treat this as the file CSettings saves to and loads from.
        /// ClosingWithChangesAsksToSave replaces it with a directory to make a save fail.
        /// </summary>
        readonly string m_dat = Path.Combine(Path.GetDirectoryName(typeof(CSettings).Assembly.Location), "ExchangeRules.dat");
        /// <summary>
        /// Every window a test creates itself; Dispose disposes them even if they were never shown
        /// or are already closed.
        /// </summary>
        readonly List<Form> m_forms = new List<Form>();

        public AdministratorTests()
        {
            Directory.CreateDirectory(m_dir);
            // Removes rules saved by an earlier test, so the main window opens with none unless
            // StoreRules writes some; File.Delete does not throw when the file is missing.
            File.Delete(m_dat);
        }

        public void Dispose()
        {
            // Stopped first, so the timer neither acts on forms being disposed nor hands a
            // leftover step to the next test's dialogs.
            Dialogs.Stop();
            // ToArray is needed because the loop adds to m_forms; enumerating the list directly
            // while adding would throw.
            foreach (DlgMainWindow f in m_forms.OfType<DlgMainWindow>().ToArray())
            {
                Set(f, "m_bDirty", false);
                // The quick-start window is held only in a field of the main window, so it is
                // added here to be disposed with the rest.
                m_forms.Add(Get<DlgQuickStart>(f, "m_dlgQuickStartWindow"));
            }
            // Every window the test opened goes, hidden and closed ones too: none is left for
            // another test's dialogs to find, nor for Mono's finalizers, which fail on forms.
            foreach (Form f in m_forms.Concat(Application.OpenForms.Cast<Form>()).ToArray())
                f.Dispose();
            File.Delete(m_dat);
            Directory.Delete(m_dir, true);
        }

        #region helpers

        /// <summary>
        /// Looks the private field up on the object's runtime type only. A wrong name, or a field
        /// declared in a base class, gives null from GetField and so a NullReferenceException.
        /// </summary>
        internal static T Get<T>(object o, string strField)
        {
            return (T)o.GetType().GetField(strField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        internal static void Set(object o, string strField, object value)
        {
            o.GetType().GetField(strField, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);
        }

        internal static void Click(Form f, string strButton)
        {
            Get<Button>(f, strButton).PerformClick();
        }

        /// <summary>A pair of UTF-16 templates, as the editor writes them.</summary>
        string Template(string strName)
        {
            // Returns the path without extension; for example Template("Footer") writes
            // m_dir/Footer.html and m_dir/Footer.txt, the text one holding "Disclaimer Footer",
            // both in UTF-16 with a byte order mark.
            string strPath = Path.Combine(m_dir, strName);
            File.WriteAllText(strPath + ".html", "<html><body>Disclaimer " + strName + "</body></html>", Encoding.Unicode);
            File.WriteAllText(strPath + ".txt", "Disclaimer " + strName, Encoding.Unicode);
            return strPath;
        }

        /// <summary>Fills the editor's general and templates pages and confirms it.</summary>
        Action<Form> FillEditor(string strName, string strDescription)
        {
            // The template files are written when FillEditor is called, before the dialog opens,
            // not when the returned action runs.
            string strTemplate = Template(strName);
            return f =>
            {
                // The editor keeps each page in its own field; the text boxes are reached through
                // those pages.
                Get<TextBox>(Get<DlgDisclaimerGeneral>(f, "m_wndPageGeneral"), "m_wndRuleName").Text = strName;
                Get<TextBox>(Get<DlgDisclaimerGeneral>(f, "m_wndPageGeneral"), "m_wndRuleDesc").Text = strDescription;
                Get<TextBox>(Get<DlgDisclaimerTemplates>(f, "m_wndPageTemplates"), "m_wndHtmlTemplatePath").Text = strTemplate + ".html";
                Get<TextBox>(Get<DlgDisclaimerTemplates>(f, "m_wndPageTemplates"), "m_wndPureTextTemplatePath").Text = strTemplate + ".txt";
                Click(f, "m_wndButtonOK");
            };
        }

        DlgMainWindow OpenMainWindow()
        {
            // Shown without a modal loop, so the test keeps control; DoEvents then handles the
            // messages Show posted before the test looks at the window.
            DlgMainWindow wnd = new DlgMainWindow();
            m_forms.Add(wnd);
            wnd.Show();
            Application.DoEvents();
            return wnd;
        }

        /// <summary>Stores rules as a saved settings file, for the main window to load.</summary>
        void StoreRules(params string[] names)
        {
            // Written straight to the settings file, so it must run before OpenMainWindow to be
            // seen by the window.
            CSettings settings = new CSettings();
            foreach (string strName in names)
            {
                string strTemplate = Template(strName);
                settings.RulesContainer.Add(new CRuleDescDisclaimer(strName)
                {
                    HtmlDisclaimerTemplatePath = strTemplate + ".html",
                    PureTextDisclaimerTemplatePath = strTemplate + ".txt"
                });
            }
            settings.Store();
        }

        static void Menu(DlgMainWindow wnd, string strItem)
        {
            Get<ToolStripItem>(wnd, strItem).PerformClick();
        }

        static ListView List(DlgMainWindow wnd)
        {
            return Get<ListView>(wnd, "m_wndRulesList");
        }

        static string[] Names(DlgMainWindow wnd)
        {
            // The rule's name is in the second column; MoveUpAndDownKeepListAndRulesInStep also
            // finds the rule object in that cell's Tag.
            return List(wnd).Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray();
        }

        static CRuleDescContainer Rules(DlgMainWindow wnd)
        {
            // The window's own settings object, so it shows unsaved changes too, unlike a fresh
            // CSettings loaded from the file.
            return Get<CSettings>(wnd, "m_settings").RulesContainer;
        }

        static void Select(DlgMainWindow wnd, int index)
        {
            // DoEvents lets the selection handlers run, for example enabling the move items,
            // before a menu item is clicked.
            List(wnd).Items[index].Selected = true;
            Application.DoEvents();
        }

        #endregion

        [Fact]
        public void AddRuleFromEachTemplate()
        {
            // Menu index i maps to the template under test: 0 custom, 1 internal, 2 external, 3
            // internal outgoing, checked through their filters below.
            DlgMainWindow wnd = OpenMainWindow();
            string[] items = { "m_menuAddCustomDisclaimer", "m_menuAddInternalDisclaimer", "m_menuAddExternalDisclaimer", "m_menuAddInternalOutgoingDisclaimer" };
            for (int i = 0; i < items.Length; i++)
            {
                // Queued before the click because the menu call returns only after the modal
                // editor has closed; AssertDone then shows the step was taken.
                Dialogs.Expect<DlgEditDisclaimer>(FillEditor("Rule " + i, "Description " + i));
                Menu(wnd, items[i]);
                Dialogs.AssertDone();
            }

            Assert.Equal(new[] { "Rule 0", "Rule 1", "Rule 2", "Rule 3" }, Names(wnd));
            CRuleDescDisclaimer[] rules = Rules(wnd).Cast<CRuleDescDisclaimer>().ToArray();
            Assert.All(rules, r => Assert.True(r.Active));
            Assert.Empty(rules[0].AcceptedSenders);
            Assert.IsType<CUserFilterInternalUser>(rules[1].AcceptedRecipients.Single());
            Assert.IsType<CUserFilterExternalUser>(rules[2].AcceptedRecipients.Single());
            Assert.Equal("*", rules[3].AcceptedRecipients.Cast<CUserFilterSmtpAddressRecipients>().Single().CondtionString());
            Assert.Equal("Description 3", rules[3].Description);
            Assert.EndsWith("Rule 3.html", rules[3].HtmlDisclaimerTemplatePath);
            Assert.Equal("Active rules: 4", Get<ToolStripStatusLabel>(wnd, "m_wndStatusActiveRules").Text);
            // New rules are not saved, so the title carries the unsaved marker.
            Assert.Contains("(changes not saved)", wnd.Text);
        }

        [Fact]
        public void EditChangesTheRuleOnlyOnOK()
        {
            StoreRules("Footer");
            DlgMainWindow wnd = OpenMainWindow();
            // Kept to show that Cancel leaves this very object in place while OK puts a changed
            // copy in its stead, leaving this one named Footer.
            CRuleDesc original = Rules(wnd)[0];

            Dialogs.Expect<DlgEditDisclaimer>(f =>
            {
                Get<TextBox>(Get<DlgDisclaimerGeneral>(f, "m_wndPageGeneral"), "m_wndRuleName").Text = "Cancelled";
                Click(f, "m_wndButtonCancel");
            });
            Menu(wnd, "m_menuEdit");
            Dialogs.AssertDone();
            Assert.Equal(new[] { "Footer" }, Names(wnd));
            Assert.Same(original, Rules(wnd)[0]);

            Dialogs.Expect<DlgEditDisclaimer>(FillEditor("Signature", "Edited"));
            // The same editor is reached a second way, through the toolbar button; Menu accepts
            // any ToolStripItem.
            Menu(wnd, "m_wndButtonEdit");
            Dialogs.AssertDone();
            Assert.Equal(new[] { "Signature" }, Names(wnd));
            Assert.Equal("Signature", Rules(wnd)[0].Name);
            Assert.Equal("Footer", original.Name);
            // The main window's details box shows the description of the edited rule.
            Assert.Equal("Edited", Get<TextBox>(wnd, "m_wndRuleDesc").Text);
        }

        [Fact]
        public void RemoveAsksAndRemovesTheSelectedRule()
        {
            StoreRules("A", "B");
            DlgMainWindow wnd = OpenMainWindow();
            Select(wnd, 1);

            // No on the confirmation box must leave both rules.
            Dialogs.Answer(DialogResult.No);
            Menu(wnd, "m_menuRemove");
            Dialogs.AssertDone();
            Assert.Equal(new[] { "A", "B" }, Names(wnd));

            Dialogs.Answer(DialogResult.Yes);
            Menu(wnd, "m_menuRemove");
            Dialogs.AssertDone();
            Assert.Equal(new[] { "A" }, Names(wnd));
            Assert.Equal("A", Rules(wnd).Single().Name);
        }

        [Fact]
        public void CloneCopiesTheRuleAndItsTemplates()
        {
            StoreRules("Footer");
            DlgMainWindow wnd = OpenMainWindow();
            Select(wnd, 0);

            Dialogs.Expect<DlgCloneRuleName>(f =>
            {
                Get<TextBox>(f, "m_wndTextBoxName").Text = "Footer EU";
                Click(f, "m_wndButtonOK");
            });
            Menu(wnd, "m_menuCloneRule");
            Dialogs.AssertDone();

            Assert.Equal(new[] { "Footer", "Footer EU" }, Names(wnd));
            CRuleDescDisclaimer clone = (CRuleDescDisclaimer)Rules(wnd)[1];
            // The clone gets template copies named after it in the same folder, Footer.html giving
            // Footer EU.html, with the original's content; the original keeps its paths.
            Assert.Equal(Path.Combine(m_dir, "Footer EU.html"), clone.HtmlDisclaimerTemplatePath);
            Assert.Equal("Disclaimer Footer", File.ReadAllText(clone.PureTextDisclaimerTemplatePath));
            Assert.EndsWith("Footer.html", ((CRuleDescDisclaimer)Rules(wnd)[0]).HtmlDisclaimerTemplatePath);
        }

        [Fact]
        public void MoveUpAndDownKeepListAndRulesInStep()
        {
            StoreRules("A", "B", "C");
            DlgMainWindow wnd = OpenMainWindow();
            // Trace: selecting C at index 2, one move up gives A, C, B; the second puts C first
            // (C, A, B) and disables Move Up at index 0; two moves down bring it back to A, B, C.
            Select(wnd, 2);

            Menu(wnd, "m_menuMoveUp");
            Assert.Equal(new[] { "A", "C", "B" }, Names(wnd));
            Assert.Equal(new[] { "A", "C", "B" }, Rules(wnd).Select(r => r.Name));
            // The moved row is the same item, its rule still behind it.
            Assert.Equal(Rules(wnd).Cast<object>(), List(wnd).Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Tag));
            Menu(wnd, "m_menuMoveUp");
            Assert.False(Get<ToolStripItem>(wnd, "m_menuMoveUp").Enabled);
            Menu(wnd, "m_menuMoveDown");
            Menu(wnd, "m_menuMoveDown");
            Assert.Equal(new[] { "A", "B", "C" }, Rules(wnd).Select(r => r.Name));
            Assert.Equal(new[] { "A", "B", "C" }, Names(wnd));
        }

        [Fact]
        public void SaveAndReloadKeepRulesAndActiveState()
        {
            StoreRules("A", "B");
            DlgMainWindow wnd = OpenMainWindow();
            Assert.Equal("Active rules: 2", Get<ToolStripStatusLabel>(wnd, "m_wndStatusActiveRules").Text);
            // DoEvents lets the check handler update the rule and the count from 2 to 1.
            List(wnd).Items[0].Checked = false;
            Application.DoEvents();
            Assert.Equal("Active rules: 1", Get<ToolStripStatusLabel>(wnd, "m_wndStatusActiveRules").Text);
            Menu(wnd, "m_menuSave");
            Assert.DoesNotContain("(changes not saved)", wnd.Text);

            // A second window loads the file the save wrote, so both order and unchecked state
            // must come back from it.
            DlgMainWindow reopened = OpenMainWindow();
            Assert.Equal(new[] { "A", "B" }, Names(reopened));
            Assert.Equal(new[] { false, true }, List(reopened).Items.Cast<ListViewItem>().Select(i => i.Checked));
            Assert.False(Rules(reopened)[0].Active);
        }

        [Fact]
        public void ClosingWithChangesAsksToSave()
        {
            StoreRules("A", "B");
            DlgMainWindow wnd = OpenMainWindow();
            Select(wnd, 1);
            // Moving B above A leaves unsaved changes, so closing asks first; Cancel keeps the
            // window.
            Menu(wnd, "m_menuMoveUp");

            Dialogs.Answer(DialogResult.Cancel);
            wnd.Close();
            Dialogs.AssertDone();
            Assert.True(wnd.Visible);

            // A save that fails keeps the window and its changes open.
            File.Delete(m_dat);
            // A directory in the file's place makes the save fail. Yes starts the save and OK
            // closes the error box; the two steps are taken in the order queued.
            Directory.CreateDirectory(m_dat);
            Dialogs.Answer(DialogResult.Yes);
            Dialogs.Answer(DialogResult.OK);
            wnd.Close();
            Dialogs.AssertDone();
            Assert.True(wnd.Visible);
            Directory.Delete(m_dat);

            Dialogs.Answer(DialogResult.Yes);
            wnd.Close();
            Dialogs.AssertDone();
            // A fresh CSettings reads the file, proving the Yes saved the moved order B, A.
            CSettings saved = new CSettings();
            saved.Load();
            Assert.Equal(new[] { "B", "A" }, saved.RulesContainer.Select(r => r.Name));
        }

        [Fact]
        public void EditorRefusesAnEmptyOrTakenName()
        {
            CRuleDescContainer rules = new CRuleDescContainer();
            rules.Add(new CRuleDescDisclaimer("Taken"));
            string strTemplate = Template("New");
            // Shown modeless, so Click returns at once and DialogResult can be read; the container
            // gives the names the editor checks against.
            DlgEditDisclaimer dlg = new DlgEditDisclaimer(new CRuleDescDisclaimer(), rules);
            m_forms.Add(dlg);
            dlg.Show();
            Get<TextBox>(Get<DlgDisclaimerTemplates>(dlg, "m_wndPageTemplates"), "m_wndHtmlTemplatePath").Text = strTemplate + ".html";
            Get<TextBox>(Get<DlgDisclaimerTemplates>(dlg, "m_wndPageTemplates"), "m_wndPureTextTemplatePath").Text = strTemplate + ".txt";
            TextBox name = Get<TextBox>(Get<DlgDisclaimerGeneral>(dlg, "m_wndPageGeneral"), "m_wndRuleName");

            // Each refused name brings up a message box, answered OK, and the dialog's result
            // stays other than OK.
            foreach (string strRefused in new[] { "", "Taken" })
            {
                name.Text = strRefused;
                Dialogs.Answer(DialogResult.OK);
                Click(dlg, "m_wndButtonOK");
                Dialogs.AssertDone();
                Assert.NotEqual(DialogResult.OK, dlg.DialogResult);
            }

            name.Text = "New";
            Click(dlg, "m_wndButtonOK");
            Assert.Equal(DialogResult.OK, dlg.DialogResult);
            // Rule gives the edited rule, here named by the last accepted text.
            Assert.Equal("New", dlg.Rule.Name);
        }
        [Fact]
        public void TestDialogAddsTheMatchingRulesDisclaimer()
        {
            CRuleDescContainer rules = new CRuleDescContainer();
            foreach (string strDomain in new[] { "example.com", "other.example" })
            {
                string strTemplate = Template(strDomain);
                CRuleDescDisclaimer rule = new CRuleDescDisclaimer(strDomain)
                {
                    Active = true,
                    HtmlDisclaimerTemplatePath = strTemplate + ".html",
                    PureTextDisclaimerTemplatePath = strTemplate + ".txt"
                };
                // Each rule accepts only senders of its own domain, so the sender address below
                // decides which disclaimer applies.
                rule.AcceptedSenders.Add(new CUserFilterSmtpAddress("*@" + strDomain, true));
                rules.Add(rule);
            }
            // The template's image is copied beside the sample message.
            Directory.CreateDirectory(Path.Combine(m_dir, "images"));
            File.WriteAllBytes(Path.Combine(m_dir, "images", "logo.png"), new byte[] { 1, 2, 3 });
            // Overwrites the HTML template Template("example.com") wrote, adding an image with a
            // relative path.
            File.WriteAllText(Path.Combine(m_dir, "example.com.html"), "<html><body>Disclaimer example.com<img src=\"images/logo.png\"></body></html>", Encoding.Unicode);
            DlgTestRuleDisclaimer dlg = new DlgTestRuleDisclaimer(rules);
            m_forms.Add(dlg);
            dlg.Show();
            RichTextBox text = Get<RichTextBox>(dlg, "m_wndPureTextPreview");

            // alice.smith@example.com is a user of the directory stand-in.
            Get<TextBox>(dlg, "m_wndSenderAddress").Text = "alice.smith@example.com";
            Get<TextBox>(dlg, "m_wndRecipsAddresses").Text = "partner@customer.example";
            Get<ToolStripButton>(dlg, "toolStripButtonPreview").PerformClick();
            Assert.Contains("Disclaimer example.com", text.Text);
            Assert.DoesNotContain("Disclaimer other.example", text.Text);
            // The newest temp folder holds the sample built by the latest preview; the image
            // reference is rewritten to the copied file's bare name.
            string strSampleDir = Get<List<string>>(dlg, "m_vecTempDirs").Last();
            string strPage = File.ReadAllText(Path.Combine(strSampleDir, "message.html"));
            Assert.Contains("Disclaimer example.com<img src=\"logo.png\">", strPage);
            Assert.True(File.Exists(Path.Combine(strSampleDir, "logo.png")));

            // A sender of neither domain matches no rule, so only the message's own text is left.
            Get<TextBox>(dlg, "m_wndSenderAddress").Text = "someone@elsewhere.example";
            Get<ToolStripButton>(dlg, "toolStripButtonPreview").PerformClick();
            Assert.DoesNotContain("Disclaimer", text.Text);
            Assert.Contains("This is the text of the original message.", text.Text);

            dlg.Close();
            // The dialog stores the last sender address in the program's application settings when
            // it closes; the settings class is reached through reflection by its type name.
            object settings = typeof(DlgMainWindow).Assembly.GetType("ExchangeRulesAdministrator.Properties.Settings").GetProperty("Default").GetValue(null);
            Assert.Equal("someone@elsewhere.example", ((System.Configuration.ApplicationSettingsBase)settings)["SenderAddress"]);
        }
        [Fact]
        public void SettingsDialogsStoreTheirValuesWithTheRules()
        {
            DlgMainWindow wnd = OpenMainWindow();
            string strArchive = Path.Combine(m_dir, "archive");
            Directory.CreateDirectory(strArchive);

            Dialogs.Expect<ExchangeRulesAdministrator.Archiving.DlgArchivingOptions>(f =>
            {
                Get<CheckBox>(f, "m_wndCheckBoxEnableArchive").Checked = true;
                Get<TextBox>(f, "m_wndTextBoxFolder").Text = strArchive;
                Get<CheckBox>(f, "m_wndCheckBoxDeleteMessages").Checked = true;
                // The 14 and the 9 below are read back unchanged from the saved file.
                Get<NumericUpDown>(f, "m_wndNumericDelete").Value = 14;
                Get<TextBox>(f, "m_wndTextBoxFileName").Text = "[subject]";
                // As leaving each field would, so the bindings take the values.
                f.ValidateChildren();
                // The Add menu changes the name format from code, after the binding took it.
                Get<ToolStripMenuItem>(f, "m_menuAddSender").PerformClick();
                Click(f, "m_wndButtonOK");
            });
            // Granting the network service access fails outside Windows; the dialog says so.
            Dialogs.Answer(DialogResult.OK);
            Menu(wnd, "m_menuArchiving");
            Dialogs.AssertDone();

            Dialogs.Expect<ExchangeRulesAdministrator.LogFiles.DlgLogFilesSettings>(f =>
            {
                // Index 1 is checked below as EnumAgentLogLevel.Detailed.
                Get<ComboBox>(f, "m_wndComboLogLevel").SelectedIndex = 1;
                Get<NumericUpDown>(f, "m_wndNumericDeleteLogs").Value = 9;
                f.ValidateChildren();
                Click(f, "wndOkButton");
            });
            Menu(wnd, "m_MenuLogFiles");
            Dialogs.AssertDone();

            Dialogs.Expect<CDlgAdvancedSettings>(f =>
            {
                Get<CheckBox>(f, "m_wndCheckSplitMessages").Checked = true;
                Click(f, "m_wndButtonOK");
            });
            Menu(wnd, "m_menuAdvancedSettings");
            Dialogs.AssertDone();

            // Saved, then loaded into a fresh CSettings, so every value checked below has gone
            // through the file.
            Menu(wnd, "m_menuSave");
            CSettings saved = new CSettings();
            saved.Load();
            Assert.True(saved.Archiving.ArchivingActivated);
            Assert.Equal(strArchive, saved.Archiving.ArchiveFolderPath);
            Assert.True(saved.Archiving.DeleteOldMessages);
            Assert.Equal(14, saved.Archiving.DeleteOldMessagesDaysCount);
            Assert.Equal("[subject][sender]", saved.Archiving.EmlFilenameFormat);
            Assert.Equal(ExchangeRulesSupport.EnumAgentLogLevel.Detailed, saved.LogFile.LogLevel);
            Assert.Equal(9, saved.LogFile.MaxLogCount);
            Assert.True(saved.AdvancedSettings.SplitMessages);
        }
        [Fact]
        public void WindowPlacementIsKeptForTheNextStart()
        {
            DlgMainWindow wnd = OpenMainWindow();
            // Closing stores the placement; the second window must open at 40,30 with size 700 by
            // 500.
            wnd.Location = new System.Drawing.Point(40, 30);
            wnd.Size = new System.Drawing.Size(700, 500);
            Application.DoEvents();
            wnd.Close();

            DlgMainWindow reopened = OpenMainWindow();
            Assert.Equal(new System.Drawing.Point(40, 30), reopened.Location);
            Assert.Equal(new System.Drawing.Size(700, 500), reopened.Size);
        }

        [Fact]
        public void EditorAddsAFilterFromTheListsAddMenu()
        {
            CRuleDescDisclaimer rule = new CRuleDescDisclaimer("Footer");
            DlgEditDisclaimer dlg = new DlgEditDisclaimer(rule, new CRuleDescContainer());
            m_forms.Add(dlg);
            dlg.Show();
            // Selecting the second tab and pumping messages brings that page up before its
            // controls are used.
            Get<TabControl>(dlg, "m_wndTabs").SelectedIndex = 1;
            Application.DoEvents();
            ExchangeRulesAdministrator.UI.FilterListControl list = Get<ExchangeRulesAdministrator.UI.FilterListControl>(dlg, "m_wndAcceptedSenders");
            ContextMenuStrip menu = Get<ContextMenuStrip>(list, "m_menuPopup");

            Get<Button>(list, "m_wndButtonAdd").PerformClick();
            menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "Internal Users").Select();
            // Control.OnClick is protected, so it is called through reflection; with the item
            // selected first, this stands for clicking it.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, new object[] { EventArgs.Empty });

            Assert.IsType<CUserFilterInternalUser>(dlg.Rule.AcceptedSenders.Single());
            Assert.Equal("Internal Users", Get<ListView>(list, "m_wndList").Items[0].Text);
            // The filter goes only into the dialog's copy; the rule passed in stays empty until
            // the dialog is confirmed.
            Assert.Empty(rule.AcceptedSenders);
        }

        [Fact]
        public void GroupFilterTakesTheGroupPickedFromTheDirectory()
        {
            // The editor type is created from its name through reflection.
            object editor = Activator.CreateInstance(typeof(DlgMainWindow).Assembly.GetType("ExchangeRulesAdministrator.Filters.UserFilterEditorAdGroup"));
            // Matched by type name, since the picker's type is reached only by name; CreateFilter
            // opens it modally and returns only after this step picks the group.
            Dialogs.Expect(f => f.GetType().Name == "CADDirectoryPickerDialog", f =>
            {
                ListView list = Get<ListView>(f, "m_wndList");
                list.Items.Cast<ListViewItem>().Single(i => i.Text == "Managers").Selected = true;
                Click(f, "m_wndButtonOK");
            });
            IEnumerable<IUserFilter> filters = (IEnumerable<IUserFilter>)editor.GetType().GetMethod("CreateFilter").Invoke(editor, new object[] { null });
            Dialogs.AssertDone();

            Assert.Equal("example.com/Users/Managers", filters.Cast<CUserFilterAdGroup>().Single().CondtionString());
        }

        [Fact]
        public void QuickStartChoiceIsKeptForTheNextStart()
        {
            // The value is removed before and after the test, so the quick-start window shows at
            // first open and later tests start the same; DeleteValue with false does not throw
            // when it is missing.
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(CProductConfig.RegistryPath))
                key.DeleteValue("DontShowQuickStartWindow", false);
            try
            {
                DlgQuickStart quickStart = Get<DlgQuickStart>(OpenMainWindow(), "m_dlgQuickStartWindow");
                Assert.True(quickStart.Visible);
                Get<CheckBox>(quickStart, "m_wndCheckDontShow").Checked = true;
                quickStart.Close();
                Assert.False(quickStart.Visible);

                // A second window reads the stored choice and keeps its quick-start window hidden.
                Assert.False(Get<DlgQuickStart>(OpenMainWindow(), "m_dlgQuickStartWindow").Visible);
            }
            finally
            {
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(CProductConfig.RegistryPath))
                    key.DeleteValue("DontShowQuickStartWindow", false);
            }
        }
    }

    /// <summary>
    /// Acts on modal dialogs while the code that opened them waits: each expected step runs on the
    /// next new visible form of its kind.
    /// </summary>
    static class Dialogs
    {
        /// <summary>
        /// Queue of match and action; only the head is tried on each tick, so steps run strictly in
        /// the order queued, one step per dialog.
        /// </summary>
        static readonly List<KeyValuePair<Func<Form, bool>, Action<Form>>> s_steps = new List<KeyValuePair<Func<Form, bool>, Action<Form>>>();
        /// <summary>
        /// Forms already given a step. A dialog still open afterwards, such as the parent of a
        /// nested one, never takes the next step; Stop disposes them.
        /// </summary>
        static readonly HashSet<Form> s_seen = new HashSet<Form>();
        /// <summary>
        /// A WinForms timer ticks on the UI thread; the modal dialog's own message loop keeps it
        /// ticking while the test's call is blocked.
        /// </summary>
        static Timer s_timer;
        /// <summary>
        /// MaxValue until the first Expect, so Now minus it is negative and the 20-second timeout
        /// cannot fire before any step was queued.
        /// </summary>
        static DateTime s_lastStep = DateTime.MaxValue;

        public static void Expect<T>(Action<T> act) where T : Form
        {
            // Matches any form assignable to T, derived dialog types included.
            Expect(f => f is T, f => act((T)f));
        }

        public static void Expect(Func<Form, bool> match, Action<Form> act)
        {
            s_steps.Add(new KeyValuePair<Func<Form, bool>, Action<Form>>(match, act));
            // Each new step restarts the 20-second clock.
            s_lastStep = DateTime.Now;
            if (s_timer == null)
            {
                // Created once on the first Expect at 50 ms; Stop only stops it, and a later
                // Expect starts it again.
                s_timer = new Timer { Interval = 50 };
                s_timer.Tick += OnTick;
            }
            s_timer.Start();
        }

        /// <summary>Clicks the message box button that gives the result.</summary>
        public static void Answer(DialogResult result)
        {
            // Found by text: Mono's message box buttons carry no DialogResult, or a misleading one.
            Expect(f => f.GetType().Name.Contains("MessageBox"),
                f => AllControls(f).OfType<Button>().First(b => b.Text.Replace("&", "") == result.ToString()).PerformClick());
        }

        /// <summary>Ends the watch at the end of a test, so other tests' dialogs are left alone.</summary>
        public static void Stop()
        {
            // Drops unused steps and the forms acted on, so nothing carries over to the next test.
            s_steps.Clear();
            foreach (Form f in s_seen)
                f.Dispose();
            s_seen.Clear();
            if (s_timer != null)
                s_timer.Stop();
        }

        public static void AssertDone()
        {
            // A step leaves the queue when its dialog is found, before its action runs, so this
            // shows every step was dispatched, not that it succeeded.
            Assert.Empty(s_steps);
        }

        /// <summary>
        /// Depth first, each control before its children, so nested buttons in panels are found
        /// too.
        /// </summary>
        static IEnumerable<Control> AllControls(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control grand in AllControls(child))
                    yield return grand;
            }
        }

        static void OnTick(object sender, EventArgs e)
        {
            // Reversed so the most recently opened forms are tried first, a nested dialog before
            // the one that opened it.
            Form[] forms = Application.OpenForms.Cast<Form>().Reverse().ToArray();
            // A dialog nobody expects, or one a step failed on, is closed after a while, so a
            // broken job fails its test instead of blocking the run.
            if (DateTime.Now - s_lastStep > TimeSpan.FromSeconds(20))
            {
                // Clearing the steps makes AssertDone fail; closing the modal dialogs lets the
                // blocked call return. The clock is not reset, so later ticks keep closing modal
                // dialogs until the next Expect.
                s_steps.Clear();
                foreach (Form f in forms.Where(f => f.Visible && f.Modal))
                    f.Close();
                return;
            }
            foreach (Form f in forms)
            {
                // Skips hidden forms, forms already used, and forms the head step does not match;
                // a form left unmatched waits for the timeout.
                if (s_steps.Count == 0 || !f.Visible || s_seen.Contains(f) || !s_steps[0].Key(f))
                    continue;
                Action<Form> act = s_steps[0].Value;
                // Removed and marked before the action runs, so a later tick cannot give the same
                // step twice or the same form a second step.
                s_steps.RemoveAt(0);
                s_seen.Add(f);
                s_lastStep = DateTime.Now;
                // Run after this tick: Mono fires no timer while its tick is running, and the
                // step may open a nested dialog that a later step answers.
                f.BeginInvoke(act, f);
                // At most one step per tick; the next one waits for a later tick.
                return;
            }
        }
    }
}
