using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using ExchangeRulesLib;

namespace SELRANO.Shared.Settings.Remote
{
    /// <summary>
    /// The contents of the rules' template files and of the images their HTML templates show
    /// (img src, relative to the template's folder or absolute), by full path.
    /// </summary>
    [Serializable]
    public class CActionsImagesContainer
    {
        private Dictionary<string, byte[]> m_files = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);

        public Dictionary<string, byte[]> Files
        {
            get { return m_files; }
        }

        public void LoadFromDisk(CRuleDescContainer rules)
        {
            m_files.Clear();
            foreach (CRuleDesc rule in rules)
            {
                CRuleDescDisclaimer disclaimer = rule as CRuleDescDisclaimer;
                if (null == disclaimer)
                {
                    continue;
                }

                AddFile(disclaimer.PureTextDisclaimerTemplatePath);
                if (AddFile(disclaimer.HtmlDisclaimerTemplatePath))
                {
                    string strHtml = File.ReadAllText(disclaimer.HtmlDisclaimerTemplatePath);
                    string strHtmlDir = Path.GetDirectoryName(disclaimer.HtmlDisclaimerTemplatePath);
                    foreach (Match match in Regex.Matches(strHtml, "<\\s*img[^<>]*?src\\s*=\\s*[\"']?(?<ImagePath>[^\"'<> ]+)", RegexOptions.IgnoreCase))
                    {
                        AddFile(Path.Combine(strHtmlDir, match.Groups["ImagePath"].Value));
                    }
                }
            }
        }

        /// <summary>
        /// Writes every carried file back to its path.
        /// </summary>
        public void StoreToDisk(CRuleDescContainer rules)
        {
            foreach (KeyValuePair<string, byte[]> file in m_files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file.Key));
                File.WriteAllBytes(file.Key, file.Value);
            }
        }

        private bool AddFile(string strPath)
        {
            if (string.IsNullOrEmpty(strPath) || !File.Exists(strPath))
            {
                return false;
            }
            m_files[Path.GetFullPath(strPath)] = File.ReadAllBytes(strPath);
            return true;
        }
    }
}
