using System.IO;
using System.Text;
using JalreRia.Common;
using SELRANO.Shared.Settings;

namespace JalreRia
{
    /// <summary>
    /// The editor's configuration when started on two template files (-h, -t): the HTML file is
    /// the HTML bottom part (its path the base of relative images), the text file the plain-text
    /// bottom part. RTF is off, plain text on. Store writes both back as UTF-16.
    /// </summary>
    public class CEditorStartupConfig : IEditorStartupConfig, IEditorCommonConfig, IEditorStartupConfigUrls
    {
        private readonly CDisclaimerTemplatesHtml m_templatesHtml = new CDisclaimerTemplatesHtml();
        private readonly CDisclaimerTemplatesRtf m_templatesRtf = new CDisclaimerTemplatesRtf();
        private readonly CDisclaimerTemplatesPureText m_templatesPureText = new CDisclaimerTemplatesPureText();
        private readonly string m_strHtmlFile;
        private readonly string m_strTextFile;
        private readonly CDirectoryPlaceholders m_placeholders = new CDirectoryPlaceholders();

        public CEditorStartupConfig(string strHtmlFile, string strTextFile)
        {
            m_strHtmlFile = strHtmlFile;
            m_strTextFile = strTextFile;
            m_templatesHtml.Bottom.TemplateText = ReadFile(strHtmlFile);
            m_templatesHtml.Bottom.TemplateFilePath = strHtmlFile;
            m_templatesHtml.Bottom.Visible = true;
            m_templatesRtf.Bottom.Visible = true;
            m_templatesPureText.Bottom.MarkupTemplateText = m_templatesPureText.Bottom.ParserReadyTemplateText = ReadFile(strTextFile);
            m_templatesPureText.Bottom.Visible = true;
        }

        /// <summary>
        /// A file's text in the encoding its byte order mark names (UTF-8 without one); no file,
        /// no text.
        /// </summary>
        private static string ReadFile(string strPath)
        {
            if (string.IsNullOrEmpty(strPath) || !File.Exists(strPath)) return null;
            using (StreamReader reader = new StreamReader(strPath, true))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Writes the HTML and the plain-text bottom parts to their files in UTF-16.
        /// </summary>
        public void Store()
        {
            if (!string.IsNullOrEmpty(m_strHtmlFile))
            {
                File.WriteAllText(m_strHtmlFile, m_templatesHtml.Bottom.TemplateText ?? "", Encoding.Unicode);
            }
            if (!string.IsNullOrEmpty(m_strTextFile))
            {
                File.WriteAllText(m_strTextFile, m_templatesPureText.Bottom.ParserReadyTemplateText ?? "", Encoding.Unicode);
            }
        }

        public CDisclaimerTemplatesHtml TemplatesHtml { get { return m_templatesHtml; } }
        public CDisclaimerTemplatesRtf TemplatesRtf { get { return m_templatesRtf; } }
        public CDisclaimerTemplatesPureText TemplatesPureText { get { return m_templatesPureText; } }
        public bool RTFEnabled { get { return false; } }
        public bool PlainTextEnabled { get { return true; } }
        public bool InfoLabelsVisible { get { return true; } }
        public global::Common.EnumMailFormat EditorStartupFormat { get { return global::Common.EnumMailFormat.Html; } }
        public IEditorCommonConfig CommonConfig { get { return this; } }
        public IEditorStartupConfigUrls Urls { get { return this; } }
        public IEditorStartupConfigTexts Texts { get { return null; } }
        public IPlaceholdersPrototypes Placeholders { get { return m_placeholders; } }
        public string ProductName { get { return Properties.Resources.ProductName; } }
        public string UrlHelpTemplateEditorConvert { get { return ""; } }
    }
}
