using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace ExchangeRulesSupport
{
    /// <summary>
    /// An image of an HTML disclaimer to attach inline: the HTML names it "cid:" + ContentID, and
    /// the attachment is added under the file name ContentID.
    /// </summary>
    public class AttachDesc
    {
        protected readonly string m_strContentID;
        protected readonly string m_strFilePath;

        public AttachDesc(string strContentID, string strFilePath)
        {
            m_strContentID = strContentID;
            m_strFilePath = strFilePath;
        }

        public string ContentID { get { return m_strContentID; } }

        public string FilePath { get { return m_strFilePath; } }
    }

    /// <summary>
    /// A disclaimer template file (UTF-16, as the administrator writes it) filled for one sender.
    /// A directory attribute is written in a template as its LDAP name between double percent
    /// signs, e.g. %%department%% or %%telephoneNumber%%; it becomes the sender's value, or nothing
    /// when the sender or the attribute is missing.
    /// </summary>
    public abstract class DisclaimerText
    {
        protected const string DemoMarker = "(Demo version)";
        protected static readonly Regex PlaceholderRegex = new Regex(@"%%([A-Za-z][A-Za-z0-9-]*)%%");

        protected readonly string m_strTemplatePath;
        protected readonly bool m_bDemo;
        protected string m_strValue = "";

        protected DisclaimerText(string strTemplatePath, bool bDemo)
        {
            m_strTemplatePath = strTemplatePath;
            m_bDemo = bDemo;
        }

        /// <summary>
        /// The filled disclaimer; empty before Load or when the template is missing or empty.
        /// </summary>
        public string Value
        {
            get { return m_strValue; }
        }

        public abstract void Load(UserAdData sender);

        protected string ReadTemplate()
        {
            if (string.IsNullOrEmpty(m_strTemplatePath) || !File.Exists(m_strTemplatePath))
                return "";
            // A byte order mark wins; without one the file is UTF-16 little endian.
            using (StreamReader reader = new StreamReader(m_strTemplatePath, Encoding.Unicode, true))
            {
                return reader.ReadToEnd();
            }
        }

        protected static string FillPlaceholders(string strTemplate, UserAdData sender, Func<string, string> encode)
        {
            return PlaceholderRegex.Replace(strTemplate, match => encode(AttributeValue(sender, match.Groups[1].Value)));
        }

        protected static string AttributeValue(UserAdData sender, string strLdapName)
        {
            if (sender == null || sender.Properties == null)
                return "";
            foreach (KeyValuePair<string, IADValue> item in sender.Properties)
            {
                if (item.Value != null && string.Equals(item.Key, strLdapName, StringComparison.OrdinalIgnoreCase))
                    return item.Value.ToString();
            }
            return "";
        }
    }

    /// <summary>
    /// The plain-text disclaimer of a rule (also used for RTF bodies and signed mail).
    /// </summary>
    public class DisclaimerTextPureText : DisclaimerText
    {
        public DisclaimerTextPureText(string strTemplatePath, bool bDemo)
            : base(strTemplatePath, bDemo)
        {
        }

        public override void Load(UserAdData sender)
        {
            string strText = FillPlaceholders(ReadTemplate(), sender, s => s);
            if (m_bDemo && strText.Length > 0)
                strText += "\r\n" + DemoMarker + "\r\n";
            m_strValue = strText;
        }
    }

    /// <summary>
    /// The HTML disclaimer of a rule. Local images become inline attachments ("cid:" sources);
    /// with hex entities every character above '~' is written as &amp;#xHH;.
    /// </summary>
    public class DisclaimerTextHtml : DisclaimerText
    {
        private static readonly Regex BodyRegex = new Regex(@"<body\b[^>]*>(.*)</body\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex ImageRegex = new Regex(@"(<img\b[^>]*?\bsrc\s*=\s*)(?:""([^""]*)""|'([^']*)'|([^\s>]+))", RegexOptions.IgnoreCase);
        private static readonly Regex SchemeRegex = new Regex(@"^[A-Za-z][A-Za-z0-9+.-]+:");

        protected readonly bool m_bHexEntities;
        protected bool m_bParseImages = true;
        protected bool m_bLoadOnlyHtmlBody = false;
        protected List<AttachDesc> m_imageAttachments = new List<AttachDesc>();

        public DisclaimerTextHtml(string strTemplatePath, bool bDemo, bool bHexEntities)
            : base(strTemplatePath, bDemo)
        {
            m_bHexEntities = bHexEntities;
        }

        /// <summary>
        /// When false, image sources stay as the template has them and nothing is attached.
        /// </summary>
        public bool ParseImagees
        {
            get { return m_bParseImages; }
            set { m_bParseImages = value; }
        }

        /// <summary>
        /// When true, only what lies inside the template's body element is taken.
        /// </summary>
        public bool LoadOnlyHtmlBodyFromTemplate
        {
            get { return m_bLoadOnlyHtmlBody; }
            set { m_bLoadOnlyHtmlBody = value; }
        }

        public IEnumerable<AttachDesc> ImageAttachments
        {
            get { return m_imageAttachments; }
        }

        public override void Load(UserAdData sender)
        {
            string strHtml = ReadTemplate();
            if (m_bLoadOnlyHtmlBody)
            {
                Match body = BodyRegex.Match(strHtml);
                if (body.Success)
                    strHtml = body.Groups[1].Value;
            }
            strHtml = FillPlaceholders(strHtml, sender, HtmlEncode);
            m_imageAttachments = new List<AttachDesc>();
            if (m_bParseImages)
                strHtml = ProcessInlineImages(strHtml);
            if (m_bDemo && strHtml.Length > 0)
            {
                string strMarker = "<p style=\"font-size:8pt;color:#808080\">" + DemoMarker + "</p>";
                int iBodyEnd = strHtml.LastIndexOf("</body", StringComparison.OrdinalIgnoreCase);
                strHtml = (iBodyEnd < 0) ? strHtml + strMarker : strHtml.Insert(iBodyEnd, strMarker);
            }
            if (m_bHexEntities)
                strHtml = ToHexEntities(strHtml);
            m_strValue = strHtml;
        }

        /// <summary>
        /// Each local image file is attached once; its sources become "cid:" + ContentID. A file
        /// that does not exist is handed on too, for the one who adds the attachments to report.
        /// </summary>
        private string ProcessInlineImages(string strHtml)
        {
            string strTemplateDir = Path.GetDirectoryName(Path.GetFullPath(m_strTemplatePath));
            Dictionary<string, AttachDesc> images = new Dictionary<string, AttachDesc>(StringComparer.OrdinalIgnoreCase);
            return ImageRegex.Replace(strHtml, match =>
            {
                string strSrc = match.Groups[2].Success ? match.Groups[2].Value
                    : match.Groups[3].Success ? match.Groups[3].Value : match.Groups[4].Value;
                string strPath = ImageFilePath(strTemplateDir, strSrc);
                if (strPath == null)
                    return match.Value;
                AttachDesc desc;
                if (!images.TryGetValue(strPath, out desc))
                {
                    string strName = Regex.Replace(Path.GetFileName(strPath), @"[^A-Za-z0-9._-]", "_");
                    desc = new AttachDesc(Guid.NewGuid().ToString("N").Substring(0, 8) + "_" + strName, strPath);
                    images[strPath] = desc;
                    m_imageAttachments.Add(desc);
                }
                return match.Groups[1].Value + "\"cid:" + desc.ContentID + "\"";
            });
        }

        /// <summary>
        /// The local file an image source names (absolute, file: URL, or relative to the template);
        /// null for a remote, "cid:" or "data:" source.
        /// </summary>
        private static string ImageFilePath(string strTemplateDir, string strSrc)
        {
            Uri uri;
            if (strSrc.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
                return Uri.TryCreate(strSrc, UriKind.Absolute, out uri) ? uri.LocalPath : null;
            if (SchemeRegex.IsMatch(strSrc))
                return null;
            string strPath = Uri.UnescapeDataString(strSrc).Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
            return Path.IsPathRooted(strPath) ? strPath : Path.Combine(strTemplateDir, strPath);
        }

        private static string HtmlEncode(string strText)
        {
            return strText.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        }

        private static string ToHexEntities(string strHtml)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char ch in strHtml)
            {
                if (ch <= '~')
                    sb.Append(ch);
                else
                    sb.AppendFormat("&#x{0};", ((int)ch).ToString("X"));
            }
            return sb.ToString();
        }
    }
}
