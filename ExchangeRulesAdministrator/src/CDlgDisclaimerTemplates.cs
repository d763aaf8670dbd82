/*
 * Serves as the wizard page where a disclaimer rule gets its plain-text and HTML template files.
 * SetData copies the rule's two paths into read-only text boxes and keeps the rule; GetData writes
 * the trimmed box texts back. The paths change only through the two file-open buttons or through
 * OnSetFocus, which builds default names from the rule's name. ValidateData asks the user about
 * empty or missing paths, and in validationNone mode it creates missing files so Edit can open
 * them. Preview is enabled only while both files exist, which UpdateControlsState recomputes after
 * each path change.
 */
using System;
using System.IO;
using System.Windows.Forms;

using ExchangeRulesSupport;

namespace ExchangeRulesAdministrator
{
    public partial class CDlgDisclaimerTemplates : UserControl, IEmbeddedDialog<ExchangeRulesLib.CRuleDescDisclaimer>
    {
        #region IEmbeddedDialog
        /// <summary>
        /// The rule is kept because OnSetFocus later reads its Name and template directories, so
        /// SetData must run before OnSetFocus or before a Finish or Next validation.
        /// UpdateControlsState is not called here, so Preview keeps its current enabled state until
        /// a path changes or OnSetFocus runs.
        /// </summary>
        public void SetData(ExchangeRulesLib.CRuleDescDisclaimer rule, ExchangeRulesLib.CRuleDescContainer rulesContainer)
        {
            m_rule = rule;
            m_wndHtmlTemplatePath.Text = rule.HtmlDisclaimerTemplatePath;
            m_wndPureTextTemplatePath.Text = rule.PureTextDisclaimerTemplatePath;
        }

        /// <summary>
        /// Both paths are trimmed before they are stored, so an empty box becomes an empty string
        /// in the rule.
        /// </summary>
        public void GetData(ExchangeRulesLib.CRuleDescDisclaimer rule)
        {
            rule.HtmlDisclaimerTemplatePath = m_wndHtmlTemplatePath.Text.Trim();
            rule.PureTextDisclaimerTemplatePath = m_wndPureTextTemplatePath.Text.Trim();
        }

        public bool ValidateData(EnumEmbeddedDialogValidationType type)
        {
            // For validationFreeSelection nothing is checked and no question is asked, so the page
            // can be left with any paths.
            if (type == EnumEmbeddedDialogValidationType.validationFreeSelection)
            {
                return true;
            }

            // Finish and Next first run OnSetFocus, which can replace paths to missing files with
            // defaults built from the rule name, so the checks below see those defaults.
            if (type == EnumEmbeddedDialogValidationType.validationFinishButton ||
                type == EnumEmbeddedDialogValidationType.validationNextButton)
            {
                OnSetFocus();
            }

            // The existence checks use these trimmed copies, while the file creation further down
            // reads the box text as it is.
            string pathHtmlTemplate = m_wndHtmlTemplatePath.Text.Trim();
            string pathPureTextTemplate = m_wndPureTextTemplatePath.Text.Trim();

            if (pathHtmlTemplate.Length < 1 && pathPureTextTemplate.Length < 1)
            {
                if (DialogResult.Yes !=
                    MessageBox.Show(
                        "Please define the paths to the files, containing the text of the disclaimer in the plain text and HTML formats.",
                        "CalneLia ExchangeRules",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error))
                {
                    return false;
                }
            }


            // When exactly one path is empty, the user is asked whether to go on without a
            // disclaimer for that format. No is the default button, and No keeps the page. For
            // example, a set HTML path with an empty text path leads to the plain-text question.
            if (pathPureTextTemplate.Length < 1 || pathHtmlTemplate.Length < 1)
            {
                if (pathPureTextTemplate.Length < 1 && pathHtmlTemplate.Length < 1)
                {
                    if (DialogResult.Yes !=
                        MessageBox.Show(
                            "The disclaimers are not defined.\nDisclaimers will not be added to the messages.\nDisclaimers will not be added to the messages.\n\nAre you sure you want to continue?",
                            "CalneLia ExchangeRules",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button2))
                    {
                        return false;
                    }
                }
                else if (pathPureTextTemplate.Length < 1)
                {
                    if (DialogResult.Yes !=
                        MessageBox.Show(
                            "The plain text disclaimer is not defined.\nDisclaimers will not be added to the messages sent in a plain text format.\n\nAre you sure you want to continue?",
                            "CalneLia ExchangeRules",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button2))
                    {
                        return false;
                    }
                }
                else
                {
                    if (DialogResult.Yes !=
                        MessageBox.Show(
                            "The HTML disclaimer is not defined.\nDisclaimers will not be added to the messages sent in the HTML format.\n\nAre you sure you want to continue?",
                            "CalneLia ExchangeRules",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button2))
                    {
                        return false;
                    }
                }
            }



            // Runs when either file is missing. With validationNone, used by Edit, nothing is
            // asked; missing files are written instead, so the editor always gets paths that exist.
            if (false == System.IO.File.Exists(pathPureTextTemplate) ||
                false == System.IO.File.Exists(pathHtmlTemplate))
            {
                // Outside validationNone, at most one more question is asked here, and its answer
                // is returned directly. File.Exists is false for an empty path, so an empty path
                // can be asked about a second time in this block.
                if (type != EnumEmbeddedDialogValidationType.validationNone)
                {
                    // Neither file exists, so a single question names both paths.
                    if (false == (System.IO.File.Exists(pathPureTextTemplate) || System.IO.File.Exists(pathHtmlTemplate)))
                    {
                        if (DialogResult.Yes ==
                            MessageBox.Show(
                                string.Format("File '{0}' and '{1}' do not exist.\ndoes not exist.\nDisclaimers will not be added to the messages.\n\nAre you sure you want to continue?", pathPureTextTemplate, pathHtmlTemplate),
                                "CalneLia ExchangeRules",
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question,
                                MessageBoxDefaultButton.Button2) )
                        {
                            return true;
                        }
                        return false;
                    }

                    // The HTML file exists but the text file does not.
                    if (File.Exists(pathPureTextTemplate) == false)
                    {
                        if (DialogResult.Yes ==
                                MessageBox.Show(
                                    string.Format("File '{0}' does not exist.\nDisclaimers will not be added to the messages sent in a plain text format.\n\nAre you sure you want to continue?",
                                            pathPureTextTemplate),
                                    "CalneLia ExchangeRules",
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question,
                                    MessageBoxDefaultButton.Button2))
                        {
                            return true;
                        }
                        return false;
                    }

                    // Reached only when the text file exists and the HTML file does not. Unlike
                    // the other questions, Yes is the default button here.
                    if (DialogResult.Yes ==
                        MessageBox.Show(
                            string.Format("File '{0}' does not exist.\nDisclaimers will not be added to the messages sent in the HTML format.\n\nAre you sure you want to continue?",
                                pathHtmlTemplate),
                            "CalneLia ExchangeRules",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button1 ))
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    // Any failure while creating a file, such as a directory that does not exist
                    // or an empty path, is shown as a warning and returns false, so Edit stops
                    // before the editor opens.
                    try
                    {
                        // Only a missing file is created. A new text file is empty, and a new
                        // HTML file holds only an empty HTML element; an existing file is kept.
                        if (false == File.Exists(m_wndPureTextTemplatePath.Text))
                        {
                            StreamWriter wr = new StreamWriter(m_wndPureTextTemplatePath.Text, false);
                            wr.Close();
                        }
                        if (false == File.Exists(m_wndHtmlTemplatePath.Text))
                        {
                            StreamWriter wr = new StreamWriter(m_wndHtmlTemplatePath.Text, false);
                            wr.WriteLine("<HTML>");
                            wr.WriteLine("</HTML>");
                            wr.Close();
                        }
                        // After both files are created, Preview becomes enabled.
                        UpdateControlsState();
                    }
                    catch (Exception editException)
                    {
                        MessageBox.Show(editException.Message,
                            "CalneLia Exchange Rules",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        return false;
                    }
                }
            }
            return true;
        }

        public void OnSetFocus()
        {
            // Acts only when at least one box names a missing file; a box whose file exists keeps
            // its path.
            if (File.Exists(m_wndPureTextTemplatePath.Text) == false ||
                File.Exists(m_wndHtmlTemplatePath.Text) == false)
            {
                // Each character in Path.GetInvalidFileNameChars is replaced by an underscore so
                // the rule name can be used as a file name. For example, "Sales/EU" becomes
                // "Sales_EU".
                string fileName = m_rule.Name;
                foreach (char c in Path.GetInvalidFileNameChars())
                    fileName = fileName.Replace(c, '_');
                
                if (File.Exists(m_wndPureTextTemplatePath.Text) == false &&
                    File.Exists(m_wndHtmlTemplatePath.Text) == false)
                {
                    // The new name is placed in the directory of the path stored in the rule, not
                    // the directory shown in the box. For example, a rule path of C:\T\old.html
                    // and the name "Sales" give C:\T\Sales.html.
                    m_wndHtmlTemplatePath.Text = Path.Combine(Path.GetDirectoryName(m_rule.HtmlDisclaimerTemplatePath), fileName + ".html");
                    m_wndPureTextTemplatePath.Text = Path.Combine(Path.GetDirectoryName(m_rule.PureTextDisclaimerTemplatePath), fileName + ".txt");
                }
                else if (File.Exists(m_wndHtmlTemplatePath.Text) == false)
                {
                    // Only the HTML file is missing, so only its path is replaced.
                    m_wndHtmlTemplatePath.Text = Path.Combine(Path.GetDirectoryName(m_rule.HtmlDisclaimerTemplatePath), fileName + ".html");
                }
                else
                {
                    // Only the text file is missing, so only its path is replaced.
                    m_wndPureTextTemplatePath.Text = Path.Combine(Path.GetDirectoryName(m_rule.PureTextDisclaimerTemplatePath), fileName + ".txt");
                }
            }

            // Refreshes Preview for the paths that may have just changed.
            UpdateControlsState();
        }
        #endregion


        /// <summary>
        /// Set by SetData and null before then; it is read by OnSetFocus.
        /// </summary>
        private ExchangeRulesLib.CRuleDescDisclaimer m_rule;

        public CDlgDisclaimerTemplates()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The dialog is shared with the HTML button, so the filter and default extension are set
        /// again on each use. CheckFileExists is off, so a file that does not exist yet can be
        /// chosen; Edit later creates it.
        /// </summary>
        private void OnButtonPureTextOpen(object sender, EventArgs e)
        {
            m_wndFileDialog.DefaultExt = "txt";
            m_wndFileDialog.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*||";
            // InitialDirectory is set only when a path is present. Otherwise the shared dialog
            // keeps whatever directory it was given last.
            if (m_wndPureTextTemplatePath.Text.Length > 0)
                m_wndFileDialog.InitialDirectory = Path.GetDirectoryName(m_wndPureTextTemplatePath.Text);
  

            if (DialogResult.OK != m_wndFileDialog.ShowDialog())
                return;

            // Cancel returns before this line, so the path is left unchanged.
            m_wndPureTextTemplatePath.Text = m_wndFileDialog.FileName;
  
            UpdateControlsState();
        }

        private void OnButtonHtmlOpen(object sender, EventArgs e)
        {
            // Same steps as the plain-text button, but with an HTML filter and the HTML path box.
            m_wndFileDialog.DefaultExt = "htm";
            m_wndFileDialog.Filter = "HTML files (*.htm;*.html)|*.htm;*.html|All files (*.*)|*.*||";
            if (m_wndHtmlTemplatePath.Text.Length > 0)
                m_wndFileDialog.InitialDirectory = Path.GetDirectoryName(m_wndHtmlTemplatePath.Text);

            if (DialogResult.OK != m_wndFileDialog.ShowDialog())
                return;

            m_wndHtmlTemplatePath.Text = m_wndFileDialog.FileName;
            UpdateControlsState();
        }

        /// <summary>
        /// validationNone asks nothing and creates any missing file, so the editor receives two
        /// paths that exist. A creation failure returns false and the editor is not opened.
        /// </summary>
        private void OnButtonEdit(object sender, EventArgs e)
        {
            if (false == ValidateData(EnumEmbeddedDialogValidationType.validationNone))
            {
                return;
            }

            ExchangeRulesEditors.CDisclaimerEditor disclaimerEditor = new ExchangeRulesEditors.CDisclaimerEditor();

            // The HTML path is passed before the plain-text path.
            disclaimerEditor.EditFiles(this, m_wndHtmlTemplatePath.Text, m_wndPureTextTemplatePath.Text);
        }

        /// <summary>
        /// Next-button validation is used, so OnSetFocus may first reset missing paths, and any No
        /// answer cancels the preview.
        /// </summary>
        private void m_wndButtonPreview_Click(object sender, EventArgs e)
        {
            if (false == ValidateData(EnumEmbeddedDialogValidationType.validationNextButton))
            {
                return;
            }

            CDlgDisclaimerPreview previewDlg = new CDlgDisclaimerPreview(m_wndHtmlTemplatePath.Text,
                                                                        m_wndPureTextTemplatePath.Text);

            previewDlg.ShowDialog(this);

        }

        /// <summary>
        /// Preview is enabled only when both files exist on disk. This is called after every path
        /// change and after file creation.
        /// </summary>
        private void UpdateControlsState()
        {
            bool bControlState = System.IO.File.Exists(m_wndPureTextTemplatePath.Text) &&
                                 System.IO.File.Exists(m_wndHtmlTemplatePath.Text);

            m_wndButtonPreview.Enabled = bControlState;

        }

    }

}
