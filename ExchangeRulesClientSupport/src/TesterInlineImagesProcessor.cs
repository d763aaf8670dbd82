using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ExchangeRulesClientSupport
{
    public class TesterInlineImagesProcessor
    {
        protected string m_pathTargetDir;

        /// <summary>
        /// The path is stored as given; it is not checked, created or normalised here.
        /// </summary>
        public TesterInlineImagesProcessor(string pathTargetDir)
        {
            m_pathTargetDir = pathTargetDir;
        }

        /// <summary>
        /// Copies the images a disclaimer's HTML names, relative to its template, into the target
        /// folder and points their src there, so a page saved in that folder shows them. Images
        /// that are not found beside the template, and absolute addresses, are left as they are.
        /// </summary>
        public string ProcessDisclaimer(string strTemplatePath, string strHtml)
        {
            string strTemplateDir = Path.GetDirectoryName(strTemplatePath);
            Regex regexSrc = new Regex("(<img\\b[^>]*?\\bsrc\\s*=\\s*)([\"'])(.*?)\\2", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return regexSrc.Replace(strHtml, delegate(Match m)
            {
                string strSrc = m.Groups[3].Value;
                if (strSrc.Contains(":") || strSrc.StartsWith("/"))
                    return m.Value;
                string strImagePath = Path.Combine(strTemplateDir, Uri.UnescapeDataString(strSrc).Replace('/', Path.DirectorySeparatorChar));
                if (!File.Exists(strImagePath))
                    return m.Value;
                string strFileName = Path.GetFileName(strImagePath);
                File.Copy(strImagePath, Path.Combine(m_pathTargetDir, strFileName), true);
                return m.Groups[1].Value + m.Groups[2].Value + strFileName + m.Groups[2].Value;
            });
        }
    }
}
