/*
 * Provides the page where the user picks the plain-text and HTML disclaimer template files for a
 * disclaimer rule, checks them, and passes them to an external editor or a preview window. SetData
 * loads the rule's two paths into read-only text boxes and keeps the rule for later, the browse
 * buttons replace those paths, and GetData writes the trimmed paths back into a rule. ValidateData
 * is the central gate: Edit and Preview both call it before acting, and along the way it may fill
 * in default file names through OnSetFocus, create empty files, or run the converter executable.
 * UpdateControlsState runs after path changes so that Preview is enabled only while both files
 * exist.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ExchangeRulesLib;

namespace ExchangeRulesAdministrator
{
	public partial class DlgDisclaimerTemplates : UserControl, IEmbeddedDialog<CRuleDescDisclaimer> 
	{
		/// <summary>
		/// Set by SetData and later read by OnSetFocus for the rule name and the stored template
		/// folders, so SetData must run before OnSetFocus or a validation for the Next or Finish
		/// button.
		/// </summary>
		private CRuleDescDisclaimer m_rule;

        public DlgDisclaimerTemplates()
        {
            InitializeComponent();
        }

		/// <summary>
		/// Browses for the plain-text template, starting in the folder of the current path. Because
		/// the dialog does not require the file to exist, the user may enter a new file name here.
		/// </summary>
		private void OnButton_PlainTextClick(object sender, System.EventArgs e)
		{
            m_wndFileDialog.DefaultExt = "txt";
            m_wndFileDialog.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*||";
            if (m_wndPureTextTemplatePath.Text.Length > 0)
            {
                // Path.GetDirectoryName drops the file name, so "C:\T\a.txt" makes the dialog open
                // in "C:\T".
                m_wndFileDialog.InitialDirectory = Path.GetDirectoryName(m_wndPureTextTemplatePath.Text);
            }
            // If the dialog is cancelled, the existing path and the Preview state are left
            // unchanged.
            if (DialogResult.OK != m_wndFileDialog.ShowDialog())
            {
                return;
            }
            m_wndPureTextTemplatePath.Text = m_wndFileDialog.FileName;
            UpdateControlsState();
        }

		/// <summary>
		/// Does the same as the plain-text browse button, but filters for .htm and .html files and
		/// fills the HTML path box.
		/// </summary>
		private void OnButton_HtmlClick(object sender, System.EventArgs e)
		{
            m_wndFileDialog.DefaultExt = "htm";
            m_wndFileDialog.Filter = "HTML files (*.htm;*.html)|*.htm;*.html|All files (*.*)|*.*||";
            if (m_wndHtmlTemplatePath.Text.Length > 0)
            {
                m_wndFileDialog.InitialDirectory = Path.GetDirectoryName(m_wndHtmlTemplatePath.Text);
            }
            if (DialogResult.OK != m_wndFileDialog.ShowDialog())
            {
                return;
            }
            m_wndHtmlTemplatePath.Text = m_wndFileDialog.FileName;
            UpdateControlsState();
		}

		#region IEmbeddedDialog members

		/// <summary>
		/// The rules container is not used here. Only the two paths are copied into the text boxes;
		/// nothing is trimmed or checked until ValidateData runs.
		/// </summary>
		public void SetData(CRuleDescDisclaimer rule, CRuleDescContainer rulesContainer)
		{
			m_rule = rule;
			m_wndHtmlTemplatePath.Text = rule.HtmlDisclaimerTemplatePath;
			m_wndPureTextTemplatePath.Text = rule.PureTextDisclaimerTemplatePath;
		}

		/// <summary>
		/// Writes trimmed copies of the box contents into the given rule, which need not be the one
		/// passed to SetData.
		/// </summary>
		public void GetData(CRuleDescDisclaimer rule)
		{
			rule.HtmlDisclaimerTemplatePath = m_wndHtmlTemplatePath.Text.Trim();
			rule.PureTextDisclaimerTemplatePath = m_wndPureTextTemplatePath.Text.Trim();
		}

		/// <summary>
		/// Returns whether the page may be left or acted on. The validation type decides how far
		/// the checks go: a free selection always passes, Next or Finish first fill in default
		/// names, and the None type creates missing files instead of asking about them.
		/// </summary>
		public bool ValidateData(EnumEmbeddedDialogValidationType type)
		{
			if ( type == EnumEmbeddedDialogValidationType.validationFreeSelection )
			{
				return true;
			}

            if (type == EnumEmbeddedDialogValidationType.validationFinishButton || type == EnumEmbeddedDialogValidationType.validationNextButton)
            {
                // Runs before the paths are read, so the default file names that OnSetFocus writes
                // into the boxes are the ones checked below.
                OnSetFocus();
            }
            string htmlPath = m_wndHtmlTemplatePath.Text.Trim();
            string plainPath = m_wndPureTextTemplatePath.Text.Trim();
			
			// Both paths empty is the only case refused outright, with no option to continue.
			if ( htmlPath.Length < 1 && plainPath.Length < 1 )
			{
				MessageBox.Show
					("Please define the paths to the files, containing the text of the disclaimer in the plain text and HTML formats.", 
                        CProductConfig.ProductName,
						MessageBoxButtons.OK, 
						MessageBoxIcon.Hand );

				return false;
			}
			else if ( plainPath.Length < 1 || htmlPath.Length < 1 )
			{
				if ( plainPath.Length < 1 && htmlPath.Length < 1 )
				{
					if ( DialogResult.Yes != MessageBox.Show
						(
						    "The disclaimers are not defined.\n"+
						    "Disclaimers will not be added to the messages.\n" +
							"Disclaimers will not be added to the messages.\n" +
                            "\nAre you sure you want to continue?",
                            CProductConfig.ProductName,
							MessageBoxButtons.YesNo, 
							MessageBoxIcon.Question, 
							MessageBoxDefaultButton.Button2 ) )
					{
						return false;
					}
				}
				else if ( plainPath.Length < 1 )
				{
					if ( DialogResult.Yes != MessageBox.Show
						(
							"The plain text disclaimer is not defined.\n"+
							"Disclaimers will not be added to the messages sent in a plain text format.\n" +
							"\nAre you sure you want to continue?",
                            CProductConfig.ProductName, 
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Question,
							MessageBoxDefaultButton.Button2 ) )
					{
						return false;
					}
				}
				else 
				{
					if ( DialogResult.Yes != MessageBox.Show
						(
						    "The HTML disclaimer is not defined.\n"+
						    "Disclaimers will not be added to the messages sent in the HTML format.\n" +
							"\nAre you sure you want to continue?",
                            "CalneLia ExchangeRules",
							MessageBoxButtons.YesNo, 
							MessageBoxIcon.Question, 
							MessageBoxDefaultButton.Button2 ) )
					{
						return false;
					}
				}
			}

            // An empty path also counts as a missing file here, because File.Exists returns false
            // for an empty string.
            if (!File.Exists(plainPath) || !File.Exists(htmlPath))
            {
                // For every type except None, answering Yes returns true at once and skips the
                // Unicode check below; answering No keeps the user on the page.
                if (type != EnumEmbeddedDialogValidationType.validationNone)
                {
                    if (!File.Exists(plainPath) && !File.Exists(htmlPath))
                    {
                        if (DialogResult.Yes == MessageBox.Show
                        (
                            string.Format
                            (
                                "File '{0}' and '{1}' do not exist.\n"+
                                "does not exist.\n" +
                                "Disclaimers will not be added to the messages.\n" +
                                "\nAre you sure you want to continue?",
                                plainPath,
                                htmlPath
                            ),
                            "CalneLia ExchangeRules",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button2 ))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else if (!File.Exists(plainPath))
                    {
                        if (DialogResult.Yes == MessageBox.Show
                        (
                            string.Format
                            (
                                "File '{0}' does not exist.\n" +
                                "Disclaimers will not be added to the messages sent in a plain text format.\n" +
                                "\nAre you sure you want to continue?",
                                plainPath
                            ),
                            "CalneLia ExchangeRules",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button2 ))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (DialogResult.Yes == MessageBox.Show
                        (
                            string.Format
                            (
                                "File '{0}' does not exist.\n" +
                                "Disclaimers will not be added to the messages sent in the HTML format.\n" +
                                "\nAre you sure you want to continue?",
                                htmlPath
                            ),
                            "CalneLia ExchangeRules",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button1 ))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // The None type comes from the Edit button, which needs real files to open.
                    // Missing files are created instead: an empty plain-text file, and an HTML
                    // file holding only opening and closing HTML tags. Empty paths are skipped.
                    try
                    {
                        if (plainPath.Length > 0 && !File.Exists(plainPath))
                        {
                            StreamWriter sw = new StreamWriter(plainPath, false);
                            sw.Close();
                        }
                        if (htmlPath.Length > 0 && !File.Exists(htmlPath))
                        {
                            StreamWriter sw = new StreamWriter(htmlPath, false);
                            sw.WriteLine("<HTML>");
                            sw.WriteLine("</HTML>");
                            sw.Close();
                        }
                    }
                    catch (Exception exc)
                    {
                        // Any failure to create a file, such as a missing folder, is shown as a
                        // warning and stops validation.
                        MessageBox.Show(exc.Message, CProductConfig.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }	
                }
            }

            if (type != EnumEmbeddedDialogValidationType.validationNone)
            {
                // Runs only when both files existed or had just been created, and only for types
                // other than None, because Edit chooses its own autosave flag.
                if (!CheckDisclaimerForUnicode(htmlPath, plainPath))
                {
                    return false;
                }
            }

            // Refreshes the Preview button, since this validation may have created files.
            UpdateControlsState();
            return true;
		}

        /// <summary>
        /// A file counts as Unicode only when StreamReader detects a UTF-16 little-endian byte
        /// order mark. A missing file, UTF-8 or a file with no mark all return false.
        /// </summary>
        private bool IsFileInUnicode(string filePath)
        {
            if (File.Exists(filePath))
            {
                using (StreamReader sr = new StreamReader(filePath))
                {
                    // StreamReader reads the byte order mark only on its first read, so before
                    // this read CurrentEncoding still holds the default UTF-8.
                    sr.ReadLine(); // Unicode is not detected without this line.
                    if (sr.CurrentEncoding.CodePage == System.Text.Encoding.Unicode.CodePage)
                    {
                        return true;
                    }
                }                
            }
            return false;
        }

        /// <summary>
        /// Asks whether to convert whichever files are not UTF-16, then runs the external editor in
        /// autosave mode and waits for it to close.
        /// </summary>
        private bool CheckDisclaimerForUnicode(string htmlPath, string plainPath)
        {
            try
            {
                bool plainIsUnicode = IsFileInUnicode(plainPath);
                bool htmlIsUnicode = IsFileInUnicode(htmlPath);
                if (!plainIsUnicode || !htmlIsUnicode)
                {
                    // This default text covers the case where only the HTML file is not Unicode;
                    // the two branches below replace it for the other cases.
                    string question = "The selected HTML file is not in Unicode encoding. To use it with CalneLia Exchange Rules it must be converted to Unicode.\n\nDo you want the application to convert this file now?";
                    if (!plainIsUnicode && !htmlIsUnicode)
                    {
                        question = "The selected files are not in Unicode encoding. To use them with CalneLia Exchange Rules they must be converted to Unicode.\n\nDo you want the application to convert the files now?";
                    }
                    else if (!plainIsUnicode)
                    {
                        question = "The selected plain text file is not in Unicode encoding. To use it with CalneLia Exchange Rules it must be converted to Unicode.\n\nDo you want the application to convert this file now?";
                    }
                    // Declining the conversion fails validation, so the user stays on the page.
                    if (MessageBox.Show(question, CProductConfig.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        return false;
                    }

                    Process myProcess = new Process();
                    myProcess.StartInfo.WorkingDirectory = Application.StartupPath;
                    myProcess.StartInfo.FileName = Path.Combine(Application.StartupPath, "JalreRia.exe");
                    myProcess.StartInfo.Arguments = string.Format("-h \"{0}\" -t \"{1}\" -autosave", htmlPath, plainPath);
                    myProcess.Start();
                    myProcess.WaitForExit();
                }
            }
            catch (Exception ex)
            {
                // A failure to start the converter is reported, but validation still passes
                // because execution falls through to return true.
                MessageBox.Show("Failed to convert files to Unicode encoding.\n" + ex.Message, CProductConfig.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return true;
        }

		#endregion

		/// <summary>
		/// Opens both templates in the external editor that sits in the application's startup
		/// folder, and blocks until that editor exits.
		/// </summary>
		private void OnButton_EditClick(object sender, EventArgs e)
		{
			try
			{
				// Validating with the None type creates any missing template files, so the editor
				// always receives existing paths.
				if ( !ValidateData(EnumEmbeddedDialogValidationType.validationNone))
				{
					return;
				}
                string htmlPath = m_wndHtmlTemplatePath.Text.Trim();
                string plainPath = m_wndPureTextTemplatePath.Text.Trim();

                string sAutoSave = "";
                // The autosave switch is added when either file is not UTF-16, so the editor saves
                // the files after converting them. Example arguments: -h "C:\T\x.html" -t
                // "C:\T\x.txt" -autosave.
                if (!IsFileInUnicode(htmlPath) || !IsFileInUnicode(plainPath))
                {
                    sAutoSave = "-autosave";
                }

                Process myProcess = new Process();
                myProcess.StartInfo.WorkingDirectory = Application.StartupPath;
				myProcess.StartInfo.FileName = Path.Combine(Application.StartupPath, "JalreRia.exe");
				myProcess.StartInfo.Arguments = string.Format("-h \"{0}\" -t \"{1}\" {2}", htmlPath, plainPath, sAutoSave );			
				myProcess.Start();
				myProcess.WaitForExit();
				
			}
			catch(Exception ex)
			{
				MessageBox.Show("Failed to start html editor.\n"+ex.Message, CProductConfig.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
        }

        private void OnButton_PreviewClick(object sender, EventArgs e)
        {
            // Validates as if the Next button were pressed, so default names are filled in and
            // missing-file and Unicode prompts appear before the preview opens.
            if (!ValidateData(EnumEmbeddedDialogValidationType.validationNextButton))
            {
                return;
            }

            // The untrimmed box texts are passed to the preview, while validation checked the
            // trimmed ones.
            DlgDisclaimerPreview FormDisclaimerPreview = new DlgDisclaimerPreview(m_wndHtmlTemplatePath.Text, m_wndPureTextTemplatePath.Text);
            FormDisclaimerPreview.ShowDialog(this);
        }

        /// <summary>
        /// When either template file is missing, it proposes a file named after the rule inside the
        /// folder of the rule's stored path, not the folder of the current box text. Example: rule
        /// name "Sales/EU" with stored HTML path "C:\T\a.html" gives "C:\T\Sales_EU.html".
        /// </summary>
        public void OnSetFocus()
        {
            if (!File.Exists(m_wndPureTextTemplatePath.Text) || !File.Exists(m_wndHtmlTemplatePath.Text))
            {
                string existingName = m_rule.Name;
                // Each character not allowed in a file name is replaced with an underscore, so the
                // rule name can be used as a file name.
                foreach (char c in Path.GetInvalidFileNameChars())
                {
                    existingName = existingName.Replace(c, '_');
                }

                if ((!File.Exists(m_wndPureTextTemplatePath.Text)) && (!File.Exists(m_wndHtmlTemplatePath.Text)))
                {
                    m_wndHtmlTemplatePath.Text = Path.Combine(Path.GetDirectoryName(m_rule.HtmlDisclaimerTemplatePath), existingName + ".html");
                    m_wndPureTextTemplatePath.Text = Path.Combine(Path.GetDirectoryName(m_rule.PureTextDisclaimerTemplatePath), existingName + ".txt");
                }
                else if (!File.Exists(m_wndHtmlTemplatePath.Text))
                {
                    m_wndHtmlTemplatePath.Text = Path.Combine(Path.GetDirectoryName(m_rule.HtmlDisclaimerTemplatePath), existingName + ".html");
                }
                else
                {
                    m_wndPureTextTemplatePath.Text = Path.Combine(Path.GetDirectoryName(m_rule.PureTextDisclaimerTemplatePath), existingName + ".txt");
                }
            }
            UpdateControlsState();
        }

        private void UpdateControlsState()
        {
            // Preview is enabled only when both files exist on disk, not merely when both paths
            // are filled in.
            bool enbledState = File.Exists(m_wndPureTextTemplatePath.Text) && File.Exists(m_wndHtmlTemplatePath.Text);

            m_wndButtonPreview.Enabled = enbledState;
        }
	}
}
